/*
 * Subclass of UciException that adds no state or behaviour of its own, so callers can catch this
 * case on its own; each constructor only forwards its arguments to the base class.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.exceptions
{
	[Serializable]
	public class UciIllegalAccessException : UciException
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 159, 104
		})]
		public UciIllegalAccessException()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 169, 105
		})]
		public UciIllegalAccessException(string message)
			: base(message)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 181, 106
		})]
		public UciIllegalAccessException(string message, Exception cause)
			: base(message, cause)
		{
		}

		/// <summary>
		/// Deserialization constructor that .NET serialization calls to rebuild a [Serializable]
		/// exception from a stream; it hands the data straight to UciException.
		/// </summary>
		[HideFromJava]
		protected UciIllegalAccessException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
