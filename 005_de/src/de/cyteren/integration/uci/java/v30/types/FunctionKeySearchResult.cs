/*
 * Returns the function keys found by one search as an RPC value object. It holds the search id and
 * term together with a map whose values are FunctionKey objects. All three fields are read-only
 * from outside the assembly and are restored by the IKVM runtime during deserialization.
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
	/// The function keys found by a search.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class FunctionKeySearchResult : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// Lets a receiver match this result to the search that produced it.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string searchId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string searchTerm;

		// Signature records String keys and FunctionKey values for this raw Map; it is null until
		// assigned.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/Map<Ljava/lang/String;Lde/cyteren/integration/uci/java/v30/types/FunctionKey;>;")]
		internal global::java.util.Map resultList;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FunctionKeySearchResult()
		{
		}

		// Runs during .NET deserialization; readObject restores all three fields.
		[HideFromJava]
		protected FunctionKeySearchResult(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getSearchId()
		{
			return searchId;
		}

		public virtual string getSearchTerm()
		{
			return searchTerm;
		}

		// Returns the stored map itself, so changes through it alter this object; it may be null.
		[Signature("()Ljava/util/Map<Ljava/lang/String;Lde/cyteren/integration/uci/java/v30/types/FunctionKey;>;")]
		public virtual global::java.util.Map getResultList()
		{
			return resultList;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(FunctionKeySearchResult obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// The explicit ISerializable method forwards here; writeObject stores all three fields.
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
