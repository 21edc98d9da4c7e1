using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using UccAPI;
using UcClient;
using Xunit;

namespace Tests.UcClientTests
{
    public class UcClientTests
    {
        /// <summary>
        /// The main window is built as Program.Main builds it (not shown, so its Load does not ask
        /// for the login), then every panel of the View menu is added through FormMain.AddPanel
        /// and every dialog FormMain opens is created and shown: none throws, each fits a 1280x1024
        /// screen and every control of it (the named ones; the editors' own parts have no name) lies
        /// inside its parent's client area.
        /// </summary>
        [Fact]
        public void MainWindowPanelsAndDialogsAreCreated()
        {
            var failures = new List<string>();
            // The start steps of Program.Main that FormMain relies on: string table, skins (an
            // installed client has a skins folder beside the program).
            Directory.CreateDirectory(Path.Combine(UccUtils.ApplicationPath(), "skins"));
            UccUtils.LoadResources();
            typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            using (var form = new FormMain())
            {
                UccServerConnection server = form.ServerConnection;
                var barManager = (BarManager)typeof(FormMain).GetField("barManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                var hotkeys = (UccHotkeySettings)typeof(FormMain).GetField("m_hotkeySettings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

                foreach (WidgetTypes panel in new[]
                {
                    WidgetTypes.WidgetFunctionKeys, WidgetTypes.WidgetCallManager, WidgetTypes.WidgetAddressbook,
                    WidgetTypes.WidgetChatManager, WidgetTypes.WidgetChatHistory, WidgetTypes.WidgetRedirections,
                    WidgetTypes.WidgetIFmc, WidgetTypes.WidgetCallList, WidgetTypes.WidgetVoicemailList,
                    WidgetTypes.WidgetFaxList, WidgetTypes.WidgetConferences
                })
                    Try(failures, panel.ToString(), () => form.AddPanel(panel));
                Try(failures, "iQueue", () => form.AddPanel(WidgetTypes.WidgetIQueue, "4711", "Queue"));
                Try(failures, "Web browser", () => form.ShowWebBrowser("http://127.0.0.1/", Guid.NewGuid().ToString(), "Favorite", true, true, false, false));

                var dialogs = new Dictionary<string, Func<Form>>
                {
                    { "FormSettings", () => new FormSettings(server, form, barManager, null) { HotKeySettings = hotkeys } },
                    { "FormSendLogFiles", () => new FormSendLogFiles(server) },
                    { "FormChatRoomList", () => new FormChatRoomList(barManager, server) },
                    { "FormEnterPassword", () => new FormEnterPassword() },
                    { "FormChangePassword", () => new FormChangePassword() },
                    { "FormAboutClient", () => new FormAboutClient() },
                    { "FormAutoUpdate", () => new FormAutoUpdate { InstalledVersion = "1.0", UpdateVersion = "1.1" } },
                    { "FormWhatsNew", () => new FormWhatsNew() },
                    { "FormWaitingAudioTest", () => new FormWaitingAudioTest() },
                    { "FormFunctionKeysEditor", () => new FormFunctionKeysEditor(server, form, barManager) },
                    { "FormFunctionKeyProperties", () => new FormFunctionKeyProperties() },
                    { "FormUrlEdit", () => new FormUrlEdit() },
                    { "FormCallResponseUrlEdit", () => new FormCallResponseUrlEdit() },
                    { "FormConferenceSelectUser", () => new FormConferenceSelectUser() },
                    { "FormChatStateConfiguration", () => new FormChatStateConfiguration(barManager) },
                };
                foreach (var dialog in dialogs)
                    Try(failures, dialog.Key, () =>
                    {
                        using (Form created = dialog.Value())
                        {
                            created.Show();
                            Application.DoEvents();
                            if (created.Width > 1280 || created.Height > 1024) failures.Add(dialog.Key + ": size " + created.Size);
                            CheckInsideParents(created, failures, dialog.Key);
                            created.Close();
                        }
                    });
            }
            Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
        }

        private static void CheckInsideParents(Control parent, List<string> failures, string form)
        {
            foreach (Control child in parent.Controls)
            {
                if (child.Name.Length > 0 && !parent.ClientRectangle.Contains(child.Bounds))
                    failures.Add(form + ": " + child.Name + " " + child.Bounds + " outside " + parent.Name + " " + parent.ClientRectangle);
                CheckInsideParents(child, failures, form);
            }
        }

        /// <summary>
        /// With no user layout the main window loads the shipped "Advanced" layout (as its Load
        /// does): call manager, function keys and call list show their widgets, the other View
        /// panels are there hidden; the View toggle hides and shows a panel; the layout saved at
        /// closing is the one the next start loads.
        /// </summary>
        [Fact]
        public void PanelLayoutShowsTogglesAndIsRestored()
        {
            UccUtils.LoadResources();
            typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            string userFolder = UccSettingsUtils.UccSettingsLoader.GetSettingsDirectory("App");
            try
            {
                using (var form = new FormMain())
                {
                    ControlDockPanelArea area = JoinDockPanelArea(form);
                    area.LoadPanelLayout("Advanced");
                    Assert.True(area.IsPanelWithWidgetVisible(area.CallManagerWidget));
                    Assert.True(area.IsPanelWithWidgetVisible(area.FunctionKeysWidget));
                    Assert.True(area.IsPanelWithWidgetVisible(area.CallListWidget));
                    Assert.NotNull(area.AddressbookWidget);
                    Assert.False(area.IsPanelWithWidgetVisible(area.AddressbookWidget));

                    form.OnShowCallManagerToggle();
                    Assert.False(area.IsPanelWithWidgetVisible(area.CallManagerWidget));
                    form.OnShowCallManagerToggle();
                    Assert.True(area.IsPanelWithWidgetVisible(area.CallManagerWidget));
                    form.OnShowCallManagerToggle();
                    area.SavePanelLayout();
                }
                using (var form = new FormMain())
                {
                    ControlDockPanelArea area = JoinDockPanelArea(form);
                    area.LoadPanelLayout();
                    Assert.NotNull(area.CallManagerWidget);
                    Assert.False(area.IsPanelWithWidgetVisible(area.CallManagerWidget));
                    Assert.True(area.IsPanelWithWidgetVisible(area.CallListWidget));
                }
            }
            finally
            {
                File.Delete(Path.Combine(userFolder, "panelLayout.xml"));
                File.Delete(Path.Combine(userFolder, "panelContent.xml"));
            }
        }

        /// <summary>
        /// Favourites made in FormUrlEdit as Settings > Browser makes them (an empty URL or name is
        /// refused) and handed to the main window as Settings' OK hands them: View > Favorites
        /// lists them, and choosing one opens its Chromium browser or door line panel.
        /// </summary>
        [Fact]
        public void FavoritesMenuOpensBrowserAndDoorlinePanels()
        {
            UccUtils.LoadResources();
            typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Assert.Null(EditFavorite("http://127.0.0.1:8080/", "", false));
            Assert.Null(EditFavorite("", "Front door", true));
            var links = new UccWebLinks { Links = new List<UccWebLink> { EditFavorite("http://127.0.0.1:8080/rest/login", "UC server", false), EditFavorite("http://127.0.0.1:8090/door.png", "Front door", true) } };
            using (var form = new FormMain())
            {
                ControlDockPanelArea area = JoinDockPanelArea(form);
                typeof(FormMain).GetField("m_webLinks", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, links);
                typeof(FormMain).GetMethod("ShowWebLinksInMainMenu", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                var menu = (BarSubItem)typeof(FormMain).GetField("barSubItemFavorites", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                Assert.Equal(new[] { "UC server", "Front door" }, menu.ItemLinks.Cast<BarItemLink>().Select(l => l.Item.Caption));

                menu.ItemLinks[0].Item.PerformClick();
                menu.ItemLinks[1].Item.PerformClick();
                WidgetWebBrowser browser = Assert.Single(area.WebBrowserWidgets);
                Assert.Equal("http://127.0.0.1:8080/rest/login", browser.Url);
                Assert.True(browser.UseChromium);
                WidgetDoorline doorline = Assert.Single(area.DoorlineWidgets);
                Assert.Equal("http://127.0.0.1:8090/door.png", doorline.DoorlineUrl);
                area.ClosePanelWithWidget(browser);
                area.ClosePanelWithWidget(doorline);
            }
        }

        /// <summary>
        /// A resize of the shown main window (ResizeBegin, new size, ResizeEnd) from its designed
        /// 1366 pixels to its size on a 1280x1024 screen (1180 wide, 1172 inside) lays the quick
        /// access bar out again at that width, with every widget of the bar within it. The window is shown without its Load
        /// handler (the login).
        /// </summary>
        [Fact]
        public void QuickAccessBarFollowsAResizeAndKeepsEveryWidgetWithinItsWidth()
        {
            UccUtils.LoadResources();
            typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            using (var form = new FormMain())
            {
                form.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "FormMain_Load");
                form.ClientSize = new Size(1358, 741);
                form.Show();
                Application.DoEvents();
                var bar = (WidgetQuickAccessBar)typeof(FormMain).GetField("widgetQuickAccessBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                typeof(Form).GetMethod("OnResizeBegin", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
                form.ClientSize = new Size(1172, 741);
                typeof(Form).GetMethod("OnResizeEnd", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { EventArgs.Empty });
                Assert.Equal(1172, bar.Width);
                Assert.Equal(6, bar.Controls.Cast<Control>().Count(c => c.Visible));
                Assert.All(bar.Controls.Cast<Control>().Where(c => c.Visible), c => Assert.True(c.Right <= 1172, c.GetType().Name + " ends at " + c.Right));
                form.Hide();
            }
        }

        /// <summary>
        /// A chat session's input box keeps its file and send buttons inside its right edge when the
        /// chat panel is wider than the designed width.
        /// </summary>
        [Fact]
        public void ChatInputBoxShowsFileAndSendButtons()
        {
            UccUtils.LoadResources();
            typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            using (var form = new FormMain())
            using (var host = new Form { ClientSize = new Size(450, 500) })
            {
                var barManager = (BarManager)typeof(FormMain).GetField("barManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                var session = new WidgetChatSession(form.ServerConnection, barManager, form, new DevExpress.XtraTab.XtraTabPage(), "session", false, null) { Dock = DockStyle.Fill };
                host.Controls.Add(session);
                host.Show();
                Application.DoEvents();
                T Field<T>(string field) => (T)typeof(WidgetChatSession).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session);
                var box = Field<Control>("panelChatEditBackground");
                Assert.Equal(450, box.Width);
                foreach (var button in new[] { "pictureBoxSendFiles", "pictureBoxSendMessage" })
                    Assert.True(box.ClientRectangle.Contains(Field<Control>(button).Bounds), button + " " + Field<Control>(button).Bounds);
            }
        }

        /// <summary>
        /// Settings > Telephony > Ringing: the ringtone field's play button (its third) is a button
        /// of its own; a click plays the ringtone on the sound device and shows the stop image
        /// until the ringtone ends, then the play image again.
        /// </summary>
        [Fact]
        public void RingtonePlayButtonPlaysTheRingtoneUntilItEnds()
        {
            UccUtils.LoadResources();
            typeof(Program).GetMethod("InitializeDevExpressUiAndSkins", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            using (var form = new FormMain())
            {
                var barManager = (BarManager)typeof(FormMain).GetField("barManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                var hotkeys = (UccHotkeySettings)typeof(FormMain).GetField("m_hotkeySettings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                using (var settings = new FormSettings(form.ServerConnection, form, barManager, null) { HotKeySettings = hotkeys })
                {
                    settings.Show();
                    Application.DoEvents();
                    var ringtone = (ComboBoxEdit)typeof(FormSettings).GetField("comboBoxEditRingtoneInternal", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(settings);
                    DevExpress.XtraEditors.Controls.EditorButton playButton = ringtone.Properties.Buttons[2];
                    Image playImage = playButton.Image;
                    Control play = ringtone.Controls.Cast<Control>().Single(c => c.GetType().GetProperty("Button")?.GetValue(c) == playButton);
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(play, new object[] { EventArgs.Empty });

                    Assert.True(form.ServerConnection.PhoneClient.IsNotificationSoundPlaying());
                    Assert.NotSame(playImage, playButton.Image);
                    for (var end = DateTime.Now.AddSeconds(10); playButton.Image != playImage && DateTime.Now < end; System.Threading.Thread.Sleep(50))
                        Application.DoEvents();
                    Assert.False(form.ServerConnection.PhoneClient.IsNotificationSoundPlaying());
                    Assert.Same(playImage, playButton.Image);
                }
            }
        }

        /// <summary>FormUrlEdit filled in and confirmed; null when its check keeps it open.</summary>
        private static UccWebLink EditFavorite(string url, string name, bool doorline)
        {
            using (var edit = new FormUrlEdit())
            {
                edit.Show();
                T Field<T>(string field) => (T)typeof(FormUrlEdit).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(edit);
                Field<TextEdit>("textEditUrl").Text = url;
                Field<TextEdit>("textEditFavoriteName").Text = name;
                Field<CheckEdit>("checkEditIsDoorlineUrl").Checked = doorline;
                Field<CheckEdit>("checkEditUseChromium").Checked = !doorline;
                Field<SimpleButton>("buttonOk").PerformClick();
                return edit.DialogResult == DialogResult.OK ? edit.WebLink : null;
            }
        }

        /// <summary>
        /// A call action's caller id filter in FormCallResponseUrlEdit as Settings > Browser opens it:
        /// digits, plus and the wildcards are saved, a filter with other characters is refused.
        /// </summary>
        [Fact]
        public void CallActionEditorTakesOnlyDigitsAndWildcardsAsFilter()
        {
            UccUtils.LoadResources();
            Assert.Equal("202", EditCallAction("202")?.CallerIdFilter);
            Assert.Equal("+4930*?", EditCallAction("+4930*?")?.CallerIdFilter);
            Assert.Null(EditCallAction("abc"));
        }

        /// <summary>
        /// The busy lamp user dialog opened to edit a row: the list shows the accounts sorted, and Select
        /// returns the row's own account.
        /// </summary>
        [Fact]
        public void SelectUserDialogReturnsTheAccountItWasOpenedWith()
        {
            var zoe = new IO.Swagger.Model.Account { AccountId = 1, DisplayInformation = "Zoe (201)" };
            var adam = new IO.Swagger.Model.Account { AccountId = 2, DisplayInformation = "Adam (202)" };
            using (var select = new FormFunctionKeySelectUser(new List<IO.Swagger.Model.Account> { zoe, adam }, adam))
            {
                select.Show();
                ((SimpleButton)typeof(FormFunctionKeySelectUser).GetField("simpleButtonSelect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(select)).PerformClick();
                Assert.Equal(new[] { adam }, select.SelectedAccounts);
            }
        }

        /// <summary>FormCallResponseUrlEdit filled in and confirmed; null when its check keeps it open.</summary>
        private static UccWebLink EditCallAction(string callerIdFilter)
        {
            using (var edit = new FormCallResponseUrlEdit { WebLink = new UccWebLink { IsCallResponseUrl = true } })
            {
                edit.Show();
                T Field<T>(string field) => (T)typeof(FormCallResponseUrlEdit).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(edit);
                Field<TextEdit>("textEditUrl").Text = "http://127.0.0.1:8080/?caller=$(callerid)";
                Field<TextEdit>("textEditFavoriteName").Text = "Caller";
                Field<TextEdit>("textEditCallerIdFilter").Text = callerIdFilter;
                Field<SimpleButton>("buttonOk").PerformClick();
                return edit.DialogResult == DialogResult.OK ? edit.WebLink : null;
            }
        }

        /// <summary>
        /// The dock area as FormMain_Load joins it to the main window, after the quick access bar
        /// has loaded (it builds its widgets when shown; the form is not shown here).
        /// </summary>
        private static ControlDockPanelArea JoinDockPanelArea(FormMain form)
        {
            var bar = (WidgetQuickAccessBar)typeof(FormMain).GetField("widgetQuickAccessBar", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            typeof(UserControl).GetMethod("OnLoad", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bar, new object[] { EventArgs.Empty });
            var area = (ControlDockPanelArea)typeof(FormMain).GetField("dockPanelArea", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            bar.WindowsWidget.MainForm = form;
            area.WindowsWidget = bar.WindowsWidget;
            area.ServerConnection = form.ServerConnection;
            area.MainForm = form;
            return area;
        }

        private static void Try(List<string> failures, string name, Action action)
        {
            try
            {
                action();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                failures.Add(name + ": " + ex);
            }
        }

        /// <summary>
        /// GetString returns a key's text and the key itself for an unknown key; the client's table
        /// is embedded under the name UccUtils looks for when the client is the entry assembly.
        /// </summary>
        [Fact]
        public void GetStringReturnsTextOrFallback()
        {
            UccUtils.LoadResources();
            Assert.Equal("UC Client", UccUtils.GetString("ApplicationName"));
            Assert.Equal("NoSuchKeyInAnyTable", UccUtils.GetString("NoSuchKeyInAnyTable"));

            var clientTable = new ResourceManager(typeof(FormMain).Assembly.GetName().Name + ".Properties.Resources", typeof(FormMain).Assembly);
            Assert.False(string.IsNullOrEmpty(clientTable.GetString("ApplicationName", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The video meeting link delivers JSON in arbitrary chunks: an object is handed on once
        /// complete, a brace inside a string does not end it, and the rest waits for the next chunk.
        /// </summary>
        [Fact]
        public void SequentialJsonParserCutsChunksIntoObjects()
        {
            var parser = new SequentialJsonParser();
            var first = new List<Newtonsoft.Json.Linq.JObject>(parser.OnMessageReceived("{\"event\":\"a}\"}\n{\"event\""));
            Assert.Single(first);
            Assert.Equal("a}", first[0]["event"].ToString());
            var second = new List<Newtonsoft.Json.Linq.JObject>(parser.OnMessageReceived(":\"b\"}"));
            Assert.Equal("b", Assert.Single(second)["event"].ToString());
        }
    }
}
