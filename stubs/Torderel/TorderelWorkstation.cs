// Stands in for the TORDEREL workstation with its telephony interface: it listens on
// 127.0.0.1 (port from the command line, default 50100), keeps every call record it is sent
// (one tab-separated line each), prints it and acknowledges it with "OK".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TorderelStandIn
{
    public class TorderelWorkstation
    {
        private readonly TcpListener listener;

        public TorderelWorkstation(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public List<string> Received { get; } = new List<string>();

        public static void Main(string[] args)
        {
            var workstation = new TorderelWorkstation(args.Length > 0 ? int.Parse(args[0]) : 50100);
            workstation.Start();
            Console.WriteLine("TORDEREL stand-in running; Ctrl+C ends it.");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        private void Accept()
        {
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true })
                {
                    string record = reader.ReadLine();
                    if (record == null) continue;
                    lock (Received) Received.Add(record);
                    Console.WriteLine(record);
                    writer.WriteLine("OK");
                }
            }
        }
    }
}
