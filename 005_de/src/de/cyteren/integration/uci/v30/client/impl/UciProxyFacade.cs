/*
 * Two facades give the UCI client one front for its connection and service calls. UciProxyFacade
 * holds a connection delegate and a service delegate and forwards each call unchanged: connect,
 * state and connection-listener calls go to the first, while service discovery, event subscription
 * and request lookups go to the second. UciServiceRequestsFacade is a service-side implementation
 * that validates arguments and then works through one shared UcpConnectionManager. It reads the
 * manager's UcpServiceRequests for discovery and takes the transport for request proxies. Event
 * subscriptions go to a UciEventsRegistry that is built over that same manager. It refuses the
 * connection events service for subscription and the connection requests service for proxies,
 * throwing IllegalArgumentException before the registry, manager or transport is touched.
 */
using System;
namespace de.cyteren.integration.uci.v30.client.impl
{
	/// <summary>
	/// Holds no state beyond the two delegates and adds no checks of its own, so null arguments,
	/// refused service names and connection-state failures surface only as the delegates raise
	/// them.
	/// </summary>
	[global::IKVM.Attributes.Implements(new string[] { "de.cyteren.integration.uci.v30.client.UciProxy" })]
	public class UciProxyFacade : global::java.lang.Object, UciProxy, UciServiceRequests, UciConnectionRequests
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 181, 104, 114, 146, 103, 103 })]
		public UciProxyFacade(UciConnectionRequests connectionRequests, UciServiceRequests serviceRequests)
		{
			// Both delegates are checked before either is stored, so a null argument makes
			// commons-lang3 throw NullPointerException with the given message, and no facade is
			// built with a missing delegate.
			global::org.apache.commons.lang3.Validate.notNull((object)connectionRequests, "connectionRequests=null", new object[0]);
			global::org.apache.commons.lang3.Validate.notNull((object)serviceRequests, "serviceRequests=null", new object[0]);
			this.connectionRequests = connectionRequests;
			this.serviceRequests = serviceRequests;
		}
		
		// Receives every connect, disconnect, state and connection-listener call; it is set only
		// in the constructor.
		private UciConnectionRequests connectionRequests;
		
		// Receives every discovery, subscription and request-proxy call; it is set only in the
		// constructor.
		private UciServiceRequests serviceRequests;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(52)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		public virtual global::java.util.List getProvidedEvents()
		{
			// The returned list is whatever the service delegate produces; this facade neither
			// copies nor filters it.
			return serviceRequests.getProvidedEvents();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(60)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		public virtual bool providesEvents(string serviceName)
		{
			return serviceRequests.providesEvents(serviceName);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(68)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(Ljava/lang/Class<TEvents;>;)Z")]
		public virtual bool providesEvents(global::java.lang.Class serviceInterface)
		{
			return serviceRequests.providesEvents(serviceInterface);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(77)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)Z")]
		public virtual bool subscribeEvents(object listener, global::java.lang.Class serviceInterface)
		{
			return serviceRequests.subscribeEvents(listener, serviceInterface);
		}
		
		// Unlike subscribeEvents, this forwards without returning a boolean, so the caller gets no
		// result from the delegate here.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 36, 111 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		public virtual void subscribeEventsAsync(object listener, global::java.lang.Class serviceInterface)
		{
			serviceRequests.subscribeEventsAsync(listener, serviceInterface);
		}
		
		// Unlike the subscribe methods, this declares no UciException, so callers are not required
		// to handle one on removal.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 45, 111 })]
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		public virtual void unsubscibeEvents(object listener, global::java.lang.Class serviceInterface)
		{
			serviceRequests.unsubscibeEvents(listener, serviceInterface);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(103)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		public virtual global::java.util.List getProvidedRequests()
		{
			return serviceRequests.getProvidedRequests();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(111)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		public virtual bool providesRequests(string serviceName)
		{
			return serviceRequests.providesRequests(serviceName);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(119)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)Z")]
		public virtual bool providesRequests(global::java.lang.Class serviceInterface)
		{
			return serviceRequests.providesRequests(serviceInterface);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(127)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)TRequests;")]
		public virtual object getRequests(global::java.lang.Class serviceInterface)
		{
			// The returned object is typed by the generic signature as the requested interface;
			// any refusal or connection check is left to the service delegate.
			return serviceRequests.getRequests(serviceInterface);
		}
		
		// This is the blocking form and the only connection call declaring
		// UcpConnectionFailedException; connectAsync declares none and returns at once to its
		// caller.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 85, 109 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		public virtual void connect()
		{
			connectionRequests.connect();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 93, 109 })]
		public virtual void connectAsync()
		{
			connectionRequests.connectAsync();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 101, 109 })]
		public virtual void disconnect()
		{
			connectionRequests.disconnect();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(159)]
		public virtual bool getConnectionState()
		{
			// The boolean comes straight from the connection delegate; its meaning is defined
			// there.
			return connectionRequests.getConnectionState();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 117, 110 })]
		public virtual void addConnectionEventListener(UciConnectionEvents listener)
		{
			// Connection events are observed through this listener path. UciServiceRequestsFacade
			// refuses the connection events service in subscribeEvents, so when paired with it,
			// this path is the way to receive them.
			connectionRequests.addConnectionEventListener(listener);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 125, 110 })]
		public virtual void removeConnectionEventListener(UciConnectionEvents listener)
		{
			connectionRequests.removeConnectionEventListener(listener);
		}
	}
	
	/// <summary>
	/// Queries connectionManager for its UcpServiceRequests on every call instead of keeping it, so
	/// each answer reflects whatever the manager returns at that moment.
	/// </summary>
	public class UciServiceRequestsFacade : global::java.lang.Object, UciServiceRequests
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 180, 104, 146, 103, 108 })]
		public UciServiceRequestsFacade(UcpConnectionManager connectionManager)
		{
			// The manager must be non-null before it is stored and handed to the new registry; the
			// facade and the registry then share that one manager.
			global::org.apache.commons.lang3.Validate.notNull((object)connectionManager, "connectionManager=null", new object[0]);
			this.connectionManager = connectionManager;
			eventsRegistry = new UciEventsRegistry(connectionManager);
		}
		
		/// <summary>
		/// Source of both the UcpServiceRequests used for discovery and the transport used by
		/// getRequests.
		/// </summary>
		private UcpConnectionManager connectionManager;
		
		/// <summary>
		/// Created per facade in the constructor; it holds the subscriptions made through
		/// subscribeEvents and subscribeEventsAsync and is the target of unsubscibeEvents.
		/// </summary>
		private UciEventsRegistry eventsRegistry;
		
		/// <summary>
		/// Shared body of the two public subscribe methods; asyncListener is false for
		/// subscribeEvents and true for subscribeEventsAsync, and it is passed unchanged to the
		/// registry along with the listener and interface.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 105, 130, 114, 146, 103, 109, 208 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;Z)Z")]
		private bool subscribeEvents(object listener, global::java.lang.Class serviceInterface, bool asyncListener)
		{
			global::org.apache.commons.lang3.Validate.notNull(listener, "listener=null", new object[0]);
			global::org.apache.commons.lang3.Validate.notNull((object)serviceInterface, "serviceInterface=null", new object[0]);
			// The interface is resolved to its service name with UciServices so that it can be
			// compared with the reserved connection events name.
			string serviceName = global::de.cyteren.integration.uci.java.v30.UciServices.getServiceName(serviceInterface);
			// The literal is the receiver of equals, so a null serviceName compares false instead
			// of throwing. If the interface resolves to ucp.v30.events.connection, the registry is
			// never reached.
			if (global::java.lang.String.instancehelper_equals(("ucp.v30.events.connection"), (object)serviceName))
			{
				string msg = "It is currently not allowed to subscribe to the events ucp.v30.events.connection";
				throw new global::java.lang.IllegalArgumentException(msg);
			}
			// The boolean returned by both subscribe methods is the registry's result;
			// subscribeEventsAsync discards it.
			return eventsRegistry.subscribeEvents(listener, serviceInterface, asyncListener);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 0, 146, 103, 109, 176, 107, 108 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)TRequests;")]
		public virtual object getRequests(global::java.lang.Class serviceInterface)
		{
			// Steps run in a fixed order: null check, reserved-name refusal, connection-state
			// check, then transport lookup. A request for ucp.v30.requests.connection therefore
			// fails with IllegalArgumentException even when the manager's state check would also
			// fail.
			global::org.apache.commons.lang3.Validate.notNull((object)serviceInterface, "serviceInterface=null", new object[0]);
			string serviceName = global::de.cyteren.integration.uci.java.v30.UciServices.getServiceName(serviceInterface);
			if (global::java.lang.String.instancehelper_equals(("ucp.v30.requests.connection"), (object)serviceName))
			{
				string msg = "It is currently not allowed to create a proxy for the requests ucp.v30.requests.connection";
				throw new global::java.lang.IllegalArgumentException(msg);
			}
			// The manager's connection-state check comes before the transport is fetched. It is
			// the only state check in this class; the discovery methods call getServiceRequests
			// without one.
			connectionManager.checkConnectionState();
			global::de.cyteren.integration.uci.v30.client.transport.UcpTransport transport = connectionManager.getTransport();
			// The transport builds the request proxy from the interface itself, not from the
			// resolved name, which is used here only for the refusal.
			return transport.getUcpRequests(serviceInterface);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 17, 146, 108, 103 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(Ljava/lang/Class<TEvents;>;)Z")]
		public virtual bool providesEvents(global::java.lang.Class serviceInterface)
		{
			// Unlike subscribeEvents, no name is refused here, so asking about the connection
			// events interface is simply forwarded as a single resolved name.
			global::org.apache.commons.lang3.Validate.notNull((object)serviceInterface, "serviceInterface=null", new object[0]);
			global::de.cyteren.integration.uci.java.v30.ucp.messages.requests.UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			string serviceName = global::de.cyteren.integration.uci.java.v30.UciServices.getServiceName(serviceInterface);
			return serviceRequests.providesEvents(serviceName);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 29, 146, 108, 98, 112, 124, 114, 98 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)Z")]
		public virtual bool providesRequests(global::java.lang.Class serviceInterface)
		{
			// One interface can resolve to several service names, and it counts as provided only
			// if every name is. Example: names a and b with a provided and b not gives true &&
			// false = false.
			global::org.apache.commons.lang3.Validate.notNull((object)serviceInterface, "serviceInterface=null", new object[0]);
			global::de.cyteren.integration.uci.java.v30.ucp.messages.requests.UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			// Starting at true makes an empty name list answer true.
			bool result = true;
			global::java.util.List serviceNames = global::de.cyteren.integration.uci.java.v30.UciServices.getServiceNames(new global::java.lang.Class[] { serviceInterface });
			for (global::java.util.Iterator iterator = serviceNames.iterator(); iterator.hasNext(); ) {
				string serviceName = (string)(object)iterator.next();
				// The && short-circuits, so once one name is missing, the remaining names are
				// iterated without further providesRequests queries.
				result = result && serviceRequests.providesRequests(serviceName);
			}
			return result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 45, 108 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		public virtual global::java.util.List getProvidedEvents()
		{
			// No argument to check; the list is returned exactly as the manager's
			// UcpServiceRequests gives it.
			global::de.cyteren.integration.uci.java.v30.ucp.messages.requests.UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			return serviceRequests.getProvidedEvents();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 54, 108 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		public virtual global::java.util.List getProvidedRequests()
		{
			global::de.cyteren.integration.uci.java.v30.ucp.messages.requests.UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			return serviceRequests.getProvidedRequests();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 63, 159, 16, 109 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		public virtual bool providesEvents(string serviceName)
		{
			// commons-lang3 notEmpty throws NullPointerException for null and
			// IllegalArgumentException for an empty string. Any non-empty name, including reserved
			// connection names, is then queried as given, without resolving through UciServices.
			global::org.apache.commons.lang3.Validate.notEmpty(global::java.lang.CharSequence.Cast(serviceName), "serviceName=empty", new object[0]);
			global::de.cyteren.integration.uci.java.v30.ucp.messages.requests.UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			return serviceRequests.providesEvents(serviceName);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 74, 159, 16, 109 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		public virtual bool providesRequests(string serviceName)
		{
			// Same checks as providesEvents(String). The name is queried as one service, unlike
			// the interface overload, which may check several resolved names.
			global::org.apache.commons.lang3.Validate.notEmpty(global::java.lang.CharSequence.Cast(serviceName), "serviceName=empty", new object[0]);
			global::de.cyteren.integration.uci.java.v30.ucp.messages.requests.UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			return serviceRequests.providesRequests(serviceName);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(136)]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)Z")]
		public virtual bool subscribeEvents(object listener, global::java.lang.Class serviceInterface)
		{
			// Passes false for asyncListener and returns the registry's boolean through the
			// private overload, after the same null and reserved-name checks.
			return subscribeEvents(listener, serviceInterface, false);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 95, 106 })]
		[global::IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		public virtual void subscribeEventsAsync(object listener, global::java.lang.Class serviceInterface)
		{
			// Passes true for asyncListener and drops the returned boolean; the checks and the
			// reserved-name refusal apply just as they do for the synchronous form.
			subscribeEvents(listener, serviceInterface, true);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 118, 114, 146, 111 })]
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		public virtual void unsubscibeEvents(object listener, global::java.lang.Class serviceInterface)
		{
			// Both arguments are checked for null, but no reserved-name check is made, so any
			// interface, including the connection events one, is passed to the registry for
			// removal.
			global::org.apache.commons.lang3.Validate.notNull(listener, "listener=null", new object[0]);
			global::org.apache.commons.lang3.Validate.notNull((object)serviceInterface, "serviceInterface=null", new object[0]);
			eventsRegistry.unsubscibeEvents(listener, serviceInterface);
		}
	}
}
