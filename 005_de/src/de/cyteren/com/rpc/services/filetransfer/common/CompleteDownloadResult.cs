/*
 * Value object for the end of a download. It pairs the transfer state with a FileEnd that holds
 * the whole-file digest. Both fields are marked as RPC values, and the no-argument constructor
 * leaves both null.
 */
using de.cyteren.com.rpc.annotation;
using System;

namespace de.cyteren.com.rpc.services.filetransfer.common
{



    [global::de.cyteren.com.rpc.annotation.RpcValueObjectAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
    public class CompleteDownloadResult : java.lang.Object
    {
        // Stores both arguments as given, with no null checks and no copying, so the FileEnd
        // passed in is shared with the caller.
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 175, 104, 103, 103 })]
        public CompleteDownloadResult(FileTransfer.State fileTransferState, FileEnd fileTransferEnd)
        {
            this.fileTransferState = fileTransferState;
            fileEnd = fileTransferEnd;
        }

        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 171, 136 })]
        public CompleteDownloadResult()
        {
        }

        // Returns null on an instance built by the no-argument constructor, unless something else
        // sets the field.
        public virtual FileTransfer.State getFileTransferState()
        {
            return fileTransferState;
        }

        // Returns the same FileEnd instance the constructor received, so its digest array is the
        // caller's own array.
        public virtual FileEnd getFileEnd()
        {
            return fileEnd;
        }

        [global::de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
        private FileTransfer.State fileTransferState;

        [global::de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
        private FileEnd fileEnd;
    }
}
