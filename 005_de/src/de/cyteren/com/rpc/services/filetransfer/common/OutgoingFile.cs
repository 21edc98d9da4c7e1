/*
 * Wraps a local file for sending. It validates the file, opens a buffered stream that feeds a
 * MessageDigest as bytes are read, and produces the whole-file digest once reading ends.
 * openWithDigestName must run before read, closeAndComputeDigest, getName or getSize, because
 * those use the file and stream it stores. closeAndComputeDigest serves the normal end of a
 * transfer; closeSilently serves cleanup after a failure.
 */
namespace de.cyteren.com.rpc.services.filetransfer.common
{
    using global::System.Runtime.CompilerServices;
    using global::IKVM.Attributes;
    using global::IKVM.Runtime;
    
    public class OutgoingFile : java.lang.Object
    {
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static org.apache.logging.log4j.Logger log;
        
        private java.io.File file;
        
        private java.security.DigestInputStream inputStream;
        
        [LineNumberTable(new byte[] {
                    26, 114, 127, 17, 127, 17, 127, 19})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void validateFile(java.io.File file)
        {
            // notNull throws NullPointerException for a missing file. It runs first so the later
            // checks never call methods on null; each isTrue check throws IllegalArgumentException
            // with the absolute path in its message.
            org.apache.commons.lang3.Validate.notNull((object)file, "file=null", new object[0]);
            org.apache.commons.lang3.Validate.isTrue(file.exists(), new java.lang.StringBuilder().append(file.getAbsolutePath()).append(" does not exist").toString(), new object[0]);
            org.apache.commons.lang3.Validate.isTrue(file.isFile(), new java.lang.StringBuilder().append(file.getAbsolutePath()).append(" is not a valid file").toString(), new object[0]);
            org.apache.commons.lang3.Validate.isTrue(file.canRead(), new java.lang.StringBuilder().append(file.getAbsolutePath()).append(" is not readable").toString(), new object[0]);
        }
        
        [LineNumberTable(27)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OutgoingFile()
        {
        }
        
        [Throws(new string[] {
                    "java.io.FileNotFoundException", 
                    "java.security.NoSuchAlgorithmException"})]
        [LineNumberTable(new byte[] {
                    159, 183, 135, 135, 124})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void openWithDigestName(string digestName, java.io.File file)
        {
            this.file = file;
            // An unknown digest name throws NoSuchAlgorithmException before the file is opened. A
            // missing file throws FileNotFoundException after the file has already been stored,
            // leaving inputStream unset.
            java.security.MessageDigest instance = java.security.MessageDigest.getInstance(digestName);
            this.inputStream = new java.security.DigestInputStream((java.io.InputStream)new java.io.BufferedInputStream((java.io.InputStream)new java.io.FileInputStream(file)), instance);
        }
        
        [LineNumberTable(68)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long getSize()
        {
            // Reads the length on disk at each call instead of caching it.
            return this.file.length();
        }
        
        [Throws(new string[] {
                    "java.io.IOException"})]
        [LineNumberTable(49)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int read(byte[] data)
        {
            // Returns the number of bytes read, or -1 at the end of the stream. Every byte read
            // through the stream also updates the digest.
            return this.inputStream.read(data);
        }
        
        [LineNumberTable(72)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getName()
        {
            // Absolute path, used in error messages.
            return this.file.getAbsolutePath();
        }
        
        [Throws(new string[] {
                    "java.io.IOException"})]
        [LineNumberTable(new byte[] {
                    3, 107})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual byte[] closeAndComputeDigest()
        {
            // The digest covers only the bytes actually read, so it equals the whole-file hash
            // only if the caller read to the end. Calling digest() also resets the MessageDigest.
            this.inputStream.close();
            return this.inputStream.getMessageDigest().digest();
        }
        
        public virtual java.io.File getFile()
        {
            return this.file;
        }
        
        [LineNumberTable(new byte[] {
                    8, 136, 189, 2, 97, 176})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void closeSilently()
        {
            // The null check covers an open that was never called or failed before the stream was
            // created. Close errors are logged as warnings and never rethrown.
            if (this.inputStream != null)
            {
                try
                {
                    this.inputStream.close();
                }
                catch (java.io.IOException ex)
                {
                    OutgoingFile.log.warn("Exception while closing digest input stream.", ex);
                }
            }
        }
        
        [LineNumberTable(29)]
        static OutgoingFile()
        {
            log = org.apache.logging.log4j.LogManager.getLogger(ikvm.@internal.ClassLiteral<de.cyteren.com.rpc.services.filetransfer.common.OutgoingFile>.Value);
        }
    }
}
