/*
 * Downloads a remote file by driving an RPC proxy through an initialize, continue and complete
 * sequence, and feeds each server reply into an IncomingFileTransfer that tracks the transfer's
 * state. The proxy is set once, through either the constructor or setProxy, and must be present
 * before downloadFile is called. The listeners added with addEventListener are reached through one
 * events distributor. That distributor is handed to every transfer the agent creates, including a
 * placeholder transfer that reports failures occurring before a transfer id exists. Client aborts
 * and RPC errors during the transfer trigger a best-effort cancel call to the server before the
 * failure is passed on.
 */
namespace de.cyteren.com.rpc.services.filetransfer
{
    using global::System.Runtime.CompilerServices;
    using global::IKVM.Attributes;
    using global::IKVM.Runtime;

    using de.cyteren.com.rpc.services.filetransfer.common;
    using de.cyteren.com.rpc.services;
    using de.cyteren.com.rpc.annotation;

    /// <summary>
    /// The generic signature marks this class as the RpcAgent for the RpcFileDownload proxy type,
    /// which matches what getProxyType returns.
    /// </summary>
    [Signature("Ljava/lang/Object;Lde/cyteren/com/rpc/services/RpcAgent<Lde/cyteren/com/rpc/" + 
        "services/filetransfer/common/RpcFileDownload;>;")]
    public class RpcFileDownloadAgent : java.lang.Object, RpcAgent
    {
        /// <summary>
        /// Class-wide logger, assigned in the static constructor and used only to record exceptions
        /// from the best-effort cancel call.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static org.apache.logging.log4j.Logger log;
        
        /// <summary>
        /// Server proxy. It stays null until setProxy runs, and setProxy refuses to replace it once
        /// it is non-null.
        /// </summary>
        private de.cyteren.com.rpc.services.filetransfer.common.RpcFileDownload fileDownloadProxy;
        
        /// <summary>
        /// Registry of subscribed listeners. Its distributor object is cast to
        /// FileTransferEventListener and given to each IncomingFileTransfer created here.
        /// </summary>
        [Signature("Lde/cyteren/com/rpc/common/events/EventsProviderSupport<Lde/cyteren/com/" + 
            "rpc/services/filetransfer/FileTransferEventListener;>;")]
        private de.cyteren.com.rpc.common.events.EventsProviderSupport eventsSupport;
        
