namespace de.cyteren.integration.uci.v22.client.impl {
    /// <summary>
    /// What a client of the UCI uses: the connection and the services of one UCP login.
    /// </summary>
    public interface UciProxy : UciServiceRequests, UciConnectionRequests {
    }
}
