/*
 * Declares one method that maps a Throwable, together with an OutgoingRequest typed by the same
 * transport token, to another Throwable for the proxy.
 */
using System;

namespace de.cyteren.com.rpc.client {
    [IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;")]
    public interface RpcExceptionConverter {
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/Throwable;Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)Ljava/lang/Throwable;")]
        Exception convertExceptionToBeThrownOnProxy(Exception t, OutgoingRequest @or);
    }
}
