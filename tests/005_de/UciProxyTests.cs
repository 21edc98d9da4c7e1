using System;
using System.Net.Sockets;
using System.Threading;
using de.cyteren.com.rpc.common.valuetranslation;
using de.cyteren.com.rpc.server;
using de.cyteren.com.rpc.xmlrpc.smack;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.ucp.messages.requests;
using de.cyteren.integration.uci.v30.client;
using de.cyteren.integration.uci.v30.client.transport.xmpp;
using ikvm.@internal;
using Xunit;

namespace Tests.De
{
    // The UCI v30 client as 006 logs in with it, over the prosody stand-in that .ci/run starts with
    // stubs/UcServer/start-prosody.sh (127.0.0.1:5222, accounts cyteren.xmpp.uci:uciserver, UCI-test:test).
    public class UciProxyTests : IClassFixture<UciProxyTests.UciServer>
    {
        private const string Host = "127.0.0.1";
        private const int Port = 5222;
        private readonly UciServer server;

        public UciProxyTests(UciServer server) { this.server = server; }

        /// <summary>
        /// Every call builds a new transport factory with resource "UccTest" for Host:Port. It logs
        /// in as "test" with the given password. Nothing is sent until connect or connectAsync is
        /// called.
        /// </summary>
        private static UciProxy CreateProxy(string password) =>
            UciProxyFactory.createWithTransportFactory(new XmppUcpTransportFactory("UccTest", Host, Port, true)).createUciProxy("test", password);

        [Fact]
        public void RequestReachesTheServersRpcObjectAndItsAnswerComesBack()
        {
            UciProxy proxy = CreateProxy("test");
            proxy.connect();
            try
            {
                // getRequests takes a Java class object, which ClassLiteral<T>.Value supplies for
                // the interface. The result is cast back to that same interface.
                var requests = (UciUserStateRequests)proxy.getRequests(ClassLiteral<UciUserStateRequests>.Value);
                requests.setChatPresenceMessage("Out to lunch");
                // The setter stores the message in the server's UserStateRequests, and
                // getUserState rebuilds a UserState from it through StateWithMessage. Getting the
                // same text back shows that both calls crossed the connection.
                Assert.Equal("Out to lunch", requests.getUserState().getChatPresenceMessage());
                // A list answer travels with its element type from the interface's generic signature.
                var phones = (UciPhoneRequests)proxy.getRequests(ClassLiteral<UciPhoneRequests>.Value);
                // PhoneRequests moves the id to the front of its list, so index 0 holds "desk-2"
                // even if earlier ids were stored in the same fixture.
                phones.setPrimaryPhoneId("desk-2");
                Assert.Equal("desk-2", phones.getPhoneIds().get(0));
            }
            finally { proxy.disconnect(); }
        }

        [Fact]
        public void EventSentByTheServerReachesTheSubscribedListener()
        {
            UciProxy proxy = CreateProxy("test");
            proxy.connect();
            try
            {
                var listener = new UserStateListener();
                // The server's ServiceRequests.subscribeEvents records the service name and
                // returns true. The next assertion checks that recorded name.
                Assert.True(proxy.subscribeEvents(listener, ClassLiteral<UciUserStateEvents>.Value));
                Assert.Contains("ucp.v30.events.userstate", server.Services.Subscribed);
                // A second listener of the same service joins the existing subscription.
                var second = new UserStateListener();
                Assert.True(proxy.subscribeEvents(second, ClassLiteral<UciUserStateEvents>.Value));
                // The JID's resource "UccTest" matches the one CreateProxy uses, so the event
                // reaches this test's session.
                server.SendUserState("uci-test@" + Host + "/UccTest", "In a meeting");
                // Delivery is asynchronous. State is only meaningful after Received has been set,
                // so each listener gets up to 10 s.
                Assert.True(listener.Received.Wait(10000), "no event arrived");
                Assert.True(second.Received.Wait(10000), "no event arrived at the second listener");
                Assert.Equal("In a meeting", listener.State.getChatPresenceMessage());
            }
            finally { proxy.disconnect(); }
        }

        [Fact]
        public void LoginWithWrongPasswordIsReportedAsFailedConnection()
        {
            UciProxy proxy = CreateProxy("wrong");
            var listener = new ConnectionListener();
            proxy.addConnectionEventListener(listener);
            // connectAsync returns at once and the result arrives on the connection listener, so
            // the test waits on Failed for up to 15 s.
            proxy.connectAsync();
            Assert.True(listener.Failed.Wait(15000), "no connection error reported");
            Assert.Equal(3, listener.Error.getCode());
            // Connected is only set by receiveConnectionState. It must still be false, and the
            // proxy itself must also report that it is not connected.
            Assert.False(listener.Connected);
            Assert.False(proxy.getConnectionState());
        }

        // The UC server's side of the test: the project's own XmppXmlRpcServer logged in as the UCI
        // server account, serving the service and user state requests, and an XmppXmlRpcClient that
        // sends events to a client.
        public sealed class UciServer : IDisposable
        {
            /// <summary>
            /// Kept as a field so tests can read which event services clients subscribed to.
            /// </summary>
            internal readonly ServiceRequests Services = new ServiceRequests();
            private readonly XmppXmlRpcServer rpcServer;
            private XmppXmlRpcClient eventClient;

