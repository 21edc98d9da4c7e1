/*
 * Receives a file's bytes into a temporary file on disk while computing a running digest over
 * everything written. openWithDigestNameAndDesiredName must run first: it creates the temp file
 * and wraps a buffered file stream in a DigestOutputStream. write appends chunks through that
 * stream, and closeAndComputeDigest closes it and returns the digest. deleteSilently closes the
 * stream and removes the file. getFile, getSize and getName read the file field, so they need a
 * prior open.
 */
using System;

namespace de.cyteren.com.rpc.services.filetransfer.common
{
    public class IncomingFile : java.lang.Object
    {
        /// <summary>
        /// Creates the shared logger once for the class; deleteSilently is the only method that
        /// writes to it.
        /// </summary>
        [IKVM.Attributes.LineNumberTableAttribute(28)]
        static IncomingFile()
        {
            log = org.apache.logging.log4j.LogManager.getLogger(ikvm.@internal.ClassLiteral<IncomingFile>.Value);
        }

        private static readonly org.apache.logging.log4j.Logger log;

        /// <summary>
        /// Null until opened, and null again after deleteSilently.
        /// </summary>
        private java.io.File file;

        /// <summary>
        /// Updates its MessageDigest with every byte before passing it on to the buffered file
        /// stream.
        /// </summary>
        private java.security.DigestOutputStream outputStream;

        /// <summary>
        /// java.io.File.createTempFile puts the file in the system temp directory and inserts a
        /// unique part between prefix and suffix. This means two uploads with the same desired name
        /// never collide; for example, "report.pdf" becomes something like report123.pdf.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
        private java.io.File createTempFile(string desiredName)
        {
            string prefix = getPrefix(desiredName);
            string suffix = getSuffix(desiredName);
            return java.io.File.createTempFile(prefix, suffix);
        }

        /// <summary>
        /// Takes the text before the last dot, so "a.b.c" gives "a.b". Falls back to "filetransfer"
        /// when there is no dot or the base is empty (".cfg"). Pads with underscores to three
        /// characters, because createTempFile rejects shorter prefixes: "ab.txt" gives "ab_".
        /// </summary>
        private static string getPrefix(string desiredName)
        {
            string prefix = null;
            if (desiredName != null && desiredName.Contains("."))
            {
                prefix = desiredName.Substring(0, desiredName.LastIndexOf('.'));
            }
            if (prefix == null || prefix.Length == 0)
            {
                prefix = "filetransfer";
            }
            while (prefix.Length < 3)
            {
                prefix = prefix + "_";
            }
            return prefix;
        }

        /// <summary>
        /// Returns the text from the last dot inclusive, so "archive.tar.gz" gives ".gz". With no
        /// dot it returns null, and createTempFile then uses its default ".tmp".
        /// </summary>
        private static string getSuffix(string desiredName)
        {
            string suffix = null;
            if (desiredName != null && desiredName.Contains("."))
            {
                suffix = desiredName.Substring(desiredName.LastIndexOf('.'));
                if (suffix.Length == 0)
                {
                    return null;
                }
            }
            return suffix;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(26)]
        public IncomingFile()
        {
        }

        /// <summary>
        /// The temp file is created before the digest algorithm is looked up. If getInstance throws
        /// NoSuchAlgorithmException for an unknown name, file is already set, so deleteSilently
        /// still removes the empty file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException", "java.security.NoSuchAlgorithmException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 183, 141, 135, 127, 2 })]
        public virtual void openWithDigestNameAndDesiredName(string digestName, string desiredName)
        {
            file = createTempFile(desiredName);
            java.security.MessageDigest messageDigest = java.security.MessageDigest.getInstance(digestName);
            this.outputStream = new java.security.DigestOutputStream((java.io.OutputStream)new java.io.BufferedOutputStream((java.io.OutputStream)new java.io.FileOutputStream(file)), messageDigest);
        }

        public virtual global::java.io.File getFile()
        {
            return file;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(109)]
        public virtual long getSize()
        {
            return file.length();
        }

        /// <summary>
        /// Writes the first dataLength bytes of data. Flushing on every call pushes them through
        /// the buffer to the file at once, which keeps getSize current.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 31, 110, 109 })]
        public virtual void write(byte[] data, int dataLength)
        {
            this.outputStream.write(data, 0, dataLength);
            this.outputStream.flush();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(113)]
        public virtual string getName()
        {
            return file.getAbsolutePath();
        }

        /// <summary>
        /// Closing first flushes any buffered bytes. digest() then returns the hash of all bytes
        /// written and resets the MessageDigest, so a second call returns the hash of empty input.
        /// The file itself stays on disk.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.ThrowsAttribute(new string[] { "java.io.IOException" })]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 36, 107 })]
        public virtual byte[] closeAndComputeDigest()
        {
            outputStream.close();
            return outputStream.getMessageDigest().digest();
        }

        /// <summary>
        /// Never throws: failures to close or delete are only logged as warnings. Closing before
        /// deleting releases the file handle, which some platforms require before a delete
        /// succeeds. Both fields are cleared, so repeated calls do nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] { 41, 136, 189, 2, 97, 144, 167, 104, 109, 159, 15, 135 })]
        public virtual void deleteSilently()
        {
            if ((object)outputStream != null)
            {
                try
                {
                    outputStream.close();
                }
                catch (global::java.io.IOException ioe)
                {
                    log.warn("Exception while closing digest output stream.", (Exception)ioe);
                }
                outputStream = null;
            }
            if ((object)file != null)
            {
                if (!file.delete())
                {
                    log.warn("Could not delete temporary output file " + file.getAbsolutePath());
                }
                file = null;
            }
        }
    }
}
