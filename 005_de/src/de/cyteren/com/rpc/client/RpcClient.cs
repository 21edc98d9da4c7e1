/*
 * Declares the client contract, generic over an RpcTransportToken subtype, for getting proxies and
 * agents for Java interfaces. createRpcProxy and createRpcAgent each come in overloads that take
 * no token, a TransportToken or an RpcAuthToken. A default server transport token and a default
 * auth token can be read and set. Exception conversion, outgoing request interceptors and auth
 * token converters are configured on the client. waitForPendingRequests exists with and without a
 * long argument, and both forms are declared to throw InterruptedException.
 */
namespace de.cyteren.com.rpc.client {
    [IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;")]
    public interface RpcClient {
        /// <summary>
        /// The converter's type argument is ? super TransportToken, so a converter written for a
        /// supertype of this client's token type is accepted; getExceptionConverter returns the
        /// same wildcard type.
        /// </summary>
        [IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/RpcExceptionConverter<-TTransportToken;>;)V")]
        void setExceptionConverter(RpcExceptionConverter rec);
        /// <summary>
        /// The return is typed as the RpcInterface named by the Class argument, so callers get back
        /// that interface type; IllegalArgumentException and RpcException are declared.
        /// </summary>
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalArgumentException", "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.SignatureAttribute("<RpcInterface:Ljava/lang/Object;>(Ljava/lang/Class<TRpcInterface;>;)TRpcInterface;")]
        object createRpcProxy(java.lang.Class c);
        /// <summary>
        /// The Class argument names an agent type X bound to RpcAgent&lt;RpcInterface&gt;, and the
        /// result is typed as X; the token must be this client's TransportToken type.
        /// </summary>
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalArgumentException", "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.SignatureAttribute("<RpcInterface:Ljava/lang/Object;X::Lde/cyteren/com/rpc/services/RpcAgent<TRpcInterface;>;>(Ljava/lang/String;Ljava/lang/Class<TX;>;TTransportToken;)TX;")]
        de.cyteren.com.rpc.services.RpcAgent createRpcAgent(string str, java.lang.Class c, de.cyteren.com.rpc.common.RpcTransportToken rtt);
        /// <summary>
        /// Only the getter declares RpcException; the matching setter declares none.
        /// </summary>
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.SignatureAttribute("()TTransportToken;")]
        de.cyteren.com.rpc.common.RpcTransportToken getDefaultServerTransportToken();
        [IKVM.Attributes.SignatureAttribute("(TTransportToken;)V")]
        void setDefaultServerTransportToken(de.cyteren.com.rpc.common.RpcTransportToken rtt);
        de.cyteren.com.rpc.common.authentication.RpcAuthToken getDefaultServerAuthToken();
        void setDefaultServerAuthToken(de.cyteren.com.rpc.common.authentication.RpcAuthToken rat);
        /// <summary>
        /// The converter must use this client's exact TransportToken type on its transport side,
        /// while its AuthToken type is a method-level parameter chosen per call.
        /// </summary>
        [IKVM.Attributes.SignatureAttribute("<AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>(Lde/cyteren/com/rpc/common/authentication/RpcAuthTokenConverter<TTransportToken;TAuthToken;>;)V")]
        void registerAuthTokenConverter(de.cyteren.com.rpc.common.authentication.RpcAuthTokenConverter ratc);
        [IKVM.Attributes.SignatureAttribute("<AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>(Lde/cyteren/com/rpc/common/authentication/RpcAuthTokenConverter<TTransportToken;TAuthToken;>;)V")]
        void unregisterAuthTokenConverter(de.cyteren.com.rpc.common.authentication.RpcAuthTokenConverter ratc);
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalArgumentException", "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.SignatureAttribute("<RpcInterface:Ljava/lang/Object;>(Ljava/lang/Class<TRpcInterface;>;TTransportToken;)TRpcInterface;")]
        object createRpcProxy(java.lang.Class c, de.cyteren.com.rpc.common.RpcTransportToken rtt);
        /// <summary>
        /// Here AuthToken is a method-level type parameter, so any RpcAuthToken subtype may be
        /// passed in place of a TransportToken.
        /// </summary>
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalArgumentException", "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.SignatureAttribute("<RpcInterface:Ljava/lang/Object;AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>(Ljava/lang/Class<TRpcInterface;>;TAuthToken;)TRpcInterface;")]
        object createRpcProxy(java.lang.Class c, de.cyteren.com.rpc.common.authentication.RpcAuthToken rat);
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalArgumentException", "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.SignatureAttribute("<RpcInterface:Ljava/lang/Object;Agent::Lde/cyteren/com/rpc/services/RpcAgent<TRpcInterface;>;AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>(Ljava/lang/String;Ljava/lang/Class<TAgent;>;TAuthToken;)TAgent;")]
        de.cyteren.com.rpc.services.RpcAgent createRpcAgent(string str, java.lang.Class c, de.cyteren.com.rpc.common.authentication.RpcAuthToken rat);
        /// <summary>
        /// Types its result the same way as the other createRpcAgent overloads, but takes no token
        /// argument.
        /// </summary>
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalArgumentException", "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.SignatureAttribute("<RpcInterface:Ljava/lang/Object;X::Lde/cyteren/com/rpc/services/RpcAgent<TRpcInterface;>;>(Ljava/lang/String;Ljava/lang/Class<TX;>;)TX;")]
        de.cyteren.com.rpc.services.RpcAgent createRpcAgent(string str, java.lang.Class c);
        /// <summary>
        /// Interceptors are accepted as OutgoingRequestInterceptor&lt;? super TransportToken&gt;;
        /// removal takes the same type.
        /// </summary>
        [IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestInterceptor<-TTransportToken;>;)V")]
        void addRpcRequestInterceptor(de.cyteren.com.rpc.client.interceptor.OutgoingRequestInterceptor ori);
        [IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestInterceptor<-TTransportToken;>;)V")]
        void removeRpcRequestInterceptor(de.cyteren.com.rpc.client.interceptor.OutgoingRequestInterceptor ori);
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.InterruptedException" })]
        void waitForPendingRequests();
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.InterruptedException" })]
        void waitForPendingRequests(long l);
        [IKVM.Attributes.SignatureAttribute("()Lde/cyteren/com/rpc/client/RpcExceptionConverter<-TTransportToken;>;")]
        RpcExceptionConverter getExceptionConverter();
    }
}
