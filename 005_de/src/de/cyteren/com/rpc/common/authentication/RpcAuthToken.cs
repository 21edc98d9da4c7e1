namespace de.cyteren.com.rpc.common.authentication {
    /// <summary>
    /// Marks the credentials a caller presents to a server; a registered RpcAuthTokenConverter
    /// turns it into the transport token a request is sent to.
    /// </summary>
    public interface RpcAuthToken {
    }
}
