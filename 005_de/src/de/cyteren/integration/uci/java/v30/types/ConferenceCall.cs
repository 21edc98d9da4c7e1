/*
 * Describes one participant's call in a conference room as an RPC value object; every field is
 * annotated with RpcValue and minVersion 30. Identity, contact and state fields are read-only from
 * outside the assembly. The admin, muted, listening and talking flags have public setters that
 * store values unchecked. Instances are created either empty, and then filled through internal
 * field access, or by the serialization constructor, which restores all fields through the IKVM
 * runtime. GetObjectData writes them back out the same way.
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
	/// One participant call in a conference room.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class ConferenceCall : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		// Java serialization checks this identifier on read, so a changed value makes previously
		// written data of this class unreadable.
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string id;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string roomId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string name;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string number;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string jabberId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string avatarHash;

		// Holds a reference to a CallState value and is null on a freshly constructed instance.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal CallState state;

		// java.util.Date is mutable, and the getter returns this same instance, so a caller that
		// changes it also changes this object.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.util.Date enteredTimestamp;

		// Primitive long, so an unset duration reads as 0 and cannot be told apart from a real
		// zero.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal long duration;

		// The four participant flags are boxed Booleans, each true, false or null when unset; a
		// caller that unboxes one must check for null first.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Boolean admin;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Boolean muted;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Boolean listening;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Boolean talking;

		// Boxed Integer, null until set; this class gives it no range and has no setter, so only
		// code in the assembly or deserialization assigns it.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Integer wantToSpeak;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConferenceCall()
		{
		}

		// Runs during .NET deserialization, and readObject restores every field from info; context
		// is ignored.
		[HideFromJava]
		protected ConferenceCall(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual string getRoomId()
		{
			return roomId;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual string getNumber()
		{
			return number;
		}

		public virtual string getJabberId()
		{
			return jabberId;
		}

		public virtual string getAvatarHash()
		{
			return avatarHash;
		}

		public virtual CallState getState()
		{
			return state;
		}

		public virtual global::java.util.Date getEnteredTimestamp()
		{
			return enteredTimestamp;
		}

		public virtual long getDuration()
		{
			return duration;
		}

		public virtual global::java.lang.Boolean isAdmin()
		{
			return admin;
		}

		// Accepts null, which the matching getter then returns.
		public virtual void setAdmin(global::java.lang.Boolean admin)
		{
			this.admin = admin;
		}

		public virtual global::java.lang.Boolean isMuted()
		{
			return muted;
		}

		public virtual void setMuted(global::java.lang.Boolean muted)
		{
			this.muted = muted;
		}

		public virtual global::java.lang.Boolean isListening()
		{
			return listening;
		}

		public virtual void setListening(global::java.lang.Boolean listening)
		{
			this.listening = listening;
		}

		public virtual global::java.lang.Boolean isTalking()
		{
			return talking;
		}

		public virtual void setTalking(global::java.lang.Boolean talking)
		{
			this.talking = talking;
		}

		public virtual global::java.lang.Integer getWantToSpeak()
		{
			return wantToSpeak;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(ConferenceCall obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// The explicit ISerializable implementation below calls this virtual method, so overriding
		// it in a subclass controls the written data.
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
