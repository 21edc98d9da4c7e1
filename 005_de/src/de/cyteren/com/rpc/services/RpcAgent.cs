/*
 * Declares an agent bound to one RpcInterface type: getProxyType reports that interface's Class,
 * and setProxy accepts a proxy object of it.
 */
namespace de.cyteren.com.rpc.services {
    [IKVM.Attributes.SignatureAttribute("<RpcInterface:Ljava/lang/Object;>Ljava/lang/Object;")]
    public interface RpcAgent {
        [IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<TRpcInterface;>;")]
        java.lang.Class getProxyType();
        [IKVM.Attributes.SignatureAttribute("(TRpcInterface;)V")]
        void setProxy(object obj);
    }
}
