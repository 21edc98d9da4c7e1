namespace de.cyteren.com.rpc.client {
    /// <summary>
    /// Sends one outgoing request over a transport and stores the returned value in it.
    /// </summary>
    [IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;Lde/cyteren/com/rpc/common/RequestProcessor<Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;>;")]
    public interface OutgoingRequestProcessor : de.cyteren.com.rpc.common.RequestProcessor {
        void processRequest(OutgoingRequest or);
    }
}
