namespace UcClient {
    partial class FormFunctionKeysEditor {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFunctionKeysEditor));
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonApply = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAddKey = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDeleteSelection = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditProvisionToPhone = new DevExpress.XtraEditors.CheckEdit();
            this.comboBoxEditProvisonPhone = new DevExpress.XtraEditors.ComboBoxEdit();
            this.xtraScrollableControlKeyTemplates = new DevExpress.XtraEditors.XtraScrollableControl();
            this.flowLayoutPanelKeyEdits = new System.Windows.Forms.FlowLayoutPanel();
            this.xtraScrollableControlKeys = new DevExpress.XtraEditors.XtraScrollableControl();
            this.tableLayoutPanelKeys = new System.Windows.Forms.TableLayoutPanel();
            this.labelControlTemplatesCaption = new DevExpress.XtraEditors.LabelControl();
            this.panelControlTemplates = new DevExpress.XtraEditors.PanelControl();
            this.panelControlFunctionKeys = new DevExpress.XtraEditors.PanelControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditProvisionToPhone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditProvisonPhone.Properties)).BeginInit();
            this.xtraScrollableControlKeyTemplates.SuspendLayout();
            this.xtraScrollableControlKeys.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTemplates)).BeginInit();
            this.panelControlTemplates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlFunctionKeys)).BeginInit();
            this.panelControlFunctionKeys.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // simpleButtonApply
            // 
            resources.ApplyResources(this.simpleButtonApply, "simpleButtonApply");
            this.simpleButtonApply.Name = "simpleButtonApply";
            this.simpleButtonApply.Click += new System.EventHandler(this.simpleButtonApply_Click);
            // 
            // simpleButtonSave
            // 
            resources.ApplyResources(this.simpleButtonSave, "simpleButtonSave");
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Click += new System.EventHandler(this.simpleButtonSave_Click);
            // 
            // simpleButtonAddKey
            // 
            resources.ApplyResources(this.simpleButtonAddKey, "simpleButtonAddKey");
            this.simpleButtonAddKey.Name = "simpleButtonAddKey";
            this.simpleButtonAddKey.Click += new System.EventHandler(this.simpleButtonAddKey_Click);
            // 
            // simpleButtonDeleteSelection
            // 
            resources.ApplyResources(this.simpleButtonDeleteSelection, "simpleButtonDeleteSelection");
            this.simpleButtonDeleteSelection.Name = "simpleButtonDeleteSelection";
            this.simpleButtonDeleteSelection.Click += new System.EventHandler(this.simpleButtonDeleteSelection_Click);
            // 
            // checkEditProvisionToPhone
            // 
            resources.ApplyResources(this.checkEditProvisionToPhone, "checkEditProvisionToPhone");
            this.checkEditProvisionToPhone.Name = "checkEditProvisionToPhone";
            this.checkEditProvisionToPhone.Properties.Caption = resources.GetString("checkEditProvisionToPhone.Properties.Caption");
            // 
            // comboBoxEditProvisonPhone
            // 
            resources.ApplyResources(this.comboBoxEditProvisonPhone, "comboBoxEditProvisonPhone");
            this.comboBoxEditProvisonPhone.Name = "comboBoxEditProvisonPhone";
            this.comboBoxEditProvisonPhone.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditProvisonPhone.Properties.Buttons"))))});
            this.comboBoxEditProvisonPhone.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // xtraScrollableControlKeyTemplates
            // 
            this.xtraScrollableControlKeyTemplates.Controls.Add(this.flowLayoutPanelKeyEdits);
            resources.ApplyResources(this.xtraScrollableControlKeyTemplates, "xtraScrollableControlKeyTemplates");
            this.xtraScrollableControlKeyTemplates.Name = "xtraScrollableControlKeyTemplates";
            // 
            // flowLayoutPanelKeyEdits
            // 
            resources.ApplyResources(this.flowLayoutPanelKeyEdits, "flowLayoutPanelKeyEdits");
            this.flowLayoutPanelKeyEdits.Name = "flowLayoutPanelKeyEdits";
            // 
            // xtraScrollableControlKeys
            // 
            this.xtraScrollableControlKeys.Controls.Add(this.tableLayoutPanelKeys);
            resources.ApplyResources(this.xtraScrollableControlKeys, "xtraScrollableControlKeys");
            this.xtraScrollableControlKeys.Name = "xtraScrollableControlKeys";
            // 
            // tableLayoutPanelKeys
            // 
            this.tableLayoutPanelKeys.AllowDrop = true;
            resources.ApplyResources(this.tableLayoutPanelKeys, "tableLayoutPanelKeys");
            this.tableLayoutPanelKeys.Name = "tableLayoutPanelKeys";
            this.tableLayoutPanelKeys.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tableLayoutPanelKeys_MouseDoubleClick);
            // 
            // labelControlTemplatesCaption
            // 
            resources.ApplyResources(this.labelControlTemplatesCaption, "labelControlTemplatesCaption");
            this.labelControlTemplatesCaption.Name = "labelControlTemplatesCaption";
            // 
            // panelControlTemplates
            // 
            resources.ApplyResources(this.panelControlTemplates, "panelControlTemplates");
            this.panelControlTemplates.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.panelControlTemplates.Controls.Add(this.xtraScrollableControlKeyTemplates);
            this.panelControlTemplates.Name = "panelControlTemplates";
            // 
            // panelControlFunctionKeys
            // 
            resources.ApplyResources(this.panelControlFunctionKeys, "panelControlFunctionKeys");
            this.panelControlFunctionKeys.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.panelControlFunctionKeys.Controls.Add(this.xtraScrollableControlKeys);
            this.panelControlFunctionKeys.Name = "panelControlFunctionKeys";
            // 
            // panelControl1
            // 
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.panelControl1.Controls.Add(this.panelControl2);
            this.panelControl1.Name = "panelControl1";
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.labelControlTemplatesCaption);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // FormFunctionKeysEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelControlFunctionKeys);
            this.Controls.Add(this.panelControlTemplates);
            this.Controls.Add(this.comboBoxEditProvisonPhone);
            this.Controls.Add(this.checkEditProvisionToPhone);
            this.Controls.Add(this.simpleButtonDeleteSelection);
            this.Controls.Add(this.simpleButtonAddKey);
            this.Controls.Add(this.simpleButtonSave);
            this.Controls.Add(this.simpleButtonApply);
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.panelControl1);
            this.Name = "FormFunctionKeysEditor";
            this.Load += new System.EventHandler(this.FormFunctionKeysEditor_Load);
            this.ClientSizeChanged += new System.EventHandler(this.FormFunctionKeysEditor_ClientSizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditProvisionToPhone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditProvisonPhone.Properties)).EndInit();
            this.xtraScrollableControlKeyTemplates.ResumeLayout(false);
            this.xtraScrollableControlKeys.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTemplates)).EndInit();
            this.panelControlTemplates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlFunctionKeys)).EndInit();
            this.panelControlFunctionKeys.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonApply;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddKey;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDeleteSelection;
        private DevExpress.XtraEditors.CheckEdit checkEditProvisionToPhone;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditProvisonPhone;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlKeyTemplates;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelKeyEdits;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlKeys;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelKeys;
        private DevExpress.XtraEditors.LabelControl labelControlTemplatesCaption;
        private DevExpress.XtraEditors.PanelControl panelControlTemplates;
        private DevExpress.XtraEditors.PanelControl panelControlFunctionKeys;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
    }
}
