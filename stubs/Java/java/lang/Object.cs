// Stand-in for java.lang.Object as IKVM renders it: a base class with equals/hashCode/toString, plus the
// static instancehelper_* forms that IKVM uses when the receiver may be any .NET object.
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace java.lang
{
    [Serializable]
    public class Object
    {
        public virtual bool equals(object obj) => ReferenceEquals(this, obj);

        public virtual int hashCode() => RuntimeHelpers.GetHashCode(this);

        public virtual string toString() => getClass().getName() + "@" + Integer.toHexString(hashCode());

        public Class getClass() => Class.forObject(this);

        protected virtual object clone() => MemberwiseClone();

        public override bool Equals(object obj) => equals(obj);

        public override int GetHashCode() => hashCode();

        public override string ToString() => toString();

        public void notify() => Monitor.Pulse(this);

        public void notifyAll() => Monitor.PulseAll(this);

        public void wait() => instancehelper_wait(this);

        public void wait(long timeout) => instancehelper_wait(this, timeout);

        public static bool instancehelper_equals(object obj, object other) => obj.Equals(other);

        public static int instancehelper_hashCode(object obj) => obj is string s ? String.instancehelper_hashCode(s) : obj.GetHashCode();

        public static string instancehelper_toString(object obj)
        {
            if (obj == null)
                throw new NullPointerException();
            return JavaText.ToJavaString(obj);
        }

        public static Class instancehelper_getClass(object obj) => Class.forObject(obj);

        /// <summary>
        /// Monitor.Wait throws SynchronizationLockException when the caller does not hold the lock,
        /// and ThreadInterruptedException when interrupted; Java's wait throws
        /// IllegalMonitorStateException and InterruptedException instead.
        /// </summary>
        public static void instancehelper_wait(object obj) => Monitor.Wait(obj);

        public static void instancehelper_wait(object obj, long timeout)
        {
            if (timeout == 0)
                Monitor.Wait(obj);
            else
                Monitor.Wait(obj, TimeSpan.FromMilliseconds(timeout));
        }

        /// <summary>
        /// The nanos argument is ignored, with no range check, unlike Java's wait(long, int), which
        /// throws IllegalArgumentException when nanos is outside 0 to 999999.
        /// </summary>
        public static void instancehelper_wait(object obj, long timeout, int nanos) => instancehelper_wait(obj, timeout);

        public static void instancehelper_notify(object obj) => Monitor.Pulse(obj);

        public static void instancehelper_notifyAll(object obj) => Monitor.PulseAll(obj);
    }

    // Java's string conversion of any value (as String.valueOf / string concatenation give it).
    internal static class JavaText
    {
        internal static string ToJavaString(object obj)
        {
            switch (obj)
            {
                case null:
                    return "null";
                case string s:
                    return s;
                case bool b:
                    return b ? "true" : "false";
                case double d:
                    return Double.toString(d);
                case float f:
                    return Float.toString(f);
                case Object o:
                    return o.toString();
                case Throwable t:
                    return t.toString();
                case global::System.Exception e:
                    return Class.forObject(e).getName() + (e.Message != null ? ": " + e.Message : "");
                case char[] chars:
                    return "[C@" + Integer.toHexString(RuntimeHelpers.GetHashCode(chars));
                case Array a:
                    return Class.forObject(a).getName() + "@" + Integer.toHexString(RuntimeHelpers.GetHashCode(a));
                case IFormattable fmt:
                    return fmt.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture);
                default:
                    return obj.ToString();
            }
        }
    }
}
