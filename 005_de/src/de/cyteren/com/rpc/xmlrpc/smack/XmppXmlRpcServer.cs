using org.jivesoftware.smack;
using org.jivesoftware.smack.packet;
using org.jivesoftware.smack.provider;
using org.jivesoftware.smack.filter;
using de.cyteren.com.xmpp.smack;
using org.apache.commons.lang3;
using jutList = global::java.util.List;
using jutArrays = global::java.util.Arrays;
using java.util.concurrent;
using java.util;
using com.google.common.cache;
using java.util.function;
using System;
using System.Runtime.CompilerServices;
using de.cyteren.com.rpc.server;
using org.apache.commons.logging;
using java.lang;
using de.cyteren.com.rpc.common;
using ikvm.@internal;
using IKVM.Runtime;

namespace de.cyteren.com.rpc.xmlrpc.smack
{
	/// <summary>
	/// The <see cref="T:de.cyteren.com.rpc.xmlrpc.smack.XmppXmlRpcServer" /> is responsible for converting XML-RPC method calls, sent by XML stanzas
	/// into method calls to the local <see cref="T:de.cyteren.com.rpc.extensionapi.ServerObjectRegistry" />. Thus you can use objects, registered at a
	/// registry, to be called by remote clients. To support
	/// Cyteren clients use the proprietary, but standard compatible, path:
	/// <see cref="T:de.cyteren.com.rpc.xmlrpc.smack.CyterenXmlRpcPacketExtension" />. Via this way, server side authentication will be possible in
	/// the future.
	/// 
	/// 
	/// Ok, now some details concerning the implementation:
	/// <p>
	/// The call itself is sent in an XMPP IQ stanza via the
	/// <see cref="T:de.cyteren.com.rpc.xmlrpc.smack.XmlRpcRequestPacket" />. This packet extension only encapsulates the
	/// raw data of an XML-RPC call. Since the packet extension is
	/// IQ type, the method MUST return the result packet extension, that is
	/// defined by XEP 0009 (<see cref="T:de.cyteren.com.xmpp.smack.XmlRpcPacketProvider" />). In case of a fault result, an error stanza with
	/// the contained rpc fault will be returned.
	/// </p>
	/// 
	/// <p>
	/// Namespace and type of the query element (defined by the NOT-IMPLEMENTED extension of the standard)
	/// is recognized by the namespace designated by <see cref="F:de.cyteren.com.rpc.common.RpcNamespaces.XML_RPC_PROTOCOL" />.
	/// </p>
	/// 
	/// <p>
	/// <b>How is this all implemented?</b>
	/// In general, the server itself is a Smack packet listener. Each incoming request is passed to a
	/// request handler of the calling user, which executes the call and sends back a response packet
	/// containing the return value of the call or the fault.
	/// </p>
	/// 
	/// <p>
	/// The xml-rpc server will be assigned only to one XMPP user. This means, that it will accept only xml-rpc
	/// calls via stanzas with the XMPP user name as receiving address. If you want to offer xml-rpc calls
	/// over more than one user, you can instantiate more than one xml-rpc server. The calls of a single
	/// sender are executed one after another by the handler of that sender.
	/// </p>
	/// 
	/// <p>
	/// Speaking of multiple server instances, there are several problems to overcome:
	/// 
	/// <ul>
	/// 	<li>Remote object references should not be stored inside ordinary objects like java.lang.String or others.
	/// 		This is a solution for the above scenario with multiple server instances. But it is not implemented yet.
	///
	/// 	</li>
	///
	/// 	<li>Each XMPP session has to be authenticated before RPC calls should be accepted.
	/// 	</li>
	///
	/// 	<li>There has to be given a solution for remote object cleanup on each xml-rpc connection close / abort.
	/// 		The Java api only implements a {@link java.lang.Runtime#addShutdownHook(java.lang.Thread) shutdown hook}, this
	/// 		is most probably not good enough for large systems.
	/// 	</li>
	/// </ul>
	/// </p>
	/// 
	/// </summary>
	public partial class XmppXmlRpcServer : RpcServerBase, PacketListener
	{
		internal const string XMPP_XML_RPC_SERVER_MAX_QUEUE_LENGTH = "de.cyteren.com.rpc.xmlrpc.smack.XmppXmlRpcServer.maxQueueLength";

