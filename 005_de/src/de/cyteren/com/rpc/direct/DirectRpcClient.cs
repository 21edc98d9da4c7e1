/*
 * Builds RPC clients that send requests to servers looked up by name, with an optional callback
 * server whose token goes to every request processor the client creates. Each static factory
 * creates an instance with the public constructor, then sets the default server token (held by the
 * base class), the callback token (held here), or both. The string overloads first wrap each name
 * in a DirectTransportToken, which rejects a null or empty name. The token overloads store what
 * they are given without checks. When the base class asks for an outgoing request processor,
 * createOutgoingRequestProcessor passes along the callback token held at that moment.
 */
namespace de.cyteren.com.rpc.direct
{
	[global::IKVM.Attributes.Signature("Lde/cyteren/com/rpc/client/RpcClientBase<Lde/cyteren/com/rpc/direct/DirectTransportTo" +
	                                   "ken;>;")]
	public class DirectRpcClient : global::de.cyteren.com.rpc.client.RpcClientBase
	{
		
		/// <summary>
		/// Callback token handed to each outgoing request processor. It stays null when no factory
		/// sets it, and the processor then substitutes an empty token.
		/// </summary>
		private global::de.cyteren.com.rpc.direct.DirectTransportToken callbackServerToken;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lde/cyteren/com/rpc/direct/DirectTransportToken;Lde/cyteren/com/rpc/direct/DirectTran" +
		                                   "sportToken;)Lde/cyteren/com/rpc/client/RpcClient<Lde/cyteren/com/rpc/direct/Direc" +
		                                   "tTransportToken;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 8, 102, 103, 103 })]
		public static global::de.cyteren.com.rpc.client.RpcClient createWithDefaultAndCallbackServer(global::de.cyteren.com.rpc.direct.DirectTransportToken defaultServerToken, global::de.cyteren.com.rpc.direct.DirectTransportToken callbackServerToken)
		{
			// Both tokens are stored as given; neither is checked for null here.
			global::de.cyteren.com.rpc.direct.DirectRpcClient client = new global::de.cyteren.com.rpc.direct.DirectRpcClient();
			client.setDefaultServerTransportToken(defaultServerToken);
			client.setCallbackServerToken(callbackServerToken);
			return client;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(21)]
		public DirectRpcClient()
		{
		}
		
		/// <summary>
		/// Wrapping the name in a token validates it before anything is stored: a null name throws
		/// NullPointerException and an empty one throws IllegalArgumentException.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 32, 103, 105 })]
		private void setDefaultServerName(string serverName)
		{
			global::de.cyteren.com.rpc.direct.DirectTransportToken token = new global::de.cyteren.com.rpc.direct.DirectTransportToken(serverName);
			this.setDefaultServerTransportToken(token);
		}
		
		/// <summary>
		/// Same validation as setDefaultServerName; on failure the field keeps its previous value.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 15, 108 })]
		private void setCallbackServerName(string serverName)
		{
			this.callbackServerToken = new global::de.cyteren.com.rpc.direct.DirectTransportToken(serverName);
		}
		
		/// <summary>
		/// Stores the token unchecked, so null is accepted here and later becomes the empty
		/// fallback token inside the processor.
		/// </summary>
		private void setCallbackServerToken(global::de.cyteren.com.rpc.direct.DirectTransportToken token)
		{
			this.callbackServerToken = token;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;)Lde/cyteren/com/rpc/client/RpcClient<Lde/cyteren/com/rpc/direct/" +
		                                   "DirectTransportToken;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 167, 102, 103 })]
		public static global::de.cyteren.com.rpc.client.RpcClient createWithDefaultServer(string defaultServerName)
		{
			// Only the default server is set; the callback token stays null.
			global::de.cyteren.com.rpc.direct.DirectRpcClient client = new global::de.cyteren.com.rpc.direct.DirectRpcClient();
			client.setDefaultServerName(defaultServerName);
			return client;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lde/cyteren/com/rpc/direct/DirectTransportToken;)Lde/cyteren/com/rpc/client/RpcClien" +
		                                   "t<Lde/cyteren/com/rpc/direct/DirectTransportToken;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 173, 102, 103 })]
		public static global::de.cyteren.com.rpc.client.RpcClient createWithDefaultServer(global::de.cyteren.com.rpc.direct.DirectTransportToken defaultServerToken)
		{
			global::de.cyteren.com.rpc.direct.DirectRpcClient client = new global::de.cyteren.com.rpc.direct.DirectRpcClient();
			client.setDefaultServerTransportToken(defaultServerToken);
			return client;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;)Lde/cyteren/com/rpc/client/RpcClient<Lde/cyteren/com/rpc/direct/" +
		                                   "DirectTransportToken;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 179, 102, 103 })]
		public static global::de.cyteren.com.rpc.client.RpcClient createWithCallbackServer(string callbackServerName)
		{
			// Only the callback token is set; no default server token is assigned by this factory.
			global::de.cyteren.com.rpc.direct.DirectRpcClient client = new global::de.cyteren.com.rpc.direct.DirectRpcClient();
			client.setCallbackServerName(callbackServerName);
			return client;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lde/cyteren/com/rpc/direct/DirectTransportToken;)Lde/cyteren/com/rpc/client/RpcClien" +
		                                   "t<Lde/cyteren/com/rpc/direct/DirectTransportToken;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 185, 102, 103 })]
		public static global::de.cyteren.com.rpc.client.RpcClient createWithCallbackServer(global::de.cyteren.com.rpc.direct.DirectTransportToken callbackServerToken)
		{
			global::de.cyteren.com.rpc.direct.DirectRpcClient client = new global::de.cyteren.com.rpc.direct.DirectRpcClient();
			client.setCallbackServerToken(callbackServerToken);
			return client;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;Ljava/lang/String;)Lde/cyteren/com/rpc/client/RpcClient<Lde/starfac" +
		                                   "e/com/rpc/direct/DirectTransportToken;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 0, 102, 103, 103 })]
		public static global::de.cyteren.com.rpc.client.RpcClient createWithDefaultAndCallbackServer(string defaultServerName, string callbackServerName)
		{
			// The default name is validated and stored before the callback name, so an invalid
			// callback name throws only after the default token has already been set on the new
			// instance.
			global::de.cyteren.com.rpc.direct.DirectRpcClient client = new global::de.cyteren.com.rpc.direct.DirectRpcClient();
			client.setDefaultServerName(defaultServerName);
			client.setCallbackServerName(callbackServerName);
			return client;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("()Lde/cyteren/com/rpc/client/OutgoingRequestProcessor<Lde/cyteren/com/rpc/direct/Dire" +
		                                   "ctTransportToken;>;")]
		[global::IKVM.Attributes.LineNumberTable(91)]
		protected internal override global::de.cyteren.com.rpc.client.OutgoingRequestProcessor createOutgoingRequestProcessor()
		{
			// The processor keeps the token reference it receives at construction, so changing the
			// callback token afterwards does not affect processors already created. A null token
			// is replaced there by an empty DirectTransportToken.
			return new global::de.cyteren.com.rpc.direct.DirectRpcOutgoingRequestProcessor(this.callbackServerToken);
		}
	}
}
