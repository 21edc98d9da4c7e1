namespace de.cyteren.com.rpc.xmlrpc {
    /// <summary>
    /// Receives what XmlRpcObjectParser read: a call, a response value or a fault.
    /// </summary>
    public interface XmlRpcObjectBuilder {
        void createIncomingRequest(string methodName, object[] parameters);
        void createIncomingResponse(object result);
        void createIncomingFaultResponse(int faultCode, string faultMessage);
    }
}
