// Stand-in for Smack 3's multi-user chat (org.jivesoftware.smackx.muc, XEP-0045): rooms on the MUC
// component of the XMPP server, joined, created, configured and left through presence and IQ stanzas.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using org.jivesoftware.smack;
using org.jivesoftware.smack.filter;
using org.jivesoftware.smack.packet;
using org.jivesoftware.smackx;

namespace org.jivesoftware.smackx.muc
{
    public interface InvitationListener
    {
        void invitationReceived(Connection conn, string room, string inviter, string reason, string password, Message message);
    }

    public interface InvitationRejectionListener
    {
        void invitationDeclined(string invitee, string reason);
    }

    public interface SubjectUpdatedListener
    {
        void subjectUpdated(string subject, string from);
    }

    public interface ParticipantStatusListener
    {
        void joined(string participant);
        void left(string participant);
        void kicked(string participant, string actor, string reason);
        void banned(string participant, string actor, string reason);
        void voiceGranted(string participant);
        void voiceRevoked(string participant);
        void membershipGranted(string participant);
        void membershipRevoked(string participant);
        void moderatorGranted(string participant);
        void moderatorRevoked(string participant);
        void ownershipGranted(string participant);
        void ownershipRevoked(string participant);
        void adminGranted(string participant);
        void adminRevoked(string participant);
        void nicknameChanged(string participant, string newNickname);
    }

