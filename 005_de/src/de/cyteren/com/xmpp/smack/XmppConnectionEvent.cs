/*
 * Carries whether an XmppConnector's connection came up or went down, as one of two int constants.
 */
namespace de.cyteren.com.xmpp.smack
{
	/// <summary>
	/// The XmppConnector connected (CONNECTED) or disconnected (DISCONNECTED).
	/// </summary>
	public class XmppConnectionEvent : global::java.lang.Object
	{
		public const int CONNECTED = 1;

		public const int DISCONNECTED = 2;

		private int type;

		public XmppConnectionEvent(int type)
		{
			this.type = type;
		}

		public virtual int getType()
		{
			return this.type;
		}

		public override string toString()
		{
			// Any type other than CONNECTED prints as DISCONNECTED.
			return "XmppConnectionEvent [type=" + (this.type == CONNECTED ? "CONNECTED" : "DISCONNECTED") + "]";
		}
	}
}
