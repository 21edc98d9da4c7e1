/*
 * Public entry point whose overrides pass straight to LicenseProxyComponentBean, which builds,
 * encrypts and sends each request and, for startup, decrypts the reply.
 */
using LicenseProxyClient.Api.Model;
using LicenseProxyClient.Bean;

namespace LicenseProxyClient.Api
{
    public class LicenseProxyComponent : LicenseProxyComponentBean
    {
        public LicenseProxyComponent()
        {

        }

        /// <summary>
        /// A null or empty user name makes every call use the server URL without the auth
        /// parameter.
        /// </summary>
        public LicenseProxyComponent(string host, string userName, string passwd) : base(host, userName, passwd)
        {

        }

        public override Response RequestStartup(string productNo, string productVersion, string productFeatures)
        {
            return base.RequestStartup(productNo, productVersion, productFeatures);
        }

        public override void RefreshStartup(string productNo)
        {
            base.RefreshStartup(productNo);
        }

        public override void ReportShutdown(string productNo)
        {
            base.ReportShutdown(productNo);
        }
    }
}
