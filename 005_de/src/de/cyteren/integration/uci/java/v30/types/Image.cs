/*
 * Wraps an image as a hash, a MIME type string and the raw bytes, sent as an RPC value object with
 * getters only. Both .NET serialization directions go through the IKVM serialization helper.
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
	/// An image (avatar) by its hash.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class Image : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// Nothing here computes the hash or checks it against data; both are kept exactly as
		// delivered.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string hash;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string mimeType;

		// No length limit or check; the array can be null or empty regardless of what hash and
		// mimeType hold.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal byte[] data;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Image()
		{
		}

		[HideFromJava]
		protected Image(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getHash()
		{
			return hash;
		}

		public virtual string getMimeType()
		{
			return mimeType;
		}

		// Hands out the array itself, so writing into the returned bytes changes this Image's
		// data.
		public virtual byte[] getData()
		{
			return data;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(Image obj)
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
