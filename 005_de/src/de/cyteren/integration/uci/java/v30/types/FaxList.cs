/*
 * Carries one page of fax list entries as an RPC value object holding a single list field. The
 * list arrives through internal field access or through deserialization by the IKVM runtime. The
 * getter returns the stored list itself.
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
	/// One page of the fax list.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class FaxList : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// The Signature attribute records the generic element type FaxListEntry that the raw
		// java.util.List type loses; it is null until assigned.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/FaxListEntry;>;")]
		internal global::java.util.List entries;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FaxList()
		{
		}

		// The runtime calls this during .NET deserialization; readObject restores the list field
		// from info.
		[HideFromJava]
		protected FaxList(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		// Returns the stored list, not a copy, so adding or removing through it changes this
		// object; it may be null.
		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/FaxListEntry;>;")]
		public virtual global::java.util.List getEntries()
		{
			return entries;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(FaxList obj)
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
