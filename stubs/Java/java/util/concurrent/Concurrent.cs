// Stand-in for java.util.concurrent (executors, blocking queues, concurrent collections, latches, TimeUnit)
// and java.util.concurrent.atomic over System.Threading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using java.util;

namespace java.util.concurrent
{
    public interface Callable
    {
        object call();
    }

    public interface ThreadFactory
    {
        java.lang.Thread newThread(java.lang.Runnable r);
    }

    public interface Executor
    {
        void execute(java.lang.Runnable command);
    }

    public interface Future
    {
        bool cancel(bool mayInterruptIfRunning);
        bool isCancelled();
        bool isDone();
        object get();
        object get(long timeout, TimeUnit unit);
    }

    public interface ExecutorService : Executor
    {
        void shutdown();
        List shutdownNow();
        bool isShutdown();
        bool isTerminated();
        bool awaitTermination(long timeout, TimeUnit unit);
        Future submit(Callable task);
        Future submit(java.lang.Runnable task);
    }

    public interface ConcurrentMap : Map
    {
        object putIfAbsent(object key, object value);
        bool remove(object key, object value);
        object replace(object key, object value);
    }

    public interface BlockingQueue : Queue
    {
        void put(object o);
        object take();
        bool offer(object o, long timeout, TimeUnit unit);
        object poll(long timeout, TimeUnit unit);
        int remainingCapacity();
        int drainTo(Collection c);
    }

    public interface RejectedExecutionHandler
    {
        void rejectedExecution(java.lang.Runnable r, ThreadPoolExecutor executor);
    }

