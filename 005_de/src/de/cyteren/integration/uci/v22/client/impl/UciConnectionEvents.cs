namespace de.cyteren.integration.uci.v22.client.impl {
    /// <summary>
    /// Told when the connection to the UCP server comes up or goes down, or fails to come up.
    /// </summary>
    public interface UciConnectionEvents {
        void receiveConnectionState(bool connected);
        void receiveConnectionError(UcpConnectionFailedException exception);
    }
}
