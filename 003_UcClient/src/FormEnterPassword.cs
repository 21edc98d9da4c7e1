/*
 * Shows a login dialog that collects a server address, login id and password plus two check
 * options, and hands them back to the caller through properties. On load it starts server
 * auto-detection, whose results arrive as events, are moved onto the UI thread and fill the
 * address drop-down. It also marks whichever control matches a LoginErrorCode the caller set
 * beforehand. The Login button checks the three text fields, records the port of a chosen
 * auto-detected server and closes with OK only when all three are filled. Closing the form
 * unsubscribes from the detector and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using UccAPI;

namespace UcClient
{
    public class FormEnterPassword : XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.TextEdit textEditPassword;
        private DevExpress.XtraEditors.LabelControl labelControlHostAddress;
        private DevExpress.XtraEditors.CheckEdit checkEditSavePassword;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonLogin;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private DevExpress.XtraEditors.LabelControl labelControlLoginId;
        private DevExpress.XtraEditors.TextEdit textEditLoginId;
        private DevExpress.XtraEditors.LabelControl labelControlPassword;
        private DevExpress.XtraEditors.CheckEdit checkEditUseSoftPhone;
        private DevExpress.XtraEditors.ComboBoxEdit textEditNetworkHost;

        /// <summary>
        /// Lives for the whole form: subscribed and started in Load, then unsubscribed and disposed
        /// in FormClosing.
        /// </summary>
        private UccAutoProvisioning m_autoprovisioning = new UccAutoProvisioning();

        public FormEnterPassword()
        {
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
        }

        public string Password { get { return textEditPassword.Text; } set { textEditPassword.Text = value; } }
        public string LoginId { get { return textEditLoginId.Text; } set { textEditLoginId.Text = value; } }
        /// <summary>
        /// The getter cleans the text on every read, while the setter stores the value exactly as
        /// given.
        /// </summary>
        public string ServerAddress { get { return UccUtils.CleanHostAddressInput(textEditNetworkHost.Text); } set { textEditNetworkHost.Text = value; } }
        public bool SavePassword { get { return checkEditSavePassword.Checked; } set { checkEditSavePassword.Checked = value; } }
        public bool UseSoftPhone { get { return checkEditUseSoftPhone.Checked; } set { checkEditUseSoftPhone.Checked = value; } }
        /// <summary>
        /// Set by the caller before the form loads; Load reads it once to choose which control gets
        /// an error mark.
        /// </summary>
        public int LoginErrorCode { get; set; }
        public string LoginErrorMessage { get; set; }

        /// <summary>
        /// Stays 0 unless the selected drop-down item is an auto-detected server entry.
        /// </summary>
        public int UciPortFromAutoProv { get; set; }

        private void CleanHostAddressInput()
        {
            textEditNetworkHost.Text = UccUtils.CleanHostAddressInput(textEditNetworkHost.Text);
        }

        private void simpleButtonLogin_Click(object sender, EventArgs e)
        {
            dxErrorProvider.ClearErrors();

            // Despite its name, this stays true only while every required field is filled, and it
            // then lets the dialog close.
            bool hasErrors = true;

            // The address is cleaned before the empty check, so an input that cleaning reduces to
            // nothing is rejected too.
            CleanHostAddressInput();

            UciPortFromAutoProv = 0;

            if (string.IsNullOrEmpty(textEditNetworkHost.Text))
            {
                dxErrorProvider.SetError(textEditNetworkHost, UccUtils.GetString("MessageFieldRequired"), ErrorType.Critical);
                hasErrors = false;

            }

            if (string.IsNullOrEmpty(textEditLoginId.Text))
            {
                dxErrorProvider.SetError(textEditLoginId, UccUtils.GetString("MessageFieldRequired"), ErrorType.Critical);
                hasErrors = false;
            }

            if (string.IsNullOrEmpty(textEditPassword.Text))
            { 
                dxErrorProvider.SetError(textEditPassword, UccUtils.GetString("MessageFieldRequired"), ErrorType.Critical);
                hasErrors = false;
            }

            // The port is taken whether or not validation passed, so the property already holds it
            // on the next attempt. A typed address that matches no item leaves it at 0.
            if (textEditNetworkHost.SelectedItem is UccAutoProvisoningInfo)
            {
                UccAutoProvisoningInfo autoprovItem = textEditNetworkHost.SelectedItem as UccAutoProvisoningInfo;
                if (autoprovItem != null)
                {
                    this.UciPortFromAutoProv = autoprovItem.UciPort;
                }
            }

            // Any empty field leaves DialogResult unset, so the form stays open with its marks
            // shown.
            if (!hasErrors) return;

            DialogResult = DialogResult.OK;
        }

        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void FormEnterPassword_Load(object sender, EventArgs e)
        {
            m_autoprovisioning.ReceivedAutoprov += OnReceivedAutoprov;
            m_autoprovisioning.DetectServerAsync();

            if (checkEditSavePassword.Checked)
            {
                dxErrorProvider.SetError(checkEditSavePassword, UccUtils.GetString("MessageSavePasswordWarning"), ErrorType.Warning);
            }

            // Each known code places a message next to the field most related to it. Unmatched
            // codes show nothing, apart from the special case below.
            switch (LoginErrorCode)
            {
                case 10001:
                    dxErrorProvider.SetError(checkEditUseSoftPhone, UccUtils.GetString("UciErrorNoSoftPhoneAutoProvisioningPrivilege"), ErrorType.Warning);
                    break;
                case 10002:
                    dxErrorProvider.SetError(checkEditUseSoftPhone, UccUtils.GetString("ConnectionErrorKickedOffByOtherClient"), ErrorType.Warning);
                    break;
                case 10000:
                    dxErrorProvider.SetError(textEditLoginId, UccUtils.GetString("ErrorTerminalServerNotLicensed"), ErrorType.Warning);
                    break;
                case 10003:
                    dxErrorProvider.SetError(textEditPassword, UccUtils.GetString("ErrorPasswordEncryptionNotWorking"), ErrorType.Warning);
                    break;
                case 10004:
                    dxErrorProvider.SetError(textEditNetworkHost, UccUtils.GetString("UciErrorConnectionFailed"), ErrorType.Warning);
                    break;
                case 401:
                    dxErrorProvider.SetError(textEditPassword, UccUtils.GetString("XmppErrorAuthenticationFailed"), ErrorType.Critical);
                    break;
                case 10005:
                    dxErrorProvider.SetError(textEditNetworkHost, LoginErrorMessage, ErrorType.Critical);
                    break;
                default:
                    // This applies only when code 5 comes with this exact message text, because
                    // the string comparison is case-sensitive.
                    if (this.LoginErrorCode == 5)
                    {
                        if (this.LoginErrorMessage == "Could not login at UCP server.")
                        {
                            dxErrorProvider.SetError(textEditLoginId, UccUtils.GetString("ErrorConnectingToUciMissingPrivilege"), ErrorType.Critical);
                        }
                    }
                    break;
            }

            // Focus goes to the first empty field, in the order host then login id; otherwise it
            // goes to the password.
            if ( String.IsNullOrEmpty(textEditNetworkHost.Text) )
            {
                textEditNetworkHost.Select();
            }
            else if ( String.IsNullOrEmpty(textEditLoginId.Text) )
            {
                textEditLoginId.Select();
            }
            else
            {
                textEditPassword.Select();
            }
        }

        private void OnReceivedAutoprov(UccAutoProvisoningInfo addressInfo)
        {
            // BeginInvoke queues the handling on the form's UI thread, so controls are only
            // touched there. The form's handle already exists because the subscription happens in
            // Load.
            this.BeginInvoke((Action)(() => { this.HandleOnReceivedAutoprov(addressInfo); }));
        }
        
        private void HandleOnReceivedAutoprov(UccAutoProvisoningInfo addressInfo)
        {
            // Every detected server is added as a drop-down item, even when the text is already
            // filled.
            this.textEditNetworkHost.Properties.Items.Add(addressInfo);

            // Text the user typed, or that was set beforehand, is kept. Only the first result
            // reaches an empty box.
            if (!String.IsNullOrEmpty(this.textEditNetworkHost.Text))
                return;

            this.textEditNetworkHost.Text = addressInfo.HostAddress;
        }

        private void checkEditSavePassword_CheckedChanged(object sender, EventArgs e)
        {
            // The warning follows the check state: ErrorType.None hides the mark, and checking the
            // box shows it again.
            if (!checkEditSavePassword.Checked)
            {
                dxErrorProvider.SetErrorType(checkEditSavePassword, ErrorType.None);
            }
            else
            {
                dxErrorProvider.SetError(checkEditSavePassword, UccUtils.GetString("MessageSavePasswordWarning"), ErrorType.Warning);
            }
        }

        private void checkEditUseSoftPhone_CheckedChanged(object sender, EventArgs e)
        {
            // The mark placed by Load for this control is dropped as soon as the user toggles it.
            dxErrorProvider.SetErrorType(checkEditUseSoftPhone, ErrorType.None);
        }

        private void textEditPassword_EditValueChanged(object sender, EventArgs e)
        {
            dxErrorProvider.SetErrorType(textEditPassword, ErrorType.None);
        }

        private void FormEnterPassword_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unsubscribing first stops further events from reaching a form that is closing.
            m_autoprovisioning.ReceivedAutoprov -= OnReceivedAutoprov;
            m_autoprovisioning.Dispose();
        }

        /// <summary>
        /// Cleaning on Leave shows the user the same address text that ServerAddress returns.
        /// </summary>
        private void textEditNetworkHost_Leave(object sender, EventArgs e)
        {
            CleanHostAddressInput();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Login button is the accept button, so Enter runs the same checks as a click. The
        /// Cancel button carries DialogResult.Cancel, so Esc closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEnterPassword));
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControlHostAddress = new DevExpress.XtraEditors.LabelControl();
            this.checkEditSavePassword = new DevExpress.XtraEditors.CheckEdit();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonLogin = new DevExpress.XtraEditors.SimpleButton();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider();
            this.textEditLoginId = new DevExpress.XtraEditors.TextEdit();
            this.labelControlLoginId = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPassword = new DevExpress.XtraEditors.LabelControl();
            this.checkEditUseSoftPhone = new DevExpress.XtraEditors.CheckEdit();
            this.textEditNetworkHost = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSavePassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditLoginId.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseSoftPhone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNetworkHost.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textEditPassword
            // 
            resources.ApplyResources(this.textEditPassword, "textEditPassword");
            this.textEditPassword.Name = "textEditPassword";
            this.textEditPassword.Properties.NullValuePrompt = resources.GetString("textEditPassword.Properties.NullValuePrompt");
            this.textEditPassword.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("textEditPassword.Properties.NullValuePromptShowForEmptyValue")));
            this.textEditPassword.Properties.ShowNullValuePromptWhenFocused = true;
            this.textEditPassword.Properties.UseSystemPasswordChar = true;
            this.textEditPassword.EditValueChanged += new System.EventHandler(this.textEditPassword_EditValueChanged);
            // 
            // labelControlHostAddress
            // 
            resources.ApplyResources(this.labelControlHostAddress, "labelControlHostAddress");
            this.labelControlHostAddress.LineLocation = DevExpress.XtraEditors.LineLocation.Top;
            this.labelControlHostAddress.Name = "labelControlHostAddress";
            // 
            // checkEditSavePassword
            // 
            resources.ApplyResources(this.checkEditSavePassword, "checkEditSavePassword");
            this.checkEditSavePassword.Name = "checkEditSavePassword";
            this.checkEditSavePassword.Properties.Caption = resources.GetString("checkEditSavePassword.Properties.Caption");
            this.checkEditSavePassword.CheckedChanged += new System.EventHandler(this.checkEditSavePassword_CheckedChanged);
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // simpleButtonLogin
            // 
            resources.ApplyResources(this.simpleButtonLogin, "simpleButtonLogin");
            this.simpleButtonLogin.Name = "simpleButtonLogin";
            this.simpleButtonLogin.Click += new System.EventHandler(this.simpleButtonLogin_Click);
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // textEditLoginId
            // 
            resources.ApplyResources(this.textEditLoginId, "textEditLoginId");
            this.textEditLoginId.Name = "textEditLoginId";
            this.textEditLoginId.Properties.NullValuePrompt = resources.GetString("textEditLoginId.Properties.NullValuePrompt");
            this.textEditLoginId.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("textEditLoginId.Properties.NullValuePromptShowForEmptyValue")));
            this.textEditLoginId.Properties.ShowNullValuePromptWhenFocused = true;
            // 
            // labelControlLoginId
            // 
            resources.ApplyResources(this.labelControlLoginId, "labelControlLoginId");
            this.labelControlLoginId.Name = "labelControlLoginId";
            // 
            // labelControlPassword
            // 
            resources.ApplyResources(this.labelControlPassword, "labelControlPassword");
            this.labelControlPassword.Name = "labelControlPassword";
            // 
            // checkEditUseSoftPhone
            // 
            resources.ApplyResources(this.checkEditUseSoftPhone, "checkEditUseSoftPhone");
            this.checkEditUseSoftPhone.Name = "checkEditUseSoftPhone";
            this.checkEditUseSoftPhone.Properties.Caption = resources.GetString("checkEditUseSoftPhone.Properties.Caption");
            this.checkEditUseSoftPhone.CheckedChanged += new System.EventHandler(this.checkEditUseSoftPhone_CheckedChanged);
            // 
            // textEditNetworkHost
            // 
            resources.ApplyResources(this.textEditNetworkHost, "textEditNetworkHost");
            this.textEditNetworkHost.Name = "textEditNetworkHost";
            this.textEditNetworkHost.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("textEditNetworkHost.Properties.Buttons"))))});
            this.textEditNetworkHost.Properties.NullValuePrompt = resources.GetString("textEditNetworkHost.Properties.NullValuePrompt");
            this.textEditNetworkHost.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("textEditNetworkHost.Properties.NullValuePromptShowForEmptyValue")));
            this.textEditNetworkHost.Leave += new System.EventHandler(this.textEditNetworkHost_Leave);
            // 
            // FormEnterPassword
            // 
            this.AcceptButton = this.simpleButtonLogin;
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.Controls.Add(this.checkEditUseSoftPhone);
            this.Controls.Add(this.labelControlPassword);
            this.Controls.Add(this.labelControlLoginId);
            this.Controls.Add(this.textEditLoginId);
            this.Controls.Add(this.simpleButtonLogin);
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.checkEditSavePassword);
            this.Controls.Add(this.textEditPassword);
            this.Controls.Add(this.labelControlHostAddress);
            this.Controls.Add(this.textEditNetworkHost);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEnterPassword";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEnterPassword_FormClosing);
            this.Load += new System.EventHandler(this.FormEnterPassword_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textEditPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSavePassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditLoginId.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseSoftPhone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNetworkHost.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