		private static Log log;

		private Connection _connection;

		private XmppConnector _connector;

		private LoadingCache cache;

		private bool myConnection;

		internal partial class XmlRpcRequestHandler : object
		{
			private XmlRpcRequestExecutor requestExecutor;

			private string name;

			private RpcThreadFactory threadFactory;

			private ThreadPoolExecutor executor;

			internal virtual void handleImpl(XmlRpcRequestPacket packet)
			{
				string jidName = packet.getTo();
				string fromName = packet.getFrom();
				string xmppUserName = XmppXmlRpcServer.accessConnection(this._enclosing).getUser();
				// Only calls addressed exactly to the full JID of this connection are executed.
				// The comparison is on the full string, so a bare JID or another resource of the
				// same account does not match; a null user, as before login, drops every call.
				if (jidName != null && xmppUserName != null && jidName.Equals(xmppUserName))
				{
					// Registry and converter are fetched again for every call, so changes made on
					// the server after the handler was created take effect for the next call.
					this.requestExecutor.setServerObjectRegistry(this._enclosing.getRegistry());
					this.requestExecutor.setAuthTokenConverter(this._enclosing.getAuthTokenConverter());
					XmlRpcResponsePacket responsePacket;
					try
					{
						//convert the packet into a java call and execute locally
						object result = this.requestExecutor.execute(packet.getMethodName(), packet.getParameters(), new JID(fromName));
						//create the result packet
						responsePacket = XmlRpcResponsePacket.createOutgoingResponse(result);
						// The response must carry the request's packet ID so the caller can match
						// the IQ result to its request; from and to are swapped relative to the
						// request.
						responsePacket.setPacketID(packet.getPacketID());
						responsePacket.setFrom(jidName);
						responsePacket.setTo(fromName);
					}
					catch (System.Exception ex)
					{
						// Java exceptions arrive as .NET exceptions here; anything that does not
						// map to java.lang.Exception, such as an Error, is rethrown and the caller
						// gets no response.
						java.lang.Exception e = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (e == null)
						{
							throw;
						}
						System.Exception cause = e.getCause();
						// Matched by simple class name, so the type need not be referenced here.
						// This case is logged only at info level without the stack trace, because
						// the failure lies with a peer that is not connected rather than with the
						// call.
						if (cause != null && "UcpNotConnectedException".Equals(java.lang.Object.instancehelper_getClass(cause).getSimpleName()))
						{
							if (XmppXmlRpcServer.accessLog().isInfoEnabled())
							{
								XmppXmlRpcServer.accessLog().info(e.getMessage() + ": " + Throwable.instancehelper_getMessage(cause) + " Request was " + this.createRequestInfo(packet, fromName));
							}
						}
						else
						{
							XmppXmlRpcServer.accessLog().warn("The RPC procedure call " + this.createRequestInfo(packet, fromName) + " could not be completed.", e);
						}
						// Every mapped failure becomes an error response carrying the fault code
						// and message, so the caller always gets a reply for an accepted call.
						RpcException rpcException = this.requestExecutor.convertExceptionToRpcException(e);
						responsePacket = XmlRpcResponsePacket.createOutgoingFaultResponse(rpcException.getCode(), rpcException.getMessage());
						responsePacket.setPacketID(packet.getPacketID());
						responsePacket.setFrom(jidName);
						responsePacket.setTo(fromName);
					}
					if (XmppXmlRpcServer.accessLog().isTraceEnabled())
					{
						XmppXmlRpcServer.accessLog().trace("XmlRpcRequestHandler.run: Sending xml-rpc result: " + responsePacket.toXML());
					}
					XmppXmlRpcServer.accessConnection(this._enclosing).sendPacket(responsePacket);
				}
				else
				{
					XmppXmlRpcServer.accessLog().warn("XmlRpcRequestHandler.run: Dropping xml-rpc call for wrong XMPP user. Expected for: " + xmppUserName + " Received for: " + jidName);
				}
			}

			private string createRequestInfo(XmlRpcRequestPacket packet, string fromName)
			{
				return packet.getMethodName() + "(" + jutArrays.toString(packet.getParameters()) + ") for " + fromName;
			}

