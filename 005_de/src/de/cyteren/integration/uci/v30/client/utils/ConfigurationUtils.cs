/*
 * Creates an instance of a class given by name and checks that it is assignable to a required
 * interface, turning loading and construction failures into UciProxyConfigurationFailedException.
 * Both the class lookup and the instantiation pass a CallerID from getCallerId(), which lazily
 * creates one CallerIdImpl and caches it in a static field, so the reflective calls are made on
 * behalf of this class. The class has no instances, and its single public method is the entry
 * point.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using java.lang;
using ikvm.runtime;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using org.apache.commons.lang3;
using global::de.cyteren.integration.uci.v30.client;

namespace de.cyteren.integration.uci.v30.client.utils{
public sealed class ConfigurationUtils : global::java.lang.Object
{
    /*
     * Instantiates a class that implements a given interface.
     *
     * @param className      The name of the class (must have a default constructor).
     * @param interfaceClass The interface the class must implement.
     *
     * @param  <I> Type of the interface to obtain
     *
     * @return The implementation
     * @throws UciProxyConfigurationFailedException If the class could not be found, does not have a default constructor, or does not
     *                     implement the given interface.
     */
    [Throws(new string[] { "de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException" })]
    [Signature("<I:Ljava/lang/Object;>(Ljava/lang/String;Ljava/lang/Class<TI;>;)TI;")]
    [LineNumberTable(new byte[] { 159, 187, 114, 223, 16, 109, 106, 127, 1, 159, 5, 248, 69, 226, 61, 98,
        255, 18, 69, 127, 10, 98 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static object getInterfaceImplementationForClassName(string className, global::java.lang.Class interfaceClass)
    {
        // Validate is from Apache Commons Lang: a null interfaceClass or className throws
        // NullPointerException, and an empty className throws IllegalArgumentException, so these
        // cases are never wrapped below.
        Validate.notNull(interfaceClass, "interfaceClass=null", new object[0]);
        Validate.notEmpty(CharSequence.Cast(className), "className=empty", new object[0]);

        global::java.lang.Class class2;
        try
        {
            class2 = global::java.lang.Class.forName(className, ConfigurationUtils.getCallerId());
            // isAssignableFrom also accepts interfaceClass itself and any of its subtypes.
            if (!interfaceClass.isAssignableFrom(class2))
            {
                string message2 = new global::java.lang.StringBuilder().append("The class ").append(className)
                    .append(" does not an assignable form of ")
                    .append(interfaceClass.getCanonicalName())
                    .append(".")
                    .toString();
                // This exception is not a ClassNotFoundException, so the catch below lets it pass
                // unchanged.
                throw new UciProxyConfigurationFailedException(message2);
            }
        }
        catch (global::java.lang.ClassNotFoundException ex)
        {
            // Only a failed lookup is wrapped here, with the ClassNotFoundException kept as the
            // cause.
            string message3 = new global::java.lang.StringBuilder().append("The configured class ").append(className).append(" could not be loaded.").toString();
            throw new UciProxyConfigurationFailedException(message3, ex);
        }

        try
        {
            // newInstance calls the no-argument constructor; a missing or inaccessible
            // constructor, or an exception thrown by the constructor, ends up in the catch.
            return class2.newInstance(ConfigurationUtils.getCallerId());
        }
        catch (global::System.Exception ex4)
        {
            // MapException converts the .NET exception to its Java form and returns null when it
            // is not a java.lang.Exception, such as an Error; that case is rethrown as is, so only
            // Exception subclasses are wrapped.
            global::java.lang.Exception cause2 = ByteCodeHelper.MapException<global::java.lang.Exception>(ex4, ByteCodeHelper.MapFlags.None);
            if (cause2 == null)
            {
                throw;
            }
            // append(class2) uses the Class toString, so the message shows "class " or "interface
            // " before the name.
            string message4 = new global::java.lang.StringBuilder().append("Could not instantiate the class ").append(class2).append(".").toString();
            throw new UciProxyConfigurationFailedException(message4, cause2);
        }
    }

    [LineNumberTable(new byte[] { 159, 162, 136 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private ConfigurationUtils()
    {
    }

    /// <summary>
    /// Created on the first call and reused afterwards, so every later call returns the same
    /// object.
    /// </summary>
    internal static CallerID getCallerId()
    {
        if (ConfigurationUtils.callerId == null)
        {
            ConfigurationUtils.callerId = new ConfigurationUtils.CallerIdImpl();
        }
        return ConfigurationUtils.callerId;
    }

    [SpecialName]
    private static CallerID callerId;

    /// <summary>
    /// Empty subclass whose only role is to identify this class as the caller.
    /// </summary>
    private sealed class CallerIdImpl : CallerID
    {
        internal CallerIdImpl()
        {
        }
    }
}
}
