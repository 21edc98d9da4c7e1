/*
 * Turns the jabber:iq:rpc query of a received IQ into a packet object. XmlRpcObjectParser reads
 * the query element and calls PacketBuilder. For a methodCall the builder creates an
 * XmlRpcRequestPacket, and for a result or fault an XmlRpcResponsePacket. When the query holds
 * neither, parsing fails.
 */
using de.cyteren.com.rpc.xmlrpc;
using de.cyteren.com.rpc.xmlrpc.smack;
using org.jivesoftware.smack.packet;
using org.jivesoftware.smack.provider;

namespace de.cyteren.com.xmpp.smack
{
	/// <summary>
	/// Parses the &lt;query xmlns='jabber:iq:rpc'&gt; child of an IQ (XEP-0009) into an
	/// XmlRpcRequestPacket or an XmlRpcResponsePacket.
	/// </summary>
	public class XmlRpcPacketProvider : global::java.lang.Object, IQProvider
	{
		public virtual IQ parseIQ(org.xmlpull.v1.XmlPullParser parser)
		{
			PacketBuilder builder = new PacketBuilder();
			new XmlRpcObjectParser(builder, "query").parse(parser);
			if (builder.packet == null)
			{
				throw new global::java.lang.IllegalArgumentException("The XML-RPC query holds neither a call nor a response.");
			}
			return builder.packet;
		}

		private sealed class PacketBuilder : global::java.lang.Object, XmlRpcObjectBuilder
		{
			internal IQ packet;

			public void createIncomingRequest(string methodName, object[] parameters)
			{
				this.packet = new XmlRpcRequestPacket(methodName, parameters);
			}

			public void createIncomingResponse(object result)
			{
				// The outgoing factory methods also serve for parsed answers, since they only set
				// the fields and the IQ type.
				this.packet = XmlRpcResponsePacket.createOutgoingResponse(result);
			}

			public void createIncomingFaultResponse(int faultCode, string faultMessage)
			{
				this.packet = XmlRpcResponsePacket.createOutgoingFaultResponse(faultCode, faultMessage);
			}
		}
	}
}
