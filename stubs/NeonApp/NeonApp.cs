// Stands in for the video meeting program (neonapp/CYTEREN-NEON.exe beside the client). It records how
// it was started (its arguments, one a line, in CYTEREN-NEON.started.txt beside itself), connects to the
// client's loopback link (--neonIpcPort), reports "meetingStarted" with the given --neonIpcSession, adds
// the client's answer and its own process id to the record, and shows a window with its arguments while
// the meeting runs; "End meeting" (or closing the window) reports "meetingEnded" and ends the program.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace NeonAppStandIn
{
    public static class NeonApp
    {
        private static string record;

        [STAThread]
        public static int Main(string[] args)
        {
            record = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CYTEREN-NEON.started.txt");
            File.WriteAllLines(record, args);
            string port = Argument(args, "--neonIpcPort"), session = Argument(args, "--neonIpcSession");
            if (port == null || session == null)
                return 0;
            using (var client = new TcpClient("127.0.0.1", int.Parse(port)))
            using (var stream = client.GetStream())
            {
                Report(stream, session, "meetingStarted", 1);
                File.AppendAllText(record, "pid: " + Process.GetCurrentProcess().Id + Environment.NewLine);
                var window = new Form { Text = "Video meeting (CYTEREN-NEON stand-in)", Width = 700, Height = 200 };
                window.Controls.Add(new Label { Dock = DockStyle.Fill, UseMnemonic = false, Text = string.Join(Environment.NewLine, args) });
                var end = new Button { Dock = DockStyle.Bottom, Text = "End meeting" };
                end.Click += (s, e) => window.Close();
                window.Controls.Add(end);
                window.FormClosed += (s, e) => Report(stream, session, "meetingEnded", 2);
                Application.Run(window);
            }
            return 0;
        }

        // One event as the client reads them, and its answer into the record.
        private static void Report(NetworkStream stream, string session, string name, int id)
        {
            var bytes = Encoding.UTF8.GetBytes("{\"neonIpcSession\":\"" + session + "\", \"event\":\"de.cyteren.neonEvent." + name + "\", \"eventId\":\"" + id + "\"}\n");
            stream.Write(bytes, 0, bytes.Length);
            var buffer = new byte[4096];
            int n = stream.Read(buffer, 0, buffer.Length);
            File.AppendAllText(record, "response: " + Encoding.UTF8.GetString(buffer, 0, n).Trim() + Environment.NewLine);
        }

        // "--name=value" or "--name=\"value\"" as the client passes them.
        private static string Argument(string[] args, string name) =>
            args.Where(a => a.StartsWith(name + "=")).Select(a => a.Substring(name.Length + 1).Trim('"')).FirstOrDefault();
    }
}
