/*
 * Serves XML-RPC calls over an XMPP connection. The connection is either passed in by the caller
 * or created and owned by the server through an XmppConnector. Startup builds a bounded thread
 * pool and registers a packet listener filtered to XML-RPC SET requests; the listener feeds
 * requests to the pool, and the handlers reply over the same connection. Shutdown removes the
 * listener, stops the pool, and disconnects the connection only if the server owns it. The static
 * constructor registers the Jabber-RPC IQ provider before any instance exists.
 */
using System;

namespace de.cyteren.com.rpc.xmlrpc.smack
{
	public partial class XmppXmlRpcServer : global::de.cyteren.com.rpc.server.RpcServerBase
	{
		public static XmppXmlRpcServer createWithExistingConnection(global::org.jivesoftware.smack.Connection connection)
		{
			return new de.cyteren.com.rpc.xmlrpc.smack.XmppXmlRpcServer(connection);
		}

		/// <summary>
		/// The server never connects or disconnects a caller-supplied connection, because
		/// myConnection stays false.
		/// </summary>
		private XmppXmlRpcServer(global::org.jivesoftware.smack.Connection connection) : base()
		{
			_packetListener = new XmppXmlRpcPacketListener(this);
			myConnection = false;
			global::org.apache.commons.lang3.Validate.notNull((object)connection, "connection=null", new object[0]);
			myConnection = false;
			_connection = connection;
			log.trace((object)"constructor: Xml-rpc server created.");
		}

		private XmppXmlRpcServer(string xmppUserName, string xmppResource, string xmppPassword, string xmppServerHostName, int xmppServerPort, bool xmppUseSSL, bool xmppAutoReconnect, bool xmppSendPresence) : base()
		{
			_packetListener = new XmppXmlRpcPacketListener(this);
			myConnection = false;
			myConnection = true;
			// The server owns this connection: startup connects it and shutdownImpl disconnects
			// it.
			_connector = new global::de.cyteren.com.xmpp.smack.XmppConnector(xmppUserName, xmppResource, xmppPassword, xmppServerHostName, xmppServerPort, xmppUseSSL, xmppAutoReconnect, xmppSendPresence);
			_connection = _connector.getConnection();
			log.trace((object)"constructor: Xml-rpc server created.");
		}

		private void stopListening()
		{
			_connection.removePacketListener(_packetListener);
		}

		/// <summary>
		/// This method is synchronized, like shutdownImpl, so startup and shutdown of one instance
		/// never overlap; a call while the server is already running only logs.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private void startup(bool asynchronous)
		{
			if (!running)
			{
				global::de.cyteren.com.xmpp.smack.XmppConnectionException connectException = null;
				if (asynchronous)
				{
					log.debug((object)"startup: Xml-rpc server starting in asynchronous mode...");
				}
				else
				{
					log.debug((object)"startup: Xml-rpc server starting in regular mode...");
				}
				if (myConnection)
				{
					if (asynchronous)
					{
						_connector.startAsyncConnects();
					}
					else
					{
						// A synchronous connect failure is stored instead of thrown. The pool and
						// listener are still set up and running is set before the stored failure
						// is rethrown at the end.
						try
						{
							_connector.startConnects();
						}
						catch (global::de.cyteren.com.xmpp.smack.XmppConnectionException e)
						{
							connectException = e;
						}
					}
				}
				// Pool sizes come from Java system properties and default to 5 core threads, 15
				// maximum threads and a queue of 150.
				int maxPoolSize = global::java.lang.Integer.getInteger("XmppXmlRpcServer.maxPoolSize", 15).intValue();
				int corePoolSize = global::java.lang.Integer.getInteger("XmppXmlRpcServer.corePoolSize", 5).intValue();
				// A core size above the maximum is lowered to the maximum; for example,
				// corePoolSize=20 with maxPoolSize=15 gives 15.
				if (corePoolSize > maxPoolSize)
				{
					corePoolSize = maxPoolSize;
					corePoolSize = global::java.lang.Math.max(1, corePoolSize);
				}
				int maxQueueLength = global::java.lang.Integer.getInteger("XmppXmlRpcServer.maxQueueLength", 150).intValue();
				rpcThreadFactory = new global::de.cyteren.com.rpc.common.RpcThreadFactory("XmppXmlRpcServer");
				// Threads beyond the core count start only once the bounded queue is full, and
				// idle extra threads end after 90 seconds. Past both limits, submissions are
				// rejected and handled in the packet listener.
				_executor = new global::java.util.concurrent.ThreadPoolExecutor(corePoolSize, maxPoolSize, 90L, global::java.util.concurrent.TimeUnit.SECONDS, new global::java.util.concurrent.ArrayBlockingQueue(maxQueueLength), rpcThreadFactory);
				startListening();
				running = true;
				log.info((object)("startup: Xml-rpc server started. XmppXmlRpcServer.corePoolSize: " + corePoolSize + ", XmppXmlRpcServer.maxPoolSize: " + maxPoolSize + ", XmppXmlRpcServer.maxQueueLength: " + maxQueueLength));
				if (connectException != null)
				{
					throw connectException;
				}
			}
			else
			{
				log.debug((object)"startup: Xml-rpc server is allready running.");
			}
		}

