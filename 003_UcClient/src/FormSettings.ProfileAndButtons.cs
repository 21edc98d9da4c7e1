/*
 * Implements the settings dialog's closing, loading, profile and OK/Cancel logic, along with the
 * handlers for the password, link lists and audio device lists. SetValues copies the form's
 * properties into the list boxes and editors, and the OK handler copies the edited list boxes back
 * into those same properties. A profile or avatar change is confirmed with the current password,
 * sent with PutUserAndAvatarAsync, and its answer is passed to the main form's UI thread through
 * BeginInvoke; only a successful answer closes the dialog. The user-profile request is handled the
 * same way: its result is stored in m_user, which later serves as the baseline for detecting
 * profile changes. On closing, the handlers wired to the controls are detached and the
 * auto-provisioning object is disposed.
 */
namespace UcClient
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.DXErrorProvider;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Layout.ViewInfo;

    using Microsoft.Win32;
    using IO.Swagger.Model;
    using Newtonsoft.Json;
    using NLog;

    using UccAPI;

    using UccSipPhone;

    /// <summary>
    /// The th form settings.
    /// </summary>
    internal partial class FormSettings : XtraForm
    {
        /// <summary>
        /// Runs on every close, whatever the dialog result. Grid column widths are saved only when
        /// the expert-mode tab page is visible. After that, the listed control events are unhooked
        /// so the closed form stops reacting to them.
        /// </summary>
        private void FormSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (xtraTabPageExpertMode.PageVisible)
            {
                this.GetColumnWidths();
            }

            // The handler is removed before Dispose, so the form stops listening before the
            // auto-provisioning object is torn down.
            this.m_autoprovisioning.ReceivedAutoprov -= this.OnReceivedAutoprov;
            this.m_autoprovisioning.Dispose();

            this.listBoxControlMicrophone.DrawItem -= this.listBoxControlMicrophone_DrawItem;
            this.listBoxControlSpeakers.DrawItem -= this.listBoxControlMicrophone_DrawItem;
            this.listBoxControlRinging.DrawItem -= this.listBoxControlMicrophone_DrawItem;

            this.listBoxControlMicrophone.SelectedIndexChanged -= this.listBoxControlMicrophone_SelectedIndexChanged;
            this.listBoxControlSpeakers.SelectedIndexChanged -= this.listBoxControlSpeakers_SelectedIndexChanged;
            this.listBoxControlRinging.SelectedIndexChanged -= this.listBoxControlRinging_SelectedIndexChanged;

            this.textEditPassword.EditValueChanged -= this.textEditPassword_EditValueChanged;
            this.checkEditSavePassword.CheckedChanged -= this.checkEditSavePassword_CheckedChanged;


            this.simpleButtonUpMicrophone.Click -= this.simpleButtonUpMicrophone_Click;
            this.simpleButtonRemoveMicrophone.Click -= this.simpleButtonRemoveMicrophone_Click;
            this.simpleButtonDownMicrophone.Click -= this.simpleButtonDownMicrophone_Click;

            this.simpleButtonUpSpeaker.Click -= this.simpleButtonUpSpeaker_Click;
            this.simpleButtonRemoveSpeaker.Click -= this.simpleButtonRemoveSpeaker_Click;
            this.simpleButtonDownSpeaker.Click -= this.simpleButtonDownSpeaker_Click;

            this.simpleButtonDownRinging.Click -= this.simpleButtonDownRinging_Click;
            this.simpleButtonRemoveRinging.Click -= this.simpleButtonRemoveRinging_Click;
            this.simpleButtonUpRinging.Click -= this.simpleButtonUpRinging_Click;

            this.checkEditUseSoftPhone.CheckedChanged -= this.checkEditUseSoftPhone_CheckedChanged;

            this.buttonEditFileTransferTargetDirectory.ButtonClick -= this.buttonEditFileTransferTargetDirectory_ButtonClick;

            // Buttons[1] and Buttons[2] are positions in each ringtone combo box's button
            // collection. They must match the positions used when the handlers were attached,
            // because removing a handler that was never attached does nothing.
            this.comboBoxEditRingtoneInternal.Properties.Buttons[1].Click -= this.ComboBoxEditRingtoneInternal_Click;
            this.comboBoxEditRingtoneExternal.Properties.Buttons[1].Click -= this.ComboBoxEditRingtoneInternal_Click;
            this.comboBoxEditRingtoneInternal.Properties.Buttons[2].Click -= this.ComboBoxEditPlayRingtoneInternal_Click;
            this.comboBoxEditRingtoneExternal.Properties.Buttons[2].Click -= this.ComboBoxEditPlayRingtoneExternal_Click;

            this.textEditHotkey.KeyDown -= this.textEditHotkey_KeyDown;
            this.textEditHotkey.KeyPress -= this.textEditHotkey_KeyPress;
            this.textEditHotkey.KeyUp -= this.textEditHotkey_KeyUp;
            this.simpleButtonSetHotkey.Click -= this.simpleButtonSetHotkey_Click;
            this.simpleButtonClearHotkey.Click -= this.simpleButtonClearHotkey_Click;
            this.comboBoxHotkeyFunction.SelectedIndexChanged -= this.comboBoxHotkeyFunction_SelectedIndexChanged;

            this.textEditNetworkHost.SelectedIndexChanged -= this.textEditNetworkHost_SelectedIndexChanged;

            this.checkEditShowMissedCallCounter.MouseDown -= this.checkEditShowMissedCallCounter_MouseDown;
            this.checkEditShowCallCounterOwnPhoneNumber.MouseDown -= this.checkEditShowCallCounterOwnPhoneNumber_MouseDown;
            this.checkEditShowCallCounterGroups.MouseDown -= this.checkEditShowCallCounterGroups_MouseDown;
        }

        /// <summary>
        /// Impoprtiert alle von außen gesetzten Eigenschaften und aktualisiert die UI.<br></br>
        /// Benötigt Werte wie Passwort <see cref="Password"/> und Listen wie die <see cref="m_widgetOwnPresence"/>.
        /// </summary>
        private void SetValues()
        {
            // A password that is already stored shows up in the field. If saving it is enabled,
            // the warning icon appears next to the save-password check box right away.
            this.textEditPassword.Text = this.Password;
            if (this.checkEditSavePassword.Checked)
            {
                this.errorProviderSettings.SetError(this.checkEditSavePassword, UccUtils.GetString("MessageSavePasswordWarning"), ErrorType.Warning);
            }

            // Soft-phone controls are enabled or disabled, and the autostart box shows the current
            // autostart state, before any list is filled.
            this.EnableDisableSoftPhoneSettings();
            this.checkEditAutostart.Checked = IsAutostartConfigured();
            // Index 0 preselects the first hotkey function, so the hotkey controls start from a
            // defined entry.
            this.comboBoxHotkeyFunction.SelectedIndex = 0;
            // If no microphone list is given, the method returns here, which also leaves the
            // speaker, ringing and link lists and the chat presets unfilled.
            if (this.MicrophoneDevices == null)
            {
                return;
            }

            foreach (UccSipAudioDevice device in this.MicrophoneDevices)
            {
                // 'Wave mapper media' NICHT anzeigen, weil es im migrierten Code an zu vielen Stellen Sonderbehandlung benötig, sodass die App crasht
                if (device.Name != "Wave mapper media")
                {
                    this.listBoxControlMicrophone.Items.Add(item: device);
                }
            }

            // Speakers are filtered the same way as microphones. Ringing devices in the next loop
            // are added without that filter, so every ringing device is listed.
            foreach (UccSipAudioDevice device in this.SpeakersDevices)
            {
                if (device.Name != "Wave mapper media")
                {
                    this.listBoxControlSpeakers.Items.Add(item: device);
                }
            }

            foreach (UccSipAudioDevice device in this.RingingDevices)
            {
                this.listBoxControlRinging.Items.Add(item: device);
            }

            // The auto-update check box is shown only when that update component is installed; its
            // checked state is not changed here.
            this.checkEditUseCyterenAutoUpdate.Visible = this.AutoUpdateViaCyterenCdnInstalled;

            // A missing collection or a null Links list leaves the matching list box empty. The
            // list boxes receive the link objects themselves, which the OK handler later collects
            // back into the same collections.
            if (this.WebLinks?.Links != null)
            {
                foreach (UccWebLink link in this.WebLinks.Links)
                {
                    this.listBoxControlFavorites.Items.Add(item: link);
                }
            }
            if (this.CallActionWebLinks?.Links != null)
            {
                foreach (UccWebLink link in this.CallActionWebLinks.Links)
                {
                    this.listBoxControlCallActionUrls.Items.Add(item: link);
                }
            }

            // Custom chat-state presets move from the presence widget into the presets control
            // here; the OK handler moves them back the other way.
            this.m_chatStatePresetsControl.SetPresets(this.m_widgetOwnPresence.GetCustomPresets());
        }

        /// <summary>
        /// Callback for the user-profile request. It does nothing once this form is disposed;
        /// otherwise it queues HandleOnUserMeReceived on the main form's UI thread. Any exception
        /// from BeginInvoke, for example when the main form can no longer accept invokes, is
        /// swallowed so that a late callback cannot throw into the caller.
        /// </summary>
        private void OnUserMeReceived(RestApiResult restApiResult)
        {
            try
            {
                if (this.IsDisposed)
                {
                    return;
                }

                _ = this.m_mainForm.BeginInvoke((Delegate)new Action(() => this.HandleOnUserMeReceived(restApiResult)));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs on the UI thread. An error is logged, but the result is still examined.
        /// </summary>
        private void HandleOnUserMeReceived(RestApiResult restApiResult)
        {
            if (restApiResult.Ex != null)
            {
                m_logger.ErrorException("", restApiResult.Ex);
            }

            // m_user becomes the baseline that NeedSaveUserProfile,
            // NeedReLoginAfterSaveUserProfile and SaveUserProfile compare against and copy from.
            // If the result is not a RestApiResultGetUser, or holds no user, m_user stays null,
            // the fields stay unfilled and profile editing is not enabled.
            this.m_user = (restApiResult as RestApiResultGetUser)?.Result;
            if (this.m_user == null)
            {
                return;
            }

            this.textEditProfileFirstName.Text = this.m_user.FirstName;
            this.textEditProfileFamilyName.Text = this.m_user.FamilyName;
            this.textEditProfileEMail.Text = this.m_user.Email;
            // The language combo box changes only when the server returns a code; an empty code
            // leaves the current selection as it is.
            if (!string.IsNullOrEmpty(this.m_user.Language))
            {
                comboBoxEditProfileLanguage.Text = LocalizationLanguageNameFromCode(this.m_user.Language);
            }

            // Failures while loading the avatar image are ignored, so profile editing below is
            // enabled even without a picture.
            try
            {
                if (!string.IsNullOrEmpty(this.m_serverConnection.OwnAvatarhash))
                {
                    this.ShowAvatarImage(this.m_serverConnection.PhoneClient.GetImageOfHash(this.m_serverConnection.OwnAvatarhash));
                }
            }
            catch (Exception) { }

            this.EnableUserProfileSettings(true);
        }

        /// <summary>
        /// Sets the read-only state and tooltip of each profile editor. Example: enable true,
        /// settings right granted, Active Directory login: names and language are editable, while
        /// e-mail and both password fields are read-only and carry the Active Directory tooltip.
        /// With enable false, every editor is read-only and shows the not-logged-in tooltip,
        /// whatever the right says.
        /// </summary>
        private void EnableUserProfileSettings(bool enable)
        {
            bool hasRight = m_serverConnection.IsPermissionGranted("settings");
            bool activeDirectoryLogin = m_serverConnection?.IsUsingActiveDirectoryLogin ?? false;

            simpleButtonEditAvatar.Enabled = enable && hasRight;
            textEditProfileFirstName.Properties.ReadOnly = !enable || !hasRight;
            textEditProfileFamilyName.Properties.ReadOnly = !enable || !hasRight;
            textEditProfileEMail.Properties.ReadOnly = !enable || !hasRight || activeDirectoryLogin;
            textEditNewPassword.Properties.ReadOnly = !enable || !hasRight || activeDirectoryLogin;
            textEditConfirmNewPassword.Properties.ReadOnly = !enable || !hasRight || activeDirectoryLogin;
            comboBoxEditProfileLanguage.Properties.ReadOnly = !enable || !hasRight;
            if (enable)
            {
                if (hasRight)
                {
                    textEditProfileFirstName.ToolTip = UccUtils.GetString(name: "TooltipProfileFirstName");
                    textEditProfileFamilyName.ToolTip = UccUtils.GetString(name: "TooltipProfileFamilyName");
                    textEditProfileEMail.ToolTip = UccUtils.GetString(name: "TooltipProfileEMail");
                    textEditNewPassword.ToolTip = UccUtils.GetString(name: "TooltipProfilePassword");
                    textEditConfirmNewPassword.ToolTip = UccUtils.GetString(name: "TooltipProfileConfirmNewPassword");
                    comboBoxEditProfileLanguage.ToolTip = UccUtils.GetString(name: "TooltipProfileLanguage");
                }
                else
                {
                    textEditProfileFirstName.ToolTip = UccUtils.GetString(name: "TooltipMissingPrivilegesForProfileChanges");
                    textEditProfileFamilyName.ToolTip = UccUtils.GetString(name: "TooltipMissingPrivilegesForProfileChanges");
                    textEditProfileEMail.ToolTip = UccUtils.GetString(name: "TooltipMissingPrivilegesForProfileChanges");
                    textEditNewPassword.ToolTip = UccUtils.GetString(name: "TooltipMissingPrivilegesForProfileChanges");
                    textEditConfirmNewPassword.ToolTip = UccUtils.GetString(name: "TooltipMissingPrivilegesForProfileChanges");
                    comboBoxEditProfileLanguage.ToolTip = UccUtils.GetString(name: "TooltipMissingPrivilegesForProfileChanges");
                }

                // Runs after the privilege tooltips and replaces them for the three fields that
                // Active Directory locks, so the Active Directory reason is the one shown.
                if (activeDirectoryLogin)
                {
                    textEditProfileEMail.ToolTip = UccUtils.GetString(name: "TooltipProfileItemActiveDirectoryLocked");
                    textEditNewPassword.ToolTip = UccUtils.GetString(name: "TooltipProfileItemActiveDirectoryLocked");
                    textEditConfirmNewPassword.ToolTip = UccUtils.GetString(name: "TooltipProfileItemActiveDirectoryLocked");
                }
            }
            else
            {
                textEditProfileFirstName.ToolTip = UccUtils.GetString(name: "TooltipProfileNotLoggedIn");
                textEditProfileFamilyName.ToolTip = UccUtils.GetString(name: "TooltipProfileNotLoggedIn");
                textEditProfileEMail.ToolTip = UccUtils.GetString(name: "TooltipProfileNotLoggedIn");
                textEditNewPassword.ToolTip = UccUtils.GetString(name: "TooltipProfileNotLoggedIn");
                textEditConfirmNewPassword.ToolTip = UccUtils.GetString(name: "TooltipProfileNotLoggedIn");
                comboBoxEditProfileLanguage.ToolTip = UccUtils.GetString(name: "TooltipProfileNotLoggedIn");
            }
        }

        /// <summary>
        /// The OK handler uses this to decide whether the current password must be confirmed and
        /// the server save path taken.
        /// </summary>
        private bool NeedSaveUserProfileOrAvatar()
        {
            return this.NeedSaveUserProfile() || this.NeedSaveAvatar();
        }

        /// <summary>
        /// Compares the editors with m_user as loaded from the server; with no loaded user there is
        /// never anything to save. The comparison is ordinal and case-sensitive, so "Anna" edited
        /// to "anna" counts as a change. Language counts only when the server supplied one. Any
        /// text in either new-password field counts as a change on its own.
        /// </summary>
        private bool NeedSaveUserProfile()
        {
            if (this.m_user == null)
            {
                return false;
            }

            var langCode = LocalizationLanguageCodeFromName(this.comboBoxEditProfileLanguage.Text);
            if (!string.IsNullOrEmpty(this.m_user.Language) && !langCode.Equals(this.m_user.Language))
            {
                return true;
            }

            if (!this.textEditProfileEMail.Text.Equals(this.m_user.Email))
            {
                return true;
            }

            if (!this.textEditProfileFirstName.Text.Equals(this.m_user.FirstName))
            {
                return true;
            }

            if (!this.textEditProfileFamilyName.Text.Equals(this.m_user.FamilyName))
            {
                return true;
            }

            if (!string.IsNullOrEmpty(this.textEditNewPassword.Text))
            {
                return true;
            }

            if (!string.IsNullOrEmpty(this.textEditConfirmNewPassword.Text))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A narrower check than NeedSaveUserProfile: only first name, family name and a new
        /// password require a fresh login. E-mail, language and the confirm-password field do not.
        /// </summary>
        private bool NeedReLoginAfterSaveUserProfile()
        {
            if (this.m_user == null)
            {
                return false;
            }

            if (!this.textEditProfileFirstName.Text.Equals(this.m_user.FirstName))
            {
                return true;
            }

            if (!this.textEditProfileFamilyName.Text.Equals(this.m_user.FamilyName))
            {
                return true;
            }

            if (!string.IsNullOrEmpty(this.textEditNewPassword.Text))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The avatar needs saving when a new image file was picked or the avatar was marked
        /// deleted. Without a loaded user, neither counts.
        /// </summary>
        private bool NeedSaveAvatar()
        {
            if (this.m_user == null)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(this.m_newAvatarFilepath))
            {
                return true;
            }

            return this.m_avatarDeleted;
        }

        /// <summary>
        /// When profile fields changed, builds a User from the loaded m_user, replacing only
        /// language, e-mail, names and, if given, the password. Otherwise u stays null and only the
        /// avatar data is sent. An id missing on the server user is sent as 0.
        /// </summary>
        private void SaveUserProfile(System.Security.SecureString currentPassword)
        {
            var langCode = LocalizationLanguageCodeFromName(this.comboBoxEditProfileLanguage.Text);

            if (this.m_user == null)
            {
                return;
            }

            var id = this.m_user.Id ?? 0;
            var needReLogin = this.NeedReLoginAfterSaveUserProfile();
            User u = null;
            if (this.NeedSaveUserProfile())
            {
                // The null locals fill the constructor's arguments. The object initializer runs
                // after the constructor, so the values copied from m_user override whatever the
                // constructor set.
                bool? fCp = null;
                bool? fEj = null;
                int? mcr = null;

                u = new User(
                        null,
                        null,
                        null,
                        fCp,
                        fEj,
                        null,
                        null,
                        mcr,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null)
                {
                    Id = this.m_user.Id,
                    Login = this.m_user.Login,
                    _Namespace = this.m_user._Namespace,
                    PersonId = this.m_user.PersonId,
                    FaxCallerId = this.m_user.FaxCallerId,
                    FaxCoverPage = this.m_user.FaxCoverPage,
                    FaxEmailJournal = this.m_user.FaxEmailJournal,
                    FaxHeader = this.m_user.FaxHeader,
                    MissedCallReport = this.m_user.MissedCallReport,
                    Language = langCode,
                    Email = this.textEditProfileEMail.Text,
                    FirstName = this.textEditProfileFirstName.Text,
                    FamilyName = this.textEditProfileFamilyName.Text
                };

                // Password is assigned only when a new password was typed; an empty field leaves
                // it as the constructor left it.
                if (!string.IsNullOrEmpty(this.textEditNewPassword.Text))
                {
                    u.Password = this.textEditNewPassword.Text;
                }

                // Set only on this path, so a change to the avatar alone never asks for a fresh
                // login.
                UserProfileSavedNeedReLogin = needReLogin;
            }

            // The request runs asynchronously and its outcome arrives in OnPutUserResult, so the
            // dialog stays open until the server answers. The confirmed current password and both
            // avatar values are sent every time, even when u is null.
            this.m_serverConnection.RestApiWrapper.PutUserAndAvatarAsync(
                    id,
                    u,
                    currentPassword,
                    this.m_newAvatarFilepath,
                    this.m_avatarDeleted,
                    this.OnPutUserResult);
        }

        /// <summary>
        /// Same marshaling as OnUserMeReceived: it ignores a disposed form, queues on the main
        /// form's UI thread and swallows exceptions from BeginInvoke.
        /// </summary>
        private void OnPutUserResult(RestApiResult result)
        {
            try
            {
                if (this.IsDisposed)
                {
                    return;
                }

                _ = this.m_mainForm.BeginInvoke((Action)(() => this.HandleOnPutUserResult(result)));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// On error code 0, a newly typed password replaces the stored Password only when
        /// save-password is ticked, and setting DialogResult closes the modal dialog. Any other
        /// code logs the error, shows the server's message and leaves the dialog open so OK can be
        /// pressed again.
        /// </summary>
        private void HandleOnPutUserResult(RestApiResult result)
        {
            if (result.ErrorCode == 0)
            {
                if (!string.IsNullOrEmpty(this.textEditNewPassword.Text) && this.checkEditSavePassword.Checked)
                {
                    this.Password = this.textEditNewPassword.Text;
                }

                this.DialogResult = DialogResult.OK;
            }
            else
            {
                m_logger.ErrorException($"Error {result.ErrorCode}", result.Ex);
                XtraMessageBox.Show(window: this, text: result.ErrorMessage, caption: UccUtils.GetString(name: "ApplicationName"), buttons: MessageBoxButtons.OK, icon: MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The order matters: clear errors, validate a password change, confirm the current
        /// password if the profile or avatar changed, check the required registration fields, write
        /// every setting back, then either start the server save or apply the ringtones and close.
        /// Each early return happens before anything is written back. On the server path, local
        /// settings are already written when the request starts.
        /// </summary>
        private void simpleButtonOK_Click(object sender, System.EventArgs e)
        {
            // Here the flag only records whether the required registration fields are filled;
            // false stops the save further down.
            var deleteWhitelistCache = true;
            var getNewConfigFromServer = false;
            System.Security.SecureString currentPassword = new System.Security.SecureString();
            this.errorProviderSettings.ClearErrors();

            if (!this.ValidateChangedPassword())
            {
                xtraTabControlSettings.SelectedTabPage = xtraTabPageBasics;
                xtraTabControlBasic.SelectedTabPage = xtraTabPageUserProfile;
                return;
            }

            // Cancelling the confirmation dialog abandons the whole OK: nothing is written and the
            // dialog stays open.
            if (this.NeedSaveUserProfileOrAvatar())
            {
                FormConfirmPassword f = new FormConfirmPassword() { StartPosition = FormStartPosition.CenterParent };
                if (f.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                currentPassword = f.CurrentPassword;
                getNewConfigFromServer = true;
            }

            // The host input is cleaned before the empty check. Both checks always run, so a
            // missing host and a missing login id are flagged together. A missing host is marked
            // Critical, while the login id uses the default error type.
            this.CleanHostAddressInput();
            if (string.IsNullOrEmpty(this.m_expertModeConfigItems.NetworkHost))
            {
                this.errorProviderSettings.SetError(this.textEditNetworkHost, UccUtils.GetString("MessageFieldRequired"), ErrorType.Critical);
                deleteWhitelistCache = false;
                xtraTabControlSettings.SelectedTabPage = xtraTabPageBasics;
                xtraTabControlBasic.SelectedTabPage = xtraTabPageRegistration;
            }
            if (string.IsNullOrEmpty(this.m_expertModeConfigItems.LoginID))
            {
                this.errorProviderSettings.SetError(this.textEditLoginId, UccUtils.GetString("MessageFieldRequired"));
                deleteWhitelistCache = false;
                xtraTabControlSettings.SelectedTabPage = xtraTabPageBasics;
                xtraTabControlBasic.SelectedTabPage = xtraTabPageRegistration;
            }
            if (!deleteWhitelistCache)
            {
                return;
            }

            // Example: text "secret" with save-password unticked stores an empty Password, and an
            // empty field always unticks the box, so a password is kept only when it is non-empty
            // and saving is ticked.
            this.Password = this.textEditPassword.Text;
            if (string.IsNullOrEmpty(this.Password))
            {
                this.checkEditSavePassword.Checked = false;
            }

            if (!this.checkEditSavePassword.Checked)
            {
                this.Password = string.Empty;
            }

            // Save settings.
            ConfigureAutostart(this.checkEditAutostart.Checked);
            // Each device list is cleared and rebuilt in list-box order, so reordering and
            // removals are written back. Items that are not audio devices are skipped.
            this.MicrophoneDevices.Clear();
            foreach (object item in this.listBoxControlMicrophone.Items)
            {
                UccSipAudioDevice device = item as UccSipAudioDevice;
                if (device != null)
                {
                    this.MicrophoneDevices.Add(item: device);
                }
            }

            this.SpeakersDevices.Clear();
            foreach (object item in this.listBoxControlSpeakers.Items)
            {
                UccSipAudioDevice device = item as UccSipAudioDevice;
                if (device != null)
                {
                    this.SpeakersDevices.Add(item: device);
                }
            }

            this.RingingDevices.Clear();
            foreach (object item in this.listBoxControlRinging.Items)
            {
                UccSipAudioDevice device = item as UccSipAudioDevice;
                if (device != null)
                {
                    this.RingingDevices.Add(item: device);
                }
            }

            // Created on demand, so after OK both link collections and their Links lists exist,
            // even when empty.
            if (this.WebLinks == null)
            {
                this.WebLinks = new UccWebLinks();
            }

            if (this.WebLinks.Links == null)
            {
                this.WebLinks.Links = new List<UccWebLink>();
            }

            this.WebLinks.Links.Clear();
            foreach (object item in this.listBoxControlFavorites.Items)
            {
                UccWebLink link = item as UccWebLink;
                if (link != null)
                {
                    this.WebLinks.Links.Add(link);
                }
            }

            if (this.CallActionWebLinks == null)
            {
                this.CallActionWebLinks = new UccWebLinks();
            }

            if (this.CallActionWebLinks.Links == null)
            {
                this.CallActionWebLinks.Links = new List<UccWebLink>();
            }

            this.CallActionWebLinks.Links.Clear();
            foreach (object item in this.listBoxControlCallActionUrls.Items)
            {
                UccWebLink link = item as UccWebLink;
                if (link != null)
                {
                    this.CallActionWebLinks.Links.Add(link);
                }
            }

            // Expert-mode items and chat presets are written before the branch, so both paths keep
            // them.
            this.m_expertModeConfigItems.WriteSettingsToProperties();
            this.m_widgetOwnPresence.SetCustomPresets(this.m_chatStatePresetsControl.GetPresets());

            if (getNewConfigFromServer)
            {
                this.SaveUserProfile(currentPassword);
            }
            else
            {
                // Only local copies of the ringtone paths are passed by ref and may be rewritten;
                // the server connection receives those copies along with the play-ringing flag.
                var ringingInternal = Properties.Settings.Default.SoundFileRingingInternal;
                var ringingExternal = Properties.Settings.Default.SoundFileRingingExternal;
                UccUtils.EditRingtonesPathIfDefault(ringingInternal: ref ringingInternal, ringingExternal: ref ringingExternal);
                this.m_serverConnection.SetRingingSound(Properties.Settings.Default.PlayRingingSound, ringingInternal, ringingExternal);

                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog, and FormClosing still runs its cleanup.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Writes the code only when it differs. The property-changed handler below maps it back to
        /// the combo text and also stops on equality, so the two handlers cannot keep triggering
        /// each other.
        /// </summary>
        private void ComboBoxEditLanguage_SelectedValueChanged(object sender, EventArgs e)
        {
            string languageCode = LocalizationLanguageCodeFromName(comboBoxEditLanguage.Text);

            if (languageCode == this.m_expertModeConfigItems.LanguageCodeUI)
            {
                return;
            }

            this.m_expertModeConfigItems.LanguageCodeUI = languageCode;
        }

        /// <summary>
        /// Only LanguageCodeUI changes are mirrored into the language combo box; every other
        /// property is ignored.
        /// </summary>
        private void OnExpertModeConfigItemsPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName != "LanguageCodeUI")
            {
                return;
            }

            string languageName = LocalizationLanguageNameFromCode(this.m_expertModeConfigItems.LanguageCodeUI);

            if (languageName == comboBoxEditLanguage.Text)
            {
                return;
            }

            comboBoxEditLanguage.Text = languageName;
        }

        /// <summary>
        /// Each device list updates only its own remove button when its selection changes.
        /// </summary>
        private void listBoxControlRinging_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            EnableDisableRemoveSelectedSoundDeviceButton(listBox: this.listBoxControlRinging, button: this.simpleButtonRemoveRinging);
        }

        private void listBoxControlSpeakers_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            EnableDisableRemoveSelectedSoundDeviceButton(listBox: this.listBoxControlSpeakers, button: this.simpleButtonRemoveSpeaker);
        }

        private void listBoxControlMicrophone_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            EnableDisableRemoveSelectedSoundDeviceButton(listBox: this.listBoxControlMicrophone, button: this.simpleButtonRemoveMicrophone);
        }

        /// <summary>
        /// Typing any password ticks save-password and shows the warning. Clearing the field does
        /// not untick it; that happens in the OK handler.
        /// </summary>
        private void textEditPassword_EditValueChanged(object sender, System.EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.textEditPassword.Text))
            {
                this.checkEditSavePassword.Checked = true;
                this.errorProviderSettings.SetError(this.checkEditSavePassword, UccUtils.GetString("MessageSavePasswordWarning"), ErrorType.Warning);
            }
        }

        /// <summary>
        /// Unticking clears the password field and hides the warning. Clearing the text does not
        /// re-tick the box, because the password handler acts only on non-empty text.
        /// </summary>
        private void checkEditSavePassword_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!this.checkEditSavePassword.Checked)
            {
                this.textEditPassword.Text = string.Empty;
                this.errorProviderSettings.SetErrorType(this.checkEditSavePassword, ErrorType.None);
            }
            else
            {
                this.errorProviderSettings.SetError(this.checkEditSavePassword, UccUtils.GetString("MessageSavePasswordWarning"), ErrorType.Warning);
            }
        }

        private void simpleButtonEditFavorite_Click(object sender, System.EventArgs e)
        {
            this.EditSelectedFavoriteItem();
        }

        private void listBoxControlFavorites_DoubleClick(object sender, System.EventArgs e)
        {
            this.EditSelectedFavoriteItem();
        }

        /// <summary>
        /// The new link is marked as a favorite and added only when the edit dialog returns OK; on
        /// cancel it is discarded.
        /// </summary>
        private void simpleButtonAddFavorite_Click(object sender, System.EventArgs e)
        {
            UccWebLink w = new UccWebLink
            {
                IsFavorite = true
            };
            FormUrlEdit fue = new FormUrlEdit
            {
                WebLink = w,
                StartPosition = FormStartPosition.CenterParent
            };
            if (fue.ShowDialog(this) == DialogResult.OK)
            {
                this.listBoxControlFavorites.Items.Add(item: w);
            }
        }

        /// <summary>
        /// Without a selected link, nothing is removed.
        /// </summary>
        private void simpleButtonDeleteFavorite_Click(object sender, System.EventArgs e)
        {
            UccWebLink webLink = this.listBoxControlFavorites.SelectedItem as UccWebLink;
            if (webLink == null)
            {
                return;
            }

            _ = this.listBoxControlFavorites.Items.Remove(value: webLink);
        }

        /// <summary>
        /// The dialog edits the selected link object itself. Its result is ignored and the item
        /// stays in place in the list box.
        /// </summary>
        private void EditSelectedFavoriteItem()
        {
            UccWebLink webLink = this.listBoxControlFavorites.SelectedItem as UccWebLink;
            if (webLink == null)
            {
                return;
            }

            FormUrlEdit fue = new FormUrlEdit
            {
                WebLink = webLink,
                StartPosition = FormStartPosition.CenterParent
            };
            _ = fue.ShowDialog(this);
        }

        private void simpleButtonEditCallAction_Click(object sender, System.EventArgs e)
        {
            this.EditSelectedCallActionItem();
        }

        private void listBoxControlCallActionUrls_DoubleClick(object sender, System.EventArgs e)
        {
            this.EditSelectedCallActionItem();
        }

        /// <summary>
        /// Same rule as the favorites list: without a selected link, nothing is removed.
        /// </summary>
        private void simpleButtonDeleteCallAction_Click(object sender, System.EventArgs e)
        {
            UccWebLink webLink = this.listBoxControlCallActionUrls.SelectedItem as UccWebLink;
            if (webLink == null)
            {
                return;
            }

            this.listBoxControlCallActionUrls.Items.Remove(value: webLink);
        }

        /// <summary>
        /// The new link is marked as a call-response URL and added only when the edit dialog
        /// returns OK.
        /// </summary>
        private void simpleButtonAddCallAction_Click(object sender, System.EventArgs e)
        {
            UccWebLink w = new UccWebLink
            {
                IsCallResponseUrl = true
            };
            FormCallResponseUrlEdit fe = new FormCallResponseUrlEdit
            {
                WebLink = w,
                StartPosition = FormStartPosition.CenterParent
            };
            if (fe.ShowDialog(this) == DialogResult.OK)
            {
                this.listBoxControlCallActionUrls.Items.Add(item: w);
            }
        }

        /// <summary>
        /// Edits the selected call-action link object itself; the dialog result is ignored.
        /// </summary>
        private void EditSelectedCallActionItem()
        {
            UccWebLink webLink = this.listBoxControlCallActionUrls.SelectedItem as UccWebLink;
            if (webLink == null)
            {
                return;
            }

            FormCallResponseUrlEdit fe = new FormCallResponseUrlEdit
            {
                WebLink = webLink,
                StartPosition = FormStartPosition.CenterParent
            };
            _ = fe.ShowDialog(this);
        }

        /// <summary>
        /// The up, remove and down buttons of each device list share helpers that act on the list
        /// box passed in; the resulting order is what OK writes back.
        /// </summary>
        private void simpleButtonUpMicrophone_Click(object sender, System.EventArgs e)
        {
            MoveSelectedSipAudioDeviceUp(this.listBoxControlMicrophone);
        }

        private void simpleButtonRemoveMicrophone_Click(object sender, System.EventArgs e)
        {
            RemoveSelectedSipAudioDevice(this.listBoxControlMicrophone);
        }

        private void simpleButtonDownMicrophone_Click(object sender, System.EventArgs e)
        {
            MoveSelectedSipAudioDeviceDown(this.listBoxControlMicrophone);
        }

        private void simpleButtonUpSpeaker_Click(object sender, System.EventArgs e)
        {
            MoveSelectedSipAudioDeviceUp(this.listBoxControlSpeakers);
        }

        private void simpleButtonRemoveSpeaker_Click(object sender, System.EventArgs e)
        {
            RemoveSelectedSipAudioDevice(this.listBoxControlSpeakers);
        }

        private void simpleButtonDownSpeaker_Click(object sender, System.EventArgs e)
        {
            MoveSelectedSipAudioDeviceDown(this.listBoxControlSpeakers);
        }

        /// <summary>
        /// Moves the selected ringing device one place lower; OK saves this order into
        /// RingingDevices.
        /// </summary>
        private void simpleButtonDownRinging_Click(object sender, System.EventArgs e)
        {
            MoveSelectedSipAudioDeviceDown(this.listBoxControlRinging);
        }
    }
}
