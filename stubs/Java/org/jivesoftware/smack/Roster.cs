// Stand-in for Smack 3's roster (org.jivesoftware.smack.Roster): the contact list fetched with
// jabber:iq:roster, kept up to date from roster pushes, with the latest presence of each contact.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using org.jivesoftware.smack.filter;
using org.jivesoftware.smack.packet;

namespace org.jivesoftware.smack
{
    public interface RosterListener
    {
        // The client casts the items to RosterEntry, so the collections hold entries.
        void entriesAdded(java.util.Collection entries);
        void entriesUpdated(java.util.Collection entries);
        void entriesDeleted(java.util.Collection entries);
        void presenceChanged(Presence presence);
    }

    public class RosterEntry : java.lang.Object
    {
        private readonly string user, name;
        internal readonly List<string> groups;
        internal RosterEntry(string user, string name, List<string> groups) { this.user = user; this.name = name; this.groups = groups; }
        public virtual string getUser() => user;
        public virtual string getName() => name;
        public override string toString() => (name != null ? name + ": " : "") + user;
    }

    public class RosterGroup : java.lang.Object
    {
        private readonly string name;
        private readonly Roster roster;
        internal RosterGroup(Roster roster, string name) { this.roster = roster; this.name = name; }
        public virtual string getName() => name;
        public virtual java.util.Collection getEntries()
        {
            var result = new java.util.ArrayList();
            foreach (var e in roster.Entries().Where(e => e.groups.Contains(name))) result.add(e);
            return result;
        }
        public virtual int getEntryCount() => getEntries().size();
    }

    public class Roster : java.lang.Object, PacketListener
    {
        private static SubscriptionMode defaultSubscriptionMode = SubscriptionMode.accept_all;
        private readonly Connection connection;
        private readonly Dictionary<string, RosterEntry> entries = new Dictionary<string, RosterEntry>();
        private readonly Dictionary<string, Dictionary<string, Presence>> presences = new Dictionary<string, Dictionary<string, Presence>>();
        private readonly List<RosterListener> listeners = new List<RosterListener>();
        private SubscriptionMode subscriptionMode = defaultSubscriptionMode;
        private bool loaded;

        public static SubscriptionMode getDefaultSubscriptionMode() => defaultSubscriptionMode;
        public static void setDefaultSubscriptionMode(SubscriptionMode mode) => defaultSubscriptionMode = mode;

        internal Roster(Connection connection)
        {
            this.connection = connection;
            connection.addPacketListener(this, new OrFilter(new PacketTypeFilter(java.lang.Class.forType(typeof(RosterPacket))), new PacketTypeFilter(java.lang.Class.forType(typeof(Presence)))));
        }

        public virtual SubscriptionMode getSubscriptionMode() => subscriptionMode;
        public virtual void setSubscriptionMode(SubscriptionMode mode) => subscriptionMode = mode;

        public virtual void addRosterListener(RosterListener listener) { lock (listeners) if (!listeners.Contains(listener)) listeners.Add(listener); }
        public virtual void removeRosterListener(RosterListener listener) { lock (listeners) listeners.Remove(listener); }

        // Fetches the roster and waits for it (at most the packet reply timeout).
        public virtual void reload()
        {
            // This reload blocks until the reply or the timeout, while Smack 3's reload sends the
            // request and returns at once, and throws IllegalStateException when not logged in.
            var request = new RosterPacket(null);
            var collector = connection.createPacketCollector(new PacketIDFilter(request.getPacketID()));
            try
            {
                connection.sendPacket(request);
                collector.nextResult(SmackConfiguration.getPacketReplyTimeout());
            }
            finally { collector.cancel(); }
        }

        private void EnsureLoaded()
        {
            // Smack 3 loads the roster at login, so its getters do not fetch; here the first
            // getter call after authentication fetches it.
            if (!loaded && connection.isAuthenticated()) reload();
        }

        internal List<RosterEntry> Entries() { lock (entries) return entries.Values.ToList(); }

        public virtual java.util.Collection getEntries()
        {
            EnsureLoaded();
            var result = new java.util.ArrayList();
            foreach (var e in Entries()) result.add(e);
            return result;
        }

        public virtual RosterEntry getEntry(string user)
        {
            EnsureLoaded();
            lock (entries) return user != null && entries.TryGetValue(Bare(user), out var e) ? e : null;
        }

        public virtual bool contains(string user) => getEntry(user) != null;

        public virtual java.util.Collection getGroups()
        {
            EnsureLoaded();
            var result = new java.util.ArrayList();
            foreach (var name in Entries().SelectMany(e => e.groups).Distinct()) result.add(new RosterGroup(this, name));
            return result;
        }

        public virtual RosterGroup getGroup(string name) => Entries().Any(e => e.groups.Contains(name)) ? new RosterGroup(this, name) : null;

        public virtual void createEntry(string user, string name, string[] groups)
        {
            // Smack 3 waits for the server's answer to the roster set and throws XMPPException on
            // an error or timeout before it sends the subscribe; this stub sends both without
            // waiting.
            var item = new XElement(XName.Get("item", "jabber:iq:roster"), new XAttribute("jid", user));
            if (name != null) item.Add(new XAttribute("name", name));
            foreach (var g in groups ?? new string[0]) item.Add(new XElement(XName.Get("group", "jabber:iq:roster"), g));
            var set = new RosterPacket(new XElement(XName.Get("query", "jabber:iq:roster"), item));
            set.setType(IQ.Type.SET);
            connection.sendPacket(set);
            var subscribe = new Presence(Presence.Type.subscribe);
            subscribe.setTo(user);
            connection.sendPacket(subscribe);
        }

