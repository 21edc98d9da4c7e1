/*
 * Runs the main window's login and logout cycle, brings the client or a floating panel to the
 * front, and applies changes from the settings dialog. Login builds connection settings from the
 * stored user properties. If host and login id are both empty it tries the demo activation code,
 * and it shows the password dialog when needed before passing everything to _serverConnection.
 * Logout saves the open chats at most once per login, using _isChatSessionSaveAllowed, then clears
 * every widget and reports a logged-out state. AutomaticLogout arms
 * m_needLoginAfterConsoleReconnect only if a session was connected, and AutomaticLogin consumes
 * it. A password change and a foreground request that Windows refuses are both finished later: one
 * through a callback passed to BeginInvoke, the other through a queue drained when the fake hotkey
 * arrives.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraSplashScreen;
using Microsoft.VisualBasic.ApplicationServices;
using NLog;
using UccWrapper;
using UccAPI;
using UccSipPhone;

namespace UcClient
{
    //---------------------------------------------------------------------------
    public partial class FormMain : XtraForm, INotifyPropertyChanged
    {
        //---------------------------------------------------------------------------
        bool InitialLoginAfterApplicationStart()
        {
            // Passed to Login as the error code, so the credentials dialog opens showing the
            // invalid username or password case instead of logging in silently.
            const int kwc_Error_InvalidUsernameOrPassword = 10003;

            var promptOnLoginDialog = false;
            var errorCode = 0;

            // When stored passwords cannot be protected, the saved protected password is wiped and
            // saving is turned off, so the stored credentials cannot be used and the dialog is
            // forced.
            if (!PasswordEncryption.IsMicrosoftCredentialManagerWorkingCorrectly())
            {
                const string patchUrl = "http://support.microsoft.com/kb/3000850";
                var patchFile = Path.Combine(UccUtils.ApplicationPath(), "Workaround_Microsoft_KB3000850.reg");
                // Checked so the workaround is offered only while its registry file has not yet
                // been applied; the result is also written to the log line below.
                bool patchApplied = PasswordEncryption.IsWorkaroundForMicrosoftKb3000850Installed();
                m_logger.Info($"DataProtection API not working correctly. Customer is using samba domain instead of active directory? Please refer to {patchUrl}. Reg file {patchFile} is applied: {patchApplied}.");

                UcClient.Properties.Settings.Default.ProtectedPassword = string.Empty;
                UcClient.Properties.Settings.Default.SavePassword = false;
                promptOnLoginDialog = true;
                errorCode = kwc_Error_InvalidUsernameOrPassword;

                // With the workaround already applied, startup goes straight to the forced
                // credentials dialog without opening the help page or asking again.
                if (!patchApplied)
                {
                    try
                    {
                        // Opening the help page is best effort: any failure to start the browser
                        // is ignored so startup can still reach the login.
                        Process.Start(patchUrl);
                    }
                    catch (Exception) {}

                    // Only Yes tries the registry file. No and Cancel both fall through to the
                    // forced login dialog.
                    if (XtraMessageBox.Show(this, UccUtils.GetString("MessageApplyWorkaroundForMicrosoftKb")
                          .Replace("\\n", Environment.NewLine), UccUtils.GetString("ApplicationName"),
                          MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                        try
                        {
                            // The file path is wrapped in quotes so regedit receives it as one
                            // argument even when the application path contains spaces. Returning
                            // false here skips the login entirely while the user imports the file.
                            Process.Start("regedit.exe", "\"" + patchFile + "\"");
                            return false;
                        }
                        catch (Exception ex)
                        {
                            // If regedit cannot be started, the failure is only logged and startup
                            // continues to the forced login dialog below.
                            m_logger.WarnException("", ex);
                        }
                    }
                }
            }

            return Login(promptOnLoginDialog, errorCode, string.Empty);
        }

        //---------------------------------------------------------------------------
        void AutomaticLogin()
        {
            // Does nothing unless AutomaticLogout armed the flag. Clearing it before calling Login
            // means each arming causes at most one automatic login, and Login reads the flag as
            // already false.
            if (!m_needLoginAfterConsoleReconnect)
                return;

            m_needLoginAfterConsoleReconnect = false;

            m_logger.Trace("");
            Login(forceLoginDialog:false, errorCode:0, errorMessage:string.Empty);
        }

        //---------------------------------------------------------------------------
        bool PromptCredentialsAndLogin(int errorCode = 0, string errorMessage = null)
        {
            m_logger.Trace("");

            // Always forces the credentials dialog. The result is false when the user cancels it
            // and true once a login has been issued.
            return Login(forceLoginDialog:true, errorCode:errorCode, errorMessage:errorMessage);
        }

        //---------------------------------------------------------------------------
        void PromptPasswordChangeAndLogin(int errorCode = 0, string errorMessage = null)
        {
            m_logger.Info("");

            // Server messages separate their sentences with ".; ", which becomes a line break. For
            // example, "Too short.; Needs a digit." is shown on two lines.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = errorMessage.Replace(".; ", "." + System.Environment.NewLine);
            }

            XtraMessageBox.Show(this, errorMessage, UccUtils.GetString("ApplicationName"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            var formChangePassword = new FormChangePassword()
            {
                StartPosition = FormStartPosition.CenterParent,
            };

            // Cancelling the change falls back to the ordinary credentials dialog. Only if that is
            // cancelled too does the client log out and close.
            if (formChangePassword.ShowDialog() != DialogResult.OK)
            {
                if (PromptCredentialsAndLogin())
                    return;

                ForceLogoutAndCloseApplication();
                return;
            }

            // Both passwords are handed over as SecureString. The outcome arrives through
            // OnPasswordChangeResult, which posts it to the form's thread.
            SecureString oldSecurePassword = PasswordEncryption.StringToSecureString(formChangePassword.OldPassword);
            SecureString newSecurePassword = PasswordEncryption.StringToSecureString(formChangePassword.NewPassword);

            _serverConnection.RestApiWrapper.ChangePasswordAsync(UcClient.Properties.Settings.Default.LoginID, oldSecurePassword, newSecurePassword, OnPasswordChangeResult);
        }

        void OnPasswordChangeResult(RestApiResult restApiResult)
        {
            try
            {
                // A result that arrives after the form is disposed is dropped. The empty catch
                // also covers BeginInvoke throwing if the form goes away between this check and
                // the call.
                if (IsDisposed)
                    return;

                BeginInvoke((MethodInvoker) (() => HandleOnPasswordChangeResult(restApiResult)));
            }
            catch (Exception)
            {
            }
        }


        private void HandleOnPasswordChangeResult(RestApiResult restApiResult)
        {
            // A failure goes back to PromptPasswordChangeAndLogin with the server's code and
            // message. The user is asked again until the change succeeds or both dialogs are
            // cancelled.
            if (restApiResult.Succeeded)
            {
                SecureString newSecurePassword = null;

                // Only a password-changed result carries the new password. Any other successful
                // result re-logs in with null, so the stored credentials are used.
                if (restApiResult is RestApiResultPasswordChanged result)
                {
                    newSecurePassword = result?.SecurePassword;
                    // The new password is written to the settings only when saving passwords is
                    // enabled. Either way it is passed directly to the re-login below.
                    if (UcClient.Properties.Settings.Default.SavePassword)
                    {
                        UcClient.Properties.Settings.Default.ProtectedPassword = PasswordEncryption.ProctectSecureString(newSecurePassword);
                    }
                }

                SaveSettings();
                // Passing the new password means the re-login does not stop at the password
                // dialog, even when the password is not saved.
                ReLoginAfterSettingsChanges(newSecurePassword);
            }
            else
            {
                PromptPasswordChangeAndLogin(restApiResult.ErrorCode, restApiResult.ErrorMessage);
            }
        }
        

        //---------------------------------------------------------------------------
        void ReLoginAfterSettingsChanges(SecureString newSecurePassword = null)
        {
            m_logger.Trace("");
            // The full logout closes chat tabs and history before logging in again with the
            // current settings.
            Logout(true);
            Login(forceLoginDialog:false, errorCode:0, errorMessage:string.Empty, newSecurePassword: newSecurePassword);
        }

        //---------------------------------------------------------------------------
        bool Login(bool forceLoginDialog, int errorCode, string errorMessage,
            SecureString newSecurePassword = null)
        {
            // Reset at every login so the next Logout saves the open chat sessions exactly once.
            m_lastStatusMessage = String.Empty;
            _isChatSessionSaveAllowed = true;

            // The flag is copied and cleared here; the copy decides below whether the skin is
            // reapplied before the dialog after a console session switch.
            var needLoginAfterConsoleReconnect = m_needLoginAfterConsoleReconnect;
            m_needLoginAfterConsoleReconnect = false;

            UccConnectionSettings connectionSettings;
            bool automaticLoginNotAvailable;
            bool forcePasswordDialog;
            // All three values come from the stored properties. Any one of the two flags being
            // true later forces the credentials dialog.
            GetConnectionSettingsFromProperties(out connectionSettings, out automaticLoginNotAvailable,
                out forcePasswordDialog);

            // An explicit new password replaces the stored one and cancels only the password flag.
            // automaticLoginNotAvailable or forceLoginDialog can still bring up the dialog.
            if (newSecurePassword != null)
            {
                forcePasswordDialog = false;
                connectionSettings.SecurePassword = newSecurePassword;
            }

            // Only when both host and login id are empty, as on an unconfigured first start, is
            // the demo activation code tried. Its out parameters overwrite both dialog flags
            // whether it succeeds or fails.
            if (String.IsNullOrEmpty(connectionSettings.NetworkHost) && String.IsNullOrEmpty(connectionSettings.LoginId))
            {
                int errorCodeFromDemoActivationCode;
                string errorMessageFromDemoActivationCode;
                if (UccDemoClientActivation.GetLoginCredentialsFromDemoActivationCode(connectionSettings,
                    out automaticLoginNotAvailable, out forcePasswordDialog,
                    out errorCodeFromDemoActivationCode, out errorMessageFromDemoActivationCode))
                {
                    // Save settings to correctly show them on settings dialog and for saving of them, if the
                    // automatic login should still fail
                    UcClient.Properties.Settings.Default.NetworkHost = connectionSettings.NetworkHost;
                    // The persisted credentials are marked as saved, so later starts log in with
                    // them without asking.
                    UcClient.Properties.Settings.Default.LoginID = connectionSettings.LoginId;
                    UcClient.Properties.Settings.Default.ProtectedPassword = PasswordEncryption.ProctectSecureString(connectionSettings.SecurePassword);
                    UcClient.Properties.Settings.Default.SavePassword = true;
                    SaveSettings();
                }
                else
                {
                    // When no demo credentials are available, its error code and message replace
                    // the incoming ones, so the dialog below explains why login could not proceed.
                    errorCode = errorCodeFromDemoActivationCode;
                    errorMessage = errorMessageFromDemoActivationCode;
                }
            }

            // If none of the three flags is set, the stored credentials are used and no dialog
            // appears.
            if (automaticLoginNotAvailable || forcePasswordDialog || forceLoginDialog)
            {
                if (needLoginAfterConsoleReconnect)
                {
                    // Console (Session) switch, (e.g. console logoff/logon, remote desktop user session switch).
                    ApplySkin();
                }

                // Ask for host, login id, password via dialog
                SecureString password = new SecureString();
                // Cancelling the dialog returns false before anything is sent to the server
                // connection, so the previous state stays as it was.
                if (!ShowPasswordDialog(ref password, errorCode, errorMessage))
                {
                    return false;
                }

                // Continue login with data from dialog
                connectionSettings.NetworkHost = UcClient.Properties.Settings.Default.NetworkHost;
                // The host, login id and soft-phone choice are read back from the settings after
                // the dialog, while the password comes from the dialog's SecureString.
                connectionSettings.LoginId = UcClient.Properties.Settings.Default.LoginID;
                connectionSettings.UseSoftPhone = UcClient.Properties.Settings.Default.UseSoftPhone;
                connectionSettings.SecurePassword = password;
            }

            // The chat session restore options must be set before the login so the chat client can
            // reopen the previous chats.
            _serverConnection.ChatClient.OpenChatsFromLastSession = UcClient.Properties.Settings.Default.OpenChatsFromLastSession;
            _serverConnection.ChatClient.SavedJabberIdsToUserFromOpenChatsAsXml = UcClient.Properties.Settings.Default.SavedJabberIdsToUserFromOpenChats;

            var oldLoginId = _serverConnection.LoginId;
            var oldNetworkHost = _serverConnection.NetworkHost;
            // && binds tighter than ||. A logout happens only when an earlier session existed for
            // a different login id or host. For example, old "alice" with new "bob" logs out
            // first, while an empty old id (first login) does not.
            if (!String.IsNullOrEmpty(oldLoginId) && oldLoginId != connectionSettings.LoginId ||
                !String.IsNullOrEmpty(oldNetworkHost) && oldNetworkHost != connectionSettings.NetworkHost)
            {
                Logout(true);
                // Logout cleared the save permission; it is restored so the new session's chats
                // can be saved on its own logout.
                _isChatSessionSaveAllowed = true;
            }

            TrackingUtils.TrackEvent(TrackedEvent.Login, "UseSoftPhone", connectionSettings.UseSoftPhone);

            // The initial presence is the last known own state and message when that setting is
            // on; otherwise it is Available with an empty message. The stored state is an int cast
            // to the presence enum.
            _serverConnection.Login(connectionSettings,
                (UccAPI.UccXmppPresenceState)(UcClient.Properties.Settings.Default.SetLastKnownChatStateAfterLogin
                    ? UcClient.Properties.Settings.Default.LastOwnChatState
                    : (int)UccAPI.UccXmppPresenceState.Available),
                    UcClient.Properties.Settings.Default.ChatPresencePriority,
                    UcClient.Properties.Settings.Default.SetLastKnownChatStateAfterLogin
                    ? UcClient.Properties.Settings.Default.LastOwnChatStateMessage
                    : "");

            // True only means the login was issued to the server connection, not that it
            // succeeded.
            return true;
        }

        //---------------------------------------------------------------------------
        void ManualLogout()
        {
            m_logger.Trace("");

            // Clearing the flag after a manual logout keeps a later console reconnect from logging
            // the user back in.
            Logout(true);
            m_needLoginAfterConsoleReconnect = false;
        }

        //---------------------------------------------------------------------------
        void AutomaticLogout(bool enableAutomaticLogin)
        {
            m_logger.Trace("");

            // Read before Logout, because Logout reports a logged-out state through
            // UpdateUciConnectionState.
            bool wasConnected = m_uciConnected;

            // Keeps chat tabs and history and only shows BLFs as offline, so the session can
            // resume after an automatic login.
            Logout(false);

            if (!enableAutomaticLogin)
            {
                m_needLoginAfterConsoleReconnect = false;
                return;
            }

            // only enable automatic login if the login was active (don't start automatic login if manual login not done yet)
            if (wasConnected)
            {
                // Armed only for a session that was connected, so an automatic logout before the
                // first manual login never causes a login later.
                m_needLoginAfterConsoleReconnect = true;
            }
        }

        //---------------------------------------------------------------------------
        void Logout(bool closeChatTabsAndHistory)
        {
            // Open chats are recorded and saved only on the first logout after a login; the flag
            // is cleared so repeated logouts do not overwrite them.
            if (this._isChatSessionSaveAllowed)
            {
                // before we close the client and the chat controls dispose, we want to save the open chats.
                dockPanelArea.ChatPanelWidget?.UpdateOpenChatSessions();
                SaveSettings();
                this._isChatSessionSaveAllowed = false;
            }
            
            // Pending phone list edits are flushed before the server connection is closed.
            dockPanelArea.FmcPhoneListWidget?.ForceSavingOfDelayedFmcPhoneChanges();

            _serverConnection.Logout(closeChatTabsAndHistory);

            m_lastStatusMessage = String.Empty;

            // Each widget may be absent and is skipped when null. An exception stops the remaining
            // clears, but the call-action lists and the logged-out state below are still reset.
            try
            {
                if (dockPanelArea.CallManagerWidget != null) dockPanelArea.CallManagerWidget.RemoveAllCalls();
                if (dockPanelArea.FunctionKeysWidget != null) dockPanelArea.FunctionKeysWidget.ClearFunctionKeysAndResetSearch();
                if (dockPanelArea.CallListWidget != null) dockPanelArea.CallListWidget.ClearDisplayedCallList();
                if (dockPanelArea.VoicemailListWidget != null) dockPanelArea.VoicemailListWidget.ClearDisplayedVoicemailsAndRecordings();
                if (dockPanelArea.FaxListWidget != null) dockPanelArea.FaxListWidget.ClearDisplayedFaxes();
                if (dockPanelArea.AddressbookWidget != null) dockPanelArea.AddressbookWidget.ClearAddressbook();
                if (dockPanelArea.RedirectionsWidget != null) dockPanelArea.RedirectionsWidget.ClearDisplayedRedirections();
                if (dockPanelArea.FmcPhoneListWidget != null) dockPanelArea.FmcPhoneListWidget.ClearDisplayedFmcPhones();
                if (dockPanelArea.ConferencesWidget != null) dockPanelArea.ConferencesWidget.ClearDisplayedConferences();

                if (widgetQuickAccessBar.RedirectionsWidget != null) widgetQuickAccessBar.RedirectionsWidget.ClearDisplayedRedirections();

                foreach (var iQueueWidget in dockPanelArea.IQueueWidgets)
                {
                    if (iQueueWidget != null) iQueueWidget.ClearDisplayedIQueue();
                }

                // The new voicemail and missed call counters are reset together with the widget
                // contents.
                ClearNewVoicemailCount();
                ResetMissedCallsCount();

                // A full logout removes the chat tabs and history. An automatic logout keeps them
                // and only shows every BLF as offline.
                if (closeChatTabsAndHistory)
                {
                    if (dockPanelArea.ChatPanelWidget != null) dockPanelArea.ChatPanelWidget.ClearAllChatTabs();
                    if (dockPanelArea.ChatHistoryWidget != null) dockPanelArea.ChatHistoryWidget.ClearDisplayedChatHistory();
                }
                else
                {
                    if (dockPanelArea.ChatPanelWidget != null) dockPanelArea.ChatPanelWidget.ShowAllBlfsAsOffline();
                }
            }
            catch (Exception)
            {}

            // Tracking of call actions that have already fired is reset, so the next session
            // starts fresh.
            m_triggeredCallActionsRinging.Clear();
            m_triggeredCallActionsConnected.Clear();
            m_triggeredCallActionsHangup.Clear();
            m_callsSeenInConnectedState.Clear();

            // All three connections, server, SIP and REST, are reported as logged out, along with
            // an empty message, false flags and 0.
            UpdateUciConnectionState(UccServerConnectionState.ConnectionStateLoggedOut, UccSipConnectionState.SipConnectionStateLoggedOut, UccRestConnectionState.RestConnectionStateLoggedOut, string.Empty, false, false, false, 0, false);

        }

        //---------------------------------------------------------------------------
        internal void ShowClient()
        {
            m_logger.Trace("");

            // A call from another thread is only logged as an error; the method still runs.
            if (Thread.CurrentThread.Name != "MainGUI")
            {
                m_logger.Error("This code must execute on the main GUI thread");
            }

            // launchMinimizedTimer is stopped before the window is shown.
            launchMinimizedTimer.Stop();
            {
                Show();
                // Only a minimized window changes state. It returns to maximized or normal
                // depending on m_wasMaximized.
                switch (WindowState)
                {
                    case FormWindowState.Minimized:
                        m_logger.Trace("Window is minimized -> restore {0}", m_wasMaximized ? FormWindowState.Maximized : FormWindowState.Normal);
                        WindowState = m_wasMaximized ? FormWindowState.Maximized : FormWindowState.Normal;
                        break;
                    case FormWindowState.Normal:
                        break;
                    case FormWindowState.Maximized:
                        break;
                }

                // If restoring from minimized state, there are some display issues 
                // of embedded SDL control (black line in middle)
                DoMinimalResizeAsWorkaroundForFlickeringSdlVideo();

                // A window that overlaps the virtual screen by less than 20 pixels in width or
                // height is moved. For example, with a 1920-wide screen, a window at x=1910 has a
                // 10-pixel overlap and is moved to 50 pixels from the screen's top-left corner.
                var visibleRect = Rectangle.Intersect(new Rectangle(Location, Size), SystemInformation.VirtualScreen);
                if (visibleRect.IsEmpty || visibleRect.Width < 20 || visibleRect.Height < 20)
                {
                    m_logger.Trace("Restored window position does not intersect with virtual screen -> move");
                    Location = new Point(SystemInformation.VirtualScreen.X + 50, SystemInformation.VirtualScreen.Y + 50);
                }
                else if (Location.Y < SystemInformation.VirtualScreen.Top)
                {
                    m_logger.Trace("Window Y coordinate is outside of virtual screen -> move down");
                    Location = new Point(Location.X, SystemInformation.VirtualScreen.Y);
                }
                else if (Location.Y > SystemInformation.VirtualScreen.Bottom - 10)
                {
                    m_logger.Trace("Window Y coordinate is outside of virtual screen -> move up");
                    Location = new Point(Location.X, SystemInformation.VirtualScreen.Bottom - 10);
                }
                
                // Run last, after the state and position are final.
                SetForeground(this);
            }
        }

        //---------------------------------------------------------------------------
        internal Form GetParentForm(XtraUserControl userControl)
        {
            // The main form is returned whenever the control is null, is not hosted in a dock
            // panel container, or neither its panel nor any ancestor panel floats.
            if (userControl == null)
                return this;

            var controlContainer = userControl.Parent as ControlContainer;
            if (controlContainer == null)
                return this;

            var dockPanel = controlContainer.Parent as DockPanel;
            if (dockPanel == null)
                return this;

            // The panel's own floating form wins. Otherwise the ParentPanel chain is walked upward
            // and the first floating ancestor is returned, as for a tab inside a floating panel
            // group.
            FloatForm floatForm = dockPanel.FloatForm;
            if (floatForm != null)
                return floatForm;

            while (dockPanel.ParentPanel != null)
            {
                dockPanel = dockPanel.ParentPanel;
                floatForm = dockPanel.FloatForm;
                if (floatForm != null)
                    return floatForm;
            }

            return this;
        }

        //---------------------------------------------------------------------------
        internal void ShowWidgetAndItsParentForm(XtraUserControl userControl, bool allowClientPopUp)
        {
            m_logger.Trace("");

            // If widget is already on a float form (but not on the client itself), don't bring the client to the front.
            if (!dockPanelArea.IsWidgetOnFloatForm(userControl) && allowClientPopUp)
                ShowClient();

            // If the given control is no interface widget, stop here
            var widget = userControl as InterfaceWidget;
            // A control that is not an InterfaceWidget only gets the client shown, with no panel
            // and no menu update.
            if (widget == null)
                return;
            
            // Show the corresponding panel too
            m_logger.Trace("Show widget panel");
            // The window menu's check marks are refreshed after the panel is shown so they match
            // the visibility it now has.
            ShowPanel(widget.WidgetType, allowClientPopUp);
            UpdateWindowMenuCheckState();

            // Set foreground on parent form only if it's not the client itself (it was brought to the front already).
            var parentForm = GetParentForm(userControl);
            // The main form was already brought forward by ShowClient, so only a floating parent
            // needs its own foreground call.
            if (parentForm == this)
                return;

            SetForeground(parentForm);
        }

        private void ShowAndFlashWindowWhenUnseenChatMessagesAreAvailable()
        {
            // If the quick access bar or its windows widget is null, the comparison is null == 0,
            // which is false, so the method goes on.
            if (widgetQuickAccessBar?.WindowsWidget?.CountNewChatMessages == 0)
                return;

            // We exit here, if the chat panel widget is no longer present in the window, and there is no way to
            // show the user the new messages in that case.
            if (null == dockPanelArea?.ChatPanelWidget)
                return;

            // The two user settings decide separately whether the chat panel's form is shown and
            // whether it is flashed.
            ShowUserControlsParentFormAndFlash(dockPanelArea.ChatPanelWidget,
                UcClient.Properties.Settings.Default.ShowWindowOnNewChatMessage,
                UcClient.Properties.Settings.Default.FlashWindowOnNewChatMessage);
        }
        
        //---------------------------------------------------------------------------
        internal void ShowUserControlsParentFormAndFlash(XtraUserControl userControl, bool showFormConfigured, bool flashConfigured)
        {
            if (userControl == null)
                return;

            // The chat panel may sit in a floating form, so the form to show and flash is resolved
            // through GetParentForm.
            var form = GetParentForm(userControl);
            if (form == null)
                return;
            
            ShowFormAndFlash(form, showFormConfigured, flashConfigured);
        }

        //---------------------------------------------------------------------------
        internal void ShowFormAndFlash(Form form, bool showFormConfigured, bool flashConfigured)
        {
            m_logger.Trace("Form {0}, show: {1}, flash: {2}", form.Text, showFormConfigured, flashConfigured);

            // Check if window is minimized or in background
            var formMinimizedOrInBackground = IsMinimizedOrInBackground(form);
            // The result is computed once and only gates flashing; showing the form depends on
            // showFormConfigured alone.
            m_logger.Trace("Minimized or in background: {0}", formMinimizedOrInBackground);

            // Flashing happens only when the form is minimized or behind another window, and it
            // flashes twice.
            if (flashConfigured && formMinimizedOrInBackground)
            {
                m_logger.Trace("Flash");
                FlashWindow.Flash(form, 2);

                // additionally flash the client window
                if (form != this)
                {
                    m_logger.Trace("Flash main window as well");
                    FlashWindow.Flash(this, 2);
                }
            }

            // Showing is separate from flashing, so a form can flash without being brought
            // forward.
            if (!showFormConfigured)
                return;

            if (form == this)
            {
                m_logger.Trace("Form is main window -> show client");
                ShowClient();
            }
            else
            {
                m_logger.Trace("Form is float form");

                // A hidden floating form is shown first, because restoring and focusing an
                // invisible window has no visible effect.
                if (!form.Visible)
                {
                    m_logger.Trace("Form is invisible -> show form");
                    form.Show(); }

                // Minimized floating forms are restored to normal, not maximized; only the main
                // form remembers a maximized state.
                if (form.WindowState == FormWindowState.Minimized)
                {
                    m_logger.Trace("Form is minimized -> restore form");
                    form.WindowState = FormWindowState.Normal;
                }

                m_logger.Trace("Set foreground");
                // Brings the floating form to the front once it is visible and restored.
                SetForeground(form);
            }
        }

        static bool IsMinimizedOrInBackground(Form form)
        {
            // A null form counts as not in the background. Any exception while reading the state
            // or handle counts as in the background.
            if (form == null)
                return false;

            try
            {
                if (form.WindowState == FormWindowState.Minimized)
                    return true;

                // The form is in the foreground only if its handle is exactly the foreground
                // window.
                var ucHandle = form.Handle;
                var foregroundHandle = InteropUtils.GetForegroundWindow();
                if (ucHandle == foregroundHandle)
                    return false;
            }
            catch (Exception) {}

            return true;
        }

        //---------------------------------------------------------------------------
        internal void SetForeground(Form form)
        {
            m_logger.Trace("Form {0}", form.Text);

            // Reading Handle creates the window handle if it does not exist yet.
            var formHandle = form.Handle;

            var mainForegroundHandle = Handle;
            IntPtr foregroundHandle;
            try
            {
                // When the user32 entry points are missing, the form is only activated, and no
                // z-order change is attempted.
                foregroundHandle = InteropUtils.GetForegroundWindow();
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // No user32 (Mono): WinForms brings the form to the front.
                form.Activate();
                return;
            }
            if (formHandle != foregroundHandle)
            {
                var success = InteropUtils.SetForegroundWindow(formHandle);
                m_logger.Trace("SetForegroundWindow returned {0}", success);
                // SetForegroundWindow can be refused. Raising the window is then left to the
                // queued fake-hotkey path, which also sets the z-order, so this method returns
                // early.
                if (!success)
                {
                    m_logger.Trace("Could not set foreground window, try via hotkey");
                    TriggerFakeHotkeyForSetForegroundWindow(formHandle);
                    return;
                }
            }
            else
            {
                m_logger.Trace("Form is already in foreground");
            }

            m_logger.Trace("Set at top of z-order");
            // A zero insert-after handle is HWND_TOP, which moves the window to the top of the
            // z-order once it is in the foreground.
            InteropUtils.SetWindowPos(formHandle, new IntPtr(0), 0, 0, 0, 0, true, true, false, true, false);
        }

        //---------------------------------------------------------------------------
        internal void TriggerFakeHotkeyForSetForegroundWindow(IntPtr handle)
        {
            m_logger.Trace("");

            // Without a configured hotkey, nothing is queued and the window is not raised.
            if (m_fakeHotkeySetForegroundWindow == Keys.None)
                return;

            // The handle is queued before the key is sent, so the handler finds it when the hotkey
            // arrives.
            m_setForegroundWindowQueue.Enqueue(handle);
            KeyboardHelper.SendFakeHotey(m_fakeHotkeySetForegroundWindow);
        }

        //---------------------------------------------------------------------------
        void HandleSetForegroundWindowOnFakeHotkey()
        {
            m_logger.Trace("");

            // Drains every handle queued so far, including several queued before one hotkey is
            // handled, and raises each one to the top.
            while (m_setForegroundWindowQueue.TryDequeue(out var handle))
            {
                var success = InteropUtils.SetForegroundWindow(handle);
                m_logger.Trace("SetForegroundWindow returned {0}", success);

                m_logger.Trace("Set at top of z-order");
                InteropUtils.SetWindowPos(handle, new IntPtr(0), 0, 0, 0, 0, true, true, false, true, false);
            }
        }

        /// <summary>
        /// Hotkeys are unregistered before the dialog so the user can type them in it. They are
        /// registered again on every path.
        /// </summary>
        public void OnSettingsClick()
        {
            // Unregister hotkeys to be able to enter them in the settings dialog
            KeyboardHelper.UnregisterAllHotkeys();

            // Show Configuration Dialog
            bool loginSettingsChanged;
            bool okPressed = ShowConfigurationDialog(out loginSettingsChanged);

            // Without a confirmed change to the login settings, hotkeys come back at once, and the
            // soft-phone ones are included only with a premium license and the soft phone enabled.
            if (!okPressed || !loginSettingsChanged)
            {
                // Refresh hotkeys
                RegisterHotkeys(true, m_hasPremiumLicense && UcClient.Properties.Settings.Default.UseSoftPhone);
                return;
            }

            // With login changes, hotkeys are registered without the soft-phone set.
            RegisterHotkeys(true, false);

            // A re-login would disturb queued faxes or active calls, so the user is only told the
            // changes need a re-login.
            if (FaxQueue.AreFaxesWaitingInQueue() || _serverConnection.GetActiveCalls().Count > 0)
            {
                XtraMessageBox.Show(
                    this, UccUtils.GetString("MessageReLoginForApplyingChanges"), UccUtils.GetString("ApplicationName"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // Null means the re-login uses the password from the stored settings.
                ReLoginAfterSettingsChanges(null);
            }
        }

        //---------------------------------------------------------------------------
        bool ShowConfigurationDialog(out bool loginSettingsChanged)
        {
            // The values read below are a snapshot taken before the dialog writes to the settings.
            // Comparing them afterwards decides what needs a re-login and what can be applied at
            // once.
            loginSettingsChanged = false;

            //---Audio devices
            List<UccSipAudioDevice> microphoneDevices = null;
            // Device lists are fetched before the dialog opens, and the reordered lists are read
            // back from the dialog afterwards.
            _serverConnection.PhoneClient.GetAvailableMicrophoneDevices(ref microphoneDevices);

            List<UccSipAudioDevice> speakersDevices = null;
            _serverConnection.PhoneClient.GetAvailableSpeakersDevices(ref speakersDevices);

            List<UccSipAudioDevice> ringingDevices = null;
            _serverConnection.PhoneClient.GetAvailableRingingDevices(ref ringingDevices);

            //---Get Settings
            string looksPanelSkinName = UcClient.Properties.Settings.Default.SkinName;
            int looksPanelZoomPercent = UcClient.Properties.Settings.Default.SkinZoomPercent;
            string dataPanelNetworkHost = UcClient.Properties.Settings.Default.NetworkHost;
            string dataPanelLoginId = UcClient.Properties.Settings.Default.LoginID;
            string dataPanelUciPort = UcClient.Properties.Settings.Default.UciPort;
            // The dialog never gets the stored password: it gets a random Guid string when one
            // exists, or empty. If the field comes back unchanged, the stored password is left
            // alone. Any other text, empty included, is protected and saved, and counts as a login
            // change.
            string dataPanelProtectedPassword =
                !String.IsNullOrEmpty(UcClient.Properties.Settings.Default.ProtectedPassword)
                    ? Guid.NewGuid().ToString()
                    : String.Empty;
            bool dataPanelUseSoftPhone = UcClient.Properties.Settings.Default.UseSoftPhone;
            
            bool dataPanelSelectSoftPhoneOnLogin = UcClient.Properties.Settings.Default.SelectSoftPhoneOnLogin;
            bool dataPanelSelectSoftPhoneOnAcceptingCall = UcClient.Properties.Settings.Default.SelectSoftPhoneOnAcceptingCall;
            int dataPanelNatMode = UcClient.Properties.Settings.Default.NatMode;

            int dataPanelChatPriority = UcClient.Properties.Settings.Default.ChatPresencePriority;
            bool dataPanelCheckIfUccClientIsDefaultImApp = UcClient.Properties.Settings.Default.CheckIfUccClientIsDefaultImApp;
            bool dataPanelUseLocalChatHistory = UcClient.Properties.Settings.Default.UseLocalChatHistory;

            bool displayPanelShowPhoneNumberOnBlf = UcClient.Properties.Settings.Default.ShowPhoneNumberOnBlf;
            bool displayPanelQabShowPanelLabels = UcClient.Properties.Settings.Default.QabShowPanelLabels;

            string manualWebPortOverride = UcClient.Properties.Settings.Default.ManualWebPortOverride;

            string languageCodeUI = UcClient.Properties.Settings.Default.LanguageCodeUI;
            string languageCodeTimeAndDate = UcClient.Properties.Settings.Default.LanguageCodeTimeAndDate;

            //--- Configure dialog
            var formUccSetup = new FormSettings(_serverConnection, this, barManager, widgetQuickAccessBar?.OwnPresenceWidget)
            {
                Password = dataPanelProtectedPassword,
                AutoUpdateViaCyterenCdnInstalled = IsAutoUpdateViaCyterenCdnInstalled(),
                MicrophoneDevices = microphoneDevices,
                SpeakersDevices = speakersDevices,
                RingingDevices = ringingDevices,
                HotKeySettings = m_hotkeySettings,
                WebLinks = m_webLinks,
                CallActionWebLinks = m_callActionUrls,
                StartPosition = FormStartPosition.CenterParent
            };
            // Marked active only while the dialog is open and reset on both OK and Cancel.
            widgetQuickAccessBar.OwnPresenceWidget.SettingsPanelActive = true;
            
            // so a modal form can be shown on top of settings dialog and we do not need to make the user wait for
            // the dialogs he is confronted with
            var originalTopMost = this.TopMost;
            // TopMost is turned off so modal prompts from the settings dialog are not hidden
            // behind the main form. The original value is restored when the dialog closes.
            TopMost = false;
            
            //---
            var dialogResult = formUccSetup.ShowDialog();

            this.TopMost = originalTopMost;
            widgetQuickAccessBar.OwnPresenceWidget.SettingsPanelActive = false;

            if (dialogResult != DialogResult.OK)
            {
                // Cancel restores the phone client's busy-light flag from the stored setting and
                // reports no change.
                _serverConnection.PhoneClient.UseBusyLight = UcClient.Properties.Settings.Default.KuandoBusyLightEnabled;
                return false; // no changes
            }

            // From here on, the settings hold what the user confirmed, and the applying starts
            // with logging and the calendar presence option.
            ApplyLoggingConfiguration();
            _serverConnection.ContactResolver.IsClientInterestedInCalendarState = UcClient.Properties.Settings.Default.AutoPresenceAwayOnOfficeCalendarBusy;

            UccPhoneNumberFormat format = 0;
            try
            {
                // If reading the caller-id format throws, format stays 0 for the dial parameters.
                format = (UccPhoneNumberFormat) UcClient.Properties.Settings.Default.TapiCallerIdFormat;
            }
            catch (Exception) {}

            // Changes without need for re-login

            _serverConnection.SetDialParameters(
                UcClient.Properties.Settings.Default.PublicAccessPrefix,
                UcClient.Properties.Settings.Default.AreaCode,
                UcClient.Properties.Settings.Default.NumberSchemeLanguageCode, 
                UcClient.Properties.Settings.Default.InternalNumberLength,
                format,
                UcClient.Properties.Settings.Default.UseGlobalLineConfiguration
            );

            // A changed field is converted to a SecureString and stored protected.
            if (formUccSetup.Password != dataPanelProtectedPassword)
            {
                UcClient.Properties.Settings.Default.ProtectedPassword =
                    PasswordEncryption.ProctectSecureString(PasswordEncryption.StringToSecureString(formUccSetup.Password));
            }

            // Check if relogin required after changing settings

            bool showPhoneNumberOnBlfChanged = (displayPanelShowPhoneNumberOnBlf != UcClient.Properties.Settings.Default.ShowPhoneNumberOnBlf);
            // A priority change alone is applied at once. When a re-login is also needed, Login
            // sends the new priority anyway.
            bool chatPrioChanged = (dataPanelChatPriority != UcClient.Properties.Settings.Default.ChatPresencePriority);
            // Any difference in connection, soft-phone, NAT or web port settings, or a saved
            // profile that asks for it, sets loginSettingsChanged. OnSettingsClick then decides on
            // the re-login.
            if (dataPanelNetworkHost != UcClient.Properties.Settings.Default.NetworkHost ||
                dataPanelLoginId     != UcClient.Properties.Settings.Default.LoginID ||
                dataPanelUciPort     != UcClient.Properties.Settings.Default.UciPort ||
                dataPanelProtectedPassword != formUccSetup.Password ||
                dataPanelNatMode     != UcClient.Properties.Settings.Default.NatMode ||

                dataPanelUseSoftPhone != UcClient.Properties.Settings.Default.UseSoftPhone ||

                dataPanelSelectSoftPhoneOnLogin != UcClient.Properties.Settings.Default.SelectSoftPhoneOnLogin ||
                dataPanelSelectSoftPhoneOnAcceptingCall != UcClient.Properties.Settings.Default.SelectSoftPhoneOnAcceptingCall ||
                manualWebPortOverride != UcClient.Properties.Settings.Default.ManualWebPortOverride ||
                formUccSetup.UserProfileSavedNeedReLogin)
            {
                // Only the out flag is set here; the re-login itself is left to the caller.
                loginSettingsChanged = true;
            }
            else if (chatPrioChanged)
            {
                _serverConnection.SetOwnPresencePrio(UcClient.Properties.Settings.Default.ChatPresencePriority);
            }

            // Changes applied in ReLogin afterwards or in next login

            _serverConnection.PhoneClient.SetAec(
                UcClient.Properties.Settings.Default.UseSpeexAec,
                UcClient.Properties.Settings.Default.UseSpeexAgc, 
                UcClient.Properties.Settings.Default.UseSpeexDenoise,
                UcClient.Properties.Settings.Default.UseWebRtcAec,
                UcClient.Properties.Settings.Default.UseAutomaticGainControl,
                UcClient.Properties.Settings.Default.LogAutomaticGainControl);

            // The device order the user arranged in the dialog is applied directly.
            _serverConnection.PhoneClient.SetVoiceDeviceOrder(formUccSetup.MicrophoneDevices, formUccSetup.SpeakersDevices, formUccSetup.RingingDevices);

            // Video quality and size defaults are updated with the other phone settings.
            UpdateDefaultVideoQualityAndSize();

            // The busy-light flag and ringing sound are taken from the settings.
            _serverConnection.PhoneClient.UseBusyLight = UcClient.Properties.Settings.Default.KuandoBusyLightEnabled;
            _serverConnection.PhoneClient.BusyLightRingingSound = UcClient.Properties.Settings.Default.KuandoBusyLightRingingSound;
            _serverConnection.PhoneClient.BusyLightRingingVolume = UcClient.Properties.Settings.Default.KuandoBusyLightRingingVolume;
            
            // Number display follows the country-code option at once.
            _serverConnection.PhoneClient.PhoneNumberConverter.HideOwnCountryCode = UcClient.Properties.Settings.Default.HideOwnCountryCode;

            // Changes applied without the stack (only in this UC client)

            if (languageCodeUI != UcClient.Properties.Settings.Default.LanguageCodeUI)
            {
                // set application language (note: this will probably not change the main menu items to be retranslated
                // from English -> they need a restart first).
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(UcClient.Properties.Settings.Default.LanguageCodeUI);
                // Only the current thread's UI culture changes, and the user is told a restart is
                // needed.
                XtraMessageBox.Show(this, UccUtils.GetString("MessageRestartRequiredForApplyingLocalization"), UccUtils.GetString("ApplicationName"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // The date and time culture is changed on the current thread only.
            if (languageCodeTimeAndDate != UcClient.Properties.Settings.Default.LanguageCodeTimeAndDate)
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(UcClient.Properties.Settings.Default.LanguageCodeTimeAndDate);
            }

            // Both language codes are sent to the server connection whether or not they changed.
            _serverConnection.SetLocalization(UcClient.Properties.Settings.Default.LanguageCodeUI,
                UcClient.Properties.Settings.Default.LanguageCodeTimeAndDate);

            // A zoom change is not applied now; only a restart notice is shown.
            if (UcClient.Properties.Settings.Default.SkinZoomPercent != looksPanelZoomPercent)
            {
                XtraMessageBox.Show(this, UccUtils.GetString("MessageRestartRequiredForApplyingZoom"), UccUtils.GetString("ApplicationName"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // A new skin is applied at once through the skin manager.
            if (UcClient.Properties.Settings.Default.SkinName != looksPanelSkinName)
            {
                UccSkinManager.SelectedSkin = UcClient.Properties.Settings.Default.SkinName;
                ApplySkin();
            }

            // True when the option was switched in either direction. Either way, the office
            // integration is registered again below.
            bool ownCheckIfUccClientIsDefaultImApp =
                dataPanelCheckIfUccClientIsDefaultImApp != UcClient.Properties.Settings.Default.CheckIfUccClientIsDefaultImApp;

            // True only when local chat history goes from on to off. That case alone leads to the
            // delete question.
            bool isHistoryDeleted = dataPanelUseLocalChatHistory &&
                                    !UcClient.Properties.Settings.Default.UseLocalChatHistory;

            // Topmost is set from the setting, replacing the original value restored after the
            // dialog.
            base.TopMost = UcClient.Properties.Settings.Default.ShowWindowTopmost;

            // The visibility of each quick access bar widget is taken from the settings.
            widgetQuickAccessBar.WidgetDialVisible =
                UcClient.Properties.Settings.Default.QabShowDialWidget;
            widgetQuickAccessBar.WidgetRedirectionsVisible =
                UcClient.Properties.Settings.Default.QabShowRedirectionsWidget;
            widgetQuickAccessBar.WidgetWindowsVisible =
                UcClient.Properties.Settings.Default.QabShowWindowsWidget;
            widgetQuickAccessBar.WidgetLogoVisible =
                UcClient.Properties.Settings.Default.QabShowLogoWidget;

            // If panel labels have changed, the size of the tool bar has to be recalculated
            if (displayPanelQabShowPanelLabels != UcClient.Properties.Settings.Default.QabShowPanelLabels)
            {
                // Turning the panel labels on or off changes the toolbar size, so the layout is
                // recalculated.
                CalculateLayout();
            }

            // The hotkeys are adopted here; OnSettingsClick registers them after this method
            // returns.
            m_hotkeySettings = formUccSetup.HotKeySettings;
            m_autoPresenceController.ApplySettings();

            // Changes applied (also after re-login) via InitUciClient / InitUccServer

            _serverConnection.PhoneClient.SupportJabraFlash =
                UcClient.Properties.Settings.Default.SupportParkingCallsViaJabraHeadsetButton;

            // The links are adopted from the dialog and the main menu is rebuilt from them.
            m_webLinks = formUccSetup.WebLinks;
            m_callActionUrls = formUccSetup.CallActionWebLinks;
            ShowWebLinksInMainMenu();

            // Panel captions are refreshed with the favorite names.
            UpdatePanelsWithFavoriteNames();

            // Settings, web links and hotkeys are each persisted.
            SaveSettings();
            SaveWebLinks();
            SaveHotkeySettings();

            // Save changes to user.config file
            SaveSettings();

            // History recording follows the setting whether or not the user agrees to delete the
            // old history below.
            _serverConnection.ChatClient.ChatHistoryEnabled =
                UcClient.Properties.Settings.Default.UseLocalChatHistory;

            _serverConnection.ChatClient.OwnOfflineMessage =
                UcClient.Properties.Settings.Default.AutoPresenceOfflineMessage;

            if (ownCheckIfUccClientIsDefaultImApp)
                RegisterImOfficeIntegration(true);

            var ringingSoundFileInternal = UcClient.Properties.Settings.Default.SoundFileRingingInternal;
            var ringingSoundFileExternal = UcClient.Properties.Settings.Default.SoundFileRingingExternal;

            // The sound paths are passed by ref and may be rewritten before they reach the server
            // connection.
            UccUtils.EditRingtonesPathIfDefault(ref ringingSoundFileInternal, ref ringingSoundFileExternal);

            _serverConnection.SetRingingSound(
                UcClient.Properties.Settings.Default.PlayRingingSound,
                ringingSoundFileInternal,
                ringingSoundFileExternal
            );

            // BLFs are refreshed only when the phone-number display option changed and the
            // function keys widget exists.
            if (showPhoneNumberOnBlfChanged && dockPanelArea.FunctionKeysWidget != null)
            {
                dockPanelArea.FunctionKeysWidget.RefreshBlfs();
            }

            // Deletion needs an explicit Yes; No is the default button.
            if (isHistoryDeleted && XtraMessageBox.Show(this, UccUtils.GetString("MessageDeleteFullChatHistory"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                _serverConnection.ChatClient.ClearChatHistory();
            }

            // These warnings are shown only when the soft phone is enabled.
            if (UcClient.Properties.Settings.Default.UseSoftPhone)
            {
                ShowPlantronicsHubWarningWhenRequirementsAreMissing();
                ShowMicrophonePrivacySettingsWarningWhenRequired();
            }

            // True means OK was pressed; whether a re-login is needed is carried by
            // loginSettingsChanged.
            return true; // configuration changed
        }
    }
    //---------------------------------------------------------------------------
}
