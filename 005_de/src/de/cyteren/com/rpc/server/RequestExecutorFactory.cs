/*
 * Declares a factory whose createRpcRequestExecutor returns a RequestExecutor parameterised with
 * the factory's own TransportToken type.
 */
namespace de.cyteren.com.rpc.server {
    [IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;")]
    public interface RequestExecutorFactory {
        [IKVM.Attributes.SignatureAttribute("()Lde/cyteren/com/rpc/server/RequestExecutor<TTransportToken;>;")]
        RequestExecutor createRpcRequestExecutor();
    }
}
