/*
 * Signals that a UCP transport could not be configured, for example because the properties file is
 * missing, the properties cannot be read, or no configurator class is set. It carries a message
 * and, optionally, the underlying cause.
 */
namespace de.cyteren.integration.uci.v30.client {
	[System.Serializable]
	public class UciProxyConfigurationFailedException : global::java.lang.Exception {
		private const long serialVersionUID = 1L;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)169, (byte)105 })]
		public UciProxyConfigurationFailedException(string message) : base(message) {
		}

		/// <summary>
		/// Keeps the original failure as the cause. UcpTransportFactory does this when
		/// Properties.load throws an IOException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)159, (byte)182, (byte)106 })]
		public UciProxyConfigurationFailedException(string message, System.Exception cause) : base(message, cause) {
		}

		[IKVM.Attributes.HideFromJavaAttribute]
		protected UciProxyConfigurationFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}
	}
}
