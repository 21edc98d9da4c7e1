/*
 * Turns failures of outgoing RPC calls into the exceptions the client proxy throws, and reports
 * each failure to subscribed UcpTransportEvents listeners before converting it. For each failure,
 * listeners get the original exception together with the request's RPC interface and method,
 * through the EventsProviderSupport distributor. A UciException then passes through unchanged, and
 * anything else is wrapped in a UcpCommunicationException. Listener registration lives in the
 * EventsProviderSupport created by the constructor, and the object-typed subscribe and unsubscribe
 * overloads cast to UcpTransportEvents and forward to the typed ones.
 */
using System;
using System.Runtime.CompilerServices;
using de.cyteren.com.rpc.client;
using de.cyteren.integration.uci.java.v22.exceptions;
using de.cyteren.integration.uci.java.v22.ucp.exceptions;
using de.cyteren.integration.uci.v22.client.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;

namespace de.cyteren.integration.uci.v22.client.transport
{
	[Signature("Ljava/lang/Object;Lde/cyteren/com/rpc/client/RpcExceptionConverter<Lde/cyteren/com/rpc/common/RpcTransportToken;>;Lde/cyteren/integration/uci/v22/client/utils/EventsProvider<Lde/cyteren/integration/uci/v22/client/transport/UcpTransportEvents;>;")]
	[Implements(new string[] { "de.cyteren.com.rpc.client.RpcExceptionConverter", "de.cyteren.integration.uci.v22.client.utils.EventsProvider" })]
	public class ExceptionConverter : global::java.lang.Object, RpcExceptionConverter, EventsProvider
	{
		// Holds the registered UcpTransportEvents listeners and provides the distributor used to
		// notify them.
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Lde/cyteren/integration/uci/v22/client/utils/EventsProviderSupport<Lde/cyteren/integration/uci/v22/client/transport/UcpTransportEvents;>;")]
		private EventsProviderSupport eventsSupport;

		[LineNumberTable(new byte[] { 159, 166, 168 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExceptionConverter()
		{
			// Built with the UcpTransportEvents class; informListenersOfException casts the
			// distributor to that interface.
			eventsSupport = new EventsProviderSupport(ClassLiteral<UcpTransportEvents>.Value);
		}

		[LineNumberTable(new byte[] { 159, 177, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void subscribeEvents(UcpTransportEvents listener)
		{
			// Registration is kept entirely by eventsSupport.
			eventsSupport.subscribeEvents(listener);
		}

		[LineNumberTable(new byte[] { 159, 185, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unsubscribeEvents(UcpTransportEvents listener)
		{
			// Removal is handled by the same support object that holds the registrations.
			eventsSupport.unsubscribeEvents(listener);
		}

		// Listeners receive the unconverted exception, so they see the raw cause even when the
		// proxy later throws a wrapper.
		[LineNumberTable(new byte[] { 7, 127, 5 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Throwable;Lde/cyteren/com/rpc/client/OutgoingRequest<Lde/cyteren/com/rpc/common/RpcTransportToken;>;)V")]
		private void informListenersOfException(System.Exception exception, OutgoingRequest request)
		{
			((UcpTransportEvents)eventsSupport.getEventsDistributor()).ucpRequestFailed(exception, request.getRpcInterface(), request.getRpcMethod());
		}

		[LineNumberTable(new byte[] { 11, 104, 142 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Throwable;Lde/cyteren/com/rpc/client/OutgoingRequest<Lde/cyteren/com/rpc/common/RpcTransportToken;>;)Ljava/lang/Throwable;")]
		private System.Exception convertException(System.Exception exception, OutgoingRequest request)
		{
			// The type test includes subclasses of UciException. Example: a UciException from the
			// call is returned as the same instance, while any other exception becomes the cause
			// of a new UcpCommunicationException.
			if (!((object)exception is UciException))
			{
				return new UcpCommunicationException("An error occured during an RPC call.", exception);
			}
			return exception;
		}

		[Signature("(Ljava/lang/Throwable;Lde/cyteren/com/rpc/client/OutgoingRequest<Lde/cyteren/com/rpc/common/RpcTransportToken;>;)Ljava/lang/Throwable;")]
		[LineNumberTable(new byte[] { 2, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual System.Exception convertExceptionToBeThrownOnProxy(System.Exception e, OutgoingRequest request)
		{
			// Notification happens before conversion, so listeners hear of every failure,
			// including UciException cases that pass through unchanged.
			informListenersOfException(e, request);
			return convertException(e, request);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[LineNumberTable(24)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unsubscribeEvents(object listener)
		{
			// Untyped overload; the cast fails for a listener that is not a UcpTransportEvents.
			unsubscribeEvents((UcpTransportEvents)listener);
		}

		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[LineNumberTable(24)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void subscribeEvents(object listener)
		{
			// Untyped overload; the cast fails for a listener that is not a UcpTransportEvents.
			subscribeEvents((UcpTransportEvents)listener);
		}
	}
}
