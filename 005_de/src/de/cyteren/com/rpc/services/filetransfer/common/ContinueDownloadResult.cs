/*
 * Value object for one step of a download in progress. It holds the current transfer state plus
 * the next FileBlock, which carries a chunk of data and that chunk's digest. Both fields are
 * marked as RPC values; the parameterless constructor leaves them null.
 */
using de.cyteren.com.rpc.annotation;
using System;
using System.Runtime.CompilerServices;

namespace de.cyteren.com.rpc.services.filetransfer.common
{
    [global::de.cyteren.com.rpc.annotation.RpcValueObjectAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
    public class ContinueDownloadResult : java.lang.Object
    {
        // Keeps references only, so the FileBlock and its byte arrays are shared with the caller;
        // changing those arrays afterwards changes what this result carries.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 175, 104, 103, 103 })]
        public ContinueDownloadResult(FileTransfer.State fileTransferState, FileBlock fileTransferBlock)
        {
            this.fileTransferState = fileTransferState;
            fileBlock = fileTransferBlock;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 171, 136 })]
        public ContinueDownloadResult()
        {
        }

        // Null for an instance made by the no-argument constructor unless the field is set another
        // way.
        public virtual FileTransfer.State getFileTransferState()
        {
            return fileTransferState;
        }

        // Hands back the stored FileBlock itself, not a copy.
        public virtual FileBlock getFileBlock()
        {
            return fileBlock;
        }

        [global::de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
        private FileTransfer.State fileTransferState;

        [global::de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
        private FileBlock fileBlock;
    }
}