    [Serializable] public class RejectedExecutionException : java.lang.RuntimeException
    {
        public RejectedExecutionException() { }
        public RejectedExecutionException(string message) : base(message) { }
        public RejectedExecutionException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class ExecutionException : java.lang.Exception
    {
        public ExecutionException(global::System.Exception cause) : base(cause) { }
        public ExecutionException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class TimeoutException : java.lang.Exception
    {
        public TimeoutException() { }
        public TimeoutException(string message) : base(message) { }
    }

    [Serializable] public class CancellationException : java.lang.IllegalStateException
    {
        public CancellationException() { }
        public CancellationException(string message) : base(message) { }
    }

    [Serializable]
    public sealed class TimeUnit : java.lang.Enum
    {
        private readonly long nanos;

        public static readonly TimeUnit NANOSECONDS = new TimeUnit("NANOSECONDS", 0, 1L);
        public static readonly TimeUnit MICROSECONDS = new TimeUnit("MICROSECONDS", 1, 1000L);
        public static readonly TimeUnit MILLISECONDS = new TimeUnit("MILLISECONDS", 2, 1000000L);
        public static readonly TimeUnit SECONDS = new TimeUnit("SECONDS", 3, 1000000000L);
        public static readonly TimeUnit MINUTES = new TimeUnit("MINUTES", 4, 60000000000L);
        public static readonly TimeUnit HOURS = new TimeUnit("HOURS", 5, 3600000000000L);
        public static readonly TimeUnit DAYS = new TimeUnit("DAYS", 6, 86400000000000L);

        private TimeUnit(string name, int ordinal, long nanos) : base(name, ordinal) { this.nanos = nanos; }

        private long Convert(long duration, long targetNanos)
        {
            if (nanos >= targetNanos)
            {
                long factor = nanos / targetNanos;
                long max = long.MaxValue / factor;
                return duration > max ? long.MaxValue : duration < -max ? long.MinValue : duration * factor;
            }
            return duration / (targetNanos / nanos);
        }

        public long toNanos(long d) => Convert(d, 1L);
        public long toMicros(long d) => Convert(d, 1000L);
        public long toMillis(long d) => Convert(d, 1000000L);
        public long toSeconds(long d) => Convert(d, 1000000000L);
        public long toMinutes(long d) => Convert(d, 60000000000L);
        public long toHours(long d) => Convert(d, 3600000000000L);
        public long toDays(long d) => Convert(d, 86400000000000L);
        public long convert(long sourceDuration, TimeUnit sourceUnit) => sourceUnit.Convert(sourceDuration, nanos);
        public void sleep(long timeout) => java.lang.Thread.sleep(toMillis(timeout));

        /// <summary>
        /// Waits are rounded down to whole milliseconds, unlike Java, which waits in nanoseconds.
        /// Any wait of int.MaxValue milliseconds or more becomes an infinite wait. For example,
        /// poll(500, MICROSECONDS) becomes a 0 ms wait, so on an empty queue it returns null at
        /// once.
        /// </summary>
        internal TimeSpan Span(long d)
        {
            long ms = toMillis(d);
            return ms >= int.MaxValue ? Timeout.InfiniteTimeSpan : TimeSpan.FromMilliseconds(global::System.Math.Max(0, ms));
        }

        public static TimeUnit[] values() => new[] { NANOSECONDS, MICROSECONDS, MILLISECONDS, SECONDS, MINUTES, HOURS, DAYS };

        public static TimeUnit valueOf(string name) => (TimeUnit)valueOf(java.lang.Class.forType(typeof(TimeUnit)), name);
    }

    public class CountDownLatch : java.lang.Object
    {
        private long count;

        public CountDownLatch(int count)
        {
            if (count < 0)
                throw new java.lang.IllegalArgumentException("count < 0");
            this.count = count;
        }

        public void await() => java.lang.Thread.Blocking(() =>
        {
            lock (this)
            {
                while (count > 0)
                    Monitor.Wait(this);
            }
        });

        public bool await(long timeout, TimeUnit unit)
        {
            bool reached = false;
            DateTime deadline = DateTime.UtcNow + unit.Span(timeout);
            java.lang.Thread.Blocking(() =>
            {
                lock (this)
                {
                    while (count > 0)
                    {
                        TimeSpan left = deadline - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero || !Monitor.Wait(this, left))
                            break;
                    }
                    reached = count == 0;
                }
            });
            return reached;
        }

        public void countDown()
        {
            lock (this)
            {
                if (count > 0 && --count == 0)
                    Monitor.PulseAll(this);
            }
        }

        public long getCount()
        {
            lock (this)
                return count;
        }
    }

    // Blocking FIFO queue with an optional capacity (LinkedBlockingQueue, ArrayBlockingQueue).
    [Serializable]
    public class LinkedBlockingQueue : AbstractCollection, BlockingQueue
    {
        private readonly System.Collections.Generic.LinkedList<object> items = new System.Collections.Generic.LinkedList<object>();
        private readonly int capacity;

        public LinkedBlockingQueue() : this(int.MaxValue) { }

        public LinkedBlockingQueue(int capacity)
        {
            if (capacity <= 0)
                throw new java.lang.IllegalArgumentException();
            this.capacity = capacity;
        }

        public override int size()
        {
            lock (items)
                return items.Count;
        }

        public int remainingCapacity()
        {
            lock (items)
                return capacity - items.Count;
        }

        public bool offer(object o)
        {
            if (o == null)
                throw new java.lang.NullPointerException();
            lock (items)
            {
                if (items.Count >= capacity)
                    return false;
                items.AddLast(o);
                Monitor.PulseAll(items);
                return true;
            }
        }

        public override bool add(object o)
        {
            if (!offer(o))
                throw new java.lang.IllegalStateException("Queue full");
            return true;
        }

        public bool offer(object o, long timeout, TimeUnit unit)
        {
            if (o == null)
                throw new java.lang.NullPointerException();
            DateTime deadline = DateTime.UtcNow + unit.Span(timeout);
            bool added = false;
            java.lang.Thread.Blocking(() =>
            {
                lock (items)
                {
                    while (items.Count >= capacity)
                    {
                        TimeSpan left = deadline - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero || !Monitor.Wait(items, left))
                            break;
                    }
                    if (items.Count < capacity)
                    {
                        items.AddLast(o);
                        Monitor.PulseAll(items);
                        added = true;
                    }
                }
            });
            return added;
        }

        public void put(object o)
        {
            if (o == null)
                throw new java.lang.NullPointerException();
            java.lang.Thread.Blocking(() =>
            {
                lock (items)
                {
                    while (items.Count >= capacity)
                        Monitor.Wait(items);
                    items.AddLast(o);
                    Monitor.PulseAll(items);
                }
            });
        }

        public object poll()
        {
            lock (items)
            {
                if (items.Count == 0)
                    return null;
                object o = items.First.Value;
                items.RemoveFirst();
                Monitor.PulseAll(items);
                return o;
            }
        }

        public object poll(long timeout, TimeUnit unit)
        {
            DateTime deadline = DateTime.UtcNow + unit.Span(timeout);
            object result = null;
            java.lang.Thread.Blocking(() =>
            {
                lock (items)
                {
                    while (items.Count == 0)
                    {
                        TimeSpan left = deadline - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero || !Monitor.Wait(items, left))
                            break;
                    }
                    result = poll();
                }
            });
            return result;
        }

