/*
 * Drives the client's widgets and 006's UccServerConnection against a server fixture, with the
 * other extensions played by UCI proxies. One Session per class logs in user test and copies every
 * queued event into a BlockingCollection. The constructor drains that collection, so each test
 * sees only its own events. Next waits for the first event of a type that matches a predicate and
 * discards the others. Tests change redirections, FMC phones and queues through the connection,
 * then wait for the confirming change event before relying on the change. Each test undoes its FMC
 * changes in finally, so the next test starts from an empty list, which the Count == 1 and Count
 * == 0 predicates rely on.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using de.cyteren.integration.uci.java.v30.messages.events;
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
    // Redirections, FMC phones and the queue panel's data as the client's widgets reach them through 006's
    // UccServerConnection (user test, 201), with test2 (202) and test3 (203) on the UCI client as the other phones.
    // One 006 session for the class, as the client holds one (the events of a second UccServerConnection in the
    // same process did not reach its event queue in a try).
    [Collection("UCI server account")]
    public class RedirectionFmcQueueTests : IClassFixture<RedirectionFmcQueueTests.Session>
    {
        private readonly UccServerConnection connection;
        private readonly BlockingCollection<UccEventBase> events;

        public RedirectionFmcQueueTests(Session session)
        {
            connection = session.Connection;
            events = session.Events;
            // Drops events left over from login or from earlier tests.
            while (events.TryTake(out _)) { }
        }

        // The stand-in and user test logged in through 006 as the client does; logged out at the end.
        public sealed class Session : IDisposable
        {
            /// <summary>
            /// Created before Connection logs in and disposed last, after logout has completed.
            /// </summary>
            private readonly UcServerTests.Server server = new UcServerTests.Server();
            internal readonly BlockingCollection<UccEventBase> Events = new BlockingCollection<UccEventBase>();
            internal readonly UccServerConnection Connection = new UccServerConnection(2, 0, false, 1, "en", "en", true, "UccApiTest", false, false, false, false, "");

            public Session()
            {
                // The handler is attached before Login, so no event raised during login is lost.
                Connection.EventQueue.AddEventHandler(Events.Add);
                Connection.Login(new UccConnectionSettings { NetworkHost = "127.0.0.1", UciPort = 5222, LoginId = "test",
                    SecurePassword = PasswordEncryption.StringToSecureString("test"), UseSoftPhone = false, UseChatClient = false }, UccXmppPresenceState.Available, 0, string.Empty);
                // Waits for the first, non-update redirections event, so the cached settings exist
                // before any test reads them.
                Next<UccRedirectionsChangedEvent>(Events, e => !e.IsUpdate);
            }

            public void Dispose()
            {
                Connection.Logout();
                // Waits for the logged-out state before disposing, so logout finishes while the
                // server is still running.
                Next<UccServerConnectionStateEvent>(Events, e => e.ConnectionState == UccServerConnectionState.ConnectionStateLoggedOut);
                Connection.Dispose();
                server.Dispose();
            }
        }

        /// <summary>
        /// Each TryTake waits up to 20 s, and non-matching events are thrown away. The total wait
        /// can therefore exceed 20 s while unrelated events keep arriving. The TimeoutException
        /// comes only after a 20 s gap with no event at all.
        /// </summary>
        private static T Next<T>(BlockingCollection<UccEventBase> events, Func<T, bool> match) where T : UccEventBase
        {
            while (events.TryTake(out var e, TimeSpan.FromSeconds(20)))
                if (e is T found && match(found))
                    return found;
            throw new TimeoutException("no " + typeof(T).Name);
        }

        /// <summary>
        /// Call events are subscribed only when a CallStates is passed. The subscription's result
        /// is not checked.
        /// </summary>
        private static UciProxy Phone(string loginId, CallStates states = null)
        {
            var proxy = UciProxyFactory.createWithTransportFactory(new XmppUcpTransportFactory("UccTest", "127.0.0.1", 5222, true)).createUciProxy(loginId, "test");
            proxy.connect();
            if (states != null)
                proxy.subscribeEvents(states, ClassLiteral<UciCallEvents>.Value);
            return proxy;
        }

        private static UciCallRequests Calls(UciProxy proxy) => (UciCallRequests)proxy.getRequests(ClassLiteral<UciCallRequests>.Value);

        internal sealed class CallStates : java.lang.Object, UciCallEvents
        {
            internal readonly BlockingCollection<Call> Received = new BlockingCollection<Call>();
            public void receiveCallState(Call call) => Received.Add(call);
            public void callChangesIdEvent(CallIdChanges changes) { }
            public void newMessageWaitingIndicationEvent(MessageWaitingIndicationInfo info) { }
            /// <summary>
            /// Returns the first RINGING call that passes match and drops everything before it.
            /// After 5 s with no call it returns null, which callers turn into a failed comparison
            /// with ?.
            /// </summary>
            internal Call Ringing(Func<Call, bool> match = null)
            {
                while (Received.TryTake(out var call, TimeSpan.FromSeconds(5)))
                    if (call.getState() == CallState.RINGING && (match == null || match(call)))
                        return call;
                return null;
            }
        }

        // The redirection panel's SetRedirectSetting: "always" to 203 lets test2's call to 201 ring 203; switched off, 201 rings.
        [Fact]
        public void AlwaysRedirectionRoutesTheCallUntilSwitchedOff()
        {
            CallStates own = new CallStates(), target = new CallStates();
            UciProxy caller = Phone("test2"), phone = Phone("test", own), redirected = Phone("test3", target);
            try
            {
                // Single throws unless exactly one Always setting is cached. The cached object
                // itself is changed and sent.
                var always = connection.Redirections.GetCachedRedirectSettings().Single(r => r.RedirectType == UccRedirectSettingType.Always);
                always.Destination = "203";
                always.IsEnabled = true;
                connection.SetRedirectSetting(always);
                // Waits for the update event so the redirection is active before the call is
                // placed.
                Next<UccRedirectionsChangedEvent>(events, e => e.IsUpdate);
                var call = Calls(caller).placeCallWithPhone("201", null, null);
                Assert.Equal("203", target.Ringing()?.getCalledNumber());
                Calls(caller).hangupCall(call);

                always.IsEnabled = false;
                connection.SetRedirectSetting(always);
                Next<UccRedirectionsChangedEvent>(events, e => e.IsUpdate);
                call = Calls(caller).placeCallWithPhone("201", null, null);
                Assert.Equal("201", own.Ringing()?.getCalledNumber());
                Calls(caller).hangupCall(call);
            }
            finally
            {
                // Disconnects all three proxies even when an assertion failed.
                foreach (var proxy in new[] { caller, phone, redirected })
                    proxy.disconnect();
            }
        }

        // A voicemail rule as the redirection panel shows it to a user without voicemail permission (a session not
        // logged in has none): shown as off, but neither changed nor sent to be saved.
        [Fact]
        public void VoicemailRuleShownWithoutVoicemailPermissionIsNotSaved()
        {
            // Copies the first cached setting and turns it into an enabled voicemail rule with an
            // empty last destination.
            var rule = new UccRedirectSetting(connection.Redirections.GetCachedRedirectSettings().First()) { DestinationType = UccRedirectSettingDestinationType.Voicemail, IsEnabled = true, LastDestinationNumber = "" };
            // This connection never logs in, so the row is built for a session without voicemail
            // permission.
            using (var withoutVoicemail = new UccServerConnection(2, 0, false, 1, "en", "en", true, "UccApiTest", false, false, false, false, ""))
            using (var row = new WidgetRedirectionItem(withoutVoicemail, null, null, new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider()))
            {
                var sent = false;
                row.RedirectionChanged += (s, e) => sent = true;
                row.Redirection = rule;
                // The row must not raise RedirectionChanged, and the rule it holds must keep
                // IsEnabled unchanged.
                Assert.False(sent);
                Assert.True(row.Redirection.IsEnabled);
            }
        }

        // The FMC panel's save and delete: a mobile number added and edited rings along with 201, then it is removed.
        [Fact]
        public void FmcPhoneIsSavedEditedRingsAlongAndIsDeleted()
        {
            var own = new CallStates();
            UciProxy caller = Phone("test2"), phone = Phone("test", own);
            try
            {
                // SaveFmcPhone reports failure through its return value, and the error text
                // becomes the assertion message.
                Assert.True(connection.FmcPhones.SaveFmcPhone(new UccFmcPhone { Number = "01701234567", Active = true }, out var error), error);
                // The phone is taken from the server's event, so it carries the FmcId that the
                // later save and delete need.
                var fmc = Next<UccFmcPhonesChangedEvent>(events, e => e.FmcPhones.Count == 1).FmcPhones[0];
                fmc.Number = "01707654321";
                Assert.True(connection.FmcPhones.SaveFmcPhone(fmc, out error), error);
                Next<UccFmcPhonesChangedEvent>(events, e => e.FmcPhones.Count == 1 && e.FmcPhones[0].Number == "01707654321");

                var call = Calls(caller).placeCallWithPhone("201", null, null);
                // Only a ringing call whose channel names include "FMC/" plus the edited number
                // counts, which shows the mobile rings along.
                Assert.NotNull(own.Ringing(c => c.getChannelNames().contains("FMC/01707654321")));
                Calls(caller).hangupCall(call);

                Assert.True(connection.FmcPhones.DeleteFmcPhone(fmc, out error), error);
                Next<UccFmcPhonesChangedEvent>(events, e => e.FmcPhones.Count == 0);
            }
            finally
            {
                caller.disconnect();
                phone.disconnect();
            }
        }

        // The FMC list's event written and read as the client's WCF callback carries it: the phone comes with its schedule.
        [Fact]
        public void FmcPhonesEventCrossesTheServiceBoundaryWithTheSchedule()
        {
            Assert.True(connection.FmcPhones.SaveFmcPhone(new UccFmcPhone { Number = "01701113333", Active = true }, out var error), error);
            var changed = Next<UccFmcPhonesChangedEvent>(events, e => e.FmcPhones.Count == 1);
            try
            {
                // The serializer is declared for the base type, so the round trip works only if
                // the concrete event type is known to UccEventBase's contract.
                var serializer = new DataContractSerializer(typeof(UccEventBase));
                var stream = new MemoryStream();
                serializer.WriteObject(stream, changed);
                stream.Position = 0;
                var entry = ((UccFmcPhonesChangedEvent)serializer.ReadObject(stream)).FmcPhones.Single().Schedules.Single();
                // The phone was saved with no schedule, and after the round trip its single
                // schedule entry must read Sunday on, 00:00 to 23:59.
                Assert.Equal(new object[] { true, "00:00", "23:59" }, new object[] { entry.Sunday, entry.TimeBegin, entry.TimeEnd });
            }
            finally
            {
                // Cleanup runs even when the serialization asserts fail, keeping the FMC list
                // empty for later tests.
                connection.FmcPhones.DeleteFmcPhone(changed.FmcPhones[0], out error);
                Next<UccFmcPhonesChangedEvent>(events, e => e.FmcPhones.Count == 0);
            }
        }

        // A phone's row as the FMC list makes it: delay 3 chosen from its list, Saturday and Sunday unticked with a click
        // in their cells, the time to set to 17:00, all saved with the row's pending changes; a number with a space, which
        // the row flags as invalid, is left out.
        [Fact]
        public void FmcPhoneRowSavesTheDelayAndScheduleEditedInIt()
        {
            // Resources and the UI skins are set up before any widget is built. The skin setup
            // calls a private static method of Program through reflection.
            UccUtils.LoadResources();
            typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Assert.True(connection.FmcPhones.SaveFmcPhone(new UccFmcPhone { Number = "01701112222", Active = true }, out var error), error);
            var fmc = Next<UccFmcPhonesChangedEvent>(events, e => e.FmcPhones.Count == 1).FmcPhones[0];
            try
            {
                using (var form = new Form { Size = new Size(600, 500) })
                {
                    // Show and DoEvents create the handles and layout, so the list has built its
                    // row before Find looks for it.
                    form.Controls.Add(new WidgetFmcPhoneList(connection, null, null) { Dock = DockStyle.Fill });
                    form.Show();
                    Application.DoEvents();
                    var row = Find<WidgetFmcPhone>(form);
                    // Reads the row's private control fields by name.
                    T Part<T>(string name) => (T)typeof(WidgetFmcPhone).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(row);
                    Part<ComboBoxEdit>("comboBoxEditFmcPhoneDelay").SelectedIndex = 3;
                    var grid = Part<GridControl>("gridControlFmcPhoneSchedules");
                    var view = (GridView)grid.MainView;
                    var mouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
                    // Grid columns 5 and 6 are clicked at the centre of row 0's cells, as a user
                    // click would do.
                    foreach (int day in new[] { 5, 6 })
                    {
                        var cell = grid.GetCellDisplayRectangle(day, 0, false);
                        mouseDown.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0) });
                    }
                    // TimeEnd is set through the view, not by typing into the cell.
                    view.SetRowCellValue(0, view.Columns["TimeEnd"], "17:00");
                    var number = Part<TextEdit>("textEditCallNumber");
                    number.Text = "0170 1112222";
                    // OnLeave triggers the row's number check. The space makes the number invalid,
                    // so it must not be saved, which the last assertion confirms.
                    typeof(Control).GetMethod("OnLeave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(number, new object[] { EventArgs.Empty });
                    // Saves the row's pending delayed changes at once instead of waiting for them.
                    row.ForceSavingOfDelayedFmcPhoneChanges();
                }
                // The Delay == 3 predicate skips events that arrived before the row's save.
                var saved = Next<UccFmcPhonesChangedEvent>(events, e => e.FmcPhones.Count == 1 && e.FmcPhones[0].Delay == 3).FmcPhones[0].Schedules.Single();
                Assert.Equal(new object[] { true, true, true, true, true, false, false, "00:00", "17:00" },
                    new object[] { saved.Monday, saved.Tuesday, saved.Wednesday, saved.Thursday, saved.Friday, saved.Saturday, saved.Sunday, saved.TimeBegin, saved.TimeEnd });
                Assert.Equal("01701112222", connection.FmcPhones.GetCachedFmcPhones().Single().Number);
            }
            finally
            {
                connection.FmcPhones.DeleteFmcPhone(fmc, out error);
                Next<UccFmcPhonesChangedEvent>(events, e => e.FmcPhones.Count == 0);
            }
        }

        // The FMC list with a row not saved yet (id 0) and its number, then the server's list: a second new phone,
        // and that number saved. Each gets a row of its own.
        [Fact]
        public void FmcListShowsEachPhoneOfTheServerWhenARowIsUnsaved()
        {
            UccUtils.LoadResources();
            typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            using (var list = new WidgetFmcPhoneList(connection, null, null))
            {
                // The first list holds a row with FmcId 0. The second list contains that number as
                // saved, plus a new phone, and each must end up with exactly one row.
                list.ShowFmcPhones(new List<UccFmcPhone> { new UccFmcPhone { Number = "01701112222" } });
                list.ShowFmcPhones(new List<UccFmcPhone> { new UccFmcPhone { FmcId = 2, Number = "01703334444" }, new UccFmcPhone { FmcId = 1, Number = "01701112222" } });
                var rows = ((Control)typeof(WidgetFmcPhoneList).GetField("flowLayoutPanelFmcPhones", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list)).Controls;
                // Sorted, because the order of the rows is not asserted.
                Assert.Equal(new[] { "01701112222", "01703334444" }, rows.Cast<WidgetFmcPhone>().Select(r => r.FmcPhone.Number).OrderBy(n => n));
            }
        }

        /// <summary>
        /// Depth-first search that returns the first control of type T, or null if there is none.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
                if ((child as T ?? Find<T>(child)) is T found)
                    return found;
            return null;
        }

        // What the queue panel asks for (GetQueues, GetQueueAgents, GetQueueCalls) while test3 waits in queue 300,
        // and test2 logging off and on with the group login key of its phone.
        [Fact]
        public void QueuePanelDataListsAgentsAndWaitingCallsAndFollowsAnAgentsLogOffAndOn()
        {
            UciProxy waiting = Phone("test3"), agent = Phone("test2");
            try
            {
                // test3's call waits in queue 300 while the three requests are sent, and each
                // request is answered by its own event type.
                var call = Calls(waiting).placeCallWithPhone("300", null, null);
                connection.GetQueues();
                connection.GetQueueAgents();
                connection.GetQueueCalls();
                Assert.Equal("9000", Next<UccIQueueStatisticsEvent>(events, e => e.Queues.Count == 1).Queues[0].Id);
                var agents = Next<UccIQueueAgentsInQueueEvent>(events, e => e.QueueAgents.Count == 2).QueueAgents;
                Assert.Equal(new[] { "Second Tester", "Test User" }, agents.Select(a => a.AgentName).OrderBy(n => n));
                Assert.All(agents, a => Assert.True(a.LoggedIn));
                // Distinct().Single() requires every listed waiting call to show 203.
                Assert.Equal("203", Next<UccIQueueCallsInQueueEvent>(events, e => e.QueueCalls.Any()).QueueCalls.Select(c => c.CallNumber).Distinct().Single());

                var keys = (UciFunctionKeyRequests)agent.getRequests(ClassLiteral<UciFunctionKeyRequests>.Value);
                // The same group login key is pressed twice. The first press must report the agent
                // logged off and the second logged on again.
                keys.pressKey("gl-test2-9000");
                Assert.False(Next<UccIQueueAgentStateChangedEvent>(events, e => e.QueueAgent.AgentName == "Second Tester").QueueAgent.LoggedIn);
                keys.pressKey("gl-test2-9000");
                Assert.True(Next<UccIQueueAgentStateChangedEvent>(events, e => e.QueueAgent.AgentName == "Second Tester").QueueAgent.LoggedIn);
                // Hangs up before disconnecting, so the queue holds no waiting call from this
                // test.
                Calls(waiting).hangupCall(call);
            }
            finally
            {
                waiting.disconnect();
                agent.disconnect();
            }
        }
    }
}
