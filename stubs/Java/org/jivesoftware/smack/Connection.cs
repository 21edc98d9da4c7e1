// Stand-in for Smack 3's connection classes (org.jivesoftware.smack): a real XMPP client connection
// over TCP (RFC 6120): stream, STARTTLS, SASL PLAIN, resource binding, and a reader thread that turns
// incoming stanzas into packets for collectors and listeners.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using org.jivesoftware.smack.filter;
using org.jivesoftware.smack.packet;
using org.jivesoftware.smack.provider;

namespace org.jivesoftware.smack
{
    public interface PacketListener
    {
        void processPacket(Packet packet);
    }

    public interface ConnectionListener
    {
        void connectionClosed();
        void connectionClosedOnError(java.lang.Exception e);
        void reconnectingIn(int seconds);
        void reconnectionSuccessful();
        void reconnectionFailed(java.lang.Exception e);
    }

    [Serializable]
    public class XMPPException : java.lang.Exception
    {
        private readonly XMPPError error;
        private readonly StreamError streamError;
        public XMPPException() { }
        public XMPPException(string message) : base(message) { }
        public XMPPException(string message, System.Exception cause) : base(message, cause) { }
        public XMPPException(System.Exception cause) : base(cause) { }
        public XMPPException(XMPPError error) : base(error.toString()) { this.error = error; }
        public XMPPException(string message, XMPPError error) : base(message) { this.error = error; }
        public XMPPException(StreamError streamError) : base(streamError.toString()) { this.streamError = streamError; }
        public virtual XMPPError getXMPPError() => error;
        public virtual StreamError getStreamError() => streamError;
    }

    public class SmackConfiguration : java.lang.Object
    {
        private static volatile int keepAliveInterval = 30000;
        private static volatile int packetReplyTimeout = 5000;
        public static int getKeepAliveInterval() => keepAliveInterval;
        public static void setKeepAliveInterval(int interval) => keepAliveInterval = interval;
        public static int getPacketReplyTimeout() => packetReplyTimeout;
        public static void setPacketReplyTimeout(int timeout) => packetReplyTimeout = timeout;
    }

    public class ConnectionConfiguration : java.lang.Object
    {
        private readonly string host;
        private readonly int port;
        private string serviceName;
        private SecurityMode securityMode = SecurityMode.enabled;
        private bool saslAuthenticationEnabled = true, reconnectionAllowed = true, rosterLoadedAtLogin = true, sendPresence = true;
        private bool selfSignedCertificateEnabled, expiredCertificatesCheckEnabled, notMatchingDomainCheckEnabled, verifyChainEnabled, verifyRootCAEnabled;

        public ConnectionConfiguration(string host, int port) : this(host, port, host) { }
        public ConnectionConfiguration(string host, int port, string serviceName) { this.host = host; this.port = port; this.serviceName = serviceName; }
        /// <summary>
        /// Here the service name is used as the host, on port 5222. Smack instead finds the host
        /// and port through a DNS SRV lookup of the service name.
        /// </summary>
        public ConnectionConfiguration(string serviceName) : this(serviceName, 5222, serviceName) { }

        public virtual string getHost() => host;
        public virtual int getPort() => port;
        public virtual string getServiceName() => serviceName;
        internal void setServiceName(string serviceName) => this.serviceName = serviceName;
        public virtual SecurityMode getSecurityMode() => securityMode;
        public virtual void setSecurityMode(SecurityMode securityMode) => this.securityMode = securityMode;
        public virtual bool isSASLAuthenticationEnabled() => saslAuthenticationEnabled;
        public virtual void setSASLAuthenticationEnabled(bool enabled) => saslAuthenticationEnabled = enabled;
        /// <summary>
        /// No code here reads this flag, and no reconnection is ever tried, so reconnectingIn and
        /// the other reconnection callbacks are never called. When the flag is true, Smack's
        /// ReconnectionManager reconnects a connection closed on error.
        /// </summary>
        public virtual bool isReconnectionAllowed() => reconnectionAllowed;
        public virtual void setReconnectionAllowed(bool allowed) => reconnectionAllowed = allowed;
        public virtual bool isRosterLoadedAtLogin() => rosterLoadedAtLogin;
        public virtual void setRosterLoadedAtLogin(bool loaded) => rosterLoadedAtLogin = loaded;
        public virtual bool isSendPresence() => sendPresence;
        public virtual void setSendPresence(bool sendPresence) => this.sendPresence = sendPresence;
        public virtual void setSelfSignedCertificateEnabled(bool enabled) => selfSignedCertificateEnabled = enabled;
        /// <summary>
        /// The flag is stored, but AcceptCertificate never reads it, so setting it changes nothing
        /// here. In Smack, switching it on makes the certificate's validity dates be checked.
        /// </summary>
        public virtual void setExpiredCertificatesCheckEnabled(bool enabled) => expiredCertificatesCheckEnabled = enabled;
        public virtual void setNotMatchingDomainCheckEnabled(bool enabled) => notMatchingDomainCheckEnabled = enabled;
        public virtual void setVerifyChainEnabled(bool enabled) => verifyChainEnabled = enabled;
        public virtual void setVerifyRootCAEnabled(bool enabled) => verifyRootCAEnabled = enabled;

