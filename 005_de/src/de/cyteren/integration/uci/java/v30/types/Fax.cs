/*
 * Reports an outgoing fax and its progress as an RPC value object whose fields are all annotated
 * with RpcValue and minVersion 30. There are no public setters, so values come from code in the
 * same assembly or from the serialization constructor, which restores them through the IKVM
 * runtime.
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
	/// A fax being sent and its progress.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class Fax : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string id;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string calledNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal FaxState state;

		// The getter hands out this same mutable Date instance, not a copy.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.util.Date timestamp;

		// Both page counters are primitive ints, so they start at 0 and are stored as given; this
		// class does not compare sentPages with totalPages.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int sentPages;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int totalPages;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Fax()
		{
		}

		// Runs during .NET deserialization; readObject fills all six fields from info.
		[HideFromJava]
		protected Fax(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual string getCalledNumber()
		{
			return calledNumber;
		}

		public virtual FaxState getState()
		{
			return state;
		}

		public virtual global::java.util.Date getTimestamp()
		{
			return timestamp;
		}

		public virtual int getSentPages()
		{
			return sentPages;
		}

		public virtual int getTotalPages()
		{
			return totalPages;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(Fax obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// Reached through the explicit ISerializable method below; writeObject stores all fields
		// into info.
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
