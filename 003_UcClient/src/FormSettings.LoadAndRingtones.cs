/*
 * Prepares the settings form when it loads and handles the ringtone buttons. The load handler
 * fills the choice lists, attaches event handlers, and styles the expert settings grid. It then
 * loads the expert config items from Settings.Default and binds the form's editors to their
 * properties, so both the grid and the individual controls edit one shared object. After that it
 * starts server detection and the user profile request. The ringtone handlers reset, pick, or
 * preview the internal and external ringtones. Preview runs through the phone client, and the play
 * button's image switches between the start and stop images until OnNotificationSoundPlayed
 * restores both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Text;
using CefSharp;
using UccAPI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using UcClient.Properties;
using Control = System.Windows.Forms.Control;
using DataSourceUpdateMode = System.Windows.Forms.DataSourceUpdateMode;
using ListBoxControl = DevExpress.XtraEditors.ListBoxControl;
using FontStyle = System.Drawing.FontStyle;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using System.Windows.Forms;
using KeyPressEventArgs = System.Windows.Forms.KeyPressEventArgs;

namespace UcClient
{
	internal partial class FormSettings : XtraForm
	{
		private void FormSettings_Load(object sender, EventArgs e)
		{
			// The choice lists are filled before any data binding below, so values bound later
			// (such as the video quality index) can find a matching item.
			ShowHotkeyCommandsInComboBox();
			GetRingtones();
			foreach (string videoQuality in SupportedVideoQualities)
			{
				comboBoxEditVideoQuality.Properties.Items.Add(videoQuality);
			}

			foreach (string skinName in UccSkinManager.AvailableSkins)
			{
				comboBoxEditSkinSelection.Properties.Items.Add(skinName);
			}

			foreach (string languageName in SupportedLocalizationLanguageNames)
			{
				comboBoxEditLanguage.Properties.Items.Add(languageName);
			}

			// The default entry comes first, so every language sits one index lower here than in
			// comboBoxEditLanguage. For example, with two supported languages this list holds
			// three items, and the second language is at index 2 here but at index 1 in the UI
			// language list.
			comboBoxEditProfileLanguage.Properties.Items.Add(m_languageNameDefault);

			foreach (string languageName in SupportedLocalizationLanguageNames)
			{
				comboBoxEditProfileLanguage.Properties.Items.Add(languageName);
			}

			// Buttons[2] of each ringtone editor is the preview button; it starts with the start
			// image and is switched to the stop image while a sound plays.
			comboBoxEditRingtoneInternal.Properties.Buttons[2].Image = _imageStartPlayer;
			comboBoxEditRingtoneExternal.Properties.Buttons[2].Image = _imageStartPlayer;

			comboBoxEditLanguage.SelectedValueChanged += ComboBoxEditLanguage_SelectedValueChanged;
			// All three device list boxes share the microphone draw handler, so any change to its
			// drawing affects the speakers and ringing lists as well.
			listBoxControlMicrophone.DrawItem += listBoxControlMicrophone_DrawItem;
			listBoxControlSpeakers.DrawItem += listBoxControlMicrophone_DrawItem;
			listBoxControlRinging.DrawItem += listBoxControlMicrophone_DrawItem;
			listBoxControlMicrophone.SelectedIndexChanged += listBoxControlMicrophone_SelectedIndexChanged;
			listBoxControlSpeakers.SelectedIndexChanged += listBoxControlSpeakers_SelectedIndexChanged;
			listBoxControlRinging.SelectedIndexChanged += listBoxControlRinging_SelectedIndexChanged;
			textEditPassword.EditValueChanged += textEditPassword_EditValueChanged;
			checkEditSavePassword.CheckedChanged += checkEditSavePassword_CheckedChanged;
			simpleButtonUpMicrophone.Click += simpleButtonUpMicrophone_Click;
			simpleButtonRemoveMicrophone.Click += simpleButtonRemoveMicrophone_Click;
			simpleButtonDownMicrophone.Click += simpleButtonDownMicrophone_Click;
			simpleButtonUpSpeaker.Click += simpleButtonUpSpeaker_Click;
			simpleButtonRemoveSpeaker.Click += simpleButtonRemoveSpeaker_Click;
			simpleButtonDownSpeaker.Click += simpleButtonDownSpeaker_Click;
			simpleButtonDownRinging.Click += simpleButtonDownRinging_Click;
			simpleButtonRemoveRinging.Click += simpleButtonRemoveRinging_Click;
			simpleButtonUpRinging.Click += simpleButtonUpRinging_Click;
			checkEditUseSoftPhone.CheckedChanged += checkEditUseSoftPhone_CheckedChanged;
			buttonEditFileTransferTargetDirectory.ButtonClick += buttonEditFileTransferTargetDirectory_ButtonClick;
			// Buttons[1] opens file selection and Buttons[2] starts or stops the preview, for both
			// the internal and external ringtone editors.
			comboBoxEditRingtoneInternal.Properties.Buttons[1].Click += ComboBoxEditRingtoneInternal_Click;
			comboBoxEditRingtoneExternal.Properties.Buttons[1].Click += ComboBoxEditRingtoneExternal_Click;
			comboBoxEditRingtoneInternal.Properties.Buttons[2].Click += ComboBoxEditPlayRingtoneInternal_Click;
			comboBoxEditRingtoneExternal.Properties.Buttons[2].Click += ComboBoxEditPlayRingtoneExternal_Click;
			simpleButtonResetRingtoneInternal.Click += ComboBoxEditResetRingtoneInternalClick;
			simpleButtonResetRingtoneExternal.Click += ComboBoxEditResetRingtoneExternalClick;
			textEditHotkey.KeyDown += textEditHotkey_KeyDown;
			textEditHotkey.KeyPress += textEditHotkey_KeyPress;
			textEditHotkey.KeyUp += textEditHotkey_KeyUp;
			simpleButtonSetHotkey.Click += simpleButtonSetHotkey_Click;
			simpleButtonClearHotkey.Click += simpleButtonClearHotkey_Click;
			comboBoxHotkeyFunction.SelectedIndexChanged += comboBoxHotkeyFunction_SelectedIndexChanged;
			textEditNetworkHost.SelectedIndexChanged += textEditNetworkHost_SelectedIndexChanged;

			// Link, pressed and visited colours all use the form's ForeColor, so the documentation
			// link looks the same before and after it is clicked.
			hyperlinkLabelControlExpertModeDocumentation.Appearance.LinkColor = ForeColor;
			hyperlinkLabelControlExpertModeDocumentation.Appearance.PressedColor = ForeColor;
			hyperlinkLabelControlExpertModeDocumentation.Appearance.VisitedColor = ForeColor;

			gridViewExpertSettings.RowCellStyle += GridViewExpertSettings_RowCellStyle;
			gridViewExpertSettings.RowStyle += GridViewExpertSettings_RowStyle;
			gridViewExpertSettings.CustomDrawCell += GridViewExpertSettings_CustomDrawCell;
			gridViewExpertSettings.ShowFilterPopupListBox += GridViewExpertSettings_ShowFilterPopupListBox;
			gridViewExpertSettings.CustomRowCellEditForEditing += GridViewExpertSettings_CustomRowCellEditForEditing;

			// Focused, hide-selection and selected rows share one format, so a selected row looks
			// the same whether or not the grid has focus.
			gridViewExpertSettings.Appearance.Empty.BackColor = m_emptySpaceFormat.BackColor;
			gridViewExpertSettings.Appearance.EvenRow.BackColor = m_evenRowFormat.BackColor;
			gridViewExpertSettings.Appearance.OddRow.BackColor = m_oddRowFormat.BackColor;
			gridViewExpertSettings.Appearance.FocusedRow.BackColor = m_selectedRowFormat.BackColor;
			gridViewExpertSettings.Appearance.HideSelectionRow.BackColor = m_selectedRowFormat.BackColor;
			gridViewExpertSettings.Appearance.SelectedRow.BackColor = m_selectedRowFormat.BackColor;
			gridViewExpertSettings.Appearance.HeaderPanel.ForeColor = m_headerFormat.ForeColor;
			gridViewExpertSettings.Appearance.EvenRow.ForeColor = m_evenRowFormat.ForeColor;
			gridViewExpertSettings.Appearance.OddRow.ForeColor = m_oddRowFormat.ForeColor;
			gridViewExpertSettings.Appearance.FocusedRow.ForeColor = m_selectedRowFormat.ForeColor;
			gridViewExpertSettings.Appearance.HideSelectionRow.ForeColor = m_selectedRowFormat.ForeColor;
			gridViewExpertSettings.Appearance.SelectedRow.ForeColor = m_selectedRowFormat.ForeColor;

			// Users can type in the auto filter row but cannot switch its comparison condition.
			gridViewExpertSettings.OptionsFilter.AllowAutoFilterConditionChange = DefaultBoolean.False;

			checkEditShowMissedCallCounter.MouseDown += checkEditShowMissedCallCounter_MouseDown;
			checkEditShowCallCounterOwnPhoneNumber.MouseDown += checkEditShowCallCounterOwnPhoneNumber_MouseDown;
			checkEditShowCallCounterGroups.MouseDown += checkEditShowCallCounterGroups_MouseDown;

			// These fonts all come from the default grid format and differ only in style: italic,
			// bold, or bold italic. The auto filter row font is the exception, since it derives
			// from its own format.
			m_fontUserDefinedValueRow = new Font(m_formatDefault.Font, m_formatDefault.FontSize, FontStyle.Italic,
				m_formatDefault.FontUnit);
			m_fontEditValueColumn = new Font(m_formatDefault.Font, m_formatDefault.FontSize, FontStyle.Bold,
				m_formatDefault.FontUnit);
			m_fontUserDefinedEditValue = new Font(m_formatDefault.Font, m_formatDefault.FontSize,
				FontStyle.Bold | FontStyle.Italic, m_formatDefault.FontUnit);
			m_fontAutoFilterRow = new Font(m_autoFilterRowFormat.Font, m_autoFilterRowFormat.FontSize, FontStyle.Italic,
				m_autoFilterRowFormat.FontUnit);

			// With the text editor disabled, only the listed items can be chosen, and turning off
			// the mouse wheel stops scrolling from changing a value. "False" is item 0 and "True"
			// is item 1.
			m_booleanComboBox.TextEditStyle = TextEditStyles.DisableTextEditor;
			m_booleanComboBox.AllowMouseWheel = false;
			m_booleanComboBox.Items.Add("False");
			m_booleanComboBox.Items.Add("True");
			m_stringSelectionComboBox.TextEditStyle = TextEditStyles.DisableTextEditor;
			m_stringSelectionComboBox.AllowMouseWheel = false;
			// Sorting is off, so the selection items keep the order in which they are added.
			m_stringSelectionComboBox.Sorted = false;

			// Property names in this set are passed to AddProperties as items to skip when the
			// config items are built from Settings.Default.
			var itemsToIgnore = new HashSet<string>();

			if (!m_serverConnection.IsCallRecordingAllowed)
			{
				// When the server does not allow call recording, TraceLocalAudio is placed in the
				// skip set.
				itemsToIgnore.Add("TraceLocalAudio");
			}

			m_expertModeConfigItems.AddProperties(Settings.Default, itemsToIgnore);

			// Each column's FieldName must match a property of the objects in ConfigItems, or that
			// column stays empty. Captions are looked up as localized strings.
			columnCategory.FieldName = "LocalizedCategory";
			columnCategory.Caption = UccUtils.GetString("ColumnExpertSettingsCategory");
			columnName.FieldName = "InternalPropertyName";
			columnName.Caption = UccUtils.GetString("ColumnExpertSettingsName");
			columnDescription.FieldName = "Description";
			columnDescription.Caption = UccUtils.GetString("ColumnExpertSettingsDescription");
			columnStatus.FieldName = "Status";
			columnStatus.Caption = UccUtils.GetString("ColumnExpertSettingsStatus");
			columnType.FieldName = "StringType";
			columnType.Caption = UccUtils.GetString("ColumnExpertSettingsDataType");
			columnDefault.FieldName = "StringDefaultValue";
			columnDefault.Caption = UccUtils.GetString("ColumnExpertSettingsDefaultValue");
			columnValue.FieldName = "StringValue";
			columnValue.Caption = UccUtils.GetString("ColumExpertSettingsValue");

			gridControlExpertSettings.DataSource = m_expertModeConfigItems.ConfigItems;

			// Every binding uses formattingEnabled false and, unless stated otherwise, the default
			// OnValidation mode, which writes the value back to m_expertModeConfigItems only when
			// the control is validated.
			textEditNetworkHost.DataBindings.Add("EditValue", m_expertModeConfigItems, "NetworkHost", false);
			textEditLoginId.DataBindings.Add("EditValue", m_expertModeConfigItems, "LoginID", false);
			checkEditSavePassword.DataBindings.Add("EditValue", m_expertModeConfigItems, "SavePassword", false);
			checkEditUseCyterenAutoUpdate.DataBindings.Add("EditValue", m_expertModeConfigItems, "AutoUpdateEnabled", false);
			checkEditUseSoftPhone.DataBindings.Add("EditValue", m_expertModeConfigItems, "UseSoftPhone", false);
			checkEditSetSoftphoneAsPrimaryPhoneOnLogon.DataBindings.Add("EditValue", m_expertModeConfigItems, "SelectSoftPhoneOnLogin", false);
			checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall.DataBindings.Add("EditValue", m_expertModeConfigItems, "SelectSoftPhoneOnAcceptingCall", false);
			checkEditPlayRingingSound.DataBindings.Add("EditValue", m_expertModeConfigItems, "PlayRingingSound", false);
			checkEditUseKuandoBusyLight.DataBindings.Add("EditValue", m_expertModeConfigItems, "KuandoBusyLightEnabled", false);
			// This binding is on SelectedIndex, not EditValue, so VideoQuality holds a position in
			// SupportedVideoQualities and depends on the order in which that list was added.
			comboBoxEditVideoQuality.DataBindings.Add("SelectedIndex", m_expertModeConfigItems, "VideoQuality", false);
			checkEditShowCallManagerPanelForNewCall.DataBindings.Add("EditValue", m_expertModeConfigItems, "ShowCallManagerPanelOnNewCall", false);
			checkEditFlashWindowOnNewCall.DataBindings.Add("EditValue", m_expertModeConfigItems, "FlashWindowOnNewCall", false);
			checkEditHideWindowAfterCall.DataBindings.Add("EditValue", m_expertModeConfigItems, "HideWindowAfterCall", false);
			checkEditFlashWindowOnNewChatMessage.DataBindings.Add("EditValue", m_expertModeConfigItems, "FlashWindowOnNewChatMessage", false);
			checkEditShowWindowOnNewChatMessage.DataBindings.Add("EditValue", m_expertModeConfigItems, "ShowWindowOnNewChatMessage", false);
			checkEditShowPopForNewChatMessages.DataBindings.Add("EditValue", m_expertModeConfigItems, "ShowPopUpForNewChatMessages", false);
			checkEditPlaySoundForNewChatMessage.DataBindings.Add("EditValue", m_expertModeConfigItems, "PlaySoundOnNewChatMessage", false);
			checkEditPlaySoundForNewChatSession.DataBindings.Add("EditValue", m_expertModeConfigItems, "PlaySoundOnNewChatSession", false);
			checkEditOpenChatsFromLastSession.DataBindings.Add("EditValue", m_expertModeConfigItems, "OpenChatsFromLastSession", false);
			checkEditCheckForDefaultImApplicationOnStartup.DataBindings.Add("EditValue", m_expertModeConfigItems, "CheckIfUccClientIsDefaultImApp", false);
			buttonEditFileTransferTargetDirectory.DataBindings.Add("EditValue", m_expertModeConfigItems, "ReceivedFilesFolder", false);
			// The ringtone bindings use OnPropertyChanged, so a reset, a picked file or a typed
			// path reaches the config items right away, without waiting for validation.
			comboBoxEditRingtoneInternal.DataBindings.Add("EditValue", m_expertModeConfigItems, "SoundFileRingingInternal", false, DataSourceUpdateMode.OnPropertyChanged);
			comboBoxEditRingtoneExternal.DataBindings.Add("EditValue", m_expertModeConfigItems, "SoundFileRingingExternal", false, DataSourceUpdateMode.OnPropertyChanged);
			checkEditAutoAwayOnIdle.DataBindings.Add("EditValue", m_expertModeConfigItems, "AutoPresenceAwayOnIdle", false);
			checkEditAutoAwayOnOfficeCalendarBusy.DataBindings.Add("EditValue", m_expertModeConfigItems, "AutoPresenceAwayOnOfficeCalendarBusy", false);
			checkEditAutoAwayOnScreenSaver.DataBindings.Add("EditValue", m_expertModeConfigItems, "AutoPresenceAwayOnScreensaver", false);
			checkEditAutoAwayOnLock.DataBindings.Add("EditValue", m_expertModeConfigItems, "AutoPresenceAwayOnLock", false);
			textEditIdleMessage.DataBindings.Add("EditValue", m_expertModeConfigItems, "AutoPresenceAwayMessage", false);
			textEditOfflineMessage.DataBindings.Add("EditValue", m_expertModeConfigItems, "AutoPresenceOfflineMessage", false);
			textEditStatusAppointment.DataBindings.Add("EditValue", m_expertModeConfigItems, "AutoPresenceAppointmentMessage", false);
			comboBoxEditSkinSelection.DataBindings.Add("EditValue", m_expertModeConfigItems, "SkinName", false);
			checkEditStartMinimized.DataBindings.Add("EditValue", m_expertModeConfigItems, "StartMinimized", false);
			checkEditMinimizeToTrayIcon.DataBindings.Add("EditValue", m_expertModeConfigItems, "MinimizeToTrayIcon", false);
			checkEditShowTopmost.DataBindings.Add("EditValue", m_expertModeConfigItems, "ShowWindowTopmost", false);
			checkEditShowPhoneNumberOnBlf.DataBindings.Add("EditValue", m_expertModeConfigItems, "ShowPhoneNumberOnBlf", false);
			// The three call counter boxes update their source on every change, which keeps the
			// dependent boxes' enabled state in step with the missed call counter value.
			checkEditShowMissedCallCounter.DataBindings.Add("EditValue", m_expertModeConfigItems, "ShowMissedCallCounter", false, DataSourceUpdateMode.OnPropertyChanged);
			checkEditShowCallCounterOwnPhoneNumber.DataBindings.Add("EditValue", m_expertModeConfigItems, "ShowCallCounterOwnPhoneNumber", false, DataSourceUpdateMode.OnPropertyChanged);
			checkEditShowCallCounterGroups.DataBindings.Add("EditValue", m_expertModeConfigItems, "ShowCallCounterGroups", false, DataSourceUpdateMode.OnPropertyChanged);
			// Subscription happens after all bindings are in place, so
			// OnExpertModeConfigItemsPropertyChanged reacts only to changes made after setup.
			m_expertModeConfigItems.PropertyChanged += OnExpertModeConfigItemsPropertyChanged;

			// The stored value is a language code, which is converted to its display name here.
			// The profile language then starts with the same name.
			comboBoxEditLanguage.Text = LocalizationLanguageNameFromCode(m_expertModeConfigItems.LanguageCodeUI);
			comboBoxEditProfileLanguage.Text = comboBoxEditLanguage.Text;

			// The own-number and group counters depend on the missed call counter, so they start
			// disabled when it is off.
			if (!m_expertModeConfigItems.ShowMissedCallCounter)
			{
				checkEditShowCallCounterOwnPhoneNumber.Enabled = false;
				checkEditShowCallCounterGroups.Enabled = false;
			}

			SetValues();

			// The handler is attached before detection starts, so any result that detection raises
			// reaches OnReceivedAutoprov.
			m_autoprovisioning.ReceivedAutoprov += OnReceivedAutoprov;
			m_autoprovisioning.DetectServerAsync();

			pictBoxButtonAvatar.Image = UccSkinManager.RenderSvg("OwnPresence", "portrait_default.svg",
				UccSkinManager.UpScaleSize(42, 42, true), false);

			// Profile settings start disabled while the user data request is outstanding. Its
			// result arrives through OnUserMeReceived, and no request is made when
			// m_serverConnection is null.
			EnableUserProfileSettings(false);

			m_serverConnection?.RestApiWrapper.GetUserMeAsync(OnUserMeReceived);

			// Expert mode is shown only when it is enabled; otherwise loading ends here.
			if (!ExpertModeEnabled) return;
			ShowExpertMode(false);
		}

		/// <summary>
		/// Both reset handlers write the same Settings.Default.SoundFileRinging value, so internal
		/// and external ringtones reset to one shared default. Because the binding uses
		/// OnPropertyChanged, the config item changes immediately.
		/// </summary>
		private void ComboBoxEditResetRingtoneInternalClick(object sender, EventArgs e)
		{
			comboBoxEditRingtoneInternal.EditValue = Settings.Default.SoundFileRinging;
		}

		private void ComboBoxEditResetRingtoneExternalClick(object sender, EventArgs e)
		{
			comboBoxEditRingtoneExternal.EditValue = Settings.Default.SoundFileRinging;
		}

		/// <summary>
		/// SelectFile receives the current path, and its result replaces the editor text.
		/// </summary>
		private void ComboBoxEditRingtoneInternal_Click(object sender, EventArgs e)
		{
			comboBoxEditRingtoneInternal.Text = SelectFile(comboBoxEditRingtoneInternal.Text);
		}

		private void ComboBoxEditRingtoneExternal_Click(object sender, EventArgs e)
		{
			comboBoxEditRingtoneExternal.Text = SelectFile(comboBoxEditRingtoneExternal.Text);
		}

		/// <summary>
		/// The playing check covers any notification sound, not only this ringtone. For example, if
		/// the external preview is playing, clicking this button stops that sound and resets both
		/// buttons instead of starting the internal ringtone.
		/// </summary>
		private void ComboBoxEditPlayRingtoneInternal_Click(object sender, EventArgs e)
		{
			if (m_serverConnection.PhoneClient.IsNotificationSoundPlaying())
			{
				m_serverConnection.PhoneClient.StopNotificationSound();

				// Called directly after stopping so that both preview buttons show the start image
				// again.
				OnNotificationSoundPlayed();
			}
			else
			{
				var ringtone = comboBoxEditRingtoneInternal.Text;
				// The stop image is set before playback starts, so the button shows that the next
				// click will stop the sound.
				comboBoxEditRingtoneInternal.Properties.Buttons[2].Image = _imageStopPlayer;
				// The path is passed by reference, so the helper may replace the text-box value
				// before it is played.
				UccUtils.EditInternalRingtonePathIfDefault(ref ringtone);
				m_serverConnection.PhoneClient.PlayNotificationSound(ringtone, OnNotificationSoundPlayed);
			}
		}

		private void ComboBoxEditPlayRingtoneExternal_Click(object sender, EventArgs e)
		{
			if (m_serverConnection.PhoneClient.IsNotificationSoundPlaying())
			{
				m_serverConnection.PhoneClient.StopNotificationSound();

				OnNotificationSoundPlayed();
			}
			else
			{
				var ringtone = comboBoxEditRingtoneExternal.Text;
				comboBoxEditRingtoneExternal.Properties.Buttons[2].Image = _imageStopPlayer;
				// This uses the external counterpart of the path helper; otherwise it mirrors the
				// internal handler.
				UccUtils.EditExternalRingtonePathIfDefault(ref ringtone);
				m_serverConnection.PhoneClient.PlayNotificationSound(ringtone, OnNotificationSoundPlayed);
			}
		}

		/// <summary>
		/// This runs as the playback completion callback and after a manual stop. It resets both
		/// buttons because either one may be showing the stop image.
		/// </summary>
		private void OnNotificationSoundPlayed()
		{
			comboBoxEditRingtoneInternal.Properties.Buttons[2].Image = _imageStartPlayer;
			comboBoxEditRingtoneExternal.Properties.Buttons[2].Image = _imageStartPlayer;
		}
	}
}
