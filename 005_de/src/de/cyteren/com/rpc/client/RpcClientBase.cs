/*
 * Provides the shared client side of an RPC layer: it turns a Java interface, or an agent class
 * wrapping one, into a dynamic proxy whose calls are handled by an RpcRequestCaller bound to a
 * server transport token. Callers supply either an auth token, which is turned into a transport
 * token by a converter registered for its exact class, or nothing, in which case a default auth
 * token and then a lazily created default transport token are tried in that order. Each proxy's
 * caller reports request lifecycle events to one shared listener, which adds requests to a pending
 * set on creation and removes them on return or error. Removing the last pending request wakes
 * threads blocked in waitForPendingRequests. Subclasses supply the request processor and may
 * supply the default transport token.
 */
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using org.apache.commons.lang3;
using de.cyteren.com.rpc.client.interceptor;
using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.common.authentication;
using de.cyteren.com.rpc.services;


namespace de.cyteren.com.rpc.client
{
	[Signature("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;Lde/cyteren/com/rpc/client/RpcClient<TTransportToken;>;")]
	public abstract class RpcClientBase : global::java.lang.Object, RpcClient
	{
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private AsynchronousExecutor asynchronousExecutor;
		/// <summary>
		/// Keyed by the auth token class each converter reports; registering a second converter for
		/// the same class replaces the first.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[Signature("Ljava/util/Map<Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;Lde/cyteren/com/rpc/common/authentication/RpcAuthTokenConverter<TTransportToken;+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;>;")]
		private global::java.util.Map _converter;
		/// <summary>
		/// Kept newest first, since addRpcRequestInterceptor inserts at index 0.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[Signature("Ljava/util/List<Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestInterceptor<-TTransportToken;>;>;")]
		private List requestInterceptors;
		/// <summary>
		/// Stays null until set or until createDefaultServerTransportToken returns a non-null value
		/// on first use.
		/// </summary>
		[Signature("TTransportToken;")]
		private RpcTransportToken defaultServerTransportToken;
		private RpcAuthToken defaultServerAuthToken;
		[Signature("Lde/cyteren/com/rpc/client/RpcExceptionConverter<-TTransportToken;>;")]
		private RpcExceptionConverter exceptionConverter;
		/// <summary>
		/// Requests created but not yet returned or failed; this set is also the monitor that the
		/// wait and notify calls use.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[Signature("Ljava/util/Set<Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;>;")]
		private java.util.Set currentRequests;
		/// <summary>
		/// One listener instance is shared by every RpcRequestCaller this client creates, so all
		/// proxies feed the same pending set.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		[Signature("Lde/cyteren/com/rpc/client/RpcRequestCaller$OutgoingRequestEventListener<TTransportToken;>;")]
		private RpcRequestCaller.OutgoingRequestEventListener requestCallerEventListener;
		private static CallerID callerId;
		[Signature("()Lde/cyteren/com/rpc/client/OutgoingRequestProcessor<TTransportToken;>;")]
		protected internal abstract OutgoingRequestProcessor createOutgoingRequestProcessor();

		[LineNumberTable(new byte[]
		{
			92,
			115
		})]
		[Signature("<AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>(Lde/cyteren/com/rpc/common/authentication/RpcAuthTokenConverter<TTransportToken;TAuthToken;>;)V")]
		public virtual void registerAuthTokenConverter(RpcAuthTokenConverter converter)
		{
			// put replaces any converter already registered for the same auth type.
			this._converter.put(converter.getAuthType(), converter);
		}

		[Signature("(Lde/cyteren/com/rpc/client/RpcExceptionConverter<-TTransportToken;>;)V")]
		public virtual void setExceptionConverter(RpcExceptionConverter exceptionConverter)
		{
			this.exceptionConverter = exceptionConverter;
		}

