using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace UcClient
{
	partial class FormFunctionKeySelectUser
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFunctionKeySelectUser));
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSelect = new DevExpress.XtraEditors.SimpleButton();
            this.listBoxControlUser = new DevExpress.XtraEditors.ListBoxControl();
            this.searchControlUser = new DevExpress.XtraEditors.SearchControl();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchControlUser.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            // 
            // simpleButtonSelect
            // 
            resources.ApplyResources(this.simpleButtonSelect, "simpleButtonSelect");
            this.simpleButtonSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonSelect.Name = "simpleButtonSelect";
            this.simpleButtonSelect.Click += new System.EventHandler(this.simpleButtonSelect_Click);
            // 
            // listBoxControlUser
            // 
            resources.ApplyResources(this.listBoxControlUser, "listBoxControlUser");
            this.listBoxControlUser.Cursor = System.Windows.Forms.Cursors.Default;
            this.listBoxControlUser.Name = "listBoxControlUser";
            this.listBoxControlUser.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxControlUser.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.listBoxControlUser.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBoxControlUser_MouseDoubleClick);
            // 
            // searchControlUser
            // 
            this.searchControlUser.Client = this.listBoxControlUser;
            resources.ApplyResources(this.searchControlUser, "searchControlUser");
            this.searchControlUser.Name = "searchControlUser";
            this.searchControlUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Repository.ClearButton(),
            new DevExpress.XtraEditors.Repository.SearchButton()});
            this.searchControlUser.Properties.Client = this.listBoxControlUser;
            this.searchControlUser.Properties.NullValuePrompt = resources.GetString("searchControlUser.Properties.NullValuePrompt");
            // 
            // FormFunctionKeySelectUser
            // 
            this.AcceptButton = this.simpleButtonSelect;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.searchControlUser);
            this.Controls.Add(this.listBoxControlUser);
            this.Controls.Add(this.simpleButtonSelect);
            this.Controls.Add(this.simpleButtonCancel);
            this.KeyPreview = true;
            this.Name = "FormFunctionKeySelectUser";
            this.Load += new System.EventHandler(this.FormFunctionKeySelectUser_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFunctionKeySelectUser_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControlUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchControlUser.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private SimpleButton simpleButtonCancel;
		private SimpleButton simpleButtonSelect;
		private SearchControl searchControlUser;
		private ListBoxControl listBoxControlUser;
	}
}
