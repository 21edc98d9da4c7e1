/*
 * Sends a local file in fixed-size blocks as the outgoing side of a transfer. initializeTransfer
 * opens the file and both digests. getBlockToSend is then called repeatedly to read the next
 * block, getEndToSend returns the whole-file digest once the expected size has been sent, and
 * completeTransfer releases resources. Two digests run side by side: transferDigest hashes each
 * block on its own, while the OutgoingFile stream digest accumulates over the whole file. Byte
 * counting, state and failure reporting come from FileTransferBase, and the expected size comes
 * from the RpcFile's file info.
 */
namespace de.cyteren.com.rpc.services.filetransfer.common
{
    using global::System.Runtime.CompilerServices;
    using global::IKVM.Attributes;
    using global::IKVM.Runtime;

    public class OutgoingFileTransfer : FileTransferBase
    {
        /// <summary>
        /// Block size in bytes, 32768, set in the constructor and used to size dataBuffer.
        /// </summary>
        public int BUFFER_SIZE;
        
        private OutgoingFile outgoingFile;
        
        private java.security.MessageDigest transferDigest;
        
        /// <summary>
        /// Reused for every block and set to null by cleanUp.
        /// </summary>
        private byte[] dataBuffer;

        public OutgoingFileTransfer(string id, de.cyteren.com.rpc.services.filetransfer.RpcFile rpcFile, de.cyteren.com.rpc.services.filetransfer.FileTransfer.HashMethod hashMethod, de.cyteren.com.rpc.services.filetransfer.FileTransferEventListener listener, bool serverSide)
            : base(id, rpcFile, hashMethod, listener, serverSide)
        {
            this.BUFFER_SIZE = 32768;
            this.outgoingFile = new OutgoingFile();
            this.dataBuffer = new byte[this.BUFFER_SIZE];
        }
        
        [Throws(new string[] {
                    "de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException"})]
        [LineNumberTable(new byte[] {
                    159, 187, 102, 102, 105})]
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public virtual void initializeTransfer(java.io.File file)
        {
            // Order matters: base initialization comes first, then the per-block digest, then
            // opening the file, whose size is checked against the expected size last.
            this.initialize();
            this.initializeTransferDigest();
            this.initializeFileIO(file);
        }
        
        [Throws(new string[] {
                    "de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException"})]
        [LineNumberTable(new byte[] {
                    22, 120, 172, 130, 223, 5, 226, 61, 97, 119, 
                    48, 165, 110, 122, 119, 47, 165, 104, 114})]
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public virtual FileBlock getBlockToSend()
        {
            // Asking for a block after the expected size has been reached is reported as
            // FILE_CORRUPT.
            if (this.getTransferredBytes() >= this.getRpcFile().getFileInfo().getFileSize())
            {
                this.failAndThrow(FileTransferFailedEvent.Codes.FILE_CORRUPT, "Cannot read more data from file, everything has been sent.");
            }
            int num = 0;
            try
            {
                num = this.outgoingFile.read(this.dataBuffer);
            }
            catch (java.io.IOException ex)
            {
                this.failAndThrow(FileTransferFailedEvent.Codes.FILE_IO_FAILURE, new java.lang.StringBuilder().append("Could not read from outgoing file ").append(this.outgoingFile.getName()).toString(), ex);
            }
            // A zero-byte read, or a short read that still leaves the expected size unreached,
            // means the file holds less data than announced. Example: with a size of 40000 and
            // 32768 already sent, a read of 7232 reaches exactly 40000 and passes, while a read of
            // 5000 reaches only 37768 and fails.
            if (num == 0 || (num < this.dataBuffer.Length && this.getTransferredBytes() + (long)num < this.getRpcFile().getFileInfo().getFileSize()))
            {
                this.failAndThrow(FileTransferFailedEvent.Codes.FILE_CORRUPT, new java.lang.StringBuilder().append("Cannot read remaining data to send from file ").append(this.outgoingFile.getName()).toString());
            }
            this.incrementTransferredBytes(num);
            // digest() resets transferDigest afterwards, so each block's hash covers only that one
            // call.
            byte[] rangeData = this.transferDigest.digest(this.dataBuffer);
            return new FileBlock(this.dataBuffer, rangeData);
        }
        
