using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace UcClient
{
	partial class FormFunctionKeySelectSignalNumber
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFunctionKeySelectSignalNumber));
            this.searchControlUser = new DevExpress.XtraEditors.SearchControl();
            this.listBoxControlNumber = new DevExpress.XtraEditors.ListBoxControl();
            this.simpleButtonSelect = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.searchControlUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // searchControlUser
            // 
            this.searchControlUser.Client = this.listBoxControlNumber;
            resources.ApplyResources(this.searchControlUser, "searchControlUser");
            this.searchControlUser.Name = "searchControlUser";
            this.searchControlUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Repository.ClearButton(),
            new DevExpress.XtraEditors.Repository.SearchButton()});
            this.searchControlUser.Properties.Client = this.listBoxControlNumber;
            this.searchControlUser.Properties.NullValuePrompt = resources.GetString("searchControlUser.Properties.NullValuePrompt");
            // 
            // listBoxControlNumber
            // 
            resources.ApplyResources(this.listBoxControlNumber, "listBoxControlNumber");
            this.listBoxControlNumber.Cursor = System.Windows.Forms.Cursors.Default;
            this.listBoxControlNumber.Name = "listBoxControlNumber";
            this.listBoxControlNumber.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxControlNumber.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxControlNumber_MouseDoubleClick);
            // 
            // simpleButtonSelect
            // 
            resources.ApplyResources(this.simpleButtonSelect, "simpleButtonSelect");
            this.simpleButtonSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonSelect.Name = "simpleButtonSelect";
            this.simpleButtonSelect.Click += new System.EventHandler(this.simpleButtonSelect_Click);
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            // 
            // FormFunctionKeySelectSignalNumber
            // 
            this.AcceptButton = this.simpleButtonSelect;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.searchControlUser);
            this.Controls.Add(this.listBoxControlNumber);
            this.Controls.Add(this.simpleButtonSelect);
            this.Controls.Add(this.simpleButtonCancel);
            this.KeyPreview = true;
            this.Name = "FormFunctionKeySelectSignalNumber";
            this.Load += new System.EventHandler(this.FormFunctionKeySelectSignalNumber_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFunctionKeySelectSignalNumber_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.searchControlUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlNumber)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private SimpleButton simpleButtonCancel;
		private SimpleButton simpleButtonSelect;
		private ListBoxControl listBoxControlNumber;
		private SearchControl searchControlUser;
	}
}
