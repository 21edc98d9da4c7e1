/*
 * Turns request objects into Base64 text and back: Encrypt serializes to JSON, AES-encrypts the
 * UTF-8 bytes through SymmetricEncryptionComponentBean and Base64-encodes them, and
 * DecryptResponse reverses these steps into a Response. LicenseProxyComponentBean passes the key
 * it encrypted with back into DecryptResponse.
 */
using LicenseProxyClient.Api.Model;
using Newtonsoft.Json;
using System;
using System.Text;
using LicenseProxyClient.Model;

namespace LicenseProxyClient.Bean
{
    class EncryptionComponentBean
    {
        private readonly SymmetricEncryptionComponentBean sec = new SymmetricEncryptionComponentBean();

        public Response DecryptResponse(SecretKey key, string encryptedResponse)
        {
            byte[] encryptedBytes = Convert.FromBase64String(encryptedResponse);
            byte[] decryptedBytes = sec.DecryptToBytes(key, encryptedBytes);
            string response = Encoding.UTF8.GetString(decryptedBytes);
            // Ignoring nulls leaves such properties at their default null instead of setting them.
            return JsonConvert.DeserializeObject<Response>(response, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }

        public string EncryptStartupRequest(SecretKey key, StartupRequest request)
        {
            return Encrypt(key, request);
        }

        public string EncryptRefreshRequest(SecretKey key, RefreshRequest request)
        {
            return Encrypt(key, request);
        }

        public string EncryptShutdownRequest(SecretKey key, ShutdownRequest request)
        {
            return Encrypt(key, request);

        }

        private string Encrypt(SecretKey key, object request)
        {
            string json = JsonConvert.SerializeObject(request);
            byte[] encryptedRequestBytes = sec.Encrypt(key, json);
            return Convert.ToBase64String(encryptedRequestBytes);
        }

        public SecretKey GenerateSecretKey()
        {
            // AES_128 yields a 16-byte key derived from the current UTC date.
            return sec.GenerateSecretKey(Enum.AESKeyLength.AES_128);
        }
    }
}
