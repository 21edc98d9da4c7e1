/*
 * Keeps the connection of one proxy. connect opens the transport and fetches the
 * UcpServiceRequests proxy; disconnect drops that proxy and closes the transport. Both tell the
 * UciConnectionEvents listeners after leaving the lock. The manager subscribes itself to the
 * transport's failure events, and a request that fails with a transport failure or with no
 * response from the server leads to disconnect. Other code reaches the server through
 * getServiceRequests, which throws while there is no connection.
 */
using de.cyteren.com.rpc;
using de.cyteren.integration.uci.java.v30.ucp.exceptions;
using de.cyteren.integration.uci.java.v30.exceptions;
using de.cyteren.integration.uci.java.v30.ucp.messages.requests;
using de.cyteren.integration.uci.v30.client.impl;
using de.cyteren.integration.uci.v30.client.transport;
using de.cyteren.integration.uci.v30.client.utils;
using ikvm.@internal;

namespace de.cyteren.integration.uci.v30.client
{
	/// <summary>
	/// Opens and closes the transport of one UCI proxy, keeps its connection state and tells the
	/// connection listeners of every change. A request that fails for lack of the transport counts
	/// as a lost connection.
	/// </summary>
	public class UcpConnectionManager : global::java.lang.Object, UciConnectionRequests, UcpTransportEvents
	{
		private static global::org.apache.logging.log4j.Logger log = global::org.apache.logging.log4j.LogManager.getLogger(ClassLiteral<UcpConnectionManager>.Value);

		private UcpTransport transport;

		private EventsProviderSupport connectionEvents = new EventsProviderSupport(ClassLiteral<UciConnectionEvents>.Value, log);

		private UcpServiceRequests serviceRequests;

		private bool connected;

		public UcpConnectionManager(UcpTransport transport)
		{
			org.apache.commons.lang3.Validate.notNull(transport, "transport=null", new object[0]);
			this.transport = transport;
			transport.subscribeUcpTransportEvents(this);
		}

		public virtual UcpTransport getTransport()
		{
			return this.transport;
		}

		public virtual void connect()
		{
			lock (this)
			{
				// A second connect while connected returns without opening again or telling the
				// listeners.
				if (this.connected)
				{
					return;
				}
				try
				{
					this.transport.open();
					this.serviceRequests = (UcpServiceRequests)this.transport.getUcpRequests(ClassLiteral<UcpServiceRequests>.Value);
					this.connected = true;
				}
				catch (UcpConnectionFailedException e)
				{
					// Closing here keeps a transport that opened but gave no service proxy from
					// staying open; the listeners hear of the error before the exception goes on
					// to the caller.
					this.transport.close();
					((UciConnectionEvents)this.connectionEvents.getEventsDistributor()).receiveConnectionError(e);
					throw;
				}
			}
			// Listeners are told after the lock is released, so other threads do not wait on it
			// while listeners run.
			log.info("connect: Connected to the UCP server.");
			((UciConnectionEvents)this.connectionEvents.getEventsDistributor()).receiveConnectionState(true);
		}

		/// <summary>
		/// Connects on a thread of its own; a failure reaches the listeners only.
		/// </summary>
		public virtual void connectAsync()
		{
			global::java.lang.Thread thread = new global::java.lang.Thread(new AsyncConnect(this), "UcpConnectionManager.connectAsync");
			// Being a daemon, the thread does not keep the process alive.
			thread.setDaemon(true);
			thread.start();
		}

		public virtual void disconnect()
		{
			lock (this)
			{
				if (!this.connected)
				{
					return;
				}
				// The state is cleared before the transport closes, so getServiceRequests throws
				// from here on.
				this.connected = false;
				this.serviceRequests = null;
				this.transport.close();
			}
			log.info("disconnect: Disconnected from the UCP server.");
			((UciConnectionEvents)this.connectionEvents.getEventsDistributor()).receiveConnectionState(false);
		}

		public virtual bool getConnectionState()
		{
			return this.connected;
		}

		/// <summary>
		/// Throws UcpNotConnectedException when there is no connection.
		/// </summary>
		public virtual void checkConnectionState()
		{
			if (!this.connected)
			{
				throw new UcpNotConnectedException("There is no connection to the UCP server.");
			}
		}

		public virtual UcpServiceRequests getServiceRequests()
		{
			this.checkConnectionState();
			return this.serviceRequests;
		}

		public virtual void addConnectionEventListener(UciConnectionEvents listener)
		{
			this.connectionEvents.subscribeEvents(listener);
		}

		public virtual void removeConnectionEventListener(UciConnectionEvents listener)
		{
			this.connectionEvents.unsubscribeEvents(listener);
		}

		public virtual void ucpRequestFailed(global::System.Exception exception, global::java.lang.Class requestsInterface, global::java.lang.reflect.Method method)
		{
			RpcException rpcException = exception as RpcException;
			// Only a transport failure or no response from the server counts as a lost connection;
			// any other failure leaves the state as it is.
			if (rpcException != null && (rpcException.getCode() == RpcException.Codes.Client.TRANSPORT_FAILURE || rpcException.getCode() == RpcException.Codes.Client.NO_RESPONSE_FROM_SERVER))
			{
				log.warn("ucpRequestFailed: Lost the connection to the UCP server.", exception);
				// disconnect returns at once if already disconnected, so several failing requests
				// lead to one state change.
				this.disconnect();
			}
		}

		private sealed class AsyncConnect : global::java.lang.Object, global::java.lang.Runnable
		{
			private UcpConnectionManager manager;

			internal AsyncConnect(UcpConnectionManager manager)
			{
				this.manager = manager;
			}

			public void run()
			{
				try
				{
					this.manager.connect();
				}
				catch (UcpConnectionFailedException e)
				{
					// connect has already told the listeners of the error, so here the failure is
					// only logged.
					log.info("connectAsync: Could not connect to the UCP server.", e);
				}
			}
		}
	}
}
