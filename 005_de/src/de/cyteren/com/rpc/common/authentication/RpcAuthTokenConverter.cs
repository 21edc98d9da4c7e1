/*
 * Declares a two-way mapping between a TransportToken type and an AuthToken type. The overloaded
 * convert methods go in opposite directions, and getTransportType and getAuthType expose those two
 * types as java.lang.Class values.
 */
namespace de.cyteren.com.rpc.common.authentication {
    [IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>Ljava/lang/Object;")]
    public interface RpcAuthTokenConverter {
        [IKVM.Attributes.SignatureAttribute("(TTransportToken;)TAuthToken;")]
        RpcAuthToken convert(RpcTransportToken rtt);
        [IKVM.Attributes.SignatureAttribute("(TAuthToken;)TTransportToken;")]
        RpcTransportToken convert(RpcAuthToken rat);
        [IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<TTransportToken;>;")]
        java.lang.Class getTransportType();
        [IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<TAuthToken;>;")]
        java.lang.Class getAuthType();
    }
}
