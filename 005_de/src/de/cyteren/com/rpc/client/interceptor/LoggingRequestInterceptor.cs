/*
 * Logs each outgoing RPC call around the rest of the interceptor chain. The call description is
 * built once, before the request is passed on. It is then reused for the trace line before
 * sending, the debug line on failure and the trace line with the return value afterwards.
 */
using de.cyteren.com.rpc.client;
using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.common.interceptor;

namespace de.cyteren.com.rpc.client.interceptor
{
	/// <summary>
	/// Last interceptor in front of the request processor: logs each call with its parameters,
	/// its return value or the exception it failed with.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "de.cyteren.com.rpc.client.interceptor.OutgoingRequestInterceptor" })]
	public class LoggingRequestInterceptor : global::java.lang.Object, OutgoingRequestInterceptor, RpcRequestInterceptor
	{
		private static global::org.apache.logging.log4j.Logger log = global::org.apache.logging.log4j.LogManager.getLogger(global::ikvm.@internal.ClassLiteral<LoggingRequestInterceptor>.Value);

		public virtual void interceptRequest(OutgoingRequest request, RequestInterceptorChainLink chain)
		{
			// Built even when tracing is off, because the debug message for a failed call needs it
			// too.
			string call = request.getRpcMethodName() + global::java.util.Arrays.toString(request.getParameters()) + " to " + request.getTargetTransportToken().getIdentifierString();
			if (log.isTraceEnabled())
			{
				log.trace("Sending RPC request " + call);
			}
			try
			{
				chain.processRequest();
			}
			catch (global::System.Exception e)
			{
				log.debug("RPC request " + call + " failed: " + global::java.lang.Throwable.instancehelper_getMessage(e));
				// Rethrows the same exception, so logging does not change how the call fails.
				throw;
			}
			if (log.isTraceEnabled())
			{
				log.trace("RPC request " + call + " returned " + request.getReturnValue());
			}
		}

		// Generic entry point of the chain. The cast throws when a request that is not an
		// OutgoingRequest reaches this interceptor.
		public virtual void interceptRequest(RpcRequest request, RequestInterceptorChainLink chain)
		{
			this.interceptRequest((OutgoingRequest)request, chain);
		}
	}
}
