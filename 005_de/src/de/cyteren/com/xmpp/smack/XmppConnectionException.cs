namespace de.cyteren.com.xmpp.smack
{
	/// <summary>
	/// A connect or login to the XMPP server failed; the code tells why (see Codes).
	/// </summary>
	public class XmppConnectionException : global::java.lang.Exception
	{
		private int code;

		public XmppConnectionException(int code, string message, global::System.Exception cause) : base(message, cause)
		{
			this.code = code;
		}

		public virtual int getCode()
		{
			return this.code;
		}

		public sealed class Codes
		{
			public const int CONNECTION_FAILED = 1;

			public const int UNKNOWN_HOST = 2;

			public const int AUTHENTICATION_FAILED = 3;
		}
	}
}
