using System.Windows.Forms;

namespace OutlookConnector
{
    partial class FormSettings
    {
        /// <summary>
        /// Designervariable
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageTelephony = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonClearCache = new System.Windows.Forms.Button();
            this.comboBoxSyncTime = new System.Windows.Forms.ComboBox();
            this.labelSynctime = new System.Windows.Forms.Label();
            this.groupBoxCallList = new System.Windows.Forms.GroupBox();
            this.checkBoxShowGroupCalls = new System.Windows.Forms.CheckBox();
            this.textBoxCountOfCallerListEntries = new System.Windows.Forms.TextBox();
            this.labelCountOfCallListEntries = new System.Windows.Forms.Label();
            this.groupBoxTelephony = new System.Windows.Forms.GroupBox();
            this.checkBoxPopUpExternalCalls = new System.Windows.Forms.CheckBox();
            this.checkBoxPopUpInternalCalls = new System.Windows.Forms.CheckBox();
            this.tabPageContactFolders = new System.Windows.Forms.TabPage();
            this.treeViewFolders = new System.Windows.Forms.TreeView();
            this.labelFolders = new System.Windows.Forms.Label();
            this.tabPageAddressLists = new System.Windows.Forms.TabPage();
            this.checkedListBoxAddressLists = new System.Windows.Forms.CheckedListBox();
            this.labelAddressList = new System.Windows.Forms.Label();
            this.tabPagePhoneNumberFields = new System.Windows.Forms.TabPage();
            this.buttonMoveLeft = new System.Windows.Forms.Button();
            this.buttonMoveRight = new System.Windows.Forms.Button();
            this.listBoxChosenFields = new System.Windows.Forms.ListBox();
            this.listBoxAvailableFields = new System.Windows.Forms.ListBox();
            this.labelChosenFields = new System.Windows.Forms.Label();
            this.labelAvailableFields = new System.Windows.Forms.Label();
            this.tabPageAdvanced = new System.Windows.Forms.TabPage();
            this.checkBoxParseContactsInPreview = new System.Windows.Forms.CheckBox();
            this.checkBoxParseEMailsInPreview = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBoxExplorerSidePanel = new System.Windows.Forms.GroupBox();
            this.groupBoxInspectorSidePanel = new System.Windows.Forms.GroupBox();
            this.checkBoxParseEMailsInInspector = new System.Windows.Forms.CheckBox();
            this.checkBoxParseContactsInInspector = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPageTelephony.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxCallList.SuspendLayout();
            this.groupBoxTelephony.SuspendLayout();
            this.tabPageContactFolders.SuspendLayout();
            this.tabPageAddressLists.SuspendLayout();
            this.tabPagePhoneNumberFields.SuspendLayout();
            this.tabPageAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBoxExplorerSidePanel.SuspendLayout();
            this.groupBoxInspectorSidePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPageTelephony);
            this.tabControl1.Controls.Add(this.tabPageContactFolders);
            this.tabControl1.Controls.Add(this.tabPageAddressLists);
            this.tabControl1.Controls.Add(this.tabPagePhoneNumberFields);
            this.tabControl1.Controls.Add(this.tabPageAdvanced);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageTelephony
            // 
            this.tabPageTelephony.Controls.Add(this.groupBox1);
            this.tabPageTelephony.Controls.Add(this.groupBoxCallList);
            this.tabPageTelephony.Controls.Add(this.groupBoxTelephony);
            resources.ApplyResources(this.tabPageTelephony, "tabPageTelephony");
            this.tabPageTelephony.Name = "tabPageTelephony";
            this.tabPageTelephony.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.buttonClearCache);
            this.groupBox1.Controls.Add(this.comboBoxSyncTime);
            this.groupBox1.Controls.Add(this.labelSynctime);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // buttonClearCache
            // 
            resources.ApplyResources(this.buttonClearCache, "buttonClearCache");
            this.buttonClearCache.Name = "buttonClearCache";
            this.buttonClearCache.UseVisualStyleBackColor = true;
            this.buttonClearCache.Click += new System.EventHandler(this.buttonClearCache_Click);
            // 
            // comboBoxSyncTime
            // 
            this.comboBoxSyncTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSyncTime.FormattingEnabled = true;
            this.comboBoxSyncTime.Items.AddRange(new object[] {
            resources.GetString("comboBoxSyncTime.Items"),
            resources.GetString("comboBoxSyncTime.Items1"),
            resources.GetString("comboBoxSyncTime.Items2"),
            resources.GetString("comboBoxSyncTime.Items3")});
            resources.ApplyResources(this.comboBoxSyncTime, "comboBoxSyncTime");
            this.comboBoxSyncTime.Name = "comboBoxSyncTime";
            // 
            // labelSynctime
            // 
            resources.ApplyResources(this.labelSynctime, "labelSynctime");
            this.labelSynctime.Name = "labelSynctime";
            // 
            // groupBoxCallList
            // 
            resources.ApplyResources(this.groupBoxCallList, "groupBoxCallList");
            this.groupBoxCallList.Controls.Add(this.checkBoxShowGroupCalls);
            this.groupBoxCallList.Controls.Add(this.textBoxCountOfCallerListEntries);
            this.groupBoxCallList.Controls.Add(this.labelCountOfCallListEntries);
            this.groupBoxCallList.Name = "groupBoxCallList";
            this.groupBoxCallList.TabStop = false;
            // 
            // checkBoxShowGroupCalls
            // 
            resources.ApplyResources(this.checkBoxShowGroupCalls, "checkBoxShowGroupCalls");
            this.checkBoxShowGroupCalls.Name = "checkBoxShowGroupCalls";
            this.checkBoxShowGroupCalls.UseVisualStyleBackColor = true;
            // 
            // textBoxCountOfCallerListEntries
            // 
            resources.ApplyResources(this.textBoxCountOfCallerListEntries, "textBoxCountOfCallerListEntries");
            this.textBoxCountOfCallerListEntries.Name = "textBoxCountOfCallerListEntries";
            // 
            // labelCountOfCallListEntries
            // 
            resources.ApplyResources(this.labelCountOfCallListEntries, "labelCountOfCallListEntries");
            this.labelCountOfCallListEntries.Name = "labelCountOfCallListEntries";
            // 
            // groupBoxTelephony
            // 
            resources.ApplyResources(this.groupBoxTelephony, "groupBoxTelephony");
            this.groupBoxTelephony.Controls.Add(this.checkBoxPopUpExternalCalls);
            this.groupBoxTelephony.Controls.Add(this.checkBoxPopUpInternalCalls);
            this.groupBoxTelephony.Name = "groupBoxTelephony";
            this.groupBoxTelephony.TabStop = false;
            // 
            // checkBoxPopUpExternalCalls
            // 
            resources.ApplyResources(this.checkBoxPopUpExternalCalls, "checkBoxPopUpExternalCalls");
            this.checkBoxPopUpExternalCalls.Name = "checkBoxPopUpExternalCalls";
            this.checkBoxPopUpExternalCalls.UseVisualStyleBackColor = true;
            // 
            // checkBoxPopUpInternalCalls
            // 
            resources.ApplyResources(this.checkBoxPopUpInternalCalls, "checkBoxPopUpInternalCalls");
            this.checkBoxPopUpInternalCalls.Name = "checkBoxPopUpInternalCalls";
            this.checkBoxPopUpInternalCalls.UseVisualStyleBackColor = true;
            // 
            // tabPageContactFolders
            // 
            this.tabPageContactFolders.Controls.Add(this.treeViewFolders);
            this.tabPageContactFolders.Controls.Add(this.labelFolders);
            resources.ApplyResources(this.tabPageContactFolders, "tabPageContactFolders");
            this.tabPageContactFolders.Name = "tabPageContactFolders";
            this.tabPageContactFolders.UseVisualStyleBackColor = true;
            // 
            // treeViewFolders
            // 
            resources.ApplyResources(this.treeViewFolders, "treeViewFolders");
            this.treeViewFolders.Name = "treeViewFolders";
            this.treeViewFolders.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewFolders_BeforeExpand);
            // 
            // labelFolders
            // 
            resources.ApplyResources(this.labelFolders, "labelFolders");
            this.labelFolders.Name = "labelFolders";
            // 
            // tabPageAddressLists
            // 
            this.tabPageAddressLists.Controls.Add(this.checkedListBoxAddressLists);
            this.tabPageAddressLists.Controls.Add(this.labelAddressList);
            resources.ApplyResources(this.tabPageAddressLists, "tabPageAddressLists");
            this.tabPageAddressLists.Name = "tabPageAddressLists";
            this.tabPageAddressLists.UseVisualStyleBackColor = true;
            // 
            // checkedListBoxAddressLists
            // 
            this.checkedListBoxAddressLists.FormattingEnabled = true;
            resources.ApplyResources(this.checkedListBoxAddressLists, "checkedListBoxAddressLists");
            this.checkedListBoxAddressLists.Name = "checkedListBoxAddressLists";
            // 
            // labelAddressList
            // 
            resources.ApplyResources(this.labelAddressList, "labelAddressList");
            this.labelAddressList.Name = "labelAddressList";
            // 
            // tabPagePhoneNumberFields
            // 
            this.tabPagePhoneNumberFields.Controls.Add(this.buttonMoveLeft);
            this.tabPagePhoneNumberFields.Controls.Add(this.buttonMoveRight);
            this.tabPagePhoneNumberFields.Controls.Add(this.listBoxChosenFields);
            this.tabPagePhoneNumberFields.Controls.Add(this.listBoxAvailableFields);
            this.tabPagePhoneNumberFields.Controls.Add(this.labelChosenFields);
            this.tabPagePhoneNumberFields.Controls.Add(this.labelAvailableFields);
            resources.ApplyResources(this.tabPagePhoneNumberFields, "tabPagePhoneNumberFields");
            this.tabPagePhoneNumberFields.Name = "tabPagePhoneNumberFields";
            this.tabPagePhoneNumberFields.UseVisualStyleBackColor = true;
            // 
            // buttonMoveLeft
            // 
            resources.ApplyResources(this.buttonMoveLeft, "buttonMoveLeft");
            this.buttonMoveLeft.Name = "buttonMoveLeft";
            this.buttonMoveLeft.UseVisualStyleBackColor = true;
            this.buttonMoveLeft.Click += new System.EventHandler(this.buttonMoveLeft_Click);
            // 
            // buttonMoveRight
            // 
            resources.ApplyResources(this.buttonMoveRight, "buttonMoveRight");
            this.buttonMoveRight.Name = "buttonMoveRight";
            this.buttonMoveRight.UseVisualStyleBackColor = true;
            this.buttonMoveRight.Click += new System.EventHandler(this.buttonMoveRight_Click);
            // 
            // listBoxChosenFields
            // 
            resources.ApplyResources(this.listBoxChosenFields, "listBoxChosenFields");
            this.listBoxChosenFields.FormattingEnabled = true;
            this.listBoxChosenFields.Name = "listBoxChosenFields";
            this.listBoxChosenFields.DoubleClick += new System.EventHandler(this.listBoxChosenFields_DoubleClick);
            // 
            // listBoxAvailableFields
            // 
            resources.ApplyResources(this.listBoxAvailableFields, "listBoxAvailableFields");
            this.listBoxAvailableFields.FormattingEnabled = true;
            this.listBoxAvailableFields.Name = "listBoxAvailableFields";
            this.listBoxAvailableFields.DoubleClick += new System.EventHandler(this.listBoxAvailableFields_DoubleClick);
            // 
            // labelChosenFields
            // 
            resources.ApplyResources(this.labelChosenFields, "labelChosenFields");
            this.labelChosenFields.Name = "labelChosenFields";
            // 
            // labelAvailableFields
            // 
            resources.ApplyResources(this.labelAvailableFields, "labelAvailableFields");
            this.labelAvailableFields.Name = "labelAvailableFields";
            // 
            // tabPageAdvanced
            // 
            this.tabPageAdvanced.Controls.Add(this.groupBoxInspectorSidePanel);
            this.tabPageAdvanced.Controls.Add(this.groupBoxExplorerSidePanel);
            resources.ApplyResources(this.tabPageAdvanced, "tabPageAdvanced");
            this.tabPageAdvanced.Name = "tabPageAdvanced";
            this.tabPageAdvanced.UseVisualStyleBackColor = true;
            // 
            // checkBoxParseContactsInPreview
            // 
            resources.ApplyResources(this.checkBoxParseContactsInPreview, "checkBoxParseContactsInPreview");
            this.checkBoxParseContactsInPreview.Name = "checkBoxParseContactsInPreview";
            this.checkBoxParseContactsInPreview.UseVisualStyleBackColor = true;
            // 
            // checkBoxParseEMailsInPreview
            // 
            resources.ApplyResources(this.checkBoxParseEMailsInPreview, "checkBoxParseEMailsInPreview");
            this.checkBoxParseEMailsInPreview.Name = "checkBoxParseEMailsInPreview";
            this.checkBoxParseEMailsInPreview.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // groupBoxExplorerSidePanel
            // 
            this.groupBoxExplorerSidePanel.Controls.Add(this.checkBoxParseEMailsInPreview);
            this.groupBoxExplorerSidePanel.Controls.Add(this.checkBoxParseContactsInPreview);
            resources.ApplyResources(this.groupBoxExplorerSidePanel, "groupBoxExplorerSidePanel");
            this.groupBoxExplorerSidePanel.Name = "groupBoxExplorerSidePanel";
            this.groupBoxExplorerSidePanel.TabStop = false;
            // 
            // groupBoxInspectorSidePanel
            // 
            this.groupBoxInspectorSidePanel.Controls.Add(this.checkBoxParseEMailsInInspector);
            this.groupBoxInspectorSidePanel.Controls.Add(this.checkBoxParseContactsInInspector);
            resources.ApplyResources(this.groupBoxInspectorSidePanel, "groupBoxInspectorSidePanel");
            this.groupBoxInspectorSidePanel.Name = "groupBoxInspectorSidePanel";
            this.groupBoxInspectorSidePanel.TabStop = false;
            // 
            // checkBoxParseEMailsInInspector
            // 
            resources.ApplyResources(this.checkBoxParseEMailsInInspector, "checkBoxParseEMailsInInspector");
            this.checkBoxParseEMailsInInspector.Name = "checkBoxParseEMailsInInspector";
            this.checkBoxParseEMailsInInspector.UseVisualStyleBackColor = true;
            // 
            // checkBoxParseContactsInInspector
            // 
            resources.ApplyResources(this.checkBoxParseContactsInInspector, "checkBoxParseContactsInInspector");
            this.checkBoxParseContactsInInspector.Name = "checkBoxParseContactsInInspector";
            this.checkBoxParseContactsInInspector.UseVisualStyleBackColor = true;
            // 
            // FormSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.tabControl1);
            this.Name = "FormSettings";
            this.Load += new System.EventHandler(this.FormSettings_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPageTelephony.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxCallList.ResumeLayout(false);
            this.groupBoxCallList.PerformLayout();
            this.groupBoxTelephony.ResumeLayout(false);
            this.groupBoxTelephony.PerformLayout();
            this.tabPageContactFolders.ResumeLayout(false);
            this.tabPageContactFolders.PerformLayout();
            this.tabPageAddressLists.ResumeLayout(false);
            this.tabPageAddressLists.PerformLayout();
            this.tabPagePhoneNumberFields.ResumeLayout(false);
            this.tabPagePhoneNumberFields.PerformLayout();
            this.tabPageAdvanced.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBoxExplorerSidePanel.ResumeLayout(false);
            this.groupBoxExplorerSidePanel.PerformLayout();
            this.groupBoxInspectorSidePanel.ResumeLayout(false);
            this.groupBoxInspectorSidePanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private TabControl tabControl1;
        private TabPage tabPageTelephony;
        private TabPage tabPageContactFolders;
        private Button buttonCancel;
        private Button buttonOk;
        private TabPage tabPagePhoneNumberFields;
        private GroupBox groupBoxTelephony;
        private CheckBox checkBoxPopUpExternalCalls;
        private CheckBox checkBoxPopUpInternalCalls;
        private GroupBox groupBoxCallList;
        private TextBox textBoxCountOfCallerListEntries;
        private Label labelCountOfCallListEntries;
        private TreeView treeViewFolders;
        private Label labelFolders;
        private Label labelAvailableFields;
        private ListBox listBoxChosenFields;
        private ListBox listBoxAvailableFields;
        private Label labelChosenFields;
        private Button buttonMoveLeft;
        private Button buttonMoveRight;
        private PictureBox pictureBox1;
        private TabPage tabPageAddressLists;
        private CheckedListBox checkedListBoxAddressLists;
        private Label labelAddressList;
        private GroupBox groupBox1;
        private ComboBox comboBoxSyncTime;
        private Label labelSynctime;
        private Button buttonClearCache;
        private CheckBox checkBoxShowGroupCalls;
        private TabPage tabPageAdvanced;
        private CheckBox checkBoxParseEMailsInPreview;
        private CheckBox checkBoxParseContactsInPreview;
        private GroupBox groupBoxInspectorSidePanel;
        private CheckBox checkBoxParseEMailsInInspector;
        private CheckBox checkBoxParseContactsInInspector;
        private GroupBox groupBoxExplorerSidePanel;
    }
}