		private void startListening()
		{
			// Only XmlRpcRequestPacket instances of IQ type SET reach the listener.
			_connection.addPacketListener(_packetListener, new global::org.jivesoftware.smack.filter.AndFilter(new global::org.jivesoftware.smack.filter.PacketFilter[] { new global::org.jivesoftware.smack.filter.PacketTypeFilter(global::ikvm.@internal.ClassLiteral<XmlRpcRequestPacket>.Value), new global::org.jivesoftware.smack.filter.IQTypeFilter(global::org.jivesoftware.smack.packet.IQ.Type.SET) }));
		}

		public virtual JID getServerAddress()
		{
			return JID.fetchFromConnection(_connection);
		}

		public static XmppXmlRpcServer createWithNewConnection(string xmppUserName, string xmppResource, string xmppPassword, string xmppServerHostName, int xmppServerPort, bool xmppUseSSL, bool xmppAutoReconnect, bool xmppSendPresence)
		{
			return new de.cyteren.com.rpc.xmlrpc.smack.XmppXmlRpcServer(xmppUserName, xmppResource, xmppPassword, xmppServerHostName, xmppServerPort, xmppUseSSL, xmppAutoReconnect, xmppSendPresence);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		protected internal override void shutdownImpl()
		{
			// The listener is removed before the executor is shut down and set to null. Shutdown
			// lets already queued handlers finish but accepts no new ones.
			running = false;
			stopListening();
			_executor.shutdown();
			_executor = null;
			if (myConnection)
			{
				_connector.disconnect();
			}
		}

		protected internal override void startupImpl()
		{
			try
			{
				startup(false);
			}
			catch (global::de.cyteren.com.xmpp.smack.XmppConnectionException e)
			{
				// A failed first connect surfaces as an RpcException with code 8, even though the
				// pool and listener are already running.
				throw new global::de.cyteren.com.rpc.RpcException(8, "Could not connect to XMPP server on first try", e);
			}
		}

		public virtual void startupAsync()
		{
			try
			{
				startup(true);
			}
			catch (global::de.cyteren.com.xmpp.smack.XmppConnectionException e)
			{
				// Here a connect failure is only logged, and the server stays started.
				log.warn((object)"startupAsync: Asynchronous startup caught exception.", e);
			}
		}

		public virtual global::org.jivesoftware.smack.Connection getConnection()
		{
			return _connection;
		}

		static XmppXmlRpcServer()
		{
			log = global::org.apache.commons.logging.LogFactory.getLog(global::ikvm.@internal.ClassLiteral<XmppXmlRpcServer>.Value);
			// Registers XmlRpcPacketProvider for query elements in the jabber:iq:rpc namespace
			// with Smack's global provider manager, so that provider parses incoming IQ payloads
			// of that kind.
			global::org.jivesoftware.smack.provider.ProviderManager.getInstance().addIQProvider("query", "jabber:iq:rpc", (object)new global::de.cyteren.com.xmpp.smack.XmlRpcPacketProvider());
		}
	}
}
