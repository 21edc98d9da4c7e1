// Stand-in for the client's update download server: `mono UpdateServer.exe [port] [folder]`
// serves the folder (default: the files beside this project, clients/...) on 127.0.0.1 (default
// port 443) until Enter; `mono UpdateServer.exe --certificate` only makes its certificate and
// prints the .pem to trust.
using System;
using System.IO;

namespace UpdateServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "--certificate")
            {
                UpdateFileServer.LoadCertificate();
                Console.WriteLine(Path.ChangeExtension(UpdateFileServer.CertificateFile, ".pem"));
                return;
            }
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www");
            using (var server = new UpdateFileServer(args.Length > 0 ? int.Parse(args[0]) : 443, folder))
            {
                server.Start();
                Console.WriteLine("update server stand-in on 127.0.0.1:" + server.Port + " serving " + folder);
                if (Console.ReadLine() == null)
                {
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
            }
        }
    }
}
