/*
 * Declares one argument-less processRequest step that may throw RpcException; it is passed to each
 * interceptor.
 */
namespace de.cyteren.com.rpc.common.interceptor {
    public interface RequestInterceptorChainLink {
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException" })]
        void processRequest();
    }
}
