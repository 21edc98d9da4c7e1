/*
 * Declares a factory that returns an RpcAuthTokenConverter fixed to the factory's TransportToken
 * type but open to any RpcAuthToken subtype on the auth side.
 */
namespace de.cyteren.com.rpc.common.authentication {
    [IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;")]
    public interface RpcAuthTokenConverterFactory {
        [IKVM.Attributes.SignatureAttribute("()Lde/cyteren/com/rpc/common/authentication/RpcAuthTokenConverter<TTransportToken;+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;")]
        RpcAuthTokenConverter getConverter();
    }
}
