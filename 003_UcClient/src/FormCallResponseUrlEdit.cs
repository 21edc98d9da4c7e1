/*
 * Edits one call-response web link. On load it copies the link's fields into the editors, and on
 * OK it validates the text, writes every editor value back into the same object (creating one if
 * none was set) and closes with DialogResult.OK. Four check boxes share radio group 1, so at most
 * one action mode is checked at a time. The two combo boxes map item positions to sets of boolean
 * flags, so the order of items added in Load must match the switch cases in buttonOk_Click.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace UcClient
{
    public partial class FormCallResponseUrlEdit : XtraForm
    {
        /// <summary>
        /// The link being edited. Leave it null to create a new one; after OK it holds the entered
        /// values.
        /// </summary>
        internal UccWebLink WebLink
        {
            get; set;
        }

        public FormCallResponseUrlEdit()
        {
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
        }

        private void FormCallResponseUrlEdit_Load(object sender, EventArgs e)
        {
            // Without a link the combo boxes get no items and keep SelectedIndex -1. The switch
            // defaults on OK then store both directions and no call-state flags.
            if(WebLink == null)
            {
                return;
            }

            textEditUrl.Text = WebLink.CallResponseUrl;
            textEditDefaultUrl.Text = WebLink.Url;
            textEditFavoriteName.Text = WebLink.Name;
            textEditCallerIdFilter.Text = WebLink.CallerIdFilter;
            checkEditCallmenu.Checked = WebLink.ShowInCallMenu;
            checkEditRunExeHidden.Checked = WebLink.ExecuteHidden;

            // Mode flags are read in priority order, so only the first true one is shown. For
            // example, with ShowInExternalBrowser and ExecuteAsCommandLine both true, only the
            // external-browser radio is checked, and saving writes ExecuteAsCommandLine back as
            // false.
            if (WebLink.ShowInExternalBrowser)
            {
                checkEditExternalBrowser.Checked = true;
            }
            else if (WebLink.ExecuteAsWebRequest)
            {
                checkEditExecuteUrl.Checked = true;
            }
            else if (WebLink.ExecuteAsCommandLine)
            {
                checkEditRunCommandLine.Checked = true;
            }
            else
            {
                checkEditShowInBrowserPanel.Checked = true;
            }
            checkEditSuppressScriptErrors.Checked = WebLink.SuppressScriptErrors;
            checkEditAllowNavigation.Checked = WebLink.AllowNavigation;
            checkEditClosePanelAfterCall.Checked = WebLink.CloseOnHangup;
            checkEditUseChromium.Checked = WebLink.UseChromium;

            // Positions 0 incoming, 1 outgoing, 2 both must match the direction switch in
            // buttonOk_Click.
            comboBoxEditDirection.Properties.Items.Add(UccAPI.UccUtils.GetString("ComboBoxItemIncomingCalls"));
            comboBoxEditDirection.Properties.Items.Add(UccAPI.UccUtils.GetString("ComboBoxItemOutgoingCalls"));
            comboBoxEditDirection.Properties.Items.Add(UccAPI.UccUtils.GetString("ComboBoxItemIncomingAndOutgoingCalls"));

            // A link with neither direction flag set shows as "both", so saving it sets both flags
            // true.
            if (WebLink.ShowForIncomingCalls && WebLink.ShowForOutgoingCalls)
            {
                comboBoxEditDirection.SelectedIndex = 2;
            }
            else if (WebLink.ShowForIncomingCalls)
            {
                comboBoxEditDirection.SelectedIndex = 0;
            }
            else if(WebLink.ShowForOutgoingCalls)
            {
                comboBoxEditDirection.SelectedIndex = 1;
            }
            else
            {
                // default, if there is no configuration
                comboBoxEditDirection.SelectedIndex = 2;
            }

            // Position 0 means no call-state handling; positions 1 to 3 map to ShowOnRinging,
            // ShowOnConnected and ShowOnHangup, matching the switch in buttonOk_Click.
            comboBoxEditCallState.Properties.Items.Add(UccAPI.UccUtils.GetString("ComboBoxItemNoCallStateDependingUrlHandling"));
            comboBoxEditCallState.Properties.Items.Add(UccAPI.UccUtils.GetString("FriendlyCallStateRinging"));
            comboBoxEditCallState.Properties.Items.Add(UccAPI.UccUtils.GetString("FriendlyCallStateConnected"));
            comboBoxEditCallState.Properties.Items.Add(UccAPI.UccUtils.GetString("FriendlyCallStateHangup"));

            // Setting SelectedIndex here moves it from -1 and raises SelectedIndexChanged. That
            // runs EnableDisableCheckboxes after every check box is loaded, so enabled states are
            // right even when no radio CheckedChanged handler fired.
            if(WebLink.ShowOnRinging)
            {
                comboBoxEditCallState.SelectedIndex = 1;
            }
            else if(WebLink.ShowOnConnected)
            {
                comboBoxEditCallState.SelectedIndex = 2;
            }
            else if (WebLink.ShowOnHangup)
            {
                comboBoxEditCallState.SelectedIndex = 3;
            }
            else
            {
                // default, if there is no configuration
                comboBoxEditCallState.SelectedIndex = 0;
            }


        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // All three checks run before returning, so every invalid field is marked in one pass.
            // ClearErrors drops markers left from an earlier attempt.
            bool hasError = false;
            dxErrorProvider.ClearErrors();

            if (String.IsNullOrEmpty(textEditUrl.Text))
            {
                dxErrorProvider.SetError(textEditUrl, UccAPI.UccUtils.GetString("MessageFieldRequired"), DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                hasError = true;
            }

            if (string.IsNullOrEmpty(textEditFavoriteName.Text))
            {
                dxErrorProvider.SetError(textEditFavoriteName, UccAPI.UccUtils.GetString("MessageFieldRequired"), DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                hasError = true;
            }

            // The filter is optional. A non-empty value is rejected when the
            // NotDigitPlusOrWildcard pattern finds a match in it.
            if (!string.IsNullOrEmpty(textEditCallerIdFilter.Text))
            {
                if (UccAPI.UccUtils.NotDigitPlusOrWildcard.IsMatch(textEditCallerIdFilter.Text))
                {
                    dxErrorProvider.SetError(textEditCallerIdFilter, UccAPI.UccUtils.GetString("MessageOnlyDigitsAndWildardsAllowed"), DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                    hasError = true;
                }
            }

            // Returning without setting DialogResult keeps the dialog open and leaves WebLink
            // untouched.
            if (hasError)
            {
                return;
            }

            if(WebLink == null)
            {
                WebLink = new UccWebLink();
            }

            // These flags are forced whatever the loaded link held. An existing ContentGuid is
            // kept, so the link keeps its identity across edits; only a new or unset link gets a
            // fresh one.
            WebLink.IsFavorite = false;
            WebLink.IsCallResponseUrl = true;
            if (String.IsNullOrEmpty(WebLink.ContentGuid))
            {
                WebLink.ContentGuid = Guid.NewGuid().ToString();
            }
            WebLink.CallResponseUrl = textEditUrl.Text;
            WebLink.Url = textEditDefaultUrl.Text;
            WebLink.Name = textEditFavoriteName.Text;
            WebLink.CallerIdFilter = textEditCallerIdFilter.Text;
            WebLink.IsDoorline = false;
            WebLink.ShowInCallMenu = checkEditCallmenu.Checked;
            // Each mode flag copies its radio directly. If no radio is checked, as for a new link,
            // all three flags are false, and the next Load shows the link as a browser-panel link.
            WebLink.ShowInExternalBrowser = checkEditExternalBrowser.Checked;
            WebLink.ExecuteAsWebRequest = checkEditExecuteUrl.Checked;
            WebLink.ExecuteAsCommandLine = checkEditRunCommandLine.Checked;
            WebLink.ExecuteHidden = checkEditRunExeHidden.Checked;
            WebLink.SuppressScriptErrors = checkEditSuppressScriptErrors.Checked;
            WebLink.AllowNavigation = checkEditAllowNavigation.Checked;
            WebLink.UseChromium = checkEditUseChromium.Checked;
            WebLink.CloseOnHangup = checkEditClosePanelAfterCall.Checked;

            // update direction
            switch(comboBoxEditDirection.SelectedIndex)
            {
                case 0:
                    WebLink.ShowForIncomingCalls = true;
                    WebLink.ShowForOutgoingCalls = false;
                    break;
                case 1:
                    WebLink.ShowForIncomingCalls = false;
                    WebLink.ShowForOutgoingCalls = true;
                    break;
                case 2:
                default:
                    WebLink.ShowForIncomingCalls = true;
                    WebLink.ShowForOutgoingCalls = true;
                    break;
            }

            // update call state
            switch(comboBoxEditCallState.SelectedIndex)
            {
                case 1:
                    WebLink.ShowOnRinging = true;
                    WebLink.ShowOnConnected = false;
                    WebLink.ShowOnHangup = false;
                    break;
                case 2:
                    WebLink.ShowOnRinging = false;
                    WebLink.ShowOnConnected = true;
                    WebLink.ShowOnHangup = false;
                    break;
                case 3:
                    WebLink.ShowOnRinging = false;
                    WebLink.ShowOnConnected = false;
                    WebLink.ShowOnHangup = true;
                    break;
                case 0:
                default:
                    WebLink.ShowOnRinging = false;
                    WebLink.ShowOnConnected = false;
                    WebLink.ShowOnHangup = false;
                    break;
            }


            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The designer also gives this button DialogResult.Cancel; WebLink is not touched.
        /// </summary>
        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void insertVariable(string callerIdVar)
        {
            string url = textEditUrl.Text;

            if(String.IsNullOrEmpty(url))
            {
                textEditUrl.Text = callerIdVar;
                return;
            }

            // insert variable at cursor position
            int insertPos = textEditUrl.SelectionStart;
            int selLength = textEditUrl.SelectionLength;

            // Remove and Insert use the same position, so the token takes the place of the
            // selected text.
            if (textEditUrl.SelectionLength > 0)
            {
                url = url.Remove(insertPos, selLength);
                url = url.Insert(insertPos, callerIdVar);
            }
            else if (insertPos < 0)
            {
                url = url.Insert(0, callerIdVar);
            }
            else if (insertPos > url.Length)
            {
                url += callerIdVar;
            }
            else
            {
                url = url.Insert(insertPos, callerIdVar);
            }

            textEditUrl.Text = url;
            textEditUrl.Focus();
            // The caret is put at the start of the inserted token, not after it. In the example
            // above, 12 < 23, so SelectionStart becomes 12.
            if (insertPos >= 0 && insertPos < url.Length)
            {
                textEditUrl.SelectionStart = insertPos;
            }
            textEditUrl.SelectionLength = 0;
        }

        private void simpleButtonInsertCallerId_Click(object sender, EventArgs e)
        {
            insertVariable("$(callerid)");
        }

        private void comboBoxEditCallState_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableDisableCheckboxes();
        }

        private void simpleButtonCallerIdNational_Click(object sender, EventArgs e)
        {
            insertVariable("$(calleridNational)");
        }

        private void simpleButtonCallerIdCanonical_Click(object sender, EventArgs e)
        {
            insertVariable("$(calleridCanonical)");
        }

        private void checkEditShowInBrowserPanel_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableCheckboxes();
        }

        private void EnableDisableCheckboxes()
        {
            // Index 0 (no call-state handling) or -1 disables the filter and the direction choice.
            // Their values are still saved on OK.
            bool useCallStateDependingUrlHandling = comboBoxEditCallState.SelectedIndex > 0;

            textEditCallerIdFilter.Enabled = useCallStateDependingUrlHandling;
            comboBoxEditDirection.Enabled = useCallStateDependingUrlHandling;
            // Browser-panel options are enabled only while that radio is checked, and hidden
            // execution only with the command-line radio. Disabled boxes keep their checked value,
            // and buttonOk_Click still saves it.
            checkEditClosePanelAfterCall.Enabled = checkEditShowInBrowserPanel.Checked;
            checkEditSuppressScriptErrors.Enabled = checkEditShowInBrowserPanel.Checked;
            checkEditAllowNavigation.Enabled = checkEditShowInBrowserPanel.Checked;
            checkEditUseChromium.Enabled = checkEditShowInBrowserPanel.Checked;

            checkEditRunExeHidden.Enabled = checkEditRunCommandLine.Checked;
        }

        /// <summary>
        /// Only two of the four radios have handlers. Unchecking a radio in the group also raises
        /// its CheckedChanged, so leaving the panel or command-line mode still refreshes the
        /// states. Moving between the external-browser and execute-URL radios changes nothing that
        /// depends on them.
        /// </summary>
        private void checkEditRunCommandLine_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableCheckboxes();
        }
    }
}
