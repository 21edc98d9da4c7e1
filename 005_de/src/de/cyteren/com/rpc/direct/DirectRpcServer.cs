/*
 * Runs an RPC server whose address is just its name. Startup registers this server's request
 * executor factory under that name in the shared registry returned by
 * DirectRpcRequestExecutorFactoryRegistry.getInstance(), and shutdown unregisters it again. The
 * nested factory builds each executor from the server's current processorRegistry and
 * authTokenConverter, which it reads through the static access methods.
 */
using ikvm.@internal;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.common.authentication;
using de.cyteren.com.rpc.server;
using java.lang;
using java.util;
using IKVM.Attributes;

namespace de.cyteren.com.rpc.direct
{
	[Signature("Lde/cyteren/com/rpc/server/RpcServerBase<Lde/cyteren/com/rpc/direct/DirectTransportToken;>;")]
	public partial class DirectRpcServer : RpcServerBase
	{
		/// <summary>
		/// Serves both as the key in the shared factory registry and as the content of the address
		/// token, so it must stay unchanged between startup and shutdown.
		/// </summary>
		private string serverName;

		/// <summary>
		/// Created once in the constructor, so startup and shutdown pass the registry the same
		/// factory instance together with the same name.
		/// </summary>
		private DirectRpcRequestExecutorFactory requestExecutorFactory;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void initializeClass()
		{
		}

		[LineNumberTable(48)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DirectRpcServer createWithServerName(string serverName)
		{
			return new DirectRpcServer(serverName);
		}

		[LineNumberTable(25)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static RpcObjectRegistry accessProcessorRegistry(DirectRpcServer server)
		{
			return server.processorRegistry;
		}

		[LineNumberTable(25)]
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		internal static RpcAuthTokenConverter accessAuthTokenConverter(DirectRpcServer server)
		{
			return server.authTokenConverter;
		}

		[LineNumberTable(new byte[]
		{
			1, 232, 56, 237, 73, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DirectRpcServer(string serverName)
		{
			// The factory is built before serverName is set. This does no harm, because the
			// factory only reads the server's fields later, when it creates an executor.
			this.requestExecutorFactory = new DirectRpcServer.DirectRpcRequestExecutorFactory(this, null);
			this.serverName = serverName;
		}

		[LineNumberTable(new byte[]
		{
			14, 134, 116
		})]
		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void registerRequestExecutorFactory()
		{
			DirectRpcRequestExecutorFactoryRegistry instance = DirectRpcRequestExecutorFactoryRegistry.getInstance();
			instance.registerExecutorFactoryWithName(this.requestExecutorFactory, this.serverName);
		}

		[LineNumberTable(new byte[]
		{
			28, 134, 116
		})]
		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void unregisterRequestExecutorFactory()
		{
			DirectRpcRequestExecutorFactoryRegistry instance = DirectRpcRequestExecutorFactoryRegistry.getInstance();
			instance.unregisterExecutorFactoryWithName(this.requestExecutorFactory, this.serverName);
		}

		[LineNumberTable(88)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override RpcTransportToken getServerAddress()
		{
			// Builds a new token on each call. The token carries nothing but the server name.
			return new DirectTransportToken(this.serverName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		[LineNumberTable(new byte[]
		{
			10, 104
		})]
		protected internal override void startupImpl()
		{
			// Makes the server reachable under its name.
			this.registerRequestExecutorFactory();
		}

		[Throws(new string[]
		{
			"de.cyteren.com.rpc.RpcException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			24, 104
		})]
		protected internal override void shutdownImpl()
		{
			// Removes the same factory and name pair that startup registered.
			this.unregisterRequestExecutorFactory();
		}

		[LineNumberTable(25)]
		[Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual RpcTransportToken __n964ee590c9f8e5e3dbe75a8f()
		{
			// Delegates to getServerAddress, so both methods return an equivalent token.
			return this.getServerAddress();
		}

		[HideFromJava]
		static DirectRpcServer()
		{
		}

		[Signature("Ljava/lang/Object;Lde/cyteren/com/rpc/server/RequestExecutorFactory<Lde/cyteren/com/rpc/direct/DirectTransportToken;>;")]
		[InnerClass(null, Modifiers.Private)]
		internal partial class DirectRpcRequestExecutorFactory : java.lang.Object, RequestExecutorFactory
		{
			/// <summary>
			/// The owning server. It is read each time an executor is created.
			/// </summary>
			private DirectRpcServer dbn;

			[LineNumberTable(33)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private DirectRpcRequestExecutorFactory(DirectRpcServer server)
			{
				this.dbn = server;
			}

			[Signature("()Lde/cyteren/com/rpc/server/RequestExecutor<Lde/cyteren/com/rpc/direct/DirectTransportToken;>;")]
			[LineNumberTable(new byte[]
			{
				159, 178, 102, 113, 113
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public virtual RequestExecutor createRpcRequestExecutor()
			{
				// Each call builds a new executor. The registry and converter are fetched at this
				// moment, so later executors see any values assigned to the server's fields after
				// startup.
				RequestExecutorImpl requestExecutorImpl = new RequestExecutorImpl();
				requestExecutorImpl.setServerObjectRegistry(DirectRpcServer.accessProcessorRegistry(this.dbn));
				requestExecutorImpl.setAuthTokenConverter(DirectRpcServer.accessAuthTokenConverter(this.dbn));
				return requestExecutorImpl;
			}

			/// <summary>
			/// The SyntheticAccess argument is ignored and may be null, as it is in the server
			/// constructor. This constructor only forwards to the private one.
			/// </summary>
			[Modifiers(Modifiers.Synthetic)]
			[LineNumberTable(33)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal DirectRpcRequestExecutorFactory(DirectRpcServer server, SyntheticAccess access) : this(server)
			{
			}
		}

		[SpecialName]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Super)]
		internal class SyntheticAccess : java.lang.Object
		{
			internal SyntheticAccess()
			{
				throw null;
			}
		}
	}
}
