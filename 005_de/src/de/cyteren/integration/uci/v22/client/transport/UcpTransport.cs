namespace de.cyteren.integration.uci.v22.client.transport {
    /// <summary>
    /// The connection to the UCP server: proxies for its request services, and the listeners that
    /// receive its events.
    /// </summary>
    public interface UcpTransport {
        void open();
        void close();
        void subscribeUcpTransportEvents(UcpTransportEvents listener);
        void unsubscribeUcpTransportEvents(UcpTransportEvents listener);
        void registerUcpEventListener(object listener, global::java.lang.Class eventsInterface);
        void unregisterUcpEventListener(global::java.lang.Class eventsInterface);
        object getUcpRequests(global::java.lang.Class requestsInterface);
    }
}
