/*
 * Declares the server-side executor contract. An executor is configured with an object registry
 * and with an auth token converter whose two sides are both ? extends wildcards, so the converter
 * need not match the executor's own TransportToken. execute takes a string, an argument array and
 * a TransportToken, and returns an object or throws RpcException. convertExceptionToRpcException
 * maps a java.lang.Exception to an RpcException.
 */
namespace de.cyteren.com.rpc.server {
    [IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;")]
    public interface RequestExecutor {
        void setServerObjectRegistry(RpcObjectRegistry ror);
        [IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/common/authentication/RpcAuthTokenConverter<+Lde/cyteren/com/rpc/common/RpcTransportToken;+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;)V")]
        void setAuthTokenConverter(de.cyteren.com.rpc.common.authentication.RpcAuthTokenConverter ratc);
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/String;[Ljava/lang/Object;TTransportToken;)Ljava/lang/Object;")]
        object execute(string str, object[] objarr, de.cyteren.com.rpc.common.RpcTransportToken rtt);
        RpcException convertExceptionToRpcException(java.lang.Exception e);
    }
}
