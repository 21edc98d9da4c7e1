// Stand-in for Smack 3's file transfer (org.jivesoftware.smackx.filetransfer): stream initiation
// (XEP-0096) offers, and the file itself sent in base64 blocks over in-band bytestreams (XEP-0047).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using org.jivesoftware.smack;
using org.jivesoftware.smack.filter;
using org.jivesoftware.smack.packet;

namespace org.jivesoftware.smackx.filetransfer
{
    public interface FileTransferListener
    {
        void fileTransferRequest(FileTransferRequest request);
    }

    public class FileTransferNegotiator : java.lang.Object
    {
        // Only in-band bytestreams are offered and accepted; the stand-in knows no other method.
        public static bool IBB_ONLY = true;
        private static readonly HashSet<Connection> enabled = new HashSet<Connection>();

        /// <summary>
        /// This only records the flag, which the manager reads when an offer arrives; without it
        /// every offer is rejected. Smack's negotiator also adds or removes the file transfer
        /// features in service discovery.
        /// </summary>
        public static void setServiceEnabled(Connection connection, bool isEnabled)
        {
            lock (enabled) { if (isEnabled) enabled.Add(connection); else enabled.Remove(connection); }
        }

        internal static bool isServiceEnabled(Connection connection) { lock (enabled) return enabled.Contains(connection); }
    }

    public abstract class FileTransfer : java.lang.Object
    {
        internal const string SiNs = "http://jabber.org/protocol/si";
        internal const string ProfileNs = "http://jabber.org/protocol/si/profile/file-transfer";
        internal const string IbbNs = "http://jabber.org/protocol/ibb";
        internal const int BlockSize = 4096;
        protected internal readonly Connection connection;
        protected internal readonly string peer, streamID;
        protected internal string fileName;
        protected internal long fileSize = -1, amount;
        private volatile Status status = Status.initial;

        protected FileTransfer(Connection connection, string peer, string streamID) { this.connection = connection; this.peer = peer; this.streamID = streamID; }

        public virtual string getFileName() => fileName;
        public virtual long getFileSize() => fileSize;
        public virtual string getPeer() => peer;
        public virtual string getStreamID() => streamID;
        public virtual long getAmountWritten() => Interlocked.Read(ref amount);
        public virtual Status getStatus() => status;
        public virtual double getProgress() => fileSize <= 0 ? 0 : (double)getAmountWritten() / fileSize;
        public virtual bool isDone() => status == Status.cancelled || status == Status.error || status == Status.complete || status == Status.refused;
        public virtual void cancel() => setStatus(Status.cancelled);
        /// <summary>
        /// Once a transfer is done its status stays fixed here, so an error after a cancel leaves
        /// it cancelled. Smack's setStatus assigns the new value in every case.
        /// </summary>
        protected internal void setStatus(Status status) { if (!isDone()) this.status = status; }

        internal static IQ NewIQ(string to, IQ.Type type, XElement child, string id = null)
        {
            var iq = new UnparsedIQ(child?.ToString(SaveOptions.DisableFormatting) ?? "");
            iq.setTo(to);
            iq.setType(type);
            if (id != null) iq.setPacketID(id);
            return iq;
        }

        internal IQ Request(IQ iq)
        {
            var collector = connection.createPacketCollector(new PacketIDFilter(iq.getPacketID()));
            try
            {
                connection.sendPacket(iq);
                return (IQ)collector.nextResult(SmackConfiguration.getPacketReplyTimeout() * 6);
            }
            finally { collector.cancel(); }
        }

        public sealed class Status : java.lang.Enum
        {
            public static readonly Status error = new Status("error", 0);
            public static readonly Status initial = new Status("initial", 1);
            public static readonly Status negotiating_transfer = new Status("negotiating_transfer", 2);
            public static readonly Status refused = new Status("refused", 3);
            public static readonly Status negotiating_stream = new Status("negotiating_stream", 4);
            public static readonly Status negotiated = new Status("negotiated", 5);
            public static readonly Status in_progress = new Status("in_progress", 6);
            public static readonly Status complete = new Status("complete", 7);
            public static readonly Status cancelled = new Status("cancelled", 8);
            private Status(string name, int ordinal) : base(name, ordinal) { }
        }
    }

    public class OutgoingFileTransfer : FileTransfer
    {
        internal OutgoingFileTransfer(Connection connection, string peer) : base(connection, peer, "jsi_" + Packet.nextID()) { }

