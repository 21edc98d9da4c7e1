/*
 * Serves as the RPC client's exception converter for the UCP transport. When a proxied call fails,
 * convertExceptionToBeThrownOnProxy first reports the raw failure, with the request's interface
 * and method, to subscribed UcpTransportEvents listeners through the events distributor. It then
 * decides what the proxy's caller receives: UciException instances pass through unchanged, and
 * anything else is wrapped in a UcpCommunicationException with the original as its cause. Listener
 * subscription is delegated to an EventsProviderSupport. DirectUcpTransport creates one instance
 * per transport, installs it on its RPC client and forwards its subscribe and unsubscribe calls
 * here.
 */
using System;
using System.ComponentModel;

using IKVM.Attributes;

namespace de.cyteren.integration.uci.v30.client.transport {
	[global::IKVM.Attributes.Signature("Ljava/lang/Object;Lde/cyteren/com/rpc/client/RpcExceptionConverter<Lde/cyteren/com/rpc/common/RpcTransportToken;>;Lde/cyteren/integration/uci/v30/client/utils/EventsProvider<Lde/cyteren/integration/uci/v30/client/transport/UcpTransportEvents;>;")]
	[global::IKVM.Attributes.Implements(new global::System.String[] { "de.cyteren.com.rpc.client.RpcExceptionConverter", "de.cyteren.integration.uci.v30.client.utils.EventsProvider" })]
	public class ExceptionConverter : global::java.lang.Object, global::de.cyteren.com.rpc.client.RpcExceptionConverter, global::de.cyteren.integration.uci.v30.client.utils.EventsProvider {
		// Manages the UcpTransportEvents listeners and supplies the distributor that fans a
		// failure out to them. It is created once in the constructor and never replaced.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private
		                                   | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.Signature("Lde/cyteren/integration/uci/v30/client/utils/EventsProviderSupport<Lde/cyteren/integration/uci/v30/client/transport/UcpTransportEvents;>;")]
		private global::de.cyteren.integration.uci.v30.client.utils.EventsProviderSupport eventsSupport;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 164, 168 })]
		public ExceptionConverter() : base() {
			// The class literal tells the support object which listener interface it manages. That
			// is why the distributor can be cast to UcpTransportEvents when a failure is reported.
			this.eventsSupport = new global::de.cyteren.integration.uci.v30.client.utils.EventsProviderSupport(global::ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.v30.client.transport.UcpTransportEvents>.Value);
		}

		// Passes on the exception as received, before any wrapping, along with the RPC interface
		// and method named by the outgoing request. Listeners therefore see the real cause even
		// when the caller gets a UcpCommunicationException.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 4, 127, 5 })]
		[global::IKVM.Attributes.Signature("(Ljava/lang/Throwable;Lde/cyteren/com/rpc/client/OutgoingRequest<Lde/cyteren/com/rpc/common/RpcTransportToken;>;)V")]
		private void informListenersOfException(global::System.Exception exception, global::de.cyteren.com.rpc.client.OutgoingRequest request) {
			((global::de.cyteren.integration.uci.v30.client.transport.UcpTransportEvents)this.eventsSupport.getEventsDistributor()).ucpRequestFailed(exception, request.getRpcInterface(), request.getRpcMethod());
		}

		// Keeps exceptions of this API's own UciException type intact for callers and maps every
		// other throwable, such as a transport-level error, to UcpCommunicationException with a
		// fixed message. A null exception also fails the type test and is wrapped, with a null
		// cause.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 8, 104, 142 })]
		[global::IKVM.Attributes.Signature("(Ljava/lang/Throwable;Lde/cyteren/com/rpc/client/OutgoingRequest<Lde/cyteren/com/rpc/common/RpcTransportToken;>;)Ljava/lang/Throwable;")]
		private global::System.Exception convertException(global::System.Exception exception, global::de.cyteren.com.rpc.client.OutgoingRequest request) {
			if (!((object)(exception) is global::de.cyteren.integration.uci.java.v30.exceptions.UciException)) {
				return new global::de.cyteren.integration.uci.java.v30.ucp.exceptions.UcpCommunicationException("An error occurred during an RPC call.", exception);
			}
			return exception;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)22)]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public
		                                   | global::IKVM.Attributes.Modifiers.Synthetic
		                                   | global::IKVM.Attributes.Modifiers.Bridge)]
		public virtual void subscribeEvents(global::System.Object obj) {
			// This untyped overload exists to satisfy the generic EventsProvider interface. It
			// casts and forwards to the typed overload, so an object that is not a
			// UcpTransportEvents fails at the cast.
			subscribeEvents((global::de.cyteren.integration.uci.v30.client.transport.UcpTransportEvents)(obj));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 174, 110 })]
		public virtual void subscribeEvents(global::de.cyteren.integration.uci.v30.client.transport.UcpTransportEvents listener) {
			this.eventsSupport.subscribeEvents(listener);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)22)]
		[global::System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public
		                                   | global::IKVM.Attributes.Modifiers.Synthetic
		                                   | global::IKVM.Attributes.Modifiers.Bridge)]
		public virtual void unsubscribeEvents(global::System.Object obj) {
			// Same as the untyped subscribe overload: it casts, then delegates to the typed
			// unsubscribeEvents.
			unsubscribeEvents((global::de.cyteren.integration.uci.v30.client.transport.UcpTransportEvents)(obj));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 182, 110 })]
		public virtual void unsubscribeEvents(global::de.cyteren.integration.uci.v30.client.transport.UcpTransportEvents listener) {
			this.eventsSupport.unsubscribeEvents(listener);
		}

		// Implements RpcExceptionConverter. Listeners are informed first, with the unconverted
		// exception, and the converted exception is returned for the proxy to throw.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/Throwable;Lde/cyteren/com/rpc/client/OutgoingRequest<Lde/cyteren/com/rpc/common/RpcTransportToken;>;)Ljava/lang/Throwable;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 191, 104 })]
		public virtual global::System.Exception convertExceptionToBeThrownOnProxy(global::System.Exception e, global::de.cyteren.com.rpc.client.OutgoingRequest request) {
			this.informListenersOfException(e, request);
			return this.convertException(e, request);
		}
	}
}
