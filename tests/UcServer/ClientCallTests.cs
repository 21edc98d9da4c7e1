using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using de.cyteren.integration.uci.v30.client;
using de.cyteren.integration.uci.v30.client.transport.xmpp;
using IO.Swagger.Model;
using ikvm.@internal;
using UccAPI;
using UcClient;
using Xunit;

namespace Tests.UcServer
{
    // The client's calls and conferences: 006's UccServerConnection (headless, user test, 201) called as the
    // client's panels call it, against the UC server stand-in; test2 (202) and test3 (203) answer through 005.
    [Collection("UCI server account")]
    public class ClientCallTests : IClassFixture<UcServerTests.Server>
    {
        /// <summary>
        /// The connection's handler fills this collection and Next drains it on the test thread;
        /// xUnit creates a new instance, and so a new collection, for each test.
        /// </summary>
        private readonly BlockingCollection<UccEventBase> events = new BlockingCollection<UccEventBase>();

        /// <summary>
        /// The fixture is not used in the body; taking it makes xUnit start the shared server once
        /// before the first test of this class.
        /// </summary>
        public ClientCallTests(UcServerTests.Server server) { }

        private UccServerConnection Login()
        {
            var connection = new UccServerConnection(2, 0, false, 1, "en", "en", true, "UccApiTest", false, false, false, false, "");
            connection.EventQueue.AddEventHandler(events.Add);
            // Logs in as test with the soft phone and chat off; Login returns before the login is
            // complete, so the logged-in state is awaited next.
            connection.Login(new UccConnectionSettings { NetworkHost = "127.0.0.1", UciPort = 5222, LoginId = "test",
                SecurePassword = PasswordEncryption.StringToSecureString("test"), UseSoftPhone = false, UseChatClient = false }, UccXmppPresenceState.Available, 0, string.Empty);
            // Earlier states, such as the connecting ones, are dropped by Next.
            Next<UccServerConnectionStateEvent>(e => e.ConnectionState == UccServerConnectionState.ConnectionStateLoggedIn);
            // the own phone is known (the main window shows it) before the panels place calls
            Next<UccPhoneSelectionChangedEvent>(e => true);
            return connection;
        }

        private T Next<T>(Func<T, bool> match) where T : UccEventBase
        {
            // The 20-second limit applies to each TryTake, so the total wait grows while unrelated
            // events keep arriving. The exception names the awaited type.
            while (events.TryTake(out var e, TimeSpan.FromSeconds(20)))
                if (e is T found && match(found))
                    return found;
            throw new TimeoutException("no " + typeof(T).Name);
        }

        /// <summary>
        /// State changes and new calls both carry a UccCall value; any other event gives null,
        /// which never equals a state in NextCall's match.
        /// </summary>
        private static UccCall? CallOf(UccEventBase e) => e is UccCallStateChangedEvent c ? c.CallEventParams : e is UccNewCallEvent n ? n.CallEventParams : (UccCall?)null;

        /// <summary>
        /// Value cannot throw here, because the matched event always carries a call.
        /// </summary>
        private UccCall NextCall(UccCallState state) => CallOf(Next<UccEventBase>(e => CallOf(e)?.CallState == state)).Value;

        private static void WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times at 200 ms (about 20 seconds) and returns silently on timeout;
            // the assertions that follow catch a condition that never held.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(200);
        }

        // A user at the stand-in whose phone answers every call that rings (a session of its own each time).
        private sealed class Answerer : java.lang.Object, UciCallEvents, IDisposable
        {
            private readonly UciProxy proxy;
            internal readonly UciCallRequests Calls;
            internal readonly List<Call> Answered = new List<Call>();

            internal Answerer(string loginId)
            {
                // Each Answerer gets its own client id from a fresh GUID and logs in with password
                // test at the same server and port.
                proxy = UciProxyFactory.createWithTransportFactory(new XmppUcpTransportFactory("UccTest-" + Guid.NewGuid(), "127.0.0.1", 5222, true)).createUciProxy(loginId, "test");
                proxy.connect();
                Calls = (UciCallRequests)proxy.getRequests(ClassLiteral<UciCallRequests>.Value);
                // After subscribing, receiveCallState runs for each call state the server reports
                // for this user.
                proxy.subscribeEvents(this, ClassLiteral<UciCallEvents>.Value);
            }

