/*
 * Executes an outgoing request locally. It resolves the request's target server name to a
 * registered executor factory and creates a fresh executor. It then runs the named method with the
 * request's parameters and the callback token, and stores the result back on the request.
 * prepareRequestExecutor must run before execute, and processRequest ensures this by calling it
 * first on every request.
 */
namespace de.cyteren.com.rpc.direct
{
	[global::IKVM.Attributes.Signature("Lde/cyteren/com/rpc/client/OutgoingRequestProcessorBase<Lde/cyteren/com/rpc/direct/Di" +
	                                   "rectTransportToken;>;")]
	public class DirectRpcOutgoingRequestProcessor : global::de.cyteren.com.rpc.client.OutgoingRequestProcessorBase
	{
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::de.cyteren.com.rpc.direct.DirectTransportToken callbackServerToken;
		
		[global::IKVM.Attributes.Signature("Lde/cyteren/com/rpc/server/RequestExecutor<Lde/cyteren/com/rpc/direct/DirectTransport" +
		                                   "Token;>;")]
		private global::de.cyteren.com.rpc.server.RequestExecutor requestExecutor;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 179, 232, 55, 231, 74, 99, 141, 135 })]
		internal DirectRpcOutgoingRequestProcessor(global::de.cyteren.com.rpc.direct.DirectTransportToken callbackServerToken)
		{
			this.requestExecutor = null;
			// A missing callback token is replaced by one built with the parameterless
			// constructor, whose server name and auth are both null, so the executor never
			// receives a null token.
			if (callbackServerToken == null)
			{
				this.callbackServerToken = new global::de.cyteren.com.rpc.direct.DirectTransportToken();
			}
			else
			{
				this.callbackServerToken = callbackServerToken;
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 9, 113, 135, 102, 136, 108 })]
		private void prepareRequestExecutor()
		{
			// The cast requires the request's target token to be a DirectTransportToken; a token
			// of any other type fails here.
			global::de.cyteren.com.rpc.direct.DirectTransportToken targetToken = (global::de.cyteren.com.rpc.direct.DirectTransportToken) this.request.getTargetTransportToken();
			string serverName = targetToken.getServerName();
			global::de.cyteren.com.rpc.direct.DirectRpcRequestExecutorFactoryRegistry registry = global::de.cyteren.com.rpc.direct.DirectRpcRequestExecutorFactoryRegistry.getInstance();
			// Throws RpcException with code -201 when no factory is registered under the name. A
			// new executor is created for every request instead of being reused.
			global::de.cyteren.com.rpc.server.RequestExecutorFactory executorFactory = registry.lookupExecutorFactoryWithName(serverName);
			this.requestExecutor = executorFactory.createRpcRequestExecutor();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 0, 134, 191, 9, 110 })]
		protected internal override void processRequest()
		{
			this.prepareRequestExecutor();
			// If the executor throws, the exception propagates and no return value is set on the
			// request.
			object result = this.requestExecutor.execute(this.request.getRpcMethodName(), this.request.getParameters(), this.callbackServerToken);
			this.request.setReturnValue(result);
		}
	}
}
