/*
 * Decides for each outgoing request whether the rest of the interceptor chain runs on the calling
 * thread or later. createInterceptorForRequest returns one of two shared instances depending on
 * whether RpcAsynchronous is found. The synchronous one simply continues the chain. The
 * asynchronous one packs request and chain into an AsynchronousCall and queues it on the client's
 * executor, whose run later continues the chain and logs any failure.
 */
using de.cyteren.com.rpc.annotation;
using de.cyteren.com.rpc.client;
using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.common.interceptor;

namespace de.cyteren.com.rpc.client.interceptor
{
	/// <summary>
	/// For methods marked RpcAsynchronous, hands the rest of the chain to the client's
	/// AsynchronousExecutor and returns at once; the caller gets no return value and no exception.
	/// Other requests pass straight on.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "de.cyteren.com.rpc.client.interceptor.OutgoingRequestInterceptor" })]
	public class AsynchronousRequestInterceptor : global::java.lang.Object, OutgoingRequestInterceptor, RpcRequestInterceptor
	{
		private static global::org.apache.logging.log4j.Logger log = global::org.apache.logging.log4j.LogManager.getLogger(global::ikvm.@internal.ClassLiteral<AsynchronousRequestInterceptor>.Value);

		// Both instances keep only the flag, so every request shares one of them.
		private static AsynchronousRequestInterceptor synchronousInterceptor = new AsynchronousRequestInterceptor(false);

		private static AsynchronousRequestInterceptor asynchronousInterceptor = new AsynchronousRequestInterceptor(true);

		private bool asynchronous;

		private AsynchronousRequestInterceptor(bool asynchronous)
		{
			this.asynchronous = asynchronous;
		}

		public static OutgoingRequestInterceptor createInterceptorForRequest(OutgoingRequest request)
		{
			// The annotation is looked up for the request's interface and method together, and any
			// hit makes the request asynchronous.
			bool marked = ReflectionUtils.findRpcAnnotation(global::ikvm.@internal.ClassLiteral<RpcAsynchronous>.Value, request.getRpcInterface(), request.getRpcMethod()) != null;
			return marked ? asynchronousInterceptor : synchronousInterceptor;
		}

		public virtual void interceptRequest(OutgoingRequest request, RequestInterceptorChainLink chain)
		{
			if (!this.asynchronous)
			{
				chain.processRequest();
				return;
			}
			// Only the queuing happens on the caller's thread, so a full queue reaches the caller
			// here as RpcException ASYNC_CALL_BUFFER_OVERFLOW.
			request.getRpcClient().getAsynchronousExecutor().execute(new AsynchronousCall(request, chain));
		}

		public virtual void interceptRequest(RpcRequest request, RequestInterceptorChainLink chain)
		{
			// A request that is not an OutgoingRequest fails the cast.
			this.interceptRequest((OutgoingRequest)request, chain);
		}

		private sealed class AsynchronousCall : global::java.lang.Object, global::java.lang.Runnable
		{
			private OutgoingRequest request;

			private RequestInterceptorChainLink chain;

			internal AsynchronousCall(OutgoingRequest request, RequestInterceptorChainLink chain)
			{
				this.request = request;
				this.chain = chain;
			}

			public void run()
			{
				try
				{
					this.chain.processRequest();
				}
				catch (global::System.Exception e)
				{
					// Nobody waits for the result any more, so a failure can only be logged.
					log.warn("Asynchronous RPC request " + this.request.getRpcMethodName() + " failed.", e);
				}
			}
		}
	}
}
