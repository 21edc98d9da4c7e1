/*
 * Combines a user's do-not-disturb and always-redirect flags with chat presence, a presence
 * message, an avatar hash and a telephony state. The two flags have setters and the rest are
 * read-only, so a caller can toggle the flags on a received object. Serialization goes through the
 * IKVM helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v30.values;

namespace de.cyteren.integration.uci.java.v30.types
{
	/// <summary>
	/// Presence and telephony state of a user.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class UserState : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// Plain bools default to false, so a flag that was never delivered reads as off.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool doNotDisturbSetting;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool redirectAlwaysActive;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal ChatPresence chatPresence;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string chatPresenceMessage;

		// Holds only a hash string; the image bytes are not stored here. Image is the type in this
		// document that carries a hash together with its data.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string avatarHash;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal TelephonyState telephonyState;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserState()
		{
		}

		[HideFromJava]
		protected UserState(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual bool isDoNotDisturbSetting()
		{
			return doNotDisturbSetting;
		}

		// Assigns only the local field; nothing here passes the change on.
		public virtual void setDoNotDisturbSetting(bool doNotDisturbSetting)
		{
			this.doNotDisturbSetting = doNotDisturbSetting;
		}

		public virtual bool isRedirectAlwaysActive()
		{
			return redirectAlwaysActive;
		}

		// Like the setter above, changes only this object.
		public virtual void setRedirectAlwaysActive(bool redirectAlwaysActive)
		{
			this.redirectAlwaysActive = redirectAlwaysActive;
		}

		public virtual ChatPresence getChatPresence()
		{
			return chatPresence;
		}

		public virtual string getChatPresenceMessage()
		{
			return chatPresenceMessage;
		}

		public virtual string getAvatarHash()
		{
			return avatarHash;
		}

		// Returns the stored reference, or null if unset.
		public virtual TelephonyState getTelephonyState()
		{
			return telephonyState;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(UserState obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// The explicit ISerializable.GetObjectData forwards here, so a subclass override changes
		// what .NET serialization stores.
		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject((object)this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
	}
}
