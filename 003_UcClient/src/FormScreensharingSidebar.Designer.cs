namespace UcClient
{
    partial class FormScreensharingSidebar
    {
        private System.ComponentModel.IContainer components = null;
        private PictBoxButton pictBoxButtonExpand;
        private PictBoxButton pictBoxButtonToggleRemoteControl;
        private PictBoxButton pictBoxButtonSelectScreen;
        private PictBoxButton pictBoxButtonCancel;
        private System.Windows.Forms.Panel panelPreview;
        private PictBoxButton pictBoxButtonCollapse;
        private PictBoxButton pictBoxButtonSelectCamera;
        private DevExpress.XtraEditors.LabelControl labelControlHorSeparator1;
        private DevExpress.XtraEditors.LabelControl labelControlHorSeparator2;
        private DevExpress.XtraEditors.LabelControl labelControlVertSeparator1;
        private DevExpress.XtraEditors.LabelControl labelControlVertSeparator2;
        private DevExpress.XtraEditors.LabelControl labelControlVertSeparatorCollapsed;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormScreensharingSidebar));
            this.panelPreview = new System.Windows.Forms.Panel();
            this.labelControlHorSeparator1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlHorSeparator2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlVertSeparator1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlVertSeparator2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlVertSeparatorCollapsed = new DevExpress.XtraEditors.LabelControl();
            this.pictBoxButtonSelectCamera = new PictBoxButton();
            this.pictBoxButtonCollapse = new PictBoxButton();
            this.pictBoxButtonCancel = new PictBoxButton();
            this.pictBoxButtonSelectScreen = new PictBoxButton();
            this.pictBoxButtonToggleRemoteControl = new PictBoxButton();
            this.pictBoxButtonExpand = new PictBoxButton();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonSelectCamera)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCollapse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonSelectScreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonToggleRemoteControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonExpand)).BeginInit();
            this.SuspendLayout();
            // 
            // panelPreview
            // 
            this.panelPreview.Location = new System.Drawing.Point(6, 38);
            this.panelPreview.Name = "panelPreview";
            this.panelPreview.Size = new System.Drawing.Size(39, 29);
            this.panelPreview.TabIndex = 4;
            // 
            // labelControlHorSeparator1
            // 
            this.labelControlHorSeparator1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlHorSeparator1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.labelControlHorSeparator1.Location = new System.Drawing.Point(6, 23);
            this.labelControlHorSeparator1.Name = "labelControlHorSeparator1";
            this.labelControlHorSeparator1.Size = new System.Drawing.Size(39, 1);
            this.labelControlHorSeparator1.TabIndex = 7;
            // 
            // labelControlHorSeparator2
            // 
            this.labelControlHorSeparator2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlHorSeparator2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.labelControlHorSeparator2.Location = new System.Drawing.Point(6, 24);
            this.labelControlHorSeparator2.Name = "labelControlHorSeparator2";
            this.labelControlHorSeparator2.Size = new System.Drawing.Size(39, 1);
            this.labelControlHorSeparator2.TabIndex = 8;
            // 
            // labelControlVertSeparator1
            // 
            this.labelControlVertSeparator1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlVertSeparator1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.labelControlVertSeparator1.Location = new System.Drawing.Point(0, 0);
            this.labelControlVertSeparator1.Name = "labelControlVertSeparator1";
            this.labelControlVertSeparator1.Size = new System.Drawing.Size(1, 248);
            this.labelControlVertSeparator1.TabIndex = 9;
            // 
            // labelControlVertSeparator2
            // 
            this.labelControlVertSeparator2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlVertSeparator2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.labelControlVertSeparator2.Location = new System.Drawing.Point(1, 0);
            this.labelControlVertSeparator2.Name = "labelControlVertSeparator2";
            this.labelControlVertSeparator2.Size = new System.Drawing.Size(1, 248);
            this.labelControlVertSeparator2.TabIndex = 10;
            // 
            // labelControlVertSeparatorCollapsed
            // 
            this.labelControlVertSeparatorCollapsed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControlVertSeparatorCollapsed.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlVertSeparatorCollapsed.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.labelControlVertSeparatorCollapsed.Location = new System.Drawing.Point(16, 0);
            this.labelControlVertSeparatorCollapsed.Name = "labelControlVertSeparatorCollapsed";
            this.labelControlVertSeparatorCollapsed.Size = new System.Drawing.Size(4, 23);
            this.labelControlVertSeparatorCollapsed.TabIndex = 11;
            // 
            // pictBoxButtonSelectCamera
            // 
            this.pictBoxButtonSelectCamera.Location = new System.Drawing.Point(10, 122);
            this.pictBoxButtonSelectCamera.Name = "pictBoxButtonSelectCamera";
            this.pictBoxButtonSelectCamera.Size = new System.Drawing.Size(32, 32);
            this.pictBoxButtonSelectCamera.TabIndex = 6;
            this.pictBoxButtonSelectCamera.TabStop = false;
            this.pictBoxButtonSelectCamera.Click += new System.EventHandler(this.pictBoxButtonSelectCamera_Click);
            // 
            // pictBoxButtonCollapse
            // 
            this.pictBoxButtonCollapse.Location = new System.Drawing.Point(6, 3);
            this.pictBoxButtonCollapse.Name = "pictBoxButtonCollapse";
            this.pictBoxButtonCollapse.Size = new System.Drawing.Size(16, 16);
            this.pictBoxButtonCollapse.TabIndex = 5;
            this.pictBoxButtonCollapse.TabStop = false;
            this.pictBoxButtonCollapse.Click += new System.EventHandler(this.pictBoxButtonCollapse_Click);
            // 
            // pictBoxButtonCancel
            // 
            this.pictBoxButtonCancel.Location = new System.Drawing.Point(10, 200);
            this.pictBoxButtonCancel.Name = "pictBoxButtonCancel";
            this.pictBoxButtonCancel.Size = new System.Drawing.Size(32, 32);
            this.pictBoxButtonCancel.TabIndex = 3;
            this.pictBoxButtonCancel.TabStop = false;
            this.pictBoxButtonCancel.Click += new System.EventHandler(this.pictBoxButtonCancel_Click);
            // 
            // pictBoxButtonSelectScreen
            // 
            this.pictBoxButtonSelectScreen.Location = new System.Drawing.Point(10, 83);
            this.pictBoxButtonSelectScreen.Name = "pictBoxButtonSelectScreen";
            this.pictBoxButtonSelectScreen.Size = new System.Drawing.Size(32, 32);
            this.pictBoxButtonSelectScreen.TabIndex = 2;
            this.pictBoxButtonSelectScreen.TabStop = false;
            this.pictBoxButtonSelectScreen.Click += new System.EventHandler(this.pictBoxButtonSelectScreen_Click);
            // 
            // pictBoxButtonToggleRemoteControl
            // 
            this.pictBoxButtonToggleRemoteControl.Location = new System.Drawing.Point(10, 161);
            this.pictBoxButtonToggleRemoteControl.Name = "pictBoxButtonToggleRemoteControl";
            this.pictBoxButtonToggleRemoteControl.Size = new System.Drawing.Size(32, 32);
            this.pictBoxButtonToggleRemoteControl.TabIndex = 1;
            this.pictBoxButtonToggleRemoteControl.TabStop = false;
            this.pictBoxButtonToggleRemoteControl.Click += new System.EventHandler(this.pictBoxButtonToggleRemoteControl_Click);
            // 
            // pictBoxButtonExpand
            // 
            this.pictBoxButtonExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictBoxButtonExpand.Location = new System.Drawing.Point(27, 3);
            this.pictBoxButtonExpand.Name = "pictBoxButtonExpand";
            this.pictBoxButtonExpand.Size = new System.Drawing.Size(16, 16);
            this.pictBoxButtonExpand.TabIndex = 0;
            this.pictBoxButtonExpand.TabStop = false;
            this.pictBoxButtonExpand.Click += new System.EventHandler(this.pictBoxButtonExpand_Click);
            // 
            // FormScreensharingSidebar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(50, 248);
            this.Controls.Add(this.labelControlVertSeparatorCollapsed);
            this.Controls.Add(this.labelControlVertSeparator2);
            this.Controls.Add(this.labelControlVertSeparator1);
            this.Controls.Add(this.labelControlHorSeparator2);
            this.Controls.Add(this.labelControlHorSeparator1);
            this.Controls.Add(this.pictBoxButtonSelectCamera);
            this.Controls.Add(this.pictBoxButtonCollapse);
            this.Controls.Add(this.panelPreview);
            this.Controls.Add(this.pictBoxButtonCancel);
            this.Controls.Add(this.pictBoxButtonSelectScreen);
            this.Controls.Add(this.pictBoxButtonToggleRemoteControl);
            this.Controls.Add(this.pictBoxButtonExpand);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("FormScreensharingSidebar.IconOptions.Icon")));
            this.Name = "FormScreensharingSidebar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Video Sidebar";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormVideoTransmitSidebar_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonSelectCamera)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCollapse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonSelectScreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonToggleRemoteControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonExpand)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
