/*
 * Reads the service name that the v22 UciService annotation puts on an interface, either for one
 * type or for a set of types and the interfaces reachable from them. getServiceName throws
 * IllegalArgumentException when a type yields no name, while getServiceNames skips such types
 * instead. Neither method keeps any state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using java.lang;
using ikvm.runtime;
using IKVM.Attributes;
using global::de.cyteren.integration.uci.v22.client;
using global::de.cyteren.integration.uci.java.v22.exceptions;

namespace de.cyteren.integration.uci.java.v22{
public class UciServices : global::java.lang.Object
{
    [Signature("(Ljava/lang/Class<*>;)Ljava/lang/String;")]
    [Throws(new string[] { "java.lang.IllegalArgumentException" })]
    [LineNumberTable(new byte[] { 159, 181, 99, 144, 104, 113, 99, 169 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string getServiceName(global::java.lang.Class serviceInterface)
    {
        // Checked first, so null gets an IllegalArgumentException instead of a failure on
        // isInterface.
        if (serviceInterface == null)
        {
            string message = "serviceInterface=null";
            throw new global::java.lang.IllegalArgumentException(message);
        }
        // A class falls through to the exception without its annotations being read.
        if (serviceInterface.isInterface())
        {
            global::de.cyteren.integration.uci.java.v22.UciService uciService = (global::de.cyteren.integration.uci.java.v22.UciService)
                            serviceInterface.getAnnotation(global::ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v22.UciService>.Value);
            if (uciService != null)
            {
                // For example, UcpServiceRequests carries "ucp.v22.requests.service", so its Class
                // yields that string.
                return uciService.value();
            }
        }
        string message2 = new global::java.lang.StringBuilder().append("The given type ").append(serviceInterface.getName()).append(" is not a valid interface annotated as UciService.").toString();
        throw new global::java.lang.IllegalArgumentException(message2);
    }

    /// <summary>
    /// Works depth first: an annotated interface adds its own name, then the recursive call adds
    /// the names of the interfaces it extends. An empty array gives an empty list, and a name
    /// reached along two paths appears twice.
    /// </summary>
    [Signature("([Ljava/lang/Class<*>;)Ljava/util/List<Ljava/lang/String;>;")]
    [LineNumberTable(new byte[] { 12, 102, 115, 105, 115, 100, 174, 105, 101, 238, 55, 233, 76 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static global::java.util.List getServiceNames(params global::java.lang.Class[] serviceInterfaces)
    {
        global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
        global::java.lang.Class[] array = serviceInterfaces;
        int i = 0;
        int num = array.Length;
        while (i < num)
        {
            global::java.lang.Class class_ = array[i];
            if (class_.isInterface())
            {
                global::de.cyteren.integration.uci.java.v22.UciService uciService = (global::de.cyteren.integration.uci.java.v22.UciService)class_.getAnnotation(global::ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v22.UciService>.Value);
                if (uciService != null)
                {
                    arrayList.add(uciService.value());
                }
            }
            // For a class these are only the interfaces it declares, not those of its
            // superclasses.
            global::java.lang.Class[] interfaces = class_.getInterfaces();
            if (interfaces.Length != 0)
            {
                arrayList.addAll(UciServices.getServiceNames(interfaces));
            }
            i++;
        }
        return arrayList;
    }

    /// <summary>
    /// Private, so the static methods are the only way in.
    /// </summary>
    [LineNumberTable(new byte[] { 159, 167, 136 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private UciServices()
    {
    }

    public const int UCI_VERSION = 22;
}
}
