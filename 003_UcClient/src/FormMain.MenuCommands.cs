/*
 * Handles the main window's menu commands and timers and the panels they open, close or rename.
 * Doorline and web browser panels are found by content GUID, and doorline panels fall back to URL
 * matching. Favorite names from the two link lists are copied onto those panels and then applied
 * by the dock area. Logging presets write the application settings, push them to the server
 * connection and reset the menu check marks from them. The audio test runs on a worker thread,
 * marshals every UI step back through Invoke or BeginInvoke, and can lead straight into the
 * send-log-files dialog.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using UccAPI;
using UccSipPhone;
using Properties = UcClient.Properties;

namespace UcClient
{
    /// <summary>
    /// The main form, shows dock panels with client content.
    /// </summary>
    public partial class FormMain : XtraForm, INotifyPropertyChanged
    {
        /// <summary>
        /// Shows a doorline panel
        /// </summary>

        public DevExpress.XtraEditors.XtraUserControl ShowDoorlinePanel(string url, string contentGuid, bool bringContainingFormToFront)
        {
            // Returns null when the dock area has no doorline list, or when no panel matches. The
            // GUID pass runs first. If a GUID is given but no panel has it, control falls through
            // to the URL pass below.
            List<WidgetDoorline> panels = dockPanelArea.DoorlineWidgets;
            if (panels == null)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(contentGuid))
            {
                foreach (WidgetDoorline panel in panels)
                {
                    if (contentGuid == panel.ContentGuid)
                    {
                        // The matched panel is pointed at the requested URL before it is shown, so
                        // an existing panel is reused rather than a new one created.
                        panel.DoorlineUrl = url;
                        if (dockPanelArea.ShowPanelWithWidget(panel, bringContainingFormToFront))
                        {
                            return panel;
                        }
                        // The search stops at the first match even if showing it fails. A failed
                        // show returns null and does not try other panels.
                        return null;
                    }
                }
            }

            // old client/external favorites doesn't have guid!

            foreach (WidgetDoorline panel in panels)
            {
                // Matching here needs the exact URL string, so a URL that differs only in case or
                // a trailing slash finds no panel.
                if (url == panel.DoorlineUrl)
                {
                    panel.DoorlineUrl = url;
                    // A panel found by URL takes the caller's GUID, so later calls find it in the
                    // GUID pass. An empty GUID leaves its current GUID as it is.
                    if (!string.IsNullOrEmpty(contentGuid))
                    {
                        panel.ContentGuid = contentGuid;
                    }

                    if (dockPanelArea.ShowPanelWithWidget(panel, bringContainingFormToFront))
                    {
                        return panel;
                    }
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Renames every doorline panel with this GUID, not only the first. An empty GUID or a
        /// missing list does nothing. The new name is only stored here and becomes visible once the
        /// dock area applies panel names.
        /// </summary>
        public void UpdateDoorlinePanelName(string contentGuid, string favoriteName)
        {
            if (string.IsNullOrEmpty(contentGuid))
            {
                return;
            }
            List<WidgetDoorline> panels = dockPanelArea.DoorlineWidgets;
            if (panels == null)
            {
                return;
            }
            foreach (WidgetDoorline panel in panels)
            {
                if (contentGuid == panel.ContentGuid)
                {
                    panel.FavoriteName = favoriteName;
                }
            }
        }


        /// <summary>
        /// Works like UpdateDoorlinePanelName but over the web browser widgets: each panel with a
        /// matching GUID gets the name, and nothing happens for an empty GUID or a null list.
        /// </summary>
        public void UpdateWebBrowserPanelName(string contentGuid, string favoriteName)
        {
            if (string.IsNullOrEmpty(contentGuid))
            {
                return;
            }
            var panels = dockPanelArea.WebBrowserWidgets;
            if (panels == null)
            {
                return;
            }
            foreach (var panel in panels)
            {
                if (contentGuid == panel.ContentGuid)
                {
                    panel.FavoriteName = favoriteName;
                }
            }
        }

        /// <summary>
        /// Picks the panel family from the link's IsDoorline flag. A link is looked up only among
        /// doorline panels or only among browser panels, never both.
        /// </summary>
        public void UpdatePanelsFavoriteName(UccWebLink webLink)
        {
            if (webLink.IsDoorline)
            {
                UpdateDoorlinePanelName(webLink.ContentGuid, webLink.Name);
            }
            else
            {
                UpdateWebBrowserPanelName(webLink.ContentGuid, webLink.Name);
            }
        }

        /// <summary>
        /// Both link lists feed the same panels, web links first and call action URLs second. If
        /// one GUID is in both lists, the call action URL's name is written last and wins.
        /// ApplyPanelNames runs once at the end, even when both lists are null, so the dock area
        /// always refreshes the displayed names.
        /// </summary>
        public void UpdatePanelsWithFavoriteNames()
        {
            if (m_webLinks != null && m_webLinks.Links != null)
            {
                foreach (UccWebLink webLink in m_webLinks.Links)
                {
                    UpdatePanelsFavoriteName(webLink);
                }
            }
            if (m_callActionUrls != null && m_callActionUrls.Links != null)
            {
                foreach (UccWebLink webLink in m_callActionUrls.Links)
                {
                    UpdatePanelsFavoriteName(webLink);
                }
            }
            dockPanelArea.ApplyPanelNames();
        }

        /// <summary>
        /// Closes the widget panel with the given content.
        /// </summary>
        /// <param name="panelContentType">Type of the panel.</param>
        public void ClosePanel(WidgetTypes panelContentType)
        {
            // Each case closes a widget only if the dock area currently holds one, so closing a
            // panel that was never created is a no-op. Widget types without a case are ignored.
            switch (panelContentType)
            {
                case WidgetTypes.WidgetFunctionKeys:
                    if (dockPanelArea.FunctionKeysWidget != null)
                    {
                        dockPanelArea.ClosePanelWithWidget(dockPanelArea.FunctionKeysWidget);
                    }
                    break;

                case WidgetTypes.WidgetCallManager:
                    if (dockPanelArea.CallManagerWidget != null)
                    {
                        dockPanelArea.ClosePanelWithWidget(dockPanelArea.CallManagerWidget);
                    }
                    break;

                case WidgetTypes.WidgetAddressbook:
                    if (dockPanelArea.AddressbookWidget != null)
                    {
                        dockPanelArea.ClosePanelWithWidget(dockPanelArea.AddressbookWidget);
                    }
                    break;

                case WidgetTypes.WidgetChatManager:
                    if (dockPanelArea.ChatPanelWidget != null)
                    {
                        dockPanelArea.ClosePanelWithWidget(dockPanelArea.ChatPanelWidget);
                    }
                    break;

                case WidgetTypes.WidgetChatHistory:
                    if (dockPanelArea.ChatHistoryWidget != null)
                    {
                        dockPanelArea.ClosePanelWithWidget(dockPanelArea.ChatHistoryWidget);
                    }
                    break;

                case WidgetTypes.WidgetRedirections:
                    if (dockPanelArea.RedirectionsWidget != null)
                    {
                        dockPanelArea.ClosePanelWithWidget(dockPanelArea.RedirectionsWidget);
                    }
                    break;

                case WidgetTypes.WidgetIFmc:
                    if (dockPanelArea.FmcPhoneListWidget != null)
                    {
                        dockPanelArea.ClosePanelWithWidget(dockPanelArea.FmcPhoneListWidget);
                    }
                    break;

                case WidgetTypes.WidgetCallList:
                    if (dockPanelArea.CallListWidget != null)
                    {
                        dockPanelArea.ClosePanelWithWidget(dockPanelArea.CallListWidget);
                    }
                    break;

                case WidgetTypes.WidgetVoicemailList:
                    if (dockPanelArea.VoicemailListWidget != null)
                    {
                        dockPanelArea.ClosePanelWithWidget(dockPanelArea.VoicemailListWidget);
                    }
                    break;

                case WidgetTypes.WidgetFaxList:
                    if (dockPanelArea.FaxListWidget != null)
                    {
                        dockPanelArea.ClosePanelWithWidget(dockPanelArea.FaxListWidget);
                    }
                    break;

                case WidgetTypes.WidgetConferences:
                    if (dockPanelArea.ConferencesWidget != null)
                    {
                        dockPanelArea.ClosePanelWithWidget(dockPanelArea.ConferencesWidget);
                    }
                    break;

                // Queue widgets can exist once per group, so this case closes all of them. The
                // overload below closes a single group.
                case WidgetTypes.WidgetIQueue:
                    if (dockPanelArea.IQueueWidgets != null)
                    {
                        foreach (WidgetIQueue widget in dockPanelArea.IQueueWidgets)
                        {
                            dockPanelArea.ClosePanelWithWidget(widget);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Acts only on queue widgets and only when at least one exists. The widget is chosen by
        /// group id. With removedFromQueue set it is also dropped from the dock area's queue list
        /// after closing. Without it, the widget is only closed.
        /// </summary>
        public void ClosePanel(WidgetTypes panelContentType, string groupId, bool removedFromQueue = false)
        {
            if (panelContentType == WidgetTypes.WidgetIQueue && dockPanelArea.IQueueWidgets.Any())
            {
                DevExpress.XtraEditors.XtraUserControl widget = dockPanelArea.GetIQueueWidget(groupId);
                if (widget != null)
                {
                    dockPanelArea.ClosePanelWithWidget(widget);
                    if(removedFromQueue)
                        dockPanelArea.RemoveQueueWidget(widget);
                }
            }
        }
        /// <summary>
        /// The bar item handlers that follow pass clicks on to the matching toggle methods, which
        /// decide whether a panel opens or closes.
        /// </summary>
        private void barCheckItemVoicemails_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowVoicemailListToggle();
        }

        private void barCheckItemFaxList_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowFaxListToggle();
        }

        private void barCheckItemCallManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowCallManagerToggle();
        }

        private void barCheckItemFunctionKeys_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowFunctionKeysToggle();
        }

        private void barCheckItemRedirections_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowRedirectionsToggle();
        }

        private void barCheckItemIFmc_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowIFmcToggle();
        }

        private void barCheckItemConferences_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowConferenceListToggle();
        }

        private void barCheckItemIQueue_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The queue toggle is called with two nulls. This is the menu path, as opposed to
            // callers that supply their own arguments.
            OnShowIQueueToggle(null, null);
        }

        private void barCheckItemChatPanel_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowChatToggle();
        }

        private void barCheckItemChatHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowChatHistoryToggle();
        }

        private void barButtonItemCallList_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowCallListToggle();
        }

        private void barCheckItemAddressbook_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowAddressbookToggle();
        }

        private void barButtonItemAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowAboutDialog();
        }

        private void barButtonItemAdvancedView_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Loads the layout stored under the name "Advanced". The steps after it run on the
            // panels that this layout created.
            dockPanelArea.LoadPanelLayout("Advanced");

            // The chat widget may come from the freshly loaded layout, so its unseen-message
            // counter is recomputed here.
            if (dockPanelArea.ChatPanelWidget != null)
            {
                // update new chat sign if defined in another view than advanced view
                dockPanelArea.ChatPanelWidget.UpdateTotalUnseenChatMessagesCounter();
            }
            // Runs after the layout load so that panels the saved layout brought back also pass
            // through the permission filter.
            HideNotPermittedPanels();

        }

        internal void barButtonItemLogin_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the credentials prompt and then logs in. The arguments are passed as they are
            // to PromptCredentialsAndLogin.
            PromptCredentialsAndLogin(0, null);
        }

        internal void barButtonItemLogout_ItemClick(object sender, ItemClickEventArgs e)
        {
            ManualLogout();
        }

        /// <summary>
        /// The device change timer starts only when a server connection exists and
        /// IsRunningOnTerminalServer returns false. Any exception is swallowed, so a failed check
        /// just leaves the timer stopped.
        /// </summary>
        private void StartDeviceChangedTimerWhenNotRunningOnTerminalServer()
        {
            try
            {
                if (_serverConnection == null)
                {
                    return;
                }

                if (_serverConnection.IsRunningOnTerminalServer())
                {
                    return;
                }

                timerDeviceChangedHandler?.Start();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The timer is stopped at the start of the tick, so each Start yields one device refresh.
        /// The connection reloads devices, then the default video format is set again from
        /// settings. Errors in either step are swallowed.
        /// </summary>
        private void timerDeviceChangedHandler_Tick(object sender, EventArgs e)
        {
            m_logger.Trace("");
            timerDeviceChangedHandler.Stop();
            try
            {
                _serverConnection.OnWmDeviceChanged();

                UpdateDefaultVideoQualityAndSize();
            }
            catch (Exception)
            {

            }


        }
        /// <summary>
        /// The stored integer setting is cast directly to UccVideoQuality, so the setting must hold
        /// one of that enum's values.
        /// </summary>
        private void UpdateDefaultVideoQualityAndSize()
        {
            _serverConnection.SetDefaultVideoFormat((UccVideoQuality)Properties.Settings.Default.VideoQuality);
        }

        /// <summary>
        /// If the soft phone is already licensed, the granted message is shown again and the stored
        /// basic-edition warning host is cleared, without asking the server. Otherwise a license is
        /// requested. On success the same message appears, the warning host is cleared and the
        /// caption is rebuilt. On failure only the warning box is shown and the settings stay
        /// unchanged.
        /// </summary>
        private void barButtonItemRequestSoftPhoneLicense_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_serverConnection.IsSoftPhoneLicensed)
            {
                XtraMessageBox.Show(
                    this,
                    UccUtils.GetString("MessagePremiumEditionLicenseGranted")
                    , UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Clearing this host address resets the stored basic-edition warning state for the
                // next connection. The setting is changed in memory here; this code does not save
                // it.
                Properties.Settings.Default.LastBasicEditionWarningHostAddress = "";
                return;
            }

            if (_serverConnection.RequestSoftPhoneLicense())
            {
                XtraMessageBox.Show(
                    this,
                    UccUtils.GetString("MessagePremiumEditionLicenseGranted")
                    , UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                Properties.Settings.Default.LastBasicEditionWarningHostAddress = "";
                SetWindowCaption(string.Empty);
            }
            else
            {
                XtraMessageBox.Show(
                    this,
                    UccUtils.GetString("MessagePremiumEditionLicenseNotGranted")
                    , UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Each tick refreshes the tray icon. Any signalling of new chat messages is left to
        /// UpdateTrayIcon.
        /// </summary>
        private void timerSignalNewChatMessages_Tick(object sender, EventArgs e)
        {
            UpdateTrayIcon();
        }

        private void barButtonSendLogFiles_ItemClick(object sender, ItemClickEventArgs e)
        {
            SendLogFilesForm();
        }

        /// <summary>
        /// Before sending logs, the settings are checked in order: soft phone use without SIP
        /// message logging, SIP log level below 4, and general log level below 5. The first true
        /// condition is enough to switch on SIP and trace logging and show the restart hint. For
        /// example, LogLevel 3 with LogLevelSip 4 and SIP messages on fails only the third check
        /// and still triggers the switch.
        /// </summary>
        private void SendLogFilesForm()
        {
            bool logLevelInsufficient = false;
            if (Properties.Settings.Default.UseSoftPhone && !Properties.Settings.Default.LogSipMessages)
            {
                logLevelInsufficient = true;
            }
            else if (Properties.Settings.Default.LogLevelSip < 4)
            {
                logLevelInsufficient = true;
            }
            else if (Properties.Settings.Default.LogLevel < 5)
            {
                logLevelInsufficient = true;
            }

            if (logLevelInsufficient)
            {
                EnableSipAndTraceLogging(true);
            }

            // A resource snapshot is written to the trace log first, so the logs being sent
            // include current GDI, handle and memory figures.
            TraceResourceUsage();
            Form logForm = new FormSendLogFiles(_serverConnection);
            logForm.StartPosition = FormStartPosition.CenterParent;
            // TopMost is turned off while the modal dialog is open and then restored to its
            // earlier value, so a top-most main window does not cover the dialog.
            bool topMost = TopMost;
            TopMost = false;
            logForm.ShowDialog();
            TopMost = topMost;
        }

        private void barButtonItemErrorLogging_ItemClick(object sender, ItemClickEventArgs e)
        {
            EnableErrorLogging();
        }

        private void barCheckItemStandardLogging_ItemClick(object sender, ItemClickEventArgs e)
        {
            EnableStandardLogging();
        }

        private void barCheckItemDebugLogging_ItemClick(object sender, ItemClickEventArgs e)
        {
            EnableSipAndTraceLogging();
        }

        /// <summary>
        /// The debug preset sets levels 5 and 4 and turns on SIP messages and REST content, with
        /// XMPP logging off. LogCdr, LogPresence and the other flags are left as they were.
        /// showMessage is true only on the send-logs path, which asks the user to restart and
        /// reproduce the issue.
        /// </summary>
        private void EnableSipAndTraceLogging(bool showMessage = false)
        {
            Properties.Settings.Default.LogLevel = 5;
            Properties.Settings.Default.LogLevelSip = 4;
            Properties.Settings.Default.LogSipMessages = true;
            Properties.Settings.Default.LogXmpp = false;
            Properties.Settings.Default.LogXmppMessageBody = false;
            Properties.Settings.Default.LogRestContent = true;
            ApplyLoggingConfiguration();
            if (showMessage)
            {
                XtraMessageBox.Show(
                    this,
                    UccUtils.GetString("MessageRestartClientAndReproduceIssue").Replace("\\n", Environment.NewLine),
                    UccUtils.GetString("ApplicationName"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

            }
        }

        /// <summary>
        /// The error preset sets both levels to 1 and turns every optional log flag off, including
        /// local audio tracing. After ApplyLoggingConfiguration this leaves only the error check
        /// mark set.
        /// </summary>
        private void EnableErrorLogging()
        {
            Properties.Settings.Default.LogLevel = 1;
            Properties.Settings.Default.LogLevelSip = 1;
            Properties.Settings.Default.LogSipMessages = false;
            Properties.Settings.Default.LogCdr = false;
            Properties.Settings.Default.LogPresence = false;
            Properties.Settings.Default.LogXmpp = false;
            Properties.Settings.Default.LogXmppMessageBody = false;
            Properties.Settings.Default.LogAutomaticGainControl = false;
            Properties.Settings.Default.LogWriteFullDump = false;
            Properties.Settings.Default.TraceLocalAudio = false;
            Properties.Settings.Default.LogRestContent = false;
            ApplyLoggingConfiguration();
        }

        /// <summary>
        /// The standard preset sets both levels to 3 and SIP messages on, with every other optional
        /// flag off. That combination is exactly what checks the standard menu item.
        /// </summary>
        private void EnableStandardLogging()
        {
            Properties.Settings.Default.LogLevel = 3;
            Properties.Settings.Default.LogLevelSip = 3;
            Properties.Settings.Default.LogSipMessages = true;
            Properties.Settings.Default.LogCdr = false;
            Properties.Settings.Default.LogPresence = false;
            Properties.Settings.Default.LogXmpp = false;
            Properties.Settings.Default.LogXmppMessageBody = false;
            Properties.Settings.Default.LogAutomaticGainControl = false;
            Properties.Settings.Default.LogWriteFullDump = false;
            Properties.Settings.Default.TraceLocalAudio = false;
            Properties.Settings.Default.LogRestContent = false;
            ApplyLoggingConfiguration();
        }
        /// <summary>
        /// Sends the current settings to the connection, then sets local recording, then derives
        /// the three check marks. The marks come from the settings, not from which preset was
        /// clicked, so hand-edited settings can leave none of them checked.
        /// </summary>
        private void ApplyLoggingConfiguration()
        {
            _serverConnection.ConfigureLogging(
             Properties.Settings.Default.LogLevel,
             Properties.Settings.Default.LogLevelSip,
             Properties.Settings.Default.LogSipMessages,
             Properties.Settings.Default.MaxCountArchiveFiles,
             Properties.Settings.Default.LogCdr,
             Properties.Settings.Default.LogPresence,
             Properties.Settings.Default.LogXmpp,
             Properties.Settings.Default.LogXmppMessageBody,
             Properties.Settings.Default.LogRestContent);
            ApplyLocalRecordingConfiguration();
            // True if any of the extra logging flags is on. Either the standard or the error mark
            // is checked only when this is false.
            bool xmppPresence = Properties.Settings.Default.LogCdr
                || Properties.Settings.Default.LogPresence
                || Properties.Settings.Default.LogXmpp
                || Properties.Settings.Default.LogXmppMessageBody
                || Properties.Settings.Default.LogRestContent;

            // The debug mark needs SIP messages and REST content on and both levels at least 4.
            // After the debug preset, LogLevel 5 and LogLevelSip 4 pass, and the standard mark is
            // cleared because LogLevel is not 3.
            bool isDegbugLogging = Properties.Settings.Default.LogSipMessages
                && Properties.Settings.Default.LogRestContent
                && Properties.Settings.Default.LogLevel >= 4
                && Properties.Settings.Default.LogLevelSip >= 4;

            barCheckItemStandardLogging.Checked = Properties.Settings.Default.LogLevel == 3
                && Properties.Settings.Default.LogLevelSip == 3
                && !xmppPresence;
            barCheckItemDebugLogging.Checked = isDegbugLogging;
            barButtonItemErrorLogging.Checked = Properties.Settings.Default.LogLevel <= 1
                && Properties.Settings.Default.LogLevelSip <= 1
                && !xmppPresence;
        }
        /// <summary>
        /// Local audio recording is enabled only when the server allows call recording and the
        /// TraceLocalAudio setting is on. Either one being false turns it off.
        /// </summary>
        private void ApplyLocalRecordingConfiguration()
        {
            _serverConnection.ConfigureLocalRecording(
                _serverConnection.IsCallRecordingAllowed
                && Properties.Settings.Default.TraceLocalAudio);
        }

        private void barButtonItemCheckForUpdate_ItemClick(object sender, ItemClickEventArgs e)
        {
            CheckForUpdates(true);
        }

        /// <summary>
        /// Each tick of this timer just writes a resource snapshot to the log.
        /// </summary>
        private void timerGarbageCollector_Tick(object sender, EventArgs e)
        {
            TraceResourceUsage();
        }

        /// <summary>
        /// Writes one tab-separated row per call. Memory values are divided by 1024, so a
        /// 52,428,800-byte working set is logged as 51200. The column header is written once per
        /// form instance, controlled by m_loggedHeader.
        /// </summary>
        private void TraceResourceUsage()
        {
            Process process = Process.GetCurrentProcess();
            uint gdi = InteropUtils.GetGdiObjectsCount(process.Handle);
            uint user = InteropUtils.GetUserObjectsCount(process.Handle);
            int handle = process.HandleCount;
            long workingSet = process.WorkingSet64 / 1024;
            long privateMemory = process.PrivateMemorySize64 / 1024;

            if (!m_loggedHeader)
            {
                m_logger.Trace("GDI_objects\tuser_objects\thandles\tworking_set\tprivate_memory");
                m_loggedHeader = true;
            }

            m_logger.Trace( string.Format(
               "{0}\t{1}\t{2}\t{3}\t{4}",
               gdi, user, handle, workingSet, privateMemory));
        }

        private void barButtonItemDownloadDocu_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Hands a fixed documentation address to the shell, which opens it in the default
            // handler.
            Process.Start("https://knowledge.vendor.example/x/9ZDGAg");
        }

        private void barButtonItemSoundTest_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Button2, Cancel, is the default, so pressing Enter does not start the test by
            // accident. Any answer other than OK returns without doing anything.
            DialogResult msgBoxResult =
                XtraMessageBox.Show(
                this,
                UccUtils.GetString("MessageAudioTestStart").Replace("\\n", Environment.NewLine),
                    UccUtils.GetString("ApplicationName")
 ,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button2);
            if (msgBoxResult != DialogResult.OK)
            {
                return;
            }
            // The test blocks while it measures audio, so it runs on a pool thread. Exceptions
            // thrown there are logged instead of being lost with the task.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    this.RunAudioTestAsync();
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("RunAudioTestAsync", ex);
                }
            });
        }
        
        /// <summary>
        /// Runs off the UI thread. The UI culture is set from settings first so localized strings
        /// on this thread use the chosen language. The wait form is created here but shown, and
        /// later closed, through BeginInvoke on the form's thread.
        /// </summary>
        private void RunAudioTestAsync()
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.LanguageCodeUI);
            FormWaitingAudioTest waitForm = new FormWaitingAudioTest();
            waitForm.Caption = UccUtils.GetString("MessageAudioTestWaitFormCaption");
            waitForm.Description = UccUtils.GetString("MessageAudioTestWaitFormDescription");
            waitForm.StartPosition = FormStartPosition.CenterScreen;
            waitForm.TopMost = true;
            BeginInvoke(new System.Action(() => { waitForm.Show(); }));
            try
            {
                // Invoke waits until the debug preset is applied on the UI thread, so the test
                // below already runs with full trace logging.
                Invoke(new System.Action(() => { EnableSipAndTraceLogging(); }));
                m_logger.Trace("Fake WM_DEVICECHANGED -> trace sound devices");
                UccSipAudioTestResult testResult = null;
                List<UccSipAudioDevice> micorphoneDevices = new List<UccSipAudioDevice>();
                List<UccSipAudioDevice> speakersDevices = new List<UccSipAudioDevice>();
                _serverConnection.PhoneClient.GetAvailableMicrophoneDevices(ref micorphoneDevices);
                _serverConnection.PhoneClient.GetAvailableSpeakersDevices(ref speakersDevices);
                // -2 is a starting value that no device id should match. If GetCurrentVoiceDevices
                // leaves it unchanged, the name lookups find nothing and the names stay empty.
                int micophoneDeviceId = -2; // -1 default device cant be used
                int speakerDeviceId = -2; // -1 default device cant be used
                string micophoneName = string.Empty;
                string speakersName = string.Empty;
                _serverConnection.PhoneClient.GetCurrentVoiceDevices(ref micophoneDeviceId, ref speakerDeviceId);
                // The current devices are matched by their PjSua id to get readable names for the
                // result dialog. The two wave mapper entries are replaced with localized names for
                // the Windows default devices.
                foreach (UccSipAudioDevice deivce in micorphoneDevices)
                {
                    if (deivce.PjSuaDeviceId == micophoneDeviceId)
                    {
                        micophoneName = deivce.FriendlyName;
                        if (micophoneName == "Wave mapper media")
                        {
                            micophoneName = UccUtils.GetString("SoundDeviceWindowsDefault");
                        }
                        else if (micophoneName == "Wave mapper")
                        {
                            micophoneName = UccUtils.GetString("SoundDeviceWindowsDefaultCommunicationDevice");
                        }

                        break;
                    }
                }
                foreach (UccSipAudioDevice device in speakersDevices)
                {
                    if (device.PjSuaDeviceId == speakerDeviceId)
                    {
                        speakersName = device.FriendlyName;
                        if (speakersName == "Wave mapper media")
                        {
                            speakersName = UccUtils.GetString("SoundDeviceWindowsDefault");
                        }
                        else if (speakersName == "Wave mapper")
                        {
                            speakersName = UccUtils.GetString("SoundDeviceWindowsDefaultCommunicationDevice");
                        }

                        break;
                    }
                }
                // The speaker id is passed first and the microphone id second. testResult is
                // filled by reference, and the result dialog is queued to the UI thread with the
                // captured values.
                bool testSucceeded = _serverConnection.PhoneClient.SystestAudioDeviceTest(speakerDeviceId, micophoneDeviceId, ref testResult);

                this.BeginInvoke(new System.Action(() => 
                {
                    ShowAudioTestResults(testResult, testSucceeded, speakersName, micophoneName);
                }));
                
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            finally
            {
                // Runs whether the test succeeded or threw, so the wait form is always stopped and
                // removed. BeginInvoke queues this behind the result dialog call that may have
                // been posted just before.
                this.BeginInvoke(new System.Action(() =>
                {
                    waitForm.StopProgress();
                    waitForm.Close();
                    // Mono ignores Close on a form that the open results dialog keeps disabled.
                    waitForm.Dispose();
                }));
            }
        }

        /// <summary>
        /// Adds one direction's analysis to message and raises issueCount. A FrameCount of 0 means
        /// the device delivered nothing: it counts as one issue and sets the icon to Error.
        /// Otherwise the statistics line is added and each limit broken adds one issue: burst above
        /// 5, average interval not exactly 20, deviation above 2. For example, average 21 and
        /// deviation 3 add two issues.
        /// </summary>
        private static void AddStatisticAnalysis(ref string message,
                                                 UccSipAudioTestStat stat,
                                                 string devicename,
                                                 ref int issueCount,
                                                 ref MessageBoxIcon icon,
                                                 bool isRecodingTest)
        {
            if (stat.FrameCount == 0)
            {
                message += string.Format(UccUtils.GetString(isRecodingTest ? "MessageAudioTestRecordingFailed" : "MessageAudioTestPlaybackFailed"),
                             devicename)
                        + Environment.NewLine;
                icon = MessageBoxIcon.Error;
                ++issueCount;
            }
            else
            {
                message += string.Format(UccUtils.GetString("MessageAudioTestStatistics"),
                             UccUtils.GetString(isRecodingTest ? "MessageAudioTestRecordDirection" : "MessageAudioTestPlaybackDirection"),
                             stat.MinInterval, stat.MaxInterval, stat.AvgInterval, stat.DevIntervals,
                             devicename)
                        + Environment.NewLine;
                message += Environment.NewLine;
                if (stat.MaxBurst > 5)
                {
                    message +=
                        UccUtils.GetString("MessageAudioTestBurst")
                        + Environment.NewLine;
                    ++issueCount;
                }
                if (stat.AvgInterval != 20)
                {
                    message +=
                        string.Format(UccUtils.GetString("MessageAudioTestAverage"), stat.AvgInterval, 20)
                        + Environment.NewLine;
                    ++issueCount;
                }
                if (stat.DevIntervals > 2)
                {
                    message +=
                        UccUtils.GetString("MessageAudioTestDeviation")
                        + Environment.NewLine;
                    ++issueCount;
                }
            }
            message += Environment.NewLine;
        }

        /// <summary>
        /// A failed test shows only an error box. A missing result or a missing direction returns
        /// silently. Otherwise the raw figures are logged and a summary is built, with a Yes answer
        /// opening the send-logs dialog.
        /// </summary>
        private void ShowAudioTestResults(UccSipAudioTestResult testResult, bool testSucceeded, string speakersName, string micophoneName)
        {
            if (!testSucceeded)
            {
                m_logger.Warn("Test failed");
                XtraMessageBox.Show(
                    this,
                    UccUtils.GetString("MessageAudioTestFailed"),
                    UccUtils.GetString("ApplicationName"),

                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (testResult == null)
            {
                return;
            }
            if (testResult.Rec == null)
            {
                return;
            }
            if (testResult.Play == null)
            {
                return;
            }
            m_logger.Info(string.Format("Play direction. Interval min: {0}, max: {1}, avg: {2}, std deviation: {3}, max burst: {4}, frame count: {5}",
                testResult.Play.MinInterval, testResult.Play.MaxInterval, testResult.Play.AvgInterval, testResult.Play.DevIntervals, testResult.Play.MaxBurst, testResult.Play.FrameCount));

            m_logger.Info(string.Format("Rec direction.  Interval min: {0}, max: {1}, avg: {2}, std deviation: {3}, max burst: {4}, frame count: {5}",
                testResult.Rec.MinInterval, testResult.Rec.MaxInterval, testResult.Rec.AvgInterval, testResult.Rec.DevIntervals, testResult.Rec.MaxBurst, testResult.Rec.FrameCount));

            m_logger.Info(string.Format("Clock drift/sec: {0}", testResult.RecDriftPerSec));
            m_logger.Info("Fore more information refer to https://trac.pjsip.org/repos/wiki/sound-problems");
            m_logger.Info("and https://trac.pjsip.org/repos/wiki/audio-check-sound-device-jitter");

            int issueCount = 0;
            var icon = MessageBoxIcon.Information;
            string msg = UccUtils.GetString("MessageAudioTestResultHeader");
            msg += Environment.NewLine;
            msg += Environment.NewLine;
            // The recording direction is analysed before playback, so the microphone section comes
            // first in the message.
            AddStatisticAnalysis(
                ref msg, testResult.Rec, micophoneName, ref issueCount, ref icon, true);
            AddStatisticAnalysis(
                ref msg, testResult.Play, speakersName, ref issueCount, ref icon, false);
            // Any clock drift other than zero counts as one issue. The sign becomes a comparison
            // symbol and the amount is shown without sign: a drift of -3 is shown as 3 with "<".
            if (testResult.RecDriftPerSec != 0)
            {
                string tempString = testResult.RecDriftPerSec >= 0 ? ">" : "<";
                int delay = Math.Abs(testResult.RecDriftPerSec);
                msg += Environment.NewLine;
                msg += string.Format(UccUtils.GetString("MessageAudioTestClockDrift"), delay, tempString);
                ++issueCount;
            }
            msg += string.Format(UccUtils.GetString("MessageAudioTestStatisticsExpectation"), 20, 2);
            msg += Environment.NewLine;
            msg += Environment.NewLine;
            msg += UccUtils.GetString(issueCount==0 ? "MessageAudioTestDeviceOk" : "MessageAudioTestDeviceWarning");
            msg += Environment.NewLine;
            msg += Environment.NewLine;
            msg += UccUtils.GetString("MessageAudioTestResultCreateSupportPackage");
            // The localized texts contain literal backslash-n sequences, which are turned into
            // real line breaks here before the message is logged and shown.
            msg = msg.Replace("\\n", Environment.NewLine);
            m_logger.Info(msg);
            // Issues raise the icon to Warning only if it is still Information, so an Error from a
            // failed direction is kept.
            if (issueCount != 0 && icon == MessageBoxIcon.Information)
            {
                icon = MessageBoxIcon.Warning;
            }
            // With no issues, Button2 (No) is the default. With issues, Button1 (Yes) is the
            // default, so pressing Enter goes on to send the logs.
            MessageBoxDefaultButton defaultButton = issueCount==0 ? MessageBoxDefaultButton.Button2 : MessageBoxDefaultButton.Button1;
            if (XtraMessageBox.Show(
                this,
                msg,
                UccUtils.GetString("ApplicationName"),
                MessageBoxButtons.YesNo,
                icon, defaultButton) != DialogResult.Yes)
            {
                return;
            }
            SendLogFilesForm();
        }

        #region chats
        /// <summary>
        /// Users without instant messaging permission get an information box and no dialog.
        /// Otherwise the persistent rooms are fetched before the dialog opens, with TopMost lowered
        /// while it is shown. Exceptions from fetching or showing are logged and not rethrown.
        /// </summary>
        private void barButtonItemChatRooms_itemPress(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                if (!_serverConnection.IsInstantMessagingAllowed)
                {
                    XtraMessageBox.Show(
                    this,
                     UccUtils.GetString("MessageMissingPermissionChat"),
                     UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return;
                }
                List<UccChatRoomInfo> chatRooms = _serverConnection.GetPersistentMultiUserChats();
                FormChatRoomList form = new FormChatRoomList(barManager, _serverConnection);
                form.StartPosition = FormStartPosition.CenterParent;
                bool topMost = TopMost;
                TopMost = false;
                form.SetChatRooms(chatRooms);
                form.ShowDialog();
                TopMost = topMost;

            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        #endregion

        #region videoMeeting

        /// <summary>
        /// Forwards to the handler that shows the video conference panel.
        /// </summary>
        private void barButtonItemStartVideoMeeting_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnShowVideoConferencePanelClicked();
        }

        #endregion

        /// <summary>
        /// Disposes the form's designer component container when called with disposing true, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
