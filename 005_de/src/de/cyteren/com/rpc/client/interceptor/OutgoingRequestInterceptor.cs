namespace de.cyteren.com.rpc.client.interceptor {
    /// <summary>
    /// Sees each outgoing request on its way through the chain; it passes the request on by
    /// calling processRequest on the chain link.
    /// </summary>
    [IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;Lde/cyteren/com/rpc/common/interceptor/RpcRequestInterceptor<Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;>;")]
    public interface OutgoingRequestInterceptor : de.cyteren.com.rpc.common.interceptor.RpcRequestInterceptor {
        void interceptRequest(de.cyteren.com.rpc.client.OutgoingRequest or, de.cyteren.com.rpc.common.interceptor.RequestInterceptorChainLink ricl);
    }
}
