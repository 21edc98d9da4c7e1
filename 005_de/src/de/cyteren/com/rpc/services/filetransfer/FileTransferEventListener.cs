/*
 * Declares four transfer callbacks; three receive the FileTransfer itself, while the failure
 * callback receives a FileTransferFailedEvent.
 */
namespace de.cyteren.com.rpc.services.filetransfer {
    public interface FileTransferEventListener {
        void fileTransferFailed(FileTransferFailedEvent ftfe);
        void fileTransferInitialized(FileTransfer ft);
        void fileTransferProgress(FileTransfer ft);
        void fileTransferCompleted(FileTransfer ft);
    }
}
