/*
 * Drives the UC server with the UCI v30 client to leave a missed call, a voicemail or a fax, then
 * logs the UccServerConnection in as test and checks what its list calls return. In the call and
 * voicemail tests, test2 acts through a UciProxy from Login and is disconnected before AsTest
 * opens the client. AsTest waits for the logged-in event, hands over the connection and disposes
 * it afterwards. The fax test runs the other way: the client sends, then test2's proxy reads its
 * new-fax folder and compares the bytes with the temp PDF.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using de.cyteren.integration.uci.v30.client;
using de.cyteren.integration.uci.v30.client.transport.xmpp;
using ikvm.@internal;
using UccAPI;
using UcClient;
using Xunit;

namespace Tests.UcServer
{
    // The client's lists (006's UccServerConnection, headless as in ClientLoginTests, logged in as test/201)
    // after calls, messages and faxes that test2/202 (the UCI v30 client) leaves at the UC server stand-in.
    [Collection("UCI server account")]
    public class ClientListTests : IClassFixture<UcServerTests.Server>
    {
        /// <summary>
        /// The Server fixture is accepted but not stored; these tests reach the server only through
        /// its network ports.
        /// </summary>
        public ClientListTests(UcServerTests.Server server) { }

        private static UciProxy Login(string loginId)
        {
            // Every account here uses the password test, and the transport points at the local
            // XMPP server on port 5222.
            var proxy = UciProxyFactory.createWithTransportFactory(new XmppUcpTransportFactory("UccTest", "127.0.0.1", 5222, true)).createUciProxy(loginId, "test");
            proxy.connect();
            return proxy;
        }

        /// <summary>
        /// ClassLiteral&lt;T&gt;.Value gives the Java class of the interface T, so getRequests
        /// returns that request interface, cast back to T.
        /// </summary>
        private static T Requests<T>(UciProxy proxy) => (T)proxy.getRequests(ClassLiteral<T>.Value);

        private static void AsTest(Action<UccServerConnection> use)
        {
            // Only the logged-in state is queued, so the single TryTake below waits for exactly
            // that event and skips any earlier state such as connecting.
            var states = new BlockingCollection<UccServerConnectionState>();
            var connection = new UccServerConnection(2, 0, false, 1, "en", "en", true, "UccApiTest", false, false, false, false, "");
            try
            {
                connection.EventQueue.AddEventHandler(e => { if (e is UccServerConnectionStateEvent s && s.ConnectionState == UccServerConnectionState.ConnectionStateLoggedIn) states.Add(s.ConnectionState); });
                connection.Login(new UccConnectionSettings { NetworkHost = "127.0.0.1", UciPort = 5222, LoginId = "test", SecurePassword = PasswordEncryption.StringToSecureString("test"),
                    UseSoftPhone = false, UseChatClient = false }, UccXmppPresenceState.Available, 0, string.Empty);
                // A refused login or a 30-second timeout fails the test with this message instead
                // of hanging it.
                Assert.True(states.TryTake(out _, TimeSpan.FromSeconds(30)), "the client did not log in");
                use(connection);
            }
            finally
            {
                // Runs even when an assertion inside use throws, so the connection never outlives
                // the test.
                connection.Dispose();
            }
        }

        [Fact]
        public void CallListLoadsAMissedCall()
        {
            var test2 = Login("test2");
            try
            {
                var calls = Requests<UciCallRequests>(test2);
                // The call is hung up without being answered, and test2 disconnects before the
                // client logs in to read the list.
                calls.hangupCall(calls.placeCallWithPhone("201", null, null));
            }
            finally { test2.disconnect(); }
            AsTest(client =>
            {
                // The two dates, a day either side of now, bracket the call just made; the last
                // two arguments are 0 and 30.
                var list = client.GetCallList(DateTime.Now.AddDays(1), DateTime.Now.AddDays(-1), UccCdrCallDirection.CdrDirectionBoth, UccCdrCallResult.CdrResultBoth, "",
                    UccCallListEntryProperties.CdrStartTime, UccOrderDirection.OrderDescending, 0, 30);
                // Any matching entry passes, so other entries in the list do not fail the test.
                Assert.Contains(list, e => e.CallDirection == UccCdrCallDirection.CdrInbound && e.CallResult == UccCdrCallResult.CdrMissed && e.PhoneNumber == "202");
            });
        }

        // test hands test2's ringing call to its mailbox; the message's recording comes by 005's file transfer.
        [Fact]
        public void VoicemailListLoadsAMessageAndItsRecording()
        {
            // test2 places the call, while a session of test, separate from the client opened
            // later, moves it to the mailbox.
            UciProxy test2 = Login("test2"), test = Login("test");
            try
            {
                var calls = Requests<UciCallRequests>(test2);
                var callId = calls.placeCallWithPhone("201", null, null);
                var own = Requests<UciCallRequests>(test);
                // The first call id of test and the first mailbox are taken; if either list is
                // empty, get(0) throws.
                own.transferToVoicemailBox((string)own.getCallIds().get(0), ((Mailbox)Requests<UciVoicemailListRequests>(test).getMailboxes().get(0)).getId());
                // test2 hangs up only after the transfer, so the call has reached the mailbox
                // first.
                calls.hangupCall(callId);
            }
            finally { test.disconnect(); test2.disconnect(); }
            AsTest(client =>
            {
                // Single requires exactly one message in the inbox over the two-day range, so any
                // second message fails the test.
                var message = client.GetVoicemailList(DateTime.Now.AddDays(1), DateTime.Now.AddDays(-1), "", UccVoicemailFolder.VoicemailInbox,
                    UccVoicemailListEntryProperties.BaseData | UccVoicemailListEntryProperties.ContactData, UccOrderDirection.OrderDescending, 0, 30).Single();
                Assert.Equal("202", message.CallerNumber);
                using (var recording = client.GetVoicemailFile(message.Id))
                {
                    var header = new byte[4];
                    recording.Read(header, 0, 4);
                    // The first four bytes of a RIFF file read as the ASCII text RIFF.
                    Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(header));
                }
            });
        }

        // The fax goes up by 005's file transfer, shows in test's sent faxes and comes down to test2 as it was sent.
        [Fact]
        public void FaxSendReachesBothFaxListsWithItsDocument()
        {
            // A fresh GUID name keeps repeated runs from sharing a file; the finally at the end
            // deletes it.
            var pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            // A minimal PDF written as text; its bytes are the reference for the round trip.
            File.WriteAllText(pdf, "%PDF-1.4\n1 0 obj << /Type /Catalog >> endobj\ntrailer << /Root 1 0 R >>\n%%EOF\n");
            AsTest(client =>
            {
                // An empty result from SendFax fails the test.
                Assert.NotEqual("", client.SendFax("202", Guid.NewGuid().ToString(), "", pdf));
                // The predicate overload asserts that exactly one entry of the sent folder has the
                // called number 202.
                Assert.Single(client.GetFaxList(DateTime.Now.AddDays(1), DateTime.Now.AddDays(-1), UccFaxFolder.FaxSent, "", UccFaxListEntryProperties.receptionTime,
                    UccOrderDirection.OrderDescending, 0, 30), f => f.CalledNumber == "202");
            });
            var test2 = Login("test2");
            try
            {
                var faxes = Requests<UciFaxListRequests>(test2);
                // The first entry of test2's NEW folder is taken as the fax just sent; with no
                // entry, get(0) throws.
                var received = (FaxListEntry)faxes.getFaxList(null, null, FaxListEntryFolder.NEW, null, null, null, 0, 10).getEntries().get(0);
                // The downloaded file must match the sent PDF byte for byte.
                Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(faxes.getFaxFile(received.getId()).getAbsolutePath()));
            }
            finally { test2.disconnect(); File.Delete(pdf); }
        }
    }
}
