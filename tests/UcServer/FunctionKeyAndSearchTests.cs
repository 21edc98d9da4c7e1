using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.v30.client;
using de.cyteren.integration.uci.v30.client.transport.xmpp;
using DevExpress.XtraEditors;
using ikvm.@internal;
using IO.Swagger.Model;
using UccAPI;
using UcClient;
using Xunit;

namespace Tests.UcServer
{
    // The client's function key panel, function key editor and contact search: FormMain built as Program.Main
    // builds it (as in UcClientTests, not shown), its UccServerConnection logged in as test at the stand-in.
    [Collection("UCI server account")]
    public class FunctionKeyAndSearchTests : IClassFixture<UcServerTests.Server>
    {
        /// <summary>
        /// Takes the shared fixture only so that xunit creates it for this class; nothing is kept.
        /// </summary>
        public FunctionKeyAndSearchTests(UcServerTests.Server server) { }

        private static FormMain LoggedInClient()
        {
            UccUtils.LoadResources();
            // GetMethod returns null if no private static method has this name, and Invoke then
            // throws a NullReferenceException, so a rename fails here first.
            typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            var form = new FormMain();
            // The quick access bar's Load and the wiring FormMain_Load does (the form is not shown here),
            // then View > Function keys.
            var bar = Field<WidgetQuickAccessBar>(form, "widgetQuickAccessBar");
            // OnLoad is protected, so it is looked up on UserControl; Invoke on a virtual method
            // runs the bar's own override, if it has one.
            typeof(UserControl).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { EventArgs.Empty });
            var dock = Field<ControlDockPanelArea>(form, "dockPanelArea");
            dock.WindowsWidget = bar.WindowsWidget;
            dock.ServerConnection = form.ServerConnection;
            dock.MainForm = form;
            form.AddPanel(WidgetTypes.WidgetFunctionKeys);
            // The session ends with the form, as FormMain_FormClosed ends it (UccServerConnection's own Dispose:
            // a using of it as IDisposable only stops its base's action queue and leaves the session logged in).
            form.Disposed += (s, e) => form.ServerConnection.Dispose();
            // The login's outcome is not awaited here; the poll on the next line is what waits for
            // it.
            form.ServerConnection.Login(new UccConnectionSettings { NetworkHost = "127.0.0.1", UciPort = 5222, LoginId = "test",
                SecurePassword = PasswordEncryption.StringToSecureString("test"), UseSoftPhone = false, UseChatClient = false }, UccXmppPresenceState.Available, 0, string.Empty);
            // 202's key showing proves both that the login finished and that the server's key set
            // reached the panel; the tests below depend on that key.
            Assert.True(Pump(() => Blf(form, "202") != null), "the function key panel shows no key for 202");
            return form;
        }

