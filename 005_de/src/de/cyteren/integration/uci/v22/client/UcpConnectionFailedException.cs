namespace de.cyteren.integration.uci.v22.client
{
	/// <summary>
	/// Thrown in cases where the client connection to the application
	/// server was refused or could not be established.
	/// </summary>
	/// <remarks>
	/// Thrown in cases where the client connection to the application
	/// server was refused or could not be established.
	/// <p />
	/// Use the associated error code in
	/// <see cref="Codes">for diagnosis.</see>
	/// </remarks>
	[System.Serializable]
	public class UcpConnectionFailedException : de.cyteren.integration.uci.java.v22.ucp.exceptions.UcpNotConnectedException
	{
		private const long serialVersionUID = 1L;

		/// <summary>Use the error code constants contained here for further diagnosis on exceptions.
		/// 	</summary>
		/// <remarks>Use the error code constants contained here for further diagnosis on exceptions.
		/// 	</remarks>
		public class Codes
		{
			/// <summary>
			/// Values start at 1; callers compare getCode against these constants.
			/// </summary>
			public const int TRANSPORT_FAILURE = 1;

			public const int UNKNOWN_HOST = 2;

			public const int AUTHENTICATION_FAILED = 3;

			public const int NO_UCP_SERVER = 4;

			public const int LOGIN_FAILED = 5;

			public const int SUBSCRIBE_EVENTS_FAILED = 6;
		}

		/// <summary>
		/// One of the Codes values, but not checked, so any int given to a constructor is returned
		/// by getCode.
		/// </summary>
		private int code;

		/// <summary>
		/// Creates the exception without a message or cause.
		/// </summary>
		public UcpConnectionFailedException(int code)
		{
			this.code = code;
		}

		public UcpConnectionFailedException(int code, string message)
			 : base(message)
		{
			this.code = code;
		}

		public UcpConnectionFailedException(int code, string message, System.Exception cause
			) : base(message, cause)
		{
			this.code = code;
		}

		public virtual int getCode()
		{
			return code;
		}
	}
}
