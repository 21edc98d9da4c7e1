/*
 * Exposes file uploads as an RPC service built around one RpcFileUploadImpl. A private constructor
 * picks the interface the RPC object publishes: RpcFileUpload backed directly by the
 * implementation, or RpcFiletransferLegacy backed by an RpcFiletransferLegacyAdapter around it.
 * Public constructors always choose RpcFileUpload. Only the obsolete static
 * createWithOldRpcInterface factories choose the legacy one. register, unregister and the listener
 * methods act on that single RpcObject and implementation, whichever interface was chosen.
 */
using System;
using System.Runtime.CompilerServices;
using global::de.cyteren.com.rpc.services.filetransfer.common;
using global::de.cyteren.com.rpc.services.filetransfer.service;
using global::java.lang;
using global::IKVM.Attributes;
namespace de.cyteren.com.rpc.services.filetransfer
{
	public class RpcFileUploadService : global::java.lang.Object, RpcService
	{
		/// <summary>
		/// Used when no timeout is given, by the two-argument constructor and the matching factory.
		/// The value is passed to RpcFileUploadImpl, which decides its unit.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Long DEFAULT_RPC_CALL_TIMEOUT = Long.valueOf(30000L);

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private RpcFileUploadImpl fileUpload;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Lde/cyteren/com/rpc/server/RpcObject<*>;")]
		private global::de.cyteren.com.rpc.server.RpcObject fileUploadRpcObject;

		/// <summary>
		/// Delegates with the flag false, so this public path never publishes the legacy interface.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 188, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;J)V")]
		public RpcFileUploadService(string @namespace, Class requiredAuthType, long timeout)
			: this(@namespace, requiredAuthType, timeout, false)
		{
		}

		/// <summary>
		/// Same as the three-argument constructor, except that it publishes RpcFiletransferLegacy
		/// instead of RpcFileUpload.
		/// </summary>
		[Obsolete]
		[LineNumberTable(66)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Deprecated]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;J)Lde/cyteren/com/rpc/services/filetransfer/RpcFileUploadService;")]
		public static RpcFileUploadService createWithOldRpcInterface(string @namespace, Class requiredAuthType, long timeout)
		{
			return new RpcFileUploadService(@namespace, requiredAuthType, timeout, true);
		}

		[LineNumberTable(new byte[]
		{
			159, 123, 99, 104, 108, 99, 191, 5, 184
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;JZ)V")]
		private RpcFileUploadService(string @namespace, Class requiredAuthType, long timeout, bool useOldRpcInterface)
		{
			// The implementation is created before the branch, so both variants use the same
			// object, and listeners added later reach it in either case.
			this.fileUpload = new RpcFileUploadImpl(timeout);
			if (useOldRpcInterface)
			{
				Class objectClass = global::ikvm.@internal.ClassLiteral<RpcFiletransferLegacy>.Value;
				// The adapter sits between the legacy interface methods and fileUpload. Clients of
				// this namespace see only RpcFiletransferLegacy's methods.
				this.fileUploadRpcObject = de.cyteren.com.rpc.server.RpcObject.createRpcObjectWithInterfaceMethods(objectClass, new RpcFiletransferLegacyAdapter(fileUpload), @namespace, requiredAuthType);
			}
			else
			{
				this.fileUploadRpcObject = de.cyteren.com.rpc.server.RpcObject.createRpcObjectWithInterfaceMethods(global::ikvm.@internal.ClassLiteral<RpcFileUpload>.Value, fileUpload, @namespace, requiredAuthType);
			}
		}

		/// <summary>
		/// Applies the default timeout through the three-argument constructor, which in turn passes
		/// false for the legacy flag.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			9, 116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;)V")]
		public RpcFileUploadService(string @namespace, Class requiredAuthType)
			: this(@namespace, requiredAuthType, DEFAULT_RPC_CALL_TIMEOUT.longValue())
		{
		}

		[LineNumberTable(72)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Obsolete]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;)Lde/cyteren/com/rpc/services/filetransfer/RpcFileUploadService;")]
		[Deprecated]
		public static RpcFileUploadService createWithOldRpcInterface(string @namespace, Class requiredAuthType)
		{
			return new RpcFileUploadService(@namespace, requiredAuthType, DEFAULT_RPC_CALL_TIMEOUT.longValue(), true);
		}

		[LineNumberTable(new byte[] { 45, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addEventListener(FileTransferEventListener listener)
		{
			fileUpload.addEventListener(listener);
		}

		[LineNumberTable(new byte[] { 55, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeEventListener(FileTransferEventListener listener)
		{
			fileUpload.removeEventListener(listener);
		}

		/// <summary>
		/// Registers the object chosen at construction. One instance publishes only one of the two
		/// interfaces.
		/// </summary>
		[LineNumberTable(new byte[] { 63, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void register(global::de.cyteren.com.rpc.server.RpcObjectRegistry registry)
		{
			registry.registerRpcObject(fileUploadRpcObject);
		}

		[LineNumberTable(new byte[] { 71, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unregister(global::de.cyteren.com.rpc.server.RpcObjectRegistry registry)
		{
			registry.unregisterRpcObject(fileUploadRpcObject);
		}
	}
}
