/*
 * Declares subscribing and unsubscribing of a listener object, typed by the generic
 * EventsInterface parameter, which appears here as a plain object.
 */
namespace de.cyteren.com.rpc.common.events {
    [IKVM.Attributes.SignatureAttribute("<EventsInterface:Ljava/lang/Object;>Ljava/lang/Object;")]
    public interface EventsProvider {
        [IKVM.Attributes.SignatureAttribute("(TEventsInterface;)V")]
        void subscribeEvents(object obj);
        [IKVM.Attributes.SignatureAttribute("(TEventsInterface;)V")]
        void unsubscribeEvents(object obj);
    }
}
