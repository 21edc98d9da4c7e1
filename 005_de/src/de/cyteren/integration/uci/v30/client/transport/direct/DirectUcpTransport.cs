/*
 * Connects a client to the UCP server registered under the name cyteren.direct.uci, using the
 * direct RPC transport. open builds an RPC client aimed at that server; the client carries a
 * callback server name of applicationName/loginId and an authentication string derived from the
 * login and password. getUcpRequests then returns proxies for request interfaces. A callback RPC
 * server under the same name is started lazily when the first event listener is registered, and it
 * is shut down once its registry becomes empty. Failures of proxied calls go through the
 * per-transport ExceptionConverter, which also holds the transport event listeners, and close
 * releases both server and client.
 */
using IKVM.Attributes;

namespace de.cyteren.integration.uci.v30.client.transport.direct {
	public class DirectUcpTransport : global::java.lang.Object, global::de.cyteren.integration.uci.v30.client.transport.UcpTransport {
		/// <summary>
		/// This logger is used only to record a failed shutdown of the callback server.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private
		                                   | global::IKVM.Attributes.Modifiers.Static
		                                   | global::IKVM.Attributes.Modifiers.Final)]
		private static global::org.apache.logging.log4j.Logger log;

		private const global::System.String UCI_DIRECT_SERVER_NAME = "cyteren.direct.uci";

		/// <summary>
		/// The three credential and naming fields are set by the constructor and only read
		/// afterwards. applicationName and loginId form the callback server name, and loginId and
		/// password form the authentication string.
		/// </summary>
		private global::System.String applicationName;

		private global::System.String loginId;

		private global::System.String password;

		/// <summary>
		/// Null until the first registerUcpEventListener, and null again after closeServer.
		/// </summary>
		[global::IKVM.Attributes.Signature("Lde/cyteren/com/rpc/server/RpcServer<Lde/cyteren/com/rpc/direct/DirectTransportToken;>;")]
		private global::de.cyteren.com.rpc.server.RpcServer directRpcServer;

		/// <summary>
		/// Null until open and reset to null by close. getUcpRequests dereferences it, so open must
		/// come first.
		/// </summary>
		[global::IKVM.Attributes.Signature("Lde/cyteren/com/rpc/client/RpcClient<Lde/cyteren/com/rpc/direct/DirectTransportToken;>;")]
		private global::de.cyteren.com.rpc.client.RpcClient directRpcClient;

		/// <summary>
		/// Created once per transport and installed on each client that createClient builds.
		/// Listeners subscribed before open, or before a reopen, still receive failures from later
		/// calls.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private
		                                   | global::IKVM.Attributes.Modifiers.Final)]
		private global::de.cyteren.integration.uci.v30.client.transport.ExceptionConverter exceptionConverter;

		/// <summary>
		/// Only stores its arguments; nothing connects until open or registerUcpEventListener is
		/// called.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 191, 8, 171, 103, 103, 103 })]
		internal DirectUcpTransport(global::System.String applicationName, global::System.String loginId, global::System.String password) : base() {
			this.exceptionConverter = new global::de.cyteren.integration.uci.v30.client.transport.ExceptionConverter();
			this.applicationName = applicationName;
			this.loginId = loginId;
			this.password = password;
		}

		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)35)]
		static DirectUcpTransport() {
			global::de.cyteren.integration.uci.v30.client.transport.direct.DirectUcpTransport.log = global::org.apache.logging.log4j.LogManager.getLogger(global::ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.v30.client.transport.direct.DirectUcpTransport>.Value);
		}

		/// <summary>
		/// Closes the server first, then the client. Both steps check for null, so calling close on
		/// an already-closed transport does nothing further.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 10, 102, 104 })]
		public virtual void close() {
			this.closeServer();
			this.closeClient();
		}

		/// <summary>
		/// An RpcException from shutdown is only logged at info level. The finally block clears the
		/// field in every case, so a later registration builds a new server instead of reusing one
		/// that failed to stop.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 15, 139, 216, 103, 38, 103, 228, 60, 97, 148, 103, 35, 98, 130 })]
		private void closeServer() {
			if (this.directRpcServer != null) {
				try {
					this.directRpcServer.shutdown();
				} catch (global::de.cyteren.com.rpc.RpcException e) {
					global::de.cyteren.integration.uci.v30.client.transport.direct.DirectUcpTransport.log.info("close: Could not shut down directRpcServer.", (global::System.Exception)(e));
				} finally {
					this.directRpcServer = null;
				}
			}
		}

		/// <summary>
		/// Example: applicationName "app" and loginId "user1" give "app/user1". The same name is
		/// used for the callback server and for the callback token handed to the client.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)118)]
		private global::System.String getCallbackServerName() {
			return new global::java.lang.StringBuilder().append(this.applicationName).append("/").append(this.loginId).toString();
		}

		/// <summary>
		/// Sets up the server idempotently: it and its empty registry are created only once, and
		/// startup runs only if the server is not yet running. Repeated registrations therefore
		/// share one server.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 54, 104, 113, 144, 109, 253, 69, 226, 61, 97, 178 })]
		private void createServer() {
			try {
				if (this.directRpcServer == null) {
					global::System.String serverName = this.getCallbackServerName();
					this.directRpcServer = global::de.cyteren.com.rpc.direct.DirectRpcServer.createWithServerName(serverName);
					this.directRpcServer.setRegistry(new global::de.cyteren.com.rpc.server.RpcObjectRegistry());
				}
				if (!(this.directRpcServer.isRunning())) {
					this.directRpcServer.startup();
				}
			} catch (global::de.cyteren.com.rpc.RpcException e) {
				// Any RpcException here reaches the caller as a connection failure with code
				// TRANSPORT_FAILURE, keeping the RpcException as the cause. A server created
				// before the failure stays in the field.
				throw new global::de.cyteren.integration.uci.v30.client.UcpConnectionFailedException(global::de.cyteren.integration.uci.v30.client.UcpConnectionFailedException.Codes.TRANSPORT_FAILURE, "Could not create RPC server", (global::System.Exception)(e));
			}
		}

		/// <summary>
		/// Builds only the client side; the callback server waits until a listener is registered.
		/// Repeated calls keep the existing client.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 76, 104 })]
		public virtual void open() {
			this.createClient();
		}

		/// <summary>
		/// Subscriptions live on the exception converter, not on the RPC client, so they survive
		/// close and a following open.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 84, 110 })]
		public virtual void subscribeUcpTransportEvents(global::de.cyteren.integration.uci.v30.client.transport.UcpTransportEvents listener) {
			this.exceptionConverter.subscribeEvents(listener);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 92, 110 })]
		public virtual void unsubscribeUcpTransportEvents(global::de.cyteren.integration.uci.v30.client.transport.UcpTransportEvents listener) {
			this.exceptionConverter.unsubscribeEvents(listener);
		}

		/// <summary>
		/// The server must exist and be running before the listener can be added to its registry.
		/// The entry is tied to the events interface, which is all that unregisterUcpEventListener
		/// needs to remove it.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 102, 134, 115 })]
		[global::IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		public virtual void registerUcpEventListener(object listener, global::java.lang.Class eventsInterface) {
			this.createServer();
			this.directRpcServer.getRegistry().registerRpcObject(listener, eventsInterface);
		}

		/// <summary>
		/// Does nothing when no server exists. Once the last listener is removed the server is shut
		/// down, so the next registration starts a fresh one.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(Ljava/lang/Class<TEvents;>;)V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 112, 104, 146, 114, 168 })]
		public virtual void unregisterUcpEventListener(global::java.lang.Class eventsInterface) {
			if (this.directRpcServer != null) {
				this.directRpcServer.getRegistry().unregisterRpcObject(eventsInterface);
				if ((bool)(this.directRpcServer.getRegistry().isEmpty())) {
					this.closeServer();
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 33, 107, 134, 98, 108, 255, 78, 69, 226, 60, 98, 167, 2, 98, 135, 110, 108, 143, 145 })]
		private void createClient() {
			// Builds the client once; later calls reuse it until closeClient clears the field.
			if (this.directRpcClient == null) {
				// If either encryption step throws, the stack trace is printed and the callback
				// token is still built with this initial value.
				global::System.String authentication = "";
				try {
					global::System.String encryptedPassword = global::de.cyteren.integration.uci.v30.client.utils.EncryptionUtils.encryptFromString(this.password);
					// The layout is loginId, a colon, then the encrypted form of loginId, an
					// asterisk and the encrypted password, so the password is encrypted twice.
					// Example: loginId "u" gives "u:" followed by the encryption of "u*" joined
					// with the encrypted password.
					authentication = new global::java.lang.StringBuilder().append(this.loginId).append(":").append(global::de.cyteren.integration.uci.v30.client.utils.EncryptionUtils.encryptFromString(new global::java.lang.StringBuilder().append(this.loginId).append("*").append(encryptedPassword).toString())).toString();
				} catch (global::java.security.NoSuchAlgorithmException e) {
					global::java.lang.Throwable.instancehelper_printStackTrace((global::System.Exception)(e));
				} catch (global::java.io.UnsupportedEncodingException e) {
					global::java.lang.Throwable.instancehelper_printStackTrace((global::System.Exception)(e));
				}
				// The callback token names this transport's server and carries the credentials.
				// The server token carries only the target name.
				global::de.cyteren.com.rpc.direct.DirectTransportToken callbackToken = new global::de.cyteren.com.rpc.direct.DirectTransportToken(this.getCallbackServerName(), authentication);
				global::de.cyteren.com.rpc.direct.DirectTransportToken serverToken = new global::de.cyteren.com.rpc.direct.DirectTransportToken("cyteren.direct.uci");
				// The client is created whether or not the callback server has started, since
				// registerUcpEventListener may start it later.
				this.directRpcClient = global::de.cyteren.com.rpc.direct.DirectRpcClient.createWithDefaultAndCallbackServer(serverToken, callbackToken);
				// Installing the converter sends every proxy call failure to the subscribed
				// listeners. It also wraps failures that are not UciException in
				// UcpCommunicationException.
				this.directRpcClient.setExceptionConverter(this.exceptionConverter);
			}
		}

		/// <summary>
		/// Only drops the reference; the client itself is not asked to shut down.
		/// </summary>
		private void closeClient() {
			if (this.directRpcClient != null) {
				this.directRpcClient = (global::de.cyteren.com.rpc.client.RpcClient)(null);
			}
		}

		/// <summary>
		/// Requires a prior open, because directRpcClient is set only by createClient.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 64, 127, 3, 97, 102 })]
		[global::IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[global::IKVM.Attributes.Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)TRequests;")]
		public virtual object getUcpRequests(global::java.lang.Class requestsInterface) {
			try {
				return (object)(this.directRpcClient.createRpcProxy(requestsInterface));
			} catch (global::de.cyteren.com.rpc.RpcException e) {
				// A failure here tears down the whole transport, server and client, before
				// reporting TRANSPORT_FAILURE. The caller must call open again before requesting
				// more proxies.
				this.close();
				throw new global::de.cyteren.integration.uci.v30.client.UcpConnectionFailedException(global::de.cyteren.integration.uci.v30.client.UcpConnectionFailedException.Codes.TRANSPORT_FAILURE, "Could not create RPC proxy", (global::System.Exception)(e));
			}
		}
	}
}
