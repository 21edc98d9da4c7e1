/*
 * Declares matching register and unregister calls that each receive an RpcObjectRegistry.
 */
namespace de.cyteren.com.rpc.services {
    public interface RpcService {
        void register(de.cyteren.com.rpc.server.RpcObjectRegistry ror);
        void unregister(de.cyteren.com.rpc.server.RpcObjectRegistry ror);
    }
}
