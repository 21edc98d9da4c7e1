using de.cyteren.com.rpc.annotation;
using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.services.filetransfer;

namespace de.cyteren.com.rpc.server
{
	/// <summary>
	/// Server side of the automatic file transfer of one RPC method: files in its parameters are
	/// uploaded by the client to an upload service, files in its return value are offered to the
	/// client by a download service; both services live in namespaces derived from the method name.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "de.cyteren.com.rpc.common.valuetranslation.FileTranslator" })]
	public class AutomaticFileTransfer : global::java.lang.Object, de.cyteren.com.rpc.common.valuetranslation.FileTranslator
	{
		private RpcFileUploadService uploadService;

		private RpcFileDownloadService downloadService;

		private services.filetransfer.service.RpcFileRegistry fileRegistry = new services.filetransfer.service.RpcFileRegistry();

		private global::java.util.Map uploadedFiles = new global::java.util.concurrent.ConcurrentHashMap();

		public AutomaticFileTransfer(string rpcMethodName, global::java.lang.Class requiredAuthType)
		{
			this.uploadService = new RpcFileUploadService(getFileUploadNamespace(rpcMethodName), requiredAuthType);
			this.uploadService.addEventListener(new UploadListener(this));
			this.downloadService = new RpcFileDownloadService(getFileDownloadNamespace(rpcMethodName), requiredAuthType);
			this.downloadService.setFileRegisty(this.fileRegistry);
		}

		public static string getFileUploadNamespace(string rpcMethodName)
		{
			return rpcMethodName + ".fileUpload";
		}

		public static string getFileDownloadNamespace(string rpcMethodName)
		{
			return rpcMethodName + ".fileDownload";
		}

		/// <summary>
		/// True when the method or its interface carries RpcValueTranslation with
		/// automaticFileTransfer.
		/// </summary>
		public static bool isFileTransferEnabledForMethod(global::java.lang.Class rpcInterface, global::java.lang.reflect.Method rpcMethod)
		{
			RpcValueTranslation translation = (RpcValueTranslation)ReflectionUtils.findRpcAnnotation(global::ikvm.@internal.ClassLiteral<RpcValueTranslation>.Value, rpcInterface, rpcMethod);
			return translation != null && translation.value() && translation.automaticFileTransfer();
		}

		public virtual global::java.util.List getRpcServices()
		{
			global::java.util.ArrayList services = new global::java.util.ArrayList();
			services.add(this.uploadService);
			services.add(this.downloadService);
			return services;
		}

		/// <summary>
		/// Offers a returned file for download and gives its id to the client.
		/// </summary>
		public virtual string translateFileToFileId(RpcFile rpcFile)
		{
			return rpcFile == null ? "" : this.fileRegistry.registerFile(rpcFile);
		}

		/// <summary>
		/// The file the client uploaded under this id before the call.
		/// </summary>
		public virtual RpcFile translateFileIdToFile(string fileId)
		{
			if (org.apache.commons.lang3.StringUtils.isEmpty(global::java.lang.CharSequence.Cast(fileId)))
			{
				return null;
			}
			RpcFile rpcFile = (RpcFile)this.uploadedFiles.remove(fileId);
			if (rpcFile == null)
			{
				throw new global::java.lang.IllegalArgumentException("No file has been uploaded with the id " + fileId);
			}
			return rpcFile;
		}

		private sealed class UploadListener : FileTransferEventListenerHelper
		{
			private AutomaticFileTransfer owner;

			internal UploadListener(AutomaticFileTransfer owner)
			{
				this.owner = owner;
			}

			public override void fileTransferCompleted(FileTransfer fileTransfer)
			{
				this.owner.uploadedFiles.put(fileTransfer.getId(), fileTransfer.getRpcFile());
			}
		}
	}
}
