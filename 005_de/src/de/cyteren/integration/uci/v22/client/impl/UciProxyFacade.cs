/*
 * Combines two collaborators into a single UciProxy. Each event and request discovery call, each
 * subscription call and getRequests is passed unchanged to the UciServiceRequests instance.
 * Connect, connectAsync, disconnect, getConnectionState and the connection listener calls go to
 * the UciConnectionRequests instance. The class keeps no state besides these two references, both
 * checked for null at construction and not reassigned afterwards. Results and exceptions come
 * straight from the delegates, and this class adds no checks or ordering rules of its own.
 */
using System.Runtime.CompilerServices;
using de.cyteren.integration.uci.v22.client;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using org.apache.commons.lang3;

namespace de.cyteren.integration.uci.v22.client.impl
{
	[Implements(new string[] { "de.cyteren.integration.uci.v22.client.UciProxy" })]
	public class UciProxyFacade : global::java.lang.Object, UciProxy, UciServiceRequests, UciConnectionRequests
	{
		// Receives every connection-related call, including connection listener registration; set
		// once in the constructor.
		private UciConnectionRequests connectionRequests;

		// Receives every service discovery, subscription and proxy call; set once in the
		// constructor.
		private UciServiceRequests serviceRequests;

		[LineNumberTable(new byte[] { 159, 183, 104, 114, 146, 103, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UciProxyFacade(UciConnectionRequests connectionRequests, UciServiceRequests serviceRequests)
		{
			// Both checks run before either field is assigned, so a null argument makes
			// Validate.notNull throw and no facade with a missing delegate is ever built.
			Validate.notNull(connectionRequests, "connectionRequests=null", new object[0]);
			Validate.notNull(serviceRequests, "serviceRequests=null", new object[0]);
			this.connectionRequests = connectionRequests;
			this.serviceRequests = serviceRequests;
		}

		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[LineNumberTable(54)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getProvidedEvents()
		{
			// The list comes back exactly as the delegate returns it; nothing is filtered or
			// copied here.
			return serviceRequests.getProvidedEvents();
		}

		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[LineNumberTable(62)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool providesEvents(string serviceName)
		{
			// Null or empty names are not checked here; whatever the delegate does with them is
			// what the caller sees.
			return serviceRequests.providesEvents(serviceName);
		}

		[Signature("<Events:Ljava/lang/Object;>(Ljava/lang/Class<TEvents;>;)Z")]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[LineNumberTable(70)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool providesEvents(Class serviceInterface)
		{
			// Class-based overload; the delegate is responsible for turning the interface into a
			// service name.
			return serviceRequests.providesEvents(serviceInterface);
		}

		[LineNumberTable(79)]
		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)Z")]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool subscribeEvents(object listener, Class serviceInterface)
		{
			// The delegate's boolean result is returned unchanged, so its meaning is defined by
			// that implementation.
			return serviceRequests.subscribeEvents(listener, serviceInterface);
		}

		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[LineNumberTable(new byte[] { 38, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void subscribeEventsAsync(object listener, Class serviceInterface)
		{
			// Nothing is returned, so the outcome of the subscription cannot be seen by the caller
			// of this method.
			serviceRequests.subscribeEventsAsync(listener, serviceInterface);
		}

		[Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		[LineNumberTable(new byte[] { 47, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unsubscibeEvents(object listener, Class serviceInterface)
		{
			// Unlike the subscribe methods, this one declares no UciException.
			serviceRequests.unsubscibeEvents(listener, serviceInterface);
		}

		[LineNumberTable(105)]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getProvidedRequests()
		{
			// Same pass-through as getProvidedEvents, for requests instead of events.
			return serviceRequests.getProvidedRequests();
		}

		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[LineNumberTable(113)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool providesRequests(string serviceName)
		{
			// Name-based check; argument validation is left to the delegate.
			return serviceRequests.providesRequests(serviceName);
		}

		[Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)Z")]
		[LineNumberTable(121)]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool providesRequests(Class serviceInterface)
		{
			// Interface-based check; argument validation is left to the delegate.
			return serviceRequests.providesRequests(serviceInterface);
		}

		[LineNumberTable(129)]
		[Throws(new string[] { "de.cyteren.integration.uci.java.v22.exceptions.UciException" })]
		[Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)TRequests;")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getRequests(Class serviceInterface)
		{
			// The proxy is returned as an untyped object; callers cast it to the interface they
			// passed in.
			return serviceRequests.getRequests(serviceInterface);
		}

		[LineNumberTable(new byte[] { 87, 109 })]
		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UcpConnectionFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void connect()
		{
			// A UcpConnectionFailedException from the delegate propagates unchanged to the caller.
			connectionRequests.connect();
		}

		[LineNumberTable(new byte[] { 95, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void connectAsync()
		{
			// Declares no exception, unlike connect.
			connectionRequests.connectAsync();
		}

		[LineNumberTable(new byte[] { 103, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void disconnect()
		{
			connectionRequests.disconnect();
		}

		[LineNumberTable(161)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getConnectionState()
		{
			// The boolean state is whatever the connection delegate reports at the moment of the
			// call.
			return connectionRequests.getConnectionState();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 119, 110 })]
		public virtual void addConnectionEventListener(UciConnectionEvents listener)
		{
			// Connection listeners go to the connection delegate, while event listeners registered
			// through subscribeEvents go to the service delegate.
			connectionRequests.addConnectionEventListener(listener);
		}

		[LineNumberTable(new byte[] { 127, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeConnectionEventListener(UciConnectionEvents listener)
		{
			// Removal goes to the same delegate that received the registration.
			connectionRequests.removeConnectionEventListener(listener);
		}
	}
}
