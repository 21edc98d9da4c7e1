// Stand-in for the UC server program: starts the UCI endpoint on prosody and the REST interface.
// UcServer.exe [--xmpp-host 127.0.0.1] [--xmpp-port 5222] [--http-port 8080] [--password uciserver] [--users users.txt]
using System;
using System.IO;
using System.Threading;

namespace UcServer
{
    public static class Program
    {
        public static int HttpPort = 8080;

        public static int Main(string[] args)
        {
            string host = "127.0.0.1", password = "uciserver", users = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt");
            int port = 5222;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--xmpp-host": host = args[i + 1]; break;
                    case "--xmpp-port": port = int.Parse(args[i + 1]); break;
                    case "--http-port": HttpPort = int.Parse(args[i + 1]); break;
                    case "--password": password = args[i + 1]; break;
                    case "--users": users = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            var directory = Directory.Load(users);
            using (var uci = new UciServer(directory, host, port, password))
            {
                var telephony = new Telephony(directory, uci);
                uci.Start(telephony);
                using (var rest = new Rest(telephony, host, HttpPort))
                {
                    rest.Start();
                    Console.WriteLine("UC server stand-in: UCI as " + UciServer.Account + "@" + host + "/" + UciServer.Resource + ", REST on http://" + host + ":" + HttpPort + "/rest/, " + directory.Users.Count + " users");
                    var stop = new ManualResetEvent(false);
                    Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                    stop.WaitOne();
                }
            }
            return 0;
        }
    }
}
