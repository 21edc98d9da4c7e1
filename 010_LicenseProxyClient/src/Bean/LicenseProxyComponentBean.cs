/*
 * Runs the three license operations against the server. Each builds a request object with the
 * hardware id, encrypts it under a fresh key, and sends it as the single encryptedRequest struct
 * member to Lizenzierung.startup, refresh or shutdown. Only startup decrypts the encryptedResponse
 * member of the reply, with that same key; refresh and shutdown discard the reply, so only
 * exceptions reach the caller. Host and credentials are set once by the constructor and shared by
 * all three.
 */
using LicenseProxyClient.Api.Model;
using System.Collections.Generic;
using LicenseProxyClient.Model;
using LicenseProxyClient.Api.Enum;

namespace LicenseProxyClient.Bean
{
    public abstract class LicenseProxyComponentBean
    {
        /// <summary>
        /// Joined with a method name as instance.method, for example Lizenzierung.refresh.
        /// </summary>
        private const string INSTANCE = "Lizenzierung";
        private const string STARTUP_METHOD = "startup";
        private const string REFRESH_METHOD = "refresh";
        private const string SHUTDOWN_METHOD = "shutdown";
        protected string host;
        protected string userName;
        protected string passwd;
        private readonly CyterenModuleXmlRpcComponentBean xmlRpcComponent = new CyterenModuleXmlRpcComponentBean();
        private readonly EncryptionComponentBean encryptionComponent = new EncryptionComponentBean();
        private readonly HardwareIdComponentBean hardwareIdComponent = new HardwareIdComponentBean();

        public LicenseProxyComponentBean()
        {

        }

        public LicenseProxyComponentBean(string host, string userName, string passwd)
        {
            this.host = host;
            this.userName = userName;
            this.passwd = passwd;
        }

        public virtual Response RequestStartup(string productNo, string productVersion, string productFeatures)
        {
            // The using block clears the key after the response is decrypted, the last step that
            // needs it.
            using (SecretKey key = encryptionComponent.GenerateSecretKey())
            {
                // The hardware id is read afresh for each request and throws LicenseException if
                // the registry value cannot be read.
                StartupRequest request = new StartupRequest(productNo, productVersion, productFeatures, hardwareIdComponent.GetHardwareId());
                string encryptedRequest = encryptionComponent.EncryptStartupRequest(key, request);

                Dictionary<string, object> requestMap = new Dictionary<string, object>
                {
                    { "encryptedRequest", encryptedRequest }
                };

                Dictionary<string, object> responseMap = xmlRpcComponent.CallMethod(host, INSTANCE, STARTUP_METHOD, requestMap, userName, passwd);
                // A reply without encryptedResponse throws KeyNotFoundException, and a non-string
                // value throws InvalidCastException.
                return encryptionComponent.DecryptResponse(key, (string)responseMap["encryptedResponse"]);
            }
        }

        public virtual void RefreshStartup(string productNo)
        {
            SecretKey key = encryptionComponent.GenerateSecretKey();
            RefreshRequest request = new RefreshRequest(productNo, hardwareIdComponent.GetHardwareId());
            string encryptedRequest = encryptionComponent.EncryptRefreshRequest(key, request);

            Dictionary<string, object> requestMap = new Dictionary<string, object>
            {
                { "encryptedRequest", encryptedRequest }
            };
            xmlRpcComponent.CallMethod(host, INSTANCE, REFRESH_METHOD, requestMap, userName, passwd);
            
        }

        public virtual void ReportShutdown(string productNo)
        {
            SecretKey key = encryptionComponent.GenerateSecretKey();
            ShutdownRequest request = new ShutdownRequest(productNo, hardwareIdComponent.GetHardwareId());
            string encryptedRequest = encryptionComponent.EncryptShutdownRequest(key, request);

            Dictionary<string, object> requestMap = new Dictionary<string, object>
            {
                { "encryptedRequest", encryptedRequest }
            };

            xmlRpcComponent.CallMethod(host, INSTANCE, SHUTDOWN_METHOD, requestMap, userName, passwd);
        }
    }
}
