// Stand-in for the licence proxy server, which can't be had here. It listens with TLS on
// 127.0.0.1, parses the XML-RPC call that LicenseProxyClient posts to /xml-rpc and always
// refuses: every well-formed Lizenzierung call is answered with the code PRODUCT_NOT_LICENSED.
using System;
using System.IO;
using System.Text;
using System.Xml;
using LicenseProxyClient.Bean;
using Newtonsoft.Json;
using Org.BouncyCastle.Asn1.X509;
using StandIns;
using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;

namespace LicenseProxy
{
    public sealed class LicenseProxyServer : IDisposable
    {
        /// <summary>The stand-in's self-signed certificate, made once; its .pem beside it is what a client trusts (cert-sync --user).</summary>
        public static readonly string CertificateFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LicenseProxyStandIn", "licenseproxy.pfx");

        private readonly LoopbackHttps https;
        private readonly SymmetricEncryptionComponentBean encryption = new SymmetricEncryptionComponentBean();

        public LicenseProxyServer(int port)
        {
            https = new LoopbackHttps(port, LoadCertificate(), Serve);
        }

        public int Port => https.Port;

        /// <summary>The method name of the last call parsed, for the log.</summary>
        public string LastMethod { get; private set; }

        public void Start()
        {
            https.Start();
        }

        public void Dispose()
        {
            https.Dispose();
        }

        private void Serve(Stream ssl)
        {
            string body = ReadRequestBody(ssl, out string path);
            string reply = path.StartsWith("/xml-rpc") ? Answer(body) : null;
            LoopbackHttps.Reply(ssl, reply == null ? "400 Bad Request" : "200 OK", "text/xml", Encoding.UTF8.GetBytes(reply ?? ""));
        }

        private static string ReadRequestBody(Stream stream, out string path)
        {
            string[] lines = LoopbackHttps.ReadHead(stream);
            path = lines[0].Split(' ')[1];
            int length = 0;
            foreach (string line in lines)
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(line.Substring(15).Trim());
            }
            byte[] body = new byte[length];
            for (int read = 0; read < length;)
            {
                int n = stream.Read(body, read, length - read);
                if (n <= 0) throw new IOException("connection closed");
                read += n;
            }
            return Encoding.UTF8.GetString(body);
        }

        /// <summary>Parses a Lizenzierung call with its encryptedRequest and answers the refusal; null for anything else.</summary>
        private string Answer(string call)
        {
            var doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.LoadXml(call);
            }
            catch (XmlException)
            {
                return null;
            }
            string method = doc.SelectSingleNode("/methodCall/methodName")?.InnerText;
            XmlNode request = doc.SelectSingleNode("/methodCall/params/param/value/struct/member[name='encryptedRequest']/value/string");
            if (method == null || !method.StartsWith("Lizenzierung.") || string.IsNullOrEmpty(request?.InnerText))
                return null;
            LastMethod = method;
            string refusal = JsonConvert.SerializeObject(new
            {
                code = "PRODUCT_NOT_LICENSED",
                validUntil = (DateTime?)null,
                licensedVersion = (string)null,
                cyterenVersion = (string)null,
                requestedUsers = (int?)null,
                licensedUsers = (int?)null
            });
            string encrypted;
            using (var key = encryption.GenerateSecretKey(LicenseProxyClient.Enum.AESKeyLength.AES_128))
            {
                encrypted = Convert.ToBase64String(encryption.Encrypt(key, refusal));
            }
            return "<?xml version=\"1.0\"?><methodResponse><params><param><value><struct><member><name>encryptedResponse</name><value><string>"
                + encrypted + "</string></value></member></struct></value></param></params></methodResponse>";
        }

        public static X509Certificate2 LoadCertificate() =>
            LoopbackHttps.LoadCertificate(CertificateFile, "licenseproxy", "127.0.0.1", new GeneralName(GeneralName.IPAddress, "127.0.0.1"));
    }
}
