/*
 * Requires every transport token to supply an identifier as a string.
 */
namespace de.cyteren.com.rpc.common {
    public interface RpcTransportToken {
        string getIdentifierString();
    }
}