			public XmlRpcRequestHandler(XmppXmlRpcServer enclosing, string name)
					: base()
			{
				this._enclosing = enclosing;
				this.requestExecutor = new XmlRpcRequestExecutor();
				this.name = name;
				this.threadFactory = new RpcThreadFactory("AsynchronousExecutor[" + name + "]");
				int maxQueueLength = java.lang.Integer.getInteger(XmppXmlRpcServer.XMPP_XML_RPC_SERVER_MAX_QUEUE_LENGTH, 30).intValue();
				// ThreadPoolExecutor with core size 0 and max 1: a single worker thread is created
				// on demand and dies after 30 idle seconds, so calls from one sender run strictly
				// in arrival order. Because the queue is bounded (default 30, overridable by the
				// system property), the executor only grows past core when the queue is full, and
				// with max 1 a 31st waiting call is rejected rather than run in parallel.
				this.executor = new ThreadPoolExecutor(0, 1, 30L, TimeUnit.SECONDS, new LinkedBlockingQueue(maxQueueLength), this.threadFactory);
			}

			public virtual void shutdown()
			{
				// shutdownNow interrupts the running call and discards queued ones; discarded
				// calls get no response, only the count is logged.
				jutList remaining = this.executor.shutdownNow();
				if (!remaining.isEmpty())
				{
					XmppXmlRpcServer.accessLog().warn("Shutdown executor for " + this.name + " with " + remaining.size() + " tasks in queue.");
				}
			}

			private void runHandleImpl(XmlRpcRequestPacket packet)
			{
				this.handleImpl(packet);
			}

			public virtual void handle(XmlRpcRequestPacket packet)
			{
				try
				{
					// A handler whose executor was shut down by cache eviction can still be
					// returned here if it was fetched just before removal; checking isTerminated
					// avoids the rejection path in the common case, but a shut-down executor that
					// is not yet terminated still rejects.
					if (this.executor.isTerminated())
					{
						XmppXmlRpcServer.accessLog().info(this.name + ": ignore packet due terminated executor ");
						return;
					}
					this.executor.execute(new HandleRunnable(this, packet));
				}
				catch (RejectedExecutionException ex1)
				{
					XmppXmlRpcServer.accessLog().error(this.name + ": Request rejected: " + this.name + " " + this.executor + " " + ex1.getLocalizedMessage());
					CharSequence cs = this.threadFactory.printStackTracesOfLiveThreads();
					string stackTraces = cs.ToString();
					XmppXmlRpcServer.accessLog().error("===============Thread dump==================");
					XmppXmlRpcServer.accessLog().error(stackTraces);
					XmppXmlRpcServer.accessLog().error("=============Thread dump end================");
				}
			}

			private XmppXmlRpcServer _enclosing;

			internal sealed class HandleRunnable : Runnable
			{
				internal HandleRunnable(XmlRpcRequestHandler handler, XmlRpcRequestPacket packet)
				{
					this.handler = handler;
					this.packet = packet;
				}

				public void run()
				{
					this.handler.runHandleImpl(this.packet);
				}

				private XmlRpcRequestHandler handler;

				private XmlRpcRequestPacket packet;
			}
		}

		/// <summary>
		/// Constructs a new xml-rpc server, with a already established XMPP connection.
		/// <p>
		/// The received connection is only added, to receive incoming packets. The server does not handle
		/// the connection state: It does not connect, reconnect or disconnect. This part of the lifetime
		/// management of the connection has to be taken over by the caller. In particular the server does
		/// not register for a registry, it is still necessary to register the server in a registry by hand.
		/// </p>
		/// 
		/// <p>
		/// Starting the server via the corresponding startup method (or method {@link #startupAsync()})
		/// causes the server to add its internal packet filter, which will subscribe
		/// for all incoming stanzas. This server is designed to verify that all relevant stanzas are
		/// sent to its correct user name in the case, that a xml rpc call for a different user was
		/// recieved, a warning will be logged.
		/// </p>
		/// </summary>
		/// <param name="connection"> Smack connection object It must be open!</param>
		internal XmppXmlRpcServer(Connection connection)
		{
			this.myConnection = false;
			Validate.notNull(connection, "connection=null", new object[0]);
			// The connection is owned by the caller, so shutdown never disconnects it and startup
			// never connects it.
			this.myConnection = false;
			this._connection = connection;
			XmppXmlRpcServer.log.trace("constructor: Xml-rpc server created.");
			this.cache = this.buildCache();
		}

