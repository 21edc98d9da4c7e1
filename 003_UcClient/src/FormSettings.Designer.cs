using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using Clipboard = System.Windows.Forms.Clipboard;
using Control = System.Windows.Forms.Control;
using HorizontalAlignment = DevExpress.Utils.HorizontalAlignment;
using ListViewItem = DevExpress.XtraEditors.Controls.ListViewItem;

namespace UcClient
{
    internal partial class FormSettings : XtraForm
    {
        /// <summary>
        /// Builds the nested settings tabs; positions, sizes and texts come from the localized
        /// resources through ApplyResources. Every BeginInit and SuspendLayout at the start is
        /// matched by EndInit and ResumeLayout at the end.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSettings));
            checkEditShowMissedCallCounter = new CheckEdit();
            xtraTabControlSettings = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPageBasics = new DevExpress.XtraTab.XtraTabPage();
            xtraTabControlBasic = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPageUserProfile = new DevExpress.XtraTab.XtraTabPage();
            labelControlConfirmPasswordHint = new LabelControl();
            comboBoxEditProfileLanguage = new ComboBoxEdit();
            labelControlProfileLanguage = new LabelControl();
            textEditConfirmNewPassword = new TextEdit();
            labelControl1 = new LabelControl();
            textEditNewPassword = new TextEdit();
            labelControlNewPassword = new LabelControl();
            textEditProfileEMail = new TextEdit();
            labelControlEMail = new LabelControl();
            simpleButtonEditAvatar = new DevExpress.XtraEditors.SimpleButton();
            pictBoxButtonAvatar = new PictBoxButton();
            textEditProfileFamilyName = new TextEdit();
            textEditProfileFirstName = new TextEdit();
            labelControlLastName = new LabelControl();
            labelControlFirstName = new LabelControl();
            xtraTabPageRegistration = new DevExpress.XtraTab.XtraTabPage();
            checkEditUseCyterenAutoUpdate = new CheckEdit();
            checkEditAutostart = new CheckEdit();
            textEditPassword = new TextEdit();
            checkEditSavePassword = new CheckEdit();
            textEditLoginId = new TextEdit();
            labelControlLoginId = new LabelControl();
            labelControlNetworkHost = new LabelControl();
            textEditNetworkHost = new ComboBoxEdit();
            xtraTabPageDisplay = new DevExpress.XtraTab.XtraTabPage();
            checkEditShowCallCounterGroups = new CheckEdit();
            checkEditShowCallCounterOwnPhoneNumber = new CheckEdit();
            checkEditShowPhoneNumberOnBlf = new CheckEdit();
            comboBoxEditLanguage = new ComboBoxEdit();
            labelControlLocalization = new LabelControl();
            checkEditShowTopmost = new CheckEdit();
            checkEditMinimizeToTrayIcon = new CheckEdit();
            checkEditStartMinimized = new CheckEdit();
            comboBoxEditSkinSelection = new ComboBoxEdit();
            labelControlSkinSelection = new LabelControl();
            xtraTabPageHotkeys = new DevExpress.XtraTab.XtraTabPage();
            simpleButtonClearHotkey = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonSetHotkey = new DevExpress.XtraEditors.SimpleButton();
            textEditHotkey = new TextEdit();
            labelControlHotkey = new LabelControl();
            labelControlKeyboardShortcut = new LabelControl();
            comboBoxHotkeyFunction = new ComboBoxEdit();
            xtraTabPageTelephony = new DevExpress.XtraTab.XtraTabPage();
            xtraTabControlTelephony = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPageSoftPhone = new DevExpress.XtraTab.XtraTabPage();
            checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall = new CheckEdit();
            checkEditSetSoftphoneAsPrimaryPhoneOnLogon = new CheckEdit();
            checkEditUseSoftPhone = new CheckEdit();
            xtraTabPageAudio = new DevExpress.XtraTab.XtraTabPage();
            simpleButtonDownSpeaker = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonRemoveSpeaker = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonUpSpeaker = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonDownMicrophone = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonRemoveMicrophone = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonUpMicrophone = new DevExpress.XtraEditors.SimpleButton();
            listBoxControlSpeakers = new DevExpress.XtraEditors.ListBoxControl();
            listBoxControlMicrophone = new DevExpress.XtraEditors.ListBoxControl();
            labelControlSpeakers = new LabelControl();
            labelControlMicrophone = new LabelControl();
            xtraTabPageRinging = new DevExpress.XtraTab.XtraTabPage();
            comboBoxEditRingtoneExternal = new ComboBoxEdit();
            comboBoxEditRingtoneInternal = new ComboBoxEdit();
            simpleButtonResetRingtoneExternal = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonResetRingtoneInternal = new DevExpress.XtraEditors.SimpleButton();
            labelControlRingtoneExternal = new LabelControl();
            labelControlRingtoneInternal = new LabelControl();
            checkEditUseKuandoBusyLight = new CheckEdit();
            checkEditPlayRingingSound = new CheckEdit();
            simpleButtonDownRinging = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonRemoveRinging = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonUpRinging = new DevExpress.XtraEditors.SimpleButton();
            listBoxControlRinging = new DevExpress.XtraEditors.ListBoxControl();
            labelControlRinging = new LabelControl();
            xtraTabPageCallManager = new DevExpress.XtraTab.XtraTabPage();
            checkEditShowCallManagerPanelForNewCall = new CheckEdit();
            checkEditHideWindowAfterCall = new CheckEdit();
            checkEditFlashWindowOnNewCall = new CheckEdit();
            xtraTabPageVideo = new DevExpress.XtraTab.XtraTabPage();
            comboBoxEditVideoQuality = new ComboBoxEdit();
            labelControlVideoQuality = new LabelControl();
            xtraTabPageChatAndStatus = new DevExpress.XtraTab.XtraTabPage();
            xtraTabControlChatAndStatus = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPageChat = new DevExpress.XtraTab.XtraTabPage();
            checkEditOpenChatsFromLastSession = new CheckEdit();
            checkEditShowPopForNewChatMessages = new CheckEdit();
            labelControlFileTransferTarget = new LabelControl();
            buttonEditFileTransferTargetDirectory = new ButtonEdit();
            checkEditPlaySoundForNewChatMessage = new CheckEdit();
            checkEditPlaySoundForNewChatSession = new CheckEdit();
            checkEditShowWindowOnNewChatMessage = new CheckEdit();
            checkEditFlashWindowOnNewChatMessage = new CheckEdit();
            xtraTabPageStatus = new DevExpress.XtraTab.XtraTabPage();
            labelControlStatusAppointment = new LabelControl();
            textEditStatusAppointment = new TextEdit();
            labelControlOfflineMessage = new LabelControl();
            textEditOfflineMessage = new TextEdit();
            checkEditAutoAwayOnOfficeCalendarBusy = new CheckEdit();
            checkEditAutoAwayOnLock = new CheckEdit();
            checkEditAutoAwayOnScreenSaver = new CheckEdit();
            labelControlIdleMessage = new LabelControl();
            textEditIdleMessage = new TextEdit();
            checkEditAutoAwayOnIdle = new CheckEdit();
            checkEditCheckForDefaultImApplicationOnStartup = new CheckEdit();
            xtraTabPageStatusPresets = new DevExpress.XtraTab.XtraTabPage();
            panelChatStatusPresets = new Panel();
            xtraTabPageBrowser = new DevExpress.XtraTab.XtraTabPage();
            simpleButtonDeleteCallAction = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonAddCallAction = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonEditCallAction = new DevExpress.XtraEditors.SimpleButton();
            listBoxControlCallActionUrls = new DevExpress.XtraEditors.ListBoxControl();
            labelControlCallActions = new LabelControl();
            simpleButtonDeleteFavorite = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonAddFavorite = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonEditFavorite = new DevExpress.XtraEditors.SimpleButton();
            listBoxControlFavorites = new DevExpress.XtraEditors.ListBoxControl();
            labelControlFavorites = new LabelControl();
            xtraTabPageEnableExpertMode = new DevExpress.XtraTab.XtraTabPage();
            checkEditAcceptExpertModeRisks = new CheckEdit();
            simpleButtonEnableExpertMode = new DevExpress.XtraEditors.SimpleButton();
            hyperlinkLabelControlExpertModeDocumentation = new DevExpress.XtraEditors.HyperlinkLabelControl();
            labelControlExpertModeHints = new LabelControl();
            xtraTabPageExpertMode = new DevExpress.XtraTab.XtraTabPage();
            gridControlExpertSettings = new DevExpress.XtraGrid.GridControl();
            gridViewExpertSettings = new DevExpress.XtraGrid.Views.Grid.GridView();
            columnCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            columnName = new DevExpress.XtraGrid.Columns.GridColumn();
            columnDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            columnStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            columnType = new DevExpress.XtraGrid.Columns.GridColumn();
            columnDefault = new DevExpress.XtraGrid.Columns.GridColumn();
            columnValue = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            buttonResetAllToDefault = new DevExpress.XtraEditors.SimpleButton();
            buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            simpleButtonOK = new DevExpress.XtraEditors.SimpleButton();
            errorProviderSettings = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(components);
            behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(components);
            ((ISupportInitialize)checkEditShowMissedCallCounter.Properties).BeginInit();
            ((ISupportInitialize)xtraTabControlSettings).BeginInit();
            xtraTabControlSettings.SuspendLayout();
            xtraTabPageBasics.SuspendLayout();
            ((ISupportInitialize)xtraTabControlBasic).BeginInit();
            xtraTabControlBasic.SuspendLayout();
            xtraTabPageUserProfile.SuspendLayout();
            ((ISupportInitialize)comboBoxEditProfileLanguage.Properties).BeginInit();
            ((ISupportInitialize)textEditConfirmNewPassword.Properties).BeginInit();
            ((ISupportInitialize)textEditNewPassword.Properties).BeginInit();
            ((ISupportInitialize)textEditProfileEMail.Properties).BeginInit();
            ((ISupportInitialize)pictBoxButtonAvatar).BeginInit();
            ((ISupportInitialize)textEditProfileFamilyName.Properties).BeginInit();
            ((ISupportInitialize)textEditProfileFirstName.Properties).BeginInit();
            xtraTabPageRegistration.SuspendLayout();
            ((ISupportInitialize)checkEditUseCyterenAutoUpdate.Properties).BeginInit();
            ((ISupportInitialize)checkEditAutostart.Properties).BeginInit();
            ((ISupportInitialize)textEditPassword.Properties).BeginInit();
            ((ISupportInitialize)checkEditSavePassword.Properties).BeginInit();
            ((ISupportInitialize)textEditLoginId.Properties).BeginInit();
            ((ISupportInitialize)textEditNetworkHost.Properties).BeginInit();
            xtraTabPageDisplay.SuspendLayout();
            ((ISupportInitialize)checkEditShowCallCounterGroups.Properties).BeginInit();
            ((ISupportInitialize)checkEditShowCallCounterOwnPhoneNumber.Properties).BeginInit();
            ((ISupportInitialize)checkEditShowPhoneNumberOnBlf.Properties).BeginInit();
            ((ISupportInitialize)comboBoxEditLanguage.Properties).BeginInit();
            ((ISupportInitialize)checkEditShowTopmost.Properties).BeginInit();
            ((ISupportInitialize)checkEditMinimizeToTrayIcon.Properties).BeginInit();
            ((ISupportInitialize)checkEditStartMinimized.Properties).BeginInit();
            ((ISupportInitialize)comboBoxEditSkinSelection.Properties).BeginInit();
            xtraTabPageHotkeys.SuspendLayout();
            ((ISupportInitialize)textEditHotkey.Properties).BeginInit();
            ((ISupportInitialize)comboBoxHotkeyFunction.Properties).BeginInit();
            xtraTabPageTelephony.SuspendLayout();
            ((ISupportInitialize)xtraTabControlTelephony).BeginInit();
            xtraTabControlTelephony.SuspendLayout();
            xtraTabPageSoftPhone.SuspendLayout();
            ((ISupportInitialize)checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall.Properties).BeginInit();
            ((ISupportInitialize)checkEditSetSoftphoneAsPrimaryPhoneOnLogon.Properties).BeginInit();
            ((ISupportInitialize)checkEditUseSoftPhone.Properties).BeginInit();
            xtraTabPageAudio.SuspendLayout();
            ((ISupportInitialize)listBoxControlSpeakers).BeginInit();
            ((ISupportInitialize)listBoxControlMicrophone).BeginInit();
            xtraTabPageRinging.SuspendLayout();
            ((ISupportInitialize)comboBoxEditRingtoneExternal.Properties).BeginInit();
            ((ISupportInitialize)comboBoxEditRingtoneInternal.Properties).BeginInit();
            ((ISupportInitialize)checkEditUseKuandoBusyLight.Properties).BeginInit();
            ((ISupportInitialize)checkEditPlayRingingSound.Properties).BeginInit();
            ((ISupportInitialize)listBoxControlRinging).BeginInit();
            xtraTabPageCallManager.SuspendLayout();
            ((ISupportInitialize)checkEditShowCallManagerPanelForNewCall.Properties).BeginInit();
            ((ISupportInitialize)checkEditHideWindowAfterCall.Properties).BeginInit();
            ((ISupportInitialize)checkEditFlashWindowOnNewCall.Properties).BeginInit();
            xtraTabPageVideo.SuspendLayout();
            ((ISupportInitialize)comboBoxEditVideoQuality.Properties).BeginInit();
            xtraTabPageChatAndStatus.SuspendLayout();
            ((ISupportInitialize)xtraTabControlChatAndStatus).BeginInit();
            xtraTabControlChatAndStatus.SuspendLayout();
            xtraTabPageChat.SuspendLayout();
            ((ISupportInitialize)checkEditOpenChatsFromLastSession.Properties).BeginInit();
            ((ISupportInitialize)checkEditShowPopForNewChatMessages.Properties).BeginInit();
            ((ISupportInitialize)buttonEditFileTransferTargetDirectory.Properties).BeginInit();
            ((ISupportInitialize)checkEditPlaySoundForNewChatMessage.Properties).BeginInit();
            ((ISupportInitialize)checkEditPlaySoundForNewChatSession.Properties).BeginInit();
            ((ISupportInitialize)checkEditShowWindowOnNewChatMessage.Properties).BeginInit();
            ((ISupportInitialize)checkEditFlashWindowOnNewChatMessage.Properties).BeginInit();
            xtraTabPageStatus.SuspendLayout();
            ((ISupportInitialize)textEditStatusAppointment.Properties).BeginInit();
            ((ISupportInitialize)textEditOfflineMessage.Properties).BeginInit();
            ((ISupportInitialize)checkEditAutoAwayOnOfficeCalendarBusy.Properties).BeginInit();
            ((ISupportInitialize)checkEditAutoAwayOnLock.Properties).BeginInit();
            ((ISupportInitialize)checkEditAutoAwayOnScreenSaver.Properties).BeginInit();
            ((ISupportInitialize)textEditIdleMessage.Properties).BeginInit();
            ((ISupportInitialize)checkEditAutoAwayOnIdle.Properties).BeginInit();
            ((ISupportInitialize)checkEditCheckForDefaultImApplicationOnStartup.Properties).BeginInit();
            xtraTabPageStatusPresets.SuspendLayout();
            xtraTabPageBrowser.SuspendLayout();
            ((ISupportInitialize)listBoxControlCallActionUrls).BeginInit();
            ((ISupportInitialize)listBoxControlFavorites).BeginInit();
            xtraTabPageEnableExpertMode.SuspendLayout();
            ((ISupportInitialize)checkEditAcceptExpertModeRisks.Properties).BeginInit();
            xtraTabPageExpertMode.SuspendLayout();
            ((ISupportInitialize)gridControlExpertSettings).BeginInit();
            ((ISupportInitialize)gridViewExpertSettings).BeginInit();
            ((ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((ISupportInitialize)errorProviderSettings).BeginInit();
            ((ISupportInitialize)behaviorManager1).BeginInit();
            SuspendLayout();
            // 
            // checkEditShowMissedCallCounter
            // 
            resources.ApplyResources(checkEditShowMissedCallCounter, "checkEditShowMissedCallCounter");
            checkEditShowMissedCallCounter.Name = "checkEditShowMissedCallCounter";
            checkEditShowMissedCallCounter.Properties.AutoWidth = true;
            checkEditShowMissedCallCounter.Properties.Caption = resources.GetString("checkEditShowMissedCallCounter.Properties.Caption");
            checkEditShowMissedCallCounter.Properties.Name = "checkEditShowMissedCallCounter";
            // 
            // xtraTabControlSettings
            // 
            resources.ApplyResources(xtraTabControlSettings, "xtraTabControlSettings");
            xtraTabControlSettings.Name = "xtraTabControlSettings";
            xtraTabControlSettings.SelectedTabPage = xtraTabPageBasics;
            xtraTabControlSettings.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            xtraTabPageBasics,
            xtraTabPageTelephony,
            xtraTabPageChatAndStatus,
            xtraTabPageBrowser,
            xtraTabPageEnableExpertMode,
            xtraTabPageExpertMode});
            // 
            // xtraTabPageBasics
            // 
            xtraTabPageBasics.Controls.Add(xtraTabControlBasic);
            xtraTabPageBasics.Name = "xtraTabPageBasics";
            resources.ApplyResources(xtraTabPageBasics, "xtraTabPageBasics");
            // 
            // xtraTabControlBasic
            // 
            resources.ApplyResources(xtraTabControlBasic, "xtraTabControlBasic");
            xtraTabControlBasic.Name = "xtraTabControlBasic";
            xtraTabControlBasic.SelectedTabPage = xtraTabPageUserProfile;
            xtraTabControlBasic.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            xtraTabPageUserProfile,
            xtraTabPageRegistration,
            xtraTabPageDisplay,
            xtraTabPageHotkeys});
            // 
            // xtraTabPageUserProfile
            // 
            xtraTabPageUserProfile.Controls.Add(labelControlConfirmPasswordHint);
            xtraTabPageUserProfile.Controls.Add(comboBoxEditProfileLanguage);
            xtraTabPageUserProfile.Controls.Add(labelControlProfileLanguage);
            xtraTabPageUserProfile.Controls.Add(textEditConfirmNewPassword);
            xtraTabPageUserProfile.Controls.Add(labelControl1);
            xtraTabPageUserProfile.Controls.Add(textEditNewPassword);
            xtraTabPageUserProfile.Controls.Add(labelControlNewPassword);
            xtraTabPageUserProfile.Controls.Add(textEditProfileEMail);
            xtraTabPageUserProfile.Controls.Add(labelControlEMail);
            xtraTabPageUserProfile.Controls.Add(simpleButtonEditAvatar);
            xtraTabPageUserProfile.Controls.Add(pictBoxButtonAvatar);
            xtraTabPageUserProfile.Controls.Add(textEditProfileFamilyName);
            xtraTabPageUserProfile.Controls.Add(textEditProfileFirstName);
            xtraTabPageUserProfile.Controls.Add(labelControlLastName);
            xtraTabPageUserProfile.Controls.Add(labelControlFirstName);
            xtraTabPageUserProfile.Name = "xtraTabPageUserProfile";
            resources.ApplyResources(xtraTabPageUserProfile, "xtraTabPageUserProfile");
            // 
            // labelControlConfirmPasswordHint
            // 
            resources.ApplyResources(labelControlConfirmPasswordHint, "labelControlConfirmPasswordHint");
            labelControlConfirmPasswordHint.Name = "labelControlConfirmPasswordHint";
            // 
            // comboBoxEditProfileLanguage
            // 
            resources.ApplyResources(comboBoxEditProfileLanguage, "comboBoxEditProfileLanguage");
            comboBoxEditProfileLanguage.Name = "comboBoxEditProfileLanguage";
            comboBoxEditProfileLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditProfileLanguage.Properties.Buttons"))))});
            comboBoxEditProfileLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControlProfileLanguage
            // 
            resources.ApplyResources(labelControlProfileLanguage, "labelControlProfileLanguage");
            labelControlProfileLanguage.Name = "labelControlProfileLanguage";
            // 
            // textEditConfirmNewPassword
            // 
            resources.ApplyResources(textEditConfirmNewPassword, "textEditConfirmNewPassword");
            textEditConfirmNewPassword.Name = "textEditConfirmNewPassword";
            textEditConfirmNewPassword.Properties.UseSystemPasswordChar = true;
            textEditConfirmNewPassword.EditValueChanged += textEditConfirmNewPassword_EditValueChanged;
            // 
            // labelControl1
            // 
            resources.ApplyResources(labelControl1, "labelControl1");
            labelControl1.Name = "labelControl1";
            // 
            // textEditNewPassword
            // 
            resources.ApplyResources(textEditNewPassword, "textEditNewPassword");
            textEditNewPassword.Name = "textEditNewPassword";
            textEditNewPassword.Properties.UseSystemPasswordChar = true;
            textEditNewPassword.EditValueChanged += textEditNewPassword_EditValueChanged;
            // 
            // labelControlNewPassword
            // 
            resources.ApplyResources(labelControlNewPassword, "labelControlNewPassword");
            labelControlNewPassword.Name = "labelControlNewPassword";
            // 
            // textEditProfileEMail
            // 
            resources.ApplyResources(textEditProfileEMail, "textEditProfileEMail");
            textEditProfileEMail.Name = "textEditProfileEMail";
            // 
            // labelControlEMail
            // 
            resources.ApplyResources(labelControlEMail, "labelControlEMail");
            labelControlEMail.Name = "labelControlEMail";
            // 
            // simpleButtonEditAvatar
            // 
            resources.ApplyResources(simpleButtonEditAvatar, "simpleButtonEditAvatar");
            simpleButtonEditAvatar.Name = "simpleButtonEditAvatar";
            simpleButtonEditAvatar.Click += simpleButtonEditAvatar_Click;
            // 
            // pictBoxButtonAvatar
            // 
            resources.ApplyResources(pictBoxButtonAvatar, "pictBoxButtonAvatar");
            pictBoxButtonAvatar.Name = "pictBoxButtonAvatar";
            pictBoxButtonAvatar.TabStop = false;
            // 
            // textEditProfileFamilyName
            // 
            resources.ApplyResources(textEditProfileFamilyName, "textEditProfileFamilyName");
            textEditProfileFamilyName.Name = "textEditProfileFamilyName";
            // 
            // textEditProfileFirstName
            // 
            resources.ApplyResources(textEditProfileFirstName, "textEditProfileFirstName");
            textEditProfileFirstName.Name = "textEditProfileFirstName";
            // 
            // labelControlLastName
            // 
            resources.ApplyResources(labelControlLastName, "labelControlLastName");
            labelControlLastName.Name = "labelControlLastName";
            // 
            // labelControlFirstName
            // 
            resources.ApplyResources(labelControlFirstName, "labelControlFirstName");
            labelControlFirstName.Name = "labelControlFirstName";
            // 
            // xtraTabPageRegistration
            // 
            xtraTabPageRegistration.Controls.Add(checkEditUseCyterenAutoUpdate);
            xtraTabPageRegistration.Controls.Add(checkEditAutostart);
            xtraTabPageRegistration.Controls.Add(textEditPassword);
            xtraTabPageRegistration.Controls.Add(checkEditSavePassword);
            xtraTabPageRegistration.Controls.Add(textEditLoginId);
            xtraTabPageRegistration.Controls.Add(labelControlLoginId);
            xtraTabPageRegistration.Controls.Add(labelControlNetworkHost);
            xtraTabPageRegistration.Controls.Add(textEditNetworkHost);
            xtraTabPageRegistration.Name = "xtraTabPageRegistration";
            resources.ApplyResources(xtraTabPageRegistration, "xtraTabPageRegistration");
            // 
            // checkEditUseCyterenAutoUpdate
            // 
            resources.ApplyResources(checkEditUseCyterenAutoUpdate, "checkEditUseCyterenAutoUpdate");
            checkEditUseCyterenAutoUpdate.Name = "checkEditUseCyterenAutoUpdate";
            checkEditUseCyterenAutoUpdate.Properties.AutoWidth = true;
            checkEditUseCyterenAutoUpdate.Properties.Caption = resources.GetString("checkEditUseCyterenAutoUpdate.Properties.Caption");
            // 
            // checkEditAutostart
            // 
            resources.ApplyResources(checkEditAutostart, "checkEditAutostart");
            checkEditAutostart.Name = "checkEditAutostart";
            checkEditAutostart.Properties.AutoWidth = true;
            checkEditAutostart.Properties.Caption = resources.GetString("checkEditAutostart.Properties.Caption");
            // 
            // textEditPassword
            // 
            resources.ApplyResources(textEditPassword, "textEditPassword");
            textEditPassword.Name = "textEditPassword";
            textEditPassword.Properties.UseSystemPasswordChar = true;
            // 
            // checkEditSavePassword
            // 
            resources.ApplyResources(checkEditSavePassword, "checkEditSavePassword");
            checkEditSavePassword.Name = "checkEditSavePassword";
            checkEditSavePassword.Properties.AutoWidth = true;
            checkEditSavePassword.Properties.Caption = resources.GetString("checkEditSavePassword.Properties.Caption");
            // 
            // textEditLoginId
            // 
            resources.ApplyResources(textEditLoginId, "textEditLoginId");
            textEditLoginId.Name = "textEditLoginId";
            // 
            // labelControlLoginId
            // 
            resources.ApplyResources(labelControlLoginId, "labelControlLoginId");
            labelControlLoginId.Name = "labelControlLoginId";
            // 
            // labelControlNetworkHost
            // 
            resources.ApplyResources(labelControlNetworkHost, "labelControlNetworkHost");
            labelControlNetworkHost.Name = "labelControlNetworkHost";
            // 
            // textEditNetworkHost
            // 
            resources.ApplyResources(textEditNetworkHost, "textEditNetworkHost");
            textEditNetworkHost.Name = "textEditNetworkHost";
            textEditNetworkHost.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("textEditNetworkHost.Properties.Buttons"))))});
            // 
            // xtraTabPageDisplay
            // 
            xtraTabPageDisplay.Controls.Add(checkEditShowCallCounterGroups);
            xtraTabPageDisplay.Controls.Add(checkEditShowCallCounterOwnPhoneNumber);
            xtraTabPageDisplay.Controls.Add(checkEditShowMissedCallCounter);
            xtraTabPageDisplay.Controls.Add(checkEditShowPhoneNumberOnBlf);
            xtraTabPageDisplay.Controls.Add(comboBoxEditLanguage);
            xtraTabPageDisplay.Controls.Add(labelControlLocalization);
            xtraTabPageDisplay.Controls.Add(checkEditShowTopmost);
            xtraTabPageDisplay.Controls.Add(checkEditMinimizeToTrayIcon);
            xtraTabPageDisplay.Controls.Add(checkEditStartMinimized);
            xtraTabPageDisplay.Controls.Add(comboBoxEditSkinSelection);
            xtraTabPageDisplay.Controls.Add(labelControlSkinSelection);
            xtraTabPageDisplay.Name = "xtraTabPageDisplay";
            resources.ApplyResources(xtraTabPageDisplay, "xtraTabPageDisplay");
            // 
            // checkEditShowCallCounterGroups
            // 
            resources.ApplyResources(checkEditShowCallCounterGroups, "checkEditShowCallCounterGroups");
            checkEditShowCallCounterGroups.Name = "checkEditShowCallCounterGroups";
            checkEditShowCallCounterGroups.Properties.AutoWidth = true;
            checkEditShowCallCounterGroups.Properties.Caption = resources.GetString("checkEditShowCallCounterGroups.Properties.Caption");
            // 
            // checkEditShowCallCounterOwnPhoneNumber
            // 
            resources.ApplyResources(checkEditShowCallCounterOwnPhoneNumber, "checkEditShowCallCounterOwnPhoneNumber");
            checkEditShowCallCounterOwnPhoneNumber.Name = "checkEditShowCallCounterOwnPhoneNumber";
            checkEditShowCallCounterOwnPhoneNumber.Properties.AutoWidth = true;
            checkEditShowCallCounterOwnPhoneNumber.Properties.Caption = resources.GetString("checkEditShowCallCounterOwnPhoneNumber.Properties.Caption");
            // 
            // checkEditShowPhoneNumberOnBlf
            // 
            resources.ApplyResources(checkEditShowPhoneNumberOnBlf, "checkEditShowPhoneNumberOnBlf");
            checkEditShowPhoneNumberOnBlf.Name = "checkEditShowPhoneNumberOnBlf";
            checkEditShowPhoneNumberOnBlf.Properties.AutoWidth = true;
            checkEditShowPhoneNumberOnBlf.Properties.Caption = resources.GetString("checkEditShowPhoneNumberOnBlf.Properties.Caption");
            // 
            // comboBoxEditLanguage
            // 
            resources.ApplyResources(comboBoxEditLanguage, "comboBoxEditLanguage");
            comboBoxEditLanguage.Name = "comboBoxEditLanguage";
            comboBoxEditLanguage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditLanguage.Properties.Buttons"))))});
            comboBoxEditLanguage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControlLocalization
            // 
            resources.ApplyResources(labelControlLocalization, "labelControlLocalization");
            labelControlLocalization.Name = "labelControlLocalization";
            // 
            // checkEditShowTopmost
            // 
            resources.ApplyResources(checkEditShowTopmost, "checkEditShowTopmost");
            checkEditShowTopmost.Name = "checkEditShowTopmost";
            checkEditShowTopmost.Properties.AutoWidth = true;
            checkEditShowTopmost.Properties.Caption = resources.GetString("checkEditShowTopmost.Properties.Caption");
            // 
            // checkEditMinimizeToTrayIcon
            // 
            resources.ApplyResources(checkEditMinimizeToTrayIcon, "checkEditMinimizeToTrayIcon");
            checkEditMinimizeToTrayIcon.Name = "checkEditMinimizeToTrayIcon";
            checkEditMinimizeToTrayIcon.Properties.AutoWidth = true;
            checkEditMinimizeToTrayIcon.Properties.Caption = resources.GetString("checkEditMinimizeToTrayIcon.Properties.Caption");
            // 
            // checkEditStartMinimized
            // 
            resources.ApplyResources(checkEditStartMinimized, "checkEditStartMinimized");
            checkEditStartMinimized.Name = "checkEditStartMinimized";
            checkEditStartMinimized.Properties.AutoWidth = true;
            checkEditStartMinimized.Properties.Caption = resources.GetString("checkEditStartMinimized.Properties.Caption");
            // 
            // comboBoxEditSkinSelection
            // 
            resources.ApplyResources(comboBoxEditSkinSelection, "comboBoxEditSkinSelection");
            comboBoxEditSkinSelection.Name = "comboBoxEditSkinSelection";
            comboBoxEditSkinSelection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditSkinSelection.Properties.Buttons"))))});
            comboBoxEditSkinSelection.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControlSkinSelection
            // 
            resources.ApplyResources(labelControlSkinSelection, "labelControlSkinSelection");
            labelControlSkinSelection.Name = "labelControlSkinSelection";
            // 
            // xtraTabPageHotkeys
            // 
            xtraTabPageHotkeys.Controls.Add(simpleButtonClearHotkey);
            xtraTabPageHotkeys.Controls.Add(simpleButtonSetHotkey);
            xtraTabPageHotkeys.Controls.Add(textEditHotkey);
            xtraTabPageHotkeys.Controls.Add(labelControlHotkey);
            xtraTabPageHotkeys.Controls.Add(labelControlKeyboardShortcut);
            xtraTabPageHotkeys.Controls.Add(comboBoxHotkeyFunction);
            xtraTabPageHotkeys.Name = "xtraTabPageHotkeys";
            resources.ApplyResources(xtraTabPageHotkeys, "xtraTabPageHotkeys");
            // 
            // simpleButtonClearHotkey
            // 
            resources.ApplyResources(simpleButtonClearHotkey, "simpleButtonClearHotkey");
            simpleButtonClearHotkey.Name = "simpleButtonClearHotkey";
            // 
            // simpleButtonSetHotkey
            // 
            resources.ApplyResources(simpleButtonSetHotkey, "simpleButtonSetHotkey");
            simpleButtonSetHotkey.Name = "simpleButtonSetHotkey";
            // 
            // textEditHotkey
            // 
            resources.ApplyResources(textEditHotkey, "textEditHotkey");
            textEditHotkey.Name = "textEditHotkey";
            textEditHotkey.Properties.NullText = resources.GetString("textEditHotkey.Properties.NullText");
            textEditHotkey.Properties.NullValuePrompt = resources.GetString("textEditHotkey.Properties.NullValuePrompt");
            // 
            // labelControlHotkey
            // 
            resources.ApplyResources(labelControlHotkey, "labelControlHotkey");
            labelControlHotkey.Name = "labelControlHotkey";
            // 
            // labelControlKeyboardShortcut
            // 
            resources.ApplyResources(labelControlKeyboardShortcut, "labelControlKeyboardShortcut");
            labelControlKeyboardShortcut.Name = "labelControlKeyboardShortcut";
            // 
            // comboBoxHotkeyFunction
            // 
            resources.ApplyResources(comboBoxHotkeyFunction, "comboBoxHotkeyFunction");
            comboBoxHotkeyFunction.Name = "comboBoxHotkeyFunction";
            comboBoxHotkeyFunction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxHotkeyFunction.Properties.Buttons"))))});
            comboBoxHotkeyFunction.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // xtraTabPageTelephony
            // 
            xtraTabPageTelephony.Controls.Add(xtraTabControlTelephony);
            xtraTabPageTelephony.Name = "xtraTabPageTelephony";
            resources.ApplyResources(xtraTabPageTelephony, "xtraTabPageTelephony");
            // 
            // xtraTabControlTelephony
            // 
            resources.ApplyResources(xtraTabControlTelephony, "xtraTabControlTelephony");
            xtraTabControlTelephony.Name = "xtraTabControlTelephony";
            xtraTabControlTelephony.SelectedTabPage = xtraTabPageSoftPhone;
            xtraTabControlTelephony.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            xtraTabPageSoftPhone,
            xtraTabPageAudio,
            xtraTabPageRinging,
            xtraTabPageCallManager,
            xtraTabPageVideo});
            // 
            // xtraTabPageSoftPhone
            // 
            xtraTabPageSoftPhone.Controls.Add(checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall);
            xtraTabPageSoftPhone.Controls.Add(checkEditSetSoftphoneAsPrimaryPhoneOnLogon);
            xtraTabPageSoftPhone.Controls.Add(checkEditUseSoftPhone);
            xtraTabPageSoftPhone.Name = "xtraTabPageSoftPhone";
            resources.ApplyResources(xtraTabPageSoftPhone, "xtraTabPageSoftPhone");
            // 
            // checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall
            // 
            resources.ApplyResources(checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall, "checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall");
            checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall.Name = "checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall";
            checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall.Properties.AutoWidth = true;
            checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall.Properties.Caption = resources.GetString("checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall.Properties.Caption");
            // 
            // checkEditSetSoftphoneAsPrimaryPhoneOnLogon
            // 
            resources.ApplyResources(checkEditSetSoftphoneAsPrimaryPhoneOnLogon, "checkEditSetSoftphoneAsPrimaryPhoneOnLogon");
            checkEditSetSoftphoneAsPrimaryPhoneOnLogon.Name = "checkEditSetSoftphoneAsPrimaryPhoneOnLogon";
            checkEditSetSoftphoneAsPrimaryPhoneOnLogon.Properties.AutoWidth = true;
            checkEditSetSoftphoneAsPrimaryPhoneOnLogon.Properties.Caption = resources.GetString("checkEditSetSoftphoneAsPrimaryPhoneOnLogon.Properties.Caption");
            // 
            // checkEditUseSoftPhone
            // 
            resources.ApplyResources(checkEditUseSoftPhone, "checkEditUseSoftPhone");
            checkEditUseSoftPhone.Name = "checkEditUseSoftPhone";
            checkEditUseSoftPhone.Properties.AutoWidth = true;
            checkEditUseSoftPhone.Properties.Caption = resources.GetString("checkEditUseSoftPhone.Properties.Caption");
            // 
            // xtraTabPageAudio
            // 
            xtraTabPageAudio.Controls.Add(simpleButtonDownSpeaker);
            xtraTabPageAudio.Controls.Add(simpleButtonRemoveSpeaker);
            xtraTabPageAudio.Controls.Add(simpleButtonUpSpeaker);
            xtraTabPageAudio.Controls.Add(simpleButtonDownMicrophone);
            xtraTabPageAudio.Controls.Add(simpleButtonRemoveMicrophone);
            xtraTabPageAudio.Controls.Add(simpleButtonUpMicrophone);
            xtraTabPageAudio.Controls.Add(listBoxControlSpeakers);
            xtraTabPageAudio.Controls.Add(listBoxControlMicrophone);
            xtraTabPageAudio.Controls.Add(labelControlSpeakers);
            xtraTabPageAudio.Controls.Add(labelControlMicrophone);
            xtraTabPageAudio.Name = "xtraTabPageAudio";
            resources.ApplyResources(xtraTabPageAudio, "xtraTabPageAudio");
            // 
            // simpleButtonDownSpeaker
            // 
            resources.ApplyResources(simpleButtonDownSpeaker, "simpleButtonDownSpeaker");
            simpleButtonDownSpeaker.Name = "simpleButtonDownSpeaker";
            // 
            // simpleButtonRemoveSpeaker
            // 
            resources.ApplyResources(simpleButtonRemoveSpeaker, "simpleButtonRemoveSpeaker");
            simpleButtonRemoveSpeaker.Name = "simpleButtonRemoveSpeaker";
            // 
            // simpleButtonUpSpeaker
            // 
            resources.ApplyResources(simpleButtonUpSpeaker, "simpleButtonUpSpeaker");
            simpleButtonUpSpeaker.Name = "simpleButtonUpSpeaker";
            // 
            // simpleButtonDownMicrophone
            // 
            resources.ApplyResources(simpleButtonDownMicrophone, "simpleButtonDownMicrophone");
            simpleButtonDownMicrophone.Name = "simpleButtonDownMicrophone";
            // 
            // simpleButtonRemoveMicrophone
            // 
            resources.ApplyResources(simpleButtonRemoveMicrophone, "simpleButtonRemoveMicrophone");
            simpleButtonRemoveMicrophone.Name = "simpleButtonRemoveMicrophone";
            // 
            // simpleButtonUpMicrophone
            // 
            resources.ApplyResources(simpleButtonUpMicrophone, "simpleButtonUpMicrophone");
            simpleButtonUpMicrophone.Name = "simpleButtonUpMicrophone";
            // 
            // listBoxControlSpeakers
            // 
            resources.ApplyResources(listBoxControlSpeakers, "listBoxControlSpeakers");
            listBoxControlSpeakers.Cursor = Cursors.Default;
            listBoxControlSpeakers.Name = "listBoxControlSpeakers";
            // 
            // listBoxControlMicrophone
            // 
            resources.ApplyResources(listBoxControlMicrophone, "listBoxControlMicrophone");
            listBoxControlMicrophone.Cursor = Cursors.Default;
            listBoxControlMicrophone.Name = "listBoxControlMicrophone";
            // 
            // labelControlSpeakers
            // 
            resources.ApplyResources(labelControlSpeakers, "labelControlSpeakers");
            labelControlSpeakers.Name = "labelControlSpeakers";
            // 
            // labelControlMicrophone
            // 
            resources.ApplyResources(labelControlMicrophone, "labelControlMicrophone");
            labelControlMicrophone.Name = "labelControlMicrophone";
            // 
            // xtraTabPageRinging
            // 
            xtraTabPageRinging.Controls.Add(comboBoxEditRingtoneExternal);
            xtraTabPageRinging.Controls.Add(comboBoxEditRingtoneInternal);
            xtraTabPageRinging.Controls.Add(simpleButtonResetRingtoneExternal);
            xtraTabPageRinging.Controls.Add(simpleButtonResetRingtoneInternal);
            xtraTabPageRinging.Controls.Add(labelControlRingtoneExternal);
            xtraTabPageRinging.Controls.Add(labelControlRingtoneInternal);
            xtraTabPageRinging.Controls.Add(checkEditUseKuandoBusyLight);
            xtraTabPageRinging.Controls.Add(checkEditPlayRingingSound);
            xtraTabPageRinging.Controls.Add(simpleButtonDownRinging);
            xtraTabPageRinging.Controls.Add(simpleButtonRemoveRinging);
            xtraTabPageRinging.Controls.Add(simpleButtonUpRinging);
            xtraTabPageRinging.Controls.Add(listBoxControlRinging);
            xtraTabPageRinging.Controls.Add(labelControlRinging);
            xtraTabPageRinging.Name = "xtraTabPageRinging";
            resources.ApplyResources(xtraTabPageRinging, "xtraTabPageRinging");
            // 
            // comboBoxEditRingtoneExternal
            // 
            resources.ApplyResources(comboBoxEditRingtoneExternal, "comboBoxEditRingtoneExternal");
            comboBoxEditRingtoneExternal.Name = "comboBoxEditRingtoneExternal";
            comboBoxEditRingtoneExternal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditRingtoneExternal.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditRingtoneExternal.Properties.Buttons1"))))});
            comboBoxEditRingtoneExternal.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // comboBoxEditRingtoneInternal
            // 
            resources.ApplyResources(comboBoxEditRingtoneInternal, "comboBoxEditRingtoneInternal");
            comboBoxEditRingtoneInternal.Name = "comboBoxEditRingtoneInternal";
            comboBoxEditRingtoneInternal.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditRingtoneInternal.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditRingtoneInternal.Properties.Buttons1"))))});
            comboBoxEditRingtoneInternal.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // simpleButtonResetRingtoneExternal
            // 
            resources.ApplyResources(simpleButtonResetRingtoneExternal, "simpleButtonResetRingtoneExternal");
            simpleButtonResetRingtoneExternal.Name = "simpleButtonResetRingtoneExternal";
            // 
            // simpleButtonResetRingtoneInternal
            // 
            resources.ApplyResources(simpleButtonResetRingtoneInternal, "simpleButtonResetRingtoneInternal");
            simpleButtonResetRingtoneInternal.Name = "simpleButtonResetRingtoneInternal";
            // 
            // labelControlRingtoneExternal
            // 
            resources.ApplyResources(labelControlRingtoneExternal, "labelControlRingtoneExternal");
            labelControlRingtoneExternal.Name = "labelControlRingtoneExternal";
            // 
            // labelControlRingtoneInternal
            // 
            resources.ApplyResources(labelControlRingtoneInternal, "labelControlRingtoneInternal");
            labelControlRingtoneInternal.Name = "labelControlRingtoneInternal";
            // 
            // checkEditUseKuandoBusyLight
            // 
            resources.ApplyResources(checkEditUseKuandoBusyLight, "checkEditUseKuandoBusyLight");
            checkEditUseKuandoBusyLight.Name = "checkEditUseKuandoBusyLight";
            checkEditUseKuandoBusyLight.Properties.AutoWidth = true;
            checkEditUseKuandoBusyLight.Properties.Caption = resources.GetString("checkEditUseKuandoBusyLight.Properties.Caption");
            // 
            // checkEditPlayRingingSound
            // 
            resources.ApplyResources(checkEditPlayRingingSound, "checkEditPlayRingingSound");
            checkEditPlayRingingSound.Name = "checkEditPlayRingingSound";
            checkEditPlayRingingSound.Properties.AutoWidth = true;
            checkEditPlayRingingSound.Properties.Caption = resources.GetString("checkEditPlayRingingSound.Properties.Caption");
            // 
            // simpleButtonDownRinging
            // 
            resources.ApplyResources(simpleButtonDownRinging, "simpleButtonDownRinging");
            simpleButtonDownRinging.Name = "simpleButtonDownRinging";
            // 
            // simpleButtonRemoveRinging
            // 
            resources.ApplyResources(simpleButtonRemoveRinging, "simpleButtonRemoveRinging");
            simpleButtonRemoveRinging.Name = "simpleButtonRemoveRinging";
            // 
            // simpleButtonUpRinging
            // 
            resources.ApplyResources(simpleButtonUpRinging, "simpleButtonUpRinging");
            simpleButtonUpRinging.Name = "simpleButtonUpRinging";
            // 
            // listBoxControlRinging
            // 
            resources.ApplyResources(listBoxControlRinging, "listBoxControlRinging");
            listBoxControlRinging.Cursor = Cursors.Default;
            listBoxControlRinging.Name = "listBoxControlRinging";
            // 
            // labelControlRinging
            // 
            resources.ApplyResources(labelControlRinging, "labelControlRinging");
            labelControlRinging.Name = "labelControlRinging";
            // 
            // xtraTabPageCallManager
            // 
            xtraTabPageCallManager.Controls.Add(checkEditShowCallManagerPanelForNewCall);
            xtraTabPageCallManager.Controls.Add(checkEditHideWindowAfterCall);
            xtraTabPageCallManager.Controls.Add(checkEditFlashWindowOnNewCall);
            xtraTabPageCallManager.Name = "xtraTabPageCallManager";
            resources.ApplyResources(xtraTabPageCallManager, "xtraTabPageCallManager");
            // 
            // checkEditShowCallManagerPanelForNewCall
            // 
            resources.ApplyResources(checkEditShowCallManagerPanelForNewCall, "checkEditShowCallManagerPanelForNewCall");
            checkEditShowCallManagerPanelForNewCall.Name = "checkEditShowCallManagerPanelForNewCall";
            checkEditShowCallManagerPanelForNewCall.Properties.AutoWidth = true;
            checkEditShowCallManagerPanelForNewCall.Properties.Caption = resources.GetString("checkEditShowCallManagerPanelForNewCall.Properties.Caption");
            // 
            // checkEditHideWindowAfterCall
            // 
            resources.ApplyResources(checkEditHideWindowAfterCall, "checkEditHideWindowAfterCall");
            checkEditHideWindowAfterCall.Name = "checkEditHideWindowAfterCall";
            checkEditHideWindowAfterCall.Properties.AutoWidth = true;
            checkEditHideWindowAfterCall.Properties.Caption = resources.GetString("checkEditHideWindowAfterCall.Properties.Caption");
            // 
            // checkEditFlashWindowOnNewCall
            // 
            resources.ApplyResources(checkEditFlashWindowOnNewCall, "checkEditFlashWindowOnNewCall");
            checkEditFlashWindowOnNewCall.Name = "checkEditFlashWindowOnNewCall";
            checkEditFlashWindowOnNewCall.Properties.AutoWidth = true;
            checkEditFlashWindowOnNewCall.Properties.Caption = resources.GetString("checkEditFlashWindowOnNewCall.Properties.Caption");
            // 
            // xtraTabPageVideo
            // 
            xtraTabPageVideo.Controls.Add(comboBoxEditVideoQuality);
            xtraTabPageVideo.Controls.Add(labelControlVideoQuality);
            xtraTabPageVideo.Name = "xtraTabPageVideo";
            resources.ApplyResources(xtraTabPageVideo, "xtraTabPageVideo");
            // 
            // comboBoxEditVideoQuality
            // 
            resources.ApplyResources(comboBoxEditVideoQuality, "comboBoxEditVideoQuality");
            comboBoxEditVideoQuality.Name = "comboBoxEditVideoQuality";
            comboBoxEditVideoQuality.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditVideoQuality.Properties.Buttons"))))});
            comboBoxEditVideoQuality.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControlVideoQuality
            // 
            resources.ApplyResources(labelControlVideoQuality, "labelControlVideoQuality");
            labelControlVideoQuality.Name = "labelControlVideoQuality";
            // 
            // xtraTabPageChatAndStatus
            // 
            xtraTabPageChatAndStatus.Controls.Add(xtraTabControlChatAndStatus);
            xtraTabPageChatAndStatus.Name = "xtraTabPageChatAndStatus";
            resources.ApplyResources(xtraTabPageChatAndStatus, "xtraTabPageChatAndStatus");
            // 
            // xtraTabControlChatAndStatus
            // 
            resources.ApplyResources(xtraTabControlChatAndStatus, "xtraTabControlChatAndStatus");
            xtraTabControlChatAndStatus.Name = "xtraTabControlChatAndStatus";
            xtraTabControlChatAndStatus.SelectedTabPage = xtraTabPageChat;
            xtraTabControlChatAndStatus.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            xtraTabPageChat,
            xtraTabPageStatus,
            xtraTabPageStatusPresets});
            // 
            // xtraTabPageChat
            // 
            xtraTabPageChat.Controls.Add(checkEditOpenChatsFromLastSession);
            xtraTabPageChat.Controls.Add(checkEditShowPopForNewChatMessages);
            xtraTabPageChat.Controls.Add(labelControlFileTransferTarget);
            xtraTabPageChat.Controls.Add(buttonEditFileTransferTargetDirectory);
            xtraTabPageChat.Controls.Add(checkEditPlaySoundForNewChatMessage);
            xtraTabPageChat.Controls.Add(checkEditPlaySoundForNewChatSession);
            xtraTabPageChat.Controls.Add(checkEditShowWindowOnNewChatMessage);
            xtraTabPageChat.Controls.Add(checkEditFlashWindowOnNewChatMessage);
            xtraTabPageChat.Name = "xtraTabPageChat";
            resources.ApplyResources(xtraTabPageChat, "xtraTabPageChat");
            // 
            // checkEditOpenChatsFromLastSession
            // 
            resources.ApplyResources(checkEditOpenChatsFromLastSession, "checkEditOpenChatsFromLastSession");
            checkEditOpenChatsFromLastSession.Name = "checkEditOpenChatsFromLastSession";
            checkEditOpenChatsFromLastSession.Properties.AutoWidth = true;
            checkEditOpenChatsFromLastSession.Properties.Caption = resources.GetString("checkEditOpenChatsFromLastSession.Properties.Caption");
            // 
            // checkEditShowPopForNewChatMessages
            // 
            resources.ApplyResources(checkEditShowPopForNewChatMessages, "checkEditShowPopForNewChatMessages");
            checkEditShowPopForNewChatMessages.Name = "checkEditShowPopForNewChatMessages";
            checkEditShowPopForNewChatMessages.Properties.AutoWidth = true;
            checkEditShowPopForNewChatMessages.Properties.Caption = resources.GetString("checkEditShowPopForNewChatMessages.Properties.Caption");
            // 
            // labelControlFileTransferTarget
            // 
            resources.ApplyResources(labelControlFileTransferTarget, "labelControlFileTransferTarget");
            labelControlFileTransferTarget.Name = "labelControlFileTransferTarget";
            // 
            // buttonEditFileTransferTargetDirectory
            // 
            resources.ApplyResources(buttonEditFileTransferTargetDirectory, "buttonEditFileTransferTargetDirectory");
            buttonEditFileTransferTargetDirectory.Name = "buttonEditFileTransferTargetDirectory";
            buttonEditFileTransferTargetDirectory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            buttonEditFileTransferTargetDirectory.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // checkEditPlaySoundForNewChatMessage
            // 
            resources.ApplyResources(checkEditPlaySoundForNewChatMessage, "checkEditPlaySoundForNewChatMessage");
            checkEditPlaySoundForNewChatMessage.Name = "checkEditPlaySoundForNewChatMessage";
            checkEditPlaySoundForNewChatMessage.Properties.AutoWidth = true;
            checkEditPlaySoundForNewChatMessage.Properties.Caption = resources.GetString("checkEditPlaySoundForNewChatMessage.Properties.Caption");
            // 
            // checkEditPlaySoundForNewChatSession
            // 
            resources.ApplyResources(checkEditPlaySoundForNewChatSession, "checkEditPlaySoundForNewChatSession");
            checkEditPlaySoundForNewChatSession.Name = "checkEditPlaySoundForNewChatSession";
            checkEditPlaySoundForNewChatSession.Properties.AutoWidth = true;
            checkEditPlaySoundForNewChatSession.Properties.Caption = resources.GetString("checkEditPlaySoundForNewChatSession.Properties.Caption");
            // 
            // checkEditShowWindowOnNewChatMessage
            // 
            resources.ApplyResources(checkEditShowWindowOnNewChatMessage, "checkEditShowWindowOnNewChatMessage");
            checkEditShowWindowOnNewChatMessage.Name = "checkEditShowWindowOnNewChatMessage";
            checkEditShowWindowOnNewChatMessage.Properties.AutoWidth = true;
            checkEditShowWindowOnNewChatMessage.Properties.Caption = resources.GetString("checkEditShowWindowOnNewChatMessage.Properties.Caption");
            // 
            // checkEditFlashWindowOnNewChatMessage
            // 
            resources.ApplyResources(checkEditFlashWindowOnNewChatMessage, "checkEditFlashWindowOnNewChatMessage");
            checkEditFlashWindowOnNewChatMessage.Name = "checkEditFlashWindowOnNewChatMessage";
            checkEditFlashWindowOnNewChatMessage.Properties.AutoWidth = true;
            checkEditFlashWindowOnNewChatMessage.Properties.Caption = resources.GetString("checkEditFlashWindowOnNewChatMessage.Properties.Caption");
            // 
            // xtraTabPageStatus
            // 
            xtraTabPageStatus.Controls.Add(labelControlStatusAppointment);
            xtraTabPageStatus.Controls.Add(textEditStatusAppointment);
            xtraTabPageStatus.Controls.Add(labelControlOfflineMessage);
            xtraTabPageStatus.Controls.Add(textEditOfflineMessage);
            xtraTabPageStatus.Controls.Add(checkEditAutoAwayOnOfficeCalendarBusy);
            xtraTabPageStatus.Controls.Add(checkEditAutoAwayOnLock);
            xtraTabPageStatus.Controls.Add(checkEditAutoAwayOnScreenSaver);
            xtraTabPageStatus.Controls.Add(labelControlIdleMessage);
            xtraTabPageStatus.Controls.Add(textEditIdleMessage);
            xtraTabPageStatus.Controls.Add(checkEditAutoAwayOnIdle);
            xtraTabPageStatus.Controls.Add(checkEditCheckForDefaultImApplicationOnStartup);
            xtraTabPageStatus.Name = "xtraTabPageStatus";
            resources.ApplyResources(xtraTabPageStatus, "xtraTabPageStatus");
            // 
            // labelControlStatusAppointment
            // 
            resources.ApplyResources(labelControlStatusAppointment, "labelControlStatusAppointment");
            labelControlStatusAppointment.Name = "labelControlStatusAppointment";
            // 
            // textEditStatusAppointment
            // 
            resources.ApplyResources(textEditStatusAppointment, "textEditStatusAppointment");
            textEditStatusAppointment.Name = "textEditStatusAppointment";
            textEditStatusAppointment.Properties.NullValuePrompt = resources.GetString("textEditStatusAppointment.Properties.NullValuePrompt");
            // 
            // labelControlOfflineMessage
            // 
            resources.ApplyResources(labelControlOfflineMessage, "labelControlOfflineMessage");
            labelControlOfflineMessage.Name = "labelControlOfflineMessage";
            // 
            // textEditOfflineMessage
            // 
            resources.ApplyResources(textEditOfflineMessage, "textEditOfflineMessage");
            textEditOfflineMessage.Name = "textEditOfflineMessage";
            textEditOfflineMessage.Properties.NullValuePrompt = resources.GetString("textEditOfflineMessage.Properties.NullValuePrompt");
            // 
            // checkEditAutoAwayOnOfficeCalendarBusy
            // 
            resources.ApplyResources(checkEditAutoAwayOnOfficeCalendarBusy, "checkEditAutoAwayOnOfficeCalendarBusy");
            checkEditAutoAwayOnOfficeCalendarBusy.Name = "checkEditAutoAwayOnOfficeCalendarBusy";
            checkEditAutoAwayOnOfficeCalendarBusy.Properties.AutoWidth = true;
            checkEditAutoAwayOnOfficeCalendarBusy.Properties.Caption = resources.GetString("checkEditAutoAwayOnOfficeCalendarBusy.Properties.Caption");
            // 
            // checkEditAutoAwayOnLock
            // 
            resources.ApplyResources(checkEditAutoAwayOnLock, "checkEditAutoAwayOnLock");
            checkEditAutoAwayOnLock.Name = "checkEditAutoAwayOnLock";
            checkEditAutoAwayOnLock.Properties.AutoWidth = true;
            checkEditAutoAwayOnLock.Properties.Caption = resources.GetString("checkEditAutoAwayOnLock.Properties.Caption");
            // 
            // checkEditAutoAwayOnScreenSaver
            // 
            resources.ApplyResources(checkEditAutoAwayOnScreenSaver, "checkEditAutoAwayOnScreenSaver");
            checkEditAutoAwayOnScreenSaver.Name = "checkEditAutoAwayOnScreenSaver";
            checkEditAutoAwayOnScreenSaver.Properties.AutoWidth = true;
            checkEditAutoAwayOnScreenSaver.Properties.Caption = resources.GetString("checkEditAutoAwayOnScreenSaver.Properties.Caption");
            // 
            // labelControlIdleMessage
            // 
            resources.ApplyResources(labelControlIdleMessage, "labelControlIdleMessage");
            labelControlIdleMessage.Name = "labelControlIdleMessage";
            // 
            // textEditIdleMessage
            // 
            resources.ApplyResources(textEditIdleMessage, "textEditIdleMessage");
            textEditIdleMessage.Name = "textEditIdleMessage";
            textEditIdleMessage.Properties.NullValuePrompt = resources.GetString("textEditIdleMessage.Properties.NullValuePrompt");
            // 
            // checkEditAutoAwayOnIdle
            // 
            resources.ApplyResources(checkEditAutoAwayOnIdle, "checkEditAutoAwayOnIdle");
            checkEditAutoAwayOnIdle.Name = "checkEditAutoAwayOnIdle";
            checkEditAutoAwayOnIdle.Properties.AutoWidth = true;
            checkEditAutoAwayOnIdle.Properties.Caption = resources.GetString("checkEditAutoAwayOnIdle.Properties.Caption");
            // 
            // checkEditCheckForDefaultImApplicationOnStartup
            // 
            checkEditCheckForDefaultImApplicationOnStartup.AutoSizeInLayoutControl = true;
            resources.ApplyResources(checkEditCheckForDefaultImApplicationOnStartup, "checkEditCheckForDefaultImApplicationOnStartup");
            checkEditCheckForDefaultImApplicationOnStartup.Name = "checkEditCheckForDefaultImApplicationOnStartup";
            checkEditCheckForDefaultImApplicationOnStartup.Properties.Appearance.Options.UseTextOptions = true;
            checkEditCheckForDefaultImApplicationOnStartup.Properties.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            checkEditCheckForDefaultImApplicationOnStartup.Properties.AutoWidth = true;
            checkEditCheckForDefaultImApplicationOnStartup.Properties.Caption = resources.GetString("checkEditCheckForDefaultImApplicationOnStartup.Properties.Caption");
            // 
            // xtraTabPageStatusPresets
            // 
            xtraTabPageStatusPresets.Controls.Add(panelChatStatusPresets);
            xtraTabPageStatusPresets.Name = "xtraTabPageStatusPresets";
            resources.ApplyResources(xtraTabPageStatusPresets, "xtraTabPageStatusPresets");
            // 
            // panelChatStatusPresets
            // 
            resources.ApplyResources(panelChatStatusPresets, "panelChatStatusPresets");
            panelChatStatusPresets.Name = "panelChatStatusPresets";
            // 
            // xtraTabPageBrowser
            // 
            xtraTabPageBrowser.Controls.Add(simpleButtonDeleteCallAction);
            xtraTabPageBrowser.Controls.Add(simpleButtonAddCallAction);
            xtraTabPageBrowser.Controls.Add(simpleButtonEditCallAction);
            xtraTabPageBrowser.Controls.Add(listBoxControlCallActionUrls);
            xtraTabPageBrowser.Controls.Add(labelControlCallActions);
            xtraTabPageBrowser.Controls.Add(simpleButtonDeleteFavorite);
            xtraTabPageBrowser.Controls.Add(simpleButtonAddFavorite);
            xtraTabPageBrowser.Controls.Add(simpleButtonEditFavorite);
            xtraTabPageBrowser.Controls.Add(listBoxControlFavorites);
            xtraTabPageBrowser.Controls.Add(labelControlFavorites);
            xtraTabPageBrowser.Name = "xtraTabPageBrowser";
            resources.ApplyResources(xtraTabPageBrowser, "xtraTabPageBrowser");
            // 
            // simpleButtonDeleteCallAction
            // 
            resources.ApplyResources(simpleButtonDeleteCallAction, "simpleButtonDeleteCallAction");
            simpleButtonDeleteCallAction.Name = "simpleButtonDeleteCallAction";
            simpleButtonDeleteCallAction.Click += simpleButtonDeleteCallAction_Click;
            // 
            // simpleButtonAddCallAction
            // 
            resources.ApplyResources(simpleButtonAddCallAction, "simpleButtonAddCallAction");
            simpleButtonAddCallAction.Name = "simpleButtonAddCallAction";
            simpleButtonAddCallAction.Click += simpleButtonAddCallAction_Click;
            // 
            // simpleButtonEditCallAction
            // 
            resources.ApplyResources(simpleButtonEditCallAction, "simpleButtonEditCallAction");
            simpleButtonEditCallAction.Name = "simpleButtonEditCallAction";
            simpleButtonEditCallAction.Click += simpleButtonEditCallAction_Click;
            // 
            // listBoxControlCallActionUrls
            // 
            resources.ApplyResources(listBoxControlCallActionUrls, "listBoxControlCallActionUrls");
            listBoxControlCallActionUrls.Cursor = Cursors.Default;
            listBoxControlCallActionUrls.Name = "listBoxControlCallActionUrls";
            listBoxControlCallActionUrls.DoubleClick += listBoxControlCallActionUrls_DoubleClick;
            // 
            // labelControlCallActions
            // 
            resources.ApplyResources(labelControlCallActions, "labelControlCallActions");
            labelControlCallActions.Name = "labelControlCallActions";
            // 
            // simpleButtonDeleteFavorite
            // 
            resources.ApplyResources(simpleButtonDeleteFavorite, "simpleButtonDeleteFavorite");
            simpleButtonDeleteFavorite.Name = "simpleButtonDeleteFavorite";
            simpleButtonDeleteFavorite.Click += simpleButtonDeleteFavorite_Click;
            // 
            // simpleButtonAddFavorite
            // 
            resources.ApplyResources(simpleButtonAddFavorite, "simpleButtonAddFavorite");
            simpleButtonAddFavorite.Name = "simpleButtonAddFavorite";
            simpleButtonAddFavorite.Click += simpleButtonAddFavorite_Click;
            // 
            // simpleButtonEditFavorite
            // 
            resources.ApplyResources(simpleButtonEditFavorite, "simpleButtonEditFavorite");
            simpleButtonEditFavorite.Name = "simpleButtonEditFavorite";
            simpleButtonEditFavorite.Click += simpleButtonEditFavorite_Click;
            // 
            // listBoxControlFavorites
            // 
            resources.ApplyResources(listBoxControlFavorites, "listBoxControlFavorites");
            listBoxControlFavorites.Cursor = Cursors.Default;
            listBoxControlFavorites.Name = "listBoxControlFavorites";
            listBoxControlFavorites.DoubleClick += listBoxControlFavorites_DoubleClick;
            // 
            // labelControlFavorites
            // 
            resources.ApplyResources(labelControlFavorites, "labelControlFavorites");
            labelControlFavorites.Name = "labelControlFavorites";
            // 
            // xtraTabPageEnableExpertMode
            // 
            xtraTabPageEnableExpertMode.Controls.Add(checkEditAcceptExpertModeRisks);
            xtraTabPageEnableExpertMode.Controls.Add(simpleButtonEnableExpertMode);
            xtraTabPageEnableExpertMode.Controls.Add(hyperlinkLabelControlExpertModeDocumentation);
            xtraTabPageEnableExpertMode.Controls.Add(labelControlExpertModeHints);
            xtraTabPageEnableExpertMode.Name = "xtraTabPageEnableExpertMode";
            resources.ApplyResources(xtraTabPageEnableExpertMode, "xtraTabPageEnableExpertMode");
            // 
            // checkEditAcceptExpertModeRisks
            // 
            resources.ApplyResources(checkEditAcceptExpertModeRisks, "checkEditAcceptExpertModeRisks");
            checkEditAcceptExpertModeRisks.Name = "checkEditAcceptExpertModeRisks";
            checkEditAcceptExpertModeRisks.Properties.AutoWidth = true;
            checkEditAcceptExpertModeRisks.Properties.Caption = resources.GetString("checkEditAcceptExpertModeRisks.Properties.Caption");
            checkEditAcceptExpertModeRisks.CheckedChanged += checkEditAcceptExpertModeRisks_CheckedChanged;
            // 
            // simpleButtonEnableExpertMode
            // 
            resources.ApplyResources(simpleButtonEnableExpertMode, "simpleButtonEnableExpertMode");
            simpleButtonEnableExpertMode.Name = "simpleButtonEnableExpertMode";
            simpleButtonEnableExpertMode.Click += buttonClick_enableExpertMode;
            // 
            // hyperlinkLabelControlExpertModeDocumentation
            // 
            hyperlinkLabelControlExpertModeDocumentation.Cursor = Cursors.Hand;
            resources.ApplyResources(hyperlinkLabelControlExpertModeDocumentation, "hyperlinkLabelControlExpertModeDocumentation");
            hyperlinkLabelControlExpertModeDocumentation.Name = "hyperlinkLabelControlExpertModeDocumentation";
            hyperlinkLabelControlExpertModeDocumentation.Click += hyperlinkLabelControlExpertModeDocumentation_Click;
            // 
            // labelControlExpertModeHints
            // 
            resources.ApplyResources(labelControlExpertModeHints, "labelControlExpertModeHints");
            labelControlExpertModeHints.Name = "labelControlExpertModeHints";
            // 
            // xtraTabPageExpertMode
            // 
            xtraTabPageExpertMode.Controls.Add(gridControlExpertSettings);
            xtraTabPageExpertMode.Controls.Add(buttonResetAllToDefault);
            xtraTabPageExpertMode.Name = "xtraTabPageExpertMode";
            resources.ApplyResources(xtraTabPageExpertMode, "xtraTabPageExpertMode");
            // 
            // gridControlExpertSettings
            // 
            resources.ApplyResources(gridControlExpertSettings, "gridControlExpertSettings");
            gridControlExpertSettings.Cursor = Cursors.Default;
            gridControlExpertSettings.MainView = gridViewExpertSettings;
            gridControlExpertSettings.Name = "gridControlExpertSettings";
            gridControlExpertSettings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            repositoryItemTextEdit1});
            gridControlExpertSettings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            gridViewExpertSettings});
            // 
            // gridViewExpertSettings
            // 
            gridViewExpertSettings.ActiveFilterEnabled = false;
            gridViewExpertSettings.Appearance.Empty.BackColor = Color.FromArgb(64, 64, 64);
            gridViewExpertSettings.Appearance.Empty.Options.UseBackColor = true;
            gridViewExpertSettings.Appearance.EvenRow.BackColor = Color.FromArgb(63, 63, 63);
            gridViewExpertSettings.Appearance.EvenRow.Options.UseBackColor = true;
            gridViewExpertSettings.Appearance.FocusedRow.BackColor = Color.FromArgb(148, 103, 25);
            gridViewExpertSettings.Appearance.FocusedRow.Options.UseBackColor = true;
            gridViewExpertSettings.Appearance.HideSelectionRow.BackColor = Color.FromArgb(148, 103, 25);
            gridViewExpertSettings.Appearance.HideSelectionRow.Options.UseBackColor = true;
            gridViewExpertSettings.Appearance.OddRow.BackColor = Color.FromArgb(50, 50, 50);
            gridViewExpertSettings.Appearance.OddRow.Options.UseBackColor = true;
            gridViewExpertSettings.Appearance.SelectedRow.BackColor = Color.FromArgb(148, 103, 25);
            gridViewExpertSettings.Appearance.SelectedRow.Options.UseBackColor = true;
            gridViewExpertSettings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            columnCategory,
            columnName,
            columnDescription,
            columnStatus,
            columnType,
            columnDefault,
            columnValue});
            gridViewExpertSettings.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            gridViewExpertSettings.GridControl = gridControlExpertSettings;
            gridViewExpertSettings.Name = "gridViewExpertSettings";
            gridViewExpertSettings.OptionsCustomization.AllowColumnMoving = false;
            gridViewExpertSettings.OptionsCustomization.AllowGroup = false;
            gridViewExpertSettings.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewExpertSettings.OptionsFilter.AllowColumnMRUFilterList = false;
            gridViewExpertSettings.OptionsFilter.AllowFilterEditor = false;
            gridViewExpertSettings.OptionsFilter.AllowMRUFilterList = false;
            gridViewExpertSettings.OptionsFilter.DefaultFilterEditorView = DevExpress.XtraEditors.FilterEditorViewMode.Visual;
            gridViewExpertSettings.OptionsMenu.EnableColumnMenu = false;
            gridViewExpertSettings.OptionsMenu.EnableFooterMenu = false;
            gridViewExpertSettings.OptionsMenu.EnableGroupPanelMenu = false;
            gridViewExpertSettings.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            gridViewExpertSettings.OptionsMenu.ShowAutoFilterRowItem = false;
            gridViewExpertSettings.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            gridViewExpertSettings.OptionsMenu.ShowGroupSortSummaryItems = false;
            gridViewExpertSettings.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewExpertSettings.OptionsSelection.MultiSelect = true;
            gridViewExpertSettings.OptionsView.EnableAppearanceEvenRow = true;
            gridViewExpertSettings.OptionsView.EnableAppearanceOddRow = true;
            gridViewExpertSettings.OptionsView.ShowAutoFilterRow = true;
            gridViewExpertSettings.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gridViewExpertSettings.OptionsView.ShowGroupPanel = false;
            gridViewExpertSettings.OptionsView.ShowIndicator = false;
            gridViewExpertSettings.RowHeight = 25;
            gridViewExpertSettings.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(columnCategory, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(columnName, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // columnCategory
            // 
            resources.ApplyResources(columnCategory, "columnCategory");
            columnCategory.Name = "columnCategory";
            columnCategory.OptionsColumn.ReadOnly = true;
            columnCategory.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            // 
            // columnName
            // 
            resources.ApplyResources(columnName, "columnName");
            columnName.Name = "columnName";
            columnName.OptionsColumn.ReadOnly = true;
            columnName.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            // 
            // columnDescription
            // 
            resources.ApplyResources(columnDescription, "columnDescription");
            columnDescription.Name = "columnDescription";
            columnDescription.OptionsColumn.ReadOnly = true;
            columnDescription.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            // 
            // columnStatus
            // 
            resources.ApplyResources(columnStatus, "columnStatus");
            columnStatus.Name = "columnStatus";
            columnStatus.OptionsColumn.ReadOnly = true;
            columnStatus.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            // 
            // columnType
            // 
            resources.ApplyResources(columnType, "columnType");
            columnType.Name = "columnType";
            columnType.OptionsColumn.ReadOnly = true;
            columnType.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            // 
            // columnDefault
            // 
            resources.ApplyResources(columnDefault, "columnDefault");
            columnDefault.Name = "columnDefault";
            columnDefault.OptionsColumn.ReadOnly = true;
            columnDefault.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            // 
            // columnValue
            // 
            resources.ApplyResources(columnValue, "columnValue");
            columnValue.ColumnEdit = repositoryItemTextEdit1;
            columnValue.Name = "columnValue";
            columnValue.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(repositoryItemTextEdit1, "repositoryItemTextEdit1");
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // buttonResetAllToDefault
            // 
            resources.ApplyResources(buttonResetAllToDefault, "buttonResetAllToDefault");
            buttonResetAllToDefault.Name = "buttonResetAllToDefault";
            buttonResetAllToDefault.Click += buttonResetAllToDefault_Click;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Click += buttonCancel_Click;
            // 
            // simpleButtonOK
            // 
            resources.ApplyResources(simpleButtonOK, "simpleButtonOK");
            simpleButtonOK.Name = "simpleButtonOK";
            simpleButtonOK.Click += simpleButtonOK_Click;
            // 
            // errorProviderSettings
            // 
            errorProviderSettings.ContainerControl = this;
            // 
            // FormSettings
            // 
            AcceptButton = simpleButtonOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(simpleButtonOK);
            Controls.Add(buttonCancel);
            Controls.Add(xtraTabControlSettings);
            IconOptions.Icon = (Icon)resources.GetObject("FormSettings.IconOptions.Icon");
            Name = "FormSettings";
            FormClosing += FormSettings_FormClosing;
            Load += FormSettings_Load;
            ((ISupportInitialize)checkEditShowMissedCallCounter.Properties).EndInit();
            ((ISupportInitialize)xtraTabControlSettings).EndInit();
            xtraTabControlSettings.ResumeLayout(false);
            xtraTabPageBasics.ResumeLayout(false);
            ((ISupportInitialize)xtraTabControlBasic).EndInit();
            xtraTabControlBasic.ResumeLayout(false);
            xtraTabPageUserProfile.ResumeLayout(false);
            xtraTabPageUserProfile.PerformLayout();
            ((ISupportInitialize)comboBoxEditProfileLanguage.Properties).EndInit();
            ((ISupportInitialize)textEditConfirmNewPassword.Properties).EndInit();
            ((ISupportInitialize)textEditNewPassword.Properties).EndInit();
            ((ISupportInitialize)textEditProfileEMail.Properties).EndInit();
            ((ISupportInitialize)pictBoxButtonAvatar).EndInit();
            ((ISupportInitialize)textEditProfileFamilyName.Properties).EndInit();
            ((ISupportInitialize)textEditProfileFirstName.Properties).EndInit();
            xtraTabPageRegistration.ResumeLayout(false);
            xtraTabPageRegistration.PerformLayout();
            ((ISupportInitialize)checkEditUseCyterenAutoUpdate.Properties).EndInit();
            ((ISupportInitialize)checkEditAutostart.Properties).EndInit();
            ((ISupportInitialize)textEditPassword.Properties).EndInit();
            ((ISupportInitialize)checkEditSavePassword.Properties).EndInit();
            ((ISupportInitialize)textEditLoginId.Properties).EndInit();
            ((ISupportInitialize)textEditNetworkHost.Properties).EndInit();
            xtraTabPageDisplay.ResumeLayout(false);
            xtraTabPageDisplay.PerformLayout();
            ((ISupportInitialize)checkEditShowCallCounterGroups.Properties).EndInit();
            ((ISupportInitialize)checkEditShowCallCounterOwnPhoneNumber.Properties).EndInit();
            ((ISupportInitialize)checkEditShowPhoneNumberOnBlf.Properties).EndInit();
            ((ISupportInitialize)comboBoxEditLanguage.Properties).EndInit();
            ((ISupportInitialize)checkEditShowTopmost.Properties).EndInit();
            ((ISupportInitialize)checkEditMinimizeToTrayIcon.Properties).EndInit();
            ((ISupportInitialize)checkEditStartMinimized.Properties).EndInit();
            ((ISupportInitialize)comboBoxEditSkinSelection.Properties).EndInit();
            xtraTabPageHotkeys.ResumeLayout(false);
            xtraTabPageHotkeys.PerformLayout();
            ((ISupportInitialize)textEditHotkey.Properties).EndInit();
            ((ISupportInitialize)comboBoxHotkeyFunction.Properties).EndInit();
            xtraTabPageTelephony.ResumeLayout(false);
            ((ISupportInitialize)xtraTabControlTelephony).EndInit();
            xtraTabControlTelephony.ResumeLayout(false);
            xtraTabPageSoftPhone.ResumeLayout(false);
            xtraTabPageSoftPhone.PerformLayout();
            ((ISupportInitialize)checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall.Properties).EndInit();
            ((ISupportInitialize)checkEditSetSoftphoneAsPrimaryPhoneOnLogon.Properties).EndInit();
            ((ISupportInitialize)checkEditUseSoftPhone.Properties).EndInit();
            xtraTabPageAudio.ResumeLayout(false);
            xtraTabPageAudio.PerformLayout();
            ((ISupportInitialize)listBoxControlSpeakers).EndInit();
            ((ISupportInitialize)listBoxControlMicrophone).EndInit();
            xtraTabPageRinging.ResumeLayout(false);
            xtraTabPageRinging.PerformLayout();
            ((ISupportInitialize)comboBoxEditRingtoneExternal.Properties).EndInit();
            ((ISupportInitialize)comboBoxEditRingtoneInternal.Properties).EndInit();
            ((ISupportInitialize)checkEditUseKuandoBusyLight.Properties).EndInit();
            ((ISupportInitialize)checkEditPlayRingingSound.Properties).EndInit();
            ((ISupportInitialize)listBoxControlRinging).EndInit();
            xtraTabPageCallManager.ResumeLayout(false);
            xtraTabPageCallManager.PerformLayout();
            ((ISupportInitialize)checkEditShowCallManagerPanelForNewCall.Properties).EndInit();
            ((ISupportInitialize)checkEditHideWindowAfterCall.Properties).EndInit();
            ((ISupportInitialize)checkEditFlashWindowOnNewCall.Properties).EndInit();
            xtraTabPageVideo.ResumeLayout(false);
            xtraTabPageVideo.PerformLayout();
            ((ISupportInitialize)comboBoxEditVideoQuality.Properties).EndInit();
            xtraTabPageChatAndStatus.ResumeLayout(false);
            ((ISupportInitialize)xtraTabControlChatAndStatus).EndInit();
            xtraTabControlChatAndStatus.ResumeLayout(false);
            xtraTabPageChat.ResumeLayout(false);
            xtraTabPageChat.PerformLayout();
            ((ISupportInitialize)checkEditOpenChatsFromLastSession.Properties).EndInit();
            ((ISupportInitialize)checkEditShowPopForNewChatMessages.Properties).EndInit();
            ((ISupportInitialize)buttonEditFileTransferTargetDirectory.Properties).EndInit();
            ((ISupportInitialize)checkEditPlaySoundForNewChatMessage.Properties).EndInit();
            ((ISupportInitialize)checkEditPlaySoundForNewChatSession.Properties).EndInit();
            ((ISupportInitialize)checkEditShowWindowOnNewChatMessage.Properties).EndInit();
            ((ISupportInitialize)checkEditFlashWindowOnNewChatMessage.Properties).EndInit();
            xtraTabPageStatus.ResumeLayout(false);
            xtraTabPageStatus.PerformLayout();
            ((ISupportInitialize)textEditStatusAppointment.Properties).EndInit();
            ((ISupportInitialize)textEditOfflineMessage.Properties).EndInit();
            ((ISupportInitialize)checkEditAutoAwayOnOfficeCalendarBusy.Properties).EndInit();
            ((ISupportInitialize)checkEditAutoAwayOnLock.Properties).EndInit();
            ((ISupportInitialize)checkEditAutoAwayOnScreenSaver.Properties).EndInit();
            ((ISupportInitialize)textEditIdleMessage.Properties).EndInit();
            ((ISupportInitialize)checkEditAutoAwayOnIdle.Properties).EndInit();
            ((ISupportInitialize)checkEditCheckForDefaultImApplicationOnStartup.Properties).EndInit();
            xtraTabPageStatusPresets.ResumeLayout(false);
            xtraTabPageBrowser.ResumeLayout(false);
            xtraTabPageBrowser.PerformLayout();
            ((ISupportInitialize)listBoxControlCallActionUrls).EndInit();
            ((ISupportInitialize)listBoxControlFavorites).EndInit();
            xtraTabPageEnableExpertMode.ResumeLayout(false);
            xtraTabPageEnableExpertMode.PerformLayout();
            ((ISupportInitialize)checkEditAcceptExpertModeRisks.Properties).EndInit();
            xtraTabPageExpertMode.ResumeLayout(false);
            xtraTabPageExpertMode.PerformLayout();
            ((ISupportInitialize)gridControlExpertSettings).EndInit();
            ((ISupportInitialize)gridViewExpertSettings).EndInit();
            ((ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((ISupportInitialize)errorProviderSettings).EndInit();
            ((ISupportInitialize)behaviorManager1).EndInit();
            ResumeLayout(false);
        }
    }
}
