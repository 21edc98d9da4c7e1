/*
 * Starts the UcServer stub in-process as an xUnit class fixture and checks it with the UCI v30
 * client and the client's REST wrapper. Server picks a free HTTP port, loads users.txt, starts the
 * UCI side on the local XMPP server and then REST on the same Telephony, and on disposal stops
 * REST before UCI. The call test logs in two users, has 201 ring 202, answers through the callee's
 * resume, hangs up, then reads the callee's inbound call list. The REST test connects with a wrong
 * and then the right password on one wrapper. The collection definition at the end keeps every
 * class that joins it from running in parallel.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using de.cyteren.integration.uci.v30.client;
using de.cyteren.integration.uci.v30.client.transport.xmpp;
using ikvm.@internal;
using Xunit;

namespace Tests.UcServer
{
    // The UC server stand-in (stubs/UcServer) with its users.txt, on the prosody that .ci/run starts with
    // stubs/UcServer/start-prosody.sh; driven by the UCI v30 client as 006 logs in with it. It logs in as
    // the server's XMPP account like UciProxyTests, so its collection runs alone, after the parallel ones.
    [Collection("UCI server account")]
    public class UcServerTests : IClassFixture<UcServerTests.Server>
    {
        /// <summary>
        /// The same address and port serve the proxies' logins and the UciServer built in Server.
        /// </summary>
        private const string Host = "127.0.0.1";
        private const int Port = 5222;
        private readonly Server server;

        /// <summary>
        /// The fixture is kept only so the REST test can read RestBase.
        /// </summary>
        public UcServerTests(Server server) { this.server = server; }

        private static UciProxy Login(string loginId, string password)
        {
            var proxy = UciProxyFactory.createWithTransportFactory(new XmppUcpTransportFactory("UccTest", Host, Port, true)).createUciProxy(loginId, password);
            proxy.connect();
            return proxy;
        }

        [Fact]
        public void CallBetweenTwoUsersRingsConnectsAndLandsInTheCallList()
        {
            UciProxy caller = Login("test", "test"), callee = Login("test2", "test");
            try
            {
                // Reading the caller's user name first shows the login worked before any call is
                // placed.
                Assert.Equal("Test User", ((UciUserStateRequests)caller.getRequests(ClassLiteral<UciUserStateRequests>.Value)).getUserName());
                var events = new CallListener();
                // The listener is subscribed before the call is placed, so the callee's RINGING
                // state cannot arrive unseen.
                Assert.True(callee.subscribeEvents(events, ClassLiteral<UciCallEvents>.Value));
                var calls = (UciCallRequests)caller.getRequests(ClassLiteral<UciCallRequests>.Value);
                var callId = calls.placeCallWithPhone("202", null, null);
                // The caller's state is read right after placing, with no wait.
                Assert.Equal(CallState.RINGBACK, calls.getCallState(callId).getState());
                // Waits up to 10 seconds for the listener to see RINGING.
                Assert.True(events.Ringing.Wait(10000), "the callee's phone did not ring");
                var ringing = events.Call;
                Assert.Equal("201", ringing.getCallerNumber());
                ((UciCallRequests)callee.getRequests(ClassLiteral<UciCallRequests>.Value)).resume(ringing.getId(), null);
                // After the callee resumes the ringing call, the caller's call reads as connected.
                Assert.Equal(CallState.CONNECTED, calls.getCallState(callId).getState());
                calls.hangupCall(callId);
                // Once hung up, the caller has no call ids left.
                Assert.Equal(0, calls.getCallIds().size());
                // Only inbound entries, from offset 0 with a limit of 10; the answered call must
                // be the only one.
                var list = ((UciCallListRequests)callee.getRequests(ClassLiteral<UciCallListRequests>.Value))
                    .getCallList(null, null, CallListEntryDirection.INBOUND, null, null, null, null, 0, 10).getEntries();
                Assert.Equal(1, list.size());
                Assert.Equal(CallListEntryResult.ANSWERED, ((CallListEntry)list.get(0)).getResult());
            }
            finally
            {
                // Both proxies disconnect even when an assertion fails.
                caller.disconnect();
                callee.disconnect();
            }
        }

        // 006's REST login as UccServerConnection joins it: the nonce's secret from the password, then users/me.
        [Fact]
        public void RestLoginThroughTheClientsWrapperAcceptsTheRightPasswordOnly()
        {
            var wrapper = new global::UccAPI.UccRestApiWrapper(true, "UccRestTest", false);
            // The wrong password comes first on the same wrapper, so the later success also shows
            // that a failed Connect leaves the wrapper usable.
            wrapper.Connect(server.RestBase, "test", global::UcClient.PasswordEncryption.StringToSecureString("wrong"));
            Assert.False(wrapper.IsLoggedIn);
            wrapper.Connect(server.RestBase, "test", global::UcClient.PasswordEncryption.StringToSecureString("test"));
            Assert.True(wrapper.IsLoggedIn);
            // The cached user from the successful Connect must be the account that logged in.
            Assert.Equal("test", wrapper.GetCachedUserMe().Login);
        }

        /// <summary>
        /// Derives from java.lang.Object so IKVM can hand it to the Java client as an event
        /// listener; only receiveCallState does any work.
        /// </summary>
        internal sealed class CallListener : java.lang.Object, UciCallEvents
        {
            /// <summary>
            /// Call is assigned before Ringing is set, so a thread released by Wait already sees
            /// it.
            /// </summary>
            internal readonly ManualResetEventSlim Ringing = new ManualResetEventSlim();
            internal Call Call;
            /// <summary>
            /// States other than RINGING are ignored; a later RINGING would overwrite Call.
            /// </summary>
            public void receiveCallState(Call call) { if (call.getState() == CallState.RINGING) { Call = call; Ringing.Set(); } }
            public void callChangesIdEvent(CallIdChanges changes) { }
            public void newMessageWaitingIndicationEvent(MessageWaitingIndicationInfo info) { }
        }

        // The stand-in as its Main starts it, on a free HTTP port.
        public sealed class Server : IDisposable
        {
            private readonly global::UcServer.UciServer uci;
            private readonly global::UcServer.Rest rest;
            internal readonly string RestBase;

            public Server()
            {
                // Port 0 lets the OS pick a free port, which is read back and then released so
                // that Rest can bind it.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                // The port goes into the static Program.HttpPort, which Rest and RestBase read
                // below.
                global::UcServer.Program.HttpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                // users.txt is read from the test's output directory.
                var directory = global::UcServer.Directory.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt"));
                // The server logs in with the fixed account uciserver.
                uci = new global::UcServer.UciServer(directory, Host, Port, "uciserver");
                var telephony = new global::UcServer.Telephony(directory, uci);
                // Telephony needs the UciServer and Start needs the Telephony, hence this order.
                uci.Start(telephony);
                // REST is built on the same Telephony instance as UCI.
                rest = new global::UcServer.Rest(telephony, Host, global::UcServer.Program.HttpPort);
                rest.Start();
                RestBase = "http://" + Host + ":" + global::UcServer.Program.HttpPort + "/rest/";
            }

            public void Dispose()
            {
                // Disposal reverses the start order: REST first, then UCI.
                rest.Dispose();
                uci.Dispose();
            }
        }
    }

    /// <summary>
    /// DisableParallelization keeps this collection from running alongside any other collection;
    /// its own classes already run one after another.
    /// </summary>
    [CollectionDefinition("UCI server account", DisableParallelization = true)]
    public class UciServerAccountCollection { }
}
