/*
 * Serves file downloads to RPC clients in steps. initializeDownload looks up a file by id, creates
 * an OutgoingFileTransfer under a fresh random id and registers it with the timeout. After that,
 * continueDownload hands out one block per call, completeDownload sends the file end, and
 * cancelDownload aborts. Those three find the transfer by id in fileTransferRegistry and, once its
 * state is no longer RUNNING, unregister it. A FileTransferFailedException is logged at info level
 * and not rethrown, so the caller sees the transfer's state as it stands afterwards. Events reach
 * listeners through the distributor of eventsSupport, which each transfer receives as its
 * listener.
 */
namespace de.cyteren.com.rpc.services.filetransfer.service
{
    public class RpcFileDownloadImpl : global::java.lang.Object, global::de.cyteren.com.rpc.services.filetransfer.common.RpcFileDownload
    {
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final)]
        private static global::org.apache.logging.log4j.Logger log;

        /// <summary>
        /// Keeps the subscribed FileTransferEventListener instances; its events distributor is
        /// passed to every OutgoingFileTransfer created in initializeDownload.
        /// </summary>
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        [IKVM.Attributes.Signature("Lde/cyteren/com/rpc/common/events/EventsProviderSupport<Lde/cyteren/com/rpc/services/filetransfer/FileTransferEventListener;>;")]
        private global::de.cyteren.com.rpc.common.events.EventsProviderSupport eventsSupport;

        /// <summary>
        /// Looks up active outgoing transfers by id; initializeDownload adds entries and
        /// updateRegistry removes them once a transfer leaves RUNNING.
        /// </summary>
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        [IKVM.Attributes.Signature("Lde/cyteren/com/rpc/services/filetransfer/service/FileTransferRegistry<Lde/cyteren/com/rpc/services/filetransfer/common/OutgoingFileTransfer;>;")]
        private global::de.cyteren.com.rpc.services.filetransfer.service.FileTransferRegistry fileTransferRegistry;

        /// <summary>
        /// Optional source of downloadable files; while it is null, getFileRegistry falls back to
        /// RpcFileRegistry.DEFAULT.
        /// </summary>
        private global::de.cyteren.com.rpc.services.filetransfer.service.RpcFileRegistry fileRegistry;

        /// <summary>
        /// Passed unchanged to registerFileTransfer for each new transfer.
        /// </summary>
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private long timeout;

        [IKVM.Attributes.LineNumberTable(34)]
        static RpcFileDownloadImpl()
        {
            log = global::org.apache.logging.log4j.LogManager.getLogger(global::ikvm.@internal.ClassLiteral<RpcFileDownloadImpl>.Value);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 102, 104, 134 })]
        public virtual global::de.cyteren.com.rpc.services.filetransfer.service.RpcFileRegistry getFileRegistry()
        {
            // Passing null to setFileRegistry also restores the shared default.
            if (fileRegistry == null)
            {
                return global::de.cyteren.com.rpc.services.filetransfer.service.RpcFileRegistry.DEFAULT;
            }
            return fileRegistry;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 96, 109, 142 })]
        private void updateRegistry(global::de.cyteren.com.rpc.services.filetransfer.common.OutgoingFileTransfer outgoingFileTransfer)
        {
            // A transfer that is still RUNNING stays registered for the next continueDownload or
            // completeDownload call; any other state drops it.
            if (outgoingFileTransfer.getState() != global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.RUNNING)
            {
                fileTransferRegistry.unregisterFileTransfer(outgoingFileTransfer);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 187, 232, 55, 176, 235, 71, 103 })]
        public RpcFileDownloadImpl(long timeout)
        {
            // Typed to FileTransferEventListener, so initializeDownload can cast
            // getEventsDistributor to that interface.
            eventsSupport = new global::de.cyteren.com.rpc.common.events.EventsProviderSupport(global::ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener>.Value);
            fileTransferRegistry = new global::de.cyteren.com.rpc.services.filetransfer.service.FileTransferRegistry();
            this.timeout = timeout;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 0, 110 })]
        public virtual void addEventListener(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener listener)
        {
            eventsSupport.subscribeEvents(listener);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 4, 110 })]
        public virtual void removeEventListener(global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener listener)
        {
            eventsSupport.unsubscribeEvents(listener);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 13, 141, 99, 173, 119, 177, 108, 191, 5, 2, 97, 144, 109, 42 })]
        public virtual global::de.cyteren.com.rpc.services.filetransfer.common.InitializeDownloadResult initializeDownload(string fileId, global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.HashMethod hashMethod)
        {
            // An unknown fileId yields FILE_NOT_FOUND with a null id and null info, and no
            // transfer is created.
            global::de.cyteren.com.rpc.services.filetransfer.RpcFile file = getFileRegistry().getFile(fileId);
            if (file == null)
            {
                return new global::de.cyteren.com.rpc.services.filetransfer.common.InitializeDownloadResult(null, global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.FILE_NOT_FOUND, null);
            }
            // Each download gets a random UUID string as its id, which the client must send back
            // to continue, complete or cancel it.
            global::de.cyteren.com.rpc.services.filetransfer.common.OutgoingFileTransfer transfer = new global::de.cyteren.com.rpc.services.filetransfer.common.OutgoingFileTransfer(global::java.util.UUID.randomUUID().toString(), file, hashMethod, (global::de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener)eventsSupport.getEventsDistributor(), true);
            try
            {
                // If initializeTransfer throws, registerFileTransfer is skipped and the transfer
                // is never registered, so later calls with its id find nothing. The result still
                // carries the id, the state after the failure and the file info.
                transfer.initializeTransfer(file.getFile());
                fileTransferRegistry.registerFileTransfer(transfer, timeout);
            }
            catch (global::de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException e)
            {
                log.info("File download failed.", e);
            }
            return new global::de.cyteren.com.rpc.services.filetransfer.common.InitializeDownloadResult(transfer.getId(), transfer.getState(), file.getFileInfo());
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 37, 146, 99, 172, 130, 141, 103, 184, 2, 97, 176, 103 })]
        public virtual global::de.cyteren.com.rpc.services.filetransfer.common.ContinueDownloadResult continueDownload(string fileTransferId)
        {
            global::de.cyteren.com.rpc.services.filetransfer.common.OutgoingFileTransfer transfer = (global::de.cyteren.com.rpc.services.filetransfer.common.OutgoingFileTransfer)fileTransferRegistry.getFileTransfer(fileTransferId);
            if (transfer == null)
            {
                return new global::de.cyteren.com.rpc.services.filetransfer.common.ContinueDownloadResult(global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.UNKNOWN_TRANSFER, null);
            }
            global::de.cyteren.com.rpc.services.filetransfer.common.FileBlock block = null;
            // Only a RUNNING transfer produces a block; in any other state the result carries the
            // current state and a null block.
            if (global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.RUNNING == transfer.getState())
            {
                try
                {
                    // signalProgress runs only after a block was obtained; if getBlockToSend
                    // throws, no progress is signalled and block stays null.
                    block = transfer.getBlockToSend();
                    transfer.signalProgress();
                }
                catch (global::de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException e)
                {
                    log.info("File download failed.", e);
                }
            }
            // Runs after success and failure alike, so a transfer whose state changed during this
            // call leaves the registry before the result is returned.
            updateRegistry(transfer);
            return new global::de.cyteren.com.rpc.services.filetransfer.common.ContinueDownloadResult(transfer.getState(), block);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 62, 146, 99, 172, 130, 141, 103, 184, 2, 97, 176, 103 })]
        public virtual global::de.cyteren.com.rpc.services.filetransfer.common.CompleteDownloadResult completeDownload(string fileTransferId)
        {
            global::de.cyteren.com.rpc.services.filetransfer.common.OutgoingFileTransfer transfer = (global::de.cyteren.com.rpc.services.filetransfer.common.OutgoingFileTransfer)fileTransferRegistry.getFileTransfer(fileTransferId);
            if (transfer == null)
            {
                return new global::de.cyteren.com.rpc.services.filetransfer.common.CompleteDownloadResult(global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.UNKNOWN_TRANSFER, null);
            }
            global::de.cyteren.com.rpc.services.filetransfer.common.FileEnd fileEnd = null;
            // As in continueDownload, only a RUNNING transfer gets its end, and completeTransfer
            // is reached only if getEndToSend succeeds.
            if (global::de.cyteren.com.rpc.services.filetransfer.FileTransfer.State.RUNNING == transfer.getState())
            {
                try
                {
                    fileEnd = transfer.getEndToSend();
                    transfer.completeTransfer();
                }
                catch (global::de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException e)
                {
                    log.info("File download failed.", e);
                }
            }
            // Same cleanup as in continueDownload. fileEnd is null if the transfer was not RUNNING
            // or if the step threw.
            updateRegistry(transfer);
            return new global::de.cyteren.com.rpc.services.filetransfer.common.CompleteDownloadResult(transfer.getState(), fileEnd);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 87, 146, 99, 102, 137 })]
        public virtual void cancelDownload(string fileTransferId)
        {
            // An unknown id is ignored, and nothing is returned either way.
            global::de.cyteren.com.rpc.services.filetransfer.common.OutgoingFileTransfer transfer = (global::de.cyteren.com.rpc.services.filetransfer.common.OutgoingFileTransfer)fileTransferRegistry.getFileTransfer(fileTransferId);
            if (transfer != null)
            {
                // The transfer cancels itself and emits the event; updateRegistry then drops it if
                // the cancel moved it out of RUNNING.
                transfer.cancelFromClientAndSendEvent();
                updateRegistry(transfer);
            }
        }

        /// <summary>
        /// Affects only later initializeDownload calls; transfers already started keep the RpcFile
        /// they were created with.
        /// </summary>
        public virtual void setFileRegistry(global::de.cyteren.com.rpc.services.filetransfer.service.RpcFileRegistry fileRegistry)
        {
            this.fileRegistry = fileRegistry;
        }
    }
}
