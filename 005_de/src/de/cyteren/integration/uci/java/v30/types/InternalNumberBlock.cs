/*
 * Describes one range of internal numbers together with its prefix; it is the element type of the
 * two block lists in GlobalLineConfiguration. All three values are strings with getters only,
 * filled through deserialization via the IKVM helper.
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
	/// A block of internal numbers with its prefix.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class InternalNumberBlock : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string prefix;

		// The range ends are strings, not numbers, and compared as text "10" sorts before "9", so
		// a caller testing whether a number lies in the block must parse both ends first. Nothing
		// here checks that the start is not after the end.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string internalNumberRangeStart;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string internalNumberRangeEnd;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public InternalNumberBlock()
		{
		}

		[HideFromJava]
		protected InternalNumberBlock(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		// Returns the prefix as stored, or null if it was never delivered.
		public virtual string getPrefix()
		{
			return prefix;
		}

		public virtual string getInternalNumberRangeStart()
		{
			return internalNumberRangeStart;
		}

		public virtual string getInternalNumberRangeEnd()
		{
			return internalNumberRangeEnd;
		}

		// Lets a block be passed wherever the Java Serializable interface type is expected, by way
		// of Serializable.Cast.
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(InternalNumberBlock obj)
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
