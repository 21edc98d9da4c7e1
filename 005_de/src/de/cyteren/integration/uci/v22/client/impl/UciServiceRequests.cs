namespace de.cyteren.integration.uci.v22.client.impl {
    /// <summary>
    /// The UCI services of the server: proxies for request services and subscriptions to events
    /// services, by service interface.
    /// </summary>
    public interface UciServiceRequests {
        global::java.util.List getProvidedEvents();
        bool providesEvents(string serviceName);
        bool providesEvents(global::java.lang.Class serviceInterface);
        bool subscribeEvents(object listener, global::java.lang.Class serviceInterface);
        void subscribeEventsAsync(object listener, global::java.lang.Class serviceInterface);
        void unsubscibeEvents(object listener, global::java.lang.Class serviceInterface);
        global::java.util.List getProvidedRequests();
        bool providesRequests(string serviceName);
        bool providesRequests(global::java.lang.Class serviceInterface);
        object getRequests(global::java.lang.Class serviceInterface);
    }
}
