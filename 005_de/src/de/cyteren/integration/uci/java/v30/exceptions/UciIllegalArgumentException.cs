/*
 * Subclass of UciException with the same four constructors, each passing its arguments unchanged
 * to the base; it holds no extra state, so its only role is to let callers catch this case on its
 * own.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

using de.cyteren.integration.uci.v30;
using de.cyteren.integration.uci.v30.client;
namespace de.cyteren.integration.uci.java.v30.exceptions
{
	[System.Serializable]
	public class UciIllegalArgumentException : UciException
	{
		private const long serialVersionUID = 1L;

		public UciIllegalArgumentException()
		{
			}

		public UciIllegalArgumentException(string message) : base(message)
		{
			}

		public UciIllegalArgumentException(string message, System.Exception 
			cause) : base(message, cause)
		{
			}

		/// <summary>
		/// Deserialization constructor for .NET, hidden from Java callers.
		/// </summary>
		[HideFromJava]
		protected UciIllegalArgumentException(System.Runtime.Serialization.SerializationInfo
			 info, System.Runtime.Serialization.StreamingContext context) : base(info, context
			)
		{
			}
	}
}
