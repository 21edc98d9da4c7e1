/*
 * Describes one call in a queue: its id, the queue's account id, caller details, a state, a
 * position, two timestamps and the list of agents. Every field is read-only from outside. Fields
 * are filled by deserialization through the IKVM helper or by internal access.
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
	/// A call waiting in or taken from a call queue.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class UciQueueCall : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int queueAccountId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callerNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callerName;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal QueueCallState state;

		// Boxed Integer rather than int, so it can be null when no position was delivered; a
		// caller must check for null before unboxing.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.lang.Integer position;

		// java.util.Date objects are mutable and the getters return them directly, so changing a
		// returned date changes this call's record.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.util.Date incommingTime;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.util.Date connectedTime;

		// Raw list; the Signature attribute declares Integer elements, but nothing here checks
		// them.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/List<Ljava/lang/Integer;>;")]
		internal global::java.util.List agents;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public UciQueueCall()
		{
		}

		[HideFromJava]
		protected UciQueueCall(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getCallId()
		{
			return callId;
		}

		public virtual int getQueueAccountId()
		{
			return queueAccountId;
		}

		public virtual string getCallerNumber()
		{
			return callerNumber;
		}

		public virtual string getCallerName()
		{
			return callerName;
		}

		public virtual QueueCallState getState()
		{
			return state;
		}

		// Returns null if no position was set.
		public virtual global::java.lang.Integer getPosition()
		{
			return position;
		}

		public virtual global::java.util.Date getIncommingTime()
		{
			return incommingTime;
		}

		// Null if never set; nothing here checks that it comes after incommingTime.
		public virtual global::java.util.Date getConnectedTime()
		{
			return connectedTime;
		}

		[Signature("()Ljava/util/List<Ljava/lang/Integer;>;")]
		public virtual global::java.util.List getAgents()
		{
			return agents;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(UciQueueCall obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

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
