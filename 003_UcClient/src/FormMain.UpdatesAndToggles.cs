/*
 * Reacts on the main form to server state and to user commands: it clears tray-icon messages,
 * closes panels whose permissions are missing, runs the what's-new and auto-update flows, mirrors
 * connection and presence state, opens fax dialogs, sends files and shows or hides docked widgets.
 * Update-checker callbacks and the Async fax entry points use BeginInvoke to queue their matching
 * Handle or non-Async method onto the form's thread, and dialogs and controls are only touched
 * there. The update path goes from CheckForUpdates to CheckForUpdateAsync, then OnUpdateAvailable,
 * a confirmation dialog, DownloadUpdateAsync, OnAutoUpdateDownloadAvailable or
 * OnAutoUpdateDownloadFailed, and finally InstallUpdate and ForceLogoutAndCloseApplication. The
 * Show...Toggle methods add a missing widget, close a visible one or re-show a hidden one, and
 * they check permission before adding or showing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.XtraEditors;
using UccAPI;
using NLog;
using UccWrapper;

namespace UcClient
{
    public partial class FormMain : XtraForm, INotifyPropertyChanged
    {
        /// <summary>
        /// Clears only when the current tray message was flagged as an error, so ordinary status
        /// messages stay in place.
        /// </summary>
        internal void ClearErrorMessageOnTrayIcon()
        {
            if (!m_notifyIconIsShowingErrorMessage)
            {
                return;
            }
            ClearMessageOnTrayIcon();
        }

        /// <summary>
        /// Clears only when the current message was marked to disappear on the next call; otherwise
        /// it does nothing.
        /// </summary>
        internal void ClearMessageOnTrayIconForNewCall()
        {
            if (!m_hideNotifyIconMessageOnNewCall)
            {
                return;
            }
            ClearMessageOnTrayIcon();
        }

        /// <summary>
        /// Resets all three flags, so neither conditional clear above fires again until a new
        /// message sets them.
        /// </summary>
        internal void ClearMessageOnTrayIcon()
        {
            m_hideNotifyIconMessageOnNewCall = false;
            m_lastStatusMessage = string.Empty;
            m_notifyIconIsShowingErrorMessage = false;

            // Hiding and then re-showing the tray icon removes any balloon tip it is currently
            // displaying, while the icon itself stays in the tray.
            notifyIconMain.Visible = false;
            notifyIconMain.Visible = true;
        }

        /// <summary>
        /// Only closes panels and never opens any, so panels whose permission is granted keep their
        /// current state. Most panels are gated by a permission string, while voicemail and chat
        /// are gated by capability flags. Queue widgets depend on the softphone license instead.
        /// </summary>
        private void HideNotPermittedPanels()
        {
            if (!_serverConnection.IsPermissionGranted("fax"))
            {
                ClosePanel(WidgetTypes.WidgetFaxList);
            }

            if (!_serverConnection.IsPermissionGranted("conference"))
            {
                ClosePanel(WidgetTypes.WidgetConferences);
            }

            if (!_serverConnection.IsPermissionGranted("redirection"))
            {
                ClosePanel(WidgetTypes.WidgetRedirections);
            }

            if (!_serverConnection.IsPermissionGranted("ifmc"))
            {
                ClosePanel(WidgetTypes.WidgetIFmc);
            }

            if (!_serverConnection.IsPermissionGranted("calllist"))
            {
                ClosePanel(WidgetTypes.WidgetCallList);
            }

            if (!_serverConnection.IsVoicemailAllowed)
            {
                ClosePanel(WidgetTypes.WidgetVoicemailList);
            }

            if (!_serverConnection.IsPermissionGranted("quickdial"))
            {
                ClosePanel(WidgetTypes.WidgetFunctionKeys);
            }

            if (!_serverConnection.IsPermissionGranted("addressbook"))
            {
                ClosePanel(WidgetTypes.WidgetAddressbook);
            }

            if (!_serverConnection.IsInstantMessagingAllowed)
            {
                ClosePanel(WidgetTypes.WidgetChatManager);
            }

            // Without a license, every queue widget is closed through the type-only ClosePanel.
            // With a license, only queues no longer associated with the user are closed.
            if (!_serverConnection.IsSoftPhoneLicensed)
            {
                ClosePanel(WidgetTypes.WidgetIQueue);
            }
            else
            {
                IsUserRemovedFromQueue();
            }
        }

        /// <summary>
        /// Returns nothing despite its name. For each open queue widget it searches
        /// _associatedQueueSettings for an entry with the same GroupId and closes the widget by
        /// group id when none matches. Example: open widgets for groups A and B with settings only
        /// for A closes B. An empty settings list closes every queue widget.
        /// </summary>
        private void IsUserRemovedFromQueue()
        {
            foreach (WidgetIQueue queue in dockPanelArea.IQueueWidgets)
            {
                bool doClose = true;

                foreach (UccGroupSetting associatedQueueSetting in _associatedQueueSettings)
                {
                    if (!queue.GroupId.Equals(associatedQueueSetting.GroupId))
                    {
                        continue;
                    }
                    doClose = false;
                    break;
                }

                if (doClose)
                {
                    ClosePanel(WidgetTypes.WidgetIQueue, queue.GroupId, true);
                }
            }
        }

        /// <summary>
        /// Runs at most once per form instance and skips the query when the stored shown-version
        /// already equals this version string. The query runs on a pool thread, and a non-empty
        /// result is queued back with BeginInvoke so the dialog opens on the form's thread.
        /// </summary>
        private void CheckForWhatsNew()
        {
            if (_whatsNewChecked)
            {
                return;
            }
            // Set before the early return and the async query, so a second call never starts
            // another query, even when the version check returns.
            _whatsNewChecked = true;

            if ("7.3.1.181".Equals(UcClient.Properties.Settings.Default.WhatsNewShownVersion))
            {
                return;
            }

            Task.Run(async () =>
            {
                var releaseNoteLinks = await m_updateChecker.CheckForWhatsNew("7.3.1.181");
                // An empty list means there are no notes for this version, so no UI work is
                // queued.
                if (releaseNoteLinks.Count == 0)
                {
                    return;
                }
                BeginInvoke(new MethodInvoker(() => HandleOnWhatsNewAvailable(releaseNoteLinks)));
            });
        }

        /// <summary>
        /// Nothing is shown when no link can be picked. Only an OK result records the version;
        /// closing the dialog any other way leaves the setting unchanged, so a later form instance
        /// asks again.
        /// </summary>
        private void HandleOnWhatsNewAvailable(List<UccReleaseNoteLink> releaseNoteLinks)
        {
            var preferredReleaseNoteLink = GetPreferredReleaseNoteLink(releaseNoteLinks);
            if (preferredReleaseNoteLink == null)
            {
                return;
            }

            var formWhatsNew = new FormWhatsNew
            {
                StartPosition = FormStartPosition.CenterParent,
                WhatsNewInfoText = preferredReleaseNoteLink.Link
            };
            if (formWhatsNew.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Storing this version makes CheckForWhatsNew return early from now on.
            UcClient.Properties.Settings.Default.WhatsNewShownVersion = "7.3.1.181";
        }

        /// <summary>
        /// Tries languages in priority order: the UI language, then "de", then "en", then links
        /// with an empty language. If nothing matches, it falls back to the first list entry, so it
        /// returns null only for an empty list. Example: UI "fr" and links [en, de] find no fr,
        /// then pick de, even though en comes first in the list.
        /// </summary>
        private UccReleaseNoteLink GetPreferredReleaseNoteLink(List<UccReleaseNoteLink> releaseNoteLinks)
        {
            UccReleaseNoteLink preferredReleaseNoteLink = null;
            var preferredLanguages = new List<string>();
            preferredLanguages.Add(UcClient.Properties.Settings.Default.LanguageCodeUI);
            preferredLanguages.Add("de");
            preferredLanguages.Add("en");
            preferredLanguages.Add(string.Empty);
            foreach (var preferredLanguage in preferredLanguages)
            {
                foreach (var releaseNoteLink in releaseNoteLinks)
                {
                    // Exact, case-sensitive string comparison, so "de-DE" does not match "de".
                    if (releaseNoteLink.Language != preferredLanguage)
                    {
                        continue;
                    }
                    preferredReleaseNoteLink = releaseNoteLink;
                    break;
                }
                if (preferredReleaseNoteLink != null)
                {
                    break;
                }
            }
            if (preferredReleaseNoteLink == null && releaseNoteLinks.Count > 0)
            {
                preferredReleaseNoteLink = releaseNoteLinks[0];
            }
            return preferredReleaseNoteLink;
        }

        /// <summary>
        /// A manual check comes from the user and reports outcomes in message boxes. An automatic
        /// check is silent and also honours AutoUpdateEnabled, the ignore-till version and a
        /// once-per-calendar-day limit. Both kinds need an update checker, a passing install check,
        /// no running downloads and a known server version. The request itself is asynchronous, and
        /// its answer arrives through OnUpdateAvailable. Any exception is logged and ends the
        /// check.
        /// </summary>
        private void CheckForUpdates(bool manualCheck)
        {
            try
            {
                if (m_updateChecker == null)
                {
                    return;
                }
                if (!IsAutoUpdateViaCyterenCdnInstalled())
                {
                    return;
                }

                m_logger.Trace("{0}", manualCheck);

                // if there is an ongoing download, abort here
                if (m_updateChecker.DownloadsInProgressCount != 0)
                {
                    // Only a manual check tells the user why nothing happens; an automatic one
                    // just returns.
                    if (manualCheck)
                    {
                        XtraMessageBox.Show(this, UccUtils.GetString("AutoUpdateMessageDownloadsInProgress"),
                        UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return;
                }

                var today = DateTime.Now;
                // Stays at DateTime's default, year 1, when no timestamp is stored or parsing
                // fails, because TryParse also yields the default on failure. So the first
                // automatic check is never blocked by the daily limit.
                var lastCheck = new DateTime();
                Version ignoreTillVersion = null;

                // some information from settings
                if (!string.IsNullOrEmpty(UcClient.Properties.Settings.Default.AutoUpdateLastCheckTimestamp))
                {
                    DateTime.TryParse(UcClient.Properties.Settings.Default.AutoUpdateLastCheckTimestamp, out lastCheck);
                }

                // automatic check
                if (!manualCheck)
                {
                    if (!UcClient.Properties.Settings.Default.AutoUpdateEnabled)
                    {
                        return;
                    }

                    // load version that does not need update
                    if (!string.IsNullOrEmpty(UcClient.Properties.Settings.Default.AutoUpdateIgnoreTillVersion))
                    {
                        // A malformed stored value makes the Version constructor throw; the catch
                        // below logs it and this check ends.
                        ignoreTillVersion = new Version(UcClient.Properties.Settings.Default.AutoUpdateIgnoreTillVersion);
                    }

                    // no check if already done today
                    if (today.Date <= lastCheck.Date)
                    {
                        m_logger.Trace("Already checked for update today");
                        return;
                    }
                }

                // update last check value now
                UcClient.Properties.Settings.Default.AutoUpdateLastCheckTimestamp = today.ToString("s");

                // can't check without knowing the server version
                var serverVersion = _serverConnection.ServerVersion;
                if (serverVersion == null)
                {
                    m_logger.Warn("Unknown server version. Skip check for update");
                    return;
                }

                // user is informed if no uci connection
                if (manualCheck && !(m_uciConnected))
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("AutoUpdateMessageServerConnectionRequired"),
                        UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                var ignoreTillVersionString = string.Empty;
                if (ignoreTillVersion != null)
                {
                    ignoreTillVersionString = ignoreTillVersion.ToString();
                }
                m_logger.Trace("Check for updates. Own version: {0}, server version: {1}, manual check: {2}, ignore till version: {3}",
                    "7.3.1.181", serverVersion.ToString(), manualCheck, ignoreTillVersionString);

                // send the request
                m_updateChecker.CheckForUpdateAsync(serverVersion, manualCheck, ignoreTillVersion);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }


        /// <summary>
        /// Update-checker callback. A null updateInfo means no update was found; the work moves to
        /// the form's thread.
        /// </summary>
        private void OnUpdateAvailable(UccUpdateInfo updateInfo, bool wasManualCheck)
        {
            BeginInvoke(new MethodInvoker(() => HandleOnUpdateAvailable(updateInfo, wasManualCheck)));
        }
 
        /// <summary>
        /// Only a manual check reports "no update". When an update exists, the user sees the
        /// installed and new versions and, if a link can be picked, the release notes. The download
        /// starts only after OK.
        /// </summary>
        private void HandleOnUpdateAvailable(UccUpdateInfo updateInfo, bool wasManualCheck)
        {
            if (wasManualCheck && updateInfo == null)
            {
                XtraMessageBox.Show(this, UccUtils.GetString("AutoUpdateMessageNoUpdateAvailable"),
                UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (updateInfo == null)
            {
                return;
            }

            // wait on positive feedback
            var userConfirmed = false;

            // ask user
            var preferredReleaseNoteLink = GetPreferredReleaseNoteLink(updateInfo.ReleaseNoteLinks);
            var dialog = new FormAutoUpdate
            {
                InstalledVersion = updateInfo.CurrentVersion.ToString(),
                UpdateVersion = updateInfo.NewVersion.ToString(),
                StartPosition = FormStartPosition.CenterParent
            };
            if (preferredReleaseNoteLink != null)
            {
                dialog.ReleaseNotesUrl = preferredReleaseNoteLink.Link;
            }
            // TopMost is switched off while the modal dialog is open and restored to its previous
            // value afterwards.
            var oldTopMost = TopMost;
            TopMost = false;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                userConfirmed = true;
            }
            TopMost = oldTopMost;

            // Saved whether or not the user confirmed. Later automatic checks then pass this
            // version as ignoreTillVersion.
            if (dialog.IgnoreThisUpdate)
            {
                UcClient.Properties.Settings.Default.AutoUpdateIgnoreTillVersion = updateInfo.NewVersion.ToString();
            }

            // abort if user canceled
            if (!userConfirmed)
            {
                return;
            }

            XtraMessageBox.Show(this, UccUtils.GetString("AutoUpdateMessageDownloadStarted"),
                UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);

            // start download
            m_updateChecker?.DownloadUpdateAsync(updateInfo);
        }

        /// <summary>
        /// Download-failure callback; the handler runs on the form's thread.
        /// </summary>
        private void OnAutoUpdateDownloadFailed(UccUpdateInfo updateInfo, string errorMessage, string localPath)
        {
            BeginInvoke(new MethodInvoker(() =>
                HandleOnAutoUpdateDownloadFailed(updateInfo, errorMessage, localPath)));
        }

        /// <summary>
        /// Only errorMessage is placed into the localized text through its {0} placeholder.
        /// </summary>
        private void HandleOnAutoUpdateDownloadFailed(UccUpdateInfo updateInfo, string errorMessage, string localPath)
        {
            var msg = string.Format(UccUtils.GetString("AutoUpdateMessageDownloadFailed"), errorMessage);
            XtraMessageBox.Show(this, msg, UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Download-finished callback; the handler runs on the form's thread.
        /// </summary>
        private void OnAutoUpdateDownloadAvailable(UccUpdateInfo updateInfo, int countDownloads, string localPath)
        {
            BeginInvoke(new MethodInvoker(() =>
                HandleOnAutoUpdateDownloadAvailable(updateInfo, countDownloads, localPath)));
        }

        /// <summary>
        /// countDownloads is the number of files fetched. If it is below the number of download
        /// URLs, for example 1 of 2, the user is told the download is incomplete and nothing is
        /// installed. Otherwise the user confirms with Yes. If InstallUpdate then returns true, the
        /// client logs out and closes; if it returns false, a warning is shown and the client keeps
        /// running.
        /// </summary>
        private void HandleOnAutoUpdateDownloadAvailable(UccUpdateInfo updateInfo, int countDownloads, string localPath)
        {
            if (m_updateChecker == null)
            {
                return;
            }

            // notify incomplete updates
            if (countDownloads < updateInfo.DownloadUrls.Count)
            {
                XtraMessageBox.Show(this, UccUtils.GetString("AutoUpdateMessageDownloadIncomplete"),
                    UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // ask user on installation
            if (XtraMessageBox.Show(this, UccUtils.GetString("AutoUpdateMessageDownloadAvailable"),
                UccUtils.GetString("ApplicationName"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // start update
            if (!m_updateChecker.InstallUpdate(updateInfo, localPath))
            {
                XtraMessageBox.Show(this, UccUtils.GetString("AutoUpdateMessageStartingUpdateFailed"),
                    UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            m_logger.Info("Terminate client because of update");
            ForceLogoutAndCloseApplication();
        }

        /// <summary>
        /// The call manager shows the local channel as encrypted only when both certificate info
        /// and host info are non-empty. Without a call manager widget, the event is ignored.
        /// </summary>
        private void UpdateTlsState(UccTlsStateChangedEvent tlsStateEvent)
        {
            if (dockPanelArea.CallManagerWidget == null)
            {
                return;
            }

            dockPanelArea.CallManagerWidget.LocalChannelIsEncrypted = !string.IsNullOrEmpty(tlsStateEvent.CertificateInfo) && !string.IsNullOrEmpty(tlsStateEvent.HostInfo);
        }

        internal bool UciConnected
        {
            get { return m_uciConnected; }
        }

        /// <summary>
        /// True only while UCI is connected and the user's own telephony state is not Unavailable.
        /// </summary>
        internal bool TelephonyConnected
        {
            get { return m_uciConnected && m_ownTelephonyState != UccTelephonyUserState.Unavailable; }
        }

        internal bool SipConnected
        {
            get { return m_sipConnected; }
        }

        private void UpdateServerConnectionStatus(string statusMessage)
        {
            if (widgetQuickAccessBar == null)
            {
                return;
            }

            if (widgetQuickAccessBar.OwnPresenceWidget == null)
            {
                return;
            }

            widgetQuickAccessBar.OwnPresenceWidget.ConnectionStateMessage = statusMessage;
        }

        /// <summary>
        /// Reads TelephonyConnected before storing the new state, so PropertyChanged fires only
        /// when the derived value actually flips. Example: while UCI is connected, moving from
        /// Unavailable to any other state flips it from false to true and raises the event. The
        /// state is stored even when the presence widget is missing.
        /// </summary>
        private void UpdateOwnPresenceState(UccTelephonyUserState ownTelephonyState, string ownAvatarHash,
            string ownName, bool doNotDisturb, bool redirectAlways)
        {
            var wasTelephonyConnected = TelephonyConnected;
            m_ownTelephonyState = ownTelephonyState;
            PreventScreensaverDuringCall();
            if (wasTelephonyConnected != TelephonyConnected)
            {
                OnPropertyChanged("TelephonyConnected");
            }

            if (widgetQuickAccessBar?.OwnPresenceWidget == null)
            {
                return;
            }
            widgetQuickAccessBar.OwnPresenceWidget.OwnTelephonyState = ownTelephonyState;
            widgetQuickAccessBar.OwnPresenceWidget.AvatarHash = ownAvatarHash;
            widgetQuickAccessBar.OwnPresenceWidget.OwnName = ownName;
            widgetQuickAccessBar.OwnPresenceWidget.DoNotDisturb = doNotDisturb;
            widgetQuickAccessBar.OwnPresenceWidget.RedirectAlways = redirectAlways;
            // The layout is recalculated after all five values are set, because the name, avatar
            // or flags can change the widget's size.
            widgetQuickAccessBar.CalculateLayout();
        }

        /// <summary>
        /// Public entry point for callers on other threads; the dialog work is queued onto the
        /// form's thread.
        /// </summary>
        public void OnPrintToFaxDialogAsync(string calledAddress, string faxId, string textFile,
            List<string> pdfFiles, bool deletePdfAfterSent)
        {
            BeginInvoke(new MethodInvoker(() =>
                OnPrintToFaxDialog(calledAddress, faxId, textFile, pdfFiles, deletePdfAfterSent)));
        }

        /// <summary>
        /// Sets the UI and formatting cultures of the current thread from the settings before any
        /// text is shown. The thread-name check only logs an error and does not stop execution.
        /// </summary>
        public void OnPrintToFaxDialog(string calledAddress, string faxId, string textFile,
            List<string> pdfFiles, bool deletePdfAfterSent)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(UcClient.Properties.Settings.Default.LanguageCodeUI);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(UcClient.Properties.Settings.Default.LanguageCodeTimeAndDate);

            if (Thread.CurrentThread.Name != "MainGUI")
            {
                m_logger.Error("This code must execute on the main GUI thread");
            }

            if (!m_uciConnected)
            {
                // A new TopMost form is used as owner so the error appears in front of other
                // windows. The client is then shown and activated, so the user can log in.
                XtraMessageBox.Show(new Form { TopMost = true }, UccUtils.GetString("MessageErrorFaxFailedNotLoggedIn"), 
                    UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ShowClient();
                Activate();
                return;
            }

            // TopMost is suspended while the send-fax dialog runs and restored to its previous
            // value afterwards.
            var oldStateForTopMost = TopMost;
            TopMost = false;
            FaxQueue.ShowSendFaxDialog(calledAddress, faxId, textFile, pdfFiles, deletePdfAfterSent);
            TopMost = oldStateForTopMost;
        }

        /// <summary>
        /// Queues the serial-fax request onto the form's thread.
        /// </summary>
        private void OnSendSerialFaxAsync(string serialFaxInputFile, string serialFaxOutputFile, bool deletePdfAfterSent, int countOfConcurrentSerialFaxes)
        {
            BeginInvoke(new MethodInvoker(() => OnSendSerialFax(serialFaxInputFile, serialFaxOutputFile, deletePdfAfterSent, countOfConcurrentSerialFaxes)));
        }

        /// <summary>
        /// As with the fax dialog, a wrong thread is only logged. All arguments, including the
        /// concurrency count, go unchanged to FaxQueue.
        /// </summary>
        private void OnSendSerialFax(string serialFaxInputFile, string serialFaxOutputFile, bool deletePdfAfterSent, int countOfConcurrentSerialFaxes)
        {
            if (Thread.CurrentThread.Name != "MainGUI")
            {
                m_logger.Error("This code must execute on the main GUI thread");
            }

            FaxQueue.SendSerialFax(serialFaxInputFile, serialFaxOutputFile, deletePdfAfterSent, countOfConcurrentSerialFaxes);
        }

        /// <summary>
        /// Passes the meeting id straight to the controller without any thread or connection
        /// checks.
        /// </summary>
        private void OnLaunchNeonApp(string meetingId)
        {
            m_neonController.LaunchNeonApp(meetingId);
        }

        /// <summary>
        /// TopMost is suspended while the file picker is open. Only an OK result sends the chosen
        /// file to the given jabber id. Errors in picking or sending are logged and not shown to
        /// the user.
        /// </summary>
        public void SendFile(string jabberId)
        {
            try
            {
                var dlgOpenFile = new OpenFileDialog();
                var oldStateForTopMost = TopMost;
                TopMost = false;
                var openFileResult = dlgOpenFile.ShowDialog();
                TopMost = oldStateForTopMost;
                if (openFileResult != DialogResult.OK)
                {
                    return;
                }
                _serverConnection.SendFile(jabberId, dlgOpenFile.FileName, string.Empty, false);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Error selecting or sending file.", ex);
            }
        }

        /// <summary>
        /// Allowed when RequestPermissionIfRequired returns true. Otherwise it returns false and,
        /// only when needFeedback is set, shows an information box.
        /// </summary>
        public bool IsInstantMessagingSendFileAllowed(bool needFeedback)
        {
            if (_serverConnection.RequestPermissionIfRequired("instant_messaging_send_file"))
            {
                return true;
            }
            if (needFeedback)
            {
                XtraMessageBox.Show(this, UccUtils.GetString("InformationMessageInstantMessagingSendFile"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return false;
        }

        /// <summary>
        /// Three states: no widget adds the panel, a visible panel is closed, and a hidden panel is
        /// shown again. No permission check applies here.
        /// </summary>
        public void OnShowCallManagerToggle()
        {
            if (dockPanelArea.CallManagerWidget == null)
            {
                AddPanel(WidgetTypes.WidgetCallManager);
            }
            else if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.CallManagerWidget))
            {
                ClosePanel(WidgetTypes.WidgetCallManager);
            }
            else
            {
                ShowPanel(WidgetTypes.WidgetCallManager, true);
            }
            UpdateWindowMenuCheckState();
        }

        /// <summary>
        /// Permission is checked when adding or re-showing the panel but not when closing it. A
        /// refusal returns before the window-menu check state is refreshed.
        /// </summary>
        public void OnShowAddressbookToggle()
        {
            if (dockPanelArea.AddressbookWidget == null)
            {
                if (!_serverConnection.IsPermissionGranted("addressbook"))
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionAddressbook"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                AddPanel(WidgetTypes.WidgetAddressbook);
            }
            else if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.AddressbookWidget))
            {
                ClosePanel(WidgetTypes.WidgetAddressbook);
            }
            else
            {
                if (!_serverConnection.IsPermissionGranted("addressbook"))
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionAddressbook"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ShowPanel(WidgetTypes.WidgetAddressbook, true);
                // Reloads after re-showing, so a hidden address book does not keep showing stale
                // entries.
                dockPanelArea.AddressbookWidget.ReloadAddressbook();
            }
            UpdateWindowMenuCheckState();
        }

        /// <summary>
        /// Same toggle as the address book, gated by the "quickdial" permission, without a reload.
        /// </summary>
        public void OnShowFunctionKeysToggle()
        {
            if (dockPanelArea.FunctionKeysWidget == null)
            {
                if (!_serverConnection.IsPermissionGranted("quickdial"))
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionFunctionKeys"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                AddPanel(WidgetTypes.WidgetFunctionKeys);
            }
            else if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.FunctionKeysWidget))
            {
                ClosePanel(WidgetTypes.WidgetFunctionKeys);
            }
            else
            {
                if (!_serverConnection.IsPermissionGranted("quickdial"))
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionFunctionKeys"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ShowPanel(WidgetTypes.WidgetFunctionKeys, true);
            }
            UpdateWindowMenuCheckState();
        }

        /// <summary>
        /// Unread messages override both permission and visibility. With any new messages, the
        /// toggle always shows the chat on the most recent tab and never closes it. Example: a
        /// visible chat panel with 3 unread messages stays open and jumps to the newest
        /// conversation.
        /// </summary>
        public void OnShowChatToggle()
        {
            if (dockPanelArea.ChatPanelWidget == null)
            {
                if (_serverConnection.IsInstantMessagingAllowed || widgetQuickAccessBar.WindowsWidget.CountNewChatMessages != 0)
                {
                    // show tab in most recent user mode
                    ShowChatManager(true, true);
                }
                else
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionChat"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            else if (widgetQuickAccessBar.WindowsWidget.CountNewChatMessages != 0)
            {
                // when new messages are available do always show the most recent chat on "toggle chat"
                ShowChatManager(true, true);
            }
            else if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.ChatPanelWidget))
            {
                ClosePanel(WidgetTypes.WidgetChatManager);
            }
            else
            {
                if (!_serverConnection.IsInstantMessagingAllowed)
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionChat"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // if chat window is shown without user selection maybe a button (no chat window for current user) was pressed so jump back to current user
                ShowChatManager(true, true);
            }

            UpdateWindowMenuCheckState();
        }

        /// <summary>
        /// Adds the panel or shows the existing one, then optionally brings its parent form
        /// forward, then optionally selects the tab with the newest message. The last step is
        /// skipped if the widget is still null.
        /// </summary>
        public void ShowChatManager(bool showParentForm, bool showChatTabForMostRecentMessage)
        {
            if (dockPanelArea.ChatPanelWidget == null)
            {
                AddPanel(WidgetTypes.WidgetChatManager);
            }
            else
            {
                ShowPanel(WidgetTypes.WidgetChatManager, true);
            }
            UpdateWindowMenuCheckState();

            if (showParentForm)
            {
                ShowWidgetAndItsParentForm(dockPanelArea.ChatPanelWidget, true);
            }

            if (!showChatTabForMostRecentMessage)
            {
                return;
            }
            dockPanelArea.ChatPanelWidget?.ShowChatTabForMostRecentMessageAndScrollToLastMessage();
        }

        /// <summary>
        /// No permission check: chat history can always be added, closed or shown.
        /// </summary>
        public void OnShowChatHistoryToggle()
        {
            if (dockPanelArea.ChatHistoryWidget == null)
            {
                AddPanel(WidgetTypes.WidgetChatHistory);
            }
            else if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.ChatHistoryWidget))
            {
                ClosePanel(WidgetTypes.WidgetChatHistory);
            }
            else
            {
                ShowPanel(WidgetTypes.WidgetChatHistory, true);
            }

            UpdateWindowMenuCheckState();
        }

        /// <summary>
        /// Toggle gated by the "redirection" permission, checked before adding or re-showing.
        /// </summary>
        public void OnShowRedirectionsToggle()
        {
            if (dockPanelArea.RedirectionsWidget == null)
            {
                if (_serverConnection.IsPermissionGranted("redirection") == false)
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionRedirections"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                AddPanel(WidgetTypes.WidgetRedirections);
            }
            else if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.RedirectionsWidget))
            {
                ClosePanel(WidgetTypes.WidgetRedirections);
            }
            else
            {
                if (_serverConnection.IsPermissionGranted("redirection") == false)
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionRedirections"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ShowPanel(WidgetTypes.WidgetRedirections, true);
            }
            UpdateWindowMenuCheckState();
        }

        /// <summary>
        /// Toggle gated by the "ifmc" permission, checked before adding or re-showing.
        /// </summary>
        public void OnShowIFmcToggle()
        {
            if (dockPanelArea.FmcPhoneListWidget == null)
            {
                if (_serverConnection.IsPermissionGranted("ifmc") == false)
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionIfmc"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                AddPanel(WidgetTypes.WidgetIFmc);
            }
            else if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.FmcPhoneListWidget))
            {
                ClosePanel(WidgetTypes.WidgetIFmc);
            }
            else
            {
                if (_serverConnection.IsPermissionGranted("ifmc") == false)
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionIfmc"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ShowPanel(WidgetTypes.WidgetIFmc, true);
            }
            UpdateWindowMenuCheckState();
        }

        public bool HasChatHistory(string jabberId)
        {
            return _serverConnection.HasChatHistory(jabberId);
        }

        /// <summary>
        /// The widget is checked again after AddPanel; if it is still null, the history for the
        /// jabber id is not shown.
        /// </summary>
        public void ShowChatHistory(string jabberId)
        {
            if (dockPanelArea.ChatHistoryWidget == null)
            {
                AddPanel(WidgetTypes.WidgetChatHistory);
            }
            else
            {
                ShowPanel(WidgetTypes.WidgetChatHistory, true);
            }
            UpdateWindowMenuCheckState();
            if (dockPanelArea.ChatHistoryWidget == null)
            {
                return;
            }
            dockPanelArea.ChatHistoryWidget.ShowHistoryForJabberId(jabberId);
        }

        /// <summary>
        /// Toggle gated by the "calllist" permission, checked before adding or re-showing.
        /// </summary>
        public void OnShowCallListToggle()
        {
            if (dockPanelArea.CallListWidget == null)
            {
                if (_serverConnection.IsPermissionGranted("calllist") == false)
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionCallList"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                AddPanel(WidgetTypes.WidgetCallList);
            }
            else if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.CallListWidget))
            {
                ClosePanel(WidgetTypes.WidgetCallList);
            }
            else
            {
                if (_serverConnection.IsPermissionGranted("calllist") == false)
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionCallList"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ShowPanel(WidgetTypes.WidgetCallList, true);
            }
            UpdateWindowMenuCheckState();
        }

        /// <summary>
        /// Toggle gated by the "fax" permission, checked before adding or re-showing.
        /// </summary>
        public void OnShowFaxListToggle()
        {
            if (dockPanelArea.FaxListWidget == null)
            {
                if (_serverConnection.IsPermissionGranted("fax") == false)
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionFax"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                AddPanel(WidgetTypes.WidgetFaxList);
            }
            else if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.FaxListWidget))
            {
                ClosePanel(WidgetTypes.WidgetFaxList);
            }
            else
            {
                if (_serverConnection.IsPermissionGranted("fax") == false)
                {
                    XtraMessageBox.Show(this, UccUtils.GetString("MessageMissingPermissionFax"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ShowPanel(WidgetTypes.WidgetFaxList, true);
            }
            UpdateWindowMenuCheckState();
        }
    }
}
