/*
 * Declares an interceptor that receives a request of some RpcRequest subtype and a
 * RequestInterceptorChainLink, whose processRequest it can call; both may throw RpcException.
 */
namespace de.cyteren.com.rpc.common.interceptor {
    [IKVM.Attributes.SignatureAttribute("<Request:Lde/cyteren/com/rpc/common/RpcRequest<*>;>Ljava/lang/Object;")]
    public interface RpcRequestInterceptor {
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.SignatureAttribute("(TRequest;Lde/cyteren/com/rpc/common/interceptor/RequestInterceptorChainLink;)V")]
        void interceptRequest(RpcRequest rr, RequestInterceptorChainLink ricl);
    }
}
