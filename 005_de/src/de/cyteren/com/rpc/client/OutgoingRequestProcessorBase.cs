/*
 * Provides the shared steps for client processors that send an outgoing RPC request. The typed
 * processRequest stores the request in the request field and then runs the subclass's
 * parameterless processRequest. The RpcRequest overload forwards to the typed one, so both entry
 * points take the same path. Subclasses read the stored request, for example through
 * getTimeoutForCall, which looks up an RpcTimeout annotation on the request's interface and
 * method.
 */
namespace de.cyteren.com.rpc.client
{
    /// <summary>
    /// Base implementation of a {@link OutgoingRequestProcessor} with the common code shared by
    /// all processors. It also implements the {@link RequestProcessor} interface.
    /// </summary>
    [IKVM.Attributes.Signature("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;Lde/cyteren/com/rpc/client/OutgoingRequestProcessor<TTransportToken;>;")]
    [IKVM.Attributes.Implements(new string[] { "de.cyteren.com.rpc.client.OutgoingRequestProcessor" })]
    public abstract class OutgoingRequestProcessorBase : global::java.lang.Object, global::de.cyteren.com.rpc.client.OutgoingRequestProcessor, global::de.cyteren.com.rpc.common.RequestProcessor
    {
        // Null until the first processRequest call and overwritten by each later call. The
        // abstract processRequest and getTimeoutForCall read the current request from here.
        [IKVM.Attributes.Signature("Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;")]
        protected internal global::de.cyteren.com.rpc.client.OutgoingRequest request;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.Signature("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 188, 103, 104 })]
        public virtual void processRequest(global::de.cyteren.com.rpc.client.OutgoingRequest request)
        {
            // This assignment must come first, because the parameterless overload receives the
            // request only through this field.
            this.request = request;
            processRequest();
        }

        // Implemented by subclasses to do the actual sending, reading the request already stored
        // in the field; it may throw RpcException.
        [IKVM.Attributes.Throws(new string[] { "de.cyteren.com.rpc.RpcException" })]
        protected internal abstract void processRequest();

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 164, 232, 76 })]
        public OutgoingRequestProcessorBase()
        {
            request = null;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [IKVM.Attributes.Throws(new string[] { "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.LineNumberTable(22)]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
        public virtual void processRequest(global::de.cyteren.com.rpc.common.RpcRequest rr)
        {
            // Satisfies the RequestProcessor overload; the cast requires rr to be an
            // OutgoingRequest.
            processRequest((global::de.cyteren.com.rpc.client.OutgoingRequest)rr);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 167, 118, 37, 139, 99, 137 })]
        protected internal virtual long getTimeoutForCall()
        {
            // Dereferences request, so it must be non-null here.
            global::de.cyteren.com.rpc.annotation.RpcTimeout timeout = (global::de.cyteren.com.rpc.annotation.RpcTimeout)global::de.cyteren.com.rpc.common.ReflectionUtils.findRpcAnnotation(global::ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.annotation.RpcTimeout>.Value, request.getRpcInterface(), request.getRpcMethod());
            if (timeout != null)
            {
                return timeout.value();
            }
            // Without an annotation the timeout is 30000; an RpcTimeout of 5000 would yield 5000
            // instead.
            return 30000L;
        }
    }
}
