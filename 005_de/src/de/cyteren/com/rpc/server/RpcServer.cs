/*
 * Declares a server contract over a TransportToken type. It covers startup, shutdown, runAndWait
 * and runAndReturn, checked with isRunning, plus registry accessors and a getServerAddress that
 * returns a TransportToken. Only runAndWait also declares InterruptedException, while isRunning,
 * the registry accessors and the authentication methods declare no exceptions.
 */
namespace de.cyteren.com.rpc.server {
    [IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;")]
    public interface RpcServer {
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException" })]
        void shutdown();
        void setRegistry(RpcObjectRegistry ror);
        bool isRunning();
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException" })]
        void startup();
        RpcObjectRegistry getRegistry();
        /// <summary>
        /// Accepts a converter typed ? super TransportToken on the transport side and any
        /// RpcAuthToken subtype on the auth side.
        /// </summary>
        [IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/common/authentication/RpcAuthTokenConverter<-TTransportToken;+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;)V")]
        void enableAuthentication(de.cyteren.com.rpc.common.authentication.RpcAuthTokenConverter ratc);
        bool isAuthenticationEnabled();
        void disableAuthentication();
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException", "java.lang.InterruptedException" })]
        void runAndWait();
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException" })]
        void runAndReturn();
        [IKVM.Attributes.SignatureAttribute("()TTransportToken;")]
        de.cyteren.com.rpc.common.RpcTransportToken getServerAddress();
    }
}
