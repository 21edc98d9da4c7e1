// Stand-in for the client's update download server (the host of the update and what's-new
// information files that 003's UpdateChecker loads). It serves the files of a folder with
// HTTPS GET on 127.0.0.1: the path /clients/X answers the folder's file clients/X, or 404.
// Its self-signed certificate names downloads.example (the host in the client's addresses)
// and 127.0.0.1; a client trusts its .pem with cert-sync --user.
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;
using X509KeyStorageFlags = System.Security.Cryptography.X509Certificates.X509KeyStorageFlags;

namespace UpdateServer
{
    public sealed class UpdateFileServer : IDisposable
    {
        public const string HostName = "downloads.example";

        /// <summary>The certificate, made once; its .pem beside it is what a client trusts.</summary>
        public static readonly string CertificateFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "UpdateServerStandIn", "updateserver.pfx");

        private readonly TcpListener listener;
        private readonly string root;
        private readonly X509Certificate2 certificate = LoadCertificate();

        public UpdateFileServer(int port, string root)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.root = Path.GetFullPath(root);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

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
                    string[] request = ReadRequestLine(ssl).Split(' ');
                    string file = request.Length > 1 && request[0] == "GET" ? FileFor(request[1]) : null;
                    byte[] content = file != null ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
                    Console.WriteLine((file != null ? "200 " : "404 ") + (request.Length > 1 ? request[1] : ""));
                    string head = (file != null ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
                        + "\r\nContent-Type: " + (file != null && file.EndsWith(".xml") ? "text/xml" : "application/octet-stream")
                        + "\r\nConnection: close\r\nContent-Length: " + content.Length + "\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    ssl.Write(headBytes, 0, headBytes.Length);
                    ssl.Write(content, 0, content.Length);
                }
                catch (Exception e) when (e is IOException || e is AuthenticationException)
                {
                }
            }
        }

        /// <summary>The file a request path names inside the folder; null when there is none.</summary>
        private string FileFor(string path)
        {
            string relative = Uri.UnescapeDataString(path.Split('?')[0]).TrimStart('/');
            string file = Path.GetFullPath(Path.Combine(root, relative));
            return file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file) ? file : null;
        }

        /// <summary>Reads the request head and returns its first line.</summary>
        private static string ReadRequestLine(Stream stream)
        {
            var header = new StringBuilder();
            while (!header.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) throw new IOException("connection closed");
                header.Append((char)b);
            }
            return header.ToString().Split(new[] { "\r\n" }, StringSplitOptions.None)[0];
        }

        public static X509Certificate2 LoadCertificate()
        {
            if (!File.Exists(CertificateFile))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(CertificateFile));
                File.WriteAllBytes(CertificateFile, CreateSelfSignedCertificate(out string pem));
                File.WriteAllText(Path.ChangeExtension(CertificateFile, ".pem"), pem);
            }
            return new X509Certificate2(CertificateFile, "updateserver", X509KeyStorageFlags.Exportable);
        }

        private static byte[] CreateSelfSignedCertificate(out string pem)
        {
            var keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair pair = keys.GenerateKeyPair();
            var generator = new X509V3CertificateGenerator();
            var name = new X509Name("CN=" + HostName);
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(5));
            generator.SetPublicKey(pair.Public);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            generator.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new[]
            {
                new GeneralName(GeneralName.DnsName, HostName), new GeneralName(GeneralName.IPAddress, "127.0.0.1"),
                new GeneralName(GeneralName.DnsName, "127.0.0.1")  // Mono's TLS matches an address host against DNS names only
            }));
            var certificate = generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", pair.Private));
            pem = "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(certificate.GetEncoded(), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n";
            var store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry("updateserver", new AsymmetricKeyEntry(pair.Private), new[] { new X509CertificateEntry(certificate) });
            using (var pfx = new MemoryStream())
            {
                store.Save(pfx, "updateserver".ToCharArray(), new SecureRandom());
                return pfx.ToArray();
            }
        }
    }
}
