/*
 * Drives the main window through its lifetime and routes outside events into the client. On first
 * show it lays out the menu, quick access bar and dock area and applies the start-up window
 * settings. On closing it asks for confirmation, then saves window geometry, column widths and
 * layouts, logs out and detaches handlers; after the close it disposes the connection and starts a
 * timer that kills the process. WndProc turns registered window messages, hotkeys, session-end and
 * device-change messages into calls on the server connection or widgets. SystemEvents power and
 * session-switch callbacks are re-posted to the form's thread, where they drive automatic
 * login/logout and the m_consoleConnected flag. The AddPanel and Show...Panel methods either
 * create a widget for a WidgetTypes value and hand it to dockPanelArea, or find an existing one
 * and bring its panel forward.
 */
using AudioDeviceUtil;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using NLog;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using UccAPI;

namespace UcClient
{
    public partial class FormMain
        : DevExpress.XtraEditors.XtraForm, INotifyPropertyChanged

    {
        /// <summary>
        /// Runs when the form is first displayed, so ClientRectangle and the menu bar control have
        /// real sizes for CalculateLayout. Maximizing is applied directly here, but minimizing is
        /// left to launchMinimizedTimer rather than done in this handler.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            // Must run before CalculateLayout, so the layout below is computed on the size the
            // window ends up with.
            DoMinimalResizeAsWorkaroundForFlickeringSdlVideo();

            CalculateLayout();

            if (UcClient.Properties.Settings.Default.StartFullscreen)
            {
                WindowState = FormWindowState.Maximized;
            }

            if (UcClient.Properties.Settings.Default.StartMinimized)
            {
                m_logger.Trace("Start minimized -> start timer for delayed minimization");

                launchMinimizedTimer.Start();
            }
        }

        /// <summary>
        /// Posts the change through BeginInvoke, so it can be called from any thread and returns
        /// before the cursor actually changes. BeginInvoke needs the form's window handle to exist.
        /// </summary>
        internal void ShowWaitCursor(bool useWaitCursor)
        {
            BeginInvoke((MethodInvoker)delegate
            {
                UseWaitCursor = useWaitCursor;
            });
        }

        /// <summary>
        /// Shrinks the width by one pixel and then restores the saved size, so the window goes
        /// through two resizes and ends where it started. For example, a 1024x768 form goes to
        /// 1023x768 and then back to 1024x768.
        /// </summary>
        void DoMinimalResizeAsWorkaroundForFlickeringSdlVideo()
        {
            Size size = this.Size;

            Width -= 1;

            Size = size;
        }

