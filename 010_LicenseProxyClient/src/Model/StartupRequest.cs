/*
 * Startup payload, serialized by Json.NET with the lower-case property names as JSON keys and then
 * encrypted; the hardware id comes from HardwareIdComponentBean and the other three values are
 * passed through from the caller.
 */
namespace LicenseProxyClient.Model
{
    class StartupRequest
    {
        public string productNo { get; private set; }
        public string productVersion { get; private set; }
        public string productFeatures { get; private set; }
        public string hardwareId { get; private set; }

        public StartupRequest(string productNo, string productVersion, string productFeatures, string hardwareId)
        {
            this.productNo = productNo;
            this.productVersion = productVersion;
            this.productFeatures = productFeatures;
            this.hardwareId = hardwareId;
        }

    }
}
