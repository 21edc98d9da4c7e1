/*
 * Finds a provisioning server by multicasting a SIP SUBSCRIBE from each qualifying local IPv4
 * address and reading the reply. DetectServer first collects addresses through
 * GetLocalIPv4Addresses. For each one it binds a UDP socket, sends the request and hands the
 * socket to a background task. That task reads replies, follows the URL in a NOTIFY, downloads an
 * XML document and takes ServerName and ServerPort from it. A found server is written into that
 * address's UccAutoProvisoningInfo and reported through ReceivedAutoprov, while the m_disposed
 * flag set by Dispose is polled at each stage to stop further work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

namespace UccAPI
{
    /// <summary>
    /// Holds the result for one address: the local IPv4 address and interface MAC that sent the
    /// request, plus the server found for it. ToString returns only the host address.
    /// </summary>
    public class UccAutoProvisoningInfo
    {
        internal UccAutoProvisoningInfo(IPAddress localIpAddress, string macAddress)
        {
            LocalIpAddress = localIpAddress;
            MacAddress = macAddress;
            ReceivedAutoProvResponse = false;
            HostAddress = string.Empty;
            // Keeps this default unless a reply naming a server overwrites both HostAddress and
            // UciPort.
            UciPort = UccAutoProvisioning.defaultUciPort;
        }
        public IPAddress LocalIpAddress { get; set; }
        public string MacAddress { get; set; }
        public bool ReceivedAutoProvResponse { get; set; }
        public string HostAddress { get; set; }
        public int UciPort { get; set; }

        public override string ToString()
        {
            return HostAddress;
        }
    }
    public class UccAutoProvisioning : IDisposable
    {
        /// <summary>
        /// Set by Dispose and polled by the interface scan, the send loop and each receive task.
        /// </summary>
        private bool m_disposed;

        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Raised on a thread-pool thread from a receive task, once for each local address whose
        /// reply named a server.
        /// </summary>
        public delegate void ReceivedAutoprovHandler(UccAutoProvisoningInfo addressInfo);
        public event ReceivedAutoprovHandler ReceivedAutoprov;

        internal const int defaultUciPort = 5222;

        private const int autoProvSipPort = 5060;
        private const string autoProvSipMulticastAddress = "224.0.1.75";
        /// <summary>
        /// Composite format: {0} is the client version in User-Agent, {1} the local IP and {3} the
        /// bound port in Via and Contact, {2} the MAC address and {4} the multicast address in the
        /// SIP URIs. Expires 0 asks for no lasting subscription, and Content-Length 0 marks an
        /// empty body.
        /// </summary>
        private const string autoProvRequestFormat = "SUBSCRIBE sip:MAC%{2}@{4} SIP/2.0\r\n" +
                                             "Via: SIP/2.0/UDP {1}:{3};branch=z9hG4bK1792522677\r\n" +
                                             "From: <sip:MAC%{2}@{4}>;tag=1030057844\r\n" +
                                             "To: <sip:MAC%{2}@{4}>\r\n" +
                                             "Call-ID: 563811026\r\n" +
                                             "CSeq: 1 SUBSCRIBE\r\n" +
                                             "Contact: <sip:MAC%{2}@{1}:{3}>\r\n" +
                                             "Max-Forwards: 70\r\n" +
                                             "User-Agent: CYTEREN UCC (win) v{0}\r\n" +
                                             "Expires: 0\r\n" +
                                             "Event: ua-profile;profile-type=\"device\"\r\n" +
                                             "Accept: application/url\r\n" +
                                             "Content-Length: 0\r\n\r\n";

        /// <summary>
        /// Only sets the flag and does not close sockets. A socket already blocked in Receive
        /// returns within its 5-second timeout, and its task then closes it.
        /// </summary>
        public void Dispose()
        {
            m_disposed = true;
        }
        /// <summary>
        /// Returns immediately, and results arrive only through ReceivedAutoprov. Nothing is raised
        /// when no address qualifies or no server answers.
        /// </summary>
        public void DetectServerAsync()
        {
            Task.Factory.StartNew(() => DetectServer());
        }
        /// <summary>
        /// Does not wait for replies: each address gets its own receive task, so this returns once
        /// every request is sent.
        /// </summary>
        internal void DetectServer()
        {
            m_logger.Trace("()");
            List<UccAutoProvisoningInfo> localAdressInfos = new List<UccAutoProvisoningInfo>();
            // Stops here when no network is available or no interface qualified.
            if (!GetLocalIPv4Addresses(localAdressInfos))
                return;

            foreach (UccAutoProvisoningInfo addressInfo in localAdressInfos)
            {
                if (m_disposed)
                    break;
                try
                {
                    m_logger.Trace("Try on local IP: {0}, MAC: {1}", addressInfo.LocalIpAddress.ToString(), addressInfo.MacAddress);

                    // Uses one socket per local address, so each request goes out from that
                    // address and its replies come back to a port tied to it.
                    Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    IPAddress multicastAddress = IPAddress.Parse(autoProvSipMulticastAddress);

                    // Port 0 lets the OS pick a free port, which is read back below for the Via
                    // and Contact headers.
                    socket.Bind(new IPEndPoint(addressInfo.LocalIpAddress, 0));

                    // Receive waits at most 5000 ms. On timeout it throws, which ends the task
                    // through its catch and then closes the socket.
                    socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 5000);

                    IPEndPoint endpoint = (IPEndPoint)socket.LocalEndPoint;

                    string sendMessage = string.Format(autoProvRequestFormat, "7.3.1.181", addressInfo.LocalIpAddress.ToString(), addressInfo.MacAddress, endpoint.Port, autoProvSipMulticastAddress);
                    byte[] requestBuffer = Encoding.ASCII.GetBytes(sendMessage);
                    socket.SendTo(requestBuffer, requestBuffer.Length, SocketFlags.None, new IPEndPoint(multicastAddress, autoProvSipPort));

                    // From here the task owns the socket and closes it on every exit path.
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            bool processDone = false;
                            // Repeats only to skip a 200 OK; any other reply ends the loop,
                            // whether or not a server is found.
                            while (!processDone)
                            {
                                if (m_disposed)
                                    break;
                                byte[] responseBuffer = new byte[1024];
                                int recSize = socket.Receive(responseBuffer);
                                if (recSize == 0)
                                    break;

                                string response = Encoding.ASCII.GetString(responseBuffer, 0, recSize);
                                if (string.IsNullOrEmpty(response))
                                    break;

                                m_logger.Trace(response);

                                //Wait for NOTIFT message after 200 OK
                                if (response.StartsWith("SIP/2.0 200 OK"))
                                    continue;

                                // Any reply other than 200 OK or NOTIFY ends the search for this
                                // address without a result.
                                if (!response.StartsWith("NOTIFY"))
                                    break;

                                int pos = -1;
                                // Tries https first. Substring keeps everything from the scheme to
                                // the end of the message, so the URL must be the message's final
                                // text.
                                pos = response.IndexOf("https://");
                                if (pos == -1)
                                    pos = response.IndexOf("http://");

                                if (pos == -1)
                                    break;

                                string downloadUrl = response.Substring(pos);

                                m_logger.Trace("Download: {0}", downloadUrl);
                                UccWebClient webClient = new UccWebClient();
                                string responseString = webClient.DownloadString(downloadUrl);
                                m_logger.Trace(responseString);

                                // Create a new XmlDocument   
                                XmlDocument doc = new XmlDocument();
                                // A null resolver stops LoadXml from fetching external DTDs or
                                // entities referenced by the downloaded document.
                                doc.XmlResolver = null;
                                // Load data 
                                doc.LoadXml(responseString);

                                // Each key element is paired with the value in its next sibling,
                                // e.g. <key>ServerPort</key> followed by an element holding 5222.
                                // If a key repeats, the later pair wins.
                                XmlNodeList xmlNodes = doc.GetElementsByTagName("key");
                                string hostAddress = string.Empty;
                                int uciPort = UccAutoProvisioning.defaultUciPort;
                                // Traverse node list
                                foreach (XmlNode xmlNode in xmlNodes)
                                {
                                    string key = xmlNode.InnerText;

                                    //Go to next node value
                                    if (xmlNode.NextSibling != null)
                                    {
                                        string value = xmlNode.NextSibling.InnerText;
                                        switch (key)
                                        {
                                            case "ServerName":
                                                hostAddress = value; break;
                                            case "ServerPort":
                                                // A failed parse sets uciPort to 0, not back to the
                                                // default.
                                                int.TryParse(value, out uciPort); break;
                                        }
                                    }
                                }
                                // A NOTIFY without ServerName still ends the loop, but no event is
                                // raised.
                                if (!string.IsNullOrEmpty(hostAddress))
                                {
                                    addressInfo.HostAddress = hostAddress;
                                    addressInfo.UciPort = uciPort;

                                    addressInfo.ReceivedAutoProvResponse = true;
                                    // Checked again because Dispose may have run during the
                                    // download.
                                    if (!m_disposed)
                                    {
                                        // Copied to a local so that an unsubscribe between the
                                        // null check and the call cannot cause a null invocation.
                                        ReceivedAutoprovHandler handler = ReceivedAutoprov;
                                        if (handler != null)
                                            handler(addressInfo);
                                    }
                                }
                                processDone = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Timeouts, download failures and malformed XML all land here and are
                            // only traced.
                            m_logger.Trace(addressInfo.LocalIpAddress.ToString(), ex);
                        }
                        try
                        {
                            socket.Close();
                        }
                        catch (Exception ex)
                        {
                            m_logger.WarnException("Closing socket", ex);
                        }
                    });
                }
                catch (Exception ex)
                {
                    // A failure while setting up or sending for one address is logged, and the
                    // loop moves on to the next address.
                    m_logger.WarnException("", ex);
                }
            }
        }


        /// <summary>
        /// Adds at most one IPv4 address for each interface that is up, is not loopback and has a
        /// gateway. Returns true whenever at least one address was added, even if an exception cut
        /// the scan short.
        /// </summary>
        private bool GetLocalIPv4Addresses(List<UccAutoProvisoningInfo> localAdressInfos)
        {
            try
            {
                if (!NetworkInterface.GetIsNetworkAvailable())
                {
                    m_logger.Warn("No network available");
                    return false;
                }

                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                if (interfaces == null)
                    return false;

                foreach (NetworkInterface interf in interfaces)
                {
                    if (m_disposed)
                        break;

                    if (interf.OperationalStatus == OperationalStatus.Up)
                    {
                        NetworkInterfaceType type = interf.NetworkInterfaceType;
                        if (type != NetworkInterfaceType.Loopback)
                        {
                            IPInterfaceProperties properties = interf.GetIPProperties();
                            // Ignore interface without gateway address
                            if (properties.GatewayAddresses.FirstOrDefault() != null)
                            {
                                foreach (UnicastIPAddressInformation addressInfo in properties.UnicastAddresses)
                                {
                                    if (m_disposed)
                                        break;

                                    if (addressInfo.Address.AddressFamily == AddressFamily.InterNetwork)
                                    {
                                        m_logger.Trace("Local IP: {0}", addressInfo.Address.ToString());
                                        // PhysicalAddress.ToString gives hex digits without
                                        // separators, and that text goes into the SIP URI.
                                        localAdressInfos.Add(new UccAutoProvisoningInfo(addressInfo.Address, interf.GetPhysicalAddress().ToString()));
                                        // Only the first IPv4 address of an interface is used.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            return localAdressInfos.Count > 0;
        }
    }
}