        /// <summary>
        /// Stacks the controls vertically: the quick access bar sits one pixel below the main menu,
        /// and the dock area sits one pixel below the bar and fills the remaining client height. It
        /// also raises MinimumSize so the bar's minimum size, the window frame and the menu always
        /// fit. Any exception is swallowed, so a failed layout leaves the previous positions in
        /// place.
        /// </summary>
        internal void CalculateLayout()
        {
            try
            {
                Rectangle rcClient = this.ClientRectangle;
                // With no client height there is nothing to lay out, and the dock area height
                // computed below would come out zero or negative.
                if (rcClient.Height <= 0)
                {
                    return;
                }

                if (!(barMainMenu is null))
                {
                    var mainMenu = barMainMenu.GetBarControl();
                    if (!(mainMenu is null))
                    {
                        Size sizeMenu = mainMenu.Size;

                        // The y offset is the menu height plus a one-pixel gap; for example, a
                        // 24-pixel menu puts the bar at y = 25.
                        widgetQuickAccessBar.Location = new Point(0, sizeMenu.Height + 1);
                        widgetQuickAccessBar.Width = rcClient.Width;
                        // Called after the new width is set and before the bar's minimum size is
                        // read below.
                        widgetQuickAccessBar.CalculateLayout();

                        {
                            Size minimumSize = widgetQuickAccessBar.GetMinimumSize();

                            // Frame width and height are the window size minus the client size;
                            // the menu height and the gap are added to the height because the bar
                            // sits below the menu. Example: window 1000x700, client 984x661, menu
                            // 24, bar minimum 300x40 gives MinimumSize 316x(40 + 39 + 25) =
                            // 316x104.
                            int moreWidthNeeded = this.Width - rcClient.Width;
                            int moreHeightNeeded = (this.Height - rcClient.Height) +
                                                   sizeMenu.Height + 1;

                            MinimumSize = new Size(minimumSize.Width + moreWidthNeeded,
                                                   minimumSize.Height + moreHeightNeeded);
                        }

                        // Dock area y = menu height + 1 + bar height + 1; with a 24-pixel menu and
                        // a 40-pixel bar that is 66, and the height becomes the client height
                        // minus 66, e.g. 661 - 66 = 595.
                        dockPanelArea.Location = new Point(0, (sizeMenu.Height + 1) +
                                                          widgetQuickAccessBar.Height + 1);
                        dockPanelArea.Width = rcClient.Width;
                        dockPanelArea.Height = rcClient.Height - dockPanelArea.Location.Y;
                        dockPanelArea.CalculateLayout();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The order of teardown matters here. The confirmation check runs before anything is saved
        /// or unhooked, so a cancelled close leaves the client fully working. Past that check, the
        /// handler saves state, notifies ClientShuttingDown subscribers, logs out and detaches
        /// system and connection handlers. Errors inside each try block are logged, and teardown
        /// continues.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_logger.Trace("Reason: {0}", e.CloseReason);

            try
            {
                // Any open dropdown is closed before the confirmation box can appear; if this
                // fails, the error is only logged and closing goes on.
                CloseDropDownList();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            // The question is asked only for a close the user started that did not come through
            // ForceLogoutAndCloseApplication, which sets m_quitAppRequested. Closes from Windows
            // shutdown, the task manager or Application.Exit skip it.
            if (!m_quitAppRequested &&
                (e.CloseReason == CloseReason.UserClosing) &&
                !AskUserForQuitClientConfirmation())
            {
                e.Cancel = true;
                return;
            }

            try
            {
                // Hide the tray icon:
                notifyIconMain.Visible = false;

                // Stop Timers:
                timerGarbageCollector.Stop();
                // A nonzero cookie means a class object was registered with COM; revoking it tells
                // COM that the object is no longer available.
                if (m_cookieSimpleObj != 0)
                {
                    COMNative.CoRevokeClassObject(m_cookieSimpleObj);
                }

                // Store Size and Location:
                if (WindowState == FormWindowState.Minimized)
                {
                    // While minimized, Location and Size describe the iconic window rather than
                    // the normal one, so RestoreBounds is stored to reopen at the normal position
                    // and size.
                    UcClient.Properties.Settings.Default.Location = this.RestoreBounds.Location;
                    UcClient.Properties.Settings.Default.Size = this.RestoreBounds.Size;
                }
                else
                {
                    UcClient.Properties.Settings.Default.Location = this.Location;
                    UcClient.Properties.Settings.Default.Size = this.Size;
                }
                // The DPI is stored next to the pixel size, so the size can later be read against
                // the DPI it was taken at.
                UcClient.Properties.Settings.Default.SizeDpi = this.DeviceDpi;
                // StartFullscreen becomes true if the form is maximized now or m_wasMaximized is
                // set; FormMain_Shown reads it back on the next start.
                UcClient.Properties.Settings.Default.StartFullscreen = m_wasMaximized ||
                    (WindowState == FormWindowState.Maximized);

                // Each list widget may be absent, hence the null-conditional calls; they run
                // before the SaveSettings calls that follow.
                dockPanelArea.CallListWidget?.GetColumnWidths();
                dockPanelArea.VoicemailListWidget?.GetColumnWidths();
                dockPanelArea.FaxListWidget?.GetColumnWidths();
                dockPanelArea.AddressbookWidget?.GetColumnWidths();

                SaveSettings();
                dockPanelArea.SavePanelLayout();
                SaveWebLinks();
                SaveHotkeySettings();
                SaveSettings();

                // If any earlier save in this block throws, the rest of the block, including the
                // redial list and the saved settings, is skipped and the error is only logged.
                _serverConnection.PhoneClient.SaveRedialList();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            // Subscribers are notified after state is saved and before logout, while
            // _serverConnection has not yet been disposed; that happens in FormMain_FormClosed.
            SendClientShuttingDownEvent();

            // These shutdown steps run whatever the outcome of the save block above.
            RegisterImOfficeIntegration(false);

            RemoveSendToLink();

            // Logout runs before the event handlers are removed in the next block.
            ManualLogout();

            try
            {
                // Removing the hotkeys and subscriptions stops WM_HOTKEY messages, UCC events and
                // SystemEvents callbacks from reaching the form during teardown. SystemEvents
                // events are static, so a handler left attached would keep this form referenced.
                KeyboardHelper.UnregisterAllHotkeys();

                UnRegisterInternalHotkeys();

                _serverConnection.EventQueue.RemoveEventHandler(OnUccEvent);

                _serverConnection.PrintToFaxDialogEvent -= OnPrintToFaxDialogAsync;

                SystemEvents.SessionSwitch -= SystemEvents_SessionSwitch;

                SystemEvents.PowerModeChanged -= SystemEvents_PowerModeChanged;

                _serverConnection.StopMouseHook();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            // Disposed last; AskUserForQuitClientConfirmation has already read it at the top of
            // the handler.
            FaxQueue.Dispose();
        }

        /// <summary>
        /// Runs once the close can no longer be cancelled. It releases any display-on request,
        /// disposes the presence controller and the server connection, and starts
        /// selfDestructTimer, whose handler ends the process.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            ResetThreadExecutionState();

            m_autoPresenceController.Dispose();

            _serverConnection.Dispose();

            // Remove CYTEREN from the process list:
            try
            {
                selfDestructTimer.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stops the timer first so it cannot fire again, then kills the current process outright,
        /// which ends any threads still running. Failures are ignored because the application is
        /// already closing.
        /// </summary>
        private void OnSelfDestructTimer_Elapsed(object sender, EventArgs e)
        {
            try
            {
                selfDestructTimer.Stop();
                Process.GetCurrentProcess().Kill();
            }
            catch (Exception)
            {
            }
        }

        private void barButtonItemSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            OnSettingsClick();
        }

        /// <summary>
        /// The question is asked here because ForceLogoutAndCloseApplication sets
        /// m_quitAppRequested, after which FormMain_FormClosing no longer asks.
        /// </summary>
        private void barButtonItemQuit_ItemClick(object sender, ItemClickEventArgs e)
        {
            m_logger.Trace("");
            if (!AskUserForQuitClientConfirmation())
            {
                return;
            }
            ForceLogoutAndCloseApplication();
        }

        /// <summary>
        /// Returns true only when the user answers Yes. No is the default button, so pressing Enter
        /// keeps the client running. When faxes are still queued, a warning text is shown instead,
        /// with literal \n sequences in the resource string turned into line breaks.
        /// </summary>
        bool AskUserForQuitClientConfirmation()
        {
            if (FaxQueue.AreFaxesWaitingInQueue())
            {
                return (XtraMessageBox.Show(this,
                    UccUtils.GetString("MessageQuitClientUnsentFaxesInQueue").Replace(@"\n",
                        Environment.NewLine),
                    UccUtils.GetString("ApplicationName"), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2) == DialogResult.Yes);
            }

            return (XtraMessageBox.Show(this,
                UccUtils.GetString("MessageQuitClient"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes);
        }

        /// <summary>
        /// Logs out and calls Application.Exit, which raises FormClosing on the open forms with
        /// CloseReason.ApplicationExitCall. If any handler cancels the exit, cancelArgs.Cancel
        /// comes back true; the method then sets m_quitAppRequested and calls Close, so
        /// FormMain_FormClosing skips its question.
        /// </summary>
        void ForceLogoutAndCloseApplication()
        {
            // Close any dropdown that may be open:
            CloseDropDownList();

            // Hide the tray icon:
            notifyIconMain.Visible = false;

            System.ComponentModel.CancelEventArgs cancelArgs = new System.ComponentModel.CancelEventArgs();

            try
            {
                // Force logout
                ManualLogout();

                Application.Exit(cancelArgs);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Application.Exit threw an exception.", ex);
            }

            if (cancelArgs.Cancel)
            {
                m_quitAppRequested = true;
                try
                {
                    Close();
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Close() threw an exception.", ex);
                }
            }
        }

        private void barButtonItemTrayShow_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowClient();
        }

        /// <summary>
        /// Only a left double-click acts. While timerSignalNewChatMessages is running, the
        /// double-click opens the chat manager instead of the main window.
        /// </summary>
        private void notifyIconMain_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if (timerSignalNewChatMessages.Enabled)
            {
                ShowChatManager(true, true);
                return;
            }

            ShowClient();
        }

        /// <summary>
        /// On a right-click, disables the tray quit item while any open form is modal, then lets
        /// the own presence widget fill and show the tray popup at the cursor. If enumerating
        /// OpenForms throws, the quit item stays enabled.
        /// </summary>
        private void notifyIconMain_MouseUp(object sender, MouseEventArgs mouseEvent)
        {
            if (mouseEvent.Button != MouseButtons.Right)
            {
                return;
            }

            // If a dialog is open, disable the shutdown menu item.
            bool isDialogOpen = false;
            try
            {
                foreach (object form in System.Windows.Forms.Application.OpenForms)
                {
                    if (((Form)form).Modal == true)
                    {
                        isDialogOpen = true;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            // This is re-evaluated on each right-click, so the item is enabled again once the
            // modal dialog has closed.
            barButtonItemTrayQuit.Enabled = !isDialogOpen;

            // If the quick access bar has no own presence widget, no menu is shown at all.
            widgetQuickAccessBar.OwnPresenceWidget?.AddChatStateCollectionAndShowMenu(popupMenuTrayIcon, barSubItemSetChatState, MousePosition);
        }

        /// <summary>
        /// Windows Forms reads this when the window handle is created, so the style only applies to
        /// handles created after that point.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var parms = base.CreateParams;

                // Turn on WS_EX_COMPOSITED to double-buffer all controls:
                parms.ExStyle |= 0x02000000;

                return parms;
            }
        }

        /// <summary>
        /// The two registered messages and the WM_USER+2 mouse message are handled here and return
        /// without calling the base WndProc. Hotkey, session-end and device-change messages are
        /// acted on and then still passed to base.WndProc. Exceptions from the client's own
        /// handling are logged, so the base call still runs.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                // m_terminationRequest and m_popUpRequest are fields holding runtime message ids,
                // so they are compared here and cannot be case labels in the switch below.
                if (m.Msg == m_terminationRequest)
                {
                    m_logger.Trace("Received termination request WM -> terminate");

                    ForceLogoutAndCloseApplication();

                    return;
                }
                if (m.Msg == m_popUpRequest)
                {
                    ShowClient();

                    return;
                }

                switch (m.Msg)
                {
                    case 0x0402: //WM_USER 0x0400 + 2
                        // wParam carries a button value and lParam a position, both passed as ints
                        // to MouseUpEvent subscribers. Copying the delegate to a local first means
                        // a subscriber removing itself between the null check and the call cannot
                        // cause a null call.
                        int nButton = m.WParam.ToInt32();
                        int nPosition = m.LParam.ToInt32();
                        MouseUpEventHandler callback = MouseUpEvent;
                        callback?.Invoke(nButton, nPosition);
                        return;

                    case 0x0312: // WM_HOTKEY
                        // The hotkey id is in wParam; the cast to short keeps only the low 16 bits
                        // before the comparison with the KeyboardHotkeys values.
                        switch ((short)m.WParam.ToInt32())
                        {
                            case (int)KeyboardHotkeys.DialSelectedString:
                                try
                                {
                                    if (_serverConnection is null)
                                    {
                                        return;
                                    }

                                    m_logger.Trace("Hotkey pressed: Dial selected number");

                                    string selectedString = string.Empty;

                                    // If the foreground window belongs to this process, WM_COPY is
                                    // sent to the focused control so its selection lands in the
                                    // clipboard, and the clipboard is then read back. Otherwise,
                                    // or if nothing was read, GetDialstringFromClipboard is called
                                    // with true, the path the trace ties to other applications.
                                    IntPtr myWindowHandle = Handle;
                                    IntPtr foregroundWindowHandle = InteropUtils.GetForegroundWindow();
                                    int thisApplicationId = Process.GetCurrentProcess().Id;
                                    uint foregroundWindowProcessId;
                                    InteropUtils.GetWindowThreadProcessId(foregroundWindowHandle, out foregroundWindowProcessId);
                                    if (myWindowHandle == foregroundWindowHandle || foregroundWindowProcessId == thisApplicationId)
                                    {
                                        // GetFocus only returns a window attached to the calling
                                        // thread's message queue, which is why it is used only
                                        // when this process owns the foreground.
                                        IntPtr focusHandle = InteropUtils.GetFocus();

                                        if (focusHandle != IntPtr.Zero)
                                        {
                                            InteropUtils.SendMessage(focusHandle,
                                                                     0x0301, // WM_COPY
                                                                     0,
                                                                     0);
                                            m_logger.Trace("Dial selected number");
                                            selectedString = KeyboardHelper.GetDialstringFromClipboard(false);
                                        }
                                    }

                                    if (string.IsNullOrEmpty(selectedString))
                                    {
                                        m_logger.Trace("Dial selected number from 3rd party app (get number via clipboard)");
                                        selectedString = KeyboardHelper.GetDialstringFromClipboard(true);
                                    }

                                    // An empty result ends the hotkey without dialing.
                                    if (string.IsNullOrEmpty(selectedString))
                                    {
                                        m_logger.Trace("No selected text retrieved via clipboard -> ignore");
                                        return;
                                    }

                                    m_logger.Trace("Dial: {0}", selectedString);
                                    _serverConnection.PlaceCallEx(selectedString, UccPhoneNumberSource.IsFromAddressbook, true);
                                }
                                catch (Exception ex)
                                {
                                    m_logger.ErrorException("Dial selected string", ex);
                                }
                                break;
                            case (int)KeyboardHotkeys.DialNumberFromClipboard:
                                try
                                {
                                    m_logger.Trace("Hotkey pressed: Dial number from clipboard");
                                    // The clipboard is read with false here, and is read before
                                    // the connection check.
                                    string dialstring = KeyboardHelper.GetDialstringFromClipboard(false);
                                    if (_serverConnection is null)
                                    {
                                        return;
                                    }
                                    if (string.IsNullOrEmpty(dialstring))
                                    {
                                        m_logger.Trace("No text retrieved via clipboard -> ignore");
                                        return;
                                    }
                                    m_logger.Trace("Dial: {0}", dialstring);
                                    _serverConnection.PlaceCallEx(dialstring, UccPhoneNumberSource.IsFromAddressbook, true);
                                }
                                catch (Exception ex)
                                {
                                    m_logger.ErrorException("Dial number from clipboard", ex);
                                }
                                break;
                            case (int)KeyboardHotkeys.AcceptCall:
                                try
                                {
                                    m_logger.Trace("Hotkey pressed: Accept call");
                                    // The connection decides which call is affected: the longest
                                    // ringing SIP call for accept, the primary call for
                                    // disconnect.
                                    _serverConnection.AcceptLongestRingingSipCall();
                                }
                                catch (Exception ex)
                                {
                                    m_logger.ErrorException("Accept call", ex);
                                }
                                break;
                            case (int)KeyboardHotkeys.DisconnectCall:
                                try
                                {
                                    m_logger.Trace("Hotkey pressed: Disconnect call");
                                    _serverConnection.HangupPrimaryCall();
                                }
                                catch (Exception ex)
                                {
                                    m_logger.ErrorException("Disconnect call", ex);
                                }
                                break;
                            case (int)KeyboardHotkeys.SearchString:
                                try
                                {
                                    m_logger.Trace("Hotkey pressed: Search in BLF");
                                    // Brings the client up, makes the dial widget visible if it
                                    // was hidden, then focuses the widget and its edit field so
                                    // typing goes straight into the search.
                                    ShowClient();
                                    if (!widgetQuickAccessBar.WidgetDialVisible)
                                    {
                                        widgetQuickAccessBar.WidgetDialVisible = true;
                                    }
                                    widgetQuickAccessBar.DialWidget.Focus();
                                    widgetQuickAccessBar.DialWidget.SetFocusToEditField();
                                }
                                catch (Exception ex)
                                {
                                    m_logger.ErrorException("Search in BLF", ex);
                                }
                                break;
                            // This case has no try block of its own; an exception here is caught
                            // by the outer handler around the switch.
                            case (int)KeyboardHotkeys.SetForegroundWindowOnFakeHotKey:
                                HandleSetForegroundWindowOnFakeHotkey();
                                break;
                            default:
                                break;
                        }
                        break;

                    case 0x0016: // WM_ENDSESSION
                        m_logger.Trace("WM_ENDSESSION, wParam = {0}", m.WParam.ToInt32());

                        // A zero wParam leaves the client logged in. AutomaticLogout gets false
                        // here, as for SessionLogoff, while suspend and disconnects pass true.
                        if (m.WParam.ToInt32() != 0)
                        {
                            // The session is ending: "The WParam value identifies whether the session is ending."
                            AutomaticLogout(false);
                        }
                        break;

                    case 0x0219: // WM_DEVICECHANGE = 537 = 0x0219
                        // Device changes are ignored while the console is disconnected or the
                        // computer is locked. SessionUnlock and the connect cases start the same
                        // timer, so changes made in the meantime are picked up then.
                        if (m_consoleConnected && !m_autoPresenceController.IsComputerLocked)
                        {
                            m_logger.Trace("WM_DEVICECHANGE");
                            StartDeviceChangedTimerWhenNotRunningOnTerminalServer();
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            try
            {
                // base.WndProc runs for every message not returned early above, even if the
                // client's own handling threw. A PanelLayoutCorruptException raised during default
                // processing is logged separately.
                base.WndProc(ref m);
            }
            catch (PanelLayoutCorruptException plce)
            {
                m_logger.ErrorException("Could not load pnael layout. Layout file or skin is corrupt", plce);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Calling base WndProc threw an exception.", ex);
            }
        }

        #region Audio device handler
        /// <summary>
        /// Only a change of default device triggers work, which is posted with BeginInvoke onto the
        /// form's thread; every other reason is only logged.
        /// </summary>
        void OnAudioDeviceManagerEvent(object sender, AudioDeviceNotificationEventArgs e)
        {
            try
            {
                m_logger.Trace(string.Format("Device: {0}, Reason: {1}, State: {2}", e.DeviceId, e.Reason, e.State));

                switch (e.Reason)
                {
                    case AudioDeviceNotificationEventType.DefaultDeviceChanged:
                        m_logger.Trace("Default audio device changed");

                        BeginInvoke(new System.Action(StartDeviceChangedTimerWhenNotRunningOnTerminalServer));
                        break;

                    case AudioDeviceNotificationEventType.DeviceCreated:
                        break;
                    case AudioDeviceNotificationEventType.DeviceStateChanged:
                        break;
                    case AudioDeviceNotificationEventType.DeviceRemoved:
                        break;
                    case AudioDeviceNotificationEventType.DevicePropertyChanged:
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }
        #endregion

        /// <summary>
        /// Logs a warning when not raised on the thread named MainGUI, then hands
        /// OnPowerModeChanged to a task that posts it with BeginInvoke, so the SystemEvents
        /// callback returns at once. The handler therefore always runs later on the form's thread,
        /// after this method has returned.
        /// </summary>
        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            /* Note:
             * On Windows 10, some messages are not being posted to the window procedure
             * of the main UI thread. This was confirmed by using Visual Studio Just-MyCode 
             * analysis. 
             * Therefore, this event handler should be registered on the main UI thread.
             * Do so on the SystemEvents.UserPreferenceChanged event.
             */

            if (Thread.CurrentThread.Name != "MainGUI")
            {
                m_logger.Warn("PowerModeChanged not received on the main GUI thread");
            }

            m_logger.Trace("Mode: {0}", e.Mode);

            Task.Factory.StartNew(() =>
            {
                try
                {
                    // BeginInvoke throws once the form's handle is gone; that exception is logged
                    // here instead of being lost inside the task.
                    BeginInvoke(new System.Action(() => OnPowerModeChanged(e)));
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("OnPowerModeChanged", ex);
                }
            });

            m_logger.Trace("Enqueued async handler");
        }

        /// <summary>
        /// On resume, the device check is restarted and the client logs in again; on suspend, it
        /// logs out with true. Other modes only reach the trace lines.
        /// </summary>
        void OnPowerModeChanged(PowerModeChangedEventArgs e)
        {
            if (Thread.CurrentThread.Name != "MainGUI")
            {
                m_logger.Error("This code must execute on the main GUI thread");
            }

            m_logger.Trace("Mode: {0}", e.Mode);

            switch (e.Mode)
            {
                case PowerModes.Resume:
                    m_logger.Trace("Power resume");
                    StartDeviceChangedTimerWhenNotRunningOnTerminalServer();
                    AutomaticLogin();
                    break;
                case PowerModes.Suspend:
                    m_logger.Trace("Power suspend");
                    AutomaticLogout(true);
                    break;
            }

            m_logger.Trace("Done mode: {0}", e.Mode);
        }

        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            /* Note:
             * On Windows 10, some messages are not being posted to the window procedure
             * of the main UI thread. This was confirmed by using Visual Studio Just-MyCode 
             * analysis. 
             * Therefore, this event handler should be registered on the main UI thread.
             * Do so on the SystemEvents.UserPreferenceChanged event.
             */

            if (Thread.CurrentThread.Name != "MainGUI")
            {
                m_logger.Warn("SessionSwitch not received on the main GUI thread");
            }

            m_logger.Trace("Reason: {0}", e.Reason);

            Task.Factory.StartNew(() =>
            {
                try
                {
                    BeginInvoke(new System.Action(() => OnSessionSwitch(e)));
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("OnSessionSwitch", ex);
                }
            });

            m_logger.Trace("Enqueued async handler");
        }

        /// <summary>
        /// m_consoleConnected tracks whether a console or remote display is attached to this
        /// session. A connect acts only if the flag was false, so a repeated connect neither
        /// unpauses the queue nor logs in twice; a disconnect pauses the event queue and logs out
        /// with true. Logon sets the flag without logging in, and logoff logs out with false before
        /// clearing it. Lock and unlock only feed the presence controller, and unlock also rechecks
        /// devices and surfaces unseen chats.
        /// </summary>
        void OnSessionSwitch(SessionSwitchEventArgs e)
        {
            if (Thread.CurrentThread.Name != "MainGUI")
            {
                m_logger.Error("This code must execute on the main GUI thread");
            }

            m_logger.Trace("Reason: {0}", e.Reason);

            switch (e.Reason)
            {
                case SessionSwitchReason.ConsoleConnect:
                    m_logger.Trace("ConsoleConnect");
                    if (!m_consoleConnected)
                    {
                        m_consoleConnected = true;
                        _serverConnection.PauseEventQueue(false);
                        StartDeviceChangedTimerWhenNotRunningOnTerminalServer();
                        AutomaticLogin();
                    }
                    break;
                case SessionSwitchReason.ConsoleDisconnect:
                    m_logger.Trace("ConsoleDisconnect");
                    m_consoleConnected = false;
                    _serverConnection.PauseEventQueue(true);
                    AutomaticLogout(true);
                    break;
                case SessionSwitchReason.RemoteConnect:
                    m_logger.Trace("RemoteConnect");
                    if (!m_consoleConnected)
                    {
                        m_consoleConnected = true;
                        _serverConnection.PauseEventQueue(false);
                        StartDeviceChangedTimerWhenNotRunningOnTerminalServer();
                        AutomaticLogin();
                    }
                    break;
                case SessionSwitchReason.RemoteDisconnect:
                    m_logger.Trace("RemoteDisconnect");
                    m_consoleConnected = false;
                    _serverConnection.PauseEventQueue(true);
                    AutomaticLogout(true);
                    break;
                case SessionSwitchReason.SessionLogon:
                    m_logger.Trace("SessionLogon");
                    m_consoleConnected = true;
                    StartDeviceChangedTimerWhenNotRunningOnTerminalServer();
                    break;
                case SessionSwitchReason.SessionLogoff:
                    m_logger.Trace("SessionLogoff");
                    AutomaticLogout(false);
                    m_consoleConnected = false;
                    break;
                case SessionSwitchReason.SessionLock:
                    m_logger.Trace("SessionLock");
                    m_autoPresenceController.OnComputerLocked(true);
                    break;
                case SessionSwitchReason.SessionUnlock:
                    m_logger.Trace("SessionUnlock");
                    StartDeviceChangedTimerWhenNotRunningOnTerminalServer();
                    m_autoPresenceController.OnComputerLocked(false);
                    ShowAndFlashWindowWhenUnseenChatMessagesAreAvailable();
                    break;
                default:
                    break;
            }

            m_logger.Trace("Done reason: {0}", e.Reason);
        }

        /// <summary>
        /// Only the Active telephony state asks Windows to keep the display on; every other state
        /// releases that request. m_isPreventingPowerSafe makes a repeated call with the same
        /// outcome a no-op, so SetThreadExecutionState is called only on changes.
        /// </summary>
        void PreventScreensaverDuringCall()
        {
            bool shouldPreventPowerSafe = false;

            switch (m_ownTelephonyState)
            {
                case UccTelephonyUserState.Active:
                    shouldPreventPowerSafe = true;
                    break;

                case UccTelephonyUserState.Available:
                case UccTelephonyUserState.Ringing:
                default:
                    shouldPreventPowerSafe = false;
                    break;
            }

            if (shouldPreventPowerSafe == m_isPreventingPowerSafe)
            {
                return;
            }

            m_logger.Trace("Prevent power safe: {0}", shouldPreventPowerSafe);

            try
            {
                // The flag is updated before the API call, so a call that fails is not retried for
                // the same state.
                m_isPreventingPowerSafe = shouldPreventPowerSafe;

                // ES_CONTINUOUS on its own clears an earlier display request. Combined with
                // ES_DISPLAY_REQUIRED, it keeps the display on until the next call changes it.
                InteropUtils.EXECUTION_STATE execution_state = InteropUtils.EXECUTION_STATE.ES_CONTINUOUS;

                if (shouldPreventPowerSafe)
                {
                    execution_state |= InteropUtils.EXECUTION_STATE.ES_DISPLAY_REQUIRED;
                }

                InteropUtils.SetThreadExecutionState(execution_state);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Called from FormMain_FormClosed to drop a display request that is still active at exit;
        /// does nothing when none is active.
        /// </summary>
        void ResetThreadExecutionState()
        {
            if (!m_isPreventingPowerSafe)
            {
                return;
            }

            try
            {
                m_isPreventingPowerSafe = false;
                InteropUtils.SetThreadExecutionState(InteropUtils.EXECUTION_STATE.ES_CONTINUOUS);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        #region Events and Methods Section
        /// <summary>
        /// Raises PropertyChanged for INotifyPropertyChanged binding; the string overload wraps the
        /// property name in new event args.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null) PropertyChanged(this, e);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Both events are raised synchronously on the caller's thread with empty EventArgs, using
        /// a local copy of the handler.
        /// </summary>
        protected void SendConnectionStateChangedEvent()
        {
            EventHandler handler = ConnectionStateChanged;
            handler?.Invoke(this, new EventArgs());
        }

        protected void SendClientShuttingDownEvent()
        {
            EventHandler handler = ClientShuttingDown;
            handler?.Invoke(this, new EventArgs());
        }
        #endregion

        /// <summary>
        /// Builds a new widget for the panel type with the server connection, bar manager and this
        /// form; the fax list also gets FaxQueue. Types that need extra data, such as IQueue,
        /// Doorline and WebBrowser, go through the other overloads.
        /// </summary>
        public void AddPanel(WidgetTypes panelContentType)
        {
            DevExpress.XtraEditors.XtraUserControl widget = null;
            switch (panelContentType)
            {
                case WidgetTypes.WidgetFunctionKeys:
                    widget = new WidgetFunctionKeys(_serverConnection, barManager, this);
                    break;
                case WidgetTypes.WidgetCallManager:
                    widget = new WidgetCallmanager(_serverConnection, barManager, this);
                    break;
                case WidgetTypes.WidgetAddressbook:
                    widget = new WidgetAddressbook(_serverConnection, barManager, this);
                    break;
                case WidgetTypes.WidgetChatManager:
                    widget = new WidgetChatManager(_serverConnection, barManager, this);
                    break;
                case WidgetTypes.WidgetChatHistory:
                    widget = new WidgetChatHistory(_serverConnection, barManager, this);
                    break;
                case WidgetTypes.WidgetRedirections:
                    widget = new WidgetRedirections(_serverConnection, barManager, this);
                    break;
                case WidgetTypes.WidgetIFmc:
                    widget = new WidgetFmcPhoneList(_serverConnection, barManager, this);
                    break;
                case WidgetTypes.WidgetCallList:
                    widget = new WidgetCallList(_serverConnection, barManager, this);
                    break;
                case WidgetTypes.WidgetVoicemailList:
                    widget = new WidgetVoicemailList(_serverConnection, barManager, this);
                    break;
                case WidgetTypes.WidgetFaxList:
                    widget = new WidgetFaxList(_serverConnection, barManager, this, FaxQueue);
                    break;
                case WidgetTypes.WidgetConferences:
                    widget = new WidgetConferences(_serverConnection, barManager, this);
                    break;
                default:
                    break;
            }
            dockPanelArea.AddNewPanelForWidget(widget);
        }



        /// <summary>
        /// Only WidgetIQueue is built here, with the group id and group name; the widget is
        /// returned so the caller can keep a reference to it.
        /// </summary>
        public DevExpress.XtraEditors.XtraUserControl AddPanel(WidgetTypes panelContentType, string groupId, string groupName)
        {
            DevExpress.XtraEditors.XtraUserControl widget = null;

            if (panelContentType == WidgetTypes.WidgetIQueue)
            {
                widget = new WidgetIQueue(_serverConnection, barManager, this, groupId, groupName);
            }

            dockPanelArea.AddNewPanelForWidget(widget);

            return widget;
        }


        /// <summary>
        /// Builds a doorline or web browser widget from the given settings; defaultUrl,
        /// suppressScriptErrors, allowNavigation and useChromium apply only to the web browser. For
        /// any other type it returns null without touching the dock area.
        /// </summary>
        public DevExpress.XtraEditors.XtraUserControl AddPanel(WidgetTypes panelContentType, string url, string defaultUrl, string contentGuid, string favoriteName, bool suppressScriptErrors, bool allowNavigation, bool useChromium)
        {
            DevExpress.XtraEditors.XtraUserControl widget = null;
            switch (panelContentType)
            {
                case WidgetTypes.WidgetDoorline:
                    widget = new WidgetDoorline(_serverConnection, barManager, this)
                    {
                        DoorlineUrl = url,
                        ContentGuid = contentGuid,
                        FavoriteName = favoriteName
                    };
                    break;
                case WidgetTypes.WidgetWebBrowser:
                    widget = new WidgetWebBrowser(_serverConnection, barManager, this, useChromium)
                    {
                        Url = url,
                        DefaultUrl = defaultUrl,
                        ContentGuid = contentGuid,
                        FavoriteName = favoriteName,
                        SuppressScriptErrors = suppressScriptErrors,
                        AllowNavigation = allowNavigation
                    };
                    break;
                default:
                    break;
            }
            if (widget is null)
            {
                return null;
            }
            dockPanelArea.AddNewPanelForWidget(widget);

            return widget;
        }

        /// <summary>
        /// Looks up the existing widget of the given type in dockPanelArea and returns what
        /// ShowPanelWithWidget reports. It returns false when no such widget exists or the type is
        /// not listed; for WidgetIQueue only the first queue widget is shown.
        /// </summary>
        public bool ShowPanel(WidgetTypes panelContentType, bool bringContainingFormToFront)
        {
            switch (panelContentType)
            {
                case WidgetTypes.WidgetFunctionKeys:
                    if (!(dockPanelArea.FunctionKeysWidget is null))
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.FunctionKeysWidget, bringContainingFormToFront);
                    }
                    break;
                case WidgetTypes.WidgetCallManager:
                    if (!(dockPanelArea.CallManagerWidget is null))
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.CallManagerWidget, bringContainingFormToFront);
                    }
                    break;
                case WidgetTypes.WidgetAddressbook:
                    if (!(dockPanelArea.AddressbookWidget is null))
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.AddressbookWidget, bringContainingFormToFront);
                    }
                    break;
                case WidgetTypes.WidgetChatManager:
                    if (!(dockPanelArea.ChatPanelWidget is null))
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.ChatPanelWidget, bringContainingFormToFront);
                    }
                    break;
                case WidgetTypes.WidgetChatHistory:
                    if (!(dockPanelArea.ChatHistoryWidget is null))
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.ChatHistoryWidget, bringContainingFormToFront);
                    }
                    break;
                case WidgetTypes.WidgetRedirections:
                    if (!(dockPanelArea.RedirectionsWidget is null))
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.RedirectionsWidget, bringContainingFormToFront);
                    }
                    break;
                case WidgetTypes.WidgetIFmc:
                    if (!(dockPanelArea.FmcPhoneListWidget is null))
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.FmcPhoneListWidget, bringContainingFormToFront);
                    }
                    break;
                case WidgetTypes.WidgetCallList:
                    if (!(dockPanelArea.CallListWidget is null))
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.CallListWidget, bringContainingFormToFront);
                    }
                    break;
                case WidgetTypes.WidgetVoicemailList:
                    if (!(dockPanelArea.VoicemailListWidget is null))
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.VoicemailListWidget, bringContainingFormToFront);
                    }
                    break;
                case WidgetTypes.WidgetFaxList:
                    if (!(dockPanelArea.FaxListWidget is null))
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.FaxListWidget, bringContainingFormToFront);
                    }
                    break;
                case WidgetTypes.WidgetConferences:
                    if (!(dockPanelArea.ConferencesWidget is null))
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.ConferencesWidget, bringContainingFormToFront);
                    }
                    break;
                case WidgetTypes.WidgetIQueue:
                    if (!(dockPanelArea.IQueueWidgets is null) && dockPanelArea.IQueueWidgets.Count > 0)
                    {
                        return dockPanelArea.ShowPanelWithWidget(dockPanelArea.IQueueWidgets[0], bringContainingFormToFront);
                    }
                    break;

                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Shows the queue panel whose GroupId matches exactly and returns that widget if
        /// ShowPanelWithWidget succeeded, otherwise null. A null or empty groupId, or no match,
        /// returns null without showing anything.
        /// </summary>
        public DevExpress.XtraEditors.XtraUserControl ShowIQueuePanel(string groupId, bool bringContainingFormToFront)
        {
            var iQueueWidgets = dockPanelArea.IQueueWidgets;

            if (iQueueWidgets is null || !iQueueWidgets.Any())
            {
                return null;
            }
            if (!string.IsNullOrEmpty(groupId))
            {
                foreach (var widget in iQueueWidgets)
                {
                    if (groupId == widget.GroupId)
                    {
                        return dockPanelArea.ShowPanelWithWidget(widget, bringContainingFormToFront) ? widget : null;
                    }
                }
            }
            
            return null;
        }

        /// <summary>
        /// Reuses an existing browser panel instead of creating one, matching first by contentGuid
        /// and then by exact url. A match gets the new settings, reloads its page and is shown.
        /// When both lookups fail it returns null, leaving it to the caller to add a new panel.
        /// </summary>
        public DevExpress.XtraEditors.XtraUserControl ShowWebBrowserPanel(string url, string defaultUrl, string contentGuid, bool suppressScriptErrors, bool allowNavigation, bool useChromium, bool bringContainingFormToFront)
        {
            var webBrowserWidgets = dockPanelArea.WebBrowserWidgets;
            if (webBrowserWidgets is null)
            {
                return null;
            }
            if (!string.IsNullOrEmpty(contentGuid))
            {
                foreach (WidgetWebBrowser widget in webBrowserWidgets)
                {
                    if (contentGuid == widget.ContentGuid)
                    {
                        widget.Url = url;
                        widget.DefaultUrl = defaultUrl;
                        widget.SuppressScriptErrors = suppressScriptErrors;
                        widget.AllowNavigation = allowNavigation;
                        widget.LoadWebPage();
                        return dockPanelArea.ShowPanelWithWidget(widget, bringContainingFormToFront) ? widget : null;
                    }
                }
            }

            // The url lookup also runs when a contentGuid was given but matched nothing; the found
            // widget then takes that contentGuid, so the next call with it hits the first loop.
            // Example: a panel opened for url A without a guid, then requested with url A and guid
            // G, becomes the panel for G.
            foreach (var widget in webBrowserWidgets)
            {
                if (url == widget.Url)
                {
                    if (!string.IsNullOrEmpty(contentGuid))
                    {
                        widget.ContentGuid = contentGuid;
                    }
                    widget.Url = url;
                    widget.DefaultUrl = defaultUrl;
                    widget.SuppressScriptErrors = suppressScriptErrors;
                    widget.AllowNavigation = allowNavigation;
                    widget.LoadWebPage();
                    return dockPanelArea.ShowPanelWithWidget(widget, bringContainingFormToFront) ? widget : null;
                }
            }
            return null;
        }
    }
}
