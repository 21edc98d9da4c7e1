/*
 * Defines the checked exception that UCI operations declare and throw; it adds no state and only
 * passes an optional message and cause to the Java exception base.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.exceptions
{
	[Serializable]
	public class UciException : global::java.lang.Exception
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 159, 104 })]
		public UciException()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 169, 105 })]
		public UciException(string message)
			: base(message)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 181, 106 })]
		public UciException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		/// <summary>
		/// Used when a serialized instance is rebuilt; the serialized data goes to the base
		/// unchanged.
		/// </summary>
		[HideFromJava]
		protected UciException(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
