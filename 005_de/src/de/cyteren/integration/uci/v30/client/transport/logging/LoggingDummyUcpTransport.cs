using System.Runtime.CompilerServices;
using IKVM.Attributes;
using global::de.cyteren.com.rpc.common;
using global::de.cyteren.integration.uci.v30.client;
using global::java.lang;
using global::java.lang.reflect;
using global::org.apache.commons.logging;

namespace de.cyteren.integration.uci.v30.client.transport.logging
{
	/// <summary>
	/// Transport that connects to nothing: each call is written to the log at info level, and
	/// request proxies return null.
	/// </summary>
	public class LoggingDummyUcpTransport : global::java.lang.Object, UcpTransport
	{
		private readonly global::org.apache.commons.logging.Log log;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LoggingDummyUcpTransport(string loggerName)
		{
			// The logger name is this class's name, ".", loggerName, so several instances can log
			// under separate names.
			log = LogFactory.getLog(new StringBuilder().append(global::ikvm.@internal.ClassLiteral<LoggingDummyUcpTransport>.Value
				.getName())
				.append(".")
				.append(loggerName)
				.toString());
		}

		public virtual void close()
		{
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		public virtual void open()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void subscribeUcpTransportEvents(UcpTransportEvents listener)
		{
			// Messages begin with "." so they read as a method call appended to the logger name.
			log.info(new StringBuilder().append(".subscribeUcpTransportEvents(")
				.append(listener)
				.append(")")
				.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unsubscribeUcpTransportEvents(UcpTransportEvents listener)
		{
			log.info(new StringBuilder().append(".unsubscribeUcpTransportEvents(")
				.append(listener)
				.append(")")
				.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		public virtual void registerUcpEventListener(object listener, global::java.lang.Class eventsInterface)
		{
			// eventsInterface must not be null, since its name is read.
			log.info(new StringBuilder().append(".registerUcpEventListener(")
				.append(global::java.lang.Object.instancehelper_toString(listener))
				.append(", ")
				.append(eventsInterface.getName())
				.append(")")
				.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unregisterUcpEventListener(global::java.lang.Class eventsInterface)
		{
			log.info(new StringBuilder().append(".unregisterUcpEventListener(")
				.append(eventsInterface.getName())
				.append(")")
				.toString());
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object getUcpRequests(global::java.lang.Class requestsInterface)
		{
			// The proxy is defined in the current thread's context class loader and implements
			// only requestsInterface.
			return global::java.lang.reflect.Proxy.newProxyInstance(global::java.lang.Thread.currentThread().getContextClassLoader(), new global::java.lang.Class[1] { requestsInterface }, new LoggingInvocationHandler(this, requestsInterface));
		}

		/// <summary>
		/// Logs each call made on a request proxy through the owning transport's logger.
		/// </summary>
		internal class LoggingInvocationHandler : global::java.lang.Object, global::java.lang.reflect.InvocationHandler
		{
			internal readonly global::java.lang.Class requestsInterface;

			internal readonly LoggingDummyUcpTransport transport;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal LoggingInvocationHandler(LoggingDummyUcpTransport transport, global::java.lang.Class requestsInterface)
			{
				this.transport = transport;
				this.requestsInterface = requestsInterface;
			}

			[Throws(new string[] { "java.lang.Throwable" })]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual object invoke(object proxy, global::java.lang.reflect.Method method, object[] args)
			{
				// For interface "a.B" and method "dial" the line starts ".a.B.dial(".
				transport.log.info(new StringBuilder().append(".")
					.append(requestsInterface.getName())
					.append(".")
					.append(method.getName())
					.append("(")
					.append(LoggingUtils.rpcParametersToString(args))
					.append(")")
					.toString());
				// No request is sent; every method yields null.
				return null;
			}
		}
	}
}
