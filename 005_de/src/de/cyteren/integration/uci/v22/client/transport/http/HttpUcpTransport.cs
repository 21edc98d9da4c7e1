/*
 * Provides a UcpTransport that sends requests to the server as XML-RPC calls over HTTP and, when
 * given an HttpUcpTransportServer, receives server events through it. The constructor builds one
 * LoginUrlAuthToken from the host, port, SSL flag and credentials. That token keys this
 * connection's callback URL and event listeners on the server, and it is passed with every proxy
 * call. open must run before getUcpRequests because it creates the XML-RPC client, and close
 * releases the client, the listeners and the token's cache entry.
 */
namespace de.cyteren.integration.uci.v22.client.transport.http
{
	using RpcAuthToken = de.cyteren.com.rpc.common.authentication.RpcAuthToken;
	using HttpXmlRpcClient = de.cyteren.com.rpc.xmlrpc.http.HttpXmlRpcClient;
	using StringUtils = org.apache.commons.lang3.StringUtils;
	using Validate = org.apache.commons.lang3.Validate;

	using UcpConnectionFailedException = de.cyteren.integration.uci.v22.client.UcpConnectionFailedException;
	using UcpTransport = de.cyteren.integration.uci.v22.client.transport.UcpTransport;
	using UcpTransportEvents = de.cyteren.integration.uci.v22.client.transport.UcpTransportEvents;
	using UcpTransportFactory = de.cyteren.integration.uci.v22.client.transport.UcpTransportFactory;
	using MD5 = de.cyteren.integration.uci.v22.client.utils.MD5;

	/// <summary>
	/// Transport using HTTPv1 HTTPS for communication with the server.
	/// </summary>
	public class HttpUcpTransport : UcpTransport
	{
		/// <summary>
		/// One instance per transport, set only in the constructor, so the server registrations,
		/// proxy calls and cache clearing all refer to the same token.
		/// </summary>
		private LoginUrlAuthToken authToken;

		/// <summary>
		/// Null when the transport was built without event reception; every member checks for this
		/// before use.
		/// </summary>
		private HttpUcpTransportServer transportServer;

		/// <summary>
		/// Null until open is called and again after close.
		/// </summary>
		private HttpXmlRpcClient httpXmlRpcClient;

		private readonly ExceptionConverter exceptionConverter = new ExceptionConverter();

		private readonly LoginUrlAuthTokenConverter authTokenConverter;

		/// <summary>
		/// Constructor
		/// </summary>
		internal HttpUcpTransport(HttpUcpTransportServer server, LoginUrlAuthTokenConverter authTokenConverter, string serverHost, int serverPort, bool useSsl, string loginId, string password)
		{
			this.transportServer = server;
			this.authTokenConverter = authTokenConverter;
			this.authToken = new LoginUrlAuthToken(serverHost, serverPort, useSsl, loginId, password);
			// Without a server no callback URL is registered, and registerUcpEventListener will
			// later throw.
			if (server != null)
			{
				server.addCallbackUrl(this.authToken);
			}
		}

		/// <summary>
		/// {@inheritDoc}
		/// <para>
		/// Note that this implementation deletes its inbound events HTTP request listener
		/// from the static shared {@link HttpUcpTransportServer}.
		/// </para>
		/// </summary>
		public virtual void close()
		{
			if (this.transportServer != null)
			{
				this.transportServer.removeEventsListeners(this.authToken);
			}
			this.httpXmlRpcClient = null;
			// The converter is passed in from outside, so this transport's token must be removed
			// from its cache explicitly.
			this.authTokenConverter.clearFromCache(authToken);
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public virtual void open()
		{
			this.httpXmlRpcClient = new HttpXmlRpcClient();
			// Each call converts the token through this converter, and failures pass through the
			// exception converter that UcpTransportEvents subscribers are attached to.
			this.httpXmlRpcClient.registerAuthTokenConverter(authTokenConverter);
			this.httpXmlRpcClient.setExceptionConverter(exceptionConverter);
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public virtual void subscribeUcpTransportEvents(UcpTransportEvents listener)
		{
			exceptionConverter.subscribeEvents(listener);
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public virtual void unsubscribeUcpTransportEvents(UcpTransportEvents listener)
		{
			exceptionConverter.unsubscribeEvents(listener);
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public virtual void registerUcpEventListener(object listener, global::java.lang.Class eventsInterface)
		{
			if (transportServer != null)
			{
				transportServer.addEventsListener(authToken, listener, eventsInterface);
				return;
			}
			// Events cannot be received without a server, so this is reported as a transport
			// failure rather than ignored.
			throw new UcpConnectionFailedException(UcpConnectionFailedException.Codes.TRANSPORT_FAILURE, "The HTTP transport has not been set up to allow reception of server events.");
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public virtual void unregisterUcpEventListener(global::java.lang.Class eventsInterface)
		{
			if (transportServer != null)
			{
				// Unlike registering, this does nothing when there is no server.
				transportServer.removeEventsListener(authToken, eventsInterface);
			}
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public virtual object getUcpRequests(global::java.lang.Class requestsInterface)
		{
			try
			{
				// Requires open to have been called first; otherwise the client field is still
				// null.
				return httpXmlRpcClient.createRpcProxy(requestsInterface, authToken);
			}
			catch (de.cyteren.com.rpc.RpcException e)
			{
				// Wraps the RPC failure so callers only handle UcpConnectionFailedException,
				// keeping the cause attached.
				throw new UcpConnectionFailedException(UcpConnectionFailedException.Codes.TRANSPORT_FAILURE, "Could not create XML-RPC proxy for interface " + requestsInterface.getName(), e);
			}
		}
	}

}
