/*
 * Bundles the counters of one call queue, identified by accountId, as primitive ints with getters
 * only. Values arrive through deserialization via the IKVM helper or through internal access. None
 * is derived here; for example, totalCalls is not checked against missedCalls plus
 * unansweredCalls.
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
	/// Figures of a call queue.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class QueueStatistics : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int accountId;

		// Primitive ints default to 0, so a counter that was never delivered reads as 0 and cannot
		// be told apart from a real zero.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int callersInQueue;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int freeAgents;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int totalCalls;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int missedCalls;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int unansweredCalls;

		// This class fixes no unit for this value; it is stored and returned unchanged.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int averageWaitingTime;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public QueueStatistics()
		{
		}

		[HideFromJava]
		protected QueueStatistics(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		// Returns accountId as delivered; no lookup or validation happens here.
		public virtual int getAccountId()
		{
			return accountId;
		}

		public virtual int getCallersInQueue()
		{
			return callersInQueue;
		}

		public virtual int getFreeAgents()
		{
			return freeAgents;
		}

		public virtual int getTotalCalls()
		{
			return totalCalls;
		}

		public virtual int getMissedCalls()
		{
			return missedCalls;
		}

		public virtual int getUnansweredCalls()
		{
			return unansweredCalls;
		}

		public virtual int getAverageWaitingTime()
		{
			return averageWaitingTime;
		}

		// Lets the statistics be passed wherever the Java Serializable interface type is expected,
		// by way of Serializable.Cast.
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(QueueStatistics obj)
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
