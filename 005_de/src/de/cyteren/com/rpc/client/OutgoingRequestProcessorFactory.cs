/*
 * Declares a factory contract whose single method yields an OutgoingRequestProcessor typed by the
 * same RpcTransportToken subtype as the factory.
 */
namespace de.cyteren.com.rpc.client {
    [IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;")]
    public interface OutgoingRequestProcessorFactory {
        [IKVM.Attributes.SignatureAttribute("()Lde/cyteren/com/rpc/client/OutgoingRequestProcessor<TTransportToken;>;")]
        OutgoingRequestProcessor createOutgoingRequestProcessor();
    }
}
