namespace UcClient
{
    partial class WidgetFmcPhoneList
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WidgetFmcPhoneList));
            this.labelControlCallNumber = new DevExpress.XtraEditors.LabelControl();
            this.labelControlActive = new DevExpress.XtraEditors.LabelControl();
            this.xtraScrollableControlFmcPhones = new DevExpress.XtraEditors.XtraScrollableControl();
            this.flowLayoutPanelFmcPhones = new System.Windows.Forms.FlowLayoutPanel();
            this.panelControlCaption = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonAddFmcPhone = new DevExpress.XtraEditors.SimpleButton();
            this.uccFmcPhoneBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelControlWidgetBackground = new DevExpress.XtraEditors.PanelControl();
            this.xtraScrollableControlFmcPhones.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCaption)).BeginInit();
            this.panelControlCaption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uccFmcPhoneBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).BeginInit();
            this.panelControlWidgetBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelControlCallNumber
            // 
            resources.ApplyResources(this.labelControlCallNumber, "labelControlCallNumber");
            this.labelControlCallNumber.Name = "labelControlCallNumber";
            // 
            // labelControlActive
            // 
            resources.ApplyResources(this.labelControlActive, "labelControlActive");
            this.labelControlActive.Name = "labelControlActive";
            // 
            // xtraScrollableControlFmcPhones
            // 
            resources.ApplyResources(this.xtraScrollableControlFmcPhones, "xtraScrollableControlFmcPhones");
            this.xtraScrollableControlFmcPhones.Controls.Add(this.flowLayoutPanelFmcPhones);
            this.xtraScrollableControlFmcPhones.Name = "xtraScrollableControlFmcPhones";
            // 
            // flowLayoutPanelFmcPhones
            // 
            resources.ApplyResources(this.flowLayoutPanelFmcPhones, "flowLayoutPanelFmcPhones");
            this.flowLayoutPanelFmcPhones.Name = "flowLayoutPanelFmcPhones";
            // 
            // panelControlCaption
            // 
            resources.ApplyResources(this.panelControlCaption, "panelControlCaption");
            this.panelControlCaption.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlCaption.Controls.Add(this.labelControlCallNumber);
            this.panelControlCaption.Controls.Add(this.labelControlActive);
            this.panelControlCaption.Name = "panelControlCaption";
            // 
            // simpleButtonAddFmcPhone
            // 
            resources.ApplyResources(this.simpleButtonAddFmcPhone, "simpleButtonAddFmcPhone");
            this.simpleButtonAddFmcPhone.Name = "simpleButtonAddFmcPhone";
            this.simpleButtonAddFmcPhone.Click += new System.EventHandler(this.simpleButtonAddFmcPhone_Click);
            // 
            // uccFmcPhoneBindingSource
            // 
            this.uccFmcPhoneBindingSource.DataSource = typeof(UccAPI.UccFmcPhone);
            // 
            // panelControlWidgetBackground
            // 
            this.panelControlWidgetBackground.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlWidgetBackground.Controls.Add(this.simpleButtonAddFmcPhone);
            this.panelControlWidgetBackground.Controls.Add(this.panelControlCaption);
            this.panelControlWidgetBackground.Controls.Add(this.xtraScrollableControlFmcPhones);
            resources.ApplyResources(this.panelControlWidgetBackground, "panelControlWidgetBackground");
            this.panelControlWidgetBackground.Name = "panelControlWidgetBackground";
            // 
            // WidgetFmcPhoneList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControlWidgetBackground);
            this.Name = "WidgetFmcPhoneList";
            this.Load += new System.EventHandler(this.WidgetIFmc_Load);
            this.VisibleChanged += new System.EventHandler(this.WidgetFmcPhoneList_VisibleChanged);
            this.xtraScrollableControlFmcPhones.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlCaption)).EndInit();
            this.panelControlCaption.ResumeLayout(false);
            this.panelControlCaption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uccFmcPhoneBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).EndInit();
            this.panelControlWidgetBackground.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource uccFmcPhoneBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControlCallNumber;
        private DevExpress.XtraEditors.LabelControl labelControlActive;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlFmcPhones;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelFmcPhones;
        private DevExpress.XtraEditors.PanelControl panelControlCaption;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAddFmcPhone;
        private DevExpress.XtraEditors.PanelControl panelControlWidgetBackground;
    }
}
