/*
 * Reports that a UCP connection could not be set up and tags the failure with a numeric reason
 * code from the nested Codes class. It derives from UcpNotConnectedException, so handlers written
 * for that type also catch it. DirectUcpTransport raises it with TRANSPORT_FAILURE when its RPC
 * server or proxy cannot be created.
 */
namespace de.cyteren.integration.uci.v30.client {
	[System.Serializable]
	public class UcpConnectionFailedException : de.cyteren.integration.uci.java.v30.ucp.exceptions.UcpNotConnectedException {
		private const long serialVersionUID = 1L;

		/// <summary>
		/// The reason code is fixed at construction and read back only through getCode. No range
		/// check is made, so any int is accepted, not just the values in Codes.
		/// </summary>
		private int code;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)5, (byte)104, (byte)103 })]
		public UcpConnectionFailedException(int code) {
			this.code = code;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)18, (byte)105, (byte)103 })]
		public UcpConnectionFailedException(int code, string message) : base(message) {
			this.code = code;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { (byte)34, (byte)106, (byte)103 })]
		public UcpConnectionFailedException(int code, string message, System.Exception cause) : base(message, cause) {
			this.code = code;
		}

		public virtual int getCode() {
			return this.code;
		}

		/// <summary>
		/// This is the serialization constructor that rebuilds the exception from
		/// SerializationInfo. It passes straight to the base type.
		/// </summary>
		[IKVM.Attributes.HideFromJavaAttribute]
		protected UcpConnectionFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}

		/// <summary>
		/// Holds the reason codes 1 to 6 as plain int constants. Callers compare them against the
		/// value returned by getCode.
		/// </summary>
		public class Codes : global::java.lang.Object {
			public const int TRANSPORT_FAILURE = 1;

			public const int UNKNOWN_HOST = 2;

			public const int AUTHENTICATION_FAILED = 3;

			public const int NO_UCP_SERVER = 4;

			public const int LOGIN_FAILED = 5;

			public const int SUBSCRIBE_EVENTS_FAILED = 6;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTableAttribute((ushort)26)]
			public Codes() {
			}
		}
	}
}
