/*
 * Uploads a file in three phases over the RpcFileUpload proxy. initializeUpload yields the
 * transfer id and an initial state. continueUpload then sends blocks until the transferred byte
 * count reaches the file size, and completeUpload sends the end of the transfer for the server to
 * accept. An OutgoingFileTransfer tracks progress and reports to the listeners through the events
 * distributor. setProxy must be called before uploadFile, because uploadFile uses the proxy
 * directly.
 */
using de.cyteren.com.rpc.services.filetransfer.common;

namespace de.cyteren.com.rpc.services.filetransfer
{
	/// <summary>
	/// Client side of the upload service: sends a local file block by block through the
	/// RpcFileUpload proxy and returns it under the id the server gave it.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "de.cyteren.com.rpc.services.RpcAgent" })]
	public class RpcFileUploadAgent : global::java.lang.Object, RpcAgent
	{
		private RpcFileUpload fileUploadProxy;

		private de.cyteren.com.rpc.common.events.EventsProviderSupport eventsSupport = new de.cyteren.com.rpc.common.events.EventsProviderSupport(global::ikvm.@internal.ClassLiteral<FileTransferEventListener>.Value);

		public RpcFileUploadAgent()
		{
		}

		public virtual void addEventListener(FileTransferEventListener listener)
		{
			this.eventsSupport.subscribeEvents(listener);
		}

		public virtual void removeEventListener(FileTransferEventListener listener)
		{
			this.eventsSupport.unsubscribeEvents(listener);
		}

		public virtual global::java.lang.Class getProxyType()
		{
			return global::ikvm.@internal.ClassLiteral<RpcFileUpload>.Value;
		}

		public virtual void setProxy(object proxy)
		{
			if (this.fileUploadProxy != null)
			{
				throw new global::java.lang.IllegalStateException("The proxy for this RpcFileUploadAgent has allready been set.");
			}
			this.fileUploadProxy = (RpcFileUpload)proxy;
		}

		public virtual RpcFile uploadFile(string description, string fileName, string mimeType, global::java.io.File file)
		{
			org.apache.commons.lang3.Validate.notNull(file, "file=null", new object[0]);
			FileInfo fileInfo = new FileInfo(file, description, fileName, mimeType);
			FileTransfer.HashMethod hashMethod = FileTransfer.HashMethod.MD5;
			FileTransferEventListener listener = (FileTransferEventListener)this.eventsSupport.getEventsDistributor();
			InitializeUploadResult initializeUploadResult = this.fileUploadProxy.initializeUpload(fileInfo, hashMethod);
			string fileTransferId = initializeUploadResult.getFileTransferId();
			OutgoingFileTransfer transfer = new OutgoingFileTransfer(fileTransferId, new RpcFile(file, fileInfo), hashMethod, listener, false);
			// Any initial state other than IN_PROGRESS is reported as DENIED_BY_SERVER, before any
			// block is sent.
			if (initializeUploadResult.getFileTransferState() != FileTransfer.State.IN_PROGRESS)
			{
				transfer.failAndThrow(FileTransferFailedEvent.Codes.DENIED_BY_SERVER, "The file transfer request was not accepted by the server.");
			}
			try
			{
				transfer.initializeTransfer(file);
				// The size comes from FileInfo. For an empty file, 0 < 0 is false, so no block is
				// sent and completeUpload follows directly.
				while (transfer.getTransferredBytes() < fileInfo.getFileSize())
				{
					// The answer to every block is checked; any state other than IN_PROGRESS is
					// reported as ABORTED_BY_SERVER.
					if (this.fileUploadProxy.continueUpload(fileTransferId, transfer.getBlockToSend()).getFileTransferState() != FileTransfer.State.IN_PROGRESS)
					{
						transfer.failAndThrow(FileTransferFailedEvent.Codes.ABORTED_BY_SERVER, "The server aborted the file transfer.");
					}
					transfer.signalProgress();
				}
				// Only COMPLETED counts as success here; any other final state is reported as
				// FILE_CORRUPT.
				if (this.fileUploadProxy.completeUpload(fileTransferId, transfer.getEndToSend()).getFileTransferState() != FileTransfer.State.COMPLETED)
				{
					transfer.failAndThrow(FileTransferFailedEvent.Codes.FILE_CORRUPT, "The server did not accept the transferred file.");
				}
				transfer.completeTransfer();
			}
			catch (RpcRuntimeException e)
			{
				// On a failed RPC call the server is asked to cancel the transfer. An error from
				// cancelUpload is ignored, so the RPC failure is what gets reported.
				try
				{
					this.fileUploadProxy.cancelUpload(fileTransferId);
				}
				catch (global::java.lang.Exception)
				{
				}
				transfer.failAndThrow(FileTransferFailedEvent.Codes.RPC_EXCEPTION, "An exception occurred during an XML-RPC call.", e);
			}
			// The uploaded file is known on the server under the id of its transfer.
			return new RpcFile(fileTransferId, file, fileInfo);
		}
	}
}
