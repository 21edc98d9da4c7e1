// Stand-in for java.security (MessageDigest, digest streams, security exceptions) over System.Security.Cryptography.
using System;
using System.Security.Cryptography;

namespace java.security
{
    [Serializable] public class GeneralSecurityException : java.lang.Exception
    {
        public GeneralSecurityException() { }
        public GeneralSecurityException(string message) : base(message) { }
    }

    [Serializable] public class NoSuchAlgorithmException : GeneralSecurityException
    {
        public NoSuchAlgorithmException() { }
        public NoSuchAlgorithmException(string message) : base(message) { }
    }

    [Serializable] public class KeyManagementException : GeneralSecurityException
    {
        public KeyManagementException() { }
        public KeyManagementException(string message) : base(message) { }
    }

    [Serializable] public class KeyStoreException : GeneralSecurityException
    {
        public KeyStoreException() { }
        public KeyStoreException(string message) : base(message) { }
    }

    public class MessageDigest : java.lang.Object
    {
        private readonly string algorithm;
        private HashAlgorithm hash;

        private MessageDigest(string algorithm, HashAlgorithm hash)
        {
            this.algorithm = algorithm;
            this.hash = hash;
        }

        public static MessageDigest getInstance(string algorithm)
        {
            HashAlgorithm hash = Create(algorithm);
            if (hash == null)
                throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");
            return new MessageDigest(algorithm, hash);
        }

        private static HashAlgorithm Create(string algorithm)
        {
            // Hyphens are dropped and case is ignored, so only MD5, SHA/SHA1, SHA256, SHA384 and
            // SHA512 resolve. Java's default providers also offer others, such as MD2 and SHA-224.
            switch ((algorithm ?? "").ToUpperInvariant().Replace("-", ""))
            {
                case "MD5": return MD5.Create();
                case "SHA":
                case "SHA1": return SHA1.Create();
                case "SHA256": return SHA256.Create();
                case "SHA384": return SHA384.Create();
                case "SHA512": return SHA512.Create();
                default: return null;
            }
        }

        public string getAlgorithm() => algorithm;

        public int getDigestLength() => hash.HashSize / 8;

        public void update(byte input) => update(new[] { input }, 0, 1);

        public void update(byte[] input) => update(input, 0, input.Length);

        /// <summary>
        /// Offset and length are checked only by TransformBlock, which gives .NET argument
        /// exceptions. Java throws IllegalArgumentException for a null or too-short buffer.
        /// </summary>
        public void update(byte[] input, int offset, int len) => hash.TransformBlock(input, offset, len, null, 0);

        public byte[] digest()
        {
            hash.TransformFinalBlock(new byte[0], 0, 0);
            byte[] result = hash.Hash;
            reset();
            return result;
        }

        public byte[] digest(byte[] input)
        {
            update(input);
            return digest();
        }

        public void reset()
        {
            hash.Dispose();
            hash = Create(algorithm);
        }

        public static bool isEqual(byte[] a, byte[] b) => java.util.Arrays.equals(a, b);

        public override string toString() => algorithm + " Message Digest from .NET";
    }

    public class DigestInputStream : java.io.FilterInputStream
    {
        protected MessageDigest digest;

        public DigestInputStream(java.io.InputStream stream, MessageDigest digest) : base(stream) { this.digest = digest; }

        public MessageDigest getMessageDigest() => digest;

        public void setMessageDigest(MessageDigest digest) { this.digest = digest; }

        public override int read()
        {
            int c = @in.read();
            if (c != -1)
                digest.update((byte)c);
            return c;
        }

        public override int read(byte[] b, int off, int len)
        {
            int n = @in.read(b, off, len);
            if (n > 0)
                digest.update(b, off, n);
            return n;
        }
    }

    public class DigestOutputStream : java.io.FilterOutputStream
    {
        protected MessageDigest digest;

        public DigestOutputStream(java.io.OutputStream stream, MessageDigest digest) : base(stream) { this.digest = digest; }

        public MessageDigest getMessageDigest() => digest;

        public void setMessageDigest(MessageDigest digest) { this.digest = digest; }

        public override void write(int b)
        {
            digest.update((byte)b);
            @out.write(b);
        }

        public override void write(byte[] b, int off, int len)
        {
            digest.update(b, off, len);
            @out.write(b, off, len);
        }
    }
}
