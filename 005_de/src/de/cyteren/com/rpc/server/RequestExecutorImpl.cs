/*
 * Executes one incoming call on the server. The method is looked up by its wire name, and the
 * caller is authenticated from the source transport token. The resulting auth token is held in
 * RpcAuth for the duration of the call. The request then runs through the interceptors from
 * prepareRequestInterceptors, followed by the value translation interceptor, and MethodInvoker
 * finally calls the method and stores its result on the request. setServerObjectRegistry must be
 * called before execute. setAuthTokenConverter is needed only for methods that have a required
 * auth type.
 */
using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.common.authentication;
using de.cyteren.com.rpc.common.interceptor;

namespace de.cyteren.com.rpc.server
{
	/// <summary>
	/// Executes one incoming call: looks the method up in the registry, checks the caller's auth
	/// token when the method requires one, and runs the call through the request interceptors.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "de.cyteren.com.rpc.server.RequestExecutor" })]
	public class RequestExecutorImpl : global::java.lang.Object, RequestExecutor
	{
		private RpcObjectRegistry registry;

		private RpcAuthTokenConverter authTokenConverter;

		public RequestExecutorImpl()
		{
		}

		public virtual void setServerObjectRegistry(RpcObjectRegistry registry)
		{
			this.registry = registry;
		}

		public virtual void setAuthTokenConverter(RpcAuthTokenConverter authTokenConverter)
		{
			this.authTokenConverter = authTokenConverter;
		}

		/// <summary>
		/// Returns the (translated) return value. Failures of the called method come as RpcException
		/// APPLICATION_EXCEPTION with the method's exception as cause.
		/// </summary>
		public virtual object execute(string rpcMethodName, object[] parameters, RpcTransportToken sourceTransportToken)
		{
			if (this.registry == null)
			{
				throw new RpcException(RpcException.Codes.Server.SERVER_ERROR, "No RPC object registry is set on the server.");
			}
			RpcMethod rpcMethod = this.registry.lookupRpcMethod(rpcMethodName);
			if (rpcMethod == null)
			{
				throw new RpcException(RpcException.Codes.Server.PROCEDURE_NOT_AVAILABLE, "The procedure " + rpcMethodName + " is not available.");
			}
			IncomingRequest request = new IncomingRequest(rpcMethodName, rpcMethod.getRpcInterface(), rpcMethod.getMethod(), parameters, sourceTransportToken);
			// Authentication happens before the try, so a rejected caller throws before any token
			// is set and the finally block is not reached. A method without a required auth type
			// stores null.
			RpcAuth.setCurrentAuthToken(this.authenticate(rpcMethod, sourceTransportToken));
			try
			{
				global::java.util.List interceptors = this.prepareRequestInterceptors();
				// Appended to the list that prepareRequestInterceptors returns, so that list must
				// accept add; the base class returns a fresh ArrayList on each call.
				interceptors.add(de.cyteren.com.rpc.server.interceptor.ValueTranslationRequestInterceptor.createInterceptorForRequest(request, rpcMethod.getFileTranslator()));
				new RequestInterceptorChain(request, new MethodInvoker(rpcMethod), interceptors).processRequest();
				return request.getReturnValue();
			}
			finally
			{
				// Runs whether the chain returns or throws, so the token of this call does not
				// stay in RpcAuth afterwards.
				RpcAuth.removeCurrentAuthToken();
			}
		}

		private RpcAuthToken authenticate(RpcMethod rpcMethod, RpcTransportToken sourceTransportToken)
		{
			global::java.lang.Class requiredAuthType = rpcMethod.getRequiredAuthType();
			if (requiredAuthType == null)
			{
				return null;
			}
			if (this.authTokenConverter == null)
			{
				throw new RpcException(RpcException.Codes.Server.AUTH_CONVERTER_MISSING, "The procedure " + rpcMethod.getName() + " requires authentication, but no auth token converter is set.");
			}
			RpcAuthToken authToken;
			try
			{
				authToken = this.authTokenConverter.convert(sourceTransportToken);
			}
			catch (global::java.lang.Exception e)
			{
				throw new RpcException(RpcException.Codes.Server.AUTH_CONVERTER_EXCEPTION, "The auth token converter threw an exception during execution.", e);
			}
			// A null token and a token of another type are both rejected with AUTH_UNKNOWN;
			// isInstance also accepts subtypes of the required type.
			if (authToken == null || !requiredAuthType.isInstance(authToken))
			{
				throw new RpcException(RpcException.Codes.Server.AUTH_UNKNOWN, "The caller " + sourceTransportToken.getIdentifierString() + " is not authenticated for " + rpcMethod.getName() + ".");
			}
			return authToken;
		}

		/// <summary>
		/// The interceptors each call runs through before the value translation; subclasses add
		/// their own.
		/// </summary>
		protected internal virtual global::java.util.List prepareRequestInterceptors()
		{
			return new global::java.util.ArrayList();
		}

		public virtual RpcException convertExceptionToRpcException(global::java.lang.Exception e)
		{
			// An RpcException keeps its own code; any other exception becomes SERVER_ERROR with
			// the original as its cause.
			if (e is RpcException)
			{
				return (RpcException)e;
			}
			return new RpcException(RpcException.Codes.Server.SERVER_ERROR, "The RPC server failed to execute the request.", e);
		}

		private sealed class MethodInvoker : global::java.lang.Object, RequestProcessor
		{
			private RpcMethod rpcMethod;

			internal MethodInvoker(RpcMethod rpcMethod)
			{
				this.rpcMethod = rpcMethod;
			}

			public void processRequest(RpcRequest request)
			{
				// Stores the method's result on the request, where execute reads it once the chain
				// has returned.
				request.setReturnValue(this.rpcMethod.invoke(request.getParameters()));
			}
		}
	}
}
