namespace UcClient
{
    partial class WidgetChatSession
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlDialog;
        private ChatMessageFlowLayoutPanel flowLayoutPanelDialog;
        private PanelWithBorderColor panelChatEditBackground;
        private DevExpress.XtraEditors.SplitContainerControl splitContainer;
        private System.Windows.Forms.Panel panelDialogFrame;
        private MyMemoEdit textEditChatMessage;
        private PictBoxButton pictureBoxSendFiles;
        private PictBoxButton pictureBoxSendMessage;
        private System.Windows.Forms.Timer timerTyping;
        private System.Windows.Forms.Timer timerPeerComposing;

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
            this.xtraScrollableControlDialog = new DevExpress.XtraEditors.XtraScrollableControl();
            this.flowLayoutPanelDialog = new UcClient.ChatMessageFlowLayoutPanel();
            this.panelChatEditBackground = new UcClient.PanelWithBorderColor();
            this.pictureBoxSendFiles = new UcClient.PictBoxButton();
            this.pictureBoxSendMessage = new UcClient.PictBoxButton();
            this.textEditChatMessage = new UcClient.MyMemoEdit();
            this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelDialogFrame = new System.Windows.Forms.Panel();
            this.timerTyping = new System.Windows.Forms.Timer(this.components);
            this.timerPeerComposing = new System.Windows.Forms.Timer(this.components);
            this.xtraScrollableControlDialog.SuspendLayout();
            this.panelChatEditBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSendFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSendMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditChatMessage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            this.panelDialogFrame.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraScrollableControlDialog
            // 
            this.xtraScrollableControlDialog.Controls.Add(this.flowLayoutPanelDialog);
            this.xtraScrollableControlDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControlDialog.Location = new System.Drawing.Point(0, 0);
            this.xtraScrollableControlDialog.Name = "xtraScrollableControlDialog";
            this.xtraScrollableControlDialog.Size = new System.Drawing.Size(386, 401);
            this.xtraScrollableControlDialog.TabIndex = 0;
            this.xtraScrollableControlDialog.ClientSizeChanged += new System.EventHandler(this.xtraScrollableControlDialog_ClientSizeChanged);
            // 
            // flowLayoutPanelDialog
            // 
            this.flowLayoutPanelDialog.Location = new System.Drawing.Point(26, 33);
            this.flowLayoutPanelDialog.Name = "flowLayoutPanelDialog";
            this.flowLayoutPanelDialog.Size = new System.Drawing.Size(165, 73);
            this.flowLayoutPanelDialog.TabIndex = 0;
            // 
            // panelChatEditBackground
            // 
            this.panelChatEditBackground.BorderColor = System.Drawing.Color.Transparent;
            this.panelChatEditBackground.BorderSize = 1;
            this.panelChatEditBackground.Controls.Add(this.pictureBoxSendFiles);
            this.panelChatEditBackground.Controls.Add(this.pictureBoxSendMessage);
            this.panelChatEditBackground.Controls.Add(this.textEditChatMessage);
            this.panelChatEditBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelChatEditBackground.Location = new System.Drawing.Point(0, 0);
            this.panelChatEditBackground.Name = "panelChatEditBackground";
            this.panelChatEditBackground.Size = new System.Drawing.Size(388, 60);
            this.panelChatEditBackground.TabIndex = 2;
            // 
            // pictureBoxSendFiles
            // 
            this.pictureBoxSendFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxSendFiles.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxSendFiles.Location = new System.Drawing.Point(332, 23);
            this.pictureBoxSendFiles.Name = "pictureBoxSendFiles";
            this.pictureBoxSendFiles.Size = new System.Drawing.Size(21, 21);
            this.pictureBoxSendFiles.TabIndex = 3;
            this.pictureBoxSendFiles.TabStop = false;
            this.pictureBoxSendFiles.Click += new System.EventHandler(this.pictureBoxSendFiles_Click);
            // 
            // pictureBoxSendMessage
            // 
            this.pictureBoxSendMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxSendMessage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxSendMessage.Location = new System.Drawing.Point(359, 23);
            this.pictureBoxSendMessage.Name = "pictureBoxSendMessage";
            this.pictureBoxSendMessage.Size = new System.Drawing.Size(21, 21);
            this.pictureBoxSendMessage.TabIndex = 2;
            this.pictureBoxSendMessage.TabStop = false;
            this.pictureBoxSendMessage.Click += new System.EventHandler(this.pictureBoxSendMessage_Click);
            // 
            // textEditChatMessage
            // 
            this.textEditChatMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditChatMessage.Location = new System.Drawing.Point(3, 3);
            this.textEditChatMessage.Name = "textEditChatMessage";
            this.textEditChatMessage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textEditChatMessage.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textEditChatMessage.Size = new System.Drawing.Size(320, 52);
            this.textEditChatMessage.TabIndex = 1;
            this.textEditChatMessage.TextChanged += new System.EventHandler(this.textEditChatMessage_TextChanged);
            this.textEditChatMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textEditChatMessage_KeyDown);
            this.textEditChatMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditChatMessage_KeyPress);
            this.textEditChatMessage.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textEditChatMessage_KeyUp);
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.splitContainer.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainer.Horizontal = false;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.panelDialogFrame);
            this.splitContainer.Panel1.Text = "Panel1";
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panelChatEditBackground);
            this.splitContainer.Panel2.MinSize = 54;
            this.splitContainer.Panel2.Text = "Panel2";
            this.splitContainer.Size = new System.Drawing.Size(388, 473);
            this.splitContainer.SplitterPosition = 60;
            this.splitContainer.TabIndex = 3;
            this.splitContainer.Text = "splitContainerControl1";
            // 
            // panelDialogFrame
            // 
            this.panelDialogFrame.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDialogFrame.Controls.Add(this.xtraScrollableControlDialog);
            this.panelDialogFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDialogFrame.Location = new System.Drawing.Point(0, 0);
            this.panelDialogFrame.Name = "panelDialogFrame";
            this.panelDialogFrame.Size = new System.Drawing.Size(388, 403);
            this.panelDialogFrame.TabIndex = 0;
            // 
            // timerTyping
            // 
            this.timerTyping.Tick += new System.EventHandler(this.timerTyping_Tick);
            // 
            // timerPeerComposing
            // 
            this.timerPeerComposing.Tick += new System.EventHandler(this.timerPeerComposing_Tick);
            // 
            // WidgetChatSession
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer);
            this.DoubleBuffered = true;
            this.Name = "WidgetChatSession";
            this.Size = new System.Drawing.Size(388, 473);
            this.Load += new System.EventHandler(this.WidgetChatSession_Load);
            this.VisibleChanged += new System.EventHandler(this.WidgetChatSession_VisibleChanged);
            this.xtraScrollableControlDialog.ResumeLayout(false);
            this.panelChatEditBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSendFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSendMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditChatMessage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.panelDialogFrame.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
