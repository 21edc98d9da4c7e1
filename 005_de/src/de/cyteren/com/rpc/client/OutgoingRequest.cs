/*
 * Extends RpcRequest with the transport token of the call's target and the client that sends it.
 * Instances come only from createRequestWithPrefix, which asks RpcObjectRegistry to compute the
 * method name from a prefix, the interface and the method, then passes that name and the
 * parameters to the base request. AutomaticFileTransfer reads the method name, token and client
 * back from a request to set up its agents.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Runtime;
using IKVM.Attributes;


using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.server;
using org.apache.commons.lang3;
using java.lang.reflect;

#pragma warning disable 109

namespace de.cyteren.com.rpc.client
{
	[Signature("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Lde/cyteren/com/rpc/common/RpcRequest<TTransportToken;>;")]
	public class OutgoingRequest : RpcRequest
	{
		/// <summary>
		/// Guaranteed non-null by the constructor; AutomaticFileTransfer hands it to
		/// createRpcAgent.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
        [Signature("TTransportToken;")]
        private RpcTransportToken targetTransportToken;

        /// <summary>
        /// Unlike the token, the constructor does not check this for null.
        /// </summary>
        [Modifiers(Modifiers.Final | Modifiers.Private)]
        [Signature("Lde/cyteren/com/rpc/client/RpcClientBase<TTransportToken;>;")]
        private RpcClientBase rpcClient;

        [Signature("()TTransportToken;")]
        public virtual RpcTransportToken getTargetTransportToken()
        {
            return targetTransportToken;
        }

        [Signature("()Lde/cyteren/com/rpc/client/RpcClientBase<TTransportToken;>;")]
        public virtual RpcClientBase getRpcClient()
        {
            return rpcClient;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/String;Ljava/lang/Class<*>;Ljava/lang/reflect/Method;[Ljava/lang/Object;TTransportToken;Lde/cyteren/com/rpc/client/RpcClientBase<TTransportToken;>;)V")]
		[LineNumberTable(new byte[] {
			16, 109, 115, 104, 104
		})]
		private OutgoingRequest(string name, java.lang.Class rpcInterface, java.lang.reflect.Method rpcMethod, object[] @params, RpcTransportToken targetTransportToken, RpcClientBase rpcClient)
		: base(name, rpcInterface, rpcMethod, @params)
		{
			// Checked before any field is set; a null token throws NullPointerException with this
			// message.
			Validate.notNull((object)targetTransportToken, "targetTransportToken=null", new object[0]);
			this.targetTransportToken = targetTransportToken;
			this.rpcClient = rpcClient;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			8, 105, 142
		})]
		[Throws(new string[] {
			"java.lang.IllegalArgumentException"
		})]
        [Signature("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>(Ljava/lang/String;Ljava/lang/Class<*>;Ljava/lang/reflect/Method;[Ljava/lang/Object;TTransportToken;Lde/cyteren/com/rpc/client/RpcClientBase<TTransportToken;>;)Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;")]
        public static OutgoingRequest createRequestWithPrefix(string prefix, java.lang.Class rpcInterface, java.lang.reflect.Method rpcMethod, object[] @params, RpcTransportToken targetTransportToken, RpcClientBase rpcClient)
		{
            // The name depends on the prefix as well as the interface and method, and
            // AutomaticFileTransfer later derives its transfer namespaces from that name.
            var name = RpcObjectRegistry.computeRpcMethodName(prefix, rpcInterface, rpcMethod);
            return new OutgoingRequest(name, rpcInterface, rpcMethod, @params, targetTransportToken, rpcClient);
        }
	}
}
