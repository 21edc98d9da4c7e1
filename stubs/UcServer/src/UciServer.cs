// Stand-in for the UC server's UCI endpoint: logs into prosody as the server's account with 005's
// XmppXmlRpcServer, tells callers apart by their XMPP address (an RpcAuthTokenConverter over the sender
// JID) and sends UCI events with an XmppXmlRpcClient to the clients that subscribed them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.common.authentication;
using de.cyteren.com.rpc.server;
using de.cyteren.com.rpc.xmlrpc.smack;
using de.cyteren.integration.uci.java.v30;
using de.cyteren.integration.uci.java.v30.ucp.messages.requests;
using de.cyteren.integration.uci.java.v30.values;
using ikvm.@internal;
using org.jivesoftware.smack;
using org.jivesoftware.smack.packet;

namespace UcServer
{
    /// <summary>The caller of a request: a user of the directory and the full JID the client sent from.</summary>
    public sealed class Caller : java.lang.Object, RpcAuthToken
    {
        public User User;
        public string Jid;
        public static Caller Current => (Caller)RpcAuth.getCurrentAuthToken();
    }

    public sealed class UciServer : IDisposable
    {
        public const string Account = "cyteren.xmpp.uci", Resource = "CYTEREN";
        private readonly Directory directory;
        private readonly string host, password;
        private readonly int port;
        private XmppXmlRpcServer rpcServer;
        private XmppXmlRpcClient eventClient;
        // full JID of a client -> its user and the event services it subscribed
        private readonly ConcurrentDictionary<string, Tuple<User, HashSet<string>>> subscribers = new ConcurrentDictionary<string, Tuple<User, HashSet<string>>>(StringComparer.OrdinalIgnoreCase);
        // one queue and sender thread per client, so that a client that is gone delays only its own events
        private readonly ConcurrentDictionary<string, BlockingCollection<Action>> outgoing = new ConcurrentDictionary<string, BlockingCollection<Action>>(StringComparer.OrdinalIgnoreCase);

        public UciServer(Directory directory, string host, int port, string password)
        {
            this.directory = directory;
            this.host = host;
            this.port = port;
            this.password = password;
        }

        public string Host => host;

        public void Start(Telephony telephony)
        {
            rpcServer = XmppXmlRpcServer.createWithNewConnection(Account, Resource, password, host, port, false, true, true);
            var registry = new RpcObjectRegistry();
            // XML-RPC names a method without its parameters: of overloads (pressKey) the longest is
            // registered and a shorter call is padded with nulls.
            void Register(object instance, java.lang.Class rpcInterface)
            {
                var rpcObject = RpcObject.createRpcObjectWithoutMethods(rpcInterface, instance, null, ClassLiteral<Caller>.Value);
                var overloads = new List<RpcMethod>();
                foreach (var group in rpcInterface.getMethods().GroupBy(m => m.getName()))
                {
                    var longest = group.OrderByDescending(m => m.getParameterTypes().Length).First();
                    if (group.Count() == 1)
                        rpcObject.createAndAddRpcMethod(longest, null);
                    else
                        overloads.Add(new PaddedRpcMethod(RpcObject.createRpcObjectWithoutMethods(rpcInterface, instance, null, ClassLiteral<Caller>.Value).createAndAddRpcMethod(longest, null)));
                }
                registry.registerRpcObject(rpcObject);
                foreach (var method in overloads)
                    registry.registerRpcMethod(method);
            }
            Register(new ServiceRequests(this), ClassLiteral<UcpServiceRequests>.Value);
            foreach (var requests in UciRequests.Create(telephony))
                Register(requests.Item1, requests.Item2);
            rpcServer.setRegistry(registry);
            // The users are in the server account's roster (the group "Users"), so it sees their chat presence.
            rpcServer.getConnection().getRoster().addRosterListener(new PresenceFollower(telephony, rpcServer.getConnection().getRoster()));
            rpcServer.enableAuthentication(new CallerConverter(directory));
            rpcServer.startup();
            eventClient = XmppXmlRpcClient.createWithNewConnection(Account, "EVENTS", password, host, port, false, true, false);
            eventClient.open();
        }

