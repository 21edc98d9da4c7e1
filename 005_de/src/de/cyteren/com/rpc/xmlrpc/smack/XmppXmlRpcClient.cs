/*
 * An RPC client whose transport is an XMPP connection managed by an XmppConnector. Each call goes
 * through XmppRequestProcessor. It wraps the method name and parameters in an XmlRpcRequestPacket
 * addressed to the target token's identifier. It sends the packet and waits, up to the call
 * timeout, for the packet with the same packet id. The static constructor registers
 * XmlRpcPacketProvider for the query element, so the answer arrives already parsed. A call made
 * while the connection is down fails with TRANSPORT_FAILURE.
 */
using de.cyteren.com.rpc.client;
using de.cyteren.com.rpc.common;
using de.cyteren.com.xmpp.smack;
using org.jivesoftware.smack;
using org.jivesoftware.smack.filter;

namespace de.cyteren.com.rpc.xmlrpc.smack
{
	/// <summary>
	/// RPC client that sends its calls as XML-RPC IQ stanzas (XEP-0009) over its own XMPP
	/// connection and waits for the answering IQ.
	/// </summary>
	public class XmppXmlRpcClient : RpcClientBase
	{
		private XmppConnector connector;

		private string defaultServerUser;

		private string defaultServerResource;

		/// <summary>
		/// Runs once before the class is first used, so the provider is registered before any
		/// client sends.
		/// </summary>
		static XmppXmlRpcClient()
		{
			// The answers are IQs with a jabber:iq:rpc query, parsed by the same provider the server registers.
			org.jivesoftware.smack.provider.ProviderManager.getInstance().addIQProvider("query", "jabber:iq:rpc", new de.cyteren.com.xmpp.smack.XmlRpcPacketProvider());
		}

		private XmppXmlRpcClient(XmppConnector connector)
		{
			this.connector = connector;
		}

		/// <summary>
		/// The connection is opened by open().
		/// </summary>
		public static XmppXmlRpcClient createWithNewConnection(string xmppUserName, string xmppResource, string xmppPassword, string xmppServerHostName, int xmppServerPort, bool xmppUseSSL, bool xmppAutoReconnect, bool xmppSendPresence)
		{
			return new XmppXmlRpcClient(new XmppConnector(xmppUserName, xmppResource, xmppPassword, xmppServerHostName, xmppServerPort, xmppUseSSL, xmppAutoReconnect, xmppSendPresence));
		}

		/// <summary>
		/// Calls without a token of their own go to this user and resource on the server's domain.
		/// </summary>
		public virtual void setDefaultXmlRpcServerJid(string user, string resource)
		{
			this.defaultServerUser = user;
			this.defaultServerResource = resource;
			// The default token is reset to null here; createDefaultServerTransportToken derives a
			// new one from the user and resource stored above.
			this.setDefaultServerTransportToken(null);
		}

		public virtual void open()
		{
			this.connector.startConnects();
		}

		public virtual void close()
		{
			this.connector.disconnect();
		}

		public virtual Connection getConnection()
		{
			return this.connector.getConnection();
		}

		protected internal override RpcTransportToken createDefaultServerTransportToken()
		{
			// Without a default user there is no default token, and null is returned.
			if (this.defaultServerUser == null)
			{
				return null;
			}
			// The domain is read from the current connection. For example, user rpc, service name
			// d and resource srv give rpc@d/srv.
			string serviceName = this.getConnection().getServiceName();
			if (org.apache.commons.lang3.StringUtils.isEmpty(serviceName))
			{
				throw new RpcException(RpcException.Codes.Client.XMPP_SERVICE_NAME_MISSING, "The XMPP connection knows no service name to address " + this.defaultServerUser + ".");
			}
			return new JID(this.defaultServerUser + "@" + serviceName + "/" + this.defaultServerResource);
		}

		protected internal override OutgoingRequestProcessor createOutgoingRequestProcessor()
		{
			return new XmppRequestProcessor(this);
		}

		private sealed class XmppRequestProcessor : XmlRpcOutgoingRequestProcessor
		{
			private XmppXmlRpcClient client;

			internal XmppRequestProcessor(XmppXmlRpcClient client)
			{
				this.client = client;
			}

			protected internal override void processRequest()
			{
				Connection connection = this.client.getConnection();
				// Fails at once instead of waiting out the timeout on a connection that is down.
				if (!connection.isConnected())
				{
					throw new RpcException(RpcException.Codes.Client.TRANSPORT_FAILURE, "The XMPP connection is not established.");
				}
				XmlRpcRequestPacket packet = new XmlRpcRequestPacket(this.request.getRpcMethodName(), this.request.getParameters());
				packet.setTo(this.request.getTargetTransportToken().getIdentifierString());
				// The collector is created before sending, so an answer that arrives right after
				// sendPacket is not missed; the filter matches only packets carrying this packet's
				// id.
				PacketCollector collector = connection.createPacketCollector(new PacketIDFilter(packet.getPacketID()));
				org.jivesoftware.smack.packet.Packet answer;
				try
				{
					connection.sendPacket(packet);
					// nextResult returns null when the timeout passes without an answer.
					answer = collector.nextResult(this.getTimeoutForCall());
				}
				finally
				{
					// The collector is cancelled on every path, including when sending throws.
					collector.cancel();
				}
				if (answer == null)
				{
					throw new RpcException(RpcException.Codes.Client.NO_RESPONSE_FROM_SERVER, "No response from " + this.request.getTargetTransportToken().getIdentifierString() + " to " + this.request.getRpcMethodName() + ".");
				}
				// Any other packet with the matching id is reported as TRANSPORT_FAILURE, together
				// with its raw XML.
				XmlRpcResponse response = answer as XmlRpcResponse;
				if (response == null)
				{
					throw new RpcException(RpcException.Codes.Client.TRANSPORT_FAILURE, this.request.getTargetTransportToken().getIdentifierString() + " answered " + this.request.getRpcMethodName() + " with " + answer.toXML());
				}
				throwExceptionOnXmlRpcFault(response);
				this.request.setReturnValue(response.getResult());
			}
		}
	}
}
