/*
 * Exception declared by the proxy factory constructors when they cannot be configured from a
 * properties file or map; it carries a message and an optional cause and adds no state of its own.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.v22.client
{
	[Serializable]
	public class UciProxyConfigurationFailedException : global::java.lang.Exception
	{
		private const long serialVersionUID = 1L;

		[LineNumberTable(new byte[] { 159, 169, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UciProxyConfigurationFailedException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Keeps the underlying error as the cause, so the original failure stays visible in stack
		/// traces.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 182, 106 })]
		public UciProxyConfigurationFailedException(string message, global::System.Exception cause)
			: base(message, cause)
		{
		}

		[HideFromJava]
		protected UciProxyConfigurationFailedException(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
