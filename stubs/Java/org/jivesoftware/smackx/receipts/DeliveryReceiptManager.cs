// Stand-in for Smack's message delivery receipts (org.jivesoftware.smackx.receipts, XEP-0184):
// requests receipts on outgoing messages, answers requests and reports incoming receipts.
using System.Collections.Generic;
using org.jivesoftware.smack;
using org.jivesoftware.smack.filter;
using org.jivesoftware.smack.packet;

namespace org.jivesoftware.smackx.receipts
{
    public interface ReceiptReceivedListener
    {
        void onReceiptReceived(string fromJid, string toJid, string receiptId);
    }

    public class DeliveryReceiptManager : java.lang.Object, PacketListener
    {
        private const string Ns = "urn:xmpp:receipts";
        private static readonly Dictionary<Connection, DeliveryReceiptManager> managers = new Dictionary<Connection, DeliveryReceiptManager>();
        private readonly Connection connection;
        private readonly List<ReceiptReceivedListener> listeners = new List<ReceiptReceivedListener>();
        private volatile bool autoReceipts;

        private DeliveryReceiptManager(Connection connection)
        {
            this.connection = connection;
            // Adds no receipts feature to service discovery, which Smack's manager does when it is
            // made.
            connection.addPacketListener(this, new OrFilter(new PacketExtensionFilter("request", Ns), new PacketExtensionFilter("received", Ns)));
        }

        public static DeliveryReceiptManager getInstanceFor(Connection connection)
        {
            lock (managers) return managers.TryGetValue(connection, out var m) ? m : managers[connection] = new DeliveryReceiptManager(connection);
        }

        public static void addDeliveryReceiptRequest(Message message) => message.addExtension(new DefaultPacketExtension("request", Ns, "<request xmlns=\"" + Ns + "\"/>"));

        public virtual void setAutoReceiptsEnabled(bool enabled) => autoReceipts = enabled;
        public virtual void addReceiptReceivedListener(ReceiptReceivedListener listener) { lock (listeners) listeners.Add(listener); }
        public virtual void removeReceiptReceivedListener(ReceiptReceivedListener listener) { lock (listeners) listeners.Remove(listener); }

        public virtual void processPacket(Packet packet)
        {
            if (packet.getExtension("received", Ns) is DefaultPacketExtension received)
            {
                string id = (string)System.Xml.Linq.XElement.Parse(received.toXML()).Attribute("id");
                ReceiptReceivedListener[] current;
                lock (listeners) current = listeners.ToArray();
                foreach (var l in current) l.onReceiptReceived(packet.getFrom(), packet.getTo(), id);
            }
            if (autoReceipts && packet.getExtension("request", Ns) != null && packet.getFrom() != null)
            {
                // The receipt keeps the incoming message's type, where Smack's manager sends its
                // receipt as a normal message.
                var receipt = new Message(packet.getFrom(), ((Message)packet).getType());
                receipt.addExtension(new DefaultPacketExtension("received", Ns, "<received xmlns=\"" + Ns + "\" id=\"" + Packet.Escape(packet.getPacketID()) + "\"/>"));
                connection.sendPacket(receipt);
            }
        }
    }
}
