// Stand-in for Smack 3's extensions used by the chat client (org.jivesoftware.smackx): data forms
// (XEP-0004), chat states (XEP-0085) and message event requests (XEP-0022).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using org.jivesoftware.smack;
using org.jivesoftware.smack.filter;
using org.jivesoftware.smack.packet;

namespace org.jivesoftware.smackx
{
    public class FormField : java.lang.Object
    {
        private readonly string variable;
        private string type;
        private readonly List<string> values = new List<string>();
        public FormField(string variable) { this.variable = variable; }
        public virtual string getVariable() => variable;
        public virtual void setType(string type) => this.type = type;
        public virtual void addValue(string value) { lock (values) values.Add(value); }
        internal XElement ToElement()
        {
            var field = new XElement(XName.Get("field", Form.Ns), new XAttribute("var", variable));
            if (type != null) field.Add(new XAttribute("type", type));
            lock (values) foreach (var v in values) field.Add(new XElement(XName.Get("value", Form.Ns), v));
            return field;
        }
    }

    public class Form : java.lang.Object
    {
        internal const string Ns = "jabber:x:data";
        private readonly string type;
        private readonly List<FormField> fields = new List<FormField>();
        public Form(string type) { this.type = type; }
        public virtual void addField(FormField field) { lock (fields) fields.Add(field); }
        public virtual string toXML()
        {
            var x = new XElement(XName.Get("x", Ns), new XAttribute("type", type));
            lock (fields) foreach (var f in fields) x.Add(f.ToElement());
            return x.ToString(SaveOptions.DisableFormatting);
        }
    }

    public sealed class ChatState : java.lang.Enum
    {
        public static readonly ChatState active = new ChatState("active", 0);
        public static readonly ChatState composing = new ChatState("composing", 1);
        public static readonly ChatState paused = new ChatState("paused", 2);
        public static readonly ChatState inactive = new ChatState("inactive", 3);
        public static readonly ChatState gone = new ChatState("gone", 4);
        private ChatState(string name, int ordinal) : base(name, ordinal) { }
        internal static ChatState[] All => new[] { active, composing, paused, inactive, gone };
    }

    public interface ChatStateListener : MessageListener
    {
        void stateChanged(Chat chat, ChatState state);
    }

    // Adds the current chat state to outgoing chat messages and tells a chat's ChatStateListeners of
    // the states in incoming ones.
    public class ChatStateManager : java.lang.Object, PacketListener, ChatManagerListener, MessageListener
    {
        internal const string Ns = "http://jabber.org/protocol/chatstates";
        private static readonly Dictionary<Connection, ChatStateManager> managers = new Dictionary<Connection, ChatStateManager>();
        private readonly Connection connection;
        private readonly Dictionary<Chat, ChatState> states = new Dictionary<Chat, ChatState>();

        private ChatStateManager(Connection connection)
        {
            this.connection = connection;
            ((XMPPConnection)connection).getChatManager().addChatListener(this);
        }

        public static ChatStateManager getInstance(Connection connection)
        {
            if (connection == null) return null;
            lock (managers) return managers.TryGetValue(connection, out var m) ? m : managers[connection] = new ChatStateManager(connection);
        }

        public virtual bool setCurrentState(ChatState newState, Chat chat)
        {
            lock (states)
            {
                if (states.TryGetValue(chat, out var old) && old == newState) return false;
                states[chat] = newState;
            }
            var message = new Message();
            message.addExtension(new DefaultPacketExtension(newState.name(), Ns));
            chat.sendMessage(message);
            return true;
        }

        public virtual void chatCreated(Chat chat, bool createdLocally) => chat.addMessageListener(this);

        /// <summary>
        /// Outgoing messages get no chat state from this manager; only setCurrentState sends one,
        /// as a separate message. Smack's ChatStateManager also uses a packet interceptor to attach
        /// a state to each outgoing chat message.
        /// </summary>
        public virtual void processPacket(Packet packet) { }

        public virtual void processMessage(Chat chat, Message message)
        {
            foreach (PacketExtension e in message.getExtensions().toArray())
            {
                if (e.getNamespace() != Ns) continue;
                var state = ChatState.All.FirstOrDefault(s => s.name() == e.getElementName());
                if (state == null) continue;
                foreach (var l in chat.getListeners().toArray())
                    if (l is ChatStateListener listener) listener.stateChanged(chat, state);
            }
        }
    }

    public class MessageEventManager : java.lang.Object
    {
        // Asks the receiver of the message for the events chosen (jabber:x:event).
        public static void addNotificationsRequests(Message message, bool offline, bool delivered, bool displayed, bool composing)
        {
            var x = new XElement(XName.Get("x", "jabber:x:event"));
            if (offline) x.Add(new XElement(XName.Get("offline", "jabber:x:event")));
            if (delivered) x.Add(new XElement(XName.Get("delivered", "jabber:x:event")));
            if (displayed) x.Add(new XElement(XName.Get("displayed", "jabber:x:event")));
            if (composing) x.Add(new XElement(XName.Get("composing", "jabber:x:event")));
            message.addExtension(new DefaultPacketExtension("x", "jabber:x:event", x.ToString(SaveOptions.DisableFormatting)));
        }
    }
}
