// Stand-in for the licence proxy server, which can't be had here. It listens with TLS on
// 127.0.0.1, parses the XML-RPC call that LicenseProxyClient posts to /xml-rpc and always
// refuses: every well-formed Lizenzierung call is answered with the code PRODUCT_NOT_LICENSED.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Xml;
using LicenseProxyClient.Bean;
using Newtonsoft.Json;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;
using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;
using X509KeyStorageFlags = System.Security.Cryptography.X509Certificates.X509KeyStorageFlags;

namespace LicenseProxy
{
    public sealed class LicenseProxyServer : IDisposable
    {
        private readonly TcpListener listener;
        /// <summary>The stand-in's self-signed certificate, made once; its .pem beside it is what a client trusts (cert-sync --user).</summary>
        public static readonly string CertificateFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LicenseProxyStandIn", "licenseproxy.pfx");

        private readonly X509Certificate2 certificate = LoadCertificate();
        private readonly SymmetricEncryptionComponentBean encryption = new SymmetricEncryptionComponentBean();

        public LicenseProxyServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>The method name of the last call parsed, for the log.</summary>
        public string LastMethod { get; private set; }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        ThreadPool.QueueUserWorkItem(_ => Serve(client));
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (var ssl = new SslStream(client.GetStream()))
            {
                try
                {
                    ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                    string body = ReadRequestBody(ssl, out string path);
                    string reply = path.StartsWith("/xml-rpc") ? Answer(body) : null;
                    byte[] content = Encoding.UTF8.GetBytes(reply ?? "");
                    string head = (reply == null ? "HTTP/1.1 400 Bad Request" : "HTTP/1.1 200 OK")
                        + "\r\nContent-Type: text/xml\r\nConnection: close\r\nContent-Length: " + content.Length + "\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    ssl.Write(headBytes, 0, headBytes.Length);
                    ssl.Write(content, 0, content.Length);
                }
                catch (Exception e) when (e is IOException || e is AuthenticationException)
                {
                }
            }
        }

        private static string ReadRequestBody(Stream stream, out string path)
        {
            var header = new StringBuilder();
            while (!header.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) throw new IOException("connection closed");
                header.Append((char)b);
            }
            string[] lines = header.ToString().Split(new[] { "\r\n" }, StringSplitOptions.None);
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

        public static X509Certificate2 LoadCertificate()
        {
            if (!File.Exists(CertificateFile))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(CertificateFile));
                File.WriteAllBytes(CertificateFile, CreateSelfSignedCertificate(out string pem));
                File.WriteAllText(Path.ChangeExtension(CertificateFile, ".pem"), pem);
            }
            return new X509Certificate2(CertificateFile, "licenseproxy", X509KeyStorageFlags.Exportable);
        }

        private static byte[] CreateSelfSignedCertificate(out string pem)
        {
            var keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair pair = keys.GenerateKeyPair();
            var generator = new X509V3CertificateGenerator();
            var name = new X509Name("CN=127.0.0.1");
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(5));
            generator.SetPublicKey(pair.Public);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            generator.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new GeneralName(GeneralName.IPAddress, "127.0.0.1")));
            var certificate = generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", pair.Private));
            pem = "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(certificate.GetEncoded(), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n";
            var store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry("licenseproxy", new AsymmetricKeyEntry(pair.Private), new[] { new X509CertificateEntry(certificate) });
            using (var pfx = new MemoryStream())
            {
                store.Save(pfx, "licenseproxy".ToCharArray(), new SecureRandom());
                return pfx.ToArray();
            }
        }
    }
}
