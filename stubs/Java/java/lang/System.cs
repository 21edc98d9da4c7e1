// Stand-in for java.lang.System, Runtime, ClassLoader, Thread and ThreadLocal over the .NET runtime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace java.lang
{
    public static class System
    {
        private static readonly Dictionary<string, string> Properties = new Dictionary<string, string>
        {
            { "line.separator", Environment.NewLine },
            { "file.separator", Path.DirectorySeparatorChar.ToString() },
            { "path.separator", Path.PathSeparator.ToString() },
            { "java.io.tmpdir", Path.GetTempPath() },
            { "user.home", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) },
            { "user.dir", Environment.CurrentDirectory },
            { "user.name", Environment.UserName },
            { "os.name", Environment.OSVersion.Platform.ToString() },
            { "file.encoding", "UTF-8" },
        };

        public static long currentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public static long nanoTime() => global::System.Diagnostics.Stopwatch.GetTimestamp() * (1000000000L / global::System.Diagnostics.Stopwatch.Frequency);

        public static string getProperty(string key)
        {
            lock (Properties)
                return Properties.TryGetValue(key, out string value) ? value : null;
        }

        public static string getProperty(string key, string def) => getProperty(key) ?? def;

        public static string setProperty(string key, string value)
        {
            lock (Properties)
            {
                Properties.TryGetValue(key, out string old);
                Properties[key] = value;
                return old;
            }
        }

        public static string getenv(string name) => Environment.GetEnvironmentVariable(name);

        public static string lineSeparator() => Environment.NewLine;

        public static int identityHashCode(object o) => o == null ? 0 : global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);

        public static void arraycopy(object src, int srcPos, object dest, int destPos, int length) =>
            Array.Copy((Array)src, srcPos, (Array)dest, destPos, length);

        public static void exit(int status) => Environment.Exit(status);
    }

    public class Runtime : Object
    {
        private static readonly Runtime Instance = new Runtime();

        private Runtime() { }

        public static Runtime getRuntime() => Instance;

        // The hook thread runs when the process exits.
        public void addShutdownHook(Thread hook)
        {
            // The hook's run() is called on the exit event's thread, rather than being started as
            // its own thread as in Java.
            AppDomain.CurrentDomain.ProcessExit += (s, e) => hook.run();
        }

        public int availableProcessors() => Environment.ProcessorCount;

        public long totalMemory() => GC.GetTotalMemory(false);

        /// <summary>
        /// Always 0, and maxMemory always long.MaxValue, unlike Java's real heap figures.
        /// </summary>
        public long freeMemory() => 0;

        public long maxMemory() => long.MaxValue;
    }

    // The class path is the program's directory and the resources of its loaded assemblies.
    public class ClassLoader : Object
    {
        internal static readonly ClassLoader SystemLoader = new ClassLoader();

        protected ClassLoader() { }

        public static ClassLoader getSystemClassLoader() => SystemLoader;

        public static java.io.InputStream getSystemResourceAsStream(string name) => SystemLoader.getResourceAsStream(name);

        public virtual java.io.InputStream getResourceAsStream(string name)
        {
            string relative = name.TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            foreach (string dir in new[] { AppDomain.CurrentDomain.BaseDirectory, Environment.CurrentDirectory })
            {
                string path = Path.Combine(dir, relative);
                if (File.Exists(path))
                    return new java.io.InputStream.Wrapper(File.OpenRead(path));
            }
            string resourceName = name.TrimStart('/').Replace('/', '.');
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                    continue;
                foreach (string resource in assembly.GetManifestResourceNames())
                {
                    if (resource == resourceName || resource.EndsWith("." + resourceName, StringComparison.Ordinal))
                        return new java.io.InputStream.Wrapper(assembly.GetManifestResourceStream(resource));
                }
            }
            return null;
        }

        public virtual Class loadClass(string name) => Class.forName(name);
    }

    public class Thread : Object, Runnable
    {
        [ThreadStatic]
        private static Thread current;
        private static long nextId;
        private readonly Runnable target;
        private global::System.Threading.Thread thread;
        private string name;
        private bool daemon;
        private volatile bool interruptFlag;
        private ClassLoader contextClassLoader = ClassLoader.SystemLoader;
        private readonly long id = global::System.Threading.Interlocked.Increment(ref nextId);

        public Thread() : this(null, null) { }

        public Thread(string name) : this(null, name) { }

        public Thread(Runnable target) : this(target, null) { }

        public Thread(Runnable target, string name)
        {
            this.target = target;
            this.name = name ?? "Thread-" + id;
        }

        private Thread(global::System.Threading.Thread running)
        {
            thread = running;
            name = running.Name ?? "Thread-" + id;
        }

        public static Thread currentThread()
        {
            if (current == null)
                current = new Thread(global::System.Threading.Thread.CurrentThread);
            return current;
        }

        public virtual void run() => target?.run();

        public void start()
        {
            if (thread != null)
                throw new IllegalThreadStateException();
            thread = new global::System.Threading.Thread(() =>
            {
                current = this;
                try
                {
                    run();
                }
                catch (global::System.Exception e)
                {
                    // Only the exception's string is printed, without the stack trace that Java's
                    // default handler adds.
                    Console.Error.WriteLine("Exception in thread \"" + name + "\" " + JavaText.ToJavaString(e));
                }
            }) { IsBackground = daemon, Name = name };
            thread.Start();
        }

        public void setDaemon(bool on) { daemon = on; if (thread != null && thread.IsAlive) thread.IsBackground = on; }

        public bool isDaemon() => daemon;

        public void setName(string name) { this.name = name; }

        public string getName() => name;

        public long getId() => id;

        /// <summary>
        /// The priority is ignored.
        /// </summary>
        public void setPriority(int priority) { }

        public bool isAlive() => thread != null && thread.IsAlive;

        public void interrupt()
        {
            interruptFlag = true;
            if (thread != null && thread != global::System.Threading.Thread.CurrentThread)
                thread.Interrupt();
        }

        public bool isInterrupted() => interruptFlag;

        public static bool interrupted()
        {
            Thread t = currentThread();
            bool was = t.interruptFlag;
            t.interruptFlag = false;
            return was;
        }

        public void join() => Blocking(() => thread?.Join());

        public void join(long millis) => Blocking(() => thread?.Join(TimeSpan.FromMilliseconds(millis)));

        public static void sleep(long millis) => Blocking(() => global::System.Threading.Thread.Sleep(TimeSpan.FromMilliseconds(millis)));

        // Runs a blocking call, turning .NET's interruption into Java's InterruptedException.
        internal static void Blocking(Action action)
        {
            if (interrupted())
                throw new InterruptedException();
            try
            {
                action();
            }
            catch (global::System.Threading.ThreadInterruptedException)
            {
                if (current != null)
                    current.interruptFlag = false;
                throw new InterruptedException();
            }
        }

        public ClassLoader getContextClassLoader() => contextClassLoader;

        public void setContextClassLoader(ClassLoader loader) { contextClassLoader = loader; }

        /// <summary>
        /// Always empty, unlike Java, which returns the thread's frames.
        /// </summary>
        public StackTraceElement[] getStackTrace() => new StackTraceElement[0];

        /// <summary>
        /// Holds only the current thread, unlike Java, which maps every live thread.
        /// </summary>
        public static java.util.Map getAllStackTraces()
        {
            var map = new java.util.HashMap();
            map.put(currentThread(), currentThread().getStackTrace());
            return map;
        }

        public override string toString() => "Thread[" + name + "]";
    }

    [Serializable] public class IllegalThreadStateException : IllegalArgumentException
    {
        public IllegalThreadStateException() { }
    }

    public class ThreadLocal : Object
    {
        private readonly global::System.Threading.ThreadLocal<object> value;

        public ThreadLocal() { value = new global::System.Threading.ThreadLocal<object>(() => initialValue()); }

        protected virtual object initialValue() => null;

        public virtual object get() => value.Value;

        public virtual void set(object v) { value.Value = v; }

        public virtual void remove() { value.Value = initialValue(); }
    }
}
