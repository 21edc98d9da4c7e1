/*
 * Value object returned when a download starts. It holds an id for the transfer, its state, and a
 * FileInfo describing the file, and all three fields are marked as RPC values. Only the full
 * constructor normalises the id; the parameterless one leaves every field null.
 */
using de.cyteren.com.rpc.annotation;
using System;
using org.apache.commons.lang3;
using System.Runtime.CompilerServices;

namespace de.cyteren.com.rpc.services.filetransfer.common
{
    [global::de.cyteren.com.rpc.annotation.RpcValueObjectAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
    public class InitializeDownloadResult : java.lang.Object
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 181, 104, 108, 103, 103 })]
        public InitializeDownloadResult(string fileTransferId, FileTransfer.State fileTransferState, FileInfo fileInfo)
        {
            // trimToEmpty strips surrounding whitespace and maps null to an empty string, so " 42
            // " is stored as "42" and a null id never reaches the field through this constructor.
            this.fileTransferId = StringUtils.trimToEmpty(fileTransferId);
            this.fileTransferState = fileTransferState;
            this.fileInfo = fileInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 177, 136 })]
        public InitializeDownloadResult()
        {
        }

        public virtual FileTransfer.State getFileTransferState()
        {
            return fileTransferState;
        }

        public virtual FileInfo getFileInfo()
        {
            return fileInfo;
        }

        [global::de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
        private FileTransfer.State fileTransferState;

        [global::de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
        private FileInfo fileInfo;

        // Set only through the full constructor here, and always trimmed there.
        [global::de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
        private string fileTransferId;

        // Returns an empty string rather than null when the full constructor got null, but null
        // for an instance from the no-argument constructor.
        public virtual string getFileTransferId()
        {
            return fileTransferId;
        }
    }
}
