/*
 * Declares a callback that receives a listener, a reflected Method, an argument array and the
 * Exception tied to that call.
 */
namespace de.cyteren.com.rpc.common.events {
    [IKVM.Attributes.SignatureAttribute("<EventsInterface:Ljava/lang/Object;>Ljava/lang/Object;")]
    public interface EventsProviderExceptionHandler {
        [IKVM.Attributes.SignatureAttribute("(TEventsInterface;Ljava/lang/reflect/Method;[Ljava/lang/Object;Ljava/lang/Exception;)V")]
        void handleException(object obj, java.lang.reflect.Method m, object[] objarr, java.lang.Exception e);
    }
}
