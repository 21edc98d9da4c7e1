/*
 * Declares a server method descriptor that exposes a name, a reflected Method, an RPC interface
 * class, a required RpcAuthToken subtype and a FileTranslator. invoke takes an argument array,
 * returns an Object and may throw IllegalArgumentException, IllegalAccessException or
 * InvocationTargetException.
 */
using System;

namespace de.cyteren.com.rpc.server {
    public interface RpcMethod {
        de.cyteren.com.rpc.common.valuetranslation.FileTranslator getFileTranslator();
        String getName();
        java.lang.reflect.Method getMethod();
        [IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;")]
        java.lang.Class getRequiredAuthType();
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.lang.IllegalArgumentException", "java.lang.IllegalAccessException", "java.lang.reflect.InvocationTargetException" })]
        Object invoke(Object[] objarr);
        [IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
        java.lang.Class getRpcInterface();
    }
}
