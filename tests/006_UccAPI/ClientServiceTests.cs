using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.v30.client;
using de.cyteren.integration.uci.v30.client.transport.xmpp;
using ikvm.@internal;
using UccAPI;
using UcClient;
using Xunit;

namespace Tests.UccAPI
{
    // The running client's side of its WCF service (the methods a command-line request or the
    // add-in calls), and its busylight on calls, logged in at the UC server stand-in as test (201).
    [Collection("UCI server account")]
    public class ClientServiceTests : IClassFixture<ClientServiceTests.LoggedInClient>
    {
        private readonly LoggedInClient client;

        public ClientServiceTests(LoggedInClient client) { this.client = client; }

        // The stand-in server, and the client's connection logged in at it once for the class (a
        // second login of the same user would wait for the stand-in to drop the first one's session).
        public sealed class LoggedInClient : IDisposable
        {
            private readonly Tests.UcServer.UcServerTests.Server server = new Tests.UcServer.UcServerTests.Server();
            internal readonly UccServerConnection Connection;
            internal readonly BlockingCollection<UccCall> NewCalls = new BlockingCollection<UccCall>();

            public LoggedInClient()
            {
                var loggedIn = new ManualResetEventSlim();
                Connection = new UccServerConnection(2, 0, false, 1, "en", "en", false, "UccApiTest", false, false, false, false, "");
                Connection.EventQueue.AddEventHandler(e =>
                {
                    if (e is UccServerConnectionStateEvent s && s.ConnectionState == UccServerConnectionState.ConnectionStateLoggedIn)
                        loggedIn.Set();
                    if (e is UccNewCallEvent n)
                        NewCalls.Add(n.CallEventParams);
                });
                Connection.Login(new UccConnectionSettings
                {
                    NetworkHost = "127.0.0.1", UciPort = 5222, LoginId = "test",
                    SecurePassword = PasswordEncryption.StringToSecureString("test"), UseSoftPhone = false, UseChatClient = false
                }, UccXmppPresenceState.Available, 0, string.Empty);
                Assert.True(loggedIn.Wait(30000), "login failed");
            }

            public void Dispose()
            {
                Connection.Dispose();
                server.Dispose();
            }
        }

        private static UciProxy Uci(string loginId)
        {
            var proxy = UciProxyFactory.createWithTransportFactory(new XmppUcpTransportFactory("UccTest", "127.0.0.1", 5222, true)).createUciProxy(loginId, "test");
            proxy.connect();
            return proxy;
        }

        // In-process there is no WCF caller (no OperationContext), so the service methods run
        // behind the caller check: /PHONENUMBER's PlaceCallEx rings 202 from 201, and
        // /FAXNUMBER's SendFaxesShowDialog hands number and pdf files to the fax dialog's handler.
        [Fact]
        public void CommandLineRequestsRunBehindTheCallerCheck()
        {
            UciProxy callee = Uci("test2");
            var connection = client.Connection;
            try
            {
                var events = new Tests.UcServer.UcServerTests.CallListener();
                Assert.True(callee.subscribeEvents(events, ClassLiteral<UciCallEvents>.Value));
                Assert.False(string.IsNullOrEmpty(connection.PlaceCallEx("202", UccPhoneNumberSource.IsUserInput, false)));
                Assert.True(events.Ringing.Wait(10000), "202 did not ring");
                Assert.Equal("201", events.Call.getCallerNumber());
                ((UciCallRequests)callee.getRequests(ClassLiteral<UciCallRequests>.Value)).hangupCall(events.Call.getId());

                string faxNumber = null;
                List<string> faxFiles = null;
                connection.PrintToFaxDialogEvent += (number, faxId, textFile, pdfFiles, delete) => { faxNumber = number; faxFiles = pdfFiles; };
                connection.SendFaxesShowDialog("203", new List<string> { "/tmp/letter.pdf" }, false);
                Assert.Equal("203", faxNumber);
                Assert.Equal(new[] { "/tmp/letter.pdf" }, faxFiles);
            }
            finally
            {
                callee.disconnect();
            }
        }

        // A call from 203 ringing at 201 turns the (stand-in) busylight to the ringing alert,
        // answered (resumed at the desk phone) to busy red, hung up to off; the stand-in records each in its log.
        [Fact]
        public void BusylightFollowsARingingConnectedAndEndedCall()
        {
            string log = Path.Combine(Path.GetTempPath(), "device-standins.log");
            File.Delete(log);
            UciProxy caller = Uci("test3");
            var connection = client.Connection;
            try
            {
                connection.PhoneClient.UseBusyLight = true;
                while (client.NewCalls.TryTake(out _)) { }
                var callerCalls = (UciCallRequests)caller.getRequests(ClassLiteral<UciCallRequests>.Value);
                var callId = callerCalls.placeCallWithPhone("201", null, null);
                Assert.True(client.NewCalls.TryTake(out var ringing, TimeSpan.FromSeconds(10)), "201 did not ring");
                Assert.True(WaitForLine(log, "Busylight alert 245,155,0"), "no ringing alert");
                connection.Resume(ringing.UciCallId, null);
                Assert.True(WaitForLine(log, "Busylight light 255,0,0"), "not busy");
                callerCalls.hangupCall(callId);
                Assert.True(WaitForLine(log, "Busylight light 0,0,0", after: "Busylight light 255,0,0"), "not off");
            }
            finally
            {
                caller.disconnect();
            }
        }

        private static bool WaitForLine(string log, string text, string after = null)
        {
            for (int i = 0; i < 100; i++, Thread.Sleep(100))
            {
                var lines = File.Exists(log) ? File.ReadAllLines(log).ToList() : new List<string>();
                int start = after == null ? 0 : lines.FindIndex(l => l.Contains(after));
                if (start >= 0 && lines.Skip(start).Any(l => l.Contains(text)))
                    return true;
            }
            return false;
        }
    }
}
