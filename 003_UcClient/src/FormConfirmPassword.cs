/*
 * Asks the user to re-enter a password in a dialog. Save stays disabled until the box holds text.
 * Pressing Save stores the text as a SecureString in CurrentPassword and closes the dialog with
 * OK, while Cancel or Escape closes it with Cancel.
 */
using System;
using System.ComponentModel;
using System.Security;
using System.Windows.Forms;

namespace UcClient
{
    public class FormConfirmPassword : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Assigned only by the Save click, so it stays null after a cancelled dialog.
        /// </summary>
        internal SecureString CurrentPassword;

        private IContainer components;
        private DevExpress.XtraEditors.LabelControl labelControlConfirmPasswordHint;
        private DevExpress.XtraEditors.LabelControl labelControlPassword;
        private DevExpress.XtraEditors.TextEdit textEditPassword;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;

        public FormConfirmPassword()
        {
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
            // The box starts empty, so Save starts disabled, and each edit re-checks it.
            this.simpleButtonSave.Enabled = false;
        }

        private void textEditPassword_EditValueChanged(object sender, EventArgs e)
        {
            this.simpleButtonSave.Enabled = !string.IsNullOrEmpty(this.textEditPassword.Text);
        }

        private void simpleButtonSave_Click(object sender, EventArgs e)
        {
            // The Save button's OK DialogResult closes the dialog, after which the caller can read
            // this value.
            CurrentPassword = PasswordEncryption.StringToSecureString(this.textEditPassword.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormConfirmPassword));
            this.labelControlConfirmPasswordHint = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPassword = new DevExpress.XtraEditors.LabelControl();
            this.textEditPassword = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            ((ISupportInitialize)this.textEditPassword.Properties).BeginInit();
            this.SuspendLayout();
            // 
            // labelControlConfirmPasswordHint
            // 
            resources.ApplyResources(this.labelControlConfirmPasswordHint, "labelControlConfirmPasswordHint");
            this.labelControlConfirmPasswordHint.Name = "labelControlConfirmPasswordHint";
            // 
            // labelControlPassword
            // 
            resources.ApplyResources(this.labelControlPassword, "labelControlPassword");
            this.labelControlPassword.Name = "labelControlPassword";
            // 
            // textEditPassword
            // 
            resources.ApplyResources(this.textEditPassword, "textEditPassword");
            this.textEditPassword.Name = "textEditPassword";
            this.textEditPassword.Properties.UseSystemPasswordChar = true;
            this.textEditPassword.EditValueChanged += new EventHandler(this.textEditPassword_EditValueChanged);
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.DialogResult = DialogResult.Cancel;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            // 
            // simpleButtonSave
            // 
            resources.ApplyResources(this.simpleButtonSave, "simpleButtonSave");
            this.simpleButtonSave.DialogResult = DialogResult.OK;
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Click += new EventHandler(this.simpleButtonSave_Click);
            // 
            // FormConfirmPassword
            // 
            this.AcceptButton = this.simpleButtonSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.Controls.Add(this.simpleButtonSave);
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.textEditPassword);
            this.Controls.Add(this.labelControlPassword);
            this.Controls.Add(this.labelControlConfirmPasswordHint);
            this.Name = "FormConfirmPassword";
            ((ISupportInitialize)this.textEditPassword.Properties).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