		[LineNumberTable(new byte[]
		{
			160,
			119,
			114,
			146,
			136
		})]
		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException",
			"de.cyteren.com.rpc.RpcException"
		})]
		[Signature("<RpcInterface:Ljava/lang/Object;AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>(Ljava/lang/Class<TRpcInterface;>;TAuthToken;)TRpcInterface;")]
		public virtual object createRpcProxy(java.lang.Class rpcInterface, RpcAuthToken serverAuthToken)
		{
			// Both arguments are checked before conversion, so a null token fails validation
			// instead of reaching the converter lookup.
			Validate.notNull(rpcInterface, "rpcInterface=null", new object[0]);
			Validate.notNull(serverAuthToken, "serverAuthToken=null", new object[0]);
			RpcTransportToken serverTransportToken = this.convertAuthToken(serverAuthToken);
			return this.createRpcProxy(rpcInterface, serverTransportToken);
		}

		[LineNumberTable(new byte[]
		{
			160,
			133,
			104,
			176,
			103,
			99,
			171
		})]
		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException",
			"de.cyteren.com.rpc.RpcException"
		})]
		[Signature("<RpcInterface:Ljava/lang/Object;>(Ljava/lang/Class<TRpcInterface;>;)TRpcInterface;")]
		public virtual object createRpcProxy(java.lang.Class rpcInterface)
		{
			// An explicitly set default auth token wins over the default transport token, even
			// when a transport token has also been set or can be created.
			if (this.defaultServerAuthToken != null)
			{
				return this.createRpcProxy(rpcInterface, this.defaultServerAuthToken);
			}
			// This may invoke createDefaultServerTransportToken; if that returns null, the -6
			// error below is raised.
			RpcTransportToken token = this.getDefaultServerTransportToken();
			if (token != null)
			{
				return this.createRpcProxy(rpcInterface, token);
			}
			int code = -6;
			string message = "No defaultServerAuthToken or no defaultServerTransportToken have been set.";
			throw new RpcException(code, message);
		}

		[LineNumberTable(new byte[]
		{
			161,
			34,
			109,
			109,
			109,
			139,
			111
		})]
		[Signature("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
		private void removeRequest(OutgoingRequest request)
		{
			// The check for emptiness and the notify happen under the same lock as the waits, so a
			// waiter cannot miss the moment the set becomes empty.
			lock (this.currentRequests)
			{
				this.currentRequests.remove(request);
				// Waiters are only woken when the last request leaves; removing one of several
				// pending requests wakes nobody.
				if (this.currentRequests.isEmpty())
				{
					global::java.lang.Object.instancehelper_notifyAll(this.currentRequests);
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			161,
			28,
			109,
			109,
			111
		})]
		[Signature("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
		private void addRequest(OutgoingRequest request)
		{
			lock (this.currentRequests)
			{
				this.currentRequests.add(request);
			}
		}

		[Signature("()TTransportToken;")]
		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		protected internal virtual RpcTransportToken createDefaultServerTransportToken()
		{
			// Default hook that supplies no default; a subclass can override it, and because a
			// null result is not stored, it is asked again on every later lookup.
			return null;
		}

		[LineNumberTable(new byte[]
		{
			160,
			65,
			104,
			223,
			11,
			108,
			99,
			171,
			105,
			140,
			140,
			159,
			18,
			98,
			113
		})]
		[Signature("<RpcInterface:Ljava/lang/Object;>(Ljava/lang/String;Ljava/lang/Class<TRpcInterface;>;TTransportToken;)TRpcInterface;")]
		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException",
			"de.cyteren.com.rpc.RpcException"
		})]
		private object createRpcProxy(string serviceName, java.lang.Class rpcInterface, RpcTransportToken serverTransportToken)
		{
			// Checked before the try block, so this IllegalArgumentException reaches the caller
			// unwrapped rather than as an RpcException.
			if (!rpcInterface.isInterface())
			{
				string message = new StringBuilder().append(rpcInterface.getName()).append(" is not an interface!").toString();
				throw new IllegalArgumentException(message);
			}
			try
			{
				ClassLoader classLoader = rpcInterface.getClassLoader(RpcClientBase.getCallerId());
				// A class from the bootstrap loader reports no loader, so the current thread's
				// context loader is used to define the proxy instead.
				if (classLoader == null)
				{
					classLoader = Thread.currentThread().getContextClassLoader();
				}
				// A new caller is built for each proxy and carries the service name, which is null
				// for proxies made through the public createRpcProxy overloads.
				RpcRequestCaller requestcaller = new RpcRequestCaller(this, serviceName, serverTransportToken, this.getRequestProcessorFactory(), rpcInterface);
				// Subscribing before the proxy is returned ensures the first call on it is already
				// tracked in the pending set.
				requestcaller.subscribeEvents(this.requestCallerEventListener);
				return java.lang.reflect.Proxy.newProxyInstance(classLoader, new java.lang.Class[]
				{
					rpcInterface
				}, requestcaller, RpcClientBase.getCallerId());
			}
			catch (System.Exception exception)
			{
				// Any Java exception raised while building the caller or the proxy is wrapped with
				// code -1; if the caught exception maps to no Java exception, it is rethrown
				// unchanged.
				Exception cause = ByteCodeHelper.MapException<Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (cause == null)
				{
					throw;
				}
				int code = -1;
				string message2 = new StringBuilder().append("Could not create proxy Instance for interface ").append(rpcInterface.getName()).toString();
				throw new RpcException(code, message2, cause);
			}
		}

		[LineNumberTable((ushort)203)]
		[Signature("()Lde/cyteren/com/rpc/client/OutgoingRequestProcessorFactory<TTransportToken;>;")]
		private OutgoingRequestProcessorFactory getRequestProcessorFactory()
		{
			// A new factory object is made on each call; it holds no state besides this client and
			// defers to the abstract createOutgoingRequestProcessor every time it is asked.
			return new RpcClientBase.RequestProcessorFactory(this);
		}

		[LineNumberTable(new byte[]
		{
			160,
			203,
			151,
			131,
			223,
			0,
			226,
			61,
			97,
			211,
			146,
			159,
			0,
			99,
			210
		})]
		[Signature("<AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>(TAuthToken;)TTransportToken;")]
		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		private RpcTransportToken convertAuthToken(RpcAuthToken serverAuthToken)
		{
			// Lookup uses the token's exact runtime class, so a subclass instance of a registered
			// auth type finds no converter and fails with code -3.
			RpcAuthTokenConverter converter = (RpcAuthTokenConverter)this._converter.get(global::java.lang.Object.instancehelper_getClass(serverAuthToken));
			if (converter == null)
			{
				int code2 = -3;
				string message2 = new StringBuilder().append("Auth token converter not registered for the server auth token type ").append(global::java.lang.Object.instancehelper_getClass(serverAuthToken).getCanonicalName()).toString();
				throw new RpcException(code2, message2);
			}
			RpcTransportToken serverTransportToken;
			try
			{
				serverTransportToken = converter.convert(serverAuthToken);
			}
			catch (System.Exception exception)
			{
				// Failures thrown by the converter itself are wrapped with code -4, keeping them
				// apart from the missing converter (-3) and null result (-5) cases.
				Exception cause = ByteCodeHelper.MapException<Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (cause == null)
				{
					throw;
				}
				int code = -4;
				string message = "The registered auth token converter threw an exception during execution.";
				throw new RpcException(code, message, cause);
			}
			// A converter that returns null is treated as a failure, so callers never get a null
			// transport token from this method.
			if (serverTransportToken == null)
			{
				int code3 = -5;
				string message3 = "The registered auth token converter did not convert the server auth token.";
				throw new RpcException(code3, message3);
			}
			return serverTransportToken;
		}

		[LineNumberTable(new byte[]
		{
			160,
			105,
			114,
			146
		})]
		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException",
			"de.cyteren.com.rpc.RpcException"
		})]
		[Signature("<RpcInterface:Ljava/lang/Object;>(Ljava/lang/Class<TRpcInterface;>;TTransportToken;)TRpcInterface;")]
		public virtual object createRpcProxy(java.lang.Class rpcInterface, RpcTransportToken serverTransportToken)
		{
			Validate.notNull(rpcInterface, "rpcInterface=null", new object[0]);
			Validate.notNull(serverTransportToken, "serverTransportToken=null", new object[0]);
			// Passing null as the service name marks a proxy made directly for an interface rather
			// than for a named agent.
			return this.createRpcProxy(null, rpcInterface, serverTransportToken);
		}

		[LineNumberTable(new byte[]
		{
			53,
			104,
			104,
			104,
			140,
			143
		})]
		[Signature("()TTransportToken;")]
		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		public virtual RpcTransportToken getDefaultServerTransportToken()
		{
			// First check without the lock, second inside it, so that once the field is set
			// readers skip locking and concurrent first callers create the token at most once.
			if (this.defaultServerTransportToken == null)
			{
				lock (this)
				{
					if (this.defaultServerTransportToken == null)
					{
						this.defaultServerTransportToken = this.createDefaultServerTransportToken();
					}
				}
			}
			return this.defaultServerTransportToken;
		}

		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException",
			"de.cyteren.com.rpc.RpcException"
		})]
		[LineNumberTable(new byte[]
		{
			160,
			157,
			114,
			210,
			191,
			9,
			2,
			97,
			179,
			143,
			135
		})]
		[Signature("<RpcInterface:Ljava/lang/Object;X::Lde/cyteren/com/rpc/services/RpcAgent<TRpcInterface;>;>(Ljava/lang/String;Ljava/lang/Class<TX;>;TTransportToken;)TX;")]
		public virtual RpcAgent createRpcAgent(string serviceName, java.lang.Class agentClass, RpcTransportToken serverTransportToken)
		{
			// The interface to proxy is not known until the agent exists, so the agent must be
			// instantiated first and then asked for its proxy type.
			Validate.notNull(agentClass, "agent must not be null", new object[0]);
			Validate.notNull(serverTransportToken, "serverTransportToken=null", new object[0]);
			RpcAgent agent;
			try
			{
				// Requires a no-argument constructor usable from here; any failure, including one
				// thrown by that constructor, becomes an RpcException with code -7.
				agent = (RpcAgent)agentClass.newInstance(RpcClientBase.getCallerId());
			}
			catch (System.Exception exception)
			{
				Exception cause = ByteCodeHelper.MapException<Exception>(exception, ByteCodeHelper.MapFlags.None);
				if (cause == null)
				{
					throw;
				}
				int code = -7;
				string message = "Cannot instantiate agent";
				throw new RpcException(code, message, cause);
			}
			// The proxy's service name is the one given here, and the interface comes from the
			// agent; a class that is not an interface makes this throw IllegalArgumentException.
			object proxy = this.createRpcProxy(serviceName, agent.getProxyType(), serverTransportToken);
			agent.setProxy(proxy);
			return agent;
		}

		[LineNumberTable(new byte[]
		{
			160,
			191,
			114,
			146,
			136
		})]
		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException",
			"de.cyteren.com.rpc.RpcException"
		})]
		[Signature("<RpcInterface:Ljava/lang/Object;Agent::Lde/cyteren/com/rpc/services/RpcAgent<TRpcInterface;>;AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>(Ljava/lang/String;Ljava/lang/Class<TAgent;>;TAuthToken;)TAgent;")]
		public virtual RpcAgent createRpcAgent(string serviceName, java.lang.Class agentClass, RpcAuthToken serverAuthToken)
		{
			Validate.notNull(agentClass, "agentClass=null", new object[0]);
			Validate.notNull(serverAuthToken, "serverAuthToken=null", new object[0]);
			// The auth token is converted before the agent is instantiated, so a conversion error
			// means no agent instance is created.
			return this.createRpcAgent(serviceName, agentClass, this.convertAuthToken(serverAuthToken));
		}

		[LineNumberTable(new byte[]
		{
			159,
			176,
			104,
			139,
			139,
			139,
			135,
			199,
			139
		})]
		public RpcClientBase()
		{
			// All collections start empty; the listener is created last and bound to this instance
			// so the lifecycle callbacks reach this client's pending set.
			this.asynchronousExecutor = new AsynchronousExecutor();
			this._converter = new HashMap();
			this.requestInterceptors = new ArrayList();
			this.defaultServerTransportToken = null;
			this.defaultServerAuthToken = null;
			this.currentRequests = new HashSet();
			this.requestCallerEventListener = new RpcClientBase.RequestTrackingListener(this);
		}

		[Signature("(TTransportToken;)V")]
		public virtual void setDefaultServerTransportToken(RpcTransportToken defaultServerTransportToken)
		{
			this.defaultServerTransportToken = defaultServerTransportToken;
		}

		public virtual RpcAuthToken getDefaultServerAuthToken()
		{
			return this.defaultServerAuthToken;
		}

		public virtual void setDefaultServerAuthToken(RpcAuthToken defaultServerAuthToken)
		{
			this.defaultServerAuthToken = defaultServerAuthToken;
		}

		[Signature("<AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>(Lde/cyteren/com/rpc/common/authentication/RpcAuthTokenConverter<TTransportToken;TAuthToken;>;)V")]
		[LineNumberTable(new byte[]
		{
			100,
			114
		})]
		public virtual void unregisterAuthTokenConverter(RpcAuthTokenConverter converter)
		{
			// Removal is by auth type only, so whatever converter is currently registered for that
			// type is dropped, even if it is a different object from the argument.
			this._converter.remove(converter.getAuthType());
		}

		[LineNumberTable(new byte[]
		{
			160,
			232,
			104,
			177,
			103,
			99,
			172
		})]
		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException",
			"de.cyteren.com.rpc.RpcException"
		})]
		[Signature("<RpcInterface:Ljava/lang/Object;X::Lde/cyteren/com/rpc/services/RpcAgent<TRpcInterface;>;>(Ljava/lang/String;Ljava/lang/Class<TX;>;)TX;")]
		public virtual RpcAgent createRpcAgent(string serviceName, java.lang.Class agentClass)
		{
			// Same precedence as the single-argument createRpcProxy: default auth token first,
			// then the default transport token, otherwise error -6.
			if (this.defaultServerAuthToken != null)
			{
				return this.createRpcAgent(serviceName, agentClass, this.defaultServerAuthToken);
			}
			RpcTransportToken token = this.getDefaultServerTransportToken();
			if (token != null)
			{
				return this.createRpcAgent(serviceName, agentClass, token);
			}
			int code = -6;
			string message = "No defaultServerAuthToken or no defaultServerTransportToken have been set.";
			throw new RpcException(code, message);
		}

		[LineNumberTable(new byte[]
		{
			160,
			250,
			110,
			143
		})]
		[Signature("(Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestInterceptor<-TTransportToken;>;)V")]
		public virtual void addRpcRequestInterceptor(OutgoingRequestInterceptor interceptor)
		{
			// Duplicates, judged by equals, are ignored; new entries go to the front, so adding A
			// and then B yields the order [B, A].
			if (!this.requestInterceptors.contains(interceptor))
			{
				this.requestInterceptors.add(0, interceptor);
			}
		}

		[Signature("(Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestInterceptor<-TTransportToken;>;)V")]
		[LineNumberTable(new byte[]
		{
			161,
			4,
			109
		})]
		public virtual void removeRpcRequestInterceptor(OutgoingRequestInterceptor interceptor)
		{
			this.requestInterceptors.remove(interceptor);
		}

		[Signature("()Ljava/util/List<Lde/cyteren/com/rpc/client/interceptor/OutgoingRequestInterceptor<-TTransportToken;>;>;")]
		public virtual List getRequestInterceptors()
		{
			// Returns the live internal list, so changes made through it affect the interceptors
			// used by this client.
			return this.requestInterceptors;
		}

		[Signature("()Lde/cyteren/com/rpc/client/RpcExceptionConverter<-TTransportToken;>;")]
		public virtual RpcExceptionConverter getExceptionConverter()
		{
			return this.exceptionConverter;
		}

		[LineNumberTable(new byte[]
		{
			161,
			47,
			109,
			109,
			141,
			111
		})]
		[Throws(new string[]
		{
			"java.lang.InterruptedException"
		})]
		public virtual void waitForPendingRequests()
		{
			lock (this.currentRequests)
			{
				// The loop rechecks after every wakeup and returns only once the set is empty; an
				// interrupt surfaces as InterruptedException.
				while (!this.currentRequests.isEmpty())
				{
					global::java.lang.Object.instancehelper_wait(this.currentRequests);
				}
			}
		}

		[Throws(new string[]
		{
			"java.lang.InterruptedException"
		})]
		[LineNumberTable(new byte[]
		{
			161,
			59,
			109,
			109,
			140,
			111
		})]
		public virtual void waitForPendingRequests(long millis)
		{
			lock (this.currentRequests)
			{
				// Waits at most once and does not recheck: it returns after the timeout, after the
				// notify from removeRequest, or after any other wakeup, so requests may still be
				// pending on return. With zero millis, Object.wait waits without a time limit.
				if (!this.currentRequests.isEmpty())
				{
					global::java.lang.Object.instancehelper_wait(this.currentRequests, millis);
				}
			}
		}

		public virtual AsynchronousExecutor getAsynchronousExecutor()
		{
			return this.asynchronousExecutor;
		}

		internal static CallerID getCallerId()
		{
			// Created on first use and then reused for the reflective calls in this class.
			if (RpcClientBase.callerId == null)
			{
				RpcClientBase.callerId = new RpcClientBase.CallerIdImpl();
			}
			return RpcClientBase.callerId;
		}

		/// <summary>
		/// Links each RpcRequestCaller's events to the owning client's pending set: creation adds a
		/// request, while a return or an error removes it. The sending and finished events are
		/// deliberately ignored.
		/// </summary>
		[Signature("Ljava/lang/Object;Lde/cyteren/com/rpc/client/RpcRequestCaller$OutgoingRequestEventListener<TTransportToken;>;")]
		[EnclosingMethod(null, null, null)]
		internal class RequestTrackingListener : global::java.lang.Object, RpcRequestCaller.OutgoingRequestEventListener
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal RpcClientBase client;

			[LineNumberTable((ushort)49)]
			internal RequestTrackingListener(RpcClientBase client)
			{
				this.client = client;
			}

			[LineNumberTable(new byte[]
			{
				2,
				110
			})]
			[Signature("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
			public virtual void requestCreated(OutgoingRequest request)
			{
				// Adding on creation, before sending, means waitForPendingRequests also waits for
				// requests that have not gone out yet.
				this.client.addRequest(request);
			}

			[Signature("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
			public virtual void requestSending(OutgoingRequest request)
			{
			}

			[LineNumberTable(new byte[]
			{
				12,
				110
			})]
			[Signature("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
			public virtual void requestReturned(OutgoingRequest request)
			{
				// A request leaves the pending set on either a return or an error; requestFinished
				// does nothing, so it does not affect waiting.
				this.client.removeRequest(request);
			}

			[LineNumberTable(new byte[]
			{
				17,
				110
			})]
			[Signature("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
			public virtual void requestError(OutgoingRequest request)
			{
				this.client.removeRequest(request);
			}

			[Signature("(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
			public virtual void requestFinished(OutgoingRequest request)
			{
			}
		}

		/// <summary>
		/// Factory given to each RpcRequestCaller that defers to the client's abstract
		/// createOutgoingRequestProcessor. Whether processors are new or shared is therefore
		/// decided by the subclass.
		/// </summary>
		[Signature("Ljava/lang/Object;Lde/cyteren/com/rpc/client/OutgoingRequestProcessorFactory<TTransportToken;>;")]
		[EnclosingMethod(null, "getRequestProcessorFactory", "()Lde.cyteren.com.rpc.client.OutgoingRequestProcessorFactory;")]
		internal class RequestProcessorFactory : global::java.lang.Object, OutgoingRequestProcessorFactory
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal RpcClientBase client;

			[Signature("()Lde/cyteren/com/rpc/client/OutgoingRequestProcessor<TTransportToken;>;")]
			[LineNumberTable((ushort)206)]
			public virtual OutgoingRequestProcessor createOutgoingRequestProcessor()
			{
				return this.client.createOutgoingRequestProcessor();
			}

			[LineNumberTable((ushort)203)]
			internal RequestProcessorFactory(RpcClientBase client)
			{
				this.client = client;
			}
		}

		/// <summary>
		/// Empty CallerID subclass, created once by getCallerId and passed as the caller identity
		/// to the reflective calls above.
		/// </summary>
		private sealed class CallerIdImpl : CallerID
		{
			internal CallerIdImpl()
			{
			}
		}
	}
}
