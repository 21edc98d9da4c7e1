using de.cyteren.com.rpc.common;

namespace de.cyteren.com.rpc.client.interceptor
{
	/// <summary>
	/// Runs the asynchronous calls of one RPC client one after another on a background thread,
	/// in the order they were made. The queue is bounded; a call that does not fit is refused.
	/// </summary>
	public class AsynchronousExecutor : global::java.lang.Object
	{
		private global::java.util.concurrent.ThreadPoolExecutor executor;

		public AsynchronousExecutor()
		{
			this.executor = new global::java.util.concurrent.ThreadPoolExecutor(0, 1, 30L, global::java.util.concurrent.TimeUnit.SECONDS, new global::java.util.concurrent.LinkedBlockingQueue(1000), new RpcThreadFactory("AsynchronousExecutor"));
		}

		/// <summary>
		/// Queues the call; throws RpcException ASYNC_CALL_BUFFER_OVERFLOW when the queue is full.
		/// </summary>
		public virtual void execute(global::java.lang.Runnable call)
		{
			try
			{
				this.executor.execute(call);
			}
			catch (global::java.util.concurrent.RejectedExecutionException e)
			{
				throw new RpcException(RpcException.Codes.Client.ASYNC_CALL_BUFFER_OVERFLOW, "Too many asynchronous RPC calls are waiting to be sent.", e);
			}
		}

		public virtual void shutdown()
		{
			this.executor.shutdown();
		}
	}
}
