// Stand-in for Smack 3's one-to-one chats (org.jivesoftware.smack.Chat/ChatManager): message
// threads with one participant, created on demand for incoming chat messages.
using System.Collections.Generic;
using org.jivesoftware.smack.filter;
using org.jivesoftware.smack.packet;

namespace org.jivesoftware.smack
{
    public interface MessageListener
    {
        void processMessage(Chat chat, Message message);
    }

    public interface ChatManagerListener
    {
        void chatCreated(Chat chat, bool createdLocally);
    }

    public class Chat : java.lang.Object
    {
        private readonly ChatManager manager;
        private readonly string participant, threadID;
        private readonly List<MessageListener> listeners = new List<MessageListener>();

        internal Chat(ChatManager manager, string participant, string threadID) { this.manager = manager; this.participant = participant; this.threadID = threadID; }

        public virtual string getParticipant() => participant;
        public virtual string getThreadID() => threadID;
        public virtual void addMessageListener(MessageListener listener) { lock (listeners) if (listener != null && !listeners.Contains(listener)) listeners.Add(listener); }
        public virtual void removeMessageListener(MessageListener listener) { lock (listeners) listeners.Remove(listener); }
        public virtual java.util.Collection getListeners() { var l = new java.util.ArrayList(); lock (listeners) foreach (var x in listeners) l.add(x); return l; }

        public virtual void sendMessage(string text)
        {
            var message = new Message(participant, Message.Type.chat);
            message.setBody(text);
            sendMessage(message);
        }

        public virtual void sendMessage(Message message)
        {
            message.setTo(participant);
            message.setType(Message.Type.chat);
            message.setThread(threadID);
            // Smack's ChatManager runs its outgoing message interceptors before sending; this stub
            // hands the message straight to the connection.
            manager.Connection.sendPacket(message);
        }

        internal void Deliver(Message message)
        {
            MessageListener[] current;
            lock (listeners) current = listeners.ToArray();
            foreach (var l in current) l.processMessage(this, message);
        }
    }

    public class ChatManager : java.lang.Object, PacketListener
    {
        internal readonly Connection Connection;
        private readonly Dictionary<string, Chat> chatsByThread = new Dictionary<string, Chat>();
        private readonly Dictionary<string, Chat> chatsByJid = new Dictionary<string, Chat>();
        private readonly List<ChatManagerListener> listeners = new List<ChatManagerListener>();
        private MatchMode matchMode = MatchMode.BARE_JID;

        internal ChatManager(Connection connection)
        {
            Connection = connection;
            // Only chat-type messages reach this manager, while Smack 3's ChatManager listens to
            // every message that is not groupchat or headline.
            connection.addPacketListener(this, new MessageTypeFilter(Message.Type.chat));
        }

        public virtual void setMatchMode(MatchMode mode) => matchMode = mode;
        public virtual MatchMode getMatchMode() => matchMode;
        public virtual void addChatListener(ChatManagerListener listener) { lock (listeners) if (!listeners.Contains(listener)) listeners.Add(listener); }
        public virtual void removeChatListener(ChatManagerListener listener) { lock (listeners) listeners.Remove(listener); }

        public virtual Chat createChat(string userJID, MessageListener listener) => createChat(userJID, Packet.nextID(), listener);

        public virtual Chat createChat(string userJID, string threadID, MessageListener listener)
        {
            var chat = Create(userJID, threadID, true);
            chat.addMessageListener(listener);
            return chat;
        }

        public virtual Chat getThreadChat(string thread) { lock (chatsByThread) return thread != null && chatsByThread.TryGetValue(thread, out var c) ? c : null; }

        private Chat Create(string userJID, string threadID, bool createdLocally)
        {
            var chat = new Chat(this, userJID, threadID);
            lock (chatsByThread)
            {
                chatsByThread[threadID] = chat;
                chatsByJid[userJID] = chat;
                int slash = userJID.IndexOf('/');
                if (slash > 0) chatsByJid[userJID.Substring(0, slash)] = chat;
            }
            ChatManagerListener[] current;
            lock (listeners) current = listeners.ToArray();
            foreach (var l in current) l.chatCreated(chat, createdLocally);
            return chat;
        }

        private Chat Find(string from)
        {
            lock (chatsByThread)
            {
                if (chatsByJid.TryGetValue(from, out var chat)) return chat;
                int slash = from.IndexOf('/');
                if (matchMode == MatchMode.BARE_JID && slash > 0 && chatsByJid.TryGetValue(from.Substring(0, slash), out chat)) return chat;
            }
            return null;
        }

        public virtual void processPacket(Packet packet)
        {
            var message = (Message)packet;
            if (message.getFrom() == null) return;
            Chat chat = message.getThread() != null ? getThreadChat(message.getThread()) : null;
            if (chat == null && matchMode != MatchMode.NONE) chat = Find(message.getFrom());
            if (chat == null) chat = Create(message.getFrom(), message.getThread() ?? Packet.nextID(), false);
            chat.Deliver(message);
        }

        public sealed class MatchMode : java.lang.Object
        {
            public static readonly MatchMode NONE = new MatchMode("NONE");
            public static readonly MatchMode SUPPLIED_JID = new MatchMode("SUPPLIED_JID");
            public static readonly MatchMode BARE_JID = new MatchMode("BARE_JID");
            private readonly string value;
            private MatchMode(string value) { this.value = value; }
            public override string toString() => value;
        }
    }
}
