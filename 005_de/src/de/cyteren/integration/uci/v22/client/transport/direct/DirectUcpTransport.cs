/*
 * Provides a UcpTransport that talks to a server named "cyteren.direct.uci" through the direct RPC
 * library. open() builds only the RPC client. The callback server is created and started the first
 * time an event listener is registered, and it is shut down again when the last listener is
 * removed. Both the client and the callback server are identified by the same name, built from the
 * application name and login id. One ExceptionConverter instance is handed to the client and also
 * holds the transport-event subscribers. As a result, subscriptions work whether they are made
 * before or after open().
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using global::de.cyteren.com.rpc;
using global::de.cyteren.com.rpc.client;
using global::de.cyteren.com.rpc.direct;
using global::de.cyteren.com.rpc.server;
using global::de.cyteren.integration.uci.v22.client;
using global::de.cyteren.integration.uci.v22.client.utils;
using global::java.lang;
using global::org.apache.commons.logging;

namespace de.cyteren.integration.uci.v22.client.transport.direct
{
	public class DirectUcpTransport : global::java.lang.Object, UcpTransport
	{
		private static readonly global::org.apache.commons.logging.Log log;

		/// <summary>
		/// createClient passes this same text as a literal, rather than this constant, when it
		/// builds the default-server token.
		/// </summary>
		private const string UCI_DIRECT_SERVER_NAME = "cyteren.direct.uci";

		private string applicationName;

		private string loginId;

		private string password;

		/// <summary>
		/// Stays null until the first registerUcpEventListener call, and is set back to null
		/// whenever closeServer runs.
		/// </summary>
		private global::de.cyteren.com.rpc.server.RpcServer directRpcServer;

		/// <summary>
		/// Stays null until open(), and close() sets it back to null. getUcpRequests uses it
		/// directly.
		/// </summary>
		private global::de.cyteren.com.rpc.client.RpcClient directRpcClient;

		/// <summary>
		/// Created once per transport and never replaced, so subscriptions survive close() and a
		/// later open().
		/// </summary>
		private readonly ExceptionConverter exceptionConverter;

		static DirectUcpTransport()
		{
			log = LogFactory.getLog(global::ikvm.@internal.ClassLiteral<DirectUcpTransport>.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DirectUcpTransport(string applicationName, string loginId, string password)
		{
			exceptionConverter = new ExceptionConverter();
			this.applicationName = applicationName;
			this.loginId = loginId;
			this.password = password;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void closeServer()
		{
			// A second call finds the field null and does nothing.
			if (directRpcServer != null)
			{
				try
				{
					directRpcServer.shutdown();
				}
				catch (RpcException e)
				{
					// A failed shutdown is only logged, so close() never throws because of the
					// server.
					log.info("close: Could not shut down directRpcServer.", e);
				}
				finally
				{
					// Runs even when shutdown throws. The next createServer therefore builds a new
					// server instead of reusing one whose state is unknown.
					directRpcServer = null;
				}
			}
		}

		private void closeClient()
		{
			if (directRpcClient != null)
			{
				// Only the reference is dropped; the next createClient builds a new client.
				directRpcClient = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string getCallbackServerName()
		{
			// For applicationName "App" and loginId "u1" this yields "App/u1". The server and the
			// client's callback token both use this name, so they refer to the same endpoint.
			return new StringBuilder().append(applicationName).append("/").append(loginId)
				.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void createClient()
		{
			// Repeated open() calls keep the existing client.
			if (directRpcClient == null)
			{
				// The digest is taken over loginId, then "*", then password. For example, "u1" and
				// "p1" hash the text "u1*p1"; the plain password itself is never placed in a
				// token.
				string passwordDigest = MD5.toMd5Digest(new StringBuilder().append(loginId).append("*")
					.append(password)
					.toString());
				// The callback token carries the name and the digest, while the default-server
				// token carries only the server name.
				DirectTransportToken token = new DirectTransportToken(getCallbackServerName(), passwordDigest);
				DirectTransportToken token2 = new DirectTransportToken("cyteren.direct.uci");
				directRpcClient = global::de.cyteren.com.rpc.direct.DirectRpcClient.createWithDefaultAndCallbackServer(token2, token);
				directRpcClient.setExceptionConverter(exceptionConverter);
			}
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UcpConnectionFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void createServer()
		{
			try
			{
				// A fresh, empty registry is attached only when the server is first created.
				// Listeners registered later are added to that registry.
				if (directRpcServer == null)
				{
					directRpcServer = global::de.cyteren.com.rpc.direct.DirectRpcServer.createWithServerName(getCallbackServerName());
					directRpcServer.setRegistry(new RpcObjectRegistry());
				}
				// Also starts a server that exists but is not running.
				if (!directRpcServer.isRunning())
				{
					directRpcServer.startup();
				}
			}
			catch (RpcException e)
			{
				// Library failures reach callers only as a connection failure with code
				// TRANSPORT_FAILURE.
				throw new UcpConnectionFailedException(UcpConnectionFailedException.Codes.TRANSPORT_FAILURE, "Could not create RPC server", e);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void close()
		{
			// Server first, then client. Neither step throws, because closeServer catches
			// RpcException.
			closeServer();
			closeClient();
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UcpConnectionFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void open()
		{
			// Only the client is built here; the callback server waits for the first listener
			// registration.
			createClient();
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

		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UcpConnectionFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void registerUcpEventListener(object listener, global::java.lang.Class eventsInterface)
		{
			// Works without open(), since this creates and starts the server on its own.
			createServer();
			global::de.cyteren.com.rpc.server.RpcServer obj = directRpcServer;
			obj.getRegistry().registerRpcObject(listener, eventsInterface);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unregisterUcpEventListener(global::java.lang.Class eventsInterface)
		{
			// If no server exists, no listener can be registered, so there is nothing to remove.
			if (directRpcServer != null)
			{
				global::de.cyteren.com.rpc.server.RpcServer obj = directRpcServer;
				obj.getRegistry().unregisterRpcObject(eventsInterface);
				global::de.cyteren.com.rpc.server.RpcServer obj2 = directRpcServer;
				// Removing the last listener shuts the server down. A later
				// registerUcpEventListener then creates a new one.
				if (obj2.getRegistry().isEmpty())
				{
					closeServer();
				}
			}
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UcpConnectionFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getUcpRequests(global::java.lang.Class requestsInterface)
		{
			try
			{
				return directRpcClient.createRpcProxy(requestsInterface);
			}
			catch (RpcException e)
			{
				// Closing drops both server and client, so open() has to be called again before
				// the next proxy request.
				close();
				throw new UcpConnectionFailedException(UcpConnectionFailedException.Codes.TRANSPORT_FAILURE, "Could not create RPC proxy", e);
			}
		}
	}
}
