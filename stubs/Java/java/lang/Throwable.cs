// Stand-in for java.lang.Throwable and the Java exception classes, deriving from global::System.Exception as IKVM does.
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class Throwable : global::System.Exception
    {
        private readonly string detailMessage;
        private global::System.Exception cause;
        private StackTraceElement[] stackTrace;

        public Throwable() : base(null) { }

        public Throwable(string message) : base(message) { detailMessage = message; }

        public Throwable(string message, global::System.Exception cause) : base(message, cause) { detailMessage = message; this.cause = cause; }

        public Throwable(global::System.Exception cause) : base(cause == null ? null : JavaText.ToJavaString(cause), cause)
        {
            detailMessage = cause == null ? null : JavaText.ToJavaString(cause);
            this.cause = cause;
        }

        protected Throwable(SerializationInfo info, StreamingContext context) : base(info, context) { detailMessage = Message; }

        public virtual string getMessage() => detailMessage;

        public virtual string getLocalizedMessage() => getMessage();

        public virtual global::System.Exception getCause() => cause;

        /// <summary>
        /// Replaces the cause without checks. Java's initCause throws IllegalStateException when a
        /// cause was already set, including by a constructor, and IllegalArgumentException when the
        /// cause is the throwable itself.
        /// </summary>
        public virtual Throwable initCause(global::System.Exception cause) { this.cause = cause; return this; }

        public virtual string toString()
        {
            string message = getLocalizedMessage();
            string name = Class.forObject(this).getName();
            return message != null ? name + ": " + message : name;
        }

        public Class getClass() => Class.forObject(this);

        public virtual void printStackTrace() => instancehelper_printStackTrace(this);

        public virtual StackTraceElement[] getStackTrace() => stackTrace ?? StackTraceElement.From(this);

        /// <summary>
        /// Copies the array without checking its elements, and a null array fails with a .NET
        /// exception from Clone. Java's setStackTrace throws NullPointerException for a null array
        /// or for any null element.
        /// </summary>
        public virtual void setStackTrace(StackTraceElement[] stackTrace) { this.stackTrace = (StackTraceElement[])stackTrace.Clone(); }

        /// <summary>
        /// Discards the exception, so nothing is recorded. Java's addSuppressed keeps it for
        /// getSuppressed and rejects null or the throwable itself.
        /// </summary>
        public virtual void addSuppressed(global::System.Exception exception) { }

        public static string instancehelper_getMessage(global::System.Exception e) => e is Throwable t ? t.getMessage() : e.Message;

        public static string instancehelper_getLocalizedMessage(global::System.Exception e) => e is Throwable t ? t.getLocalizedMessage() : e.Message;

        public static global::System.Exception instancehelper_getCause(global::System.Exception e) => e is Throwable t ? t.getCause() : e.InnerException;

        public static string instancehelper_toString(global::System.Exception e) => JavaText.ToJavaString(e);

        /// <summary>
        /// Writes toString followed by the .NET stack trace text. Java prints each frame on an "at"
        /// line and then the "Caused by" chain, which this stub does not print.
        /// </summary>
        public static void instancehelper_printStackTrace(global::System.Exception e) => Console.Error.WriteLine(e is Throwable t ? t.toString() + Environment.NewLine + e.StackTrace : e.ToString());

        public static StackTraceElement[] instancehelper_getStackTrace(global::System.Exception e) => e is Throwable t ? t.getStackTrace() : StackTraceElement.From(e);
    }

    [Serializable]
    public sealed class StackTraceElement : Object
    {
        private readonly string declaringClass, methodName, fileName;
        private readonly int lineNumber;

        /// <summary>
        /// Stores all four values as given. Java's constructor throws NullPointerException when the
        /// declaring class or the method name is null.
        /// </summary>
        public StackTraceElement(string declaringClass, string methodName, string fileName, int lineNumber)
        {
            this.declaringClass = declaringClass; this.methodName = methodName; this.fileName = fileName; this.lineNumber = lineNumber;
        }

        internal static StackTraceElement[] From(global::System.Exception e)
        {
            var frames = new global::System.Diagnostics.StackTrace(e, true).GetFrames() ?? new global::System.Diagnostics.StackFrame[0];
            var result = new StackTraceElement[frames.Length];
            for (int i = 0; i < frames.Length; i++)
            {
                var m = frames[i].GetMethod();
                result[i] = new StackTraceElement(m?.DeclaringType?.FullName, m?.Name, frames[i].GetFileName(), frames[i].GetFileLineNumber());
            }
            return result;
        }

        public string getClassName() => declaringClass;

        public string getMethodName() => methodName;

        public string getFileName() => fileName;

        public int getLineNumber() => lineNumber;

        /// <summary>
        /// A negative line number is still printed after the file name, as in Foo.java:-1, where
        /// Java shows the file name alone.
        /// </summary>
        public override string toString() => declaringClass + "." + methodName + "(" + (fileName != null ? fileName + ":" + lineNumber : "Unknown Source") + ")";
    }

    [Serializable] public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, global::System.Exception cause) : base(message, cause) { }
        public Exception(global::System.Exception cause) : base(cause) { }
        protected Exception(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable] public class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
        public Error(string message, global::System.Exception cause) : base(message, cause) { }
        public Error(global::System.Exception cause) : base(cause) { }
    }

    [Serializable] public class AssertionError : Error
    {
        public AssertionError() { }
        /// <summary>
        /// The detail becomes only the message. Java's AssertionError(Object) also makes a
        /// Throwable detail the cause, which getCause here does not return.
        /// </summary>
        public AssertionError(object detail) : base(JavaText.ToJavaString(detail)) { }
    }

    [Serializable] public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(string message, global::System.Exception cause) : base(message, cause) { }
        public RuntimeException(global::System.Exception cause) : base(cause) { }
        protected RuntimeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable] public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
        public IllegalArgumentException(string message, global::System.Exception cause) : base(message, cause) { }
        public IllegalArgumentException(global::System.Exception cause) : base(cause) { }
    }

    [Serializable] public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
        public IllegalStateException(string message, global::System.Exception cause) : base(message, cause) { }
        public IllegalStateException(global::System.Exception cause) : base(cause) { }
    }

    [Serializable] public class NumberFormatException : IllegalArgumentException
    {
        public NumberFormatException() { }
        public NumberFormatException(string message) : base(message) { }
        internal NumberFormatException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
        public NullPointerException(string message) : base(message) { }
        internal NullPointerException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class ClassCastException : RuntimeException
    {
        public ClassCastException() { }
        public ClassCastException(string message) : base(message) { }
        internal ClassCastException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class ArithmeticException : RuntimeException
    {
        public ArithmeticException() { }
        public ArithmeticException(string message) : base(message) { }
        internal ArithmeticException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException() { }
        public UnsupportedOperationException(string message) : base(message) { }
        public UnsupportedOperationException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException() { }
        public IndexOutOfBoundsException(string message) : base(message) { }
        internal IndexOutOfBoundsException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
    {
        public ArrayIndexOutOfBoundsException() { }
        public ArrayIndexOutOfBoundsException(string message) : base(message) { }
        internal ArrayIndexOutOfBoundsException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class InterruptedException : Exception
    {
        public InterruptedException() { }
        public InterruptedException(string message) : base(message) { }
        internal InterruptedException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class CloneNotSupportedException : Exception
    {
        public CloneNotSupportedException() { }
        public CloneNotSupportedException(string message) : base(message) { }
    }

    [Serializable] public class ReflectiveOperationException : Exception
    {
        public ReflectiveOperationException() { }
        public ReflectiveOperationException(string message) : base(message) { }
        public ReflectiveOperationException(string message, global::System.Exception cause) : base(message, cause) { }
        public ReflectiveOperationException(global::System.Exception cause) : base(cause) { }
    }

    [Serializable] public class ClassNotFoundException : ReflectiveOperationException
    {
        public ClassNotFoundException() { }
        public ClassNotFoundException(string message) : base(message) { }
        public ClassNotFoundException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class IllegalAccessException : ReflectiveOperationException
    {
        public IllegalAccessException() { }
        public IllegalAccessException(string message) : base(message) { }
    }

    [Serializable] public class InstantiationException : ReflectiveOperationException
    {
        public InstantiationException() { }
        public InstantiationException(string message) : base(message) { }
    }

    [Serializable] public class NoSuchMethodException : ReflectiveOperationException
    {
        public NoSuchMethodException() { }
        public NoSuchMethodException(string message) : base(message) { }
    }

    [Serializable] public class NoSuchFieldException : ReflectiveOperationException
    {
        public NoSuchFieldException() { }
        public NoSuchFieldException(string message) : base(message) { }
    }

    [Serializable] public class SecurityException : RuntimeException
    {
        public SecurityException() { }
        public SecurityException(string message) : base(message) { }
    }
}
