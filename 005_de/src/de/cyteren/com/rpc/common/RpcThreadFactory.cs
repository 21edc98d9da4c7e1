namespace de.cyteren.com.rpc.common
{
	/// <summary>
	/// Creates the daemon worker threads of the RPC executors, numbered under one name, and can
	/// list the threads it created that are still alive.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "java.util.concurrent.ThreadFactory" })]
	public class RpcThreadFactory : global::java.lang.Object, global::java.util.concurrent.ThreadFactory
	{
		private string name;

		private int threadNumber;

		private global::java.util.List threads = new global::java.util.ArrayList();

		public RpcThreadFactory(string name)
		{
			this.name = name;
		}

		public virtual global::java.lang.Thread newThread(global::java.lang.Runnable runnable)
		{
			lock (this.threads)
			{
				global::java.lang.Thread thread = new global::java.lang.Thread(runnable, this.name + "-" + ++this.threadNumber);
				thread.setDaemon(true);
				this.threads.add(thread);
				return thread;
			}
		}

		/// <summary>
		/// One line per live thread of this factory; the threads of the runtime give no stack of another thread.
		/// </summary>
		public virtual global::java.lang.CharSequence printStackTracesOfLiveThreads()
		{
			global::java.lang.StringBuilder dump = new global::java.lang.StringBuilder();
			lock (this.threads)
			{
				for (int i = this.threads.size() - 1; i >= 0; i--)
				{
					global::java.lang.Thread thread = (global::java.lang.Thread)this.threads.get(i);
					if (!thread.isAlive())
					{
						this.threads.remove(i);
						continue;
					}
					dump.append(thread.getName()).append(" is alive\n");
				}
			}
			return global::java.lang.CharSequence.Cast(dump.toString());
		}
	}
}