        // Accepts the server certificate unless a check that is switched on finds a fault.
        internal bool AcceptCertificate(SslPolicyErrors errors)
        {
            if ((errors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0 && notMatchingDomainCheckEnabled) return false;
            if ((errors & SslPolicyErrors.RemoteCertificateChainErrors) != 0 && (verifyChainEnabled || verifyRootCAEnabled) && !selfSignedCertificateEnabled) return false;
            return true;
        }

        public sealed class SecurityMode : java.lang.Object
        {
            public static readonly SecurityMode required = new SecurityMode("required");
            public static readonly SecurityMode enabled = new SecurityMode("enabled");
            public static readonly SecurityMode disabled = new SecurityMode("disabled");
            private readonly string value;
            private SecurityMode(string value) { this.value = value; }
            public override string toString() => value;
        }
    }

    public class PacketCollector : java.lang.Object
    {
        private readonly PacketFilter filter;
        private readonly Connection connection;
        private readonly Queue<Packet> queue = new Queue<Packet>();
        private bool cancelled;

        internal PacketCollector(Connection connection, PacketFilter filter) { this.connection = connection; this.filter = filter; }

        public virtual PacketFilter getPacketFilter() => filter;

        public virtual void cancel()
        {
            if (!cancelled) { cancelled = true; connection.RemoveCollector(this); }
        }

        public virtual Packet pollResult()
        {
            lock (queue) return queue.Count > 0 ? queue.Dequeue() : null;
        }

        /// <summary>
        /// long.MaxValue / 2 is capped to int.MaxValue milliseconds in nextResult(long). So this
        /// call gives up and returns null after about 24.8 days, whereas Smack's nextResult() waits
        /// until a packet comes.
        /// </summary>
        public virtual Packet nextResult() => nextResult(long.MaxValue / 2);

