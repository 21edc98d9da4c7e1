// Stands in for the video meeting program (neonapp/CYTEREN-NEON.exe beside the client). It records how
// it was started (its arguments, one a line, in CYTEREN-NEON.started.txt beside itself), connects to the
// client's loopback link (--neonIpcPort), reports "meetingStarted" with the given --neonIpcSession, adds
// the client's answer to the record and ends (the client then takes the meeting as over).
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace NeonAppStandIn
{
    public static class NeonApp
    {
        public static int Main(string[] args)
        {
            string record = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CYTEREN-NEON.started.txt");
            File.WriteAllLines(record, args);
            string port = Argument(args, "--neonIpcPort"), session = Argument(args, "--neonIpcSession");
            if (port == null || session == null)
                return 0;
            using (var client = new TcpClient("127.0.0.1", int.Parse(port)))
            using (var stream = client.GetStream())
            {
                var bytes = Encoding.UTF8.GetBytes("{\"neonIpcSession\":\"" + session + "\", \"event\":\"de.cyteren.neonEvent.meetingStarted\", \"eventId\":\"1\"}\n");
                stream.Write(bytes, 0, bytes.Length);
                var buffer = new byte[4096];
                int n = stream.Read(buffer, 0, buffer.Length);
                File.AppendAllText(record, "response: " + Encoding.UTF8.GetString(buffer, 0, n).Trim() + Environment.NewLine);
            }
            return 0;
        }

        // "--name=value" or "--name=\"value\"" as the client passes them.
        private static string Argument(string[] args, string name) =>
            args.Where(a => a.StartsWith(name + "=")).Select(a => a.Substring(name.Length + 1).Trim('"')).FirstOrDefault();
    }
}
