using de.cyteren.com.rpc.common;

namespace de.cyteren.com.rpc.xmlrpc.smack
{
	/// <summary>
	/// The XMPP address (user@domain/resource) an XML-RPC call is sent to or comes from.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "de.cyteren.com.rpc.common.RpcTransportToken" })]
	public class JID : global::java.lang.Object, RpcTransportToken
	{
		private string jid;

		public JID(string jid)
		{
			org.apache.commons.lang3.Validate.notEmpty(jid, "jid=empty", new object[0]);
			this.jid = jid;
		}

		/// <summary>
		/// The address the connection is logged in with.
		/// </summary>
		public static JID fetchFromConnection(global::org.jivesoftware.smack.Connection connection)
		{
			return new JID(connection.getUser());
		}

		public virtual string getIdentifierString()
		{
			return this.jid;
		}

		public override int hashCode()
		{
			return global::java.lang.String.instancehelper_hashCode(this.jid);
		}

		public override bool equals(object obj)
		{
			return obj is JID other && this.jid.Equals(other.jid);
		}

		public override string toString()
		{
			return this.jid;
		}
	}
}