        public object take()
        {
            object result = null;
            java.lang.Thread.Blocking(() =>
            {
                lock (items)
                {
                    while (items.Count == 0)
                        Monitor.Wait(items);
                    result = poll();
                }
            });
            return result;
        }

        public object peek()
        {
            lock (items)
                return items.Count == 0 ? null : items.First.Value;
        }

        public object element() => peek() ?? throw new NoSuchElementException();

        public object remove() => poll() ?? throw new NoSuchElementException();

        public override bool remove(object o)
        {
            lock (items)
            {
                var node = items.Find(o);
                if (node == null)
                    return false;
                items.Remove(node);
                Monitor.PulseAll(items);
                return true;
            }
        }

        /// <summary>
        /// Unlike Java, which throws NullPointerException for a null c and IllegalArgumentException
        /// when c is this queue, this does neither check first. It polls an element before c.add is
        /// called on it.
        /// </summary>
        public int drainTo(Collection c)
        {
            int n = 0;
            for (object o = poll(); o != null; o = poll(), n++)
                c.add(o);
            return n;
        }

        public override void clear()
        {
            lock (items)
            {
                items.Clear();
                Monitor.PulseAll(items);
            }
        }

        public override object[] toArray()
        {
            lock (items)
                return items.ToArray();
        }

