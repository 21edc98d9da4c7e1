/*
 * Refresh payload for Json.NET; the lower-case property names become the JSON keys productNo and
 * hardwareId.
 */
namespace LicenseProxyClient.Model
{
    class RefreshRequest
    {
        public string productNo { get; private set; }
        public string hardwareId { get; private set; }
   

        public RefreshRequest(string productNo, string hardwareId)
        {
            this.productNo = productNo;
            this.hardwareId = hardwareId;
        }

    }
}