        public virtual Packet nextResult(long timeout)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(Math.Min(timeout, int.MaxValue));
            lock (queue)
            {
                while (queue.Count == 0)
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) return null;
                    Monitor.Wait(queue, left > TimeSpan.FromMilliseconds(int.MaxValue) ? TimeSpan.FromMilliseconds(int.MaxValue) : left);
                }
                return queue.Dequeue();
            }
        }

        internal void ProcessPacket(Packet packet)
        {
            if (packet == null || (filter != null && !filter.accept(packet))) return;
            lock (queue)
            {
                if (queue.Count >= 5000) queue.Dequeue();
                queue.Enqueue(packet);
                Monitor.PulseAll(queue);
            }
        }
    }

    public abstract class Connection : java.lang.Object
    {
        protected internal readonly ConnectionConfiguration config;
        private readonly List<PacketCollector> collectors = new List<PacketCollector>();
        private readonly List<KeyValuePair<PacketListener, PacketFilter>> listeners = new List<KeyValuePair<PacketListener, PacketFilter>>();
        private readonly List<KeyValuePair<PacketListener, PacketFilter>> sendingListeners = new List<KeyValuePair<PacketListener, PacketFilter>>();
        private readonly List<ConnectionListener> connectionListeners = new List<ConnectionListener>();

        protected Connection(ConnectionConfiguration config) { this.config = config; }

        public abstract void connect();
        public abstract void disconnect();
        public abstract bool isConnected();
        public abstract bool isAuthenticated();
        public abstract bool isSecureConnection();
        public abstract string getUser();
        public abstract string getConnectionID();
        public abstract void login(string username, string password, string resource);
        public abstract void sendPacket(Packet packet);
        public abstract Roster getRoster();

        public virtual void login(string username, string password) => login(username, password, "Smack");
        public virtual string getServiceName() => config.getServiceName();
        public virtual string getHost() => config.getHost();
        public virtual int getPort() => config.getPort();

        public virtual void addConnectionListener(ConnectionListener listener) { lock (connectionListeners) if (listener != null && !connectionListeners.Contains(listener)) connectionListeners.Add(listener); }
        public virtual void removeConnectionListener(ConnectionListener listener) { lock (connectionListeners) connectionListeners.Remove(listener); }
        protected internal ConnectionListener[] ConnectionListeners() { lock (connectionListeners) return connectionListeners.ToArray(); }

        public virtual void addPacketListener(PacketListener listener, PacketFilter filter)
        {
            if (listener == null) throw new java.lang.NullPointerException("Packet listener is null.");
            // Adding a listener that is already registered adds a second entry, so it runs twice
            // for each packet. Smack keys listeners by the listener, so adding it again only
            // replaces its filter.
            lock (listeners) listeners.Add(new KeyValuePair<PacketListener, PacketFilter>(listener, filter));
        }

        public virtual void removePacketListener(PacketListener listener) { lock (listeners) listeners.RemoveAll(p => p.Key == listener); }

        /// <summary>
        /// Unlike addPacketListener, this accepts a null listener, whereas Smack throws
        /// NullPointerException for it.
        /// </summary>
        public virtual void addPacketSendingListener(PacketListener listener, PacketFilter filter) { lock (sendingListeners) sendingListeners.Add(new KeyValuePair<PacketListener, PacketFilter>(listener, filter)); }
        public virtual void removePacketSendingListener(PacketListener listener) { lock (sendingListeners) sendingListeners.RemoveAll(p => p.Key == listener); }

        public virtual PacketCollector createPacketCollector(PacketFilter filter)
        {
            var collector = new PacketCollector(this, filter);
            lock (collectors) collectors.Add(collector);
            return collector;
        }

        internal void RemoveCollector(PacketCollector collector) { lock (collectors) collectors.Remove(collector); }

        // Collectors get the packet at once (on the reader thread); listeners get it afterwards on the
        // listener thread, in the order the packets came.
        protected internal void DeliverToCollectors(Packet packet)
        {
            PacketCollector[] current;
            lock (collectors) current = collectors.ToArray();
            foreach (var c in current) c.ProcessPacket(packet);
        }

        protected internal void DeliverToListeners(Packet packet, bool sending)
        {
            KeyValuePair<PacketListener, PacketFilter>[] current;
            var list = sending ? sendingListeners : listeners;
            lock (list) current = list.ToArray();
            foreach (var pair in current)
            {
                try
                {
                    if (pair.Value == null || pair.Value.accept(packet)) pair.Key.processPacket(packet);
                }
                catch (System.Exception e)
                {
                    System.Diagnostics.Trace.WriteLine("Smack: packet listener failed: " + e);
                }
            }
        }
    }

    public class XMPPConnection : Connection
    {
        private const string StreamNs = "http://etherx.jabber.org/streams";
        private readonly object writeLock = new object();
        private TcpClient socket;
        private Stream stream;
        private XmlReader reader;
        private volatile bool connected, authenticated, secure;
        private string user, connectionID;
        private XElement features;
        private Thread readerThread, listenerThread;
        private readonly Queue<Packet> incoming = new Queue<Packet>();
        private Timer keepAlive;
        private Roster roster;
        private ChatManager chatManager;
        private int generation;

        public XMPPConnection(ConnectionConfiguration config) : base(config) { }
        public XMPPConnection(string serviceName) : base(new ConnectionConfiguration(serviceName)) { }

        public override bool isConnected() => connected;
        public override bool isAuthenticated() => authenticated;
        public override bool isSecureConnection() => secure;
        public override string getUser() => user;
        public override string getConnectionID() => connectionID;

        public override Roster getRoster()
        {
            lock (this) return roster ?? (roster = new Roster(this));
        }

        public virtual ChatManager getChatManager()
        {
            lock (this) return chatManager ?? (chatManager = new ChatManager(this));
        }

        public override void connect()
        {
            lock (this)
            {
                if (connected) return;
                try
                {
                    socket = new TcpClient();
                    socket.Connect(config.getHost(), config.getPort());
                }
                catch (SocketException e)
                {
                    CloseSocket();
                    System.Exception cause = e.SocketErrorCode == SocketError.HostNotFound || e.SocketErrorCode == SocketError.NoData
                        ? new java.net.UnknownHostException(config.getHost()) : (System.Exception)new java.net.SocketException(e.Message);
                    throw new XMPPException("Could not connect to " + config.getHost() + ":" + config.getPort() + ".", cause);
                }
                try
                {
                    stream = socket.GetStream();
                    OpenStream();
                    bool tlsOffered = features.Element(XName.Get("starttls", "urn:ietf:params:xml:ns:xmpp-tls")) != null;
                    if (config.getSecurityMode() == ConnectionConfiguration.SecurityMode.required && !tlsOffered)
                        throw new XMPPException("Server does not support security (TLS), but security required by connection configuration.");
                    if (tlsOffered && config.getSecurityMode() != ConnectionConfiguration.SecurityMode.disabled)
                        StartTls();
                    connected = true;
                }
                catch (System.Exception e) when (e is IOException || e is XmlException || e is SocketException || e is System.Security.Authentication.AuthenticationException)
                {
                    CloseSocket();
                    throw new XMPPException("XMPP stream to " + config.getHost() + " failed: " + e.Message, e);
                }
                catch (XMPPException)
                {
                    CloseSocket();
                    throw;
                }
            }
        }

        public override void login(string username, string password, string resource)
        {
            lock (this)
            {
                if (!connected) throw new java.lang.IllegalStateException("Not connected to server.");
                if (authenticated) throw new java.lang.IllegalStateException("Already logged in to server.");
                try
                {
                    // Only PLAIN is tried, and isSASLAuthenticationEnabled is never read. Smack
                    // chooses among several SASL mechanisms, and with SASL switched off it logs in
                    // through the older jabber:iq:auth exchange.
                    var mechanisms = features.Element(XName.Get("mechanisms", "urn:ietf:params:xml:ns:xmpp-sasl"));
                    if (mechanisms == null || !mechanisms.Elements().Any(m => m.Value == "PLAIN"))
                        throw new XMPPException("The server offers no SASL PLAIN authentication.");
                    string authcid = username.Contains("@") ? username.Substring(0, username.IndexOf('@')) : username;
                    byte[] credentials = Encoding.UTF8.GetBytes("\0" + authcid + "\0" + (password ?? ""));
                    Write("<auth xmlns=\"urn:ietf:params:xml:ns:xmpp-sasl\" mechanism=\"PLAIN\">" + Convert.ToBase64String(credentials) + "</auth>");
                    XElement answer = ReadElement();
                    if (answer.Name.LocalName != "success")
                    {
                        string condition = answer.Elements().Select(e => e.Name.LocalName).FirstOrDefault(n => n != "text") ?? answer.Name.LocalName;
                        throw new XMPPException("SASL authentication PLAIN failed: " + condition);
                    }
                    OpenStream();
                    string bindId = Packet.nextID();
                    Write("<iq type=\"set\" id=\"" + bindId + "\"><bind xmlns=\"urn:ietf:params:xml:ns:xmpp-bind\">"
                        + (string.IsNullOrEmpty(resource) ? "" : "<resource>" + Packet.Escape(resource) + "</resource>") + "</bind></iq>");
                    XElement bound = ReadElement();
                    var jid = bound.Descendants(XName.Get("jid", "urn:ietf:params:xml:ns:xmpp-bind")).FirstOrDefault();
                    if (jid == null) throw new XMPPException("Resource binding failed: " + bound);
                    user = jid.Value;
                    if (features.Element(XName.Get("session", "urn:ietf:params:xml:ns:xmpp-session")) != null)
                    {
                        Write("<iq type=\"set\" id=\"" + Packet.nextID() + "\"><session xmlns=\"urn:ietf:params:xml:ns:xmpp-session\"/></iq>");
                        XElement session = ReadElement();
                        if (session.Attribute("type")?.Value == "error") throw new XMPPException("Session establishment failed: " + session);
                    }
                }
                catch (System.Exception e) when (e is IOException || e is XmlException)
                {
                    Shutdown(null);
                    throw new XMPPException("XMPP login failed: " + e.Message, e);
                }
                authenticated = true;
                StartThreads();
                if (config.isRosterLoadedAtLogin()) getRoster().reload();
                if (config.isSendPresence()) sendPacket(new Presence(Presence.Type.available));
            }
        }

        public override void sendPacket(Packet packet)
        {
            if (!connected) throw new java.lang.IllegalStateException("Not connected to server.");
            if (packet == null) throw new java.lang.NullPointerException("Packet is null.");
            try
            {
                Write(packet.toXML());
            }
            catch (IOException e)
            {
                Shutdown(e);
                return;
            }
            DeliverToListeners(packet, true);
        }

        public override void disconnect() => disconnect(new Presence(Presence.Type.unavailable));

        // Leaves with the given presence (its status tells the contacts why).
        public virtual void disconnect(Presence unavailablePresence)
        {
            lock (this)
            {
                if (!connected) return;
                try { Write(unavailablePresence.toXML() + "</stream:stream>"); }
                catch (IOException) { }
                Shutdown(null);
            }
        }

        private void Shutdown(System.Exception error)
        {
            bool wasConnected;
            lock (writeLock)
            {
                wasConnected = connected;
                connected = false;
                authenticated = false;
                secure = false;
                generation++;
                keepAlive?.Dispose();
                keepAlive = null;
                CloseSocket();
            }
            lock (incoming) Monitor.PulseAll(incoming);
            if (!wasConnected) return;
            foreach (var listener in ConnectionListeners())
            {
                try
                {
                    if (error == null) listener.connectionClosed();
                    else listener.connectionClosedOnError(error as java.lang.Exception ?? new XMPPException(error.Message, error));
                }
                catch (System.Exception e) { System.Diagnostics.Trace.WriteLine("Smack: connection listener failed: " + e); }
            }
        }

        private void CloseSocket()
        {
            try { stream?.Dispose(); } catch (System.Exception) { }
            try { socket?.Close(); } catch (System.Exception) { }
            stream = null;
            socket = null;
            reader = null;
        }

        private void Write(string xml)
        {
            lock (writeLock)
            {
                if (stream == null) throw new IOException("The connection is closed.");
                byte[] data = Encoding.UTF8.GetBytes(xml);
                // The async calls wait on the socket without a thread: Mono's SslStream runs a synchronous
                // Read or Write on a thread pool thread, and each open connection's waiting read kept one.
                stream.WriteAsync(data, 0, data.Length).GetAwaiter().GetResult();
                stream.Flush();
            }
        }

        // Sends the stream header, reads the server's header and its stream features.
        private void OpenStream()
        {
            Write("<?xml version='1.0'?><stream:stream to=\"" + Packet.Escape(config.getServiceName()) + "\" xmlns=\"jabber:client\" xmlns:stream=\"" + StreamNs + "\" version=\"1.0\">");
            reader = XmlReader.Create(new StanzaReader(stream), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true, DtdProcessing = DtdProcessing.Prohibit });
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "stream" && reader.NamespaceURI == StreamNs)
                {
                    connectionID = reader.GetAttribute("id");
                    string from = reader.GetAttribute("from");
                    if (!string.IsNullOrEmpty(from)) config.setServiceName(from);
                    features = ReadElement();
                    if (features.Name.LocalName != "features") throw new XMPPException("Stream failed: " + features);
                    return;
                }
            }
            throw new IOException("The server closed the stream.");
        }

        // Hands the XML reader what one read of the socket brings, so that it never waits for more
        // data while a whole stanza is already there (StreamReader would fill its buffer first).
        private sealed class StanzaReader : TextReader
        {
            private readonly Stream stream;
            private readonly Decoder decoder = new UTF8Encoding(false).GetDecoder();
            private readonly byte[] bytes = new byte[8192];
            private char[] pending = new char[0];
            private int pendingPos;

            internal StanzaReader(Stream stream) { this.stream = stream; }

            private bool Fill()
            {
                while (pendingPos >= pending.Length)
                {
                    int n = stream.ReadAsync(bytes, 0, bytes.Length).GetAwaiter().GetResult();
                    if (n <= 0) return false;
                    pending = new char[decoder.GetCharCount(bytes, 0, n)];
                    decoder.GetChars(bytes, 0, n, pending, 0);
                    pendingPos = 0;
                }
                return true;
            }

            public override int Peek() => Fill() ? pending[pendingPos] : -1;

            public override int Read() => Fill() ? pending[pendingPos++] : -1;

            public override int Read(char[] buffer, int index, int count)
            {
                if (!Fill()) return 0;
                int n = Math.Min(count, pending.Length - pendingPos);
                Array.Copy(pending, pendingPos, buffer, index, n);
                pendingPos += n;
                return n;
            }
        }

        private void StartTls()
        {
            Write("<starttls xmlns=\"urn:ietf:params:xml:ns:xmpp-tls\"/>");
            XElement answer = ReadElement();
            if (answer.Name.LocalName != "proceed") throw new XMPPException("The server refused TLS.");
            var ssl = new SslStream(stream, false, (s, certificate, chain, errors) => config.AcceptCertificate(errors));
            // Only TLS 1.2 is offered. Smack builds its socket from an SSLContext for "TLS", which
            // leaves the choice of version to the Java runtime.
            ssl.AuthenticateAsClient(config.getServiceName(), null, System.Security.Authentication.SslProtocols.Tls12, false);
            stream = ssl;
            secure = true;
            OpenStream();
        }

        // Reads the next top-level element of the stream; a stream error or the end of the stream fail.
        private XElement ReadElement()
        {
            while (reader != null && reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    var element = BuildElement();
                    if (element.Name == XName.Get("error", StreamNs))
                    {
                        string code = element.Elements().Select(e => e.Name.LocalName).FirstOrDefault(n => n != "text");
                        throw new XMPPException(new StreamError(code, element.Elements().FirstOrDefault(e => e.Name.LocalName == "text")?.Value));
                    }
                    return element;
                }
                if (reader.NodeType == XmlNodeType.EndElement) break;
            }
            throw new IOException("The server closed the stream.");
        }

        // Builds the element the reader stands on, stopping on its end tag: reading further would wait
        // for the server's next stanza.
        private XElement BuildElement()
        {
            var element = new XElement(XName.Get(reader.LocalName, reader.NamespaceURI));
            bool empty = reader.IsEmptyElement;
            while (reader.MoveToNextAttribute())
                if (reader.Prefix != "xmlns" && reader.LocalName != "xmlns")
                    element.SetAttributeValue(XName.Get(reader.LocalName, reader.NamespaceURI), reader.Value);
            reader.MoveToElement();
            if (empty) return element;
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element: element.Add(BuildElement()); break;
                    case XmlNodeType.Text:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.SignificantWhitespace: element.Add(new XText(reader.Value)); break;
                    case XmlNodeType.EndElement: return element;
                }
            }
            throw new IOException("The server closed the stream.");
        }

        private void StartThreads()
        {
            int current = generation;
            readerThread = new Thread(() => ReadLoop(current)) { IsBackground = true, Name = "Smack Packet Reader (" + user + ")" };
            listenerThread = new Thread(() => ListenerLoop(current)) { IsBackground = true, Name = "Smack Listener Processor (" + user + ")" };
            readerThread.Start();
            listenerThread.Start();
            int interval = SmackConfiguration.getKeepAliveInterval();
            if (interval > 0)
                keepAlive = new Timer(_ => { try { if (connected) Write(" "); } catch (System.Exception) { } }, null, interval, interval);
        }

        private void ReadLoop(int current)
        {
            try
            {
                while (generation == current)
                {
                    XElement element = ReadElement();
                    Packet packet = PacketParser.Parse(element, this);
                    if (packet == null) continue;
                    DeliverToCollectors(packet);
                    lock (incoming)
                    {
                        incoming.Enqueue(packet);
                        Monitor.PulseAll(incoming);
                    }
                }
            }
            catch (System.Exception e)
            {
                if (generation == current) Shutdown(e is XMPPException ? e : new XMPPException(e.Message, e));
            }
        }

        private void ListenerLoop(int current)
        {
            while (true)
            {
                Packet packet;
                lock (incoming)
                {
                    while (incoming.Count == 0 && generation == current) Monitor.Wait(incoming);
                    if (incoming.Count == 0) return;
                    packet = incoming.Dequeue();
                }
                DeliverToListeners(packet, false);
            }
        }
    }
}
