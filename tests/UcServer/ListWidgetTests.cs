using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.v30.client;
using de.cyteren.integration.uci.v30.client.transport.xmpp;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using ikvm.@internal;
using NLog;
using NLog.Targets;
using UccAPI;
using UcClient;
using Xunit;

namespace Tests.UcServer
{
    // The fax list and voicemail panels of FormMain (built as in FunctionKeyAndSearchTests, not shown), logged in as test
    // at the stand-in: opening a fax or playing a message from the inbox moves it to the old folder.
    [Collection("UCI server account")]
    public class ListWidgetTests : IClassFixture<UcServerTests.Server>
    {
        public ListWidgetTests(UcServerTests.Server server) { }

        private static FormMain LoggedInClient()
        {
            UccUtils.LoadResources();
            typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            var form = new FormMain();
            var dock = Field<ControlDockPanelArea>(form, "dockPanelArea");
            dock.ServerConnection = form.ServerConnection;
            dock.MainForm = form;
            form.Disposed += (s, e) => form.ServerConnection.Dispose();
            form.ServerConnection.Login(new UccConnectionSettings { NetworkHost = "127.0.0.1", UciPort = 5222, LoginId = "test",
                SecurePassword = PasswordEncryption.StringToSecureString("test"), UseSoftPhone = false, UseChatClient = false }, UccXmppPresenceState.Available, 0, string.Empty);
            Assert.True(Pump(() => form.ServerConnection.ConnectionState() == UccServerConnectionState.ConnectionStateLoggedIn), "the client did not log in");
            return form;
        }

        private static UciProxy Login(string loginId)
        {
            var proxy = UciProxyFactory.createWithTransportFactory(new XmppUcpTransportFactory("UccTest", "127.0.0.1", 5222, true)).createUciProxy(loginId, "test");
            proxy.connect();
            return proxy;
        }

