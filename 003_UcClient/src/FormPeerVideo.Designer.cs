namespace UcClient {
    partial class FormPeerVideo {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPeerVideo));
            this.panelControlScreensharingToolbar = new System.Windows.Forms.Panel();
            this.pictBoxButtonCancelFullscreen = new PictBoxButton();
            this.labelControlVertSeparator4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlVertSeparator3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlHorSeparatorCollapsed = new DevExpress.XtraEditors.LabelControl();
            this.labelControlVertSeparator2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControlVertSeparator1 = new DevExpress.XtraEditors.LabelControl();
            this.pictBoxButtonCancelScreenSharing = new PictBoxButton();
            this.pictBoxButtonCancelRemoteControl = new PictBoxButton();
            this.pictBoxButtonSelectScreen = new PictBoxButton();
            this.pictBoxButtonCollapse = new PictBoxButton();
            this.pictBoxButtonExpand = new PictBoxButton();
            this.timerRefreshScreensharingToolbar = new System.Windows.Forms.Timer(this.components);
            this.panelControlScreensharingToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCancelFullscreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCancelScreenSharing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCancelRemoteControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonSelectScreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCollapse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonExpand)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlScreensharingToolbar
            // 
            this.panelControlScreensharingToolbar.Controls.Add(this.pictBoxButtonCancelFullscreen);
            this.panelControlScreensharingToolbar.Controls.Add(this.labelControlVertSeparator4);
            this.panelControlScreensharingToolbar.Controls.Add(this.labelControlVertSeparator3);
            this.panelControlScreensharingToolbar.Controls.Add(this.labelControlHorSeparatorCollapsed);
            this.panelControlScreensharingToolbar.Controls.Add(this.labelControlVertSeparator2);
            this.panelControlScreensharingToolbar.Controls.Add(this.labelControlVertSeparator1);
            this.panelControlScreensharingToolbar.Controls.Add(this.pictBoxButtonCancelScreenSharing);
            this.panelControlScreensharingToolbar.Controls.Add(this.pictBoxButtonCancelRemoteControl);
            this.panelControlScreensharingToolbar.Controls.Add(this.pictBoxButtonSelectScreen);
            this.panelControlScreensharingToolbar.Controls.Add(this.pictBoxButtonCollapse);
            this.panelControlScreensharingToolbar.Controls.Add(this.pictBoxButtonExpand);
            this.panelControlScreensharingToolbar.Location = new System.Drawing.Point(100, 0);
            this.panelControlScreensharingToolbar.Name = "panelControlScreensharingToolbar";
            this.panelControlScreensharingToolbar.Size = new System.Drawing.Size(242, 45);
            this.panelControlScreensharingToolbar.TabIndex = 0;
            // 
            // pictBoxButtonCancelFullscreen
            // 
            this.pictBoxButtonCancelFullscreen.Location = new System.Drawing.Point(194, 5);
            this.pictBoxButtonCancelFullscreen.Name = "pictBoxButtonCancelFullscreen";
            this.pictBoxButtonCancelFullscreen.Size = new System.Drawing.Size(32, 32);
            this.pictBoxButtonCancelFullscreen.TabIndex = 15;
            this.pictBoxButtonCancelFullscreen.TabStop = false;
            this.pictBoxButtonCancelFullscreen.Click += new System.EventHandler(this.pictBoxButtonCancelFullscreen_Click);
            // 
            // labelControlVertSeparator4
            // 
            this.labelControlVertSeparator4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlVertSeparator4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.labelControlVertSeparator4.Location = new System.Drawing.Point(181, 3);
            this.labelControlVertSeparator4.Name = "labelControlVertSeparator4";
            this.labelControlVertSeparator4.Size = new System.Drawing.Size(1, 36);
            this.labelControlVertSeparator4.TabIndex = 14;
            // 
            // labelControlVertSeparator3
            // 
            this.labelControlVertSeparator3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlVertSeparator3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.labelControlVertSeparator3.Location = new System.Drawing.Point(180, 3);
            this.labelControlVertSeparator3.Name = "labelControlVertSeparator3";
            this.labelControlVertSeparator3.Size = new System.Drawing.Size(1, 36);
            this.labelControlVertSeparator3.TabIndex = 13;
            // 
            // labelControlHorSeparatorCollapsed
            // 
            this.labelControlHorSeparatorCollapsed.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlHorSeparatorCollapsed.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.labelControlHorSeparatorCollapsed.Location = new System.Drawing.Point(0, 23);
            this.labelControlHorSeparatorCollapsed.Name = "labelControlHorSeparatorCollapsed";
            this.labelControlHorSeparatorCollapsed.Size = new System.Drawing.Size(30, 4);
            this.labelControlHorSeparatorCollapsed.TabIndex = 12;
            // 
            // labelControlVertSeparator2
            // 
            this.labelControlVertSeparator2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlVertSeparator2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.labelControlVertSeparator2.Location = new System.Drawing.Point(31, 3);
            this.labelControlVertSeparator2.Name = "labelControlVertSeparator2";
            this.labelControlVertSeparator2.Size = new System.Drawing.Size(1, 36);
            this.labelControlVertSeparator2.TabIndex = 11;
            // 
            // labelControlVertSeparator1
            // 
            this.labelControlVertSeparator1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlVertSeparator1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.labelControlVertSeparator1.Location = new System.Drawing.Point(30, 3);
            this.labelControlVertSeparator1.Name = "labelControlVertSeparator1";
            this.labelControlVertSeparator1.Size = new System.Drawing.Size(1, 36);
            this.labelControlVertSeparator1.TabIndex = 10;
            // 
            // pictBoxButtonCancelScreenSharing
            // 
            this.pictBoxButtonCancelScreenSharing.Location = new System.Drawing.Point(135, 5);
            this.pictBoxButtonCancelScreenSharing.Name = "pictBoxButtonCancelScreenSharing";
            this.pictBoxButtonCancelScreenSharing.Size = new System.Drawing.Size(32, 32);
            this.pictBoxButtonCancelScreenSharing.TabIndex = 9;
            this.pictBoxButtonCancelScreenSharing.TabStop = false;
            this.pictBoxButtonCancelScreenSharing.Click += new System.EventHandler(this.pictBoxButtonCancelScreenSharing_Click);
            // 
            // pictBoxButtonCancelRemoteControl
            // 
            this.pictBoxButtonCancelRemoteControl.Location = new System.Drawing.Point(92, 5);
            this.pictBoxButtonCancelRemoteControl.Name = "pictBoxButtonCancelRemoteControl";
            this.pictBoxButtonCancelRemoteControl.Size = new System.Drawing.Size(32, 32);
            this.pictBoxButtonCancelRemoteControl.TabIndex = 8;
            this.pictBoxButtonCancelRemoteControl.TabStop = false;
            this.pictBoxButtonCancelRemoteControl.Click += new System.EventHandler(this.pictBoxButtonCancelRemoteControl_Click);
            // 
            // pictBoxButtonSelectScreen
            // 
            this.pictBoxButtonSelectScreen.Location = new System.Drawing.Point(49, 5);
            this.pictBoxButtonSelectScreen.Name = "pictBoxButtonSelectScreen";
            this.pictBoxButtonSelectScreen.Size = new System.Drawing.Size(32, 32);
            this.pictBoxButtonSelectScreen.TabIndex = 7;
            this.pictBoxButtonSelectScreen.TabStop = false;
            this.pictBoxButtonSelectScreen.Click += new System.EventHandler(this.pictBoxButtonSelectScreen_Click);
            // 
            // pictBoxButtonCollapse
            // 
            this.pictBoxButtonCollapse.Location = new System.Drawing.Point(6, 21);
            this.pictBoxButtonCollapse.Name = "pictBoxButtonCollapse";
            this.pictBoxButtonCollapse.Size = new System.Drawing.Size(16, 16);
            this.pictBoxButtonCollapse.TabIndex = 6;
            this.pictBoxButtonCollapse.TabStop = false;
            this.pictBoxButtonCollapse.Click += new System.EventHandler(this.pictBoxButtonCollapse_Click);
            // 
            // pictBoxButtonExpand
            // 
            this.pictBoxButtonExpand.Location = new System.Drawing.Point(6, 3);
            this.pictBoxButtonExpand.Name = "pictBoxButtonExpand";
            this.pictBoxButtonExpand.Size = new System.Drawing.Size(16, 16);
            this.pictBoxButtonExpand.TabIndex = 1;
            this.pictBoxButtonExpand.TabStop = false;
            this.pictBoxButtonExpand.Click += new System.EventHandler(this.pictBoxButtonExpand_Click);
            // 
            // timerRefreshScreensharingToolbar
            // 
            this.timerRefreshScreensharingToolbar.Interval = 500;
            this.timerRefreshScreensharingToolbar.Tick += new System.EventHandler(this.OnTimerRefreshScreensharingToolbar);
            // 
            // FormPeerVideo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.panelControlScreensharingToolbar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormPeerVideo";
            this.Text = "Video";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPeerVideo_FormClosing);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Load += new System.EventHandler(this.FormPeerVideo_Load);
            this.ClientSizeChanged += new System.EventHandler(this.FormPeerVideo_ClientSizeChanged);
            this.SizeChanged += new System.EventHandler(this.FormPeerVideo_SizeChanged);
            this.panelControlScreensharingToolbar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCancelFullscreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCancelScreenSharing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCancelRemoteControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonSelectScreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonCollapse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonExpand)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelControlScreensharingToolbar;
        private PictBoxButton pictBoxButtonExpand;
        private PictBoxButton pictBoxButtonCollapse;
        private PictBoxButton pictBoxButtonSelectScreen;
        private PictBoxButton pictBoxButtonCancelRemoteControl;
        private PictBoxButton pictBoxButtonCancelScreenSharing;
        private DevExpress.XtraEditors.LabelControl labelControlVertSeparator2;
        private DevExpress.XtraEditors.LabelControl labelControlVertSeparator1;
        private DevExpress.XtraEditors.LabelControl labelControlHorSeparatorCollapsed;
        private System.Windows.Forms.Timer timerRefreshScreensharingToolbar;
        private PictBoxButton pictBoxButtonCancelFullscreen;
        private DevExpress.XtraEditors.LabelControl labelControlVertSeparator4;
        private DevExpress.XtraEditors.LabelControl labelControlVertSeparator3;
    }
}
