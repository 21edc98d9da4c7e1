/*
 * Builds a pair of file-transfer agents for one outgoing RPC request and uses them to turn file
 * parameters into ids and back. The static factory creates an instance only when the server-side
 * AutomaticFileTransfer reports that file transfer is enabled for the request's interface and
 * method; otherwise it returns null. The constructor binds a download agent and an upload agent to
 * namespaces derived from the request's method name, and gives both the request's transport token.
 * translateFileToFileId uploads an RpcFile and returns the server's id, and translateFileIdToFile
 * downloads by id; both wrap transfer failures in IllegalArgumentException.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;


#pragma warning disable 109, 1591

namespace de.cyteren.com.rpc.client
{
	public class AutomaticFileTransfer : global::java.lang.Object, global::de.cyteren.com.rpc.common.valuetranslation.FileTranslator
	{
		/// <summary>
		/// Upload agent used by translateFileToFileId and the upload listener methods; assigned
		/// once in the constructor.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
        private global::de.cyteren.com.rpc.services.filetransfer.RpcFileUploadAgent fileUploadAgent;

		/// <summary>
		/// Download agent used by translateFileIdToFile and the download listener methods; assigned
		/// once in the constructor.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
        private global::de.cyteren.com.rpc.services.filetransfer.RpcFileDownloadAgent fileDownloadAgent;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			0, 104, 103, 103, 135, 99, 43, 175, 99, 43, 
			175
		})]
		[Throws(new string[] {
			"de.cyteren.com.rpc.RpcException"
		})]
        [Signature("<TransportToken::Lde/cyteren/com/rpc/common/RpcTransportToken;>(Lde/cyteren/com/rpc/client/OutgoingRequest<TTransportToken;>;)V")]
        private AutomaticFileTransfer(global::de.cyteren.com.rpc.client.OutgoingRequest request)
            : base()
		{
			var methodName = request.getRpcMethodName();
			var transportToken = request.getTargetTransportToken();
            // The client is cast to RpcClient below, so a client of another RpcClientBase type
            // makes the cast throw before any agent exists.
            var _client = request.getRpcClient();
			
        	// Each agent gets its own namespace, computed from the method name by the server-side
        	// AutomaticFileTransfer, but both share the request's target transport token.
        	fileDownloadAgent = (global::de.cyteren.com.rpc.services.filetransfer.RpcFileDownloadAgent)((RpcClient)_client).createRpcAgent(global::de.cyteren.com.rpc.server.AutomaticFileTransfer.getFileDownloadNamespace(methodName), global::ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.services.filetransfer.RpcFileDownloadAgent>.Value, transportToken);
        	fileUploadAgent = (global::de.cyteren.com.rpc.services.filetransfer.RpcFileUploadAgent)((RpcClient)_client).createRpcAgent(global::de.cyteren.com.rpc.server.AutomaticFileTransfer.getFileUploadNamespace(methodName), global::ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.services.filetransfer.RpcFileUploadAgent>.Value, transportToken);
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			26, 146, 110
		})]
		public virtual void addFileDownloadEventListener(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener listener)
		{
			// Validate.notNull throws NullPointerException with this message, so a null listener
			// never reaches the agent.
			global::org.apache.commons.lang3.Validate.notNull((object)listener, "listener=null", new object[0]);
			fileDownloadAgent.addEventListener(listener);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			20, 146, 110
		})]
		public virtual void addFileUploadEventListener(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener listener)
		{
			global::org.apache.commons.lang3.Validate.notNull((object)listener, "listener=null", new object[0]);
			fileUploadAgent.addEventListener(listener);
		}

		/// <summary>
		/// Because the constructor is private, this is the only way to get an instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			159, 182, 115, 103, 103, 103, 130
		})]
		[Throws(new string[] {
			"de.cyteren.com.rpc.RpcException"
		})]
        [Signature("(Lde/cyteren/com/rpc/client/OutgoingRequest<*>;Lde/cyteren/com/rpc/services/filetransfer/FileTransferEventListener;Lde/cyteren/com/rpc/services/filetransfer/FileTransferEventListener;)Lde/cyteren/com/rpc/client/AutomaticFileTransfer;")]
        public static global::de.cyteren.com.rpc.client.AutomaticFileTransfer createAutomaticFileTransferForRequest(global::de.cyteren.com.rpc.client.OutgoingRequest request, global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener downloadListener, global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener uploadListener)
		{
            // When this check fails the result is null, so callers must handle a missing transfer
            // object.
            if (global::de.cyteren.com.rpc.server.AutomaticFileTransfer.isFileTransferEnabledForMethod(request.getRpcInterface(), request.getRpcMethod()))
            {
            	AutomaticFileTransfer fileTransfer = new AutomaticFileTransfer(request);
            	// Both listeners must be non-null: the add methods reject null, and they run after
            	// both agents have already been created.
            	fileTransfer.addFileDownloadEventListener(downloadListener);
            	fileTransfer.addFileUploadEventListener(uploadListener);
            	return fileTransfer;
            }
            else
            {
            	return null;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			14, 146, 110
		})]
		public virtual void removeFileUploadEventListener(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener listener)
		{
			global::org.apache.commons.lang3.Validate.notNull((object)listener, "listener=null", new object[0]);
			fileUploadAgent.removeEventListener(listener);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			32, 146, 110
		})]
		public virtual void removeFileDownloadEventListener(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener listener)
		{
			global::org.apache.commons.lang3.Validate.notNull((object)listener, "listener=null", new object[0]);
			fileDownloadAgent.removeEventListener(listener);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			43, 99, 166, 135, 115, 43, 135, 124, 97
		})]
		public virtual string translateFileToFileId(global::de.cyteren.com.rpc.services.filetransfer.RpcFile rpcFile)
		{
            // A null file becomes the empty string, which translateFileIdToFile maps back to null.
            if ((object)rpcFile == null)
            {
            	return "";
            }
            else
            {
            	var info = rpcFile.getFileInfo();
            	try
            	{
            		// Sends the description, file name, MIME type and content; the returned
            		// RpcFile replaces the local one, and its id is what the request carries in
            		// place of the file.
            		rpcFile = fileUploadAgent.uploadFile(info.getDescription(), info.getFileName(), info.getMimeType(), rpcFile.getFile());
            		return rpcFile.getId();
            	}
            	catch(global::de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException e)
            	{
            		// Upload failures surface as IllegalArgumentException with the transfer
            		// exception as cause.
            		throw new global::java.lang.IllegalArgumentException("Could not upload file in method parameter to the server.", (global::System.Exception)e);
            	}
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {
			63, 120, 194, 127, 3, 98
		})]
		public virtual global::de.cyteren.com.rpc.services.filetransfer.RpcFile translateFileIdToFile(string fileId)
		{
			// StringUtils.isEmpty is true for both null and "", so either yields a null file.
			if (global::org.apache.commons.lang3.StringUtils.isEmpty(global::java.lang.CharSequence.Cast(fileId)))
            {
            	return null;
            }
            else
            {
            	try
            	{
            		// The downloaded RpcFile is returned exactly as the agent produced it.
            		return fileDownloadAgent.downloadFile(fileId);
            	}
            	catch(global::de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException e)
            	{
            		// The message includes the id, e.g. "A file with the id 42 could not be
            		// retrieved from the server."
            		throw new global::java.lang.IllegalArgumentException(new global::java.lang.StringBuilder().append("A file with the id ").append(fileId).append(" could not be retrieved from the server.").toString(), (global::System.Exception)e);
            	}
            }
        }
	}
}