        private static bool Pump(Func<bool> condition, int seconds = 20)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(50))
            {
                Application.DoEvents();
                if (condition())
                    return true;
            }
            return false;
        }

        // The fax sent message shows a balloon at the tray icon. Mono finalizes a disposed tray icon that is still
        // visible, and its balloon then fails once the test's X display is gone, so the icon is hidden first (as Quit does).
        private static void HideTrayIcon(FormMain form) => Field<NotifyIcon>(form, "notifyIconMain").Visible = false;

        private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        private static void Call(object owner, string method, params object[] args) => owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);

        private static object FirstRow(Control widget, string grid) => ((DevExpress.XtraGrid.Views.Base.ColumnView)Field<GridControl>(widget, grid).MainView) is var view && view.RowCount > 0 ? view.GetRow(0) : null;

        [Fact]
        public void FaxOpenedFromTheInboxMovesToOld()
        {
            var pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            File.WriteAllText(pdf, "%PDF-1.4\n%%EOF\n");
            using (var form = LoggedInClient())
                try
                {
                    // The fax is there when View > Fax list opens the panel.
                    form.ServerConnection.SendFax("201", Guid.NewGuid().ToString(), "", pdf);
                    form.AddPanel(WidgetTypes.WidgetFaxList);
                    var widget = Field<ControlDockPanelArea>(form, "dockPanelArea").FaxListWidget;
                    Assert.True(Pump(() => FirstRow(widget, "gridControlFaxList") is UccFaxListEntry), "the inbox shows no fax");
                    Call(widget, "ShowFaxForRowEntry", 0);
                    Assert.True(Pump(() => FirstRow(widget, "gridControlFaxList") == null), "the fax stays in the inbox");
                    Field<XtraTabControl>(widget, "xtraTabControl").SelectedTabPageIndex = 2;
                    Assert.True(Pump(() => FirstRow(widget, "gridControlFaxList") is UccFaxListEntry), "the Old tab shows no fax");
                }
                finally { HideTrayIcon(form); File.Delete(pdf); }
        }

        // A fax sent through the client's fax queue (the destination form takes the given number at once) leaves the
        // queue when the server reports it sent, so Quit asks no question about unsent faxes.
        [Fact]
        public void FaxSentThroughTheQueueLeavesItOnceTheServerReportsItSent()
        {
            var pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            File.WriteAllText(pdf, "%PDF-1.4\n%%EOF\n");
            using (var form = LoggedInClient())
                try
                {
                    form.FaxQueue.ShowSendFaxDialog("202", "", "", new System.Collections.Generic.List<string> { pdf }, false);
                    Assert.True(form.FaxQueue.AreFaxesWaitingInQueue(), "the fax is not in the queue");
                    Assert.True(Pump(() => !form.FaxQueue.AreFaxesWaitingInQueue()), "the sent fax stays in the queue");
                }
                finally { HideTrayIcon(form); File.Delete(pdf); }
        }

        [Fact]
        public void MessagePlayedFromTheInboxPlaysAndMovesToOld()
        {
            UciProxy test2 = Login("test2"), desk = Login("test");
            using (var form = LoggedInClient())
                try
                {
                    LeaveMessage(test2, desk, 2);
                    form.AddPanel(WidgetTypes.WidgetVoicemailList);
                    var widget = Field<ControlDockPanelArea>(form, "dockPanelArea").VoicemailListWidget;
                    Assert.True(Pump(() => FirstRow(widget, "gridControlVoicemailList") is UccVoicemailListEntry), "the inbox shows no message");
                    Call(widget, "PlayVoicemailForRowEntry", 0);
                    var player = Field<VisualWavePlayer>(widget, "visualWavePlayer1");
                    Assert.True(Pump(() => TimeSpan.TryParse(Field<LabelControl>(player, "labelControlCurrentTime").Text, out var played) && played > TimeSpan.Zero), "the player's time does not run");
                    Assert.True(Pump(() => FirstRow(widget, "gridControlVoicemailList") == null), "the message stays in the inbox");
                    Pump(() => false, 3);   // the panel's delayed reload (2 s after a change) runs while the form lives
                }
                finally { test2.disconnect(); desk.disconnect(); }
        }

        // The player's own buttons: a message of the inbox played and stopped moves to old once; the stopped event
        // that follows the stop asks no second move of the entry that is gone (the server refuses it: an error).
        [Fact]
        public void MessageStoppedInThePlayerMovesToOldOnce()
        {
            UciProxy test2 = Login("test2"), desk = Login("test");
            var errors = new MemoryTarget { Name = "errors", Layout = "${message}" };
            using (var form = LoggedInClient())
                try
                {
                    LogManager.Configuration.AddRule(LogLevel.Error, LogLevel.Fatal, errors);
                    LogManager.ReconfigExistingLoggers();
                    LeaveMessage(test2, desk, 4);
                    form.AddPanel(WidgetTypes.WidgetVoicemailList);
                    var widget = Field<ControlDockPanelArea>(form, "dockPanelArea").VoicemailListWidget;
                    Assert.True(Pump(() => FirstRow(widget, "gridControlVoicemailList") is UccVoicemailListEntry), "the inbox shows no message");
                    var player = Field<VisualWavePlayer>(widget, "visualWavePlayer1");
                    Click(Field<PictBoxButton>(player, "pictureBoxPlay"));
                    Assert.True(Pump(() => Field<PictBoxButton>(player, "pictBoxButtonStop").Enabled), "the message does not play");
                    Click(Field<PictBoxButton>(player, "pictBoxButtonStop"));
                    Assert.True(Pump(() => FirstRow(widget, "gridControlVoicemailList") == null), "the message stays in the inbox");
                    Pump(() => false, 3);
                    Assert.DoesNotContain("MoveVoicemail", errors.Logs);
                }
                finally { LogManager.Configuration.RemoveTarget("errors"); test2.disconnect(); desk.disconnect(); }
        }

        // test2 calls test, whose desk phone (a second session of test) hands the call to the mailbox.
        private static void LeaveMessage(UciProxy test2, UciProxy desk, int seconds)
        {
            var calls = (UciCallRequests)test2.getRequests(ClassLiteral<UciCallRequests>.Value);
            var callId = calls.placeCallWithPhone("201", null, null);
            var own = (UciCallRequests)desk.getRequests(ClassLiteral<UciCallRequests>.Value);
            var mailbox = (Mailbox)((UciVoicemailListRequests)desk.getRequests(ClassLiteral<UciVoicemailListRequests>.Value)).getMailboxes().get(0);
            own.transferToVoicemailBox((string)own.getCallIds().get(0), mailbox.getId());
            Pump(() => false, seconds);
            calls.hangupCall(callId);
        }

        private static void Click(PictBoxButton button)
        {
            foreach (var name in new[] { "OnMouseDown", "OnMouseUp" })
                Call(button, name, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        }
    }
}