        public override Iterator iterator() => new SnapshotIterator(toArray(), o => remove(o));
    }

    [Serializable]
    public class ArrayBlockingQueue : LinkedBlockingQueue
    {
        public ArrayBlockingQueue(int capacity) : base(capacity) { }

        /// <summary>
        /// The fair argument is ignored, so waiting producers and consumers are not served in FIFO
        /// order, unlike Java's ArrayBlockingQueue with fair set to true.
        /// </summary>
        public ArrayBlockingQueue(int capacity, bool fair) : base(capacity) { }
    }

    public class FutureTask : java.lang.Object, java.lang.Runnable, Future
    {
        private readonly Callable callable;
        private readonly ManualResetEventSlim done = new ManualResetEventSlim();
        private object result;
        private global::System.Exception failure;
        private bool cancelled;
        private global::System.Threading.Thread runner;

        public FutureTask(Callable callable) { this.callable = callable; }

        public FutureTask(java.lang.Runnable runnable, object result) { callable = new RunnableCallable(runnable, result); }

        public void run()
        {
            lock (this)
            {
                if (done.IsSet)
                    return;
                runner = global::System.Threading.Thread.CurrentThread;
            }
            try
            {
                result = callable.call();
            }
            catch (global::System.Exception e)
            {
                failure = e;
            }
            finally
            {
                lock (this)
                    runner = null;
                done.Set();
            }
        }

        public bool cancel(bool mayInterruptIfRunning)
        {
            lock (this)
            {
                if (done.IsSet)
                    return false;
                cancelled = true;
                if (mayInterruptIfRunning)
                    runner?.Interrupt();
            }
            done.Set();
            return true;
        }

        public bool isCancelled() => cancelled;

        public bool isDone() => done.IsSet;

        public object get() => get(long.MaxValue, TimeUnit.MILLISECONDS);

        public object get(long timeout, TimeUnit unit)
        {
            bool finished = false;
            java.lang.Thread.Blocking(() => finished = done.Wait(unit.Span(timeout)));
            if (!finished)
                throw new TimeoutException();
            if (cancelled)
                throw new CancellationException();
            if (failure != null)
                throw new ExecutionException(IKVM.Runtime.ByteCodeHelper.MapToJava(failure));
            return result;
        }

        private sealed class RunnableCallable : java.lang.Object, Callable
        {
            private readonly java.lang.Runnable runnable;
            private readonly object result;

            internal RunnableCallable(java.lang.Runnable runnable, object result) { this.runnable = runnable; this.result = result; }

            public object call()
            {
                runnable.run();
                return result;
            }
        }
    }

    public abstract class AbstractExecutorService : java.lang.Object, ExecutorService
    {
        public abstract void execute(java.lang.Runnable command);
        public abstract void shutdown();
        public abstract List shutdownNow();
        public abstract bool isShutdown();
        public abstract bool isTerminated();
        public abstract bool awaitTermination(long timeout, TimeUnit unit);

        public virtual Future submit(Callable task)
        {
            var future = new FutureTask(task);
            execute(future);
            return future;
        }

        public virtual Future submit(java.lang.Runnable task)
        {
            var future = new FutureTask(task, null);
            execute(future);
            return future;
        }
    }

    // Java's pool rules: below core size a new worker starts, else the task is queued, and when the queue is full
    // a worker up to the maximum starts, else the task is rejected. Idle workers above core size end after keepAlive.
    public class ThreadPoolExecutor : AbstractExecutorService
    {
        private readonly int corePoolSize;
        private readonly int maximumPoolSize;
        private readonly long keepAliveMillis;
        private readonly BlockingQueue workQueue;
        private readonly ThreadFactory threadFactory;
        private readonly RejectedExecutionHandler handler;
        private readonly System.Collections.Generic.List<java.lang.Thread> workers = new System.Collections.Generic.List<java.lang.Thread>();
        private int active;
        private bool shutdownState;

        public ThreadPoolExecutor(int corePoolSize, int maximumPoolSize, long keepAliveTime, TimeUnit unit, BlockingQueue workQueue)
            : this(corePoolSize, maximumPoolSize, keepAliveTime, unit, workQueue, new DefaultThreadFactory(), null) { }

        public ThreadPoolExecutor(int corePoolSize, int maximumPoolSize, long keepAliveTime, TimeUnit unit, BlockingQueue workQueue, ThreadFactory threadFactory)
            : this(corePoolSize, maximumPoolSize, keepAliveTime, unit, workQueue, threadFactory, null) { }

        public ThreadPoolExecutor(int corePoolSize, int maximumPoolSize, long keepAliveTime, TimeUnit unit, BlockingQueue workQueue, RejectedExecutionHandler handler)
            : this(corePoolSize, maximumPoolSize, keepAliveTime, unit, workQueue, new DefaultThreadFactory(), handler) { }

        public ThreadPoolExecutor(int corePoolSize, int maximumPoolSize, long keepAliveTime, TimeUnit unit, BlockingQueue workQueue, ThreadFactory threadFactory, RejectedExecutionHandler handler)
        {
            if (corePoolSize < 0 || maximumPoolSize <= 0 || maximumPoolSize < corePoolSize || keepAliveTime < 0)
                throw new java.lang.IllegalArgumentException();
            if (workQueue == null || threadFactory == null)
                throw new java.lang.NullPointerException();
            this.corePoolSize = corePoolSize;
            this.maximumPoolSize = maximumPoolSize;
            keepAliveMillis = unit.toMillis(keepAliveTime);
            this.workQueue = workQueue;
            this.threadFactory = threadFactory;
            this.handler = handler;
        }

        public override void execute(java.lang.Runnable command)
        {
            if (command == null)
                throw new java.lang.NullPointerException();
            lock (workers)
            {
                if (!shutdownState)
                {
                    if (workers.Count < corePoolSize)
                    {
                        StartWorker(command);
                        return;
                    }
                    if (workQueue.offer(command))
                    {
                        if (workers.Count == 0)
                            StartWorker(null);
                        return;
                    }
                    if (workers.Count < maximumPoolSize)
                    {
                        StartWorker(command);
                        return;
                    }
                }
            }
            if (handler != null)
                handler.rejectedExecution(command, this);
            else
                throw new RejectedExecutionException("Task " + java.lang.String.valueOf(command) + " rejected from " + toString());
        }

        private void StartWorker(java.lang.Runnable first)
        {
            java.lang.Thread thread = threadFactory.newThread(new Worker(this, first));
            workers.Add(thread);
            thread.start();
        }

        private void RunWorker(java.lang.Runnable task)
        {
            try
            {
                while (true)
                {
                    if (task == null)
                    {
                        // Idle workers poll in slices of at most a second, so they see a shutdown soon;
                        // one above the core size ends after keepAlive without work.
                        long idle = 0;
                        while (task == null)
                        {
                            lock (workers)
                            {
                                if (shutdownState && workQueue.isEmpty())
                                    return;
                                if (workers.Count > corePoolSize && idle >= keepAliveMillis)
                                    return;
                            }
                            long slice = global::System.Math.Max(1L, global::System.Math.Min(1000L, keepAliveMillis > 0 ? keepAliveMillis : 1000L));
                            try
                            {
                                task = (java.lang.Runnable)workQueue.poll(slice, TimeUnit.MILLISECONDS);
                            }
                            catch (java.lang.InterruptedException)
                            {
                                task = null;
                            }
                            idle += slice;
                        }
                    }
                    Interlocked.Increment(ref active);
                    try
                    {
                        // If the task throws, the exception leaves RunWorker, and the finally
                        // block removes this worker without starting another one. Java's
                        // ThreadPoolExecutor starts a replacement worker when one dies this way.
                        task.run();
                    }
                    finally
                    {
                        Interlocked.Decrement(ref active);
                    }
                    task = null;
                    lock (workers)
                    {
                        if (shutdownState && workQueue.isEmpty())
                            return;
                    }
                }
            }
            finally
            {
                lock (workers)
                {
                    workers.Remove(java.lang.Thread.currentThread());
                    Monitor.PulseAll(workers);
                }
            }
        }

        // Queued tasks still run; idle workers end when they next wake.
        public override void shutdown()
        {
            lock (workers)
                shutdownState = true;
        }

        public override List shutdownNow()
        {
            var pending = new ArrayList();
            lock (workers)
            {
                shutdownState = true;
                workQueue.drainTo(pending);
                foreach (var w in workers)
                    w.interrupt();
            }
            return pending;
        }

        public override bool isShutdown() => shutdownState;

        public override bool isTerminated()
        {
            lock (workers)
                return shutdownState && workers.Count == 0;
        }

        public override bool awaitTermination(long timeout, TimeUnit unit)
        {
            DateTime deadline = DateTime.UtcNow + unit.Span(timeout);
            bool terminated = false;
            java.lang.Thread.Blocking(() =>
            {
                lock (workers)
                {
                    while (!(shutdownState && workers.Count == 0))
                    {
                        TimeSpan left = deadline - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero || !Monitor.Wait(workers, left))
                            break;
                    }
                    terminated = shutdownState && workers.Count == 0;
                }
            });
            return terminated;
        }

        public BlockingQueue getQueue() => workQueue;

        public int getActiveCount() => active;

        public int getPoolSize()
        {
            lock (workers)
                return workers.Count;
        }

        public int getCorePoolSize() => corePoolSize;

        public int getMaximumPoolSize() => maximumPoolSize;

        public override string toString() => base.toString() + "[" + (shutdownState ? "Shutting down" : "Running") + ", pool size = " + getPoolSize() + ", active threads = " + active + ", queued tasks = " + workQueue.size() + "]";

        private sealed class Worker : java.lang.Object, java.lang.Runnable
        {
            private readonly ThreadPoolExecutor executor;
            private readonly java.lang.Runnable first;

            internal Worker(ThreadPoolExecutor executor, java.lang.Runnable first) { this.executor = executor; this.first = first; }

            public void run() => executor.RunWorker(first);
        }

        internal sealed class DefaultThreadFactory : java.lang.Object, ThreadFactory
        {
            private static int poolNumber;
            private readonly int pool = Interlocked.Increment(ref poolNumber);
            private int threadNumber;

            public java.lang.Thread newThread(java.lang.Runnable r)
            {
                var t = new java.lang.Thread(r, "pool-" + pool + "-thread-" + Interlocked.Increment(ref threadNumber));
                // Threads are made daemon threads, so they do not keep the process alive. Java's
                // default thread factory creates non-daemon threads.
                t.setDaemon(true);
                return t;
            }
        }
    }

    public static class Executors
    {
        /// <summary>
        /// This returns the ThreadPoolExecutor itself, so callers can cast it and see its pool
        /// methods. Java wraps a single-thread executor so that it cannot be cast back to
        /// ThreadPoolExecutor.
        /// </summary>
        public static ExecutorService newSingleThreadExecutor() => new ThreadPoolExecutor(1, 1, 0L, TimeUnit.MILLISECONDS, new LinkedBlockingQueue());

        public static ExecutorService newSingleThreadExecutor(ThreadFactory threadFactory) => new ThreadPoolExecutor(1, 1, 0L, TimeUnit.MILLISECONDS, new LinkedBlockingQueue(), threadFactory);

        public static ExecutorService newFixedThreadPool(int n) => new ThreadPoolExecutor(n, n, 0L, TimeUnit.MILLISECONDS, new LinkedBlockingQueue());

        public static ExecutorService newFixedThreadPool(int n, ThreadFactory threadFactory) => new ThreadPoolExecutor(n, n, 0L, TimeUnit.MILLISECONDS, new LinkedBlockingQueue(), threadFactory);

        public static ExecutorService newCachedThreadPool() => new ThreadPoolExecutor(0, int.MaxValue, 60L, TimeUnit.SECONDS, new SynchronousHandOff());

        public static ThreadFactory defaultThreadFactory() => new ThreadPoolExecutor.DefaultThreadFactory();

        // Queue that accepts a task only when the pool can start a thread for it right away (new thread per busy task).
        private sealed class SynchronousHandOff : LinkedBlockingQueue
        {
            /// <summary>
            /// Unlike Java's SynchronousQueue, which newCachedThreadPool uses, this queue holds one
            /// task. A SynchronousQueue holds none and accepts an offer only when a thread is
            /// waiting to take it. Here, when every worker is busy, the first extra task waits in
            /// the queue, and only a second one starts a new worker.
            /// </summary>
            internal SynchronousHandOff() : base(1) { }
        }
    }

    [Serializable]
    public class ConcurrentHashMap : AbstractMap, ConcurrentMap, java.io.Serializable.__Interface
    {
        private readonly HashMap map = new HashMap();

        public ConcurrentHashMap() { }

        /// <summary>
        /// The capacity arguments of these constructors are ignored. A negative initialCapacity is
        /// accepted here, while Java throws IllegalArgumentException.
        /// </summary>
        public ConcurrentHashMap(int initialCapacity) { }

        public ConcurrentHashMap(int initialCapacity, float loadFactor) { }

        public ConcurrentHashMap(int initialCapacity, float loadFactor, int concurrencyLevel) { }

        public ConcurrentHashMap(Map m) { putAll(m); }

        public override int size() { lock (map) return map.size(); }

        public override bool containsKey(object key) { lock (map) return map.containsKey(key); }

        public override bool containsValue(object value) { lock (map) return map.containsValue(value); }

        public override object get(object key)
        {
            if (key == null)
                throw new java.lang.NullPointerException();
            lock (map)
                return map.get(key);
        }

        public override object put(object key, object value)
        {
            if (key == null || value == null)
                throw new java.lang.NullPointerException();
            lock (map)
                return map.put(key, value);
        }

        /// <summary>
        /// Only get, put and putIfAbsent reject null. In remove, containsKey, containsValue, the
        /// two-argument remove and replace, a null key or value goes to the inner HashMap instead
        /// of causing a NullPointerException as in Java.
        /// </summary>
        public override object remove(object key) { lock (map) return map.remove(key); }

        public override void clear() { lock (map) map.clear(); }

        public override object putIfAbsent(object key, object value)
        {
            if (key == null || value == null)
                throw new java.lang.NullPointerException();
            lock (map)
                return map.containsKey(key) ? map.get(key) : map.put(key, value);
        }

        public bool remove(object key, object value)
        {
            lock (map)
            {
                if (!map.containsKey(key) || !java.util.Objects.equals(map.get(key), value))
                    return false;
                map.remove(key);
                return true;
            }
        }

        public object replace(object key, object value)
        {
            lock (map)
                return map.containsKey(key) ? map.put(key, value) : null;
        }

        /// <summary>
        /// This is a fixed snapshot taken under the lock, not a live view as in Java. Its size does
        /// not change, and it never shows entries added later. Only the iterator's remove reaches
        /// back into the map.
        /// </summary>
        public override Set entrySet()
        {
            lock (map)
                return new LockedEntries(this, map.entrySet().toArray());
        }

        public Enumeration keys() => new IteratorEnumeration(keySet().iterator());

        public Enumeration elements() => new IteratorEnumeration(values().iterator());

        private sealed class LockedEntries : AbstractSet
        {
            private readonly ConcurrentHashMap owner;
            private readonly object[] entries;

            internal LockedEntries(ConcurrentHashMap owner, object[] entries) { this.owner = owner; this.entries = entries; }

            public override int size() => entries.Length;

            public override object[] toArray() => (object[])entries.Clone();

            public override Iterator iterator() => new SnapshotIterator(entries, e => owner.remove(((Map.Entry)e).getKey()));
        }

        private sealed class IteratorEnumeration : java.lang.Object, Enumeration
        {
            private readonly Iterator it;

            internal IteratorEnumeration(Iterator it) { this.it = it; }

            public bool hasMoreElements() => it.hasNext();

            public object nextElement() => it.next();
        }
    }

    [Serializable]
    public class CopyOnWriteArrayList : AbstractList, RandomAccess
    {
        private object[] items = new object[0];
        private readonly object sync = new object();

        public CopyOnWriteArrayList() { }

        public CopyOnWriteArrayList(Collection c) { items = c.toArray(); }

        public override int size() => items.Length;

        public override object get(int index)
        {
            object[] snapshot = items;
            CheckIndex(index, snapshot.Length);
            return snapshot[index];
        }

        public override object set(int index, object element)
        {
            lock (sync)
            {
                CheckIndex(index, items.Length);
                object[] copy = (object[])items.Clone();
                object old = copy[index];
                copy[index] = element;
                items = copy;
                return old;
            }
        }

        public override void add(int index, object element)
        {
            lock (sync)
            {
                var copy = items.ToList();
                copy.Insert(index, element);
                items = copy.ToArray();
            }
        }

        public override object remove(int index)
        {
            lock (sync)
            {
                CheckIndex(index, items.Length);
                var copy = items.ToList();
                object old = copy[index];
                copy.RemoveAt(index);
                items = copy.ToArray();
                return old;
            }
        }

        public override bool remove(object o)
        {
            lock (sync)
            {
                int index = indexOf(o);
                if (index < 0)
                    return false;
                remove(index);
                return true;
            }
        }

        public virtual bool addIfAbsent(object o)
        {
            lock (sync)
            {
                if (contains(o))
                    return false;
                add(o);
                return true;
            }
        }

        public override void clear() { lock (sync) items = new object[0]; }

        public override object[] toArray() => (object[])items.Clone();

        public override Iterator iterator() => new SnapshotIterator(items, null);
    }

    [Serializable]
    public class CopyOnWriteArraySet : AbstractSet
    {
        private readonly CopyOnWriteArrayList list = new CopyOnWriteArrayList();

        public CopyOnWriteArraySet() { }

        public CopyOnWriteArraySet(Collection c) { addAll(c); }

        public override int size() => list.size();

        public override bool contains(object o) => list.contains(o);

        public override bool add(object o) => list.addIfAbsent(o);

        public override bool remove(object o) => list.remove(o);

        public override void clear() => list.clear();

        public override object[] toArray() => list.toArray();

        public override Iterator iterator() => list.iterator();
    }
}

