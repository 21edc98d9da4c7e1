/*
 * Turns server-side failures into RpcExceptions whose message names an exception class, and adds
 * the void-method interceptor to the inherited interceptor list. convertExceptionToRpcException
 * first lets the base class build the RpcException and then rewrites it with
 * prepareRpcExceptionForXmlRpcTransport.
 */
namespace de.cyteren.com.rpc.xmlrpc;

public class XmlRpcRequestExecutor : de.cyteren.com.rpc.server.RequestExecutorImpl {
	private static RpcException prepareRpcExceptionForXmlRpcTransport(RpcException rpcException) {
		System.Exception cause = java.lang.Throwable.instancehelper_getCause((System.Exception)rpcException);
		string exceptionClassName, message;
		// For these two codes the reported class name and message come from the wrapped cause, not
		// from the RpcException itself.
		if (rpcException.getCode() == RpcException.Codes.Server.APPLICATION_EXCEPTION || rpcException.getCode() == RpcException.Codes.Server.PREPARED_CLIENT_THROWABLE) {
			exceptionClassName = java.lang.Object.instancehelper_getClass((object)cause).getCanonicalName();
			message = java.lang.Throwable.instancehelper_getMessage(cause);
		} else {
			// Every other code is reported under one fixed class name, using the RpcException's
			// own message.
			exceptionClassName = "de.fensavex.com.xmlrpc.XmlRpcException";
			message = java.lang.Throwable.instancehelper_getMessage((System.Exception)rpcException);
			System.Exception reason = java.lang.Throwable.instancehelper_getCause((System.Exception)rpcException);
			if (reason != null) {
				// For example, message "Failed" with a cause whose message is "timeout" becomes
				// "Failed Reason: timeout".
				message = new java.lang.StringBuilder().append(message).append(" Reason: ").append(java.lang.Throwable.instancehelper_getMessage(reason)).toString();
			}
		}
		// The new exception keeps the original code but carries no cause, only text such as
		// "ClassName : message".
		return new RpcException(rpcException.getCode(), new java.lang.StringBuilder().append(exceptionClassName).append(" : ").append(message).toString());
	}
	public XmlRpcRequestExecutor() {
	}
	public override RpcException convertExceptionToRpcException(java.lang.Exception e) {
		RpcException rpcException = base.convertExceptionToRpcException(e);
		return prepareRpcExceptionForXmlRpcTransport(rpcException);
	}
	protected internal override java.util.List prepareRequestInterceptors() {
		java.util.List interceptors = base.prepareRequestInterceptors();
		// The base list is modified in place, so this interceptor runs after whatever the base
		// class registered.
		interceptors.add((object)new XmlRpcVoidMethodInterceptor());
		return interceptors;
	}
}
