// Stands in for a FRITZ!Box router: its call monitor (a TCP port sending one line per call
// event) and its TR-064 SOAP endpoint taking the X_VoIP dial request, both on the address given.
// A dial from the box's first own number produces the call-monitor lines of that call; a call to
// one of the box's own numbers also rings there and is answered, any other number stays
// unanswered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace FritzBoxStandIn
{
    public class FritzBox
    {
        private const string ServiceType = "urn:dslforum-org:service:X_VoIP:1";
        private readonly List<TcpClient> monitorClients = new List<TcpClient>();
        private readonly TcpListener monitor;
        private readonly HttpListener soap = new HttpListener();
        private readonly string password;
        private readonly string[] ownNumbers;
        private int nextConnectionId;

        public FritzBox(string address, int monitorPort, int soapPort, string password, string[] ownNumbers)
        {
            this.password = password;
            this.ownNumbers = ownNumbers;
            monitor = new TcpListener(IPAddress.Parse(address), monitorPort);
            soap.Prefixes.Add("http://" + address + ":" + soapPort + "/upnp/control/");
            soap.AuthenticationSchemes = AuthenticationSchemes.Basic;
        }

        /// <summary>Usage: FritzBox.exe [--address 127.0.0.1] [--monitor-port 1012] [--soap-port 49000] [--password pw] [--numbers 030111,030222]</summary>
        public static void Main(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i].TrimStart('-')] = args[i + 1];
            }
            string Option(string name, string defaultValue) => options.TryGetValue(name, out var value) ? value : defaultValue;
            var box = new FritzBox(Option("address", "127.0.0.1"), int.Parse(Option("monitor-port", "1012")),
                int.Parse(Option("soap-port", "49000")), Option("password", ""), Option("numbers", "030111").Split(','));
            box.Start();
            Console.WriteLine("FRITZ!Box stand-in running; Ctrl+C ends it.");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            monitor.Start();
            soap.Start();
            new Thread(AcceptMonitorClients) { IsBackground = true }.Start();
            new Thread(AnswerSoapRequests) { IsBackground = true }.Start();
        }

        private void AcceptMonitorClients()
        {
            while (true)
            {
                TcpClient client = monitor.AcceptTcpClient();
                lock (monitorClients)
                {
                    monitorClients.Add(client);
                }
            }
        }

        private void AnswerSoapRequests()
        {
            while (true)
            {
                HttpListenerContext context = soap.GetContext();
                var identity = (HttpListenerBasicIdentity)context.User?.Identity;
                if (identity == null || identity.Password != password)
                {
                    context.Response.StatusCode = 401;
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"FRITZ!Box\"");
                    context.Response.Close();
                    continue;
                }
                XDocument request = XDocument.Load(context.Request.InputStream);
                XElement number = request.Descendants("NewX_AVM-DE_PhoneNumber").FirstOrDefault();
                if (number == null)
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                    continue;
                }
                byte[] answer = Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\"?><s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                    "<u:X_AVM-DE_DialNumberResponse xmlns:u=\"" + ServiceType + "\"></u:X_AVM-DE_DialNumberResponse></s:Body></s:Envelope>");
                context.Response.ContentType = "text/xml; charset=\"utf-8\"";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
                string dialled = number.Value;
                new Thread(() => PlayCall(dialled)) { IsBackground = true }.Start();
            }
        }

        /// <summary>Sends the call-monitor lines of a call from the box's first own number.</summary>
        private void PlayCall(string dialled)
        {
            string own = ownNumbers[0];
            int outgoing = Interlocked.Increment(ref nextConnectionId);
            Send("CALL;" + outgoing + ";10;" + own + ";" + dialled + ";SIP0;");
            if (!ownNumbers.Contains(dialled))
            {
                Thread.Sleep(2000);
                Send("DISCONNECT;" + outgoing + ";0;");
                return;
            }
            int incoming = Interlocked.Increment(ref nextConnectionId);
            Send("RING;" + incoming + ";" + own + ";" + dialled + ";SIP1;");
            Thread.Sleep(1000);
            Send("CONNECT;" + incoming + ";11;" + own + ";");
            Send("CONNECT;" + outgoing + ";10;" + dialled + ";");
            Thread.Sleep(2000);
            Send("DISCONNECT;" + incoming + ";2;");
            Send("DISCONNECT;" + outgoing + ";2;");
        }

        /// <summary>Sends one line, dated as the box does, to every call-monitor client.</summary>
        private void Send(string line)
        {
            byte[] data = Encoding.ASCII.GetBytes(DateTime.Now.ToString("dd.MM.yy HH:mm:ss") + ";" + line + "\n");
            lock (monitorClients)
            {
                foreach (TcpClient client in monitorClients.ToList())
                {
                    try
                    {
                        client.GetStream().Write(data, 0, data.Length);
                    }
                    catch (IOException)
                    {
                        monitorClients.Remove(client);
                    }
                }
            }
            // The real box sends each event when it happens, so lines never share one read.
            Thread.Sleep(200);
        }
    }
}
