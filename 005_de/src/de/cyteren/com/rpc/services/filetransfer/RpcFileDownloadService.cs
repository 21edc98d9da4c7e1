/*
 * Exposes file downloads as an RPC service. The constructor creates an RpcFileDownloadImpl with
 * the given timeout and wraps it in one RpcObject that publishes the RpcFileDownload interface
 * methods under the namespace and required auth token type. register and unregister add and remove
 * that same object in a registry. Listener and file-registry calls are forwarded unchanged to the
 * implementation, which holds all the state.
 */
using System;
using System.Runtime.CompilerServices;
using global::de.cyteren.com.rpc.server;
using global::de.cyteren.com.rpc.services.filetransfer.common;
using global::de.cyteren.com.rpc.services.filetransfer.service;
using global::java.lang;
using global::IKVM.Attributes;
namespace de.cyteren.com.rpc.services.filetransfer
{
	public class RpcFileDownloadService : global::java.lang.Object, RpcService
	{
		/// <summary>
		/// Timeout used by the two-argument constructor. The value 30000 is passed to
		/// RpcFileDownloadImpl, which decides its unit.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static Long DEFAULT_RPC_CALL_TIMEOUT = Long.valueOf(30000L);

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private RpcFileDownloadImpl fileDownload;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Lde/cyteren/com/rpc/server/RpcObject<*>;")]
		private RpcObject fileDownloadRpcObject;

		[LineNumberTable(new byte[]
		{
			159, 184, 104, 108, 152
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;J)V")]
		public RpcFileDownloadService(string @namespace, Class requiredAuthType, long timeout)
		{
			this.fileDownload = new RpcFileDownloadImpl(timeout);
			// The RpcObject is built once and kept, so unregister removes exactly the instance
			// that register added.
			this.fileDownloadRpcObject = RpcObject.createRpcObjectWithInterfaceMethods(global::ikvm.@internal.ClassLiteral<RpcFileDownload>.Value, fileDownload, @namespace, requiredAuthType);
		}

		[LineNumberTable(new byte[] { 7, 116 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;)V")]
		public RpcFileDownloadService(string @namespace, Class requiredAuthType)
			: this(@namespace, requiredAuthType, DEFAULT_RPC_CALL_TIMEOUT.longValue())
		{
		}

		[LineNumberTable(new byte[] { 17, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addEventListener(FileTransferEventListener listener)
		{
			fileDownload.addEventListener(listener);
		}

		[LineNumberTable(new byte[] { 27, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void removeEventListener(FileTransferEventListener listener)
		{
			fileDownload.removeEventListener(listener);
		}

		[LineNumberTable(new byte[] { 35, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void register(RpcObjectRegistry registry)
		{
			registry.registerRpcObject(fileDownloadRpcObject);
		}

		[LineNumberTable(new byte[] { 43, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unregister(RpcObjectRegistry registry)
		{
			registry.unregisterRpcObject(fileDownloadRpcObject);
		}

		/// <summary>
		/// Forwards to the implementation's setFileRegistry. getFileRegistry reads it back from the
		/// same place, so this class holds no copy.
		/// </summary>
		[LineNumberTable(new byte[] { 53, 110 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setFileRegisty(RpcFileRegistry fileRegistry)
		{
			fileDownload.setFileRegistry(fileRegistry);
		}

		[LineNumberTable(112)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual RpcFileRegistry getFileRegistry()
		{
			return fileDownload.getFileRegistry();
		}
	}
}