        [Throws(new string[] {
                    "de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException"})]
        [LineNumberTable(new byte[] {
                    44, 120, 172, 130, 222, 226, 61, 97, 119, 48, 
                    165})]
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public virtual FileEnd getEndToSend()
        {
            // Ending before the expected byte count has been sent is reported as FILE_CORRUPT.
            if (this.getTransferredBytes() < this.getRpcFile().getFileInfo().getFileSize())
            {
                this.failAndThrow(FileTransferFailedEvent.Codes.FILE_CORRUPT, "Trying to end transfer before everything has been sent.");
            }
            byte[] rangeData = null;
            try
            {
                // Closes the stream and returns the digest over everything read through it, which
                // becomes the hash carried by the end marker.
                rangeData = this.outgoingFile.closeAndComputeDigest();
            }
            catch (java.io.IOException ex)
            {
                this.failAndThrow(FileTransferFailedEvent.Codes.FILE_IO_FAILURE, new java.lang.StringBuilder().append("Could not close outgoing file ").append(this.outgoingFile.getName()).toString(), ex);
            }
            return new FileEnd(rangeData);
        }
        
        [LineNumberTable(new byte[] {
                    59, 102, 104})]
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public virtual void completeTransfer()
        {
            // Releases the file and buffer before the transfer is marked complete.
            this.cleanUp();
            this.complete();
        }
        
        [LineNumberTable(new byte[] {
                    14, 223, 9, 226, 61, 97, 173})]
        [Throws(new string[] {
                    "de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException"})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initializeTransferDigest()
        {
            try
            {
                // The hash method's enum name is used directly as the algorithm name, so it must
                // be a name MessageDigest recognizes. An unknown name is reported as
                // FILE_IO_FAILURE.
                this.transferDigest = java.security.MessageDigest.getInstance(this.getHashMethod().name());
            }
            catch (java.security.NoSuchAlgorithmException ex)
            {
                this.failAndThrow(FileTransferFailedEvent.Codes.FILE_IO_FAILURE, "Could not create message digest for data transfer.", ex);
            }
        }
        
        [Throws(new string[] {
                    "de.cyteren.com.rpc.services.filetransfer.FileTransferFailedException"})]
        [LineNumberTable(new byte[] {
                    2, 223, 15, 226, 61, 97, 114, 48, 165, 127, 
                    14, 127, 5, 21, 165})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initializeFileIO(java.io.File file)
        {
            try
            {
                // Open failures, such as a missing file or an unknown algorithm, become
                // FILE_IO_FAILURE. Exceptions that do not map to java.lang.Exception are rethrown.
                this.outgoingFile.openWithDigestName(this.getHashMethod().name(), file);
            }
            catch (global::System.Exception ex2)
            {
                java.lang.Exception ex = ByteCodeHelper.MapException<java.lang.Exception>(ex2, ByteCodeHelper.MapFlags.None);
                if (ex == null)
                {
                    throw;
                }
                this.failAndThrow(FileTransferFailedEvent.Codes.FILE_IO_FAILURE, new java.lang.StringBuilder().append("Could not open file for reading ").append(file.getAbsolutePath()).toString(), ex);
            }
            // If the size on disk differs from the announced size, Validate throws
            // IllegalArgumentException instead of reporting a transfer failure.
            org.apache.commons.lang3.Validate.isTrue(this.outgoingFile.getSize() == this.getRpcFile().getFileInfo().getFileSize(), new java.lang.StringBuilder().append("Illegal file size. Expected ").append(this.getRpcFile().getFileInfo().getFileSize()).append(" but actual ").append(this.outgoingFile.getSize()).toString(), new object[0]);
        }
        
        [LineNumberTable(new byte[] {
                    73, 107, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cleanUp()
        {
            // closeSilently ignores a stream that was never opened, so cleanup also works after a
            // failed initialization.
            this.outgoingFile.closeSilently();
            this.dataBuffer = null;
        }
        
        [LineNumberTable(114)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual java.io.File getFile()
        {
            return this.outgoingFile.getFile();
        }
        
        [LineNumberTable(new byte[] {
                    69, 104})]
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        protected internal override void cleanUpOnAbort()
        {
            // On abort, resources are released but complete is not called.
            this.cleanUp();
        }
    }
}
