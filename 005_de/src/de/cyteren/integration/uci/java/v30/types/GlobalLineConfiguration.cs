/*
 * Carries the system's dialling settings as a serializable value object made of four strings and
 * three lists. Each field is marked as an RPC value with minVersion 30, and read-only getters hand
 * back the stored references. There are no public setters, so fields get their values either
 * through the .NET ISerializable path or through internal access from the same assembly. On the
 * ISerializable path, the protected constructor and GetObjectData both delegate to the IKVM
 * serialization helper.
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
	/// Dialling settings of the system: country, area code, prefixes and internal number blocks.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class GlobalLineConfiguration : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		// Java-style serialization version stamp; changing it makes streams written with the value
		// 1 unreadable as this class.
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string country;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string countryCode;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string areaCode;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string externalPrefix;

		// Raw java.util.List; the Signature attribute records String as the element type for
		// Java-side callers, but nothing here checks what the list holds.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		internal global::java.util.List serviceNumbers;

		// Local and federation blocks are kept in two separate lists of InternalNumberBlock, so a
		// caller that needs every block must read both getters.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/InternalNumberBlock;>;")]
		internal global::java.util.List localInternalNumberBlocks;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/InternalNumberBlock;>;")]
		internal global::java.util.List federationInternalNumberBlocks;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GlobalLineConfiguration()
		{
		}

		// Deserialization constructor used by .NET serialization; it bypasses the public
		// constructor and fills the fields through the IKVM helper, mirroring GetObjectData below.
		[HideFromJava]
		protected GlobalLineConfiguration(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getCountry()
		{
			return country;
		}

		public virtual string getCountryCode()
		{
			return countryCode;
		}

		public virtual string getAreaCode()
		{
			return areaCode;
		}

		public virtual string getExternalPrefix()
		{
			return externalPrefix;
		}

		// Returns the stored list itself, not a copy, so changes a caller makes to it show in this
		// object; the value is null if the field was never set.
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		public virtual global::java.util.List getServiceNumbers()
		{
			return serviceNumbers;
		}

		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/InternalNumberBlock;>;")]
		public virtual global::java.util.List getLocalInternalNumberBlocks()
		{
			return localInternalNumberBlocks;
		}

		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/InternalNumberBlock;>;")]
		public virtual global::java.util.List getFederationInternalNumberBlocks()
		{
			return federationInternalNumberBlocks;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(GlobalLineConfiguration obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// Overridable hook that the explicit ISerializable implementation forwards to, so a
		// subclass that overrides it changes what .NET serialization writes.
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
