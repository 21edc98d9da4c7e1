/*
 * Event handlers and helpers for the settings dialog's sections. They reorder and remove audio
 * devices in list boxes, style and edit the expert mode configuration grid, capture and check
 * global hotkeys, fill network host data from auto-provisioning, switch to the expert mode layout
 * and read or write the per-user autostart registry entries. The hotkey key handlers record the
 * last pressed key and modifiers in form fields, and the set and clear buttons apply them to the
 * command chosen in the function combo box. Expert mode column widths and window bounds round-trip
 * through Settings.Default via GetColumnWidths and SetColumnWidths. m_expertModeConfigItems holds
 * the grid's values, and the network handlers update it too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CefSharp;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using Microsoft.Win32;
using NLog;
using UcClient.Properties;
using UccAPI;
using UccSipPhone;

namespace UcClient
{
    /// <summary>
    /// Form to configure the application settings.
    /// </summary>
    internal partial class FormSettings : XtraForm
    {
        #region methods of forms environment

        private void simpleButtonRemoveRinging_Click(object sender, EventArgs e)
        {
            RemoveSelectedSipAudioDevice(listBoxControlRinging);
        }

        private void simpleButtonUpRinging_Click(object sender, EventArgs e)
        {
            MoveSelectedSipAudioDeviceUp(listBoxControlRinging);
        }

        /// <summary>
        /// Remove is enabled only for an unplugged device, the same rule
        /// RemoveSelectedSipAudioDevice enforces. With no selection, or a selected item that is not
        /// a UccSipAudioDevice, the button is disabled.
        /// </summary>
        private static void EnableDisableRemoveSelectedSoundDeviceButton(ListBoxControl listBox, SimpleButton button)
        {
            bool enableRemoveButton = false;
            if (listBox.SelectedItem is UccSipAudioDevice sipAudioDevice)
            {
                enableRemoveButton = !sipAudioDevice.IsPluggedIn;
            }

            button.Enabled = enableRemoveButton;
        }

        /// <summary>
        /// Moves the selected device one slot toward the top by removing it and inserting it again
        /// at index - 1, then reselects it so the selection follows the moved item. For example, an
        /// item at index 2 ends up at index 1. The top item stays where it is, and with no
        /// selection the type check returns early.
        /// </summary>
        private static void MoveSelectedSipAudioDeviceUp(ListBoxControl listBox)
        {
            var index = listBox.SelectedIndex;
            if (index == 0)
            {
                return;
            }

            if (!(listBox.SelectedItem is UccSipAudioDevice sipAudioDevice))
            {
                return;
            }

            listBox.Items.Remove(sipAudioDevice);
            index--;
            listBox.Items.Insert(index, sipAudioDevice);
            listBox.SelectedItem = sipAudioDevice;
        }

        /// <summary>
        /// Mirror of MoveSelectedSipAudioDeviceUp. For example, with 3 items and index 2, 2 + 1
        /// &gt;= 3 makes it return, so the last item stays where it is. Otherwise the item is
        /// reinserted at index + 1 and reselected.
        /// </summary>
        private static void MoveSelectedSipAudioDeviceDown(ListBoxControl listBox)
        {
            var index = listBox.SelectedIndex;
            if (index + 1 >= listBox.Items.Count)
            {
                return;
            }

            if (!(listBox.SelectedItem is UccSipAudioDevice sipAudioDevice))
            {
                return;
            }

            listBox.Items.Remove(sipAudioDevice);
            index++;
            listBox.Items.Insert(index, sipAudioDevice);
            listBox.SelectedItem = sipAudioDevice;
        }

        /// <summary>
        /// Only devices that are not plugged in can be removed. A plugged-in device, or a selection
        /// that is not a UccSipAudioDevice, leaves the list unchanged.
        /// </summary>
        private static void RemoveSelectedSipAudioDevice(ListBoxControl listBox)
        {
            if (!(listBox.SelectedItem is UccSipAudioDevice sipAudioDevice))
            {
                return;
            }

            if (sipAudioDevice.IsPluggedIn)
            {
                return;
            }

            listBox.Items.Remove(sipAudioDevice);
        }

        #endregion

        #region methods for expert mode configuration grid

        /// <summary>
        /// Chooses a per-row editor for the value column: boolean settings get the shared boolean
        /// combo box, and settings with list items get the shared string selection combo box. Rows
        /// of other types keep the column's default editor.
        /// </summary>
        private void GridViewExpertSettings_CustomRowCellEditForEditing(object sender,
            CustomRowCellEditEventArgs eventArgs)
        {
            if (eventArgs.Column.FieldName != "StringValue")
            {
                return;
            }

            var settingsItem = gridControlExpertSettings.MainView.GetRow(eventArgs.RowHandle) as ExpertModeConfigItem;
            if (settingsItem == null)
            {
                return;
            }

            if (settingsItem.PropertyType == typeof(bool))
            {
                eventArgs.RepositoryItem = m_booleanComboBox;
            }
            else if (settingsItem.HasListItems)
            {
                m_stringSelectionComboBox.Items.Clear();
                m_stringSelectionComboBox.Items.AddRange(settingsItem.ListItems);
                eventArgs.RepositoryItem = m_stringSelectionComboBox;
            }
        }

        /// <summary>
        /// Removes the localized blanks entry from the column filter popup. Matching uses the
        /// GridLocalizer text, so it follows the active grid language.
        /// </summary>
        private void GridViewExpertSettings_ShowFilterPopupListBox(object sender,
            FilterPopupListBoxEventArgs eventArgs)
        {
            var value = GridLocalizer.Active.GetLocalizedString(GridStringId.PopupFilterBlanks);
            foreach (var obj in eventArgs.ComboBox.Items)
            {
                if (!(obj is FilterItem item) || item.Text != value)
                {
                    continue;
                }

                // The loop stops right after the removal, so it does not go on over the collection
                // it just changed.
                eventArgs.ComboBox.Items.Remove(obj);
                break;
            }
        }

        /// <summary>
        /// When the auto-filter row cell is empty, it shows a localized search hint in red instead.
        /// Data rows and cells that already hold filter text are left alone.
        /// </summary>
        private void GridViewExpertSettings_CustomDrawCell(object sender, RowCellCustomDrawEventArgs eventArgs)
        {
            if (eventArgs.RowHandle != GridControl.AutoFilterRowHandle)
            {
                return;
            }

            if (!string.IsNullOrEmpty(eventArgs.DisplayText))
            {
                return;
            }

            eventArgs.Appearance.ForeColor = UccSkinManager.GetColor(UccColors.Red);
            eventArgs.DisplayText = UccUtils.GetString("DisplayMessageSearchSetting");
        }

        /// <summary>
        /// Value column cells alternate their fore color by even or odd row handle. For example,
        /// handle 4 takes the even row format. They use a distinct font when the setting differs
        /// from its default. All other columns are drawn gray and are only made distinct for
        /// non-default rows.
        /// </summary>
        private void GridViewExpertSettings_RowCellStyle(object sender, RowCellStyleEventArgs eventArgs)
        {
            if (eventArgs.RowHandle == GridControl.AutoFilterRowHandle)
            {
                return;
            }

            var userDefinedValue = false;
            // A row counts as user-defined only when it is an ExpertModeConfigItem whose IsDefault
            // is false.
            if (gridControlExpertSettings.MainView.GetRow(eventArgs.RowHandle) is ExpertModeConfigItem settingsItem &&
                !settingsItem.IsDefault)
            {
                userDefinedValue = true;
            }

            if (eventArgs.Column == columnValue)
            {
                var isEvenRowNumber = eventArgs.RowHandle % 2 == 0;
                eventArgs.Appearance.ForeColor = isEvenRowNumber ? m_evenRowFormat.ForeColor : m_oddRowFormat.ForeColor;
                eventArgs.Appearance.Font = userDefinedValue ? m_fontUserDefinedEditValue : m_fontEditValueColumn;
            }
            else
            {
                eventArgs.Appearance.ForeColor = UccSkinManager.GetColor(UccColors.Gray);

                if (userDefinedValue)
                {
                    eventArgs.Appearance.Font = m_fontUserDefinedValueRow;
                }
            }
        }

        /// <summary>
        /// Only the auto-filter row gets its own back color, fore color and font. Data rows keep
        /// the grid's default row style.
        /// </summary>
        private void GridViewExpertSettings_RowStyle(object sender, RowStyleEventArgs eventArgs)
        {
            if (eventArgs.RowHandle == GridControl.AutoFilterRowHandle)
            {
                eventArgs.Appearance.BackColor = m_autoFilterRowFormat.BackColor;
                eventArgs.Appearance.ForeColor = m_autoFilterRowFormat.ForeColor;
                eventArgs.Appearance.Font = m_fontAutoFilterRow;
            }
        }

        #endregion

        #region methods for sound device sections

        /// <summary>
        /// Owner-draws an audio device entry: unplugged devices are drawn in italics, and the text
        /// is inset 4 pixels from the left edge. Setting e.Handled tells the list box to skip its
        /// own drawing. If an exception occurs first, the handler returns without setting it.
        /// </summary>
        private void listBoxControlMicrophone_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            try
            {
                var sipAudioDevice = e.Item as UccSipAudioDevice;

                var solidColorBrushForeground = UccSkinManager.GetSolidColorBrush(UccSkinManager.GetColor(UccColors.UccFillColorSelected));
                var solidColorBrushFocusBackground = UccSkinManager.GetSolidColorBrush(m_selectedRowFormat.BackColor);
                var solidColorBrushBackground = UccSkinManager.GetSolidColorBrush(UccSkinManager.GetColor(UccColors.Gray));
                var solidColorBrushSelectedBackground =
                    UccSkinManager.GetSolidColorBrush(m_selectedRowFormat.ForeColor);

                var textBounds = new Rectangle(e.Bounds.X + 4, e.Bounds.Y, e.Bounds.Width - 4, e.Bounds.Height);

                var friendlyName = string.Empty;
                var isPluggedIn = true;
                if (sipAudioDevice != null)
                {
                    friendlyName = sipAudioDevice.FriendlyName;
                    isPluggedIn = sipAudioDevice.IsPluggedIn;
                }

                // The two wave mapper device names are replaced by localized labels for the
                // Windows default device and the default communication device.
                if (friendlyName == "Wave mapper media")
                {
                    friendlyName = UccUtils.GetString("SoundDeviceWindowsDefault");
                }

                if (friendlyName == "Wave mapper")
                {
                    friendlyName = UccUtils.GetString("SoundDeviceWindowsDefaultCommunicationDevice");
                }

                // The font is created per item because its style depends on the plug-in state. The
                // using block disposes it after drawing.
                using (var fontStyle =
                    new Font(e.Appearance.Font.Name, e.Appearance.Font.Size,
                        isPluggedIn ? FontStyle.Regular : FontStyle.Italic, e.Appearance.Font.Unit))
                {
                    // Selected items are filled with the selected row format's back color and
                    // drawn with its fore color. Other items get the UccFillColorSelected fill and
                    // gray text.
                    if ((e.State & DrawItemState.Selected) != 0)
                    {
                        e.Cache.FillRectangle(solidColorBrushFocusBackground, e.Bounds);
                        e.Cache.DrawString(friendlyName, fontStyle, solidColorBrushSelectedBackground, textBounds,
                            e.Appearance.GetStringFormat());
                    }
                    else
                    {
                        e.Cache.FillRectangle(solidColorBrushForeground, e.Bounds);
                        e.Cache.DrawString(friendlyName, fontStyle, solidColorBrushBackground, textBounds,
                            e.Appearance.GetStringFormat());
                    }
                }

                e.Handled = true;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region methods for soft phone section

        private void checkEditUseSoftPhone_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableSoftPhoneSettings();
        }

        /// <summary>
        /// The two phone options that depend on the soft phone follow the use soft phone check box,
        /// enabled only while it is checked.
        /// </summary>
        private void EnableDisableSoftPhoneSettings()
        {
            var enableSoftPhoneSettings = checkEditUseSoftPhone.Checked;
            checkEditSetSoftphoneAsPrimaryPhoneOnLogon.Enabled = enableSoftPhoneSettings;
            checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall.Enabled = enableSoftPhoneSettings;
        }

        #endregion

        #region methods for file receiving section

        private void buttonEditFileTransferTargetDirectory_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Only the glyph button opens the folder browser. If the dialog is cancelled,
            // SelectDirectory returns the current text, so the field stays the same.
            if (e.Button.Kind == ButtonPredefines.Glyph)
            {
                buttonEditFileTransferTargetDirectory.Text =
                    SelectDirectory(buttonEditFileTransferTargetDirectory.Text);
            }
        }

        #endregion

        #region methods for ui command hotkey settings

        private void SetHotkeyEditText(Keys modifiers, Keys key)
        {
            textEditHotkey.Text = UccHotkeySetting.GetHotkeyText(modifiers, key);
        }

        /// <summary>
        /// Records the pressed key combination instead of letting it be typed. Pressing only a
        /// modifier (Control, Alt, right Alt or Shift) clears the stored key and disables the set
        /// button, so the box shows just the modifiers. Any other key is stored even when it is not
        /// a valid hotkey, so the box shows it next to a warning.
        /// </summary>
        private void textEditHotkey_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;

            m_lastEnteredHotkeyEditModifiers = e.Modifiers;
            switch (e.KeyCode)
            {
                case Keys.None:
                case Keys.ControlKey:
                case Keys.Menu:
                case Keys.ShiftKey:
                case Keys.RMenu:
                    m_lastEnteredHotkeyEditKey = Keys.None;
                    errorProviderSettings.SetError(textEditHotkey, "", ErrorType.None);
                    simpleButtonSetHotkey.Enabled = false;
                    break;
                default:
                    if (UccHotkeySetting.IsValidHotkey(m_lastEnteredHotkeyEditModifiers, e.KeyCode))
                    {
                        m_lastEnteredHotkeyEditKey = e.KeyCode;
                        errorProviderSettings.SetError(textEditHotkey, "", ErrorType.None);
                        simpleButtonSetHotkey.Enabled = true;
                    }
                    else
                    {
                        m_lastEnteredHotkeyEditKey = e.KeyCode;
                        errorProviderSettings.SetError(textEditHotkey, UccUtils.GetString("HotkeyNotAllowed"),
                            ErrorType.Warning);
                        simpleButtonSetHotkey.Enabled = false;
                    }

                    break;
            }

            SetHotkeyEditText(m_lastEnteredHotkeyEditModifiers, m_lastEnteredHotkeyEditKey);
        }

        private void textEditHotkey_KeyPress(object sender, KeyPressEventArgs e)
        {
            // to avoid inputting a char that was made with a combination of hotkeys to the edit
            e.Handled = true;
        }

        private void textEditHotkey_KeyUp(object sender, KeyEventArgs e)
        {
            // to avoid showing menu or pressing button
            e.Handled = true;
        }

        /// <summary>
        /// Does nothing when neither a key nor a modifier has been captured. The combination is
        /// validated again before it is applied to the selected command.
        /// </summary>
        private void simpleButtonSetHotkey_Click(object sender, EventArgs e)
        {
            if (m_lastEnteredHotkeyEditKey == Keys.None && m_lastEnteredHotkeyEditModifiers == Keys.None)
            {
                return;
            }

            if (UccHotkeySetting.IsValidHotkey(m_lastEnteredHotkeyEditModifiers, m_lastEnteredHotkeyEditKey))
            {
                SetHotkeySettingForSelectedCommand();
            }
            else
            {
                errorProviderSettings.SetError(textEditHotkey, UccUtils.GetString("HotkeyNotAllowed"),
                    ErrorType.Warning);
            }
        }

        /// <summary>
        /// Clears the captured key and modifiers. SetHotkeySettingForSelectedCommand then sees
        /// Keys.None and removes the hotkey from the selected command.
        /// </summary>
        private void simpleButtonClearHotkey_Click(object sender, EventArgs e)
        {
            textEditHotkey.Text = string.Empty;
            m_lastEnteredHotkeyEditKey = Keys.None;
            m_lastEnteredHotkeyEditModifiers = Keys.None;
            SetHotkeySettingForSelectedCommand();
        }

        /// <summary>
        /// Keeps m_currentEditHotkeySetting in sync with the combo box and shows that command's
        /// stored hotkey. A null selection returns early without changing the current setting.
        /// </summary>
        private void comboBoxHotkeyFunction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (comboBoxHotkeyFunction.SelectedItem == null)
                {
                    return;
                }

                m_currentEditHotkeySetting = comboBoxHotkeyFunction.SelectedItem as UccHotkeySetting;
                if (m_currentEditHotkeySetting == null)
                {
                    return;
                }

                ShowHotkeySetting(m_currentEditHotkeySetting);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Setting the index to -1 and back raises SelectedIndexChanged twice. The second call
        /// reloads the command and shows its updated hotkey in the text box. The first call returns
        /// early because SelectedItem is null.
        /// </summary>
        private void ForceRefreshOfSelectedHotkeyCommand()
        {
            var index = comboBoxHotkeyFunction.SelectedIndex;
            comboBoxHotkeyFunction.SelectedIndex = -1;
            comboBoxHotkeyFunction.SelectedIndex = index;
        }

        /// <summary>
        /// Applies the captured combination to the selected command. No key means the hotkey is
        /// unset. A combination already used by another configured command is refused. Otherwise it
        /// is registered once against the main form's handle as a test.
        /// </summary>
        private void SetHotkeySettingForSelectedCommand()
        {
            if (m_currentEditHotkeySetting == null)
            {
                return;
            }

            errorProviderSettings.SetError(textEditHotkey, string.Empty, ErrorType.None);

            // unset hotkey
            if (m_lastEnteredHotkeyEditKey == Keys.None)
            {
                m_currentEditHotkeySetting.HotkeyChar = 0;
                m_currentEditHotkeySetting.HotkeyModifier = 0;
                ForceRefreshOfSelectedHotkeyCommand();
                return;
            }

            // check if hotkey is assigned to another command
            var assignedToOtherCommand = false;
            // A conflict needs the same key code and the same converted modifier value on a
            // command with a different HotkeyId. Comparing the command against itself is skipped,
            // so reassigning its own hotkey is allowed.
            foreach (var hotkeySetting in HotKeySettings.ConfiguredHotkeys)
            {
                if (m_currentEditHotkeySetting.HotkeyId == hotkeySetting.HotkeyId)
                {
                    continue;
                }

                if ((int)m_lastEnteredHotkeyEditKey != hotkeySetting.HotkeyChar)
                {
                    continue;
                }

                if (UccHotkeySetting.GetGlobalHotkeyModifierFromKeysModifier(m_lastEnteredHotkeyEditModifiers) !=
                    hotkeySetting.HotkeyModifier)
                {
                    continue;
                }

                assignedToOtherCommand = true;
                break;
            }

            if (assignedToOtherCommand)
            {
                errorProviderSettings.SetError(textEditHotkey,
                    UccUtils.GetString("HotkeyAlreadyAssignedToOtherCommand"), ErrorType.Critical);
                return;
            }

            // validate hotkey by trying to add it
            var result = KeyboardHelper.RegisterHotkey((int)m_lastEnteredHotkeyEditKey,
                UccHotkeySetting.GetGlobalHotkeyModifierFromKeysModifier(m_lastEnteredHotkeyEditModifiers),
                m_mainForm.Handle, m_currentEditHotkeySetting.HotkeyId);
            // A result of 0 is a successful test registration. The hotkey is unregistered right
            // away and only stored on the setting. 1409 is reported as taken by another
            // application. -1 and any other value fall through to the generic registration failure
            // message.
            if (result != -1)
            {
                switch (result)
                {
                    case 0:
                        KeyboardHelper.UnregisterHotkey(m_currentEditHotkeySetting.HotkeyId);
                        m_currentEditHotkeySetting.HotkeyChar = (int)m_lastEnteredHotkeyEditKey;
                        m_currentEditHotkeySetting.HotkeyModifier =
                            UccHotkeySetting.GetGlobalHotkeyModifierFromKeysModifier(
                                m_lastEnteredHotkeyEditModifiers);
                        ForceRefreshOfSelectedHotkeyCommand();
                        return;
                    case 1409:
                        errorProviderSettings.SetError(textEditHotkey,
                            UccUtils.GetString("HotkeyAlreadyAssignedToOtherApplication"), ErrorType.Critical);
                        return;
                }
            }

            errorProviderSettings.SetError(textEditHotkey, UccUtils.GetString("HotkeyRegistrationFailed"),
                ErrorType.Critical);
        }

        /// <summary>
        /// The stored global hotkey modifier is converted back to Keys modifiers and the key code
        /// cast back to Keys, so the text matches what the user typed. Any earlier error on the
        /// edit is cleared.
        /// </summary>
        private void ShowHotkeySetting(UccHotkeySetting hotkeySetting)
        {
            SetHotkeyEditText(
                UccHotkeySetting.KeysModifierFromGlobalHotkeyModifiersSetModifierCheckboxes(hotkeySetting
                    .HotkeyModifier),
                (Keys)hotkeySetting.HotkeyChar);
            errorProviderSettings.SetError(textEditHotkey, string.Empty, ErrorType.None);
        }

        /// <summary>
        /// Show all available supported commands in the comboBoxHotkeyFunction.
        /// </summary>
        private void ShowHotkeyCommandsInComboBox()
        {
            comboBoxHotkeyFunction.Properties.Items.Clear();
            foreach (var hotkeySetting in HotKeySettings.ConfiguredHotkeys)
            {
                // Without a premium license, premium hotkey commands are left out of the list, so
                // they cannot be selected or configured here.
                if (!m_mainForm.m_hasPremiumLicense && FormMain.IsPremiumHotkey(hotkeySetting.HotkeyId))
                {
                    continue;
                }

                comboBoxHotkeyFunction.Properties.Items.Add(hotkeySetting);
            }
        }

        #endregion

        #region methods for phone section

        /// <summary>
        /// Just read all files in the ringtones folder and add them as ringtone options.
        /// </summary>
        private void GetRingtones()
        {
            // The same extension-less names go into both the internal and external ringtone lists.
            // Existing items are kept and new entries are appended.
            foreach (var ringToneFile in UccUtils.GetRingtones())
            {
                var fileNameOnly = Path.GetFileNameWithoutExtension(ringToneFile);
                comboBoxEditRingtoneInternal.Properties.Items.Add(fileNameOnly);
                comboBoxEditRingtoneExternal.Properties.Items.Add(fileNameOnly);
            }
        }

        #endregion

        #region methods for network section

        /// <summary>
        /// BeginInvoke queues the handling onto the form's UI thread and returns without waiting
        /// for it.
        /// </summary>
        private void OnReceivedAutoprov(UccAutoProvisoningInfo addressInfo)
        {
            BeginInvoke(new Action(() => { HandleOnReceivedAutoprov(addressInfo); }));
        }

        /// <summary>
        /// Every auto-provisioning result is added to the host drop-down. The network host and UCI
        /// port are filled in only while no host is configured yet, so the first result fills an
        /// empty host and later ones only add choices.
        /// </summary>
        private void HandleOnReceivedAutoprov(UccAutoProvisoningInfo autoProvInfo)
        {
            textEditNetworkHost.Properties.Items.Add(autoProvInfo);

            if (!string.IsNullOrEmpty(m_expertModeConfigItems.NetworkHost))
            {
                return;
            }

            m_expertModeConfigItems.NetworkHost = autoProvInfo.HostAddress;

            // A port of 5222 sets the default port flag. 0 leaves the port settings unchanged. Any
            // other value is stored as an explicit port; for example, 5223 clears the flag and
            // stores "5223".
            if (autoProvInfo.UciPort == 5222)
            {
                m_expertModeConfigItems.UseDefaultUciPort = true;
            }
            else if (autoProvInfo.UciPort != 0)
            {
                m_expertModeConfigItems.UseDefaultUciPort = false;
                m_expertModeConfigItems.UciPort = autoProvInfo.UciPort.ToString();
            }
        }

        /// <summary>
        /// Choosing an auto-provisioned host from the drop-down applies its UCI port with the same
        /// 5222, 0 and explicit-port rules as HandleOnReceivedAutoprov. Typed text that is not an
        /// auto-provisioning entry is ignored here.
        /// </summary>
        private void textEditNetworkHost_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(textEditNetworkHost.SelectedItem is UccAutoProvisoningInfo autoProvInfo))
            {
                return;
            }

            if (autoProvInfo.UciPort == 5222)
            {
                m_expertModeConfigItems.UseDefaultUciPort = true;
            }
            else if (autoProvInfo.UciPort != 0)
            {
                m_expertModeConfigItems.UseDefaultUciPort = false;
                m_expertModeConfigItems.UciPort = autoProvInfo.UciPort.ToString();
            }
        }

        #endregion

        #region methods for expert mode section

        private void hyperlinkLabelControlExpertModeDocumentation_Click(object sender, EventArgs e)
        {
            // Process.Start with the documentation URL hands it to the shell, which opens the
            // system's default handler.
            Process.Start(ExpertModeSettingsDocumentationUrl);
        }

        /// <summary>
        /// Expert mode can only be switched on after the risk check box is ticked. Otherwise a
        /// warning is attached to the check box.
        /// </summary>
        private void buttonClick_enableExpertMode(object sender, EventArgs e)
        {
            if (!checkEditAcceptExpertModeRisks.Checked)
            {
                errorProviderSettings.SetError(checkEditAcceptExpertModeRisks,
                    UccUtils.GetString("TooltipAcceptRiskForExpertMode"), ErrorType.Warning);
                return;
            }

            ExpertModeEnabled = true;

            ShowExpertMode(true);
        }

        /// <summary>
        /// Swaps the enable page for the expert mode page and enlarges the window to the saved
        /// expert mode size and location. goToExpertModeTab controls whether that page is also
        /// selected.
        /// </summary>
        private void ShowExpertMode(bool goToExpertModeTab)
        {
            xtraTabPageEnableExpertMode.PageVisible = false;
            xtraTabPageExpertMode.PageVisible = true;

            if (goToExpertModeTab)
            {
                // select expert mode tab page
                xtraTabControlSettings.SelectedTabPage = xtraTabPageExpertMode;
            }

            // this leaves the settings form untouched if it's - by coincidence - already of expert mode size
            if (Width > Settings.Default.ExpertModeSize.Width)
            {
                return;
            }

            // apply last expert mode window settings unconditionally (ignores possible changes made in normal mode)
            Width = Settings.Default.ExpertModeSize.Width;
            Height = Settings.Default.ExpertModeSize.Height;
            Location = Settings.Default.ExpertModeLocation;

            // The grid is forced to initialize so its columns exist before SetColumnWidths assigns
            // their saved widths.
            gridControlExpertSettings.ForceInitialize();

            SetColumnWidths();

            // in theory it could also have nothing in common with any visible screen anymore
            var screenBoundsIntersection =
                Rectangle.Intersect(new Rectangle(Location, Size), SystemInformation.VirtualScreen);
            // If the saved bounds no longer overlap the virtual screen, the window is moved 50
            // pixels in from its top-left corner. For example, a saved x of 5000 on a single
            // 1920-wide screen at origin 0 leaves no overlap, so the window moves to (50, 50).
            if (!screenBoundsIntersection.IsEmpty)
            {
                return;
            }

            // in this case we kind of force it to show to prevent disappeared settings window
            Location = new Point(SystemInformation.VirtualScreen.X + 50, SystemInformation.VirtualScreen.Y + 50);
        }

        /// <summary>
        /// Ticking the risk check box clears the warning set by buttonClick_enableExpertMode.
        /// Unticking it leaves the error state unchanged.
        /// </summary>
        private void checkEditAcceptExpertModeRisks_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkEditAcceptExpertModeRisks.Checked)
            {
                return;
            }

            errorProviderSettings.SetErrorType(checkEditAcceptExpertModeRisks, ErrorType.None);
        }

        private void buttonResetAllToDefault_Click(object sender, EventArgs e)
        {
            // The prompt's default button is Cancel, so pressing Enter does not reset anything.
            if (XtraMessageBox.Show(this, UccUtils.GetString("ExpertMode_PromptResetAllToDefault"),
                    UccUtils.GetString("ApplicationName"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2) !=
                DialogResult.OK)
            {
                return;
            }

            // RefreshDataSource makes the grid show the reset values.
            m_expertModeConfigItems.ResetToDefaults();
            gridControlExpertSettings.RefreshDataSource();
        }

        #endregion

        #region static methods

        /// <summary>
        /// Open a file dialog to select a wav file.
        /// </summary>
        /// <param name="currentFile">The currently configured value.</param>
        /// <returns>Selected file.</returns>
        private static string SelectFile(string currentFile)
        {
            // The dialog opens in the folder of the current file. Cancelling returns the current
            // file unchanged. Any exception is logged and an empty string is returned.
            try
            {
                var openDialog = new OpenFileDialog
                {
                    InitialDirectory = Path.GetDirectoryName(currentFile),
                    Filter = "wav files (*.wav)|*.wav",
                    Multiselect = false
                };

                return openDialog.ShowDialog() != DialogResult.OK
                    ? currentFile
                    : openDialog.FileName;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Error selecting file.", ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Open a directory browser dialog to select a target directory.
        /// </summary>
        /// <param name="currentDirectory">The currently configured value.</param>
        /// <returns>Target to copy files to.</returns>
        private static string SelectDirectory(string currentDirectory)
        {
            // Cancelling the dialog returns the current directory unchanged. An exception is
            // logged and an empty string is returned.
            try
            {
                var browserDialog = new FolderBrowserDialog
                {
                    SelectedPath = currentDirectory,
                    ShowNewFolderButton = true,
                    Description = UccUtils.GetString("MessageSelectFolderForReceivingFiles")
                };

                return browserDialog.ShowDialog() != DialogResult.OK
                    ? currentDirectory
                    : browserDialog.SelectedPath;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Error selecting directory.", ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Autostart counts as configured when the current user's Run key holds a non-empty value
        /// named after the process. A missing key or value, or any exception, gives false.
        /// </summary>
        private static bool IsAutostartConfigured()
        {
            try
            {
                var appName = Process.GetCurrentProcess().ProcessName;
                var autoStartValue = (string)Registry.GetValue(
                    @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run",
                    appName,
                    string.Empty);
                return !string.IsNullOrEmpty(autoStartValue);
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Enabling writes the executable's full path under the process name in the Run key.
        /// Disabling deletes that value only when IsAutostartConfigured found it.
        /// </summary>
        private static void ConfigureAutostart(bool enable)
        {
            try
            {
                var appName = Process.GetCurrentProcess().ProcessName;
                var appFullPath = Process.GetCurrentProcess().MainModule.FileName;

                var autostartConfigured = IsAutostartConfigured();

                if (enable)
                {
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run", appName,
                        appFullPath);
                }
                // delete key if not enabled but still configured
                else if (autostartConfigured)
                {
                    var startKey = Registry.CurrentUser.OpenSubKey(
                        @"Software\Microsoft\Windows\CurrentVersion\Run", true);
                    startKey?.DeleteValue(appName);
                }
            }
            catch (Exception)
            {
            }

            // enable / disable autostart option
            try
            {
                // The application's own Autostart flag is written as DWORD 1 or 0 in a separate
                // try block, so it is still written when the Run key update fails.
                Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\CYTEREN\APP", "Autostart", enable ? 1 : 0,
                    RegistryValueKind.DWord);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Passes the configured network host through UccUtils.CleanHostAddressInput and stores the
        /// result back in the same item.
        /// </summary>
        private void CleanHostAddressInput()
        {
            m_expertModeConfigItems.NetworkHost =
                UccUtils.CleanHostAddressInput(m_expertModeConfigItems.NetworkHost);
        }

        /// <summary>
        /// Convert localization language name to localization language id.
        /// </summary>
        /// <param name="name">Language name.</param>
        /// <returns>Language id.</returns>
        private static string LocalizationLanguageCodeFromName(string name)
        {
            // The name and code lists are read as parallel lists and are searched only when their
            // counts match. For example, a name at index 2 maps to the code at index 2. Unknown
            // names fall back to "de".
            if (name == m_languageNameDefault)
            {
                return LanguageIdDefault;
            }

            // try countries list (names)
            if (SupportedLocalizationCountryCodes.Count == SupportedLocalizationLanguageNames.Count)
            {
                for (var i = 0; i < SupportedLocalizationLanguageNames.Count; i++)
                {
                    if (name == SupportedLocalizationLanguageNames[i])
                    {
                        return SupportedLocalizationCountryCodes[i];
                    }
                }
            }

            return "de";
        }

        /// <summary>
        /// Convert localization language id to localization language name.
        /// </summary>
        /// <param name="code">Language id.</param>
        /// <returns>Language name.</returns>
        private static string LocalizationLanguageNameFromCode(string code)
        {
            // Reverse of LocalizationLanguageCodeFromName, using the same parallel lists. Unknown
            // codes fall back to "Deutsch".
            if (code == LanguageIdDefault)
            {
                return m_languageNameDefault;
            }

            if (SupportedLocalizationCountryCodes.Count == SupportedLocalizationLanguageNames.Count)
            {
                for (var i = 0; i < SupportedLocalizationCountryCodes.Count; i++)
                {
                    if (code == SupportedLocalizationCountryCodes[i])
                    {
                        return SupportedLocalizationLanguageNames[i];
                    }
                }
            }

            return "Deutsch";
        }

        #endregion

        #region misc methods

        /// <summary>
        /// Row height is 23 scaled by UccSkinManager.UpScale. A stored width of 0 means none was
        /// saved, so that column keeps its current width.
        /// </summary>
        internal void SetColumnWidths()
        {
            gridViewExpertSettings.RowHeight = UccSkinManager.UpScale(23, true);

            if (Settings.Default.ColumnWidthExpertModeCategory != 0)
            {
                columnCategory.Width = Settings.Default.ColumnWidthExpertModeCategory;
            }

            if (Settings.Default.ColumnWidthExpertModeName != 0)
            {
                columnName.Width = Settings.Default.ColumnWidthExpertModeName;
            }

            if (Settings.Default.ColumnWidthExpertModeDescription != 0)
            {
                columnDescription.Width = Settings.Default.ColumnWidthExpertModeDescription;
            }

            if (Settings.Default.ColumnWidthExpertModeStatus != 0)
            {
                columnStatus.Width = Settings.Default.ColumnWidthExpertModeStatus;
            }

            if (Settings.Default.ColumnWidthExpertModeDefaultValue != 0)
            {
                columnType.Width = Settings.Default.ColumnWidthExpertModeDefaultValue;
            }

            if (Settings.Default.ColumnWidthExpertModeValue != 0)
            {
                columnDefault.Width = Settings.Default.ColumnWidthExpertModeValue;
            }
        }

        /// <summary>
        /// Column widths are always copied into Settings.Default. Window size and location are
        /// saved only while the expert mode page is visible, so normal mode bounds never replace
        /// the expert mode bounds that ShowExpertMode restores.
        /// </summary>
        internal void GetColumnWidths()
        {
            Settings.Default.ColumnWidthExpertModeCategory = columnCategory.Width;
            Settings.Default.ColumnWidthExpertModeName = columnName.Width;
            Settings.Default.ColumnWidthExpertModeDescription = columnDescription.Width;
            Settings.Default.ColumnWidthExpertModeStatus = columnStatus.Width;
            Settings.Default.ColumnWidthExpertModeDefaultValue = columnType.Width;
            Settings.Default.ColumnWidthExpertModeValue = columnDefault.Width;

            // only if expert mode is enabled apply changes
            if (!xtraTabPageExpertMode.PageVisible)
            {
                return;
            }

            Settings.Default.ExpertModeSize = new Size(Width, Height);
            Settings.Default.ExpertModeLocation = Location;
        }

        #endregion

        #region methods for new password (remote directory account)

        private void textEditNewPassword_EditValueChanged(object sender, EventArgs e)
        {
            ValidateChangedPassword();
        }

        private void textEditConfirmNewPassword_EditValueChanged(object sender, EventArgs e)
        {
            ValidateChangedPassword();
        }

        /// <summary>
        /// Both error markers are cleared first, so only the current problem is shown. An empty new
        /// password passes the length check, but its confirmation must still match. For example,
        /// "abc" is too short. "abcdefgh" with an empty confirmation asks for re-entry, and with
        /// "abcdefgX" reports a mismatch. The edit handlers ignore the returned bool.
        /// </summary>
        private bool ValidateChangedPassword()
        {
            errorProviderSettings.SetError(textEditNewPassword, string.Empty, ErrorType.None);
            errorProviderSettings.SetError(textEditConfirmNewPassword, string.Empty, ErrorType.None);

            if (!string.IsNullOrEmpty(textEditNewPassword.Text) && textEditNewPassword.Text.Length < 8)
            {
                errorProviderSettings.SetError(textEditNewPassword,
                    UccUtils.GetString("ErrorMessageNewPasswordTooShort"), ErrorType.Default);
                return false;
            }

            if (!textEditNewPassword.Text.Equals(textEditConfirmNewPassword.Text))
            {
                // passwords do not match
                var key = string.IsNullOrEmpty(textEditConfirmNewPassword.Text)
                    ? "ErrorMessageReEnterPassword"
                    : "ErrorMessageReEnterPasswordNoMatch";
                errorProviderSettings.SetError(textEditConfirmNewPassword, UccUtils.GetString(key), ErrorType.Default);
                return false;
            }

            return true;
        }

        #endregion

        #region methods for avatar picture

        /// <summary>
        /// The avatar context menu items and the edit button call the same EditAvatarButtonClick
        /// and DeleteAvatarButtonClick methods.
        /// </summary>
        private void OnMenuItemClickEditAvatar(object sender, ItemClickEventArgs e)
        {
            EditAvatarButtonClick();
        }

        private void OnMenuItemClickDeleteAvatar(object sender, ItemClickEventArgs e)
        {
            DeleteAvatarButtonClick();
        }


        private void simpleButtonEditAvatar_Click(object sender, EventArgs e)
        {
            EditAvatarButtonClick();
        }

        #endregion
    }
}
