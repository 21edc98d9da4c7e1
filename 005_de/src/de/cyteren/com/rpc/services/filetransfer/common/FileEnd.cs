/*
 * Carries the digest of a whole file at the end of a transfer, as one byte array marked as an RPC
 * value. The no-argument constructor leaves the digest null.
 */
using de.cyteren.com.rpc.annotation;
using System;
using System.Runtime.CompilerServices;

namespace de.cyteren.com.rpc.services.filetransfer.common
{
    [global::de.cyteren.com.rpc.annotation.RpcValueObjectAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
    public class FileEnd : java.lang.Object
    {
        [global::de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
        private byte[] fileDigest;

        // Stores the array reference without copying it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 166, 104, 103 })]
        public FileEnd(byte[] fileDigest)
        {
            this.fileDigest = fileDigest;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 170, 136 })]
        public FileEnd()
        {
        }

        // Returns the stored array itself. It can be compared byte for byte with
        // IncomingFile.closeAndComputeDigest output when both used the same algorithm.
        public virtual byte[] getFileDigest()
        {
            return fileDigest;
        }

    }
}
