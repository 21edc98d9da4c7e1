namespace de.cyteren.com.rpc.xmlrpc.types {
    /// <summary>
    /// An XML-RPC value; gives the Java type it stands for.
    /// </summary>
    public interface XmlRpcType {
        java.lang.Class getJavaType();
    }
}
