/*
 * Declares a single processRequest method whose argument type is bounded to some RpcRequest
 * subtype and which may throw RpcException.
 */
namespace de.cyteren.com.rpc.common {
    [IKVM.Attributes.SignatureAttribute("<Request:Lde/cyteren/com/rpc/common/RpcRequest<*>;>Ljava/lang/Object;")]
    public interface RequestProcessor {
        [IKVM.Attributes.ThrowsAttribute(new string[] { "de.cyteren.com.rpc.RpcException" })]
        [IKVM.Attributes.SignatureAttribute("(TRequest;)V")]
        void processRequest(RpcRequest rr);
    }
}
