/*
 * Describes one fax in the fax list as an RPC value object, with every field annotated with
 * RpcValue and minVersion 30. Identity, time, numbers and folder can only be read from outside the
 * assembly. The group, incoming and partial flags can also be set publicly. FaxList holds a list
 * of these objects, and FaxListEntryMovedData wraps one of them. Deserialization through the IKVM
 * runtime restores all fields.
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
	/// One entry of the fax list.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class FaxListEntry : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// FaxListEntryMovedData keeps the value this id had before a move next to the entry
		// itself.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string id;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.util.Date receptionTime;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callerNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string calledNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callDescription;

		// A FaxListEntryFolder reference that is null on a new instance.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal FaxListEntryFolder folder;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string groupId;

		// These three flags are primitive bools, so unlike the boxed flags in other types here
		// they cannot be null and start as false.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool groupFax;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool incomingFax;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool partial;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FaxListEntry()
		{
		}

		// Runs during .NET deserialization; readObject fills every field from info.
		[HideFromJava]
		protected FaxListEntry(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual global::java.util.Date getReceptionTime()
		{
			return receptionTime;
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

		public virtual FaxListEntryFolder getFolder()
		{
			return folder;
		}

		public virtual string getGroupId()
		{
			return groupId;
		}

		public virtual bool isGroupFax()
		{
			return groupFax;
		}

		// Stores the value without checking it against groupId.
		public virtual void setGroupFax(bool groupFax)
		{
			this.groupFax = groupFax;
		}

		public virtual bool isIncomingFax()
		{
			return incomingFax;
		}

		public virtual void setIncomingFax(bool incomingFax)
		{
			this.incomingFax = incomingFax;
		}

		public virtual bool isPartial()
		{
			return partial;
		}

		public virtual void setPartial(bool partial)
		{
			this.partial = partial;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(FaxListEntry obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// The explicit ISerializable method calls this; a subclass that overrides it changes what
		// is written.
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