namespace java.util.concurrent.atomic
{
    [Serializable]
    public class AtomicInteger : java.lang.Number
    {
        private int value;

        public AtomicInteger() { }

        public AtomicInteger(int initialValue) { value = initialValue; }

        public int get() => Volatile.Read(ref value);
        public void set(int newValue) => Volatile.Write(ref value, newValue);
        public int getAndSet(int newValue) => Interlocked.Exchange(ref value, newValue);
        public bool compareAndSet(int expect, int update) => Interlocked.CompareExchange(ref value, update, expect) == expect;
        public int incrementAndGet() => Interlocked.Increment(ref value);
        public int decrementAndGet() => Interlocked.Decrement(ref value);
        public int getAndIncrement() => Interlocked.Increment(ref value) - 1;
        public int getAndDecrement() => Interlocked.Decrement(ref value) + 1;
        public int addAndGet(int delta) => Interlocked.Add(ref value, delta);
        public int getAndAdd(int delta) => Interlocked.Add(ref value, delta) - delta;
        public override int intValue() => get();
        public override long longValue() => get();
        public override double doubleValue() => get();
        public override string toString() => get().ToString();
    }

    [Serializable]
    public class AtomicLong : java.lang.Number
    {
        private long value;

        public AtomicLong() { }

        public AtomicLong(long initialValue) { value = initialValue; }

