// Stand-in for the licence proxy server: `mono LicenseProxy.exe [port]` serves on 127.0.0.1 until Enter;
// `mono LicenseProxy.exe --certificate` only makes its certificate and prints the .pem to trust.
using System;

namespace LicenseProxy
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "--certificate")
            {
                LicenseProxyServer.LoadCertificate();
                Console.WriteLine(System.IO.Path.ChangeExtension(LicenseProxyServer.CertificateFile, ".pem"));
                return;
            }
            using (var server = new LicenseProxyServer(args.Length > 0 ? int.Parse(args[0]) : 8443))
            {
                server.Start();
                Console.WriteLine("licence proxy stand-in on 127.0.0.1:" + server.Port + " (refuses every request)");
                if (Console.ReadLine() == null)
                {
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
            }
        }
    }
}