            public void receiveCallState(Call call)
            {
                // Only ringing calls are answered. The call is recorded under a lock, since events
                // may come from more than one thread.
                if (call.getState() != CallState.RINGING)
                    return;
                lock (Answered) Answered.Add(call);
                // resume is queued on the thread pool instead of being called inside the event
                // callback, so the callback returns first.
                ThreadPool.QueueUserWorkItem(_ => Calls.resume(call.getId(), null));
            }
            public void callChangesIdEvent(CallIdChanges changes) { }
            public void newMessageWaitingIndicationEvent(MessageWaitingIndicationInfo info) { }
            /// <summary>
            /// Disconnecting logs the user out; the using blocks dispose Answerers only after the
            /// connection has been disposed.
            /// </summary>
            public void Dispose() => proxy.disconnect();
        }

        // The dial box (WidgetQabDial.MakeCall) dials 202 and test2 answers. The licence-gated consult and
        // transfer buttons (VisualCallButtonBar) call these 006 methods: the consultation to 203 holds the call
        // to 202, the transfer joins 202 and 203.
        [Fact]
        public void DialFromTheDialBoxConnectsThenConsultationHoldsItAndTransferJoinsTheOthers()
        {
            using (var test2 = new Answerer("test2"))
            using (var test3 = new Answerer("test3"))
            {
                var connection = Login();
                try
                {
                    // Dials 202 (test2), whose Answerer picks up, so the next connected call is
                    // that one.
                    connection.PlaceCallEx("202", UccPhoneNumberSource.IsUciCallerId, true);
                    var call = NextCall(UccCallState.CallStateConnected);
                    Assert.Equal("202", call.PeerNumber);
                    // The consultation names the first call by its UCI id. The first call is then
                    // reported parked, and afterwards the consultation connects to 203.
                    connection.PlaceConsultationCallEx("203", call.UciCallId, UccPhoneNumberSource.IsFromAddressbook);
                    Assert.Equal(call.UciCallId, NextCall(UccCallState.CallStateParked).UciCallId);
                    var consultation = NextCall(UccCallState.CallStateConnected);
                    // ReferenceCallForConsultation links the consultation to the held call, and
                    // TransferConsultationCall takes only the consultation's id.
                    Assert.Equal(call.UciCallId, consultation.ReferenceCallForConsultation);
                    connection.TransferConsultationCall(consultation.UciCallId);
                    // The removal of either call is enough to know the transfer took effect; any
                    // remaining events are left unread.
                    Next<UccCallRemovedEvent>(e => e.CallId == call.UciCallId || e.CallId == consultation.UciCallId);
                    // Single requires test3 to have answered exactly one call. On the server that
                    // call now has caller 202 and is connected, so 201 has left it.
                    var joined = test3.Calls.getCallState(test3.Answered.Single().getId());
                    Assert.Equal("202", joined.getCallerNumber());
                    Assert.Equal(CallState.CONNECTED, joined.getState());
                    // Hanging up ends the joined call, so both users are free for the next test.
                    test3.Calls.hangupCall(joined.getId());
                }
                finally
                {
                    connection.Dispose();
                }
            }
        }

        // Callback on busy: 202 talks to 203, so the call to 202 offers the callback; the call manager's callback
        // button (behind the soft-phone licence) calls 006's CCBS, which parks the call until 202 hangs up; then
        // the callback rings 201, and picked up there it calls 202.
        [Fact]
        public void CallToBusyUserOffersCallbackThatRingsWhenTheUserIsFree()
        {
            using (var test2 = new Answerer("test2"))
            using (var test3 = new Answerer("test3"))
            {
                // test2 calls test3 first so that 202 is busy; WaitFor returns once test3 has
                // answered.
                test2.Calls.placeCallWithPhone("203", null, null);
                WaitFor(() => test3.Answered.Count == 1);
                var connection = Login();
                try
                {
                    connection.PlaceCallEx("202", UccPhoneNumberSource.IsUciCallerId, true);
                    // State changes are skipped until one marks the user busy with a callback
                    // possible; CCBS on that call id must then be accepted.
                    var busy = Next<UccCallStateChangedEvent>(e => e.CallEventParams.IsBusyAndCcbsPossible).CallEventParams;
                    Assert.True(connection.CCBS(busy.UciCallId));
                    Assert.Equal(busy.UciCallId, NextCall(UccCallState.CallStateParked).UciCallId);
                    // An Answerer for the connection's own user test picks up the callback ringing
                    // at 201. It is disposed once the call has connected and test2 has hung up.
                    using (new Answerer("test"))
                    {
                        test3.Calls.hangupCall(test3.Answered.Single().getId());
                        // The callback reuses the parked call's UCI id, rings with peer 202, and
                        // once answered connects to 202 under the same id.
                        var callback = NextCall(UccCallState.CallStateRinging);
                        Assert.Equal(busy.UciCallId, callback.UciCallId);
                        Assert.Equal("202", callback.PeerNumber);
                        Assert.Equal(busy.UciCallId, NextCall(UccCallState.CallStateConnected).UciCallId);
                        test2.Calls.hangupCall(test2.Answered.Single().getId());
                    }
                }
                finally
                {
                    connection.Dispose();
                }
            }
        }

