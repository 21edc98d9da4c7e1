/*
 * Shared interceptor that leaves an incoming request unchanged and simply passes control to the
 * next link of the chain. One instance is built in the static constructor and exposed both through
 * the internal field and the INSTANCE property. The private constructor keeps other code from
 * making more instances.
 */
namespace de.cyteren.com.rpc.server.interceptor
{
	[global::IKVM.Attributes.Signature("Ljava/lang/Object;Lde/cyteren/com/rpc/server/interceptor/IncomingRequestInterceptor" +
	                                   "<Lde/cyteren/com/rpc/common/RpcTransportToken;>;")]
	[global::IKVM.Attributes.Implements(new string[] {
    "de.cyteren.com.rpc.server.interceptor.IncomingRequestInterceptor"})]
	public class NoOperationRequestInterceptor : global::java.lang.Object, global::de.cyteren.com.rpc.server.interceptor.IncomingRequestInterceptor, global::de.cyteren.com.rpc.common.interceptor.RpcRequestInterceptor
	{
		
		// Assigned once in the static constructor; ValueTranslationRequestInterceptor returns this
		// field directly when no translation is needed.
		internal static global::de.cyteren.com.rpc.server.interceptor.NoOperationRequestInterceptor instance;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.Signature("(Lde/cyteren/com/rpc/server/IncomingRequest<Lde/cyteren/com/rpc/common/RpcTransportTo" +
		                                   "ken;>;Lde/cyteren/com/rpc/common/interceptor/RequestInterceptorChainLink;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 175, 104 })]
		public virtual void interceptRequest(global::de.cyteren.com.rpc.server.IncomingRequest request, global::de.cyteren.com.rpc.common.interceptor.RequestInterceptorChainLink interceptorChain)
		{
			// The forwarding call is required: without it, the request would never reach later
			// interceptors or execution.
			interceptorChain.processRequest();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 164, 136 })]
		private NoOperationRequestInterceptor()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(19)]
		public virtual void interceptRequest(global::de.cyteren.com.rpc.common.RpcRequest rr, global::de.cyteren.com.rpc.common.interceptor.RequestInterceptorChainLink ricl)
		{
			// Overload for the general RpcRequest type. It casts to IncomingRequest, so a request
			// of any other type fails the cast, and then it runs the typed version.
			interceptRequest((global::de.cyteren.com.rpc.server.IncomingRequest) rr, ricl);
		}
		
		[global::IKVM.Attributes.LineNumberTable(20)]
		static NoOperationRequestInterceptor()
		{
			instance = new global::de.cyteren.com.rpc.server.interceptor.NoOperationRequestInterceptor();
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		public static global::de.cyteren.com.rpc.server.interceptor.NoOperationRequestInterceptor INSTANCE
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// Returns the same object as the internal field, so both access paths yield one
				// identical instance.
				return global::de.cyteren.com.rpc.server.interceptor.NoOperationRequestInterceptor.instance;
			}
		}
	}
}
