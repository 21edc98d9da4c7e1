// Stand-in for the client's update download server (the host of the update and what's-new
// information files that 003's UpdateChecker loads). It serves the files of a folder with
// HTTPS GET on 127.0.0.1: the path /clients/X answers the folder's file clients/X, or 404.
// Its self-signed certificate names downloads.example (the host in the client's addresses)
// and 127.0.0.1; a client trusts its .pem with cert-sync --user.
using System;
using System.IO;
using System.Text;
using Org.BouncyCastle.Asn1.X509;
using StandIns;
using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;

namespace UpdateServer
{
    public sealed class UpdateFileServer : IDisposable
    {
        public const string HostName = "downloads.example";

        /// <summary>The certificate, made once; its .pem beside it is what a client trusts.</summary>
        public static readonly string CertificateFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "UpdateServerStandIn", "updateserver.pfx");

        private readonly LoopbackHttps https;
        private readonly string root;

        public UpdateFileServer(int port, string root)
        {
            https = new LoopbackHttps(port, LoadCertificate(), Serve);
            this.root = Path.GetFullPath(root);
        }

        public int Port => https.Port;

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
            string[] request = LoopbackHttps.ReadHead(ssl)[0].Split(' ');
            string file = request.Length > 1 && request[0] == "GET" ? FileFor(request[1]) : null;
            byte[] content = file != null ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
            Console.WriteLine((file != null ? "200 " : "404 ") + (request.Length > 1 ? request[1] : ""));
            LoopbackHttps.Reply(ssl, file != null ? "200 OK" : "404 Not Found",
                file != null && file.EndsWith(".xml") ? "text/xml" : "application/octet-stream", content);
        }

        /// <summary>The file a request path names inside the folder; null when there is none.</summary>
        private string FileFor(string path)
        {
            string relative = Uri.UnescapeDataString(path.Split('?')[0]).TrimStart('/');
            string file = Path.GetFullPath(Path.Combine(root, relative));
            return file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file) ? file : null;
        }

        public static X509Certificate2 LoadCertificate() =>
            LoopbackHttps.LoadCertificate(CertificateFile, "updateserver", HostName, new GeneralName(GeneralName.DnsName, HostName),
                new GeneralName(GeneralName.IPAddress, "127.0.0.1"),
                new GeneralName(GeneralName.DnsName, "127.0.0.1"));  // Mono's TLS matches an address host against DNS names only
    }
}
