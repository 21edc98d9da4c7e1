/*
 * Value object for the server's answer to an upload request. It pairs the id that identifies the
 * transfer in later calls with the state the transfer starts in, and both fields are annotated for
 * mapping by the RPC layer.
 */
namespace de.cyteren.com.rpc.services.filetransfer.common
{
    using global::System.Runtime.CompilerServices;
    using global::IKVM.Attributes;
    using global::IKVM.Runtime;

    using de.cyteren.com.rpc.annotation;
    
    [RpcValueObject(new object[] {
                64, 
                "Lde/cyteren/com/rpc/annotation/RpcValueObject;"})]
    public class InitializeUploadResult : java.lang.Object
    {
        [RpcValue(new object[] {
                    64, 
                    "Lde/cyteren/com/rpc/annotation/RpcValue;"})]
        private string fileTransferId;
        
        // Starting state of the transfer, which callers can compare against states such as
        // rejected or running.
        [RpcValue(new object[] {
                    64, 
                    "Lde/cyteren/com/rpc/annotation/RpcValue;"})]
        private FileTransfer.State fileTransferState;
        
        [LineNumberTable(new byte[] {
                    159, 175, 104, 103, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitializeUploadResult(string fileTransferId, FileTransfer.State fileTransferState)
        {
            // Both values are stored as given; neither is checked for null or emptiness.
            this.fileTransferId = fileTransferId;
            this.fileTransferState = fileTransferState;
        }
        
        public virtual FileTransfer.State getFileTransferState()
        {
            return this.fileTransferState;
        }
        
        public virtual string getFileTransferId()
        {
            return this.fileTransferId;
        }

        // No-argument constructor. It leaves both fields null, so both getters return null until
        // the fields are set by other means.
        [LineNumberTable(new byte[] { 159, 171, 136 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitializeUploadResult()
        {
        }
    }
}