        /// <summary>Sends an event to every client of the user that subscribed the events interface T.</summary>
        public void Send<T>(User user, Action<T> send)
        {
            var service = UciServices.getServiceName(ClassLiteral<T>.Value);
            foreach (var subscriber in subscribers.Where(s => s.Value.Item1 == user))
            {
                lock (subscriber.Value.Item2)
                    if (!subscriber.Value.Item2.Contains(service))
                        continue;
                var jid = subscriber.Key;
                outgoing.GetOrAdd(jid, _ =>
                {
                    var queue = new BlockingCollection<Action>();
                    new Thread(() => { foreach (var next in queue.GetConsumingEnumerable()) next(); }) { IsBackground = true, Name = "UCI events to " + jid }.Start();
                    return queue;
                }).Add(() =>
                {
                    try { send((T)eventClient.createRpcProxy(ClassLiteral<T>.Value, new JID(jid))); }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("event " + service + " to " + jid + " failed, dropping the client: " + e.Message);
                        subscribers.TryRemove(jid, out _);
                    }
                });
            }
        }

        public void SendToAll<T>(Action<T> send)
        {
            foreach (var user in directory.Users)
                Send(user, send);
        }

        public void Dispose()
        {
            foreach (var queue in outgoing.Values)
                queue.CompleteAdding();
            eventClient?.close();
            rpcServer?.shutdown();
        }

        private static readonly string[] Services =
        {
            "ucp.v30.requests.account", "ucp.v30.requests.calllist", "ucp.v30.requests.call", "ucp.v30.requests.ccbscall", "ucp.v30.requests.conferencecall",
            "ucp.v30.requests.faxlist", "ucp.v30.requests.fax", "ucp.v30.requests.fmcphone", "ucp.v30.requests.functionkey", "ucp.v30.requests.group",
            "ucp.v30.requests.monitorlist", "ucp.v30.requests.phone", "ucp.v30.requests.queue", "ucp.v30.requests.redirect", "ucp.v30.requests.system",
            "ucp.v30.requests.userstate", "ucp.v30.requests.voicemaillist",
        };

        private static readonly string[] EventServices =
        {
            "ucp.v30.events.call", "ucp.v30.events.calllist", "ucp.v30.events.ccbscall", "ucp.v30.events.cdrdata", "ucp.v30.events.conferencecall",
            "ucp.v30.events.fax", "ucp.v30.events.faxlist", "ucp.v30.events.fmcphone", "ucp.v30.events.functionkey", "ucp.v30.events.group",
            "ucp.v30.events.monitorlist", "ucp.v30.events.phone", "ucp.v30.events.queue", "ucp.v30.events.redirect", "ucp.v30.events.system",
            "ucp.v30.events.userstate", "ucp.v30.events.voicemaillist",
        };

        private sealed class PaddedRpcMethod : java.lang.Object, RpcMethod
        {
            private readonly RpcMethod method;
            internal PaddedRpcMethod(RpcMethod method) { this.method = method; }
            public de.cyteren.com.rpc.common.valuetranslation.FileTranslator getFileTranslator() => method.getFileTranslator();
            public string getName() => method.getName();
            public java.lang.reflect.Method getMethod() => method.getMethod();
            public java.lang.Class getRequiredAuthType() => method.getRequiredAuthType();
            public java.lang.Class getRpcInterface() => method.getRpcInterface();
            public object invoke(object[] parameters)
            {
                var padded = new object[method.getMethod().getParameterTypes().Length];
                Array.Copy(parameters ?? new object[0], padded, Math.Min(padded.Length, parameters?.Length ?? 0));
                return method.invoke(padded);
            }
        }

