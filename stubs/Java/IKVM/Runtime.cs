// Stand-in for IKVM.Runtime's ByteCodeHelper: maps .NET exceptions to their Java counterparts and gives an object's Class.
using System;

namespace IKVM.Runtime
{
    public static class ByteCodeHelper
    {
        [Flags]
        public enum MapFlags
        {
            None = 0,
            NoRemapping = 1,
            Unused = 2,
        }

        // Returns the exception as the Java type T (mapping .NET exceptions to their Java counterparts), or null when it is no T.
        public static T MapException<T>(Exception x, MapFlags mode) where T : Exception
        {
            Exception mapped = (mode & MapFlags.NoRemapping) != 0 ? x : MapToJava(x);
            return mapped as T;
        }

        internal static Exception MapToJava(Exception x)
        {
            switch (x)
            {
                case java.lang.Throwable _:
                    return x;
                case NullReferenceException _:
                    return new java.lang.NullPointerException(x.Message, x);
                case InvalidCastException _:
                    return new java.lang.ClassCastException(x.Message, x);
                case IndexOutOfRangeException _:
                    return new java.lang.ArrayIndexOutOfBoundsException(x.Message, x);
                case ArgumentOutOfRangeException _:
                    return new java.lang.IndexOutOfBoundsException(x.Message, x);
                case System.Threading.ThreadInterruptedException _:
                    return new java.lang.InterruptedException(x.Message, x);
                case System.IO.FileNotFoundException _:
                    return new java.io.FileNotFoundException(x.Message, x);
                case System.IO.IOException _:
                    return new java.io.IOException(x.Message, x);
                case ArithmeticException _:
                    return new java.lang.ArithmeticException(x.Message, x);
                case NotSupportedException _:
                    return new java.lang.UnsupportedOperationException(x.Message, x);
                case FormatException _:
                    return new java.lang.NumberFormatException(x.Message, x);
                case System.Reflection.TargetInvocationException _:
                    return new java.lang.reflect.InvocationTargetException(MapToJava(x.InnerException));
                case ArgumentException _:
                    return new java.lang.IllegalArgumentException(x.Message, x);
                case InvalidOperationException _:
                    return new java.lang.IllegalStateException(x.Message, x);
                case OutOfMemoryException _:
                case StackOverflowException _:
                    return new java.lang.Error(x.Message, x);
                // Any exception not listed is wrapped in a new java.lang.RuntimeException here; in
                // IKVM, System.Exception is mapped to java.lang.Throwable, so an unlisted .NET
                // exception is passed on as it is rather than wrapped.
                default:
                    return new java.lang.RuntimeException(x.Message, x);
            }
        }

        public static java.lang.Class getClassFromObject(object o)
        {
            return java.lang.Class.forObject(o);
        }
    }
}
