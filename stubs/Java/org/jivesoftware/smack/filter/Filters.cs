// Stand-in for Smack 3's packet filters (org.jivesoftware.smack.filter): which stanzas a packet
// listener or collector receives.
using org.jivesoftware.smack.packet;

namespace org.jivesoftware.smack.filter
{
    public interface PacketFilter
    {
        bool accept(Packet packet);
    }

    public class AndFilter : java.lang.Object, PacketFilter
    {
        private readonly java.util.ArrayList filters = new java.util.ArrayList();
        public AndFilter(params PacketFilter[] filters) { foreach (var f in filters) addFilter(f); }
        public virtual void addFilter(PacketFilter filter) { lock (filters) filters.add(filter ?? throw new java.lang.IllegalArgumentException("Parameter cannot be null.")); }
        public virtual bool accept(Packet packet)
        {
            lock (filters)
                for (int i = 0; i < filters.size(); i++)
                    if (!((PacketFilter)filters.get(i)).accept(packet)) return false;
            return true;
        }
    }

    public class OrFilter : java.lang.Object, PacketFilter
    {
        private readonly PacketFilter[] filters;
        /// <summary>
        /// Null filters are taken here without a check, and accept then throws; Smack's OrFilter
        /// rejects them with IllegalArgumentException.
        /// </summary>
        public OrFilter(params PacketFilter[] filters) { this.filters = filters; }
        public virtual bool accept(Packet packet)
        {
            foreach (var f in filters) if (f.accept(packet)) return true;
            return false;
        }
    }

    public class NotFilter : java.lang.Object, PacketFilter
    {
        private readonly PacketFilter filter;
        /// <summary>
        /// Smack's NotFilter throws IllegalArgumentException for a null filter; this stub stores
        /// it.
        /// </summary>
        public NotFilter(PacketFilter filter) { this.filter = filter; }
        public virtual bool accept(Packet packet) => !filter.accept(packet);
    }

    public class PacketTypeFilter : java.lang.Object, PacketFilter
    {
        private readonly java.lang.Class packetType;
        /// <summary>
        /// Any class is accepted here; Smack's PacketTypeFilter throws IllegalArgumentException
        /// unless the type is a Packet subclass.
        /// </summary>
        public PacketTypeFilter(java.lang.Class packetType) { this.packetType = packetType; }
        public virtual bool accept(Packet packet) => packetType.isInstance(packet);
    }

    public class IQTypeFilter : java.lang.Object, PacketFilter
    {
        private readonly IQ.Type type;
        public IQTypeFilter(IQ.Type type) { this.type = type; }
        public virtual bool accept(Packet packet) => packet is IQ iq && iq.getType() == type;
    }

    public class PacketIDFilter : java.lang.Object, PacketFilter
    {
        private readonly string packetID;
        public PacketIDFilter(string packetID) { this.packetID = packetID ?? throw new java.lang.IllegalArgumentException("Packet ID cannot be null."); }
        public virtual bool accept(Packet packet) => packetID == packet.getPacketID();
    }

    public class MessageTypeFilter : java.lang.Object, PacketFilter
    {
        private readonly Message.Type type;
        public MessageTypeFilter(Message.Type type) { this.type = type; }
        public virtual bool accept(Packet packet) => packet is Message m && m.getType() == type;
    }

    public class FromContainsFilter : java.lang.Object, PacketFilter
    {
        private readonly string from;
        public FromContainsFilter(string from) { this.from = from.ToLowerInvariant(); }
        public virtual bool accept(Packet packet) => packet.getFrom() != null && packet.getFrom().ToLowerInvariant().Contains(from);
    }

    public class PacketExtensionFilter : java.lang.Object, PacketFilter
    {
        private readonly string elementName, @namespace;
        public PacketExtensionFilter(string elementName, string @namespace) { this.elementName = elementName; this.@namespace = @namespace; }
        public PacketExtensionFilter(string @namespace) : this(null, @namespace) { }
        public virtual bool accept(Packet packet) => packet.getExtension(elementName, @namespace) != null;
    }
}