        // Offers the file and sends it on a thread of its own; the status tells how far it got.
        public virtual void sendFile(java.io.File file, string description)
        {
            // There is no check here for a send already running or for a file that can't be read.
            // FileInfo.Length throws for a missing file. Smack's sendFile refuses a second call
            // and rejects a null or unreadable file with its own exceptions.
            fileName = file.getName();
            fileSize = new FileInfo(file.getAbsolutePath()).Length;
            string path = file.getAbsolutePath();
            setStatus(Status.negotiating_transfer);
            new Thread(() => Send(path, description)) { IsBackground = true, Name = "File Transfer " + streamID }.Start();
        }

        private void Send(string path, string description)
        {
            try
            {
                XNamespace si = SiNs, profile = ProfileNs, data = "jabber:x:data", neg = "http://jabber.org/protocol/feature-neg";
                var offer = new XElement(si + "si", new XAttribute("id", streamID), new XAttribute("profile", ProfileNs),
                    new XElement(profile + "file", new XAttribute("name", fileName), new XAttribute("size", fileSize), new XElement(profile + "desc", description ?? "")),
                    new XElement(neg + "feature", new XElement(data + "x", new XAttribute("type", "form"),
                        new XElement(data + "field", new XAttribute("var", "stream-method"), new XAttribute("type", "list-single"),
                            new XElement(data + "option", new XElement(data + "value", IbbNs))))));
                IQ answer = Request(NewIQ(peer, IQ.Type.SET, offer));
                if (answer == null || answer.getType() == IQ.Type.ERROR) { setStatus(answer == null ? Status.error : Status.refused); return; }
                setStatus(Status.negotiating_stream);
                XNamespace ibb = IbbNs;
                answer = Request(NewIQ(peer, IQ.Type.SET, new XElement(ibb + "open", new XAttribute("sid", streamID), new XAttribute("block-size", BlockSize), new XAttribute("stanza", "iq"))));
                if (answer == null || answer.getType() == IQ.Type.ERROR) { setStatus(Status.error); return; }
                setStatus(Status.negotiated);
                setStatus(Status.in_progress);
                using (var input = File.OpenRead(path))
                {
                    var buffer = new byte[BlockSize];
                    int n, seq = 0;
                    while ((n = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        if (isDone()) break;
                        answer = Request(NewIQ(peer, IQ.Type.SET, new XElement(ibb + "data", new XAttribute("sid", streamID), new XAttribute("seq", seq++ & 0xFFFF), Convert.ToBase64String(buffer, 0, n))));
                        if (answer == null || answer.getType() == IQ.Type.ERROR) { setStatus(Status.error); return; }
                        Interlocked.Add(ref amount, n);
                    }
                }
                Request(NewIQ(peer, IQ.Type.SET, new XElement(ibb + "close", new XAttribute("sid", streamID))));
                setStatus(Status.complete);
            }
            catch (System.Exception)
            {
                setStatus(Status.error);
            }
        }
    }

    public class IncomingFileTransfer : FileTransfer
    {
        private readonly FileTransferRequest request;
        private FileStream output;

        internal IncomingFileTransfer(FileTransferRequest request) : base(request.Manager.Connection, request.getRequestor(), request.getStreamID())
        {
            this.request = request;
            fileName = request.getFileName();
            fileSize = request.getFileSize();
        }

        // Accepts the offer and writes the blocks that arrive into the file.
        public virtual void recieveFile(java.io.File file)
        {
            output = File.Create(file.getAbsolutePath());
            request.Manager.Incoming(this);
            XNamespace si = SiNs, data = "jabber:x:data", neg = "http://jabber.org/protocol/feature-neg";
            var accept = new XElement(si + "si", new XElement(neg + "feature", new XElement(data + "x", new XAttribute("type", "submit"),
                new XElement(data + "field", new XAttribute("var", "stream-method"), new XElement(data + "value", IbbNs)))));
            connection.sendPacket(NewIQ(peer, IQ.Type.RESULT, accept, request.OfferId));
            setStatus(Status.negotiating_stream);
        }

        public override void cancel()
        {
            base.cancel();
            Close();
        }

        private void Close()
        {
            lock (this) { output?.Dispose(); output = null; }
            request.Manager.Finished(this);
        }

