namespace de.cyteren.com.rpc.server.interceptor {
    /// <summary>
    /// Sees each incoming request before it is executed; it passes the request on by calling
    /// processRequest on the chain link.
    /// </summary>
    [IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;Lde/cyteren/com/rpc/common/interceptor/RpcRequestInterceptor<Lde/cyteren/com/rpc/server/IncomingRequest<TTransportToken;>;>;")]
    public interface IncomingRequestInterceptor : de.cyteren.com.rpc.common.interceptor.RpcRequestInterceptor {
        void interceptRequest(de.cyteren.com.rpc.server.IncomingRequest ir, de.cyteren.com.rpc.common.interceptor.RequestInterceptorChainLink ricl);
    }
}