            /// <summary>
            /// The TCP probe fails fast with a readable message when nothing listens on the port,
            /// instead of a late login failure. The probe socket is closed by the using block
            /// before the RPC server logs in.
            /// </summary>
            public UciServer()
            {
                using (var probe = new TcpClient())
                {
                    try { probe.Connect(Host, Port); }
                    catch (SocketException) { throw new InvalidOperationException("prosody is not running on " + Host + ":" + Port + "; start it with stubs/UcServer/start-prosody.sh"); }
                }
                rpcServer = XmppXmlRpcServer.createWithNewConnection("cyteren.xmpp.uci", "CYTEREN", "uciserver", Host, Port, false, false, true);
                var registry = new RpcObjectRegistry();
                registry.registerRpcObject(Services, ClassLiteral<UcpServiceRequests>.Value);
                registry.registerRpcObject(new UserStateRequests(), ClassLiteral<UciUserStateRequests>.Value);
                registry.registerRpcObject(new PhoneRequests(), ClassLiteral<UciPhoneRequests>.Value);
                // The registry is set before startup, so the first incoming request already finds
                // its objects.
                rpcServer.setRegistry(registry);
                rpcServer.startup();
            }

            internal void SendUserState(string clientJid, string message)
            {
                // The event client is created on the first SendUserState, as a second session of
                // the server account with resource "EVENTS". It is then reused and closed in
                // Dispose.
                if (eventClient == null)
                {
                    eventClient = XmppXmlRpcClient.createWithNewConnection("cyteren.xmpp.uci", "EVENTS", "uciserver", Host, Port, false, false, true);
                    eventClient.open();
                }
                // The proxy is bound to the given client JID, so userStateChanged is sent only to
                // that session.
                var events = (UciUserStateEvents)eventClient.createRpcProxy(ClassLiteral<UciUserStateEvents>.Value, new JID(clientJid));
                events.userStateChanged(StateWithMessage(message));
            }

            public void Dispose()
            {
                // eventClient stays null when no event was ever sent, hence the conditional close.
                eventClient?.close();
                rpcServer.shutdown();
            }
        }

        // A user state as the server builds it from its values.
        private static UserState StateWithMessage(string message)
        {
            // Builds the RPC value form, a map with the single key chatPresenceMessage.
            // ValueTranslator(30) turns it into a UserState, so the request and event paths build
            // identical states.
            var values = new java.util.HashMap();
            values.put("chatPresenceMessage", message);
            return (UserState)new ValueTranslator(30).rpcValueToJavaValue(values, ClassLiteral<UserState>.Value);
        }

        internal sealed class ServiceRequests : java.lang.Object, UcpServiceRequests
        {
            /// <summary>
            /// A concurrent bag, because RPC threads add entries while the test thread reads them.
            /// </summary>
            internal readonly System.Collections.Concurrent.ConcurrentBag<string> Subscribed = new System.Collections.Concurrent.ConcurrentBag<string>();
            public bool subscribeEvents(string serviceName) { Subscribed.Add(serviceName); return true; }
            public void unsubscribeEvents(string serviceName) { }
            public bool providesEvents(string serviceName) => true;
            public bool providesRequests(string serviceName) => true;
            public java.util.List getProvidedEvents() => new java.util.ArrayList();
            public java.util.List getProvidedRequests() => new java.util.ArrayList();
        }

        internal sealed class UserStateRequests : java.lang.Object, UciUserStateRequests
        {
            /// <summary>
            /// Volatile because RPC threads write and read it. Before the first set it is null, and
            /// getUserState then returns a state with a null message.
            /// </summary>
            private volatile string chatPresenceMessage;
            public UserState getUserState() => StateWithMessage(chatPresenceMessage);
            public string getUserName() => null;
            public void setDoNotDisturbSetting(bool doNotDisturb) { }
            public void setChatPresenceMessage(string message) => chatPresenceMessage = message;
        }

        internal sealed class PhoneRequests : java.lang.Object, UciPhoneRequests
        {
            private readonly java.util.List phoneIds = new java.util.ArrayList();
            /// <summary>
            /// Returns a copy taken under the lock, so a caller never sees a list that is changed
            /// later.
            /// </summary>
            public java.util.List getPhoneIds() { lock (phoneIds) return new java.util.ArrayList(phoneIds); }
            public string getPrimaryPhoneId() { lock (phoneIds) return phoneIds.isEmpty() ? null : (string)phoneIds.get(0); }
            /// <summary>
            /// Removes the id, then inserts it at index 0, so the id moves to the front with no
            /// duplicate. For example, [a, b] with b set becomes [b, a].
            /// </summary>
            public void setPrimaryPhoneId(string phoneId) { lock (phoneIds) { phoneIds.remove(phoneId); phoneIds.add(0, phoneId); } }
            public java.util.List getAvailableServerAddresses() => new java.util.ArrayList();
            public SoftPhoneConfig registerSipPhone(SoftPhoneSetting setting) => null;
        }

        internal sealed class UserStateListener : java.lang.Object, UciUserStateEvents
        {
            internal readonly ManualResetEventSlim Received = new ManualResetEventSlim();
            internal UserState State;
            /// <summary>
            /// State is written before Set, so a thread that sees the signal reads the new state.
            /// </summary>
            public void userStateChanged(UserState state) { State = state; Received.Set(); }
        }

        internal sealed class ConnectionListener : java.lang.Object, UciConnectionEvents
        {
            internal readonly ManualResetEventSlim Failed = new ManualResetEventSlim();
            internal volatile bool Connected;
            internal UcpConnectionFailedException Error;
            public void receiveConnectionState(bool connected) => Connected = connected;
            /// <summary>
            /// Error is stored before Failed is signalled, for the same reason as in
            /// UserStateListener.
            /// </summary>
            public void receiveConnectionError(UcpConnectionFailedException exception) { Error = exception; Failed.Set(); }
        }
    }
}