        public long get() => Interlocked.Read(ref value);
        public void set(long newValue) => Interlocked.Exchange(ref value, newValue);
        public long getAndSet(long newValue) => Interlocked.Exchange(ref value, newValue);
        public bool compareAndSet(long expect, long update) => Interlocked.CompareExchange(ref value, update, expect) == expect;
        public long incrementAndGet() => Interlocked.Increment(ref value);
        public long decrementAndGet() => Interlocked.Decrement(ref value);
        public long getAndIncrement() => Interlocked.Increment(ref value) - 1;
        public long addAndGet(long delta) => Interlocked.Add(ref value, delta);
        public override int intValue() => (int)get();
        public override long longValue() => get();
        public override double doubleValue() => get();
        public override string toString() => get().ToString();
    }

    [Serializable]
    public class AtomicBoolean : java.lang.Object
    {
        private int value;

        public AtomicBoolean() { }

        public AtomicBoolean(bool initialValue) { value = initialValue ? 1 : 0; }

        public bool get() => Volatile.Read(ref value) != 0;
        public void set(bool newValue) => Volatile.Write(ref value, newValue ? 1 : 0);
        public bool getAndSet(bool newValue) => Interlocked.Exchange(ref value, newValue ? 1 : 0) != 0;
        public bool compareAndSet(bool expect, bool update) => Interlocked.CompareExchange(ref value, update ? 1 : 0, expect ? 1 : 0) == (expect ? 1 : 0);
        public override string toString() => get() ? "true" : "false";
    }

    [Serializable]
    public class AtomicReference : java.lang.Object
    {
        private object value;

        public AtomicReference() { }

        public AtomicReference(object initialValue) { value = initialValue; }

        public object get() => Volatile.Read(ref value);
        public void set(object newValue) => Volatile.Write(ref value, newValue);
        public object getAndSet(object newValue) => Interlocked.Exchange(ref value, newValue);
        public bool compareAndSet(object expect, object update) => ReferenceEquals(Interlocked.CompareExchange(ref value, update, expect), expect);
        public override string toString() => java.lang.String.valueOf(get());
    }
}
