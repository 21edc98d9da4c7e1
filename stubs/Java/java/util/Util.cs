// Stand-in for java.util's Date, Formatter, Properties, UUID, Base64, Timer/TimerTask and
// java.util.function over the .NET base library.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace java.util
{
    [Serializable]
    public class Date : java.lang.Object, java.lang.Cloneable, java.lang.Comparable, java.io.Serializable.__Interface
    {
        private long time;

        public Date() : this(java.lang.System.currentTimeMillis()) { }

        public Date(long date) { time = date; }

        public virtual long getTime() => time;

        public virtual void setTime(long time) { this.time = time; }

        public bool before(Date when) => time < when.time;

        public bool after(Date when) => time > when.time;

        public virtual object clone() => MemberwiseClone();

        public int compareTo(object o) => time.CompareTo(((Date)o).time);

        public override bool equals(object obj) => obj is Date d && d.getTime() == getTime();

        public override int hashCode() => (int)time ^ (int)(time >> 32);

        /// <summary>
        /// toString prints TimeZoneInfo.Local.StandardName even during daylight saving time, where
        /// Java prints the short name of the zone in effect.
        /// </summary>
        internal DateTime ToLocal() => DateTimeOffset.FromUnixTimeMilliseconds(time).LocalDateTime;

        // Java's "EEE MMM dd HH:mm:ss zzz yyyy".
        public override string toString() => ToLocal().ToString("ddd MMM dd HH:mm:ss ", CultureInfo.InvariantCulture) + TimeZoneInfo.Local.StandardName + ToLocal().ToString(" yyyy", CultureInfo.InvariantCulture);
    }

    // printf-style formatting with Java's conversions (%s %d %x %X %f %b %c %n %%, flags '-', '0', ',' and width/precision).
    public class Formatter : java.lang.Object, java.io.Closeable, java.io.Flushable
    {
        private static readonly Regex Spec = new Regex(@"%(\d+\$)?([-#+ 0,(]*)(\d+)?(\.\d+)?([a-zA-Z%])");
        private readonly StringBuilder output = new StringBuilder();
        private bool closed;

        public Formatter() { }

        public Formatter format(string format, params object[] args)
        {
            if (closed)
                throw new FormatterClosedException();
            int next = 0;
            output.Append(Spec.Replace(format, m =>
            {
                char conversion = m.Groups[5].Value[0];
                if (conversion == '%')
                    return "%";
                if (conversion == 'n')
                    return Environment.NewLine;
                // A missing argument, numbered or not, throws IndexOutOfRangeException here, where
                // Java throws MissingFormatArgumentException.
                object arg = m.Groups[1].Success ? args[int.Parse(m.Groups[1].Value.TrimEnd('$')) - 1] : args[next++];
                // The flags '+', ' ', '(' and '#' are matched but ignored, so "%+d" of 5 gives "5"
                // here, where Java gives "+5".
                string flags = m.Groups[2].Value;
                int precision = m.Groups[4].Success ? int.Parse(m.Groups[4].Value.Substring(1)) : -1;
                string text = Convert(conversion, arg, flags, precision);
                if (m.Groups[3].Success)
                {
                    int width = int.Parse(m.Groups[3].Value);
                    if (flags.Contains("-"))
                        text = text.PadRight(width);
                    else if (flags.Contains("0") && text.Length < width)
                        text = text.StartsWith("-") ? "-" + text.Substring(1).PadLeft(width - 1, '0') : text.PadLeft(width, '0');
                    else
                        text = text.PadLeft(width);
                }
                return text;
            }));
            return this;
        }

        private static string Convert(char conversion, object arg, string flags, int precision)
        {
            switch (char.ToLowerInvariant(conversion))
            {
                case 's':
                    {
                        string s = java.lang.String.valueOf(arg);
                        if (precision >= 0 && s.Length > precision)
                            s = s.Substring(0, precision);
                        return conversion == 'S' ? s.ToUpperInvariant() : s;
                    }
                case 'd':
                    {
                        long v = ToLong(arg);
                        // Grouping uses invariant commas, where Java's no-argument Formatter uses
                        // the default locale.
                        return flags.Contains(",") ? v.ToString("#,0", CultureInfo.InvariantCulture) : v.ToString(CultureInfo.InvariantCulture);
                    }
                case 'x':
                    {
                        string hex;
                        switch (arg)
                        {
                            case java.lang.Byte b: hex = (b.intValue() & 0xFF).ToString("x"); break;
                            case sbyte sb: hex = ((byte)sb).ToString("x"); break;
                            case byte by: hex = by.ToString("x"); break;
                            case java.lang.Short sh: hex = (sh.intValue() & 0xFFFF).ToString("x"); break;
                            case java.lang.Long l: hex = l.longValue().ToString("x"); break;
                            case long l2: hex = l2.ToString("x"); break;
                            default: hex = ((int)ToLong(arg)).ToString("x"); break;
                        }
                        return conversion == 'X' ? hex.ToUpperInvariant() : hex;
                    }
                case 'f':
                    return ToDouble(arg).ToString((flags.Contains(",") ? "#,0." : "0.") + new string('0', precision < 0 ? 6 : precision), CultureInfo.InvariantCulture);
                case 'b':
                    return arg == null ? "false" : arg is bool b1 ? (b1 ? "true" : "false") : arg is java.lang.Boolean jb ? jb.toString() : "true";
                case 'c':
                    return arg is java.lang.Character c ? c.toString() : ((char)ToLong(arg)).ToString();
                default:
                    // Conversions Java supports, such as %e, %g, %o, %h and %t, throw here.
                    throw new IllegalFormatException("Conversion = '" + conversion + "'");
            }
        }

        private static long ToLong(object arg)
        {
            switch (arg)
            {
                case java.lang.Number n: return n.longValue();
                case null: throw new IllegalFormatException("null argument");
                default: return System.Convert.ToInt64(arg, CultureInfo.InvariantCulture);
            }
        }

        private static double ToDouble(object arg) => arg is java.lang.Number n ? n.doubleValue() : System.Convert.ToDouble(arg, CultureInfo.InvariantCulture);

        public void flush() { }

        public void close() { closed = true; }

        public override string toString()
        {
            if (closed)
                throw new FormatterClosedException();
            return output.ToString();
        }
    }

    [Serializable] public class IllegalFormatException : java.lang.IllegalArgumentException
    {
        public IllegalFormatException(string message) : base(message) { }
    }

    [Serializable] public class FormatterClosedException : java.lang.IllegalStateException
    {
    }

    // key=value / key:value lines, '#' and '!' comments, '\' continuations and escapes (ISO-8859-1 streams).
    [Serializable]
    public class Properties : Hashtable
    {
        protected Properties defaults;

        public Properties() { }

        public Properties(Properties defaults) { this.defaults = defaults; }

        public string getProperty(string key) => get(key) as string ?? defaults?.getProperty(key);

        public string getProperty(string key, string defaultValue) => getProperty(key) ?? defaultValue;

        public object setProperty(string key, string value) => put(key, value);

        /// <summary>
        /// String keys are included whatever their value's type, where Java lists only keys whose
        /// values are also strings.
        /// </summary>
        public Set stringPropertyNames()
        {
            var names = new HashSet();
            if (defaults != null)
                names.addAll(defaults.stringPropertyNames());
            foreach (object k in keySet().toArray())
            {
                if (k is string)
                    names.add(k);
            }
            return names;
        }

        public void load(java.io.InputStream inStream)
        {
            if (inStream == null)
                throw new java.lang.NullPointerException();
            load(new java.io.InputStreamReader(inStream, "ISO-8859-1"));
        }

        public void load(java.io.Reader reader)
        {
            var buffered = new java.io.BufferedReader(reader);
            string line;
            var logical = new StringBuilder();
            while ((line = buffered.readLine()) != null)
            {
                string trimmed = line.TrimStart(' ', '\t', '\f');
                if (logical.Length == 0 && (trimmed.Length == 0 || trimmed[0] == '#' || trimmed[0] == '!'))
                    continue;
                int backslashes = 0;
                for (int i = trimmed.Length - 1; i >= 0 && trimmed[i] == '\\'; i--)
                    backslashes++;
                if (backslashes % 2 == 1)
                {
                    logical.Append(trimmed, 0, trimmed.Length - 1);
                    continue;
                }
                logical.Append(trimmed);
                ParseLine(logical.ToString());
                logical.Clear();
            }
            if (logical.Length > 0)
                ParseLine(logical.ToString());
        }

        private void ParseLine(string line)
        {
            int i = 0;
            var key = new StringBuilder();
            for (; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '\\' && i + 1 < line.Length)
                {
                    key.Append(Unescape(line, ref i));
                    continue;
                }
                if (c == '=' || c == ':' || c == ' ' || c == '\t' || c == '\f')
                    break;
                key.Append(c);
            }
            while (i < line.Length && (line[i] == ' ' || line[i] == '\t' || line[i] == '\f'))
                i++;
            if (i < line.Length && (line[i] == '=' || line[i] == ':'))
                i++;
            while (i < line.Length && (line[i] == ' ' || line[i] == '\t' || line[i] == '\f'))
                i++;
            var value = new StringBuilder();
            for (; i < line.Length; i++)
            {
                if (line[i] == '\\' && i + 1 < line.Length)
                    value.Append(Unescape(line, ref i));
                else
                    value.Append(line[i]);
            }
            put(key.ToString(), value.ToString());
        }

        private static char Unescape(string s, ref int i)
        {
            char c = s[++i];
            switch (c)
            {
                case 't': return '\t';
                case 'n': return '\n';
                case 'r': return '\r';
                case 'f': return '\f';
                case 'u':
                    char u = (char)int.Parse(s.Substring(i + 1, 4), NumberStyles.HexNumber);
                    i += 4;
                    return u;
                default: return c;
            }
        }
    }

    [Serializable]
    public sealed class UUID : java.lang.Object, java.lang.Comparable, java.io.Serializable.__Interface
    {
        private readonly Guid guid;

        private UUID(Guid guid) { this.guid = guid; }

        public static UUID randomUUID() => new UUID(Guid.NewGuid());

        public static UUID fromString(string name)
        {
            // Guid.TryParse also accepts braces, parentheses and the unhyphenated 32-digit form,
            // which Java's fromString rejects.
            if (!Guid.TryParse(name, out Guid g))
                throw new java.lang.IllegalArgumentException("Invalid UUID string: " + name);
            return new UUID(g);
        }

        /// <summary>
        /// Ordinal string order differs from Java, which compares the two 64-bit halves as signed
        /// numbers.
        /// </summary>
        public int compareTo(object o) => string.CompareOrdinal(toString(), o.ToString());

        public override bool equals(object obj) => obj is UUID u && u.guid == guid;

        public override int hashCode() => guid.GetHashCode();

        public override string toString() => guid.ToString("D");
    }

    public static class Base64
    {
        public static Encoder getEncoder() => new Encoder();

        public static Decoder getDecoder() => new Decoder();

        public sealed class Encoder : java.lang.Object
        {
            internal Encoder() { }

            public string encodeToString(byte[] src) => global::System.Convert.ToBase64String(src);

            public byte[] encode(byte[] src) => Encoding.ASCII.GetBytes(encodeToString(src));
        }

        public sealed class Decoder : java.lang.Object
        {
            internal Decoder() { }

            public byte[] decode(string src)
            {
                try
                {
                    // FromBase64String skips whitespace and requires padding to a multiple of 4,
                    // where Java's basic decoder rejects whitespace and accepts unpadded input.
                    return global::System.Convert.FromBase64String(src);
                }
                catch (FormatException e)
                {
                    throw new java.lang.IllegalArgumentException(e.Message);
                }
            }

            public byte[] decode(byte[] src) => decode(Encoding.ASCII.GetString(src));
        }
    }

    public abstract class TimerTask : java.lang.Object, java.lang.Runnable
    {
        internal Timer timer;
        internal volatile bool cancelled;

        protected TimerTask() { }

        public abstract void run();

        public virtual bool cancel()
        {
            // This returns true for a one-shot task that has already run, because timer stays set,
            // where Java returns false.
            bool wasScheduled = !cancelled && timer != null;
            cancelled = true;
            timer?.Removed();
            return wasScheduled;
        }
    }

    // Runs tasks on one background thread, as Java's Timer does.
    public class Timer : java.lang.Object
    {
        private readonly object sync = new object();
        private readonly System.Collections.Generic.List<Scheduled> queue = new System.Collections.Generic.List<Scheduled>();
        private readonly System.Threading.Thread thread;
        private bool cancelled;

        public Timer() : this("Timer", false) { }

        public Timer(bool isDaemon) : this("Timer", isDaemon) { }

        public Timer(string name) : this(name, false) { }

        public Timer(string name, bool isDaemon)
        {
            thread = new System.Threading.Thread(Loop) { Name = name, IsBackground = isDaemon };
            thread.Start();
        }

        public void schedule(TimerTask task, long delay) => Add(task, delay, 0);

        public void schedule(TimerTask task, long delay, long period)
        {
            if (period <= 0)
                throw new java.lang.IllegalArgumentException("Non-positive period.");
            Add(task, delay, period);
        }

        public void schedule(TimerTask task, Date time) => Add(task, global::System.Math.Max(0, time.getTime() - java.lang.System.currentTimeMillis()), 0);

        /// <summary>
        /// This runs as fixed-delay, so missed runs are not caught up, unlike Java's fixed-rate
        /// timing from the first execution.
        /// </summary>
        public void scheduleAtFixedRate(TimerTask task, long delay, long period) => schedule(task, delay, period);

        private void Add(TimerTask task, long delay, long period)
        {
            if (delay < 0)
                throw new java.lang.IllegalArgumentException("Negative delay.");
            lock (sync)
            {
                if (cancelled)
                    throw new java.lang.IllegalStateException("Timer already cancelled.");
                if (task.timer != null || task.cancelled)
                    throw new java.lang.IllegalStateException("Task already scheduled or cancelled");
                task.timer = this;
                queue.Add(new Scheduled { Task = task, Due = DateTime.UtcNow.AddMilliseconds(delay), Period = period });
                Monitor.PulseAll(sync);
            }
        }

        internal void Removed()
        {
            lock (sync)
                Monitor.PulseAll(sync);
        }

        public void cancel()
        {
            lock (sync)
            {
                cancelled = true;
                queue.Clear();
                Monitor.PulseAll(sync);
            }
        }

        public int purge()
        {
            lock (sync)
                return queue.RemoveAll(s => s.Task.cancelled);
        }

        private void Loop()
        {
            while (true)
            {
                Scheduled next;
                lock (sync)
                {
                    while (true)
                    {
                        if (cancelled)
                            return;
                        queue.RemoveAll(s => s.Task.cancelled);
                        next = null;
                        foreach (var s in queue)
                        {
                            if (next == null || s.Due < next.Due)
                                next = s;
                        }
                        TimeSpan wait = next == null ? Timeout.InfiniteTimeSpan : next.Due - DateTime.UtcNow;
                        if (next != null && wait <= TimeSpan.Zero)
                            break;
                        Monitor.Wait(sync, wait);
                    }
                    if (next.Period > 0)
                        next.Due = DateTime.UtcNow.AddMilliseconds(next.Period);
                    else
                        queue.Remove(next);
                }
                try
                {
                    next.Task.run();
                }
                catch (global::System.Exception e)
                {
                    // as in Java, a task's exception ends the timer
                    Console.Error.WriteLine("Exception in thread \"" + thread.Name + "\" " + java.lang.Throwable.instancehelper_toString(e));
                    cancel();
                    return;
                }
            }
        }

        private sealed class Scheduled
        {
            internal TimerTask Task;
            internal DateTime Due;
            internal long Period;
        }
    }

    public static class IterableExtensions
    {
        // Java 8's default method Iterable.forEach.
        public static void forEach(this java.lang.Iterable iterable, java.util.function.Consumer action)
        {
            for (Iterator it = iterable.iterator(); it.hasNext();)
                action.accept(it.next());
        }
    }
}

namespace java.util.function
{
    public interface Consumer
    {
        void accept(object t);
        Consumer andThen(Consumer after);

        public static class __DefaultMethods
        {
            public static Consumer andThen(Consumer self, Consumer after)
            {
                if (after == null)
                    throw new java.lang.NullPointerException();
                return new Chained(self, after);
            }

            private sealed class Chained : java.lang.Object, Consumer
            {
                private readonly Consumer first, second;

                internal Chained(Consumer first, Consumer second) { this.first = first; this.second = second; }

                public void accept(object t)
                {
                    first.accept(t);
                    second.accept(t);
                }

                public Consumer andThen(Consumer after) => __DefaultMethods.andThen(this, after);
            }
        }
    }
}