		/// <summary>
		/// Extends/Instantiates the cache for the xml-rpc requests, such that whenever a request needs
		/// to be executed, the appropriate xml-rpc handler (to be executed within some kind of thread)
		/// is required <b>and</b> removed after some time of inactivity.
		/// 
		/// The required handler will trigger the automatic removal of each xml-rpc handler, when
		/// the time since last access on the given handler is exceeded to expire. So the cache
		/// eventually removes all resources for each used xmpp-user.
		/// </summary>
		/// <returns> The cache with handler factory associated.</returns>
		private LoadingCache buildCache()
		{
			// One handler per sender JID, evicted 10 minutes after its last access. The removal
			// listener shuts down the evicted handler's executor, so its thread and queue are
			// released; Guava runs eviction lazily during other cache operations, so removal can
			// happen later than 10 minutes.
			return CacheBuilder.newBuilder().expireAfterAccess(10L, TimeUnit.MINUTES).removalListener(new HandlerRemovalListener()).build(new RequestHandlerLoader(this));
		}

		/// <summary>
		/// Constructs a new xml-rpc server. Opens a new (asynchronously connecting) Smack connection
		/// to the XMPP server and assigns it as a connection object.
		/// </summary>
		/// <param name="xmppUserName">  XMPP user name to use </param>
		/// <param name="xmppResource">  XMPP resource </param>
		/// <param name="xmppPassword">  Password appropriate for the user name </param>
		/// <param name="xmppServerHostName">  XMPP server to use </param>
		/// <param name="xmppServerPort">  XMPP server port (only for direct connection) </param>
		/// <param name="xmppUseSSL">  Use SSL protocol (only for direct connection) </param>
		/// <param name="xmppAutoReconnect">  Auto reconnect after disconnect? (not relevant for async. connection) </param>
		/// <param name="xmppSendPresence">   Send regular presence stanzas to announce availability (not relevant for async. connection) </param>
		private XmppXmlRpcServer(string xmppUserName, string xmppResource, string xmppPassword, string xmppServerHostName, int xmppServerPort, bool xmppUseSSL, bool xmppAutoReconnect, bool xmppSendPresence)
		{
			this.myConnection = false;
			// This server owns the connection it creates here, so startup connects it and shutdown
			// disconnects it.
			this.myConnection = true;
			this._connector = new XmppConnector(xmppUserName, xmppResource, xmppPassword, xmppServerHostName, xmppServerPort,
					xmppUseSSL, xmppAutoReconnect, xmppSendPresence);
			this._connection = this._connector.getConnection();
			XmppXmlRpcServer.log.trace("constructor: Xml-rpc server created.");
			this.cache = this.buildCache();
		}

