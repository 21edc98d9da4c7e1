// Part of the stand-ins that serve HTTPS on 127.0.0.1 (the licence proxy here, and the update download server,
// stubs/UpdateServer, which compiles this file too): the loopback listener, the TLS handshake with a self-signed
// certificate made once, and reading and answering a request.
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

namespace StandIns
{
    /// <summary>Accepts TLS connections on 127.0.0.1 and hands each one's stream to the server's answer.</summary>
    internal sealed class LoopbackHttps : IDisposable
    {
        private readonly TcpListener listener;
        private readonly X509Certificate2 certificate;
        private readonly Action<Stream> answer;

        public LoopbackHttps(int port, X509Certificate2 certificate, Action<Stream> answer)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.certificate = certificate;
            this.answer = answer;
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
                    answer(ssl);
                }
                catch (Exception e) when (e is IOException || e is AuthenticationException)
                {
                }
            }
        }

        /// <summary>Reads the request head and returns its lines, the request line first.</summary>
        public static string[] ReadHead(Stream stream)
        {
            var header = new StringBuilder();
            while (!header.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0) throw new IOException("connection closed");
                header.Append((char)b);
            }
            return header.ToString().Split(new[] { "\r\n" }, StringSplitOptions.None);
        }

        /// <summary>Writes the response ("200 OK", ...) with its content and closes the connection.</summary>
        public static void Reply(Stream stream, string status, string contentType, byte[] content)
        {
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + contentType
                + "\r\nConnection: close\r\nContent-Length: " + content.Length + "\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(content, 0, content.Length);
        }

        /// <summary>The certificate kept in the file (its key entry and password named by the password), made once
        /// with its .pem beside it, which is what a client trusts (cert-sync --user).</summary>
        public static X509Certificate2 LoadCertificate(string file, string password, string commonName, params GeneralName[] names)
        {
            if (!File.Exists(file))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, CreateSelfSignedCertificate(password, commonName, names, out string pem));
                File.WriteAllText(Path.ChangeExtension(file, ".pem"), pem);
            }
            return new X509Certificate2(file, password, X509KeyStorageFlags.Exportable);
        }

        private static byte[] CreateSelfSignedCertificate(string password, string commonName, GeneralName[] names, out string pem)
        {
            var keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair pair = keys.GenerateKeyPair();
            var generator = new X509V3CertificateGenerator();
            var name = new X509Name("CN=" + commonName);
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(5));
            generator.SetPublicKey(pair.Public);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            generator.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(names));
            var certificate = generator.Generate(new Asn1SignatureFactory("SHA256WithRSA", pair.Private));
            pem = "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(certificate.GetEncoded(), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n";
            var store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry(password, new AsymmetricKeyEntry(pair.Private), new[] { new X509CertificateEntry(certificate) });
            using (var pfx = new MemoryStream())
            {
                store.Save(pfx, password.ToCharArray(), new SecureRandom());
                return pfx.ToArray();
            }
        }
    }
}
