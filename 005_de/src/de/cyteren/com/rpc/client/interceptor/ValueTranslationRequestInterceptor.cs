/*
 * Wraps the sending of an outgoing request with value translation. createInterceptorForRequest
 * builds the file translator and the value translator for the request. Parameters are converted
 * before the chain continues, and the return value stored further down the chain is converted
 * afterwards. When no value translator is produced, a shared instance without a translator only
 * passes the request on.
 */
using de.cyteren.com.rpc.client;
using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.common.interceptor;
using de.cyteren.com.rpc.common.valuetranslation;
using de.cyteren.com.rpc.services.filetransfer;

namespace de.cyteren.com.rpc.client.interceptor
{
	/// <summary>
	/// Translates the parameters of an outgoing request from Java objects into RPC values before
	/// it is sent, and the returned RPC value back into the method's Java return type.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "de.cyteren.com.rpc.client.interceptor.OutgoingRequestInterceptor" })]
	public class ValueTranslationRequestInterceptor : global::java.lang.Object, OutgoingRequestInterceptor, RpcRequestInterceptor
	{
		// Shared pass-through instance: with a null translator it holds no per-request state, so
		// one object serves every request that needs no translation.
		private static ValueTranslationRequestInterceptor noTranslation = new ValueTranslationRequestInterceptor(null);

		private ValueTranslator valueTranslator;

		private ValueTranslationRequestInterceptor(ValueTranslator valueTranslator)
		{
			this.valueTranslator = valueTranslator;
		}

		/// <summary>
		/// The listeners receive the events of files transferred automatically for the request.
		/// </summary>
		public static OutgoingRequestInterceptor createInterceptorForRequest(OutgoingRequest request, FileTransferEventListener downloadListener, FileTransferEventListener uploadListener)
		{
			FileTranslator fileTranslator = de.cyteren.com.rpc.client.AutomaticFileTransfer.createAutomaticFileTransferForRequest(request, downloadListener, uploadListener);
			ValueTranslator valueTranslator = ValueTranslator.createValueTranslatorForRequest(request, fileTranslator);
			// A null translator selects the shared pass-through instance instead of allocating a
			// new interceptor.
			return valueTranslator == null ? noTranslation : new ValueTranslationRequestInterceptor(valueTranslator);
		}

		public virtual void interceptRequest(OutgoingRequest request, RequestInterceptorChainLink chain)
		{
			if (this.valueTranslator == null)
			{
				chain.processRequest();
				return;
			}
			try
			{
				// Entries of the array returned by getParameters are replaced in place; a null
				// array skips parameter translation.
				object[] parameters = request.getParameters();
				global::java.lang.reflect.Type[] parameterTypes = request.getRpcMethod().getGenericParameterTypes();
				if (parameters != null)
				{
					// Each parameter is paired with the method's generic parameter type at the
					// same index.
					for (int i = 0; i < parameters.Length; i++)
					{
						parameters[i] = this.valueTranslator.javaValueToRpcValue(parameters[i], parameterTypes[i]);
					}
				}
			}
			catch (global::java.lang.Exception e)
			{
				throw new RpcException(RpcException.Codes.Client.VALUE_TRANSLATION_FAILED, "Could not translate given parameter values from Java objects to XML-RPC format.", e);
			}
			// Called outside both try blocks, so failures while sending propagate unchanged rather
			// than as VALUE_TRANSLATION_FAILED.
			chain.processRequest();
			try
			{
				// The generic return type keeps type arguments, such as the element type of a
				// List, available to the translator.
				request.setReturnValue(this.valueTranslator.rpcValueToJavaValue(request.getReturnValue(), request.getRpcMethod().getGenericReturnType()));
			}
			catch (global::java.lang.Exception e)
			{
				throw new RpcException(RpcException.Codes.Client.VALUE_TRANSLATION_FAILED, "Could not translate return value from XML-RPC format to Java objects.", e);
			}
		}

		public virtual void interceptRequest(RpcRequest request, RequestInterceptorChainLink chain)
		{
			this.interceptRequest((OutgoingRequest)request, chain);
		}
	}
}