        // Runs the client's message loop until the condition holds (at most the given seconds).
        private static bool Pump(Func<bool> condition, int seconds = 20)
        {
            // Sleeps 50 ms between rounds, so the default 20 s gives at most about 400 checks.
            // Each condition runs on this thread after DoEvents. A timeout returns false rather
            // than throwing, which lets a caller expect false, as the dial box test does.
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(50))
            {
                Application.DoEvents();
                if (condition())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Depth first, each control before its children; the parent itself is left out.
        /// </summary>
        private static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>
        /// GetField with these flags finds only fields declared on the owner's runtime class, not
        /// private fields of its base classes. An unknown name gives a NullReferenceException, and
        /// a field of another type gives an InvalidCastException.
        /// </summary>
        private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// Null when no busy lamp widget watches the number; the ?. skips widgets that have no key
        /// yet.
        /// </summary>
        private static WidgetBusyLampField Blf(FormMain form, string number) =>
            All(Field<ControlDockPanelArea>(form, "dockPanelArea").FunctionKeysWidget).OfType<WidgetBusyLampField>().FirstOrDefault(w => w.FunctionKey?.InternalPhone == number);

        private static UciProxy Login(string loginId)
        {
            // A client session separate from the form, over XMPP on 5222, with the password test
            // for any login id; it is connected before return so that its requests can be used at
            // once.
            var proxy = UciProxyFactory.createWithTransportFactory(new XmppUcpTransportFactory("UccTest", "127.0.0.1", 5222, true)).createUciProxy(loginId, "test");
            proxy.connect();
            return proxy;
        }

        // test2's busy lamp key in test's panel shows test2 on a call, and free again after it.
        [Fact]
        public void BusyLampKeyFollowsTheWatchedUsersCall()
        {
            // The finally below is the using's body, so test2 disconnects before the form is
            // disposed.
            var test2 = Login("test2");
            using (var form = LoggedInClient())
                try
                {
                    // The Java request interface is fetched through the IKVM class literal and
                    // then cast.
                    var calls = (UciCallRequests)test2.getRequests(ClassLiteral<UciCallRequests>.Value);
                    var callId = calls.placeCallWithPhone("203", null, null);
                    // The panel's key for 202 goes Active while test2's call to 203 lasts and
                    // Inactive after the hangup; each state is polled because it comes as an
                    // event.
                    Assert.True(Pump(() => Blf(form, "202").FunctionKey.State == UccFunctionKeyState.FunctionKeyStateActive), "test2's key does not show the call");
                    calls.hangupCall(callId);
                    Assert.True(Pump(() => Blf(form, "202").FunctionKey.State == UccFunctionKeyState.FunctionKeyStateInactive), "test2's key stays busy");
                }
                finally
                {
                    test2.disconnect();
                }
        }

        // The editor's Add key opens the key's properties: an empty quick dial number is refused, 203 is
        // taken; the editor's Save stores the set at the server and the panel shows the new key.
        [Fact]
        public void EditorAddsAQuickDialKeyAndSaves()
        {
            using (var form = LoggedInClient())
            using (var editor = new FormFunctionKeysEditor(form.ServerConnection, form, Field<DevExpress.XtraBars.BarManager>(form, "barManager")))
            {
                editor.Show();
                // The editor loads its keys after Show, so they are waited for before Add is used.
                Assert.True(Pump(() => Field<System.Collections.IList>(editor, "m_functionKeys").Count > 0), "the editor shows no keys");
                var refused = false;
                // Fires while the properties dialog runs its own loop; once it finds the visible
                // dialog it stops, so the steps run once.
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<FormFunctionKeyProperties>().FirstOrDefault(f => f.Visible);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    var type = Field<ComboBoxEdit>(dialog, "comboBoxEditFunctionKeyType");
                    // First throws if QuickDial is not among the offered types.
                    type.SelectedItem = type.Properties.Items.Cast<RestFunctionKeyParams>().First(p => p.RestFunctionKeyType == FunctionKey.FunctionKeyTypeEnum.QuickDial);
                    Field<TextEdit>(dialog, "textEditKeyName").Text = "Third";
                    dialog.AcceptButton.PerformClick();
                    // DialogResult still None after Accept means the empty quick dial number kept
                    // the dialog open.
                    refused = dialog.DialogResult == DialogResult.None;
                    Field<ButtonEdit>(dialog, "buttonEditQuickDialNumber").Text = "203";
                    // With 203 filled in, this second Accept closes the dialog and adds the key.
                    dialog.AcceptButton.PerformClick();
                };
                timer.Start();
                Field<SimpleButton>(editor, "simpleButtonAddKey").PerformClick();
                Assert.True(refused, "an empty quick dial number was taken");
                Field<SimpleButton>(editor, "simpleButtonSave").PerformClick();
                // After Save the panel is rebuilt from the server's set, so the new key appears
                // only after pumping.
                Assert.True(Pump(() => All(Field<ControlDockPanelArea>(form, "dockPanelArea").FunctionKeysWidget).OfType<WidgetFunctionKey>()
                    .Any(w => w.FunctionKey?.KeyType == UccFunctionKeyType.TypeQuickDial && w.FunctionKey.Name == "Third")), "the panel does not show the saved key");
                // The existing busy lamp key must survive the save.
                Assert.NotNull(Blf(form, "202"));
            }
        }

