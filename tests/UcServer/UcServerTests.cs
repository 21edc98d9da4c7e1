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
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.UcServer
{
    // The UC server stand-in (stubs/UcServer) with its users.txt, on the prosody that .ci/run starts with
    // stubs/UcServer/start-prosody.sh; driven by the UCI v30 client as 006 logs in with it. It logs in as
    // the server's XMPP account like UciProxyTests, so its collection runs alone, after the parallel ones.
    [Collection("UCI server account")]
    public class UcServerTests : IClassFixture<UcServerTests.Server>
    {
        private const string Host = "127.0.0.1";
        private const int Port = 5222;
        private readonly Server server;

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
                Assert.Equal("Test User", ((UciUserStateRequests)caller.getRequests(ClassLiteral<UciUserStateRequests>.Value)).getUserName());
                var events = new CallListener();
                Assert.True(callee.subscribeEvents(events, ClassLiteral<UciCallEvents>.Value));
                var calls = (UciCallRequests)caller.getRequests(ClassLiteral<UciCallRequests>.Value);
                var callId = calls.placeCallWithPhone("202", null, null);
                Assert.Equal(CallState.RINGBACK, calls.getCallState(callId).getState());
                Assert.True(events.Ringing.Wait(10000), "the callee's phone did not ring");
                var ringing = events.Call;
                Assert.Equal("201", ringing.getCallerNumber());
                ((UciCallRequests)callee.getRequests(ClassLiteral<UciCallRequests>.Value)).resume(ringing.getId(), null);
                Assert.Equal(CallState.CONNECTED, calls.getCallState(callId).getState());
                calls.hangupCall(callId);
                Assert.Equal(0, calls.getCallIds().size());
                var list = ((UciCallListRequests)callee.getRequests(ClassLiteral<UciCallListRequests>.Value))
                    .getCallList(null, null, CallListEntryDirection.INBOUND, null, null, null, null, 0, 10).getEntries();
                Assert.Equal(1, list.size());
                Assert.Equal(CallListEntryResult.ANSWERED, ((CallListEntry)list.get(0)).getResult());
            }
            finally
            {
                caller.disconnect();
                callee.disconnect();
            }
        }

        [Fact]
        public void RestLoginAcceptsTheSecretOfTheUsersPasswordOnly()
        {
            Assert.Equal(HttpStatusCode.Unauthorized, RestLogin("test", "wrong").Item1);
            var login = RestLogin("test", "test");
            Assert.Equal(HttpStatusCode.OK, login.Item1);
            var request = WebRequest.CreateHttp(server.RestBase + "users/me");
            request.Headers["authToken"] = (string)login.Item2["token"];
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                Assert.Equal("test", (string)JObject.Parse(reader.ReadToEnd())["login"]);
        }

        private Tuple<HttpStatusCode, JObject> RestLogin(string loginId, string password)
        {
            using (var client = new WebClient())
            {
                var login = JObject.Parse(client.DownloadString(server.RestBase + "login"));
                login["secret"] = global::UcServer.Rest.Secret((string)login["nonce"], new global::UcServer.User { Login = loginId, Password = password });
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                try { return Tuple.Create(HttpStatusCode.OK, JObject.Parse(client.UploadString(server.RestBase + "login", login.ToString()))); }
                catch (WebException e) when (e.Response is HttpWebResponse response) { return Tuple.Create(response.StatusCode, (JObject)null); }
            }
        }

        internal sealed class CallListener : java.lang.Object, UciCallEvents
        {
            internal readonly ManualResetEventSlim Ringing = new ManualResetEventSlim();
            internal Call Call;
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
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                global::UcServer.Program.HttpPort = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                var directory = global::UcServer.Directory.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "users.txt"));
                uci = new global::UcServer.UciServer(directory, Host, Port, "uciserver");
                var telephony = new global::UcServer.Telephony(directory, uci);
                uci.Start(telephony);
                rest = new global::UcServer.Rest(telephony, Host, global::UcServer.Program.HttpPort);
                rest.Start();
                RestBase = "http://" + Host + ":" + global::UcServer.Program.HttpPort + "/rest/";
            }

            public void Dispose()
            {
                rest.Dispose();
                uci.Dispose();
            }
        }
    }

    [CollectionDefinition("UCI server account", DisableParallelization = true)]
    public class UciServerAccountCollection { }
}
