/*
 * Base checked exception of the UCI Java layer: it extends java.lang.Exception, so Java callers
 * must declare or catch it. The subclasses in this package add no members and only forward to
 * these constructors.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using java.lang;
using ikvm.runtime;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v30.exceptions{
[Serializable]
public class UciException : global::java.lang.Exception
{
    [LineNumberTable(new byte[] { 159, 165, 104 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public UciException()
    {
    }

    [LineNumberTable(new byte[] { 159, 175, 105 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public UciException(string message) : base(message)
    {
    }

    [LineNumberTable(new byte[] { 159, 187, 106 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public UciException(string message, global::System.Exception cause) : base(message, cause)
    {
    }

    /// <summary>
    /// Used only by .NET serialization, which the Serializable attribute enables; HideFromJava
    /// keeps it out of the Java-visible constructors.
    /// </summary>
    [HideFromJava]
    protected UciException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    private const long serialVersionUID = 1L;
}
}
