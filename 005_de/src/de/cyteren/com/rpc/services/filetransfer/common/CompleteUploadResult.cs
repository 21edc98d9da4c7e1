/*
 * Value object that carries the transfer state the server reports when an upload is completed. The
 * annotations on the class and on its single field mark them for mapping by the RPC layer.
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
    public class CompleteUploadResult : java.lang.Object
    {
        [RpcValue(new object[] {
                    64, 
                    "Lde/cyteren/com/rpc/annotation/RpcValue;"})]
        private FileTransfer.State fileTransferState;
        
        [LineNumberTable(new byte[] {
                    159, 171, 104, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CompleteUploadResult(FileTransfer.State fileTransferState)
        {
            // Stores the state as given; null is not rejected.
            this.fileTransferState = fileTransferState;
        }
        
        public virtual FileTransfer.State getFileTransferState()
        {
            return this.fileTransferState;
        }

        // No-argument constructor. An instance created this way returns null from
        // getFileTransferState until its field is set by other means.
        [LineNumberTable(new byte[] { 159, 167, 136 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CompleteUploadResult()
        {
        }
    }
}
