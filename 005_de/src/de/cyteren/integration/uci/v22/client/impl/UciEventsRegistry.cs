/*
 * Tracks which listeners want events of which UCI services and keeps the server-side subscriptions
 * in step with them. The shared state is a map from service name to an events provider, and every
 * read or change of it happens while holding a lock on that map. Subscribing creates a provider on
 * first use, registers its distributor with the transport and asks the server for the service's
 * events; unsubscribing the last listener reverses those steps. Because the registry listens for
 * connection events, each change to connected resubscribes all known services at the server.
 */
using System.Runtime.CompilerServices;
using de.cyteren.integration.uci.java.v22;
using de.cyteren.integration.uci.java.v22.exceptions;
using de.cyteren.integration.uci.java.v22.ucp.messages.requests;
using de.cyteren.integration.uci.v22.client.transport;
using de.cyteren.integration.uci.v22.client.utils;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util;
using org.apache.commons.lang3;
using org.apache.commons.logging;

namespace de.cyteren.integration.uci.v22.client.impl
{
	internal class UciEventsRegistry : global::java.lang.Object, UciConnectionEvents
	{
		private static global::org.apache.commons.logging.Log log = LogFactory.getLog(ClassLiteral<UciEventsRegistry>.Value);

		/// <summary>
		/// Keyed by the service name derived from the interface, so there is at most one provider,
		/// and one events interface, per name.
		/// </summary>
		[Signature("Ljava/util/Map<Ljava/lang/String;Lde/cyteren/integration/uci/v22/client/utils/EventsProviderSupport<*>;>;")]
		private global::java.util.Map eventsProviders;

		private UcpConnectionManager connectionManager;