    public class DiscussionHistory : java.lang.Object
    {
        /// <summary>
        /// This stub limits history only by stanza count and start date; Smack's DiscussionHistory
        /// also offers limits by characters and by seconds.
        /// </summary>
        private int maxStanzas = -1;
        private java.util.Date since;
        public virtual void setMaxStanzas(int maxStanzas) => this.maxStanzas = maxStanzas;
        public virtual void setSince(java.util.Date since) => this.since = since;
        /// <summary>
        /// Unlike Smack, which sends no history element when no limit is set, this stub always
        /// builds one, so an unconfigured history sends an empty history element.
        /// </summary>
        internal XElement ToElement()
        {
            var history = new XElement(XName.Get("history", MultiUserChat.MucNs));
            if (maxStanzas >= 0) history.Add(new XAttribute("maxstanzas", maxStanzas));
            if (since != null) history.Add(new XAttribute("since", System.DateTimeOffset.FromUnixTimeMilliseconds(since.getTime()).UtcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'")));
            return history;
        }
    }

    public class HostedRoom : java.lang.Object
    {
        private readonly string jid, name;
        internal HostedRoom(string jid, string name) { this.jid = jid; this.name = name; }
        public virtual string getJid() => jid;
        public virtual string getName() => name;
    }

    public class RoomInfo : java.lang.Object
    {
        private readonly string room, description, subject;
        private readonly bool persistent;
        internal RoomInfo(string room, string description, string subject, bool persistent) { this.room = room; this.description = description; this.subject = subject; this.persistent = persistent; }
        public virtual string getRoom() => room;
        public virtual string getDescription() => description;
        public virtual string getSubject() => subject;
        public virtual bool isPersistent() => persistent;
    }

    public class Occupant : java.lang.Object
    {
        private readonly string jid, affiliation, role, nick;
        internal Occupant(string jid, string affiliation, string role, string nick) { this.jid = jid; this.affiliation = affiliation; this.role = role; this.nick = nick; }
        public virtual string getJid() => jid;
        public virtual string getAffiliation() => affiliation;
        public virtual string getRole() => role;
        public virtual string getNick() => nick;
    }

    public class MultiUserChat : java.lang.Object
    {
        internal const string MucNs = "http://jabber.org/protocol/muc";
        internal const string UserNs = "http://jabber.org/protocol/muc#user";
        private const string OwnerNs = "http://jabber.org/protocol/muc#owner";
        private static readonly Dictionary<Connection, List<InvitationListener>> invitationListeners = new Dictionary<Connection, List<InvitationListener>>();
        private readonly Connection connection;
        private readonly string room;
        private readonly Dictionary<string, Presence> occupants = new Dictionary<string, Presence>();
        private readonly List<PacketListener> messageListeners = new List<PacketListener>();
        private readonly List<ParticipantStatusListener> participantListeners = new List<ParticipantStatusListener>();
        private readonly List<SubjectUpdatedListener> subjectListeners = new List<SubjectUpdatedListener>();
        private readonly List<InvitationRejectionListener> rejectionListeners = new List<InvitationRejectionListener>();
        private readonly RoomListener roomListener;
        private string nickname, subject;
        private bool joined;

        public MultiUserChat(Connection connection, string room)
        {
            this.connection = connection;
            this.room = room.ToLowerInvariant();
            roomListener = new RoomListener(this);
        }

        public virtual string getRoom() => room;
        public virtual string getNickname() => nickname;
        public virtual string getSubject() => subject;
        public virtual bool isJoined() => joined;

        // Sends the room presence and waits for the room to answer with this user's own presence.
        private Presence EnterRoom(string nickname, string password, DiscussionHistory history, long timeout)
        {
            var presence = new Presence(Presence.Type.available);
            presence.setTo(room + "/" + nickname);
            var x = new XElement(XName.Get("x", MucNs));
            if (!string.IsNullOrEmpty(password)) x.Add(new XElement(XName.Get("password", MucNs), password));
            if (history != null) x.Add(history.ToElement());
            presence.addExtension(new DefaultPacketExtension("x", MucNs, x.ToString(SaveOptions.DisableFormatting)));
            connection.addPacketListener(roomListener, new FromContainsFilter(room));
            var collector = connection.createPacketCollector(new AndFilter(new FromContainsFilter(room + "/" + nickname), new PacketTypeFilter(java.lang.Class.forType(typeof(Presence)))));
            Presence answer;
            try
            {
                connection.sendPacket(presence);
                answer = (Presence)collector.nextResult(timeout);
            }
            finally { collector.cancel(); }
            if (answer == null) { connection.removePacketListener(roomListener); throw new XMPPException("No response from server."); }
            if (answer.getError() != null) { connection.removePacketListener(roomListener); throw new XMPPException(answer.getError()); }
            this.nickname = nickname;
            joined = true;
            return answer;
        }

        public virtual void join(string nickname) => join(nickname, null, null, SmackConfiguration.getPacketReplyTimeout());
        public virtual void join(string nickname, string password) => join(nickname, password, null, SmackConfiguration.getPacketReplyTimeout());

        /// <summary>
        /// This stub skips Smack's check that throws IllegalArgumentException for a null or blank
        /// nickname, here and in create.
        /// </summary>
        public virtual void join(string nickname, string password, DiscussionHistory history, long timeout)
        {
            lock (this)
            {
                if (joined) leave();
                EnterRoom(nickname, password, history, timeout);
            }
        }

        // Creates the room; the server answers with status 201 when the room is new and locked until configured.
        public virtual void create(string nickname)
        {
            lock (this)
            {
                if (joined) throw new java.lang.IllegalStateException("Creation failed - User already joined the room.");
                Presence answer = EnterRoom(nickname, null, null, SmackConfiguration.getPacketReplyTimeout());
                var user = answer.getExtension("x", UserNs) as DefaultPacketExtension;
                if (user == null || !XElement.Parse(user.toXML()).Elements(XName.Get("status", UserNs)).Any(s => (string)s.Attribute("code") == "201"))
                {
                    leave();
                    throw new XMPPException("Creation failed - Missing acknowledge of room creation.");
                }
            }
        }

        public virtual void sendConfigurationForm(Form form)
        {
            // Smack sends the configuration form as it is given; this stub also adds the hidden
            // FORM_TYPE field when the form lacks one.
            var x = XElement.Parse(form.toXML());
            // XEP-0045 names the form type in a hidden field; servers refuse a configuration without it.
            if (!x.Elements().Any(f => (string)f.Attribute("var") == "FORM_TYPE"))
                x.AddFirst(new XElement(XName.Get("field", "jabber:x:data"), new XAttribute("var", "FORM_TYPE"), new XAttribute("type", "hidden"),
                    new XElement(XName.Get("value", "jabber:x:data"), "http://jabber.org/protocol/muc#roomconfig")));
            var query = new XElement(XName.Get("query", OwnerNs), x);
            SendIQ(IQ.Type.SET, query);
        }

        public virtual void leave()
        {
            lock (this)
            {
                if (!joined) return;
                var presence = new Presence(Presence.Type.unavailable);
                presence.setTo(room + "/" + nickname);
                connection.sendPacket(presence);
                connection.removePacketListener(roomListener);
                lock (occupants) occupants.Clear();
                joined = false;
            }
        }

        public virtual void destroy(string reason, string alternateJID)
        {
            var destroy = new XElement(XName.Get("destroy", OwnerNs));
            if (!string.IsNullOrEmpty(alternateJID)) destroy.Add(new XAttribute("jid", alternateJID));
            if (reason != null) destroy.Add(new XElement(XName.Get("reason", OwnerNs), reason));
            SendIQ(IQ.Type.SET, new XElement(XName.Get("query", OwnerNs), destroy));
            lock (occupants) occupants.Clear();
            joined = false;
            connection.removePacketListener(roomListener);
        }

        private IQ SendIQ(IQ.Type type, XElement query)
        {
            var iq = new UnparsedIQ(query.ToString(SaveOptions.DisableFormatting));
            iq.setTo(room);
            iq.setType(type);
            return Request(connection, iq);
        }

        internal static IQ Request(Connection connection, IQ iq)
        {
            var collector = connection.createPacketCollector(new PacketIDFilter(iq.getPacketID()));
            IQ answer;
            try
            {
                connection.sendPacket(iq);
                answer = (IQ)collector.nextResult(SmackConfiguration.getPacketReplyTimeout());
            }
            finally { collector.cancel(); }
            if (answer == null) throw new XMPPException("No response from server.");
            if (answer.getType() == IQ.Type.ERROR) throw new XMPPException(answer.getError());
            return answer;
        }

        /// <summary>
        /// This stub returns as soon as the message is sent; Smack waits for the room to echo the
        /// new subject and throws XMPPException on an error or on no answer.
        /// </summary>
        public virtual void changeSubject(string subject)
        {
            var message = new Message(room, Message.Type.groupchat);
            message.setSubject(subject);
            connection.sendPacket(message);
        }

        public virtual void sendMessage(string text)
        {
            var message = new Message(room, Message.Type.groupchat);
            message.setBody(text);
            connection.sendPacket(message);
        }

        /// <summary>
        /// This stub readdresses the message to the room as groupchat; Smack sends it unchanged and
        /// expects one built by createMessage.
        /// </summary>
        public virtual void sendMessage(Message message)
        {
            message.setTo(room);
            message.setType(Message.Type.groupchat);
            connection.sendPacket(message);
        }

        public virtual void invite(string user, string reason)
        {
            var message = new Message(room);
            var x = new XElement(XName.Get("x", UserNs), new XElement(XName.Get("invite", UserNs), new XAttribute("to", user), reason == null ? null : new XElement(XName.Get("reason", UserNs), reason)));
            message.addExtension(new DefaultPacketExtension("x", UserNs, x.ToString(SaveOptions.DisableFormatting)));
            connection.sendPacket(message);
        }

        public virtual java.util.Iterator getOccupants()
        {
            var list = new java.util.ArrayList();
            lock (occupants) foreach (var jid in occupants.Keys) list.add(jid);
            return list.iterator();
        }

        public virtual int getOccupantsCount() { lock (occupants) return occupants.Count; }

        // The occupant by its room JID (room@service/nick), with the real JID when the room shows it.
        public virtual Occupant getOccupant(string user)
        {
            Presence presence;
            lock (occupants) if (!occupants.TryGetValue(user, out presence)) return null;
            var item = ItemOf(presence);
            return new Occupant((string)item?.Attribute("jid"), (string)item?.Attribute("affiliation"), (string)item?.Attribute("role"), user.Substring(user.IndexOf('/') + 1));
        }

        private static XElement ItemOf(Presence presence)
        {
            var user = presence.getExtension("x", UserNs) as DefaultPacketExtension;
            return user == null ? null : XElement.Parse(user.toXML()).Element(XName.Get("item", UserNs));
        }

        public virtual void addMessageListener(PacketListener listener) { lock (messageListeners) messageListeners.Add(listener); }
        public virtual void removeMessageListener(PacketListener listener) { lock (messageListeners) messageListeners.Remove(listener); }
        public virtual void addParticipantStatusListener(ParticipantStatusListener listener) { lock (participantListeners) participantListeners.Add(listener); }
        public virtual void removeParticipantStatusListener(ParticipantStatusListener listener) { lock (participantListeners) participantListeners.Remove(listener); }
        public virtual void addSubjectUpdatedListener(SubjectUpdatedListener listener) { lock (subjectListeners) subjectListeners.Add(listener); }
        public virtual void removeSubjectUpdatedListener(SubjectUpdatedListener listener) { lock (subjectListeners) subjectListeners.Remove(listener); }
        public virtual void addInvitationRejectionListener(InvitationRejectionListener listener) { lock (rejectionListeners) rejectionListeners.Add(listener); }
        public virtual void removeInvitationRejectionListener(InvitationRejectionListener listener) { lock (rejectionListeners) rejectionListeners.Remove(listener); }

        public static void addInvitationListener(Connection connection, InvitationListener listener)
        {
            lock (invitationListeners)
            {
                if (!invitationListeners.TryGetValue(connection, out var list))
                {
                    invitationListeners[connection] = list = new List<InvitationListener>();
                    connection.addPacketListener(new InvitationPacketListener(connection), new PacketExtensionFilter("x", UserNs));
                }
                list.Add(listener);
            }
        }

        public static void removeInvitationListener(Connection connection, InvitationListener listener)
        {
            lock (invitationListeners) if (invitationListeners.TryGetValue(connection, out var list)) list.Remove(listener);
        }

        // The rooms on a MUC service (disco#items).
        public static java.util.Collection getHostedRooms(Connection connection, string serviceName)
        {
            var iq = new UnparsedIQ("<query xmlns=\"http://jabber.org/protocol/disco#items\"/>");
            iq.setTo(serviceName);
            var answer = Request(connection, iq);
            var result = new java.util.ArrayList();
            foreach (var item in XElement.Parse(answer.getChildElementXML()).Elements(XName.Get("item", "http://jabber.org/protocol/disco#items")))
                result.add(new HostedRoom((string)item.Attribute("jid"), (string)item.Attribute("name")));
            return result;
        }

        // What a room tells of itself (disco#info features and the muc#roominfo form).
        public static RoomInfo getRoomInfo(Connection connection, string room)
        {
            var iq = new UnparsedIQ("<query xmlns=\"http://jabber.org/protocol/disco#info\"/>");
            iq.setTo(room);
            var query = XElement.Parse(Request(connection, iq).getChildElementXML());
            bool persistent = query.Elements(XName.Get("feature", "http://jabber.org/protocol/disco#info")).Any(f => (string)f.Attribute("var") == "muc_persistent");
            string Field(string name) => query.Descendants(XName.Get("field", "jabber:x:data")).FirstOrDefault(f => (string)f.Attribute("var") == name)?.Element(XName.Get("value", "jabber:x:data"))?.Value;
            return new RoomInfo(room, Field("muc#roominfo_description") ?? "", Field("muc#roominfo_subject") ?? "", persistent);
        }

        private sealed class InvitationPacketListener : java.lang.Object, PacketListener
        {
            private readonly Connection connection;
            internal InvitationPacketListener(Connection connection) { this.connection = connection; }
            public void processPacket(Packet packet)
            {
                if (!(packet is Message message) || !(message.getExtension("x", UserNs) is DefaultPacketExtension x)) return;
                var invite = XElement.Parse(x.toXML()).Element(XName.Get("invite", UserNs));
                if (invite == null) return;
                InvitationListener[] current;
                lock (invitationListeners) current = invitationListeners.TryGetValue(connection, out var list) ? list.ToArray() : new InvitationListener[0];
                string password = XElement.Parse(x.toXML()).Element(XName.Get("password", UserNs))?.Value;
                foreach (var l in current) l.invitationReceived(connection, message.getFrom(), (string)invite.Attribute("from"), invite.Element(XName.Get("reason", UserNs))?.Value, password, message);
            }
        }

        // Everything the room sends: occupant presences, group messages, subject changes, declines.
        private sealed class RoomListener : java.lang.Object, PacketListener
        {
            private readonly MultiUserChat chat;
            internal RoomListener(MultiUserChat chat) { this.chat = chat; }

            public void processPacket(Packet packet)
            {
                string from = packet.getFrom();
                if (from == null || !from.ToLowerInvariant().StartsWith(chat.room)) return;
                if (packet is Presence presence) { OnPresence(presence); return; }
                if (!(packet is Message message)) return;
                if (message.getType() == Message.Type.groupchat && message.getSubject() != null && message.getBody() == null)
                {
                    chat.subject = message.getSubject();
                    SubjectUpdatedListener[] listeners;
                    lock (chat.subjectListeners) listeners = chat.subjectListeners.ToArray();
                    foreach (var l in listeners) l.subjectUpdated(message.getSubject(), from);
                    return;
                }
                var x = message.getExtension("x", UserNs) as DefaultPacketExtension;
                var decline = x == null ? null : XElement.Parse(x.toXML()).Element(XName.Get("decline", UserNs));
                if (decline != null)
                {
                    InvitationRejectionListener[] listeners;
                    lock (chat.rejectionListeners) listeners = chat.rejectionListeners.ToArray();
                    foreach (var l in listeners) l.invitationDeclined((string)decline.Attribute("from"), decline.Element(XName.Get("reason", UserNs))?.Value);
                    return;
                }
                if (message.getType() == Message.Type.groupchat)
                {
                    PacketListener[] listeners;
                    lock (chat.messageListeners) listeners = chat.messageListeners.ToArray();
                    foreach (var l in listeners) l.processPacket(message);
                }
            }

            private void OnPresence(Presence presence)
            {
                string from = presence.getFrom();
                bool isSelf = from == chat.room + "/" + chat.nickname;
                bool known;
                lock (chat.occupants)
                {
                    known = chat.occupants.ContainsKey(from);
                    if (presence.getType() == Presence.Type.available) chat.occupants[from] = presence;
                    else chat.occupants.Remove(from);
                }
                // Past the occupant table, this stub ignores this user's own presence, so a kick,
                // ban or leave sent by the room leaves isJoined true and the room listener in
                // place; Smack marks the user as gone and tells its user status listeners, which
                // this stub lacks.
                if (isSelf) return;
                ParticipantStatusListener[] listeners;
                lock (chat.participantListeners) listeners = chat.participantListeners.ToArray();
                var statusCodes = new HashSet<string>();
                var user = presence.getExtension("x", UserNs) as DefaultPacketExtension;
                XElement item = null;
                if (user != null)
                {
                    var x = XElement.Parse(user.toXML());
                    foreach (var s in x.Elements(XName.Get("status", UserNs))) statusCodes.Add((string)s.Attribute("code"));
                    item = x.Element(XName.Get("item", UserNs));
                }
                // Role and affiliation changes of an occupant who stays in the room fire no
                // listener in this stub; Smack compares the new presence with the stored one and
                // calls voiceGranted, moderatorGranted and the other granted and revoked pairs.
                foreach (var l in listeners)
                {
                    if (presence.getType() == Presence.Type.available) { if (!known) l.joined(from); }
                    else if (statusCodes.Contains("307")) l.kicked(from, (string)item?.Element(XName.Get("actor", UserNs))?.Attribute("jid"), item?.Element(XName.Get("reason", UserNs))?.Value);
                    else if (statusCodes.Contains("301")) l.banned(from, (string)item?.Element(XName.Get("actor", UserNs))?.Attribute("jid"), item?.Element(XName.Get("reason", UserNs))?.Value);
                    else if (statusCodes.Contains("303")) l.nicknameChanged(from, (string)item?.Attribute("nick"));
                    else l.left(from);
                }
            }
        }
    }
}
