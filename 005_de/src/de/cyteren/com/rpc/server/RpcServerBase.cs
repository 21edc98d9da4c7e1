/*
 * Manages the start and stop lifecycle of an RPC server whose actual transport work is done by
 * subclasses through startupImpl and shutdownImpl. A running flag, read and written only inside
 * methods that lock the instance, keeps each transition at most once per state. The class also
 * holds a registry and an optional authentication token converter; authentication counts as
 * enabled exactly when a converter is present. runAndWait blocks the caller until a JVM shutdown
 * hook releases a latch, while runAndReturn only registers a hook that stops the server at JVM
 * exit.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util.concurrent;
using org.apache.logging.log4j;
using Object = System.Object;

namespace de.cyteren.com.rpc.server
{
	/// <summary>
	/// Subclasses must supply startupImpl, shutdownImpl and getServerAddress; the base class
	/// handles state checks, logging and shutdown hooks.
	/// </summary>
	[Signature("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>Ljava/lang/Object;Lde/cyteren/com/rpc/server/RpcServer<TTransportToken;>;")]
	public abstract class RpcServerBase : global::java.lang.Object, RpcServer
	{
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::org.apache.logging.log4j.Logger log;

		/// <summary>
		/// Holds whatever setRegistry last stored; it stays null until then, and no method here
		/// checks it.
		/// </summary>
		protected internal RpcObjectRegistry processorRegistry;

		[Signature("Lde/cyteren/com/rpc/common/authentication/RpcAuthTokenConverter<-TTransportToken;+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;")]
		protected internal de.cyteren.com.rpc.common.authentication.RpcAuthTokenConverter authTokenConverter;

		/// <summary>
		/// startup, shutdown and isRunning lock the instance around this flag, so a caller never
		/// sees a half-finished transition.
		/// </summary>
		protected internal bool running;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(28)]
		public RpcServerBase()
		{
		}

		[LineNumberTable(new byte[]
		{
			60,
			104,
			111,
			102,
			103,
			145,
			145
		})]
		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		public virtual void shutdown()
		{
			// If shutdownImpl throws, the flag is never cleared, so the server still counts as
			// running and a later shutdown tries again.
			bool flag = this.running;
			if (flag)
			{
				RpcServerBase.log.debug("shutdown: Shutting down RPC server...");
				this.shutdownImpl();
				this.running = false;
				RpcServerBase.log.debug("shutdown: RPC server shut down.");
			}
			else
			{
				// Calling shutdown on a stopped server is not an error; it only logs at info
				// level.
				RpcServerBase.log.info("shutdown: RPC server is currently not running.");
			}
		}

		public virtual RpcObjectRegistry getRegistry()
		{
			return this.processorRegistry;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool isRunning()
		{
			return this.running;
		}

		public virtual void setRegistry(RpcObjectRegistry registry)
		{
			this.processorRegistry = registry;
		}

		[Signature("(Lde/cyteren/com/rpc/common/authentication/RpcAuthTokenConverter<-TTransportToken;+Lde/starfa" +
		           "ce/com/rpc/common/authentication/RpcAuthToken;>;)V")]
		public virtual void enableAuthentication(de.cyteren.com.rpc.common.authentication.RpcAuthTokenConverter authTokenConverter)
		{
			this.authTokenConverter = authTokenConverter;
		}

		[LineNumberTable(new byte[]
		{
			47,
			104,
			102,
			135
		})]
		[MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		public virtual void startup()
		{
			// A second startup call does nothing, and if startupImpl throws, running stays false.
			bool flag = !this.running;
			if (flag)
			{
				this.startupImpl();
				this.running = true;
			}
		}

		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		protected internal abstract void startupImpl();

		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		protected internal abstract void shutdownImpl();

		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract de.cyteren.com.rpc.common.RpcTransportToken getServerAddress();

		[Signature("()Lde/cyteren/com/rpc/common/authentication/RpcAuthTokenConverter<-TTransportToken" +
		           ";+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;")]
		public virtual de.cyteren.com.rpc.common.authentication.RpcAuthTokenConverter getAuthTokenConverter()
		{
			return this.authTokenConverter;
		}

		/// <summary>
		/// Because enableAuthentication(null) stores null, it has the same effect as
		/// disableAuthentication.
		/// </summary>
		public virtual bool isAuthenticationEnabled()
		{
			return this.authTokenConverter != null;
		}

		public virtual void disableAuthentication()
		{
			this.authTokenConverter = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			92,
			102,
			103,
			241,
			70,
			102,
			104
		})]
		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException",
			"java.lang.InterruptedException"
		})]
		public virtual void runAndWait()
		{
			// Startup runs before the hook is registered, so a startup failure throws without
			// leaving a hook behind.
			this.startup();
			// With a count of 1, the latch opens on the single countDown from the hook, which runs
			// only when the JVM shuts down.
			CountDownLatch countDownLatch = new CountDownLatch(1);
			java.lang.Runtime.getRuntime().addShutdownHook(new RpcServerBase.LatchReleaseHook(this, countDownLatch));
			// If this wait is interrupted, the exception propagates, so the server keeps running
			// and the hook stays registered to stop it later.
			countDownLatch.@await();
			this.shutdown();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			109,
			102,
			242,
			74
		})]
		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		public virtual void runAndReturn()
		{
			this.startup();
			// The caller goes on at once; the server stops only at JVM exit, or earlier through an
			// explicit shutdown call.
			java.lang.Runtime.getRuntime().addShutdownHook(new RpcServerBase.ShutdownHook(this));
		}

		[LineNumberTable(29)]
		static RpcServerBase()
		{
			// A single static logger serves this class and both hook classes.
			RpcServerBase.log = org.apache.logging.log4j.LogManager.getLogger(ikvm.@internal.ClassLiteral<RpcServerBase>.Value);
		}

		[SpecialName]
		[EnclosingMethod(null, "runAndWait", "()V")]
		internal class LatchReleaseHook : global::java.lang.Thread
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal CountDownLatch latch;

			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal RpcServerBase server;

			[LineNumberTable(new byte[]
			{
				97,
				109
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void run()
			{
				// Counting down first releases the thread blocked in runAndWait, which then calls
				// shutdown itself.
				this.latch.countDown();
				try
				{
					// The process ends once the hooks return, so the hook stops the server itself;
					// synchronized with the waiting thread's shutdown, it returns only after the
					// server is stopped, and whichever of the two comes second only logs.
					this.server.shutdown();
				}
				catch (RpcException ex)
				{
					// The hook thread has no caller to pass a failure to, so the exception is only
					// logged as a warning.
					RpcException value = ByteCodeHelper.MapException<RpcException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
					RpcServerBase.log.warn("runAndWait: Could not shutdown() this RpcServer.", value);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(144)]
			internal LatchReleaseHook(RpcServerBase server, CountDownLatch latch)
			{
				this.server = server;
				this.latch = latch;
			}
		}

		[SpecialName]
		[EnclosingMethod(null, "runAndReturn", "()V")]
		internal class ShutdownHook : global::java.lang.Thread
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal RpcServerBase server;

			[LineNumberTable(new byte[]
			{
				114,
				189,
				2,
				97,
				144
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void run()
			{
				try
				{
					// If shutdown was already called explicitly, this call finds the server
					// stopped and only logs.
					this.server.shutdown();
				}
				catch (RpcException ex)
				{
					RpcException value = ByteCodeHelper.MapException<RpcException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
					RpcServerBase.log.warn("runAndReturn: Could not shutdown() this RpcServer.", value);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(160)]
			internal ShutdownHook(RpcServerBase server)
			{
				this.server = server;
			}
		}
	}
}
