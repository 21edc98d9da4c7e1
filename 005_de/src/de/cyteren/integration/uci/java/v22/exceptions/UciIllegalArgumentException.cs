/*
 * Subclass of UciException with no fields or logic of its own, letting callers tell this failure
 * apart by type; every constructor passes its arguments through unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.exceptions
{
	[Serializable]
	public class UciIllegalArgumentException : UciException
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 158, 104
		})]
		public UciIllegalArgumentException()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 168, 105
		})]
		public UciIllegalArgumentException(string message)
			: base(message)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 180, 106
		})]
		public UciIllegalArgumentException(string message, Exception cause)
			: base(message, cause)
		{
		}

		/// <summary>
		/// Used when .NET deserializes the exception; without a constructor of this shape a
		/// [Serializable] exception cannot be rebuilt from a stream.
		/// </summary>
		[HideFromJava]
		protected UciIllegalArgumentException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
