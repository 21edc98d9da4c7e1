/*
 * Fills the function-key properties dialog and shows the settings of the key type that is
 * selected. On load, the form fills the type combo, binds seven grids to their row lists and gives
 * them the skin's table colours, then selects the configured key type. That selection runs
 * comboBoxEditFunctionKeyType_SelectedIndexChanged, which resets or sets the shared error state
 * through SetError. It then calls ShowConfiguredOrDefaultSettingsForFunctionKeyType, which shows
 * one tab page per type, copies values from m_editFunctionKey into the editors and row lists, and
 * finally attaches any stored error to a control.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using IO.Swagger.Model;
using UccAPI;
using FunctionKeyTypeEnum = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum;

namespace UcClient
{
    public partial class FormFunctionKeyProperties : XtraForm
    {
        private void FormFunctionKeyProperties_Load(object sender, EventArgs e)
        {
            // With headers hidden, the user cannot switch pages; only the ShowConfiguredOrDefault
            // methods choose the visible page through SelectedTabPage.
            xtraTabControlKeyDetails.ShowTabHeader =  DefaultBoolean.False;

            // Without an editor form, the type combo stays empty, and SwitchToFunctionKeyType at
            // the end returns early, so no settings page is filled.
            if (m_formFunctionKeysEditor != null) {
                var functionKeyParamses = m_formFunctionKeysEditor.GetFunctionKeyParamsesForMenu();

                foreach (var functionKeyParamse in functionKeyParamses) {
                    // A type is offered if it is the key's own type or if the editor still allows
                    // adding it. For example, an existing BLF key keeps BLF in the list even when
                    // CanAddFunctionKeyType(BLF) is false.
                    var verifyingIsTheConfiguredFunctionKey = functionKeyParamse.RestFunctionKeyType == m_functionKeyType;
                    var verifyingOtherKeyCanBeAdded = m_formFunctionKeysEditor.CanAddFunctionKeyType(functionKeyParamse.RestFunctionKeyType);
                    if (verifyingIsTheConfiguredFunctionKey || verifyingOtherKeyCanBeAdded) {
                        // The RestFunctionKeyParams objects go into the combo themselves, not
                        // their texts, so SelectedItem can later be cast back and compared with
                        // what GetFunctionKeyParamsForRestKeyType returns.
                        comboBoxEditFunctionKeyType.Properties.Items.Add(functionKeyParamse);
                    }
                }
            }

            // Each FieldName must match a property name on the row type of its DataSource; a
            // misspelt name leaves the column empty without an error.
            gridColumnKeyName.FieldName = "FunctionKeyName";
            gridColumnCallNumber.FieldName = "CallNumber";
            // Binding the lists once here works because the Show methods later Clear and refill
            // these same instances rather than replacing them, so the grids keep pointing at the
            // live lists.
            gridControlBlf.DataSource = m_blfMultiselectionDetails;

            gridColumnPoName.FieldName = "FunctionKeyName";
            gridColumnPoNumber.FieldName = "PoNumber";
            gridControlPo.DataSource = m_poMultiselectionDetails;

            gridColumnForwardNumberActivate.FieldName = "Activated";
            gridColumnForwardNumberCalled.FieldName = "Number";
            gridControlForwardNumber.DataSource = m_forwardNumberUnconditionalNumberSettings;

            gridColumnForwardNumberToTargetActivate.FieldName = "Activated";
            gridColumnForwardNumberToTargetCallNumber.FieldName = "Number";
            // _forwardToTargetNumberSettings has the same row type as the unconditional forward
            // list, so its columns also use Activated and Number.
            gridControlForwardNumberToTarget.DataSource = _forwardToTargetNumberSettings;

            gridColumnGroupLogOnActivate.FieldName = "Activated";
            gridColumnGroupLogOnName.FieldName = "Groupname";
            gridControlGroupLogOn.DataSource = m_groupLoginGroupSettings;

            gridColumnModuleActivate.FieldName = "Activated";
            gridColumnModuleName.FieldName = "Name";
            gridControlModuleActivation.DataSource = m_moduleActivationModuleSettings;

            gridColumnSignalNumberName.FieldName = "FunctionKeyName";
            gridColumnSignalNumberNumber.FieldName = "Number";
            gridControlSignalNumber.DataSource = m_signalNumberMultiselectionDetails;

            // The five skin formats are read once and shared by all seven grid views below, so
            // every grid gets the same empty, even, odd, selected and header colours.
            var skinFormatTables_TableEmptySpace = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
            var skinFormatTables_EvenRow = UccSkinManager.GetFormat("Tables", "EvenRow");
            var skinFormatTables_OddRow = UccSkinManager.GetFormat("Tables", "OddRow");
            var skinFormatTables_SelectedRow = UccSkinManager.GetFormat("Tables", "SelectedRow");
            var skinFormatTables_Header = UccSkinManager.GetFormat("Tables", "Header");

            gridViewBlf.Appearance.Empty.BackColor = skinFormatTables_TableEmptySpace.BackColor;
            gridViewBlf.Appearance.EvenRow.BackColor = skinFormatTables_EvenRow.BackColor;
            gridViewBlf.Appearance.OddRow.BackColor = skinFormatTables_OddRow.BackColor;
            gridViewBlf.Appearance.FocusedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            // HideSelectionRow gets the selected-row colours too, so the focused row keeps its
            // highlight when the grid loses focus.
            gridViewBlf.Appearance.HideSelectionRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewBlf.Appearance.SelectedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewBlf.Appearance.HeaderPanel.ForeColor = skinFormatTables_Header.ForeColor;
            gridViewBlf.Appearance.EvenRow.ForeColor = skinFormatTables_EvenRow.ForeColor;
            gridViewBlf.Appearance.OddRow.ForeColor = skinFormatTables_OddRow.ForeColor;
            gridViewBlf.Appearance.FocusedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewBlf.Appearance.HideSelectionRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewBlf.Appearance.SelectedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewPo.Appearance.Empty.BackColor = skinFormatTables_TableEmptySpace.BackColor;
            gridViewPo.Appearance.EvenRow.BackColor = skinFormatTables_EvenRow.BackColor;
            gridViewPo.Appearance.OddRow.BackColor = skinFormatTables_OddRow.BackColor;
            gridViewPo.Appearance.FocusedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewPo.Appearance.HideSelectionRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewPo.Appearance.SelectedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewPo.Appearance.HeaderPanel.ForeColor = skinFormatTables_Header.ForeColor;
            gridViewPo.Appearance.EvenRow.ForeColor = skinFormatTables_EvenRow.ForeColor;
            gridViewPo.Appearance.OddRow.ForeColor = skinFormatTables_OddRow.ForeColor;
            gridViewPo.Appearance.FocusedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewPo.Appearance.HideSelectionRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewPo.Appearance.SelectedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewForwardNumber.Appearance.Empty.BackColor = skinFormatTables_TableEmptySpace.BackColor;
            gridViewForwardNumber.Appearance.EvenRow.BackColor = skinFormatTables_EvenRow.BackColor;
            gridViewForwardNumber.Appearance.OddRow.BackColor = skinFormatTables_OddRow.BackColor;
            gridViewForwardNumber.Appearance.FocusedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewForwardNumber.Appearance.HideSelectionRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewForwardNumber.Appearance.SelectedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewForwardNumber.Appearance.HeaderPanel.ForeColor = skinFormatTables_Header.ForeColor;
            gridViewForwardNumber.Appearance.EvenRow.ForeColor = skinFormatTables_EvenRow.ForeColor;
            gridViewForwardNumber.Appearance.OddRow.ForeColor = skinFormatTables_OddRow.ForeColor;
            gridViewForwardNumber.Appearance.FocusedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewForwardNumber.Appearance.HideSelectionRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewForwardNumber.Appearance.SelectedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewForwardNumberToTarget.Appearance.Empty.BackColor = skinFormatTables_TableEmptySpace.BackColor;
            gridViewForwardNumberToTarget.Appearance.EvenRow.BackColor = skinFormatTables_EvenRow.BackColor;
            gridViewForwardNumberToTarget.Appearance.OddRow.BackColor = skinFormatTables_OddRow.BackColor;
            gridViewForwardNumberToTarget.Appearance.FocusedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewForwardNumberToTarget.Appearance.HideSelectionRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewForwardNumberToTarget.Appearance.SelectedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewForwardNumberToTarget.Appearance.HeaderPanel.ForeColor = skinFormatTables_Header.ForeColor;
            gridViewForwardNumberToTarget.Appearance.EvenRow.ForeColor = skinFormatTables_EvenRow.ForeColor;
            gridViewForwardNumberToTarget.Appearance.OddRow.ForeColor = skinFormatTables_OddRow.ForeColor;
            gridViewForwardNumberToTarget.Appearance.FocusedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewForwardNumberToTarget.Appearance.HideSelectionRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewForwardNumberToTarget.Appearance.SelectedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewGroupLogOn.Appearance.Empty.BackColor = skinFormatTables_TableEmptySpace.BackColor;
            gridViewGroupLogOn.Appearance.EvenRow.BackColor = skinFormatTables_EvenRow.BackColor;
            gridViewGroupLogOn.Appearance.OddRow.BackColor = skinFormatTables_OddRow.BackColor;
            gridViewGroupLogOn.Appearance.FocusedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewGroupLogOn.Appearance.HideSelectionRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewGroupLogOn.Appearance.SelectedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewGroupLogOn.Appearance.HeaderPanel.ForeColor = skinFormatTables_Header.ForeColor;
            gridViewGroupLogOn.Appearance.EvenRow.ForeColor = skinFormatTables_EvenRow.ForeColor;
            gridViewGroupLogOn.Appearance.OddRow.ForeColor = skinFormatTables_OddRow.ForeColor;
            gridViewGroupLogOn.Appearance.FocusedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewGroupLogOn.Appearance.HideSelectionRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewGroupLogOn.Appearance.SelectedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewModuleActivation.Appearance.Empty.BackColor = skinFormatTables_TableEmptySpace.BackColor;
            gridViewModuleActivation.Appearance.EvenRow.BackColor = skinFormatTables_EvenRow.BackColor;
            gridViewModuleActivation.Appearance.OddRow.BackColor = skinFormatTables_OddRow.BackColor;
            gridViewModuleActivation.Appearance.FocusedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewModuleActivation.Appearance.HideSelectionRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewModuleActivation.Appearance.SelectedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewModuleActivation.Appearance.HeaderPanel.ForeColor = skinFormatTables_Header.ForeColor;
            gridViewModuleActivation.Appearance.EvenRow.ForeColor = skinFormatTables_EvenRow.ForeColor;
            gridViewModuleActivation.Appearance.OddRow.ForeColor = skinFormatTables_OddRow.ForeColor;
            gridViewModuleActivation.Appearance.FocusedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewModuleActivation.Appearance.HideSelectionRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewModuleActivation.Appearance.SelectedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewSignalNumber.Appearance.Empty.BackColor = skinFormatTables_TableEmptySpace.BackColor;
            gridViewSignalNumber.Appearance.EvenRow.BackColor = skinFormatTables_EvenRow.BackColor;
            gridViewSignalNumber.Appearance.OddRow.BackColor = skinFormatTables_OddRow.BackColor;
            gridViewSignalNumber.Appearance.FocusedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewSignalNumber.Appearance.HideSelectionRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewSignalNumber.Appearance.SelectedRow.BackColor = skinFormatTables_SelectedRow.BackColor;
            gridViewSignalNumber.Appearance.HeaderPanel.ForeColor = skinFormatTables_Header.ForeColor;
            gridViewSignalNumber.Appearance.EvenRow.ForeColor = skinFormatTables_EvenRow.ForeColor;
            gridViewSignalNumber.Appearance.OddRow.ForeColor = skinFormatTables_OddRow.ForeColor;
            gridViewSignalNumber.Appearance.FocusedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewSignalNumber.Appearance.HideSelectionRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;
            gridViewSignalNumber.Appearance.SelectedRow.ForeColor = skinFormatTables_SelectedRow.ForeColor;

            // Items are added in the order Always, Busy, Timeout;
            // ShowConfiguredOrDefaultForwardAllSettings relies on this by mapping forward types to
            // the indexes 0, 1 and 2.
            comboBoxEditCallForwardType.Properties.Items.Add(UccUtils.GetString("RedirectionsTabAlways"));
            comboBoxEditCallForwardType.Properties.Items.Add(UccUtils.GetString("RedirectionsTabBusy"));
            comboBoxEditCallForwardType.Properties.Items.Add(UccUtils.GetString("RedirectionsTabTimeout"));
            // These handlers are attached only after the combo items exist, and before the type is
            // selected below.
            comboBoxEditCallForwardType.SelectedIndexChanged += ComboBoxEditCallForwardType_SelectedIndexChanged;
            comboBoxEditPhoneContactView.SelectedIndexChanged += ComboBoxEditPhoneContactView_SelectedIndexChanged;
            comboBoxEditPhoneContactFolder.SelectedIndexChanged += ComboBoxEditPhoneContactFolder_SelectedIndexChanged;
            comboBoxEditPhoneCallLists.SelectedIndexChanged += ComboBoxEditPhoneCallLists_SelectedIndexChanged;
            textEditPhoneDtmf.EditValueChanged += TextEditPhoneDtmf_EditValueChanged;
            textEditPhoneUrl.EditValueChanged += TextEditPhoneUrl_EditValueChanged;
            // This runs last because showing a type's settings uses the grids, combo items and
            // handlers set up above.
            SwitchToFunctionKeyType(m_functionKeyType);
        }

        /// <summary>
        /// Stores the error state in form properties instead of showing it at once.
        /// ShowConfiguredOrDefaultSettingsForFunctionKeyType reads ErrorFieldName, ErrorTooltip and
        /// ErrorType after filling a page and places the icon: "dtmf" and "directCallTargetnumber"
        /// map to their editors, and any other name, including an empty one, marks the type combo.
        /// The errorMessage argument is stored but is not read in this file.
        /// </summary>
        internal
            void
            SetError(
                bool   isError,
                string errorMessage,
                string errorTooltip,
                string fieldName,
                ErrorType errorType)
        {
            ErrorFieldName = fieldName;
            ErrorMessage = errorMessage;
            ErrorTooltip = errorTooltip;
            HasError = isError;
            ErrorType = errorType;
        }

        /// <summary>
        /// Selecting the matching params object in the combo lets
        /// comboBoxEditFunctionKeyType_SelectedIndexChanged, when attached to that combo, show the
        /// page for the type. When no item equals the returned object, nothing is selected.
        /// </summary>
        private void SwitchToFunctionKeyType(FunctionKeyTypeEnum functionKeyType) {
            if (m_formFunctionKeysEditor == null) {
                return;
            }
            var restFunctionKeyType = m_formFunctionKeysEditor.GetFunctionKeyParamsForRestKeyType(functionKeyType);
            comboBoxEditFunctionKeyType.SelectedItem = restFunctionKeyType;
        }

        private void comboBoxEditFunctionKeyType_SelectedIndexChanged(object sender, EventArgs e) {
            // A null here means no item, or an item that is not RestFunctionKeyParams, and then
            // the current page stays as it is.
            var restFunctionKeyType = comboBoxEditFunctionKeyType.SelectedItem as RestFunctionKeyParams;
            if (restFunctionKeyType == null) {
                return;
            }

            // The comparison is made before m_functionKeyType is overwritten; doing it after the
            // assignment would always give false.
            var switchingKeys = m_functionKeyType != restFunctionKeyType.RestFunctionKeyType;
            m_functionKeyType = restFunctionKeyType.RestFunctionKeyType;
            // The error state is cleared only when the type really changes or no key exists yet.
            // Re-selecting the same type of an existing key keeps an error that was set earlier,
            // such as a DTMF error, so it can be shown again on the page.
            if (switchingKeys || m_currentFunctionKey == null) {
                HasError = false;
                switch (m_functionKeyType) {
                    case FunctionKeyTypeEnum.PHONEURL:
                    case FunctionKeyTypeEnum.PHONEDTMF:
                    case FunctionKeyTypeEnum.PHONEBOOK:
                    case FunctionKeyTypeEnum.PHONELIST:
                        // The field name is empty, so the warning lands on the type combo through
                        // the default branch when the page is shown. The four phone types get this
                        // warning whenever they become the selected type.
                        SetError(true, string.Empty, UccUtils.GetString("WarningFunctionKeyTypeNotIntendedForUcc"), string.Empty, ErrorType.Warning);
                        break;
                }
            }

            // The type is passed from the selected item; m_functionKeyType was just set to the
            // same value.
            ShowConfiguredOrDefaultSettingsForFunctionKeyType(restFunctionKeyType.RestFunctionKeyType);
        }

        private void ShowConfiguredOrDefaultSettingsForFunctionKeyType(FunctionKeyTypeEnum functionKeyType)
        {
            // The key-name editor is made visible again and the BLF multi-select button hidden on
            // every switch, so a page that changed them does not leave them changed for the next
            // type.
            labelControlKeyName.Visible = true;
            textEditKeyName.Visible = true;
            simpleButtonBlfMultiSelectUser.Visible = false;

            // Old error icons are removed before the new page is filled, so an icon from the
            // previous type does not stay on a control of the new page.
            dxErrorProvider.ClearErrors();
            // A type that has no case here leaves the current tab page and editors unchanged, but
            // the error handling below still runs.
            switch (functionKeyType)
            {
                case FunctionKeyTypeEnum.BLF:
                    ShowConfiguredOrDefaultBlfSettings();
                    break;
                case FunctionKeyTypeEnum.DI:
                    ShowConfiguredOrDefaultQuickDialSettings();
                    break;
                case FunctionKeyTypeEnum.FORWARDNUMBER:
                    ShowConfiguredOrDefaultForwardNumberUnconditionalSettings();
                    break;
                case FunctionKeyTypeEnum.FORWARD:
                    ShowConfiguredOrDefaultForwardAllSettings();
                    break;
                case FunctionKeyTypeEnum.FORWARDTOTARGET:
                    ShowConfiguredOrDefaultForwardToTargetSettings();
                    break;
                case FunctionKeyTypeEnum.GROUP:
                    ShowConfiguredOrDefaultGroupLogOnSettings();
                    break;
                case FunctionKeyTypeEnum.DND:
                    ShowConfiguredOrDefaultDndSettings();
                    break;
                case FunctionKeyTypeEnum.CCBS:
                    ShowConfiguredOrDefaultCcbsSettings();
                    break;
                case FunctionKeyTypeEnum.PO:
                    ShowConfiguredOrDefaultPoSettings();
                    break;
                case FunctionKeyTypeEnum.USEREVENT:
                    ShowConfiguredOrDefaultSignalNumberSettings();
                    break;
                case FunctionKeyTypeEnum.MODECTRL:
                    ShowConfiguredOrDefaultModuleActivationSettings();
                    break;
                case FunctionKeyTypeEnum.PHONEBOOK:
                    ShowConfiguredOrDefaultPhoneContactSettings();
                    break;
                case FunctionKeyTypeEnum.PHONELIST:
                    ShowConfiguredOrDefaultPhoneCallListSettings();
                    break;
                case FunctionKeyTypeEnum.PHONEDTMF:
                    ShowConfiguredOrDefaultPhoneDtmfSettings();
                    break;
                case FunctionKeyTypeEnum.PHONEURL:
                    ShowConfiguredOrDefaultPhoneUrlSettings();
                    break;
                case FunctionKeyTypeEnum.SEPARATOR:
                    ShowConfiguredOrDefaultSeparatorSettings();
                    break;
            }

            // The error is placed after the page is filled, so the icon is on a control that
            // belongs to the page now shown.
            if (!HasError)
                return;
            switch (this.ErrorFieldName) {
                case "dtmf":
                    this.dxErrorProvider.SetError(this.textEditPhoneDtmf, this.ErrorTooltip, this.ErrorType);
                    break;
                case "directCallTargetnumber":
                    this.dxErrorProvider.SetError(this.buttonEditQuickDialNumber, this.ErrorTooltip, this.ErrorType);
                    break;
                default:
                    this.dxErrorProvider.SetError(this.comboBoxEditFunctionKeyType, this.ErrorTooltip, this.ErrorType);
                    break;
            }
        }

        private void ShowConfiguredOrDefaultBlfSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageBlfEmpty;
            // All three values go through null-conditionals, so a missing BLF section leaves the
            // texts null and the page empty.
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeyBusyLampField?.Name;
            textEditBlfUser.Text = m_editFunctionKey?.EditFunctionKeyBusyLampField?.BlfDisplayInformation;
            labelControlBlfNumber.Text = m_editFunctionKey?.EditFunctionKeyBusyLampField?.Number;

            // The list is cleared before the null check, so switching to a key without BLF data
            // leaves no rows from a previous key in the grid.
            m_blfMultiselectionDetails.Clear();
            if (m_editFunctionKey?.EditFunctionKeyBusyLampField == null)
            {
                // This early return also skips ShowBlfPropertiesTabAccordingToSelectedUsersCount,
                // so the xtraTabPageBlfEmpty page set above stays visible.
                return;
            }

            // At most one row is added, because the loop breaks at the first account whose
            // AccountId equals BlfAccountId. If no account matches, the list stays empty.
            foreach (var selectAccount in m_availableAccountsForBlfsIncludingThisOne)
            {
                if (selectAccount.AccountId == m_editFunctionKey?.EditFunctionKeyBusyLampField.BlfAccountId)
                {
                    m_blfMultiselectionDetails.Add(new BlfMultiselectionDetails(m_editFunctionKey?.EditFunctionKeyBusyLampField.Name, selectAccount));
                    break;
                }
            }

            // This is called after the list is rebuilt, so it sees either zero or one selected
            // user.
            ShowBlfPropertiesTabAccordingToSelectedUsersCount();
        }

        private void ShowConfiguredOrDefaultQuickDialSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageQuickDial;
            // Only m_editFunctionKey is null-checked; EditFunctionKeyQuickDial itself is
            // dereferenced directly.
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeyQuickDial.Name;
            buttonEditQuickDialNumber.Text = m_editFunctionKey?.EditFunctionKeyQuickDial.Number;
        }

        private void ShowConfiguredOrDefaultForwardNumberUnconditionalSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageForwardNumber;
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeyForwardNumberUnconditional?.Name;

            // Old rows are removed first, so a key without called numbers shows an empty grid and
            // not the rows of the last key shown.
            m_forwardNumberUnconditionalNumberSettings.Clear();
            if (m_editFunctionKey?.EditFunctionKeyForwardNumberUnconditional?.EditCalledNumbers == null) {
                return;
            }

            // The permission is asked once, before the loop, instead of once per number.
            var verifyingHasAdminRight = m_serverConnection.IsPermissionGranted("group_redirection");
            foreach (var forwardNumberUnconditionalNumberSetting in m_editFunctionKey?.EditFunctionKeyForwardNumberUnconditional?.EditCalledNumbers) {
                // A null Group counts as not a group. Group entries are hidden unless
                // "group_redirection" is granted; for example, with two numbers where one has
                // Group true and the permission is missing, one row is shown.
                if (!verifyingHasAdminRight && (forwardNumberUnconditionalNumberSetting.Group ?? false)) {
                    continue;
                }
                // New row objects are added instead of the source entries, and a null Number
                // becomes an empty string for the grid cell.
                m_forwardNumberUnconditionalNumberSettings.Add(new EditFunctionKeyForwardNumberUnconditionalNumberSetting() {
                    Activated = forwardNumberUnconditionalNumberSetting.Activated,
                    Group = forwardNumberUnconditionalNumberSetting.Group,
                    Number = forwardNumberUnconditionalNumberSetting.Number ?? String.Empty,
                    NumberId = forwardNumberUnconditionalNumberSetting.NumberId
                });
            }
        }

        private void ShowConfiguredOrDefaultForwardAllSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageForwardAll;
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeyForwardCall.Name;
            // Any other value, including null when m_editFunctionKey is null, leaves the combo's
            // selection as it was.
            switch (m_editFunctionKey?.EditFunctionKeyForwardCall.ForwardType)
            {
                case EditFunctionKeyForwardCall.ForwardTypeEnum.ALWAYS:
                    comboBoxEditCallForwardType.SelectedIndex = 0;
                    break;
                case EditFunctionKeyForwardCall.ForwardTypeEnum.BUSY:
                    comboBoxEditCallForwardType.SelectedIndex = 1;
                    break;
                case EditFunctionKeyForwardCall.ForwardTypeEnum.TIMEOUT:
                    comboBoxEditCallForwardType.SelectedIndex = 2;
                    break;
            }
        }

        private void ShowConfiguredOrDefaultForwardToTargetSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageForwardToTarget;
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeyForwardToTarget.Name;

            // The rows for this page come from the unconditional-forward called numbers, not from
            // the forward-to-target part; without that list, the method returns before either
            // radio choice is set.
            _forwardToTargetNumberSettings.Clear();
            if (m_editFunctionKey?.EditFunctionKeyForwardNumberUnconditional?.EditCalledNumbers == null)
            {
                return;
            }

            var verifyingHasAdminRight = m_serverConnection.IsPermissionGranted("voicemail");
            // SetVoiceMailBoxes runs only when "voicemail" is granted. Because of the
            // short-circuit, the mailbox lookup is not filled without that permission, and a false
            // result because no mailboxes exist also falls back to the custom number choice.
            if (verifyingHasAdminRight && SetVoiceMailBoxes())
            {
                // The mailbox choice is used when the target type is MAILBOX, or when no redirect
                // numbers are chosen; for example, an ADDRESS target with an empty
                // RedirectNumberIds list still opens on the mailbox choice.
                if (
                    m_editFunctionKey.EditFunctionKeyForwardToTarget.ForwardTargetType == EditFunctionKeyForwardToTarget.ForwardTargetTypeEnum.MAILBOX
                    || m_editFunctionKey.EditFunctionKeyForwardToTarget.RedirectNumberIds.Count == 0) 
                {
                    ToggleForwardToTargetChoices(0);
                    radioGroupForwardToTarget.SelectedIndex = 0;
                }
                else
                {
                    SetForwardToTargetChoiceToCustomPhoneNumber();
                }
            }
            else
            {
                SetForwardToTargetChoiceToCustomPhoneNumber();
            }

            // Group numbers are always skipped here, whatever the permissions are, unlike on the
            // unconditional forward page.
            foreach (var forwardNumberUnconditionalNumberSetting in m_editFunctionKey?.EditFunctionKeyForwardNumberUnconditional?.EditCalledNumbers) {
                if (!(forwardNumberUnconditionalNumberSetting.Group ?? false)) {
                    // Activated is worked out by comparing against the ids as strings. For
                    // example, NumberId 7 is shown as activated when RedirectNumberIds contains
                    // "7".
                    _forwardToTargetNumberSettings.Add(new EditFunctionKeyForwardNumberUnconditionalNumberSetting {
                        Activated = m_editFunctionKey?.EditFunctionKeyForwardToTarget.RedirectNumberIds.Contains(forwardNumberUnconditionalNumberSetting.NumberId.ToString()),
                        Group = forwardNumberUnconditionalNumberSetting.Group,
                        Number = forwardNumberUnconditionalNumberSetting.Number ?? String.Empty,
                        NumberId = forwardNumberUnconditionalNumberSetting.NumberId
                    });
                }
            }
        }

        private bool
            SetVoiceMailBoxes()
        {
            // The caller reads a false result as meaning that no mailbox choice can be offered.
            var voiceMailBoxes = m_serverConnection.GetMailboxes();
            if (voiceMailBoxes.Count == 0) {
                return false;
            }

            lookUpEditForwardMailboxToTarget.Properties.DataSource = voiceMailBoxes;
            // PopulateColumns builds the lookup columns from the bound mailbox objects, so it must
            // run after the DataSource is set.
            lookUpEditForwardMailboxToTarget.Properties.PopulateColumns();
            lookUpEditForwardMailboxToTarget.Properties.ShowHeader = false;
            lookUpEditForwardMailboxToTarget.Properties.UseDropDownRowsAsMaxCount = true;
            lookUpEditForwardMailboxToTarget.Properties.ShowFooter = false;

            var forwardTarget = GetForwardTarget();
            // The stored target is used only when the key targets a MAILBOX; otherwise the first
            // mailbox is pre-selected. FindIndex returns -1 when no MailboxId matches, and that -1
            // is passed on to ItemIndex.
            if (m_editFunctionKey?.EditFunctionKeyForwardToTarget?.ForwardTargetType == EditFunctionKeyForwardToTarget.ForwardTargetTypeEnum.MAILBOX && !string.IsNullOrEmpty(forwardTarget)) {
                lookUpEditForwardMailboxToTarget.ItemIndex = voiceMailBoxes.FindIndex(voiceMailBox => string.Equals(voiceMailBox.MailboxId, forwardTarget));
            }
            else {
                lookUpEditForwardMailboxToTarget.ItemIndex = 0;
            }
            return true;
        }

        /// <summary>
        /// The custom-number radio item and its editors are activated, and the lookup text is
        /// filled in only when the stored target is an ADDRESS. Otherwise the text keeps what it
        /// had.
        /// </summary>
        private void SetForwardToTargetChoiceToCustomPhoneNumber() {
            ToggleForwardToTargetChoices(1);
            radioGroupForwardToTarget.SelectedIndex = 1;

            var forwardTarget = GetForwardTarget();
            if (m_editFunctionKey?.EditFunctionKeyForwardToTarget?.ForwardTargetType == EditFunctionKeyForwardToTarget.ForwardTargetTypeEnum.ADDRESS &&
                !string.IsNullOrEmpty(forwardTarget))
            {
                lookUpEditForwardCustomNumberToTarget.Text = forwardTarget;
            }
        }

        /// <summary>
        /// A target that contains "destination" is cut at ':' and only the second piece is
        /// returned. For example, "destination:1234" gives "1234", and "destination:12:34" gives
        /// "12". Any other value, including null or empty, is returned unchanged.
        /// </summary>
        private string GetForwardTarget() {
            var forwardTarget = m_editFunctionKey?.EditFunctionKeyForwardToTarget?.ForwardTarget;
            if (!string.IsNullOrEmpty(forwardTarget) && forwardTarget.Contains("destination")) {
                return forwardTarget.Split(new[] { ':' })[1];
            }
            return forwardTarget;
        }

        private void ShowConfiguredOrDefaultGroupLogOnSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageGroupLogin;
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeyGroupLogin?.Name;

            // The list is cleared before the null check, like the other grid lists, so an absent
            // group list shows an empty grid.
            m_groupLoginGroupSettings.Clear();
            if (m_editFunctionKey?.EditFunctionKeyGroupLogin?.EditFunctionKeyGlGroupSettings == null) {
                return;
            }

            foreach (var groupLoginGroupSetting in m_editFunctionKey?.EditFunctionKeyGroupLogin?.EditFunctionKeyGlGroupSettings) {
                // Copies are added, with a null Groupname turned into an empty string so the bound
                // name column never gets null.
                m_groupLoginGroupSettings.Add(new EditFunctionKeyGroupLoginGroupSettings() {
                    Activated = groupLoginGroupSetting.Activated,
                    GroupId = groupLoginGroupSetting.GroupId,
                    Groupname = groupLoginGroupSetting.Groupname ?? String.Empty
                });
            }
        }

        private void ShowConfiguredOrDefaultDndSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageDND;
            // DND has no settings beyond the key name.
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeyDnd.Name;
        }

        private void ShowConfiguredOrDefaultCcbsSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageCcbs;
            // CCBS also shows only the key name on its own page.
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeyCcbs.Name;
        }

        private void ShowConfiguredOrDefaultPoSettings()
        {
            xtraTabControlKeyDetails.SelectedTabPage = xtraTabPagePoEmpty;
            textEditKeyName.Text = m_editFunctionKey?.EditFunctionKeyParkAndOrbit?.Name;
            // The number appears both in this text box and, when it is not empty, as the single
            // row of the PO grid below.
            textEditPoNumber.Text = m_editFunctionKey?.EditFunctionKeyParkAndOrbit?.ParkAndOrbitNumber;

            m_poMultiselectionDetails.Clear();
            // Returning here skips ShowPoPropertiesTabAccordingToSelectedPosCount, so
            // xtraTabPagePoEmpty stays selected.
            if (m_editFunctionKey?.EditFunctionKeyParkAndOrbit == null) {
                return;
            }

            // An empty or null number adds no row, so the count passed on is zero or one.
            if (!String.IsNullOrEmpty(m_editFunctionKey?.EditFunctionKeyParkAndOrbit.ParkAndOrbitNumber)) {
                m_poMultiselectionDetails.Add(new PoMultiselectionDetails(m_editFunctionKey?.EditFunctionKeyParkAndOrbit.Name, m_editFunctionKey?.EditFunctionKeyParkAndOrbit.ParkAndOrbitNumber));
            }

            ShowPoPropertiesTabAccordingToSelectedPosCount();
        }
    }
}
