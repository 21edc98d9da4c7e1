/*
 * Holds a call's number, description, CallInfoState and duration as a serializable RPC value.
 * Every field is RpcValue with minVersion 30 and is read-only from outside this assembly, since
 * only getters are public. Serialization reads in the protected constructor and writes in
 * GetObjectData, both through ikvm.internal.Serialization.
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
	/// State of the call behind a function key.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class CallInfo : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string number;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string description;

		// A reference-typed CallInfoState, so it can be null on an object built with the default
		// constructor.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal CallInfoState state;

		// An int here, unlike the long duration in Call and CcbsCall. A default-constructed object
		// reports 0.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int duration;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CallInfo()
		{
		}

		[HideFromJava]
		protected CallInfo(SerializationInfo info, StreamingContext context)
		{
			// Restores all four fields from the SerializationInfo. GetObjectData writes them
			// through the matching writeObject call.
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getNumber()
		{
			return number;
		}

		public virtual string getDescription()
		{
			return description;
		}

		public virtual CallInfoState getState()
		{
			return state;
		}

		public virtual int getDuration()
		{
			return duration;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(CallInfo obj)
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
