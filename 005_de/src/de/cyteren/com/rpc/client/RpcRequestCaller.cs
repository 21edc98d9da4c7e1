using System;
namespace de.cyteren.com.rpc.client
{
	/// <summary>
	/// The RPC request caller invokes a remote procedure call.
	/// The caller will be addressed by the generated RPC proxy.
	/// </summary>
	[IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Objec"
		+ "t;Ljava/lang/reflect/InvocationHandler;")]
	public class RpcRequestCaller : global::java.lang.Object, global::java.lang.reflect.InvocationHandler
	{
		/// <summary>
		/// Events
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("Lde/cyteren/com/rpc/common/events/EventsProviderSupport<Lde/cyteren/com/rpc/clie"
			+ "nt/RpcRequestCaller$OutgoingRequestEventListener<TTransportToken;>;>;")]
		private global::de.cyteren.com.rpc.common.events.EventsProviderSupport eventsSupport = new global::de.cyteren.com.rpc.common.events.EventsProviderSupport
			(ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.client.RpcRequestCaller.OutgoingRequestEventListener
		>.Value);
		/// <summary>
		/// The transport token specifying where to send our request to.
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("TTransportToken;")]
		private global::de.cyteren.com.rpc.common.RpcTransportToken targetTransportToken;
		/// <summary>
		/// The prefix for all requests originating from this request caller.
		/// May be null.
		/// </summary>
		private string rpcNamePrefix;
		/// <summary>
		/// Source of ImplementedRequestProcessors. For each RPC call exactly one
		/// ImplementedRequestProcessor will be created.
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("Lde/cyteren/com/rpc/client/OutgoingRequestProcessorFactory<TTransportToken;>;")]
		private global::de.cyteren.com.rpc.client.OutgoingRequestProcessorFactory processorFactory;
		/// <summary>
		/// RPC interface implemented by the caller and represented by the generated proxy.
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class rpcInterface;
		/// <summary>
		/// The RPC client which created this RPC caller.
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("Lde/cyteren/com/rpc/client/RpcClientBase<TTransportToken;>;")]
		private global::de.cyteren.com.rpc.client.RpcClientBase rpcClient;
		/// <summary>
		/// User defined request interceptors. All user defined interceptors are invoked
		/// before (in list order) the built in request interceptors.
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestIntercept"
			+ "or<-TTransportToken;>;>;")]
		private global::java.util.List requestInterceptors = new global::java.util.ArrayList();
		/// <summary>
		/// Built in interceptor, which fires the sending and returned events
		/// around the remaining request processing.
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("Lde/cyteren/com/rpc/client/RpcRequestCaller<TTransportToken;>.EventsRequestInte"
			+ "rceptor;")]
		private global::de.cyteren.com.rpc.client.RpcRequestCaller.EventsRequestInterceptor eventsRequestInterceptor;
		/// <summary>
		/// Logging interceptor, which is always invoked last.
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestInterceptor<Lde/cyteren/c"
			+ "om/rpc/common/RpcTransportToken;>;")]
		private static global::de.cyteren.com.rpc.client.interceptor.OutgoingRequestInterceptor loggingRequestInterceptor;
		/// <summary>
		/// Events for file transfer.
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("Lde/cyteren/com/rpc/common/events/EventsProviderSupport<Lde/cyteren/com/rpc/serv"
			+ "ices/filetransfer/FileTransferEventListener;>;")]
		private global::de.cyteren.com.rpc.common.events.EventsProviderSupport downloadEventsSupport = new global::de.cyteren.com.rpc.common.events.EventsProviderSupport
			(ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener
		>.Value);
		/// <summary>
		/// Upload listeners are kept apart from download listeners and reach the value translation
		/// interceptor as a separate distributor.
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("Lde/cyteren/com/rpc/common/events/EventsProviderSupport<Lde/cyteren/com/rpc/serv"
			+ "ices/filetransfer/FileTransferEventListener;>;")]
		private global::de.cyteren.com.rpc.common.events.EventsProviderSupport uploadEventsSupport = new global::de.cyteren.com.rpc.common.events.EventsProviderSupport
			(ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener
		>.Value);
		/// <summary>
		/// Exception converter of this caller. If null, the converter of the RPC client is used.
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("Lde/cyteren/com/rpc/client/RpcExceptionConverter<-TTransportToken;>;")]
		private global::de.cyteren.com.rpc.client.RpcExceptionConverter exceptionConverter;
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 22, 232, 43, 240, 73, 107, 141, 144, 240, 72, 114, 114, 115, 115, 103, 103, 104, 104, 103 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/RpcClientBase<TTransportToken;>;Ljava/lang/String"
			+ ";TTransportToken;Lde/cyteren/com/rpc/client/OutgoingRequestProcessorFactor"
			+ "y<TTransportToken;>;Ljava/lang/Class<*>;)V")]
		public RpcRequestCaller(global::de.cyteren.com.rpc.client.RpcClientBase rpcClient, string rpcNamePrefix, global::de.cyteren.com.rpc.common.RpcTransportToken targetTransportToken, global::de.cyteren.com.rpc.client.OutgoingRequestProcessorFactory processorFactory, global::java.lang.Class rpcInterface)
		{
			// This interceptor is per caller because it fires this caller's events. It is created
			// before validation because it only keeps the reference to this caller.
			eventsRequestInterceptor = new global::de.cyteren.com.rpc.client.RpcRequestCaller.EventsRequestInterceptor(this);
			// Every argument except rpcNamePrefix must be non-null. A null prefix is accepted.
			global::org.apache.commons.lang3.Validate.notNull((object)rpcClient, "rpcClient=null");
			global::org.apache.commons.lang3.Validate.notNull((object)targetTransportToken, "targetTransportToken=null");
			global::org.apache.commons.lang3.Validate.notNull((object)processorFactory, "processorFactory=null");
			global::org.apache.commons.lang3.Validate.notNull((object)rpcInterface, "rpcInterface=null");
			this.targetTransportToken = targetTransportToken;
			this.rpcNamePrefix = rpcNamePrefix;
			this.processorFactory = processorFactory;
			this.rpcInterface = rpcInterface;
			this.rpcClient = rpcClient;
		}
		/// <summary>
		/// Adds a {@code RpcRequestEventListener}, which listens for events
		/// from this RPC caller.
		/// 
		/// This method affects all succeeding RPC requests.
		/// 
		/// <para>
		/// This is typically used to pass file objects to the server. Since the
		/// recipients of this events have no knowledge on the RPC call in progress,
		/// A custom {@code RpcRequestCaller#RpcRequestEventListener} must be registered
		/// to set these attributes for the current request:
		/// *  fileNameOnServer: <code>getCurrentRequestFromProxy(rpcProxy).setProperty(RpcProperties.FILE_NAME_ON_SERVER, "SomeFileNameOnTheServer");</code>
		/// *  file: <code>getCurrentRequestFromProxy(rpcProxy).setProperty(RpcProperties.FILE_TO_BE_TRANSMITTED, myFileObject);</code>
		/// </para>
		/// </summary>
		/// <param name="listener"> Listener to register. Null is silently ignored. </param>
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 235, 110 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/RpcRequestCaller$OutgoingRequestEventListener<TTra"
			+ "nsportToken;>;)V")]
		public virtual void subscribeEvents(global::de.cyteren.com.rpc.client.RpcRequestCaller.OutgoingRequestEventListener listener)
		{
			// Listeners receive requestCreated, requestSending, requestReturned, and then either
			// requestFinished or requestError, in that order for one request.
			eventsSupport.subscribeEvents((object)listener);
		}
		/// <summary>
		/// Prepares the request interceptor chain. Request interceptors are called in
		/// order, until the chain is closed by the final interceptor.
		/// <para>
		/// All interceptors are created on invocation, based on the pre-
		/// registered interceptors ({@code requestInterceptors}),
		/// </para>
		/// </summary>
		/// <param name="request">
		/// The request to handle.
		/// </param>
		/// <returns>
		/// The request interceptor chain for the request.
		/// </returns>
		[IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "de.cyteren.com.rpc.RpcException" })]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 79, 108, 51 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)Lde/cyteren/com"
			+ "/rpc/common/interceptor/RequestInterceptorChain<Lde/cyteren/com/rpc/client/"
			+ "OutgoingRequest<TTransportToken;>;>;")]
		private global::de.cyteren.com.rpc.common.interceptor.RequestInterceptorChain prepareRequestInterceptorChain(global::de.cyteren.com.rpc.client.OutgoingRequest request)
		{
			// The factory is asked for a new processor on every call, so no processor is shared
			// between requests.
			return new global::de.cyteren.com.rpc.common.interceptor.RequestInterceptorChain(request, processorFactory.createOutgoingRequestProcessor(), prepareRequestInterceptors
				(request));
		}
		/// <summary>
		/// Checks if the return value matches the expected type. Throws a
		/// <seealso cref="RpcException"/> otherwise.
		/// </summary>
		/// <param name="request"> The request to check. </param>
		/// <exception cref="RpcException">
		/// if the returned value type does not match the expected type.
		/// </exception>
		[IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "de.cyteren.com.rpc.RpcException" })]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 97, 145, 104, 118, 146, 186, 140, 137, 114, 186 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/common/RpcRequest<*>;)V")]
		private static void validateReturnValueType(global::de.cyteren.com.rpc.common.RpcRequest request)
		{
			// The generic return type is resolved to a class. A void method resolves to Void.TYPE.
			global::java.lang.Class expected = global::de.cyteren.com.rpc.common.ReflectionUtils.getClassOfType(request.getRpcMethod().getGenericReturnType
				());
			if (request.getReturnValue() == null)
			{
				// Void.TYPE counts as primitive, so it is excluded: void methods legitimately
				// return null. For example, an int method whose server returned null fails with
				// code -10.
				if (expected.isPrimitive() && (object)expected != (object)global::java.lang.Void.TYPE)
				{
					global::System.String msg = new global::java.lang.StringBuilder().append("RPC server returned null instead of a primitive of type: ").append
						(expected.getName()).toString();
					throw new global::de.cyteren.com.rpc.RpcException(global::de.cyteren.com.rpc.RpcException.Codes.Client.RETURN_TYPE_MISMATCH, msg
						);
				}
			}
			else
			{
				// The check uses the runtime class of the returned value, not its declared type.
				global::java.lang.Class actual = global::java.lang.Object.instancehelper_getClass(request.getReturnValue
					());
				if (!global::de.cyteren.com.rpc.common.ReflectionUtils.isActualClassCompatibleToExpectedClass(expected
					, actual))
				{
					global::System.String msg = new global::java.lang.StringBuilder().append("RPC server returned wrong result type: ").append(actual.getName())
						.toString();
					throw new global::de.cyteren.com.rpc.RpcException(global::de.cyteren.com.rpc.RpcException.Codes.Client.RETURN_TYPE_MISMATCH, msg
						);
				}
			}
		}
		/// <summary>
		/// Unpacks the exception to a useful structure. Application exceptions are
		/// unpacked to their original content.
		/// 
		/// <para>
		/// Application exceptions are RPC exceptions, thrown either on the proxy
		/// side or on the server side.
		/// </para>
		/// </summary>
		/// <param name="e"> the exception to check </param>
		/// <returns> the unpacked exception </returns>
		[IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "java.lang.Throwable" })]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 67, 104, 167, 106, 106, 105, 103, 99, 194 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static global::System.Exception unpackApplicationException(global::java.lang.Exception e
			, global::java.lang.reflect.Method method)
		{
			if (e is global::de.cyteren.com.rpc.RpcException)
			{
				global::de.cyteren.com.rpc.RpcException re = (global::de.cyteren.com.rpc.RpcException
					)e;
				// Only these three codes are unpacked, and only when a cause is present. Any other
				// code, or a null cause, returns the RpcException itself.
				if (re.getCode() == global::de.cyteren.com.rpc.RpcException.Codes.Server.APPLICATION_EXCEPTION || re.getCode() == global::de.cyteren.com.rpc.RpcException.Codes.Server.PREPARED_CLIENT_THROWABLE
					 || re.getCode() == global::de.cyteren.com.rpc.RpcException.Codes.Client.PREPARED_CLIENT_THROWABLE
					)
				{
					global::System.Exception cause = global::java.lang.Throwable.instancehelper_getCause(re);
					if (cause != null)
					{
						return cause;
					}
				}
			}
			return e;
		}
		/// <summary>
		/// Invokes a possibly registered exception converter.
		/// </summary>
		/// <param name="e"> The exception to convert. </param>
		/// <param name="request"> The RPC request instance in progress. </param>
		/// <returns> The converted exception, if no exception converter is registered,
		/// the original exception is returned. </returns>
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 84, 103, 130, 134, 137, 99, 144, 110, 255, 4, 71, 226, 61, 97, 206 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("(Ljava/lang/Throwable;Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportTo"
			+ "ken;>;)Ljava/lang/Throwable;")]
		private global::System.Exception invokeExceptionConverter(global::System.Exception e, global::de.cyteren.com.rpc.client.OutgoingRequest
			 request)
		{
			global::de.cyteren.com.rpc.client.RpcExceptionConverter converter = findExceptionConverter
				();
			global::System.Exception convertedException = e;
			if (converter != null)
			{
				try
				{
					// The converter receives the already unpacked exception, not the original
					// RpcException.
					convertedException = converter.convertExceptionToBeThrownOnProxy(e, request);
					// The converter must not return null. A null result becomes an RpcException
					// with code -17 that wraps the exception given to the converter.
					if (convertedException == null)
					{
						convertedException = new global::de.cyteren.com.rpc.RpcException(global::de.cyteren.com.rpc.RpcException.Codes.Client.EXCEPTION_CONVERTER_ERROR
							, "RpcExceptionConverter returned null instead of a valid Throwable."
							, e);
					}
					else
					{
						// The converter's result must be throwable from the proxy method. If it is
						// not, it is wrapped in an RpcException with code -17, with the
						// converter's result as the cause.
						if (!canBeThrown(convertedException, request.getRpcMethod()))
						{
							convertedException = new global::de.cyteren.com.rpc.RpcException(global::de.cyteren.com.rpc.RpcException.Codes.Client.EXCEPTION_CONVERTER_ERROR
								, "Throwable returned by RpcExceptionConverter cannot be thrown from proxy method."
								, convertedException);
						}
					}
				}
				catch (global::System.Exception ex)
				{
					// Unused flag: the thrown converter exception is only tested for being a
					// java.lang.Exception and is otherwise discarded. The resulting -17
					// RpcException wraps the exception given to the converter, not the one the
					// converter threw.
					global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception
						>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.Unused);
					if (mapped != null)
					{
						convertedException = new global::de.cyteren.com.rpc.RpcException(global::de.cyteren.com.rpc.RpcException.Codes.Client.EXCEPTION_CONVERTER_ERROR
							, "RpcExceptionConverter did throw an exception."
							, e);
					}
					else
					{
						// Non-Java exceptions from the converter propagate as they are.
						throw;
					}
				}
			}
			return convertedException;
		}
		/// <summary>
		/// Checks if the given exception can be thrown by the RPC proxy.
		/// 
		/// <para>
		/// RuntimeExceptions are just passed. Checked exceptions are only passed iff the
		/// targeted RPC method declares that exception.
		/// </para>
		/// </summary>
		/// <param name="e"> the exception to check </param>
		/// <param name="method"> the method called </param>
		/// <returns> true if the exception can be thrown, false if it cannot be thrown. </returns>
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 84, 104, 130, 103, 117, 106, 2, 230, 69 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static bool canBeThrown(global::System.Exception e, global::java.lang.reflect.Method method
			)
		{
			// Unchecked exceptions can always pass through the proxy method.
			if (e is global::java.lang.RuntimeException)
			{
				return true;
			}
			global::java.lang.Class eType = global::java.lang.Object.instancehelper_getClass((object
				)e);
			global::java.lang.Class[] methodExceptionTypes = method.getExceptionTypes();
			int count = methodExceptionTypes.Length;
			for (int i = 0; i < count; ++i)
			{
				global::java.lang.Class exDeclaration = methodExceptionTypes[i];
				// Subclasses match their declared supertype. For example, a method declaring
				// IOException may throw FileNotFoundException.
				if (exDeclaration.isAssignableFrom(eType))
				{
					return true;
				}
			}
			// This also covers a method with an empty throws list: any checked exception is
			// rejected.
			return false;
		}
		/// <summary>
		/// Wraps RPC exceptions into RpcRuntimeExceptions, so that they can be
		/// thrown from the RPC proxy.
		/// 
		/// <para>If the original exception is an RpcException, it takes precedence
		/// over the unpacked application exception.
		/// </para>
		/// </summary>
		/// <param name="e"> the original exception </param>
		/// <param name="t"> the unpacked application exception, if applicable </param>
		/// <returns> the exception to return from the proxy </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 108, 104, 141, 104, 141 })]
		private global::System.Exception createRpcRuntimeException(global::java.lang.Exception e
			, global::System.Exception t)
		{
			// Precedence: if e is an RpcException it replaces any wrapped t. A t that is not an
			// RpcException, while e is not one either, is returned unchanged.
			if (t is global::de.cyteren.com.rpc.RpcException)
			{
				t = new global::de.cyteren.com.rpc.RpcRuntimeException((global::de.cyteren.com.rpc.RpcException)t);
			}
			if (e is global::de.cyteren.com.rpc.RpcException)
			{
				t = new global::de.cyteren.com.rpc.RpcRuntimeException((global::de.cyteren.com.rpc.RpcException)e);
			}
			return t;
		}
		/// <summary>
		/// Prepares all request interceptors. Request interceptors are called in
		/// order, until the chain is closed by the final interceptor.
		/// 
		/// <para>
		/// All interceptors are created on invocation, based on the pre-
		/// registered interceptors {@code requestInterceptors}.
		/// </para>
		/// </summary>
		/// <param name="request"> The request to handle. </param>
		/// <returns> An order list of request interceptors. </returns>
		[IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "de.cyteren.com.rpc.RpcException" })]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 119, 102, 114, 109, 109, 104, 58, 139, 109, 108 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)Ljava/util/Lis"
			+ "t<Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestInterceptor<-TTrans"
			+ "portToken;>;>;")]
		private global::java.util.List prepareRequestInterceptors(global::de.cyteren.com.rpc.client.OutgoingRequest request)
		{
			// A fresh list is built for each request, so the chain never changes the stored
			// interceptor lists. The fixed order is client-wide interceptors, this caller's
			// interceptors, asynchronous, value translation, events, logging.
			global::java.util.LinkedList interceptedRequest = new global::java.util.LinkedList();
			interceptedRequest.addAll((global::java.util.Collection)rpcClient.getRequestInterceptors());
			interceptedRequest.addAll((global::java.util.Collection)requestInterceptors);
			interceptedRequest.add((object)global::de.cyteren.com.rpc.client.interceptor.AsynchronousRequestInterceptor.createInterceptorForRequest
				(request));
			// The value translation interceptor gets the download and upload distributors. This is
			// how the file transfer listeners registered on this caller reach the transfer.
			interceptedRequest.add((object)global::de.cyteren.com.rpc.client.interceptor.ValueTranslationRequestInterceptor.createInterceptorForRequest
				(request, (global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener
				)downloadEventsSupport.getEventsDistributor(), (global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener
				)uploadEventsSupport.getEventsDistributor()));
			// The events interceptor sits after the user interceptors and the asynchronous and
			// translation interceptors. requestSending and requestReturned therefore fire only if
			// the chain gets this far.
			interceptedRequest.add((object)eventsRequestInterceptor);
			// Logging is always the last interceptor, directly in front of the request processor.
			interceptedRequest.add((object)loggingRequestInterceptor);
			return interceptedRequest;
		}
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 171, 104, 135 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("()Lde/cyteren/com/rpc/client/RpcExceptionConverter<TTransportToken;>;")]
		private global::de.cyteren.com.rpc.client.RpcExceptionConverter findExceptionConverter()
		{
			// The caller's own converter takes precedence over the client-wide one. If both are
			// null, invokeExceptionConverter returns its input unchanged.
			if (exceptionConverter != null)
			{
				return exceptionConverter;
			}
			// The client's converter is looked up on every call, so later changes on the client
			// take effect here unless this caller has its own converter.
			return rpcClient.getExceptionConverter();
		}
		/// <summary>
		/// The actual {@code InvocationHandler} handling all RPC proxy requests.
		/// The {@code InvocationHandler} simply uses the pre-defined request interceptor chain
		/// and invokes it with the apporprite RPC request.
		/// </summary>
		/// <param name="proxy">
		/// The proxy instance representing the RPC interface.
		/// </param>
		/// <param name="rpcMethod">
		/// The remotely-called method, representing a callable RPC function.
		/// </param>
		/// <param name="prarameters">
		/// An array containing the (primitive or object) parameters supplied
		/// to the method. Primitive types will be wrapped in their respective aliases.
		/// </param>
		/// <returns>
		/// Return value received from the remote procedure call.
		/// </returns>
		[IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "java.lang.Throwable" })]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 43, 114, 174, 122, 166, 150, 98, 134, 102, 102, 118, 127, 2, 98
			, 118, 106, 139, 106, 106, 134, 172 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual object invoke(object proxy, global::java.lang.reflect.Method rpcMethod, object[]
			 prarameters)
		{
			// Methods declared by Object, such as equals, hashCode and toString, never become an
			// RPC request. They bypass the interceptor chain, the events and the exception
			// conversion.
			if (global::java.lang.Object.instancehelper_equals((object)rpcMethod.getDeclaringClass
				(), (object)ikvm.@internal.ClassLiteral<global::java.lang.Object>.Value))
			{
				return rpcMethod.invoke(this, prarameters
					);
			}
			// The request is created outside the try block. A failure here reaches the proxy
			// caller unconverted, and no requestError event is fired for it.
			global::de.cyteren.com.rpc.client.OutgoingRequest request = global::de.cyteren.com.rpc.client.OutgoingRequest.createRequestWithPrefix
				(rpcNamePrefix, rpcInterface, rpcMethod, prarameters, targetTransportToken, rpcClient
				);
			object returnValue;
			try
			{
				((global::de.cyteren.com.rpc.client.RpcRequestCaller.OutgoingRequestEventListener
				)eventsSupport.getEventsDistributor()).requestCreated(request);
				// The chain and its interceptor list are rebuilt for every call. Interceptors and
				// listeners added or removed later affect only later calls.
				global::de.cyteren.com.rpc.common.interceptor.RequestInterceptorChain chain = prepareRequestInterceptorChain
					(request);
				chain.processRequest();
				// The return type is checked after the chain has run and before requestFinished. A
				// mismatch fires requestError instead of requestFinished and goes through the
				// converter like any other failure.
				validateReturnValueType(request);
				((global::de.cyteren.com.rpc.client.RpcRequestCaller.OutgoingRequestEventListener
				)eventsSupport.getEventsDistributor()).requestFinished(request);
				returnValue = request.getReturnValue();
			}
			catch (global::System.Exception ex)
			{
				// Only java.lang.Exception instances go through the error path. Anything else,
				// such as a java.lang.Error, is rethrown unchanged and fires no requestError
				// event.
				global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception
					>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (mapped != null)
				{
					{
						global::java.lang.Exception e = mapped;
						((global::de.cyteren.com.rpc.client.RpcRequestCaller.OutgoingRequestEventListener
						)eventsSupport.getEventsDistributor()).requestError(request);
						// The order matters. The RpcException wrapper is unpacked first, then the
						// converter sees the unpacked exception. The original exception e is kept
						// as the fallback if the converter's result cannot be thrown.
						global::System.Exception t = unpackApplicationException(e, rpcMethod);
						t = invokeExceptionConverter(t, request);
						// The proxy method must be allowed to throw the result. For example, an
						// undeclared checked exception from the converter falls back to e if the
						// method declares e's type. Otherwise it is wrapped.
						if (!canBeThrown(t, rpcMethod))
						{
							if (canBeThrown(e, rpcMethod))
							{
								t = e;
							}
							else
							{
								t = createRpcRuntimeException(e, t);
							}
						}
						throw t;
					}
				}
				else
				{
					throw;
				}
			}
			return returnValue;
		}
		/// <summary>
		/// Adds a user-defined interceptor to the RPC Request handling.
		/// An interceptor added later is called before the ones added
		/// earlier, prior to any default interceptor invocations.
		/// 
		/// An interceptor that is already registered is not added again.
		/// </summary>
		/// <param name="interceptor"> to register </param>
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 124, 114, 110, 143 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestInterceptor<-TTransport"
			+ "Token;>;)V")]
		public virtual void addRpcRequestInterceptor(global::de.cyteren.com.rpc.client.interceptor.OutgoingRequestInterceptor
			 interceptor)
		{
			global::org.apache.commons.lang3.Validate.notNull((object)interceptor, "interceptor=null");
			// Duplicates are detected with equals. Adding an interceptor a second time keeps its
			// old position.
			if (!requestInterceptors.contains((object)interceptor))
			{
				// New interceptors are inserted at the front. For example, adding A and then B
				// gives the call order B, A. Both run after the client-wide interceptors.
				requestInterceptors.add(0, (object)interceptor);
			}
		}
		/// <summary>
		/// Removes the given interceptor.
		/// </summary>
		/// <param name="interceptor"> The interceptor to remove. </param>
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 138, 114, 109 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestInterceptor<-TTransport"
			+ "Token;>;)V")]
		public virtual void removeRpcRequestInterceptor(global::de.cyteren.com.rpc.client.interceptor.OutgoingRequestInterceptor
			 interceptor)
		{
			// Null is rejected with the NullPointerException of Validate.notNull.
			global::org.apache.commons.lang3.Validate.notNull((object)interceptor, "interceptor=null");
			// Removes the first equal entry. Removing an interceptor that is not registered is a
			// no-op.
			requestInterceptors.remove((object)interceptor);
		}
		/// <summary>
		/// Checks if the given object is a generated RPC proxy and returns
		/// the corresponding request caller.
		/// </summary>
		/// <param name="rpcProxy">
		/// The generated rpc proxy object to retrieve from.
		/// </param>
		/// <returns>
		/// Returns the corresponding request caller for the RPC proxy.
		/// </returns>
		/// <exception cref="java.lang.IllegalArgumentException"> if the parameter is not a valid RPC proxy. </exception>
		[IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "java.lang.IllegalArgumentException" })]
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 153, 114, 108, 104, 144 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("(Ljava/lang/Object;)Lde/cyteren/com/rpc/client/RpcRequestCaller<*>;")]
		public static global::de.cyteren.com.rpc.client.RpcRequestCaller getRequestCallerFromProxy(object
			 rpcProxy)
		{
			global::org.apache.commons.lang3.Validate.notNull(rpcProxy, "rpcProxy=null");
			// Proxy.getInvocationHandler itself throws IllegalArgumentException for an object that
			// is not a proxy. Both cases therefore give the same exception type.
			global::java.lang.reflect.InvocationHandler handler = global::java.lang.reflect.Proxy.getInvocationHandler
				(rpcProxy);
			// A proxy whose handler is not an RpcRequestCaller is rejected as well.
			if (!(handler is global::de.cyteren.com.rpc.client.RpcRequestCaller))
			{
				throw new global::java.lang.IllegalArgumentException
					("The given object is not an RPC proxy.");
			}
			return (global::de.cyteren.com.rpc.client.RpcRequestCaller)handler;
		}
		/// <summary>
		/// Returns the exception converter used to convert unknown exceptions into a valid exception type.
		/// 
		/// <para>See Javadoc on RpcExceptionConverter for more details.</para>
		/// </summary>
		/// <returns>
		/// An {@code RpcExceptionConverter} if set, or a
		/// {@code null}, if the exception is not set.
		/// </returns>
		[IKVM.Attributes.SignatureAttribute("()Lde/cyteren/com/rpc/client/RpcExceptionConverter<-TTransportToken;>;")]
		public virtual global::de.cyteren.com.rpc.client.RpcExceptionConverter getExceptionConverter
			()
		{
			return exceptionConverter;
		}
		/// <summary>
		/// Sets an exception converter to convert unknown exceptions into a valid exception type.
		/// 
		/// <para>See Javadoc on RpcExceptionConverter for more details.</para>
		/// </summary>
		/// <param name="exceptionConverter">
		/// An {@code RpcExceptionConverter}, to be set for this client.
		/// </param>
		[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/RpcExceptionConverter<-TTransportToken;>;)V")]
		public virtual void setExceptionConverter(global::de.cyteren.com.rpc.client.RpcExceptionConverter
			 exceptionConverter)
		{
			// Null is allowed and makes this caller use the client's converter again.
			this.exceptionConverter = exceptionConverter;
		}
		/// <summary>
		/// Remove the listener from this RpcRequestCaller. This method affects
		/// all succeeding RPC requests.
		/// </summary>
		/// <param name="listener"> Listener to unregister. Null is silently ignored. </param>
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 245, 110 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/RpcRequestCaller$OutgoingRequestEventListener<TTra"
			+ "nsportToken;>;)V")]
		public virtual void unsubscribeEvents(global::de.cyteren.com.rpc.client.RpcRequestCaller.OutgoingRequestEventListener
			 listener)
		{
			eventsSupport.unsubscribeEvents((object)listener);
		}
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 160, 255, 110 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void subscribeAutomaticFileUploadEvents(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener
			 listener)
		{
			// The upload distributor is passed on each request preparation, so a listener added
			// here takes effect from the next call.
			this.uploadEventsSupport.subscribeEvents((object)listener);
		}
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 161, 9, 110 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void unsubscribeAutomaticFileUploadEvents(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener
			 listener)
		{
			this.uploadEventsSupport.unsubscribeEvents((object)listener);
		}
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 161, 19, 110 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void subscribeAutomaticFileDownloadEvents(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener
			 listener)
		{
			// The download distributor is passed on each request preparation, so a listener added
			// here takes effect from the next call.
			this.downloadEventsSupport.subscribeEvents((object)listener);
		}
		[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 161, 29, 110 })]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void unsubscribeAutomaticFileDownloadEvents(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener
			 listener)
		{
			this.downloadEventsSupport.unsubscribeEvents((object)listener);
		}
		/// <summary>
		/// Simple event listener, defining basic RPC events.
		/// </summary>
		[IKVM.Attributes.SignatureAttribute("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Objec"
			+ "t;")]
		public interface OutgoingRequestEventListener
		{
			/// <summary>
			/// This method is invoked just after an {@code OutgoingRequest} is created.
			/// At this time, all properties are set as explicitly *by the proxy call*.
			/// </summary>
			/// <param name="or">
			/// The registered request.
			/// </param>
			[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
			void requestCreated(global::de.cyteren.com.rpc.client.OutgoingRequest or);
			/// <summary>
			/// This method is invoked on each {@code OutgoingRequest} just
			/// before the request chain is walked for the first time.
			/// </summary>
			/// <param name="or">
			/// The sent request.
			/// </param>
			[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
			void requestSending(global::de.cyteren.com.rpc.client.OutgoingRequest or);
			/// <summary>
			/// This method is invoked on each {@code OutgoingRequest} just
			/// after the remaining request chain returned, whether the
			/// processing succeeded or not.
			/// </summary>
			/// <param name="or">
			/// The finished request.
			/// </param>
			[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
			void requestReturned(global::de.cyteren.com.rpc.client.OutgoingRequest or);
			/// <summary>
			/// This method is invoked on each {@code OutgoingRequest} just
			/// after the complete request processing (including the return
			/// chain, and possibly registered exception converters).
			/// </summary>
			/// <param name="or">
			/// The finished request.
			/// </param>
			[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
			void requestFinished(global::de.cyteren.com.rpc.client.OutgoingRequest or);
			/// <summary>
			/// This method is invoked on each {@code OutgoingRequest} when
			/// an exception occurs. No further event is fired before this
			/// method returned.
			/// </summary>
			/// <param name="or">
			/// The finished request containing state information.
			/// </param>
			[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
			void requestError(global::de.cyteren.com.rpc.client.OutgoingRequest or);
		}
		/// <summary>
		/// Built in interceptor, which fires the sending and returned events
		/// around the remaining request processing.
		/// </summary>
		[IKVM.Attributes.InnerClassAttribute(null, global::IKVM.Attributes.Modifiers.Private)]
		[IKVM.Attributes.SignatureAttribute("Ljava/lang/Object;Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestInterc"
			+ "eptor<TTransportToken;>;")]
		[IKVM.Attributes.ImplementsAttribute(new global::System.String[] { "de.cyteren.com.rpc.client.interceptor.OutgoingRequestInterceptor" }
		)]
		internal class EventsRequestInterceptor : global::java.lang.Object
			, global::de.cyteren.com.rpc.client.interceptor.OutgoingRequestInterceptor, global::de.cyteren.com.rpc.common.interceptor.RpcRequestInterceptor
		{
			// This field is the back reference used to reach the owning caller's eventsSupport.
			[IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::de.cyteren.com.rpc.client.RpcRequestCaller requestCaller;
			[IKVM.Attributes.LineNumberTableAttribute(402)]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal EventsRequestInterceptor(global::de.cyteren.com.rpc.client.RpcRequestCaller
				 requestCaller)
			{
				this.requestCaller = requestCaller;
			}
			/// <summary>
			/// Fires the sending event, processes the remaining request chain and
			/// fires the returned event afterwards, even if the processing failed.
			/// </summary>
			/// <param name="request">
			/// Request to process.
			/// </param>
			/// <param name="chain">
			/// Interceptor chain round handling (all interceptors *and* the
			/// implemented request processor).
			/// </param>
			[IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "de.cyteren.com.rpc.RpcException" })]
			[IKVM.Attributes.LineNumberTableAttribute(new byte[] { 161, 36, 155, 138, 123, 35, 98, 98 })]
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.SignatureAttribute("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;Lde/cyteren/co"
				+ "m/rpc/common/interceptor/RequestInterceptorChainLink;)V")]
			public virtual void interceptRequest(global::de.cyteren.com.rpc.client.OutgoingRequest
				 request, global::de.cyteren.com.rpc.common.interceptor.RequestInterceptorChainLink
				 chain)
			{
				((global::de.cyteren.com.rpc.client.RpcRequestCaller.OutgoingRequestEventListener
				)this.requestCaller.eventsSupport.getEventsDistributor()).requestSending(request);
				// The try block with finally makes requestReturned fire even when the rest of the
				// chain throws. The exception then continues to propagate to invoke.
				try
				{
					chain.processRequest();
				}
				finally
				{
					((global::de.cyteren.com.rpc.client.RpcRequestCaller.OutgoingRequestEventListener
					)this.requestCaller.eventsSupport.getEventsDistributor()).requestReturned(request);
				}
			}
			[IKVM.Attributes.LineNumberTableAttribute(402)]
			[IKVM.Attributes.ThrowsAttribute(new global::System.String[] { "de.cyteren.com.rpc.RpcException" })]
			[IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			public virtual void interceptRequest(global::de.cyteren.com.rpc.common.RpcRequest
				 request, global::de.cyteren.com.rpc.common.interceptor.RequestInterceptorChainLink 
				chain)
			{
				// This method is called through the common RpcRequestInterceptor interface. The
				// request must be an OutgoingRequest or the cast throws ClassCastException.
				this.interceptRequest((global::de.cyteren.com.rpc.client.OutgoingRequest)request, chain
					);
			}
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTableAttribute(49)]
		static RpcRequestCaller()
		{
			// One logging interceptor instance is shared by every caller.
			loggingRequestInterceptor = new global::de.cyteren.com.rpc.client.interceptor.LoggingRequestInterceptor();
		}
	}
}
