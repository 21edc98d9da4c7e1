/*
 * Encrypts and decrypts with AES through BouncyCastle and derives keys with PBKDF2 using SHA-512
 * and 40000 rounds. A new cipher is created for each call, so instances keep no state between
 * operations.
 */
using LicenseProxyClient.Model;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using System;
using System.Security.Cryptography;
using System.Text;
namespace LicenseProxyClient.Bean
{
    class SymmetricEncryptionComponentBean
    {
        /// <summary>
        /// PKCS5 padding fills up to the 16-byte block: a 5-byte input encrypts to 16 bytes, a
        /// 16-byte input to 32.
        /// </summary>
        private const string CIPHERTYPE = "AES/ECB/PKCS5Padding";
        private const int ITERATION_COUNT = 40000;
     

        public byte[] Encrypt(SecretKey secretKey, string content)
        {
            return Encrypt(secretKey, Encoding.UTF8.GetBytes(content));
        }

        public byte[] Encrypt(SecretKey secretKey, byte[] content)
        {
            return Crypt(true, secretKey, content);
        }

        public string DecryptToString(SecretKey secretKey, byte[] content)
        {
            return Encoding.UTF8.GetString(DecryptToBytes(secretKey, content));
        }

        public byte[] DecryptToBytes(SecretKey secretKey, byte[] content)
        {
            return Crypt(false, secretKey, content);
        }

        private byte[] Crypt(bool encrypt, SecretKey secretKey, byte[] content)
        {
            IBufferedCipher cipher = CipherUtilities.GetCipher(CIPHERTYPE);
            // A 16-byte key selects AES-128 and a 32-byte key AES-256.
            cipher.Init(encrypt, new KeyParameter(secretKey.Key));

            return cipher.DoFinal(content);
        }

        public SecretKey GenerateSecretKey(Enum.AESKeyLength keyLength)
        {
            // Here the hex SHA-512 of the dated key string serves as the password bytes; as the
            // salt is dated too, every call on the same UTC day yields the same key.
            byte[] saltBytes = Encoding.UTF8.GetBytes(HashComponentBean.CreateSha512Hash(GenerateKeyString()));

            return GenerateSecretKey(keyLength, saltBytes);
        }

        public SecretKey GenerateSecretKey(Enum.AESKeyLength keyLength, string passwd)
        {
            if (passwd == null)
            {
                // A null password becomes an empty byte array.
                return GenerateSecretKey(keyLength, new byte[0]);
            }
            return GenerateSecretKey(keyLength, Encoding.UTF8.GetBytes(passwd));
        }

        public SecretKey GenerateSecretKey(Enum.AESKeyLength keyLength, byte[] passwd)
        {
            byte[] saltBytes = Encoding.UTF8.GetBytes(HashComponentBean.CreateSha512Hash(GenerateSaltString()));

            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(passwd, saltBytes, ITERATION_COUNT, HashAlgorithmName.SHA512))
            {
                // The enum value is already a byte count, so AES_128 requests 16 bytes.
                return new SecretKey(pbkdf2.GetBytes((int)keyLength));
            }
        }

        private string GenerateKeyString()
        {
            // UtcNow.Date is midnight UTC of today, so the appended number changes once a day.
            return "<KEY_PASSPHRASE>" + new DateTimeOffset(DateTime.UtcNow.Date).ToUnixTimeMilliseconds();
        }

        private string GenerateSaltString()
        {
            return "<SALT_PASSPHRASE>" + new DateTimeOffset(DateTime.UtcNow.Date).ToUnixTimeMilliseconds();
        }
      

    }
}