		[LineNumberTable(new byte[] { 159, 180, 232, 60, 235, 69, 103, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal UciEventsRegistry(UcpConnectionManager connectionManager)
		{
			this.eventsProviders = (Map)new HashMap();
			this.connectionManager = connectionManager;
			// This registration is what makes receiveConnectionState reach the registry after a
			// reconnect.
			connectionManager.addConnectionEventListener(this);
		}

		/// <summary>
		/// Returns whether the listener was added. The synchronous mode waits for the server's
		/// answer and may throw UciException. The asynchronous mode reports true at once, only logs
		/// server failures, and sends nothing while disconnected, which leaves the subscription to
		/// the next reconnect.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;Z)Z")]
		[LineNumberTable(new byte[]
		{
			159, 124, 98, 114, 146, 108, 135, 130,
			110, 99, 117, 57, 167, 117, 57, 197,
			147, 100, 109, 111, 110, 99, 103, 132,
			170, 111, 144, 118, 191, 0, 99, 104,
			117, 47, 213, 99, 117, 47, 133, 105,
			103, byte.MaxValue, 4, 59, 101, 117, 47, 133,
			105, 103, 173, 112, 119
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool subscribeEvents(object listener, Class serviceInterface, bool asynchronous)
		{
			Validate.notNull(listener, "listener=null", new object[0]);
			Validate.notNull((object)serviceInterface, "serviceInterface=null", new object[0]);
			UcpTransport transport = this.connectionManager.getTransport();
			string serviceName = UciServices.getServiceName(serviceInterface);
			bool subscribed = false;
			lock (this.eventsProviders)
			{
				if (asynchronous)
				{
					log.debug(new StringBuilder().append("subscribeEvents: Asynchronously subscribing events of service interface ").append(serviceInterface.getName()).append("...").toString());
				}
				else
				{
					log.debug(new StringBuilder().append("subscribeEvents: Synchronously trying to subscribe events of service interface ").append(serviceInterface.getName()).append("...").toString());
				}

				EventsProviderSupport eventsProvider = (EventsProviderSupport)this.eventsProviders.get(serviceName);
				try
				{
					// First listener for this service: the provider is stored and its distributor
					// registered with the transport before the server is asked, and the finally
					// block undoes both if the subscription does not succeed.
					if (eventsProvider == null)
					{
						eventsProvider = new EventsProviderSupport(serviceInterface, log);
						this.eventsProviders.put(serviceName, eventsProvider);
						transport.registerUcpEventListener(eventsProvider.getEventsDistributor(), serviceInterface);
						if (asynchronous)
						{
							// Runs on the calling thread while the lock is held, but its outcome
							// does not change the result, because refusals and UciExceptions are
							// only logged.
							this.subscribeEventsAtServerAsync(serviceName);
							subscribed = true;
						}
						else
						{
							// False here means the server refused this service's events; finally
							// then removes the new provider again.
							subscribed = this.subscribeEventsAtServer(serviceName);
						}
					}
					else if (!serviceInterface.equals(eventsProvider.getEventsInterface()))
					{
						string message = new StringBuilder().append("It is not allowed to register different Interfaces for the same UCI service name. Trying to register: ").append(serviceInterface.getName()).append(", already registered: ").append(eventsProvider.getEventsInterface().getName()).toString();
						// Thrown while subscribed is still false, so finally also runs its cleanup
						// check on the existing provider.
						throw new IllegalArgumentException(message);
					}
					else
					{
						subscribed = true;
					}

					// For an already known service with the same interface, subscribed is true
					// here, so the listener is added to the existing provider.
					if (subscribed)
					{
						eventsProvider.subscribeEvents(listener);
						log.debug(new StringBuilder().append("subscribeEvents: Successfully subscribed events of service interface ").append(serviceInterface.getName()).toString());
					}
				}
				finally
				{
					// Runs on success, on refusal and on exceptions alike. Example: when the
					// server refuses a first synchronous subscription, the fresh provider has no
					// subscribers, so the transport listener is unregistered, the map entry is
					// removed and false is returned.
					if (!subscribed)
					{
						log.debug(new StringBuilder().append("subscribeEvents: Could not subscribe events of service interface ").append(serviceInterface.getName()).toString());
						// A provider that still has listeners is kept, so a failed attempt never
						// removes an earlier listener's subscription.
						if (!eventsProvider.hasSubscribers())
						{
							transport.unregisterUcpEventListener(serviceInterface);
							this.eventsProviders.remove(serviceName);
						}
					}
				}
			}

			return subscribed;
		}

		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)Z")]
		[LineNumberTable(64)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual bool subscribeEvents(object listener, Class serviceInterface)
		{
			return this.subscribeEvents(listener, serviceInterface, false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[LineNumberTable(new byte[] { 18, 106 })]
		internal virtual void subscribeEventsAsync(object listener, Class serviceInterface)
		{
			this.subscribeEvents(listener, serviceInterface, true);
		}

		/// <summary>
		/// Does nothing for a service with no provider. When the removed listener was the last one,
		/// the server is told to stop, the map entry is dropped and the transport listener is
		/// unregistered, so a later subscribeEvents starts from scratch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		[LineNumberTable(new byte[] { 99, 114, 146, 108, 135, 141, 114, 102, 117, 57, 133, 103, 104, 103, 109, 135, 117, 47, 165, 111 })]
		internal virtual void unsubscibeEvents(object listener, Class serviceInterface)
		{
			Validate.notNull(listener, "listener=null", new object[0]);
			Validate.notNull((object)serviceInterface, "serviceInterface=null", new object[0]);
			UcpTransport transport = this.connectionManager.getTransport();
			string serviceName = UciServices.getServiceName(serviceInterface);
			lock (this.eventsProviders)
			{
				EventsProviderSupport eventsProvider = (EventsProviderSupport)this.eventsProviders.get(serviceName);
				if (eventsProvider != null)
				{
					log.debug(new StringBuilder().append("unsubscibeEvents: Trying to unsubscribe events of service interface ").append(serviceInterface.getName()).append("...").toString());
					eventsProvider.unsubscribeEvents(listener);
					if (!eventsProvider.hasSubscribers())
					{
						// A UciException from the server or a lost connection does not stop the
						// local cleanup that follows.
						this.unsubscribeEventsAtServerAsync(serviceName);
						this.eventsProviders.remove(serviceName);
						transport.unregisterUcpEventListener(serviceInterface);
					}

					log.debug(new StringBuilder().append("unsubscibeEvents: Successfully unsubscribed events of service interface ").append(serviceInterface.getName()).toString());
				}
			}
		}

		/// <summary>
		/// Only a change to connected matters; a disconnect keeps all providers so that they can be
		/// resubscribed later.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 94, 98, 99, 136 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void receiveConnectionState(bool connected)
		{
			if (connected)
			{
				this.resubscribeAllEvents();
			}
		}

		/// <summary>
		/// Connection errors need no action here, since recovery happens through the next connected
		/// state.
		/// </summary>
		public virtual void receiveConnectionError(UcpConnectionFailedException exception)
		{
		}

		/// <summary>
		/// Used where a subscription must not fail the caller: it does nothing while disconnected,
		/// logs a refusal as a warning and logs a UciException at info level.
		/// </summary>
		[LineNumberTable(new byte[] { 80, 141, 104, 99, 255, 23, 69, 2, 97, 176 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void subscribeEventsAtServerAsync(string serviceName)
		{
			if (this.connectionManager.getConnectionState())
			{
				try
				{
					bool subscribed = this.subscribeEventsAtServer(serviceName);
					if (!subscribed)
					{
						log.warn(new StringBuilder().append("asyncSubscribeEventsAtServer: The server does not support the requested events ").append(serviceName).toString());
					}
				}
				catch (UciException exception)
				{
					log.info("asyncSubscribeEventsAtServer: Could not subscribe events at server.", exception);
				}
			}
		}

		/// <summary>
		/// Returns the server's answer on whether it supports the service's events; a UciException
		/// from the request passes to the caller.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[LineNumberTable(new byte[] { 94, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool subscribeEventsAtServer(string serviceName)
		{
			UcpServiceRequests serviceRequests = this.connectionManager.getServiceRequests();
			return serviceRequests.subscribeEvents(serviceName);
		}

		[LineNumberTable(new byte[] { 124, 141, 185, 2, 97, 176 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void unsubscribeEventsAtServerAsync(string serviceName)
		{
			if (this.connectionManager.getConnectionState())
			{
				try
				{
					this.unsubscribeEventsAtServer(serviceName);
				}
				catch (UciException exception)
				{
					log.info("unsubscribeEventsAtServerAsync: Could not unsubscribe events at server.", exception);
				}
			}
		}

		[LineNumberTable(new byte[] { 160, 70, 108, 105 })]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void unsubscribeEventsAtServer(string serviceName)
		{
			UcpServiceRequests serviceRequests = this.connectionManager.getServiceRequests();
			serviceRequests.unsubscribeEvents(serviceName);
		}

		/// <summary>
		/// Sends a subscription for every service name in the map and keeps each provider even when
		/// the server refuses. The catch lies outside the loop, so a UciException from any request
		/// ends the pass and the remaining services are not resubscribed; the error is logged as a
		/// warning.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 187, 140, 109, 111, 127, 6, 105,
			100, 191, 5, 98, 111, 191, 49, 2,
			98, 145
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void resubscribeAllEvents()
		{
			try
			{
				UcpServiceRequests serviceRequests = this.connectionManager.getServiceRequests();
				// Holding the lock keeps subscribe and unsubscribe from changing the map while its
				// key set is being iterated.
				lock (this.eventsProviders)
				{
					log.debug("resubscribeAllEvents: Resubscribing all UCP events...");
					Iterator iterator = this.eventsProviders.keySet().iterator();
					while (iterator.hasNext())
					{
						string serviceName = (string)iterator.next();
						bool subscribed = serviceRequests.subscribeEvents(serviceName);
						if (!subscribed)
						{
							log.warn(new StringBuilder().append("resubscribeAllEvents:  The server does not support the requested events ").append(serviceName).toString());
						}
					}

					log.debug("resubscribeAllEvents: Finished resubscribing events.");
				}
			}
			catch (UciException exception)
			{
				log.warn("resubscribeAllEvents: Error while resubscribing UCP events.", exception);
			}
		}
	}
}
