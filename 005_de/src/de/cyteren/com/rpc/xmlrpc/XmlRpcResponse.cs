namespace de.cyteren.com.rpc.xmlrpc {
    /// <summary>
    /// The answer to an XML-RPC call: the returned value or a fault code and message.
    /// </summary>
    public interface XmlRpcResponse {
        bool isFault();
        int getFaultCode();
        string getFaultMessage();
        object getResult();
    }
}
