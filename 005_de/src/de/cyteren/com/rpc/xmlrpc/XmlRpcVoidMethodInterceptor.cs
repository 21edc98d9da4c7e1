/*
 * Server-side request interceptor that gives void RPC methods a Boolean true return value, so
 * every call has a result to send back.
 */
namespace de.cyteren.com.rpc.xmlrpc;

public class XmlRpcVoidMethodInterceptor : java.lang.Object, de.cyteren.com.rpc.server.interceptor.IncomingRequestInterceptor, de.cyteren.com.rpc.common.interceptor.RpcRequestInterceptor {
	public XmlRpcVoidMethodInterceptor() {
	}
	public virtual void interceptRequest(de.cyteren.com.rpc.server.IncomingRequest request, de.cyteren.com.rpc.common.interceptor.RequestInterceptorChainLink interceptorChain) {
		// The rest of the chain runs first, so the method has already executed when the return
		// value is replaced.
		interceptorChain.processRequest();
		java.lang.reflect.Method rpcMethod = request.getRpcMethod();
		// A request with no resolved method, or a non-void one, keeps its return value unchanged.
		if ((object)rpcMethod != null && java.lang.Object.instancehelper_equals((object)java.lang.Void.TYPE, (object)rpcMethod.getReturnType())) {
			request.setReturnValue(java.lang.Boolean.valueOf(true));
		}
	}
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public virtual void interceptRequest(de.cyteren.com.rpc.common.RpcRequest request, de.cyteren.com.rpc.common.interceptor.RequestInterceptorChainLink interceptorChain) {
		// Generic overload that casts the request to IncomingRequest and delegates, so any other
		// request type fails the cast.
		interceptRequest((de.cyteren.com.rpc.server.IncomingRequest)(object)request, interceptorChain);
	}
}