        [LineNumberTable(new byte[] {
                    127, 110})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addEventListener(FileTransferEventListener listener)
        {
            this.eventsSupport.subscribeEvents(listener);
        }
        
        [LineNumberTable(new byte[] {
                    160, 73, 110})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void removeEventListener(FileTransferEventListener listener)
        {
            this.eventsSupport.unsubscribeEvents(listener);
        }
        
        [Throws(new string[] {
                    "de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException"})]
        [LineNumberTable(70)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RpcFile downloadFile(string fileId)
        {
            // Downloads without a hash method: the null is passed unchanged to the proxy and to
            // IncomingFileTransfer.
            return this.downloadFile(fileId, null);
        }
        
        [LineNumberTable(new byte[] {
                    114, 104, 144, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void setProxy(de.cyteren.com.rpc.services.filetransfer.common.RpcFileDownload proxy)
        {
            // Only the first assignment is allowed, so a second call throws IllegalStateException
            // even with the same proxy. Passing null leaves the field null, so a later call can
            // still set it.
            if (this.fileDownloadProxy != null)
            {
                string message = "The proxy for this RpcFileDownloadAgent has allready been set.";
                throw new java.lang.IllegalStateException(message);
            }
            this.fileDownloadProxy = proxy;
        }
        
        [Throws(new string[] {
                    "de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException"})]
        [LineNumberTable(new byte[] {
                    35, 191, 16, 111, 137, 111, 112, 146, 110, 205, 
                    110, 206, 135, 119, 143, 110, 110, 130, 119, 143, 
                    110, 142, 127, 39, 98, 106, 136, 122, 98, 104, 
                    207, 153, 98, 223, 12})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual RpcFile downloadFile(string fileId, FileTransfer.HashMethod hashMethod)
        {
            // Rejects a null or empty id through Validate before any RPC call is made.
            org.apache.commons.lang3.Validate.notEmpty(java.lang.CharSequence.Cast(fileId), "fileId=empty", new object[0]);
            try
            {
                // The server's reply supplies the transfer id used by every later proxy call,
                // along with the file info and the initial transfer state.
                InitializeDownloadResult initializeDownloadResult = this.fileDownloadProxy.initializeDownload(fileId, hashMethod);
                string fileTransferId = initializeDownloadResult.getFileTransferId();
                RpcFile rpcFile = new RpcFile(fileId, initializeDownloadResult.getFileInfo());
                IncomingFileTransfer incomingFileTransfer = new IncomingFileTransfer(fileTransferId, rpcFile, hashMethod, (FileTransferEventListener)this.eventsSupport.getEventsDistributor(), false);
                // A rejected request is reported as DENIED_BY_SERVER before any further proxy
                // call.
                if (initializeDownloadResult.getFileTransferState() == FileTransfer.State.REJECTED)
                {
                    incomingFileTransfer.failAndThrow(FileTransferFailedEvent.Codes.DENIED_BY_SERVER, "The file transfer request was not accepted by the server.");
                }
                // A non-running initial state is handed to the transfer before it is initialized;
                // a RUNNING state needs no update.
                if (initializeDownloadResult.getFileTransferState() != FileTransfer.State.RUNNING)
                {
                    incomingFileTransfer.setIncomingServerState(initializeDownloadResult.getFileTransferState());
                }
                try
                {
                    incomingFileTransfer.initializeTransfer();
                    // Pulls one block per call until all bytes have arrived or the state leaves
                    // RUNNING. The state from each reply is applied before its block is received.
                    while (!incomingFileTransfer.allBytesTransferred() && incomingFileTransfer.getState() == FileTransfer.State.RUNNING)
                    {
                        ContinueDownloadResult continueDownloadResult = this.fileDownloadProxy.continueDownload(fileTransferId);
                        incomingFileTransfer.setIncomingServerState(continueDownloadResult.getFileTransferState());
                        incomingFileTransfer.receiveBlock(continueDownloadResult.getFileBlock());
                    }
                    // completeDownload is called only when every byte arrived and the transfer is
                    // still running. Otherwise rpcFile is returned without that call.
                    if (incomingFileTransfer.allBytesTransferred() && incomingFileTransfer.getState() == FileTransfer.State.RUNNING)
                    {
                        CompleteDownloadResult completeDownloadResult = this.fileDownloadProxy.completeDownload(fileTransferId);
                        incomingFileTransfer.setIncomingServerState(completeDownloadResult.getFileTransferState());
                        incomingFileTransfer.completeTransfer(completeDownloadResult.getFileEnd());
                    }
                    return rpcFile;
                }
                catch (FileTransferFailedException ex)
                {
                    // Only client aborts cause a server-side cancel. Every other transfer failure
                    // is rethrown unchanged.
                    if (ex.getCode() == FileTransferFailedEvent.Codes.ABORTED_BY_CLIENT)
                    {
                        this.cancelDownloadSilently(incomingFileTransfer);
                    }
                    throw;
                }
                catch (RpcRuntimeException ex2)
                {
                    // An RPC error during the transfer first cancels on the server, then is
                    // reported through the transfer with code RPC_EXCEPTION.
                    this.cancelDownloadSilently(incomingFileTransfer);
                    incomingFileTransfer.failAndThrow(FileTransferFailedEvent.Codes.RPC_EXCEPTION, "An exception occurred during an XML-RPC call.", ex2);
                }
            }
            catch (RpcRuntimeException ex3)
            {
                // An RPC error from initializeDownload occurs before any transfer id or file info
                // exists. A throwaway transfer with a null id and null file is therefore built
                // just to report the RPC_EXCEPTION failure.
                new IncomingFileTransfer(null, null, hashMethod, (FileTransferEventListener)this.eventsSupport.getEventsDistributor(), false).failAndThrow(FileTransferFailedEvent.Codes.RPC_EXCEPTION, "An exception occurred during an XML-RPC call.", ex3);
            }
            // Reached only if failAndThrow returns without throwing.
            return null;
        }
        
        [LineNumberTable(new byte[] {
                    95, 191, 9, 2, 97, 144})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cancelDownloadSilently(IncomingFileTransfer incomingFile)
        {
            try
            {
                // Best effort: a Java exception from the cancel call is logged at info level and
                // swallowed, so it cannot replace the failure already being handled. Exceptions
                // that do not map to java.lang.Exception are rethrown.
                this.fileDownloadProxy.cancelDownload(incomingFile.getId());
            }
            catch (global::System.Exception ex2)
            {
                java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(ex2, ByteCodeHelper.MapFlags.None);
                if (ex == null)
                {
                    throw;
                }
                RpcFileDownloadAgent.log.info("Exception while cancelling file download.", ex);
            }
        }
        
        [LineNumberTable(new byte[] { 159, 188, 232, 58, 240, 72 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RpcFileDownloadAgent()
        {
            // Creates the listener registry for FileTransferEventListener and leaves the proxy
            // unset for a later setProxy call.
            this.eventsSupport = new de.cyteren.com.rpc.common.events.EventsProviderSupport(ikvm.@internal.ClassLiteral<FileTransferEventListener>.Value);
        }
        
        [LineNumberTable(new byte[] {
                    6, 232, 48, 240, 81, 105})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RpcFileDownloadAgent(de.cyteren.com.rpc.services.filetransfer.common.RpcFileDownload proxy)
        {
            this.eventsSupport = new de.cyteren.com.rpc.common.events.EventsProviderSupport(ikvm.@internal.ClassLiteral<FileTransferEventListener>.Value);
            // Goes through setProxy, so the set-once rule applies from construction onward.
            this.setProxy(proxy);
        }
        
        [Signature("()Ljava/lang/Class<Lde/cyteren/com/rpc/services/filetransfer/common/RpcFileDownload;>" +
            ";")]
        [LineNumberTable(156)]
        public virtual java.lang.Class getProxyType()
        {
            // Reports the proxy interface this agent drives.
            return ikvm.@internal.ClassLiteral<de.cyteren.com.rpc.services.filetransfer.common.RpcFileDownload>.Value;
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
        [LineNumberTable(33)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public virtual void setProxy(object obj)
        {
            // Untyped overload required by the generic RpcAgent contract. An object of the wrong
            // type fails the cast before the typed setProxy runs.
            this.setProxy(((de.cyteren.com.rpc.services.filetransfer.common.RpcFileDownload)obj));
        }
        
        [LineNumberTable(35)]
        static RpcFileDownloadAgent()
        {
            log = org.apache.logging.log4j.LogManager.getLogger(ikvm.@internal.ClassLiteral<de.cyteren.com.rpc.services.filetransfer.RpcFileDownloadAgent>.Value);
        }
    }
}