        /// <summary>The UCP service requests: which services the server offers and the clients' event subscriptions.</summary>
        private sealed class ServiceRequests : java.lang.Object, UcpServiceRequests
        {
            private readonly UciServer server;
            internal ServiceRequests(UciServer server) { this.server = server; }

            public bool subscribeEvents(string serviceName)
            {
                if (!EventServices.Contains(serviceName))
                    return false;
                var caller = Caller.Current;
                var entry = server.subscribers.GetOrAdd(caller.Jid, _ => Tuple.Create(caller.User, new HashSet<string>()));
                lock (entry.Item2)
                    entry.Item2.Add(serviceName);
                return true;
            }

            public void unsubscribeEvents(string serviceName)
            {
                if (server.subscribers.TryGetValue(Caller.Current.Jid, out var entry))
                    lock (entry.Item2)
                        entry.Item2.Remove(serviceName);
            }

            public bool providesEvents(string serviceName) => EventServices.Contains(serviceName);
            public bool providesRequests(string serviceName) => Services.Contains(serviceName) || serviceName == "ucp.v30.requests.service";
            public java.util.List getProvidedEvents() => Beans.List(EventServices);
            public java.util.List getProvidedRequests() => Beans.List(Services);
        }

        /// <summary>A user's UCI chat presence and message follow his presence on the XMPP server.</summary>
        private sealed class PresenceFollower : java.lang.Object, RosterListener
        {
            private readonly Telephony telephony;
            private readonly Roster roster;
            internal PresenceFollower(Telephony telephony, Roster roster) { this.telephony = telephony; this.roster = roster; }
            public void entriesAdded(java.util.Collection entries) { }
            public void entriesUpdated(java.util.Collection entries) { }
            public void entriesDeleted(java.util.Collection entries) { }

            public void presenceChanged(Presence changed)
            {
                var jid = changed.getFrom().Split('/')[0];
                lock (telephony.Lock)
                {
                    var user = telephony.Directory.Users.FirstOrDefault(u => string.Equals(u.ChatJid(telephony.Server.Host), jid, StringComparison.OrdinalIgnoreCase));
                    if (user == null)
                        return;
                    // Of several logins the one with the highest priority counts.
                    var presence = roster.getPresence(jid);
                    if (presence.getType() != Presence.Type.available)
                        user.Presence = ChatPresence.UNAVAILABLE;
                    else
                    {
                        var mode = presence.getMode()?.toString();
                        user.Presence = mode == "chat" ? ChatPresence.CHAT : mode == "away" ? ChatPresence.AWAY : mode == "xa" ? ChatPresence.EXTENDED_AWAY
                            : mode == "dnd" ? ChatPresence.DO_NOT_DISTURB : ChatPresence.AVAILABLE;
                        user.PresenceMessage = presence.getStatus();
                    }
                    telephony.PublishUserState(user);
                }
            }
        }

        /// <summary>Turns the sender JID of a request (uci-&lt;loginId&gt;@host/resource) into the caller; unknown senders get none.</summary>
        private sealed class CallerConverter : java.lang.Object, RpcAuthTokenConverter
        {
            private readonly Directory directory;
            internal CallerConverter(Directory directory) { this.directory = directory; }

            public RpcAuthToken convert(RpcTransportToken token)
            {
                var jid = token.getIdentifierString();
                var node = jid.Split('@')[0];
                if (!node.StartsWith("uci-", StringComparison.OrdinalIgnoreCase))
                    return null;
                var user = directory.Find(node.Substring(4));
                return user == null ? null : new Caller { User = user, Jid = jid };
            }

            public RpcTransportToken convert(RpcAuthToken token) => new JID(((Caller)token).Jid);
            public java.lang.Class getTransportType() => ClassLiteral<JID>.Value;
            public java.lang.Class getAuthType() => ClassLiteral<Caller>.Value;
        }
    }
}