        internal void OnIbb(IQ iq, XElement element)
        {
            var reply = NewIQ(iq.getFrom(), IQ.Type.RESULT, null, iq.getPacketID());
            switch (element.Name.LocalName)
            {
                case "open": setStatus(Status.negotiated); setStatus(Status.in_progress); break;
                case "data":
                    byte[] block = Convert.FromBase64String(element.Value);
                    lock (this) output?.Write(block, 0, block.Length);
                    Interlocked.Add(ref amount, block.Length);
                    break;
                case "close":
                    Close();
                    setStatus(getAmountWritten() == fileSize || fileSize < 0 ? Status.complete : Status.error);
                    break;
            }
            if (isDone() && element.Name.LocalName != "close") { reply.setType(IQ.Type.ERROR); reply.setError(new XMPPError(XMPPError.Condition.service_unavailable)); }
            connection.sendPacket(reply);
        }
    }

    public class FileTransferRequest : java.lang.Object
    {
        internal readonly FileTransferManager Manager;
        internal readonly string OfferId;
        private readonly string requestor, streamID, fileName, description;
        private readonly long fileSize;

        internal FileTransferRequest(FileTransferManager manager, IQ offer, XElement si)
        {
            Manager = manager;
            OfferId = offer.getPacketID();
            requestor = offer.getFrom();
            streamID = (string)si.Attribute("id");
            var file = si.Element(XName.Get("file", FileTransfer.ProfileNs));
            fileName = (string)file?.Attribute("name");
            long.TryParse((string)file?.Attribute("size"), out fileSize);
            description = file?.Element(XName.Get("desc", FileTransfer.ProfileNs))?.Value;
        }

        public virtual string getFileName() => fileName;
        public virtual long getFileSize() => fileSize;
        public virtual string getDescription() => description;
        public virtual string getRequestor() => requestor;
        public virtual string getStreamID() => streamID;
        public virtual IncomingFileTransfer accept() => new IncomingFileTransfer(this);

        public virtual void reject()
        {
            var refusal = FileTransfer.NewIQ(requestor, IQ.Type.ERROR, null, OfferId);
            refusal.setError(new XMPPError(403, "cancel", "forbidden", "Offer Declined"));
            Manager.Connection.sendPacket(refusal);
        }
    }

    public class FileTransferManager : java.lang.Object, PacketListener
    {
        internal readonly Connection Connection;
        private readonly List<FileTransferListener> listeners = new List<FileTransferListener>();
        private readonly Dictionary<string, IncomingFileTransfer> incoming = new Dictionary<string, IncomingFileTransfer>();

        public FileTransferManager(Connection connection)
        {
            Connection = connection;
            connection.addPacketListener(this, new IQTypeFilter(IQ.Type.SET));
        }

        public virtual void addFileTransferListener(FileTransferListener listener) { lock (listeners) listeners.Add(listener); }
        public virtual void removeFileTransferListener(FileTransferListener listener) { lock (listeners) listeners.Remove(listener); }

        public virtual OutgoingFileTransfer createOutgoingFileTransfer(string userID)
        {
            // Only a slash is required here, so an id such as "host/" passes. Smack also requires
            // the name, server and resource parts to be non-empty and throws the same exception
            // otherwise.
            if (string.IsNullOrEmpty(userID) || userID.IndexOf('/') < 0) throw new java.lang.IllegalArgumentException("The provided user id was not fully qualified");
            return new OutgoingFileTransfer(Connection, userID);
        }

        internal void Incoming(IncomingFileTransfer transfer) { lock (incoming) incoming[transfer.getStreamID()] = transfer; }
        internal void Finished(IncomingFileTransfer transfer) { lock (incoming) incoming.Remove(transfer.getStreamID()); }

        public virtual void processPacket(Packet packet)
        {
            if (!(packet is UnparsedIQ iq) || string.IsNullOrEmpty(iq.getChildElementXML())) return;
            var element = XElement.Parse(iq.getChildElementXML());
            if (element.Name == XName.Get("si", FileTransfer.SiNs))
            {
                var request = new FileTransferRequest(this, iq, element);
                FileTransferListener[] current;
                lock (listeners) current = listeners.ToArray();
                if (current.Length == 0 || !FileTransferNegotiator.isServiceEnabled(Connection)) { request.reject(); return; }
                foreach (var l in current) l.fileTransferRequest(request);
            }
            else if (element.Name.NamespaceName == FileTransfer.IbbNs)
            {
                IncomingFileTransfer transfer;
                lock (incoming) incoming.TryGetValue((string)element.Attribute("sid") ?? "", out transfer);
                if (transfer != null) transfer.OnIbb(iq, element);
                else
                {
                    var refusal = FileTransfer.NewIQ(iq.getFrom(), IQ.Type.ERROR, null, iq.getPacketID());
                    refusal.setError(new XMPPError(404, "cancel", "item-not-found", null));
                    Connection.sendPacket(refusal);
                }
            }
        }
    }
}
