namespace de.cyteren.integration.uci.v22.client.impl {
    /// <summary>
    /// Connects to and disconnects from the UCP server.
    /// </summary>
    public interface UciConnectionRequests {
        void connect();
        void connectAsync();
        void disconnect();
        bool getConnectionState();
        void addConnectionEventListener(UciConnectionEvents listener);
        void removeConnectionEventListener(UciConnectionEvents listener);
    }
}
