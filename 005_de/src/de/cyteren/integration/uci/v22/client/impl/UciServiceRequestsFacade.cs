/*
 * Implements UciServiceRequests on top of a UcpConnectionManager. Discovery queries are answered
 * by the manager's UcpServiceRequests, request proxies come from the manager's current
 * UcpTransport, and event subscriptions are kept in a UciEventsRegistry created by this class and
 * bound to the same manager. Service interfaces are turned into service names with UciServices
 * before lookups and before the connection checks in subscribe and getRequests. The connection
 * services are excluded: subscribing to ucp.v22.events.connection or asking for a proxy of
 * ucp.v22.requests.connection throws IllegalArgumentException. getRequests asks the manager to
 * check the connection state before it fetches the transport.
 */
using System.Runtime.CompilerServices;
using de.cyteren.integration.uci.java.v22;
using de.cyteren.integration.uci.java.v22.ucp.messages.requests;
using de.cyteren.integration.uci.v22.client.transport;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using org.apache.commons.lang3;

namespace de.cyteren.integration.uci.v22.client.impl
{
	public class UciServiceRequestsFacade : global::java.lang.Object, UciServiceRequests
	{
		/// <summary>
		/// Shared with the events registry, so discovery, proxies and subscriptions all work
		/// against the same connection.
		/// </summary>
		private UcpConnectionManager connectionManager;

		/// <summary>
		/// Created in the constructor and owned by this facade; subscribe and unsubscribe calls
		/// always reach this one instance.
		/// </summary>
		private UciEventsRegistry eventsRegistry;

		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[LineNumberTable(new byte[] { 159, 104, 66, 114, 146, 103, 109, 208 })]
		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;Z)Z")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool subscribeEvents(object listener, Class serviceInterface, bool async)
		{
			// The two null checks come before the name lookup, so a null listener is rejected even
			// when the interface names the forbidden connection service.
			Validate.notNull(listener, "listener=null", new object[0]);
			Validate.notNull(serviceInterface, "serviceInterface=null", new object[0]);
			string serviceName = UciServices.getServiceName(serviceInterface);
			// Calling equals on the literal means a null serviceName compares as false instead of
			// throwing.
			if (global::java.lang.String.instancehelper_equals("ucp.v22.events.connection", serviceName))
			{
				string message = "It is currently not allowed to subscribe to the events ucp.v22.events.connection";
				throw new IllegalArgumentException(message);
			}
			// The async flag reaches the registry unchanged; the public async wrapper discards the
			// boolean this returns.
			return eventsRegistry.subscribeEvents(listener, serviceInterface, async);
		}

		[LineNumberTable(new byte[] { 159, 182, 104, 146, 103, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UciServiceRequestsFacade(UcpConnectionManager connectionManager)
		{
			// Checked before the registry is built, so the registry is never constructed with a
			// null manager.
			Validate.notNull(connectionManager, "connectionManager=null", new object[0]);
			this.connectionManager = connectionManager;
			eventsRegistry = new UciEventsRegistry(connectionManager);
		}

		[Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)TRequests;")]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[LineNumberTable(new byte[] { 2, 146, 103, 109, 176, 107, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getRequests(Class serviceInterface)
		{
			Validate.notNull(serviceInterface, "serviceInterface=null", new object[0]);
			string serviceName = UciServices.getServiceName(serviceInterface);
			if (global::java.lang.String.instancehelper_equals("ucp.v22.requests.connection", serviceName))
			{
				string message = "It is currently not allowed to create a proxy for the requests ucp.v22.requests.connection";
				throw new IllegalArgumentException(message);
			}
			// The state check runs before the transport is fetched, so whatever it rejects stops
			// the call before any proxy is created.
			connectionManager.checkConnectionState();
			UcpTransport transport = connectionManager.getTransport();
			// The proxy comes from the transport current at this call, not from one cached by the
			// facade.
			return transport.getUcpRequests(serviceInterface);
		}

		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[Signature("<Events:Ljava/lang/Object;>(Ljava/lang/Class<TEvents;>;)Z")]
		[LineNumberTable(new byte[] { 19, 146, 108, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool providesEvents(Class serviceInterface)
		{
			Validate.notNull(serviceInterface, "serviceInterface=null", new object[0]);
			// Unlike getRequests, no connection state check or connection-service exclusion
			// happens here.
			UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			string serviceName = UciServices.getServiceName(serviceInterface);
			return serviceRequests.providesEvents(serviceName);
		}

		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)Z")]
		[LineNumberTable(new byte[] { 31, 146, 108, 98, 112, 124, 114, 98 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool providesRequests(Class serviceInterface)
		{
			Validate.notNull(serviceInterface, "serviceInterface=null", new object[0]);
			UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			// Works as a 1/0 flag; the method returns true only if every service name derived from
			// the interface is provided.
			int num = 1;
			// getServiceNames may yield several names for one interface, whereas providesEvents
			// uses a single name.
			List serviceNames = UciServices.getServiceNames(new Class[1] { serviceInterface });
			Iterator iterator = serviceNames.iterator();
			while (iterator.hasNext())
			{
				string serviceName = (string)iterator.next();
				// Once the flag drops to 0, the && short-circuits and later names are not queried.
				// Example: names a, b, c with b not provided give 1, then 0, then c skipped,
				// result false. An empty name list leaves the flag at 1, so the result is true.
				num = ((num != 0 && serviceRequests.providesRequests(serviceName)) ? 1 : 0);
			}
			return num != 0;
		}

		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(new byte[] { 47, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getProvidedEvents()
		{
			UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			// The list from the manager's service requests is returned as is.
			return serviceRequests.getProvidedEvents();
		}

		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[LineNumberTable(new byte[] { 56, 108 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getProvidedRequests()
		{
			UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			// Same as getProvidedEvents but for requests.
			return serviceRequests.getProvidedRequests();
		}

		[LineNumberTable(new byte[]
		{
			65, 159, 16, 109
		})]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool providesEvents(string serviceName)
		{
			// notEmpty rejects both null and "", whereas the Class overloads only reject null.
			Validate.notEmpty(CharSequence.Cast(serviceName), "serviceName=empty", new object[0]);
			UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			return serviceRequests.providesEvents(serviceName);
		}

		[LineNumberTable(new byte[]
		{
			76, 159, 16, 109
		})]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool providesRequests(string serviceName)
		{
			// Same empty-name rule as providesEvents(string).
			Validate.notEmpty(CharSequence.Cast(serviceName), "serviceName=empty", new object[0]);
			UcpServiceRequests serviceRequests = connectionManager.getServiceRequests();
			return serviceRequests.providesRequests(serviceName);
		}

		[LineNumberTable(138)]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)Z")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool subscribeEvents(object listener, Class serviceInterface)
		{
			// Synchronous form; the registry's result is returned to the caller.
			return subscribeEvents(listener, serviceInterface, async: false);
		}

		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		[LineNumberTable(new byte[] { 97, 106 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void subscribeEventsAsync(object listener, Class serviceInterface)
		{
			// The registry's boolean result is dropped, since this method returns nothing.
			subscribeEvents(listener, serviceInterface, async: true);
		}

		[LineNumberTable(new byte[] { 120, 114, 146, 111 })]
		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unsubscibeEvents(object listener, Class serviceInterface)
		{
			// Same null checks as subscribing, but with no connection-service exclusion and no
			// name lookup; the registry works from the interface directly.
			Validate.notNull(listener, "listener=null", new object[0]);
			Validate.notNull(serviceInterface, "serviceInterface=null", new object[0]);
			eventsRegistry.unsubscibeEvents(listener, serviceInterface);
		}
	}
}
