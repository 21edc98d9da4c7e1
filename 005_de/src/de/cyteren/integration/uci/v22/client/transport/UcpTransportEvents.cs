namespace de.cyteren.integration.uci.v22.client.transport {
    /// <summary>
    /// Told when a request to the UCP server failed.
    /// </summary>
    public interface UcpTransportEvents {
        void ucpRequestFailed(global::System.Exception exception, global::java.lang.Class requestsInterface, global::java.lang.reflect.Method method);
    }
}
