/*
 * Shutdown payload for Json.NET; its lower-case property names become the JSON keys productNo and
 * hardwareId.
 */
namespace LicenseProxyClient.Model
{
    class ShutdownRequest
    {
        public string productNo { get; private set; }
        public string hardwareId { get; private set; }

        public ShutdownRequest(string productNo, string hardwareId)
        {
            this.productNo = productNo;
            this.hardwareId = hardwareId;
        }

    }
}
