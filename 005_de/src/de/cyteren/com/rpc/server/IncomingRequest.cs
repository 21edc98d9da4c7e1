/*
 * Extends the common RPC request with the transport token of the connection the request came in
 * on. The constructor requires the token to be non-null, and afterwards it can only be read
 * through its getter.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace de.cyteren.com.rpc.server
{
	[Signature("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Lde/cyteren/com/rpc/common/RpcRequest<TTransportToken;>;")]
	public class IncomingRequest : global::de.cyteren.com.rpc.common.RpcRequest
	{
		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException"
		})]
		[LineNumberTable(new byte[]
		{
			159, 191, 109, 115, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<*>;Ljava/lang/reflect/Method;[Ljava/lang/Object;TTransportToken;)V")]
		public IncomingRequest(string rpcMethodName, global::java.lang.Class rpcInterface, global::java.lang.reflect.Method rpcMethod, object[] @params, global::de.cyteren.com.rpc.common.RpcTransportToken sourceTransportToken) : base(rpcMethodName, rpcInterface, rpcMethod, @params)
		{
			// The base constructor has already run with the method name, interface, method and
			// parameters. A null token throws here before the field is assigned, so a constructed
			// instance always holds a non-null token, since the field is private and set only in
			// this constructor.
			global::org.apache.commons.lang3.Validate.notNull(sourceTransportToken, "sourceTransportToken=null", new object[0]);
			this.sourceTransportToken = sourceTransportToken;
		}

		[Signature("()TTransportToken;")]
		public virtual global::de.cyteren.com.rpc.common.RpcTransportToken getSourceTransportToken()
		{
			return this.sourceTransportToken;
		}

		[Signature("TTransportToken;")]
		private global::de.cyteren.com.rpc.common.RpcTransportToken sourceTransportToken;
	}
}
