/*
 * Converts values around the execution of an incoming request. Parameters are turned from their
 * wire form into Java values before the rest of the chain runs, and the result is turned back
 * afterwards. The static factory asks ValueTranslator for a translator suited to the request and
 * returns the shared no-op interceptor when there is none, so a translating instance always holds
 * a translator. Both conversion steps use the method's generic parameter and return types as
 * targets, and they wrap Java exceptions in RpcException with code 15.
 */
namespace de.cyteren.com.rpc.server.interceptor
{
	[global::IKVM.Attributes.Signature("Ljava/lang/Object;Lde/cyteren/com/rpc/server/interceptor/IncomingRequestInterceptor" +
	                                   "<Lde/cyteren/com/rpc/common/RpcTransportToken;>;")]
	[global::IKVM.Attributes.Implements(new string[] {
    "de.cyteren.com.rpc.server.interceptor.IncomingRequestInterceptor"})]
	public class ValueTranslationRequestInterceptor : global::java.lang.Object, global::de.cyteren.com.rpc.server.interceptor.IncomingRequestInterceptor, global::de.cyteren.com.rpc.common.interceptor.RpcRequestInterceptor
	{
		
		// Set once by the private constructor, which only the factory calls, and only with a
		// non-null translator.
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
		private global::de.cyteren.com.rpc.common.valuetranslation.ValueTranslator valueTranslator;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.Signature("(Lde/cyteren/com/rpc/server/IncomingRequest<+Lde/cyteren/com/rpc/common/RpcTransportT" +
		                                   "oken;>;Lde/cyteren/com/rpc/common/valuetranslation/FileTranslator;)Lde/cyteren/co" +
		                                   "m/rpc/server/interceptor/IncomingRequestInterceptor<Lde/cyteren/com/rpc/common/Rp" +
		                                   "cTransportToken;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 174, 136, 99, 166 })]
		public static global::de.cyteren.com.rpc.server.interceptor.IncomingRequestInterceptor createInterceptorForRequest(global::de.cyteren.com.rpc.server.IncomingRequest request, global::de.cyteren.com.rpc.common.valuetranslation.FileTranslator fileTranslator)
		{
			global::de.cyteren.com.rpc.common.valuetranslation.ValueTranslator valueTranslator = global::de.cyteren.com.rpc.common.valuetranslation.ValueTranslator.createValueTranslatorForRequest(request, fileTranslator);
			if (valueTranslator == null)
			{
				// The shared no-op instance is returned here, so callers must not assume the
				// result is a ValueTranslationRequestInterceptor.
				return global::de.cyteren.com.rpc.server.interceptor.NoOperationRequestInterceptor.instance;
			}
			return new global::de.cyteren.com.rpc.server.interceptor.ValueTranslationRequestInterceptor(valueTranslator);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 183, 104, 103 })]
		private ValueTranslationRequestInterceptor(global::de.cyteren.com.rpc.common.valuetranslation.ValueTranslator valueTranslator)
		{
			this.valueTranslator = valueTranslator;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.Signature("(Lde/cyteren/com/rpc/common/RpcRequest<*>;Lde/cyteren/com/rpc/common/valuetranslati" +
		                                   "on/ValueTranslator;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 25, 103, 140, 99, 103, 47, 251, 71, 226, 61, 98, 180 })]
		private void translateParameters(global::de.cyteren.com.rpc.common.RpcRequest req, global::de.cyteren.com.rpc.common.valuetranslation.ValueTranslator valueTranslator)
		{
			try {
				// Translated values are written back into the array obtained here, one slot per
				// parameter.
				object[] @params = req.getParameters();
				global::java.lang.reflect.Type[] paramTypes = req.getRpcMethod().getGenericParameterTypes();
				// A null parameter array skips translation entirely; an empty array loops zero
				// times.
				if (@params != null)
				{
					for (int i = 0; i < @params.Length; i++)
					{
						// Parameters and declared types are paired by position. For example, the
						// value at index 1 is converted toward the method's second generic
						// parameter type.
						@params[i] = valueTranslator.rpcValueToJavaValue(@params[i], paramTypes[i]);
					}
				}
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception _x = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				// Anything that is not a java.lang.Exception is rethrown unchanged. Java
				// exceptions, including runtime ones raised by the translator or while reading the
				// method, are wrapped below.
				if (_x == null)
				{
					throw;
				}
				global::java.lang.Exception ex_1 = _x;
				// The original exception is kept as the cause, so the translator's failure stays
				// visible to callers.
				int code = 15;
				string message = "Could not translate given parameter values from XML-RPC format to Java objects." +
				"";
				global::java.lang.Exception cause = ex_1;
				throw new global::de.cyteren.com.rpc.RpcException(code, message, (global::System.Exception) cause);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.Signature("(Lde/cyteren/com/rpc/common/RpcRequest<*>;Lde/cyteren/com/rpc/common/valuetranslati" +
		                                   "on/ValueTranslator;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 11, 103, 140, 137, 222, 226, 61, 97, 179 })]
		private void translateReturnValue(global::de.cyteren.com.rpc.common.RpcRequest req, global::de.cyteren.com.rpc.common.valuetranslation.ValueTranslator valueTranslator)
		{
			try {
				// The return value is converted even when it is null; what the translator does
				// with null decides the stored result.
				object returnValue = req.getReturnValue();
				global::java.lang.reflect.Type returnType = req.getRpcMethod().getGenericReturnType();
				returnValue = valueTranslator.javaValueToRpcValue(returnValue, returnType);
				req.setReturnValue(returnValue);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception _x = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (_x == null)
				{
					throw;
				}
				global::java.lang.Exception ex_1 = _x;
				// Uses the same code as parameter translation; only the message tells the two
				// directions apart.
				int code = 15;
				string message = "Could not translate return value from Java objects to XML-RPC format.";
				global::java.lang.Exception cause = ex_1;
				throw new global::de.cyteren.com.rpc.RpcException(code, message, (global::System.Exception) cause);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.Signature("(Lde/cyteren/com/rpc/server/IncomingRequest<Lde/cyteren/com/rpc/common/RpcTransportTo" +
		                                   "ken;>;Lde/cyteren/com/rpc/common/interceptor/RequestInterceptorChainLink;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 2, 141, 134, 111 })]
		public virtual void interceptRequest(global::de.cyteren.com.rpc.server.IncomingRequest request, global::de.cyteren.com.rpc.common.interceptor.RequestInterceptorChainLink interceptorChain)
		{
			// Parameters must be converted before the chain runs, so that execution receives Java
			// values.
			translateParameters(request, valueTranslator);
			// If this call throws, the return value step below is skipped and the exception
			// propagates as it is.
			interceptorChain.processRequest();
			// Runs only after the rest of the chain has stored a return value, replacing it with
			// its converted form.
			translateReturnValue(request, valueTranslator);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(26)]
		public virtual void interceptRequest(global::de.cyteren.com.rpc.common.RpcRequest rr, global::de.cyteren.com.rpc.common.interceptor.RequestInterceptorChainLink ricl)
		{
			// Casts the general RpcRequest to IncomingRequest and delegates; a request of another
			// type fails the cast before any translation happens.
			interceptRequest((global::de.cyteren.com.rpc.server.IncomingRequest) rr, ricl);
		}
	}
}
