using System.Runtime.CompilerServices;
using IKVM.Attributes;
using global::de.cyteren.com.rpc;
using global::de.cyteren.com.rpc.client;
using global::de.cyteren.com.rpc.common;
using global::de.cyteren.com.rpc.server;
using global::de.cyteren.com.rpc.xmlrpc.smack;
using global::de.cyteren.com.xmpp.smack;
using global::de.cyteren.integration.uci.v30.client;
using global::de.cyteren.integration.uci.v30.client.transport;
using global::java.lang;

namespace de.cyteren.integration.uci.v30.client.transport.xmpp
{
	public class XmppUcpTransport : global::java.lang.Object, UcpTransport
	{
		private const string UCI_XMPP_USER = "cyteren.xmpp.uci";

		private const string UCI_XMPP_RESOURCE = "CYTEREN";

		private readonly string applicationName;

		private readonly string loginId;

		private readonly string password;

		private readonly string host;

		private readonly int port;

		private readonly bool useSsl;

		private readonly ExceptionConverter exceptionConverter;

		private RpcObjectRegistry rpcObjectRegistry;

		private XmppXmlRpcClient xmppXmlRpcClient;

		private XmppXmlRpcServer xmppXmlRpcServer;


		[MethodImpl(MethodImplOptions.NoInlining)]
		internal XmppUcpTransport(string applicationName, string host, int port, bool useSsl, string loginId, string password)
		{
			exceptionConverter = new ExceptionConverter();
			rpcObjectRegistry = new RpcObjectRegistry();
			this.applicationName = applicationName;
			this.host = host;
			this.port = port;
			this.loginId = loginId;
			this.password = password;
			this.useSsl = useSsl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void closeServer()
		{
			if (xmppXmlRpcServer != null)
			{
				try
				{
					// A failed shutdown is ignored, and the field is cleared in every case so
					// openServer builds a new server.
					xmppXmlRpcServer.shutdown();
				}
				catch (RpcException)
				{
				}
				finally
				{
					xmppXmlRpcServer = null;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void closeClient()
		{
			if (xmppXmlRpcClient != null)
			{
				// The server runs on this client's connection, so it must already be shut down
				// before this point.
				xmppXmlRpcClient.close();
				xmppXmlRpcClient = null;
			}
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void openClient()
		{
			if (xmppXmlRpcClient == null)
			{
				try
				{
					// The XMPP user is "UCI-" followed by loginId, so login "u1" connects as
					// "UCI-u1".
					xmppXmlRpcClient = global::de.cyteren.com.rpc.xmlrpc.smack.XmppXmlRpcClient.createWithNewConnection(new StringBuilder().append("UCI-")
						.append(loginId)
						.toString(), applicationName, password, host, port, useSsl, true, false);
					xmppXmlRpcClient.setExceptionConverter(exceptionConverter);
					// Requests with no other target go to user "cyteren.xmpp.uci", resource
					// "CYTEREN".
					xmppXmlRpcClient.setDefaultXmlRpcServerJid("cyteren.xmpp.uci", "CYTEREN");
					xmppXmlRpcClient.open();
				}
				catch (XmppConnectionException e)
				{
					// A failed connection closes the transport, which also clears all registered
					// listeners.
					close();
					int code = 1;
					// Codes 2 and 3 are passed through; any other connection code becomes 1.
					switch (e.getCode())
					{
					case 2:
						code = 2;
						break;
					case 3:
						code = 3;
						break;
					}
					throw new UcpConnectionFailedException(code, "Could not start XMPP transport.", e);
				}
			}
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void openServer()
		{
			// The server needs the client's connection, so the transport must already be open.
			ensureOpen();
			if (xmppXmlRpcServer == null)
			{
				try
				{
					// The server shares the client's connection and the transport's registry, so
					// listeners registered before open are served once it starts.
					xmppXmlRpcServer = global::de.cyteren.com.rpc.xmlrpc.smack.XmppXmlRpcServer.createWithExistingConnection(xmppXmlRpcClient.getConnection());
					xmppXmlRpcServer.setRegistry(rpcObjectRegistry);
					xmppXmlRpcServer.startup();
				}
				catch (RpcException e)
				{
					close();
					throw new UcpConnectionFailedException(UcpConnectionFailedException.Codes.TRANSPORT_FAILURE, "Could not create XML-RPC server", e);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void close()
		{
			// The server is shut down before the client, whose connection it uses.
			closeServer();
			closeClient();
			// A later open starts with no listeners; each must be registered again.
			rpcObjectRegistry.clear();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ensureOpen()
		{
			if (xmppXmlRpcClient == null)
			{
				throw new IllegalStateException("This UcpTransport is not open");
			}
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void open()
		{
			openClient();
			// The server starts only if listeners were registered before open.
			if (!rpcObjectRegistry.isEmpty())
			{
				openServer();
			}
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void registerUcpEventListener(object listener, global::java.lang.Class eventsInterface)
		{
			rpcObjectRegistry.registerRpcObject(listener, eventsInterface);
			// Before open the listener is only kept; open then starts the server for it.
			if (xmppXmlRpcClient != null)
			{
				openServer();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void unregisterUcpEventListener(global::java.lang.Class eventsInterface)
		{
			rpcObjectRegistry.unregisterRpcObject(eventsInterface);
			if (rpcObjectRegistry.isEmpty())
			{
				// The registry object stays, so a later registration starts a new server on it.
				closeServer();
			}
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getUcpRequests(global::java.lang.Class requestsInterface)
		{
			// Throws IllegalStateException when not open. Unlike openClient, a failed proxy here
			// leaves the transport open.
			ensureOpen();
			try
			{
				return xmppXmlRpcClient.createRpcProxy(requestsInterface);
			}
			catch (RpcException e)
			{
				string message = new StringBuilder().append("Could not create XML-RPC proxy for interface ")
					.append(requestsInterface.getName())
					.toString();
				throw new UcpConnectionFailedException(UcpConnectionFailedException.Codes.TRANSPORT_FAILURE, message, e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void subscribeUcpTransportEvents(UcpTransportEvents listener)
		{
			exceptionConverter.subscribeEvents(listener);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unsubscribeUcpTransportEvents(UcpTransportEvents listener)
		{
			exceptionConverter.unsubscribeEvents(listener);
		}
	}
}
