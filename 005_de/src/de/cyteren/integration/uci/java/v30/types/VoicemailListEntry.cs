/*
 * Carries one voicemail message between client and server as a value object of twelve fields, each
 * marked RpcValue with minVersion 30 and read through a getter. Only groupCall can be changed
 * through a public setter. The entry can travel through Java serialization under serialVersionUID
 * 1. It can also travel through .NET serialization, where the protected constructor and
 * GetObjectData pass the field contents to the IKVM runtime's Serialization readObject and
 * writeObject.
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
	/// One voicemail message.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class VoicemailListEntry : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		// Java serialization compares this identifier between the writing and the reading class,
		// so changing it makes data written under the value 1 unreadable.
		private const long serialVersionUID = 1L;

		// With the public constructor every field starts at its default: null for the strings,
		// startTime and folder, 0 for duration and false for groupCall. The getters return these
		// defaults unchanged.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string id;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string cdrId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string mailboxId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string mailboxName;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.util.Date startTime;

		// getDuration returns this value unchanged, and no unit or range is checked here.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int duration;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callerNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string calledNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callDescription;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal VoicemailListEntryFolder folder;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string groupId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool groupCall;

		// Builds an empty entry. Apart from groupCall, the fields have no public setter and can
		// only be filled from inside this assembly or by deserialization.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public VoicemailListEntry()
		{
		}

		[HideFromJava]
		protected VoicemailListEntry(SerializationInfo info, StreamingContext context)
		{
			// This is the deserialization constructor that ISerializable requires: the IKVM
			// runtime reads the stored field values from info back into this object.
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual string getCdrId()
		{
			return cdrId;
		}

		public virtual string getMailboxId()
		{
			return mailboxId;
		}

		public virtual string getMailboxName()
		{
			return mailboxName;
		}

		public virtual global::java.util.Date getStartTime()
		{
			return startTime;
		}

		public virtual int getDuration()
		{
			return duration;
		}

		public virtual string getCallerNumber()
		{
			return callerNumber;
		}

		public virtual string getCalledNumber()
		{
			return calledNumber;
		}

		public virtual string getCallDescription()
		{
			return callDescription;
		}

		public virtual VoicemailListEntryFolder getFolder()
		{
			return folder;
		}

		public virtual string getGroupId()
		{
			return groupId;
		}

		public virtual bool isGroupCall()
		{
			return groupCall;
		}

		public virtual void setGroupCall(bool groupCall)
		{
			this.groupCall = groupCall;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(VoicemailListEntry obj)
		{
			// Lets C# code pass an entry where the Java Serializable interface type is expected,
			// converting through Serializable.Cast.
			return global::java.io.Serializable.Cast(obj);
		}

		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes the fields into info through the IKVM runtime. Being protected virtual, a
			// subclass can override it and still be reached through the explicit ISerializable
			// implementation below.
			global::ikvm.@internal.Serialization.writeObject((object)this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
	}
}
