namespace de.cyteren.integration.uci.v30.client.utils {
    /// <summary>
    /// The UCI client's name for an events provider: listeners subscribe to and unsubscribe from it.
    /// </summary>
    public interface EventsProvider : de.cyteren.com.rpc.common.events.EventsProvider {
    }
}
