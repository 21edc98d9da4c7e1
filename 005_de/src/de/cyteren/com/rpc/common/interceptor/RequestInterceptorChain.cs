/*
 * Runs an RPC request through an ordered list of interceptors and then a final processor.
 * processRequest makes a fresh ChainLink starting at index zero. Each interceptor gets the request
 * and that link, and continues by calling the link's processRequest. After the last interceptor,
 * the final processor handles the request.
 */
using System;

namespace de.cyteren.com.rpc.common.interceptor
{
	
	public class RequestInterceptorChain : global::java.lang.Object
	{
		private static org.apache.logging.log4j.Logger log;

		private RpcRequest request;

		private global::java.util.List interceptors;

		private RequestProcessor finalProcessor;

		internal class ChainLink : global::java.lang.Object, RequestInterceptorChainLink
		{
			private int nextInterceptorIndex;

			internal RequestInterceptorChain chain;

			internal ChainLink(RequestInterceptorChain requestInterceptorChain)
			{
				chain = requestInterceptorChain;
				nextInterceptorIndex = 0;
			}

			public virtual void processRequest()
			{
				if (nextInterceptorIndex < chain.interceptors.size())
				{
					RpcRequestInterceptor requestInterceptor = (RpcRequestInterceptor)chain.interceptors.get(nextInterceptorIndex);
					if (log.isTraceEnabled())
					{
						log.trace(("processRequest: Invoking request interceptor " + global::java.lang.Object.instancehelper_getClass(requestInterceptor).getName() + " for request " + chain.request.getRpcMethodName()) + "...");
					}
					// Advanced before the call so an interceptor calling back into this link
					// reaches the next interceptor, not itself; with two interceptors, the third
					// call goes to the final processor.
					nextInterceptorIndex++;
					// If the interceptor never calls processRequest on this link, later
					// interceptors and the final processor are skipped.
					requestInterceptor.interceptRequest(chain.request, this);
					if (log.isTraceEnabled())
					{
						log.trace("processRequest: Finished invokation of request interceptor " + global::java.lang.Object.instancehelper_getClass(requestInterceptor).getName() + ".");
					}
				}
				else
				{
					chain.finalProcessor.processRequest(chain.request);
				}
			}
		}

		public RequestInterceptorChain(RpcRequest request, RequestProcessor finalProcessor, global::java.util.List interceptors)
		{
			// Copied, so later changes to the caller's list do not alter this chain.
			this.interceptors = new global::java.util.ArrayList(interceptors);
			this.request = request;
			this.finalProcessor = finalProcessor;
		}

		public virtual void processRequest()
		{
			if (log.isTraceEnabled())
			{
				log.trace(("processRequest: Processing interceptor chain for request " + request.getRpcMethodName()) + "...");
			}
			// A new link per call restarts at the first interceptor.
			new ChainLink(this).processRequest();
			if (log.isTraceEnabled())
			{
				log.trace(("processRequest: Finished processing of interceptor chain for request " + request.getRpcMethodName()) + "...");
			}
		}

		static RequestInterceptorChain()
		{
			log = org.apache.logging.log4j.LogManager.getLogger(ikvm.@internal.ClassLiteral<RequestInterceptorChainLink>.Value);
		}
	}
}
