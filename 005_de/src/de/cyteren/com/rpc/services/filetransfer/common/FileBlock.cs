/*
 * Holds one chunk of file content and a digest for that chunk, both as raw byte arrays marked as
 * RPC values. Nothing here computes or checks the digest; the class only carries what its
 * constructor was given.
 */
using System;

namespace de.cyteren.com.rpc.services.filetransfer.common
{
    [global::de.cyteren.com.rpc.annotation.RpcValueObjectAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
    public class FileBlock : java.lang.Object
    {
        // Payload bytes of the chunk; its length is whatever array was supplied, and nothing here
        // limits it.
        [global::de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
        private byte[] data;

        // Digest bytes for this block as supplied; the class never compares them against data and
        // fixes no algorithm.
        [global::de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
        private byte[] blockDigest;

        // Both array references are stored uncopied, so later writes to the caller's arrays show
        // through getData and getBlockDigest.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 170, 104, 103, 103 })]
        public FileBlock(byte[] data, byte[] blockDigest)
        {
            this.data = data;
            this.blockDigest = blockDigest;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 175, 136 })]
        public FileBlock()
        {
        }

        // Returns the internal array, so changes by the caller alter this block.
        public virtual byte[] getData()
        {
            return data;
        }

        public virtual byte[] getBlockDigest()
        {
            return blockDigest;
        }

    }
}