		/// <summary>
		/// Removes the packet listener from the connection.
		/// </summary>
		private void stopListening()
		{
			this._connection.removePacketListener(this);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private void startup(bool async)
		{
			// Synchronized together with shutdownImpl, so a start and a stop cannot interleave; a
			// second start while running only logs.
			if (!this.running)
			{
				XmppConnectionException e = null;
				if (async)
				{
					XmppXmlRpcServer.log.debug("startup: Xml-rpc server starting in asynchronous mode...");
				}
				else
				{
					XmppXmlRpcServer.log.debug("startup: Xml-rpc server starting in regular mode...");
				}
				if (this.myConnection)
				{
					if (async)
					{
						this._connector.startAsyncConnects();
					}
					else
					{
						try
						{
							this._connector.startConnects();
						}
						catch (XmppConnectionException ex)
						{
							e = ex;
						}
					}
				}
				// The listener is added and the server marked running even when the blocking
				// connect failed, so the server stays started and can receive calls once the
				// connector connects later; the failure is rethrown only afterwards.
				this.startListening();
				this.running = true;
				if (e != null)
				{
					throw e;
				}
			}
			else
			{
				XmppXmlRpcServer.log.debug("startup: Xml-rpc server is allready running.");
			}
		}

		/// <summary>
		/// Adds the packet listener to the connection.
		/// </summary>
		private void startListening()
		{
			// Only IQ stanzas parsed into XmlRpcRequestPacket with the IQ type given here reach
			// processPacket; results and errors of other IQs are ignored.
			this._connection.addPacketListener(this, new AndFilter(new PacketFilter[]
			{
				new PacketTypeFilter(ClassLiteral<XmlRpcRequestPacket>.Value),
				new IQTypeFilter(IQ.Type.SET)
			}));
		}

		/// <summary>
		/// Retrieves the rpc-server address from the connection object
		/// </summary>
		/// <returns> the server address (full JID)</returns>
		public override RpcTransportToken getServerAddress()
		{
			return JID.fetchFromConnection(this._connection);
		}

		public static XmppXmlRpcServer createWithExistingConnection(Connection connection)
		{
			return new XmppXmlRpcServer(connection);
		}

		internal static Log accessLog()
		{
			return XmppXmlRpcServer.log;
		}

		/// <summary>
		/// Gets the XMPP connection of the given server.
		/// </summary>
		/// <returns> The XMPP connection</returns>
		internal static Connection accessConnection(XmppXmlRpcServer xmppXmlRpcServer)
		{
			return xmppXmlRpcServer._connection;
		}

		private static void shutdownRemovedHandler(RemovalNotification removal)
		{
			((XmlRpcRequestHandler)removal.getValue()).shutdown();
		}

		internal virtual XmlRpcRequestHandler createXmlRpcRequestHandler(string userName)
		{
			return new XmppXmlRpcServer.XmlRpcRequestHandler(this, userName);
		}

		/// <summary>
		/// Constructs a new xml-rpc server. Opens a new (asynchronously connecting) smack connection
		/// to the XMPP server and assigns it as a connection object) after the packet listener will be assigned (by
		/// calling {@link #startup()} or {@link #startupAsync()}.
		/// </summary>
		/// <param name="xmppUserName">  XMPP user name to use </param>
		/// <param name="xmppResource">  XMPP resource </param>
		/// <param name="xmppPassword">  Password appropriate for the user name </param>
		/// <param name="xmppServerHostName">  XMPP server to use </param>
		/// <param name="xmppServerPort">  XMPP server port (only for direct connection) </param>
		/// <param name="xmppUseSSL">  Use SSL protocol (only for direct connection) </param>
		/// <param name="xmppAutoReconnect">  Auto reconnect after disconnect? (not relevant for async. connection) </param>
		/// <param name="xmppSendPresence">   Send regular presence stanzas to announce availability (not relevant for async. connection) </param>
		/// <returns> just the new server object </returns>
		public static XmppXmlRpcServer createWithNewConnection(string xmppUserName, string xmppResource, string xmppPassword, string xmppServerHostName, int xmppServerPort, bool xmppUseSSL, bool xmppAutoReconnect, bool xmppSendPresence)
		{
			return new XmppXmlRpcServer(xmppUserName, xmppResource, xmppPassword, xmppServerHostName, xmppServerPort,
					xmppUseSSL, xmppAutoReconnect, xmppSendPresence);
		}

		/// <summary>
		/// Packet listener callback method, used as a call back for incoming stanzas,
		/// filtered to contain a single query element.
		/// </summary>
		public virtual void processPacket(Packet packet)
		{
			if (packet is XmlRpcRequestPacket)
			{
				if (XmppXmlRpcServer.log.isTraceEnabled())
				{
					XmppXmlRpcServer.log.trace("XmppXmlRpcPacketListener.processPacket: Recieved xml-rpc call: " + packet.toXML());
				}

				((XmlRpcRequestHandler)this.cache.getUnchecked(packet.getFrom())).handle((XmlRpcRequestPacket)packet);
			}
		}

		/// <summary>
		/// Stops the server by removing the listener from the connection.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal override void shutdownImpl()
		{
			// The listener is removed before the handlers are shut down, so no new call is queued
			// to a handler that is being stopped. The stopped handlers then leave the cache, so a
			// later start creates fresh handlers for their senders.
			this.running = false;
			this.stopListening();
			this.cache.asMap().values().forEach(new HandlerShutdownConsumer());
			this.cache.invalidateAll();
			if (this.myConnection)
			{
				this._connector.disconnect();
			}
		}

		/// <summary>
		/// Starts the server by (a)adding the listener and (b) connects the connection. Uses blocking connection.
		/// </summary>
		/// <exception cref="T:de.cyteren.com.rpc.RpcException">can not throw smack's connection exception here, because superclass would not accept </exception>
		/// <seealso cref= de.cyteren.com.rpc.server.RpcServerBase#startupImpl() </seealso>
		/// <seealso cref= #startup(boolean) </seealso>
		/// <seealso cref= #startupAsync() </seealso>
		/// <seealso cref= de.cyteren.com.xmpp.smack.XmppConnector#connect() </seealso>
		protected internal override void startupImpl()
		{
			try
			{
				this.startup(false);
			}
			catch (XmppConnectionException ex)
			{
				// Code 8 marks a failed first connect for the caller of startup; the connection
				// exception is kept as the cause.
				int code = 8;
				string text = "Could not connect to XMPP server on first try";
				throw new RpcException(code, text, ex);
			}
		}

		/// <summary>
		/// Instead of an blocking connection initialization occurring at startup method {@link #startup()}. The
		/// connection initialization is being run asynchronously: The startup
		/// method returns immediately, while the xmlrpc server is still initializing and connecting.
		/// Note: This connection initialization can lead to different scenarios:
		/// <ol>
		/// 	<li>If the server is eventually able to connect, all connection state is managed by the connection
		/// 		object (e.g. reconnections and connection manager registration).
		/// 	</li>
		///
		/// 	<li>If the server is <b>not</b> able to eventually connect, the upper application layer should
		/// 		have to do the following: Try to reconnect, shutdown while still trying to connect or
		/// 		more
		/// 	</li>
		/// </ol>
		/// </summary>
		public virtual void startupAsync()
		{
			try
			{
				this.startup(true);
			}
			catch (XmppConnectionException ex)
			{
				// In async mode the connector is started without the blocking connect, so this
				// catch is only a guard; any exception is logged, not thrown, and the server still
				// counts as running.
				XmppXmlRpcServer.log.warn("startupAsync: Asynchronous startup caught exception.", ex);
			}
		}

		/// <summary>
		/// Retrieves the smack connection associated with this server.
		/// </summary>
		/// <returns> The connection object</returns>
		public virtual Connection getConnection()
		{
			return this._connection;
		}

		static XmppXmlRpcServer()
		{
			XmppXmlRpcServer.log = LogFactory.getLog(ClassLiteral<XmppXmlRpcServer>.Value);
			// Registered once per process when the type is first used, so every Smack connection
			// parses XEP-0009 query elements in the jabber:iq:rpc namespace with this provider,
			// even connections not used by this server.
			ProviderManager.getInstance().addIQProvider("query", "jabber:iq:rpc", new XmlRpcPacketProvider());
		}

		internal class RequestHandlerLoader : CacheLoader
		{
			/// <param name="key"> the key to load </param>
			public virtual XmppXmlRpcServer.XmlRpcRequestHandler load(string key)
			{
				if (XmppXmlRpcServer.accessLog().isDebugEnabled())
				{
					XmppXmlRpcServer.accessLog().debug("Create new XmlRpcHandler for " + key);
				}
				return server.createXmlRpcRequestHandler(key);
			}

			/// <summary>
			/// Guava calls the untyped overload; the cast requires string keys, which processPacket
			/// supplies as sender JIDs.
			/// </summary>
			public override object load(object key)
			{
				return load((string)key);
			}

			internal RequestHandlerLoader(XmppXmlRpcServer enclosing)
			{
				this.server = enclosing;
			}

			private XmppXmlRpcServer server;
		}

		private sealed class HandlerRemovalListener : RemovalListener
		{
			internal HandlerRemovalListener()
			{
			}

			/// <summary>
			/// Called for expiry and explicit removal alike, so every handler that leaves the cache
			/// has its executor shut down.
			/// </summary>
			public void onRemoval(RemovalNotification removal)
			{
				XmppXmlRpcServer.shutdownRemovedHandler(removal);
			}
		}

		private sealed class HandlerShutdownConsumer : Consumer
		{
			internal HandlerShutdownConsumer()
			{
			}

			public void accept(object value)
			{
				((XmlRpcRequestHandler)value).shutdown();
			}

			public Consumer andThen(Consumer after)
			{
				return Consumer.__DefaultMethods.andThen(this, after);
			}
		}
	}
}