        // Every key type offered in the properties that the editor's Add key opens shows its page (the part of the
        // server's key defaults it reads), park and orbit, signal number and forward single number among them.
        [Fact]
        public void EditorShowsEveryKeyTypeItOffers()
        {
            using (var form = LoggedInClient())
            using (var editor = new FormFunctionKeysEditor(form.ServerConnection, form, Field<DevExpress.XtraBars.BarManager>(form, "barManager")))
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                editor.Show();
                Assert.True(Pump(() => Field<System.Collections.IList>(editor, "m_functionKeys").Count > 0), "the editor shows no keys");
                var shown = new List<Tuple<FunctionKey.FunctionKeyTypeEnum, string>>();
                // Set by the handler and asserted after the click, so that an exception inside the
                // timer's event is reported by the test.
                Exception failure = null;
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<FormFunctionKeyProperties>().FirstOrDefault(f => f.Visible);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    try
                    {
                        var type = Field<ComboBoxEdit>(dialog, "comboBoxEditFunctionKeyType");
                        // For each item the selection is changed and the tab page then shown is
                        // recorded, e.g. ParkAndOrbit paired with xtraTabPagePoEmpty.
                        foreach (var item in type.Properties.Items.Cast<RestFunctionKeyParams>().ToList())
                        {
                            type.SelectedItem = item;
                            shown.Add(Tuple.Create(item.RestFunctionKeyType, Field<DevExpress.XtraTab.XtraTabControl>(dialog, "xtraTabControlKeyDetails").SelectedTabPage.Name));
                        }
                    }
                    catch (Exception exception)
                    {
                        failure = exception;
                    }
                    // Closed without Accept, whatever happened above, so the Add click returns and
                    // no key is added.
                    dialog.Close();
                };
                timer.Start();
                Field<SimpleButton>(editor, "simpleButtonAddKey").PerformClick();
                Assert.Null(failure);
                Assert.Contains(Tuple.Create(FunctionKey.FunctionKeyTypeEnum.ParkAndOrbit, "xtraTabPagePoEmpty"), shown);
                Assert.Contains(Tuple.Create(FunctionKey.FunctionKeyTypeEnum.SignalNumber, "xtraTabPageSignalNumberEmpty"), shown);
                Assert.Contains(Tuple.Create(FunctionKey.FunctionKeyTypeEnum.ForwardSingleNumber, "xtraTabPageForwardNumber"), shown);
            }
        }

        // A phone call list key added for outgoing calls is saved so and shows outgoing when opened again. An edit
        // of a busy lamp key into the same call list key is refused as a duplicate; cancelled then, it leaves the key,
        // which a confirmed edit then renames.
        [Fact]
        public void EditorKeepsACallListKeysListAndACancelledEditChangesNoKey()
        {
            using (var form = LoggedInClient())
            using (var editor = new FormFunctionKeysEditor(form.ServerConnection, form, Field<DevExpress.XtraBars.BarManager>(form, "barManager")))
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            using (var boxTimer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                editor.Show();
                // The editor's live list, so the later asserts see each change the dialogs make.
                var keys = Field<List<VisualFunctionKeyEdit>>(editor, "m_functionKeys");
                Assert.True(Pump(() => keys.Count > 0), "the editor shows no keys");
                Action<FormFunctionKeyProperties> onDialog = null;
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<FormFunctionKeyProperties>().FirstOrDefault(f => f.Visible);
                    // One step per opened dialog: it is taken and cleared before it runs, so a
                    // dialog still visible at the next tick is not handled twice.
                    var step = onDialog;
                    if (dialog == null || step == null)
                        return;
                    onDialog = null;
                    step(dialog);
                };
                var refused = false;
                boxTimer.Tick += (s, e) =>
                {
                    // Any other visible form titled with the application name is taken as the
                    // editor's refusal notice; it is recorded and closed so the edit can go on.
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f != editor && !(f is FormFunctionKeyProperties) && f.Text == UccUtils.GetString("ApplicationName"));
                    refused |= box != null;
                    box?.Close();
                };
                timer.Start();
                boxTimer.Start();
                Action<FormFunctionKeyProperties, string> outgoingCallList = (dialog, name) =>
                {
                    var type = Field<ComboBoxEdit>(dialog, "comboBoxEditFunctionKeyType");
                    type.SelectedItem = type.Properties.Items.Cast<RestFunctionKeyParams>().First(p => p.RestFunctionKeyType == FunctionKey.FunctionKeyTypeEnum.PhoneCallList);
                    Field<ComboBoxEdit>(dialog, "comboBoxEditPhoneCallLists").SelectedItem = UccUtils.GetString("OUTGOING");
                    Field<TextEdit>(dialog, "textEditKeyName").Text = name;
                    dialog.AcceptButton.PerformClick();
                };
                onDialog = dialog => outgoingCallList(dialog, "Outgoing");
                Field<SimpleButton>(editor, "simpleButtonAddKey").PerformClick();
                // Single throws unless exactly one call list key exists after the add.
                var callListKey = keys.Single(k => k.FunctionKeyModel.FunctionKeyType == FunctionKey.FunctionKeyTypeEnum.PhoneCallList);
                Assert.Equal(FunctionKey.CallListRequestEnum.OUTGOING, callListKey.FunctionKeyModel.CallListRequest);
                var edit = typeof(FormFunctionKeysEditor).GetMethod("EditFunctionKey", BindingFlags.NonPublic | BindingFlags.Instance);
                object shown = null;
                // Reopens the saved key and reads the list it shows, then closes without
                // accepting.
                onDialog = dialog => { shown = Field<ComboBoxEdit>(dialog, "comboBoxEditPhoneCallLists").SelectedItem; dialog.Close(); };
                edit.Invoke(editor, new object[] { callListKey });
                Assert.Equal(UccUtils.GetString("OUTGOING"), shown);

                var blfKey = keys.First(k => k.FunctionKeyModel.FunctionKeyType == FunctionKey.FunctionKeyTypeEnum.BusyLampField);
                var name = blfKey.FunctionKeyModel.Name;
                var closed = false;
                // The Accept is refused as a duplicate of the call list key, so the step closes
                // the dialog itself; closed shows that the step ran.
                onDialog = dialog => { outgoingCallList(dialog, "Renamed"); dialog.Close(); closed = true; };
                edit.Invoke(editor, new object[] { blfKey });
                Assert.True(Pump(() => closed), "the busy lamp key's properties did not open");
                Assert.True(refused, "the duplicate was taken");
                // The cancelled edit left both the type and the name of the busy lamp key
                // unchanged.
                Assert.Equal(FunctionKey.FunctionKeyTypeEnum.BusyLampField, blfKey.FunctionKeyModel.FunctionKeyType);
                Assert.Equal(name, blfKey.FunctionKeyModel.Name);
                // Only the name changes this time, so no duplicate arises and Accept takes it.
                onDialog = dialog => { Field<TextEdit>(dialog, "textEditKeyName").Text = "Renamed"; dialog.AcceptButton.PerformClick(); };
                edit.Invoke(editor, new object[] { blfKey });
                Assert.Equal("Renamed", blfKey.FunctionKeyModel.Name);
            }
        }

        // A name typed in the quick access dial box finds the user in the address book; confirming the hit
        // calls the user's number. A number is dialled as it is, not looked up.
        [Fact]
        public void DialBoxSearchFindsANameAndDialsIt()
        {
            var test2 = Login("test2");
            var test2Calls = (UciCallRequests)test2.getRequests(ClassLiteral<UciCallRequests>.Value);
            using (var form = LoggedInClient())
                try
                {
                    var dialBox = Field<TextEdit>(Field<WidgetQuickAccessBar>(form, "widgetQuickAccessBar").DialWidget, "textEditDial");
                    // The first busy lamp widget inside any open drop down list, i.e. the search's
                    // top hit, or null.
                    Func<WidgetBusyLampField> hit = () => Application.OpenForms.OfType<VisualDropDownList>().SelectMany(All).OfType<WidgetBusyLampField>().FirstOrDefault();
                    dialBox.Text = "202";
                    // Expected to time out: for a number no drop down hit should appear within 5
                    // s.
                    Assert.False(Pump(() => hit() != null, 5), "a number was looked up");
                    dialBox.Text = "Second";
                    Assert.True(Pump(() => hit()?.FunctionKey.Name == "Tester, Second"), "no hit for Second");
                    // Confirming the hit dials the found user's number.
                    hit().OnEnterPressed();
                    // test2 then has exactly one call, whose caller is 201, the number the test
                    // session calls from.
                    Assert.True(Pump(() => test2Calls.getCallIds().size() == 1), "test2's phone did not ring");
                    var callId = (string)test2Calls.getCallIds().get(0);
                    Assert.Equal("201", test2Calls.getCallState(callId).getCallerNumber());
                    // Hung up here so that the call does not outlast the test.
                    test2Calls.hangupCall(callId);
                }
                finally
                {
                    test2.disconnect();
                }
        }
    }
}
