/*
 * Holds a CCBS request's id, its CcbsCallState and a long duration as a serializable RPC value.
 * All three fields are RpcValue with minVersion 30 and have getters only. Serialization goes
 * through ikvm.internal.Serialization: the protected constructor reads, GetObjectData writes, and
 * the explicit ISerializable method forwards to the virtual one.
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
	/// A call completion on busy subscriber (CCBS) request and its state.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class CcbsCall : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string id;

		// A reference-typed state, so it can be null on a default-constructed object.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal CcbsCallState ccbsCallState;

		// A long, matching Call rather than the int durations in CallInfo and CallListEntry.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal long duration;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CcbsCall()
		{
		}

		[HideFromJava]
		protected CcbsCall(SerializationInfo info, StreamingContext context)
		{
			// Restores id, ccbsCallState and duration from the SerializationInfo that
			// GetObjectData fills.
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual CcbsCallState getCcbsCallState()
		{
			return ccbsCallState;
		}

		public virtual long getDuration()
		{
			return duration;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(CcbsCall obj)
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
