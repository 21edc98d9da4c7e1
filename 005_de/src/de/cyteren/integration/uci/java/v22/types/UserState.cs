/*
 * Holds one user's presence snapshot: a do-not-disturb flag, an always-redirect flag, chat
 * presence with its message, an avatar hash and a telephony state. It is a mutable value object
 * that is filled through setters after the default constructor and carried as an RPC value object
 * and through serialization. equals and hashCode cover the same six fields in the same order, so
 * changing a field after the object has been hashed changes its hash. Serialization in both
 * directions is handed to the ikvm serialization helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using IKVM.Attributes;
using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v22.values;

namespace de.cyteren.integration.uci.java.v22.types
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[RpcValueObject(new object[]
	{
		(byte)64, 
		"Lde/cyteren/com/rpc/annotation/RpcValueObject;"
	})]
	[Serializable]
	public class UserState : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		// java.io serialization treats a stream written with a different value as incompatible, so
		// changing this number stops previously serialized states from loading.
		private const long serialVersionUID = 1L;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private bool doNotDisturbSetting;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private bool redirectAlwaysActive;

		// Defaults to UNAVAILABLE rather than null. setChatPresence still accepts null, and equals
		// and hashCode both handle that case.
		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private ChatPresence chatPresence;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string chatPresenceMessage;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string avatarHash;

		// Not set by the constructor, so getTelephonyState returns null until setTelephonyState is
		// called.
		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private TelephonyState telephonyState;

		[LineNumberTable(new byte[]
		{
			159, 160, 232, 76, 203, 235, 71
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UserState()
		{
			// After construction both strings are empty rather than null, both flags are false,
			// and telephonyState is null.
			this.chatPresence = ChatPresence.UNAVAILABLE;
			this.chatPresenceMessage = "";
			this.avatarHash = "";
		}

		public virtual bool getDoNotDisturbSetting() {
			return this.doNotDisturbSetting;
		}

		public virtual void setDoNotDisturbSetting(bool doNotDisturbSetting) {
			// The round trip through an int leaves the value unchanged, so the net effect is a
			// plain store.
			int num = doNotDisturbSetting ? 1 : 0;
			this.doNotDisturbSetting = (num != 0);
		}

		public virtual bool isRedirectAlwaysActive() {
			return this.redirectAlwaysActive;
		}

		public virtual void setRedirectAlwaysActive(bool redirectAlwaysActive) {
			int num = redirectAlwaysActive ? 1 : 0;
			this.redirectAlwaysActive = (num != 0);
		}

		public virtual ChatPresence getChatPresence() {
			return this.chatPresence;
		}

		public virtual void setChatPresence(ChatPresence chatPresence) {
			this.chatPresence = chatPresence;
		}

		public virtual string getChatPresenceMessage() {
			return this.chatPresenceMessage;
		}

		public virtual void setChatPresenceMessage(string chatPresenceMessage) {
			this.chatPresenceMessage = chatPresenceMessage;
		}

		public virtual string getAvatarHash() {
			return this.avatarHash;
		}

		public virtual void setAvatarHash(string hash) {
			this.avatarHash = hash;
		}

		public virtual TelephonyState getTelephonyState() {
			return this.telephonyState;
		}

		public virtual void setTelephonyState(TelephonyState telephonyState) {
			this.telephonyState = telephonyState;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(98)]
		public override string toString() {
			// avatarHash is printed under the label avatarImageId, not under its field name, so
			// search log text for that label.
			return new global::java.lang.StringBuilder().append("UserState [doNotDisturbSetting=").append(this.doNotDisturbSetting).append(", redirectAlwaysActive=").append(this.redirectAlwaysActive).append(", chatPresence=").append(this.chatPresence).append(", chatPresenceMessage=").append(this.chatPresenceMessage).append(", avatarImageId=").append(this.avatarHash).append(", telephonyState=").append(this.telephonyState).append("]").toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			55, 99, 98, 124, 124, 122, 124, 122, 124
		})]
		public override int hashCode() {
			// Uses a 31-multiplier hash over the fields in the same order as equals. Null
			// references add 0, and booleans add 1231 for true and 1237 for false. Example: with
			// chatPresence and chatPresenceMessage null and doNotDisturbSetting false, num goes 1
			// → 31 → 961 → 31*961+1237 = 31028. Overflow wraps, because C# int arithmetic is
			// unchecked by default.
			int num = 1;
			num = 31 * num + ((this.chatPresence == null) ? 0 : this.chatPresence.hashCode());
			num = 31 * num + (this.chatPresenceMessage != null ? global::java.lang.String.instancehelper_hashCode(this.chatPresenceMessage) : 0);
			num = 31 * num + ((!this.doNotDisturbSetting) ? 1237 : 1231);
			num = 31 * num + (this.avatarHash != null ? global::java.lang.String.instancehelper_hashCode(this.avatarHash) : 0);
			num = 31 * num + ((!this.redirectAlwaysActive) ? 1237 : 1231);
			return 31 * num + ((this.telephonyState == null) ? 0 : this.telephonyState.hashCode());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			68, 100, 130, 99, 130, 110, 130, 103, 110, 130,
			104, 104, 130, 115, 130, 110, 130, 104, 104, 130,
			115, 130, 110, 130, 110, 130
		})]
		public override bool equals(object obj) {
			UserState userState = this;
			// Returns early for the same reference and for null. The exact runtime type must then
			// match, so an instance of a subclass never equals a plain UserState.
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (userState.GetType() != obj.GetType())
			{
				return false;
			}
			UserState userState2 = (UserState)obj;
			// chatPresence and telephonyState are compared by reference. The two strings use
			// String.equals, with null equal only to null.
			if (this.chatPresence != userState2.chatPresence)
			{
				return false;
			}
			if (this.chatPresenceMessage == null)
			{
				if (userState2.chatPresenceMessage != null)
				{
					return false;
				}
			}
			else
			{
				if (!global::java.lang.String.instancehelper_equals(this.chatPresenceMessage, userState2.chatPresenceMessage))
				{
					return false;
				}
			}
			if (this.doNotDisturbSetting != userState2.doNotDisturbSetting)
			{
				return false;
			}
			if (this.avatarHash == null)
			{
				if (userState2.avatarHash != null)
				{
					return false;
				}
			}
			else
			{
				if (!global::java.lang.String.instancehelper_equals(this.avatarHash, userState2.avatarHash))
				{
					return false;
				}
			}
			if (this.redirectAlwaysActive != userState2.redirectAlwaysActive)
			{
				return false;
			}
			if (this.telephonyState != userState2.telephonyState)
			{
				return false;
			}
			return true;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(UserState value)
		{
			// Lets a UserState be passed wherever java.io.Serializable is expected.
			return global::java.io.Serializable.Cast(value);
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The explicit ISerializable method below forwards here, so a subclass that overrides
			// this virtual method controls what gets written.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected UserState(SerializationInfo info, StreamingContext context)
		{
			// This deserialization constructor does not call the public constructor, so its
			// defaults are not applied. Only readObject fills the fields from info.
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