        // The presence with the highest priority among the contact's resources, or unavailable.
        public virtual Presence getPresence(string user)
        {
            lock (presences)
            {
                // Equal priorities are not broken by mode here, as Smack 3 breaks them (the more
                // available mode wins); the first one in the dictionary's order is returned.
                if (presences.TryGetValue(Bare(user), out var byResource) && byResource.Count > 0)
                    return byResource.Values.OrderByDescending(p => p.getPriority()).First();
            }
            var unavailable = new Presence(Presence.Type.unavailable);
            unavailable.setFrom(user);
            return unavailable;
        }

        public virtual java.util.Iterator getPresences(string user)
        {
            var result = new java.util.ArrayList();
            lock (presences)
            {
                if (presences.TryGetValue(Bare(user), out var byResource))
                    foreach (var p in byResource.Values) result.add(p);
            }
            if (result.isEmpty()) result.add(getPresence(user));
            return result.iterator();
        }

        private static string Bare(string jid)
        {
            int slash = jid.IndexOf('/');
            return (slash < 0 ? jid : jid.Substring(0, slash)).ToLowerInvariant();
        }

        private RosterListener[] Listeners() { lock (listeners) return listeners.ToArray(); }

        public virtual void processPacket(Packet packet)
        {
            if (packet is Presence presence) { ProcessPresence(presence); return; }
            var rosterPacket = (RosterPacket)packet;
            if (rosterPacket.getType() == IQ.Type.SET || rosterPacket.getType() == IQ.Type.RESULT)
            {
                var added = new java.util.ArrayList();
                var updated = new java.util.ArrayList();
                var deleted = new java.util.ArrayList();
                lock (entries)
                {
                    if (rosterPacket.getType() == IQ.Type.RESULT && rosterPacket.Query != null)
                    {
                        foreach (var old in entries.Keys.ToList()) if (!rosterPacket.Items().Any(i => Bare(i.Key) == old)) { deleted.add(entries[old]); entries.Remove(old); }
                    }
                    foreach (var item in rosterPacket.Items())
                    {
                        string jid = Bare(item.Key);
                        if (item.Value == null) { if (entries.TryGetValue(jid, out var removed)) { entries.Remove(jid); deleted.add(removed); } continue; }
                        (entries.ContainsKey(jid) ? updated : added).add(item.Value);
                        entries[jid] = item.Value;
                    }
                    loaded = true;
                }
                if (rosterPacket.getType() == IQ.Type.SET)
                {
                    var ack = new Roster.RosterPacket(null);
                    ack.setType(IQ.Type.RESULT);
                    ack.setPacketID(rosterPacket.getPacketID());
                    ack.setTo(rosterPacket.getFrom());
                    connection.sendPacket(ack);
                }
                foreach (var l in Listeners())
                {
                    // Each collection holds RosterEntry objects, whereas Smack 3 gives its roster
                    // listeners the JID strings.
                    if (!added.isEmpty()) l.entriesAdded(added);
                    if (!updated.isEmpty()) l.entriesUpdated(updated);
                    if (!deleted.isEmpty()) l.entriesDeleted(deleted);
                }
            }
        }

        private void ProcessPresence(Presence presence)
        {
            string from = presence.getFrom();
            if (from == null) return;
            if (presence.getType() == Presence.Type.subscribe && subscriptionMode != SubscriptionMode.manual)
            {
                var answer = new Presence(subscriptionMode == SubscriptionMode.accept_all ? Presence.Type.subscribed : Presence.Type.unsubscribed);
                answer.setTo(from);
                connection.sendPacket(answer);
                return;
            }
            if (presence.getType() != Presence.Type.available && presence.getType() != Presence.Type.unavailable) return;
            lock (presences)
            {
                if (!presences.TryGetValue(Bare(from), out var byResource)) presences[Bare(from)] = byResource = new Dictionary<string, Presence>();
                if (presence.getType() == Presence.Type.available) byResource[from] = presence;
                else byResource.Remove(from);
            }
            // Every tracked presence is reported here; Smack 3 fires presenceChanged only for
            // users in the roster.
            foreach (var l in Listeners()) l.presenceChanged(presence);
        }

        public sealed class SubscriptionMode : java.lang.Object
        {
            public static readonly SubscriptionMode accept_all = new SubscriptionMode("accept_all");
            public static readonly SubscriptionMode reject_all = new SubscriptionMode("reject_all");
            public static readonly SubscriptionMode manual = new SubscriptionMode("manual");
            private readonly string value;
            private SubscriptionMode(string value) { this.value = value; }
            public override string toString() => value;
        }

        // A jabber:iq:roster query: a fetch when empty, else the items of a result or push.
        public class RosterPacket : IQ
        {
            internal readonly XElement Query;
            internal RosterPacket(XElement query) { Query = query; }

            // jid → entry, or jid → null for a removed item.
            internal IEnumerable<KeyValuePair<string, RosterEntry>> Items()
            {
                if (Query == null) yield break;
                foreach (var item in Query.Elements(XName.Get("item", "jabber:iq:roster")))
                {
                    string jid = (string)item.Attribute("jid");
                    if (jid == null) continue;
                    var groups = item.Elements(XName.Get("group", "jabber:iq:roster")).Select(g => g.Value).ToList();
                    yield return new KeyValuePair<string, RosterEntry>(jid, (string)item.Attribute("subscription") == "remove" ? null : new RosterEntry(jid, (string)item.Attribute("name"), groups));
                }
            }

            public override string getChildElementXML() => Query?.ToString(SaveOptions.DisableFormatting) ?? "<query xmlns=\"jabber:iq:roster\"/>";
        }
    }
}