        // WidgetConferences: a conference with test2 and test3 is created and started; they join; the own
        // phone leaves the room and joins again (VisualCallButtonBar's leave and join buttons); it ends.
        [Fact]
        public void ConferenceStartedThroughRestIsJoinedLeftAndEnded()
        {
            using (var test2 = new Answerer("test2"))
            using (var test3 = new Answerer("test3"))
            {
                var connection = Login();
                try
                {
                    var rest = connection.RestApiWrapper;
                    // The REST wrapper logs in on its own, so its flag is polled before any REST
                    // call is made.
                    WaitFor(() => rest.IsLoggedIn);
                    var done = new BlockingCollection<RestApiResult>();
                    // Each Async method reports through its callback, here by adding the result to
                    // done; the participants are 202 and 203.
                    rest.CreateManagedConferenceAsync(new ManagedConference { Name = "Weekly", StartTime = 0, Participants = new List<ManagedConferenceParticipant>
                        { new ManagedConferenceParticipant { DisplayName = "Second Tester", PhoneNumber = "202" }, new ManagedConferenceParticipant { DisplayName = "Third Tester", PhoneNumber = "203" } } }, done.Add);
                    // The 20000 is milliseconds; a result whose Ex is null means the conference
                    // was created.
                    Assert.True(done.TryTake(out var created, 20000) && created.Ex == null);
                    rest.GetManagedConferencesAsync(done.Add);
                    Assert.True(done.TryTake(out var list, 20000));
                    // The list result is cast to its concrete type. Single requires exactly one
                    // conference named Weekly, which is why the test deletes it at the end.
                    var summary = ((RestApiResultManagedConferenceSummaries)list).ConferenceSummaries.Single(s => s.Name == "Weekly");
                    rest.StartManagedConferenceAsync(summary.ConferenceId.Value, _ => { });

                    // Starting the conference brings the own phone into a room whose id is the
                    // user name, an at sign and the conference id.
                    var room = Next<UccNewConferenceEvent>(e => true).ConferenceEventParams.RoomId;
                    Assert.Equal("test@" + summary.ConferenceId, room);
                    // Leaving makes the own conference call inactive, and joining makes it active
                    // again; both arrive as call state changes.
                    connection.LeaveConference(room);
                    NextCall(UccCallState.CallStateConferenceInactive);
                    connection.JoinToConference(room, string.Empty);
                    NextCall(UccCallState.CallStateConferenceActive);
                    // Both participants must have answered before test2 hangs up; its departure is
                    // then reported for the room.
                    WaitFor(() => test2.Answered.Count == 1 && test3.Answered.Count == 1);
                    test2.Calls.hangupCall(test2.Answered.Single().getId());
                    Next<UccConferenceCallRemovedEvent>(e => e.RoomId == room);
                    // Quitting ends the room, after which the REST list must show the conference
                    // as inactive; it is then deleted without waiting for the result.
                    connection.QuitConference(room);
                    Next<UccConferenceRemovedEvent>(e => e.RoomId == room);
                    rest.GetManagedConferencesAsync(done.Add);
                    Assert.True(done.TryTake(out list, 20000));
                    Assert.False(((RestApiResultManagedConferenceSummaries)list).ConferenceSummaries.Single(s => s.Name == "Weekly").IsActive);
                    rest.DeleteManagedConferenceAsync(summary.ConferenceId.Value, _ => { });
                }
                finally
                {
                    connection.Dispose();
                }
            }
        }
    }
}
