/*
 * Hashes UTF-8 text with SHA-512 or SHA-256 and returns lower-case hex, used for credentials, key
 * material and the hardware id.
 */
using System.Security.Cryptography;
using System.Text;
namespace LicenseProxyClient.Bean
{
    class HashComponentBean
    {
        public static string CreateSha512Hash(string input)
        {
            // Null input returns null rather than throwing, so callers that chain ToLower fail
            // there instead.
            if (input == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            using (SHA512 hash = SHA512.Create())
            {
                Encoding enc = Encoding.UTF8;
                byte[] result = hash.ComputeHash(enc.GetBytes(input));

                foreach (byte b in result)
                {
                    // Two lower-case hex digits per byte give 128 characters for SHA-512 and 64
                    // for SHA-256.
                    sb.Append(b.ToString("x2"));
                }
            }

            return sb.ToString();
        }

        public static string CreateSha256Hash(string input)
        {
            if (input == null)
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            using (SHA256 hash = SHA256.Create())
            {
                Encoding enc = Encoding.UTF8;
                byte[] result = hash.ComputeHash(enc.GetBytes(input));

                foreach (byte b in result)
                {
                    sb.Append(b.ToString("x2"));
                }
            }

            return sb.ToString();
        }
    }
}
