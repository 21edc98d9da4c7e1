/*
 * Carries requests and server events over HTTP for one login. The constructor builds a
 * LoginUrlAuthToken from host, port, scheme and credentials, and that token is then the key for
 * everything else: proxies from an HttpXmlRpcClient, and event listeners held by an optional
 * HttpUcpTransportServer. The constructor registers the token's callback with the server, and open
 * creates the client and gives it the token converter and exception converter. close removes the
 * listeners, drops the client and clears the token from the converter's cache. Request proxies
 * exist only between open and close, and registering an event listener needs a server.
 */
using System.Runtime.CompilerServices;
using de.cyteren.com.rpc;
using de.cyteren.com.rpc.xmlrpc.http;
using de.cyteren.integration.uci.v30.client;
using IKVM.Attributes;
using java.lang;
using Modifiers = IKVM.Attributes.Modifiers;

namespace de.cyteren.integration.uci.v30.client.transport.http
{
	public class HttpUcpTransport : Object, UcpTransport
	{
		/// <summary>
		/// Built once in the constructor and passed unchanged to every server and client call, so
		/// all listeners and proxies of this transport share this one key.
		/// </summary>
		private LoginUrlAuthToken authToken;

		/// <summary>
		/// May be null; then registerUcpEventListener throws and the other server calls are
		/// skipped.
		/// </summary>
		private HttpUcpTransportServer transportServer;

		/// <summary>
		/// Null until open runs, and null again after close.
		/// </summary>
		private HttpXmlRpcClient httpXmlRpcClient;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ExceptionConverter exceptionConverter;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private LoginUrlAuthTokenConverter authTokenConverter;

		[LineNumberTable(new byte[] { 159, 134, 131, 232, 59, 235, 70, 103, 103, 115, 99, 142 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal HttpUcpTransport(HttpUcpTransportServer transportServer, LoginUrlAuthTokenConverter authTokenConverter, string serverHost, int serverPort, bool useHttps, string loginId, string loginPassword)
		{
			exceptionConverter = new ExceptionConverter();
			this.transportServer = transportServer;
			this.authTokenConverter = authTokenConverter;
			// The token throws IllegalArgumentException for a port of zero or below and Validate
			// exceptions for an empty loginId or serverHost or a null password, before anything is
			// registered with the server.
			authToken = new LoginUrlAuthToken(serverHost, serverPort, useHttps, loginId, loginPassword);
			if (transportServer != null)
			{
				transportServer.addCallbackUrl(authToken);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 190, 104, 145, 103, 115 })]
		public virtual void close()
		{
			if (transportServer != null)
			{
				transportServer.removeEventsListeners(authToken);
			}
			httpXmlRpcClient = null;
			// The converter's cache entry for this token is dropped even when there is no
			// transport server.
			authTokenConverter.clearFromCache(authToken);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[LineNumberTable(new byte[] { 10, 107, 113, 115 })]
		public virtual void open()
		{
			// Each call replaces any earlier client with a fresh one that has no state from
			// before.
			httpXmlRpcClient = new HttpXmlRpcClient();
			httpXmlRpcClient.registerAuthTokenConverter(authTokenConverter);
			httpXmlRpcClient.setExceptionConverter(exceptionConverter);
		}

		[LineNumberTable(new byte[] { 20, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void subscribeUcpTransportEvents(UcpTransportEvents listener)
		{
			exceptionConverter.subscribeEvents(listener);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 28, 110 })]
		public virtual void unsubscribeUcpTransportEvents(UcpTransportEvents listener)
		{
			exceptionConverter.unsubscribeEvents(listener);
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 38, 104, 149, 177 })]
		public virtual void registerUcpEventListener(object listener, Class eventsInterface)
		{
			if (transportServer != null)
			{
				transportServer.addEventsListener(authToken, listener, eventsInterface);
			}
			else
			{
				// A missing server fails here with code 1, while unregisterUcpEventListener just
				// does nothing in that case.
				int code = 1;
				string text = "The HTTP transport has not been set up to allow reception of server events.";
				throw new UcpConnectionFailedException(code, text);
			}
		}

		[LineNumberTable(new byte[] { 51, 104, 148 })]
		[Signature("<Events:Ljava/lang/Object;>(Ljava/lang/Class<TEvents;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unregisterUcpEventListener(Class eventsInterface)
		{
			if (transportServer != null)
			{
				transportServer.removeEventsListener(authToken, eventsInterface);
			}
		}

		[Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)TRequests;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[LineNumberTable(new byte[] { 63, 127, 9, 97, 113 })]
		public virtual object getUcpRequests(Class requestsInterface)
		{
			object result;
			try
			{
				// Requires open to have run and close not yet, since the client exists only in
				// between.
				result = httpXmlRpcClient.createRpcProxy(requestsInterface, authToken);
			}
			catch (RpcException thrown)
			{
				// An RpcException is rethrown as a connection failure with code 1, keeping it as
				// the cause and naming the interface in the message.
				int code = 1;
				string message = new StringBuilder().append("Could not create XML-RPC proxy for interface ").append(requestsInterface.getName()).toString();
				RpcException cause = thrown;
				throw new UcpConnectionFailedException(code, message, cause);
			}
			return result;
		}
	}
}
