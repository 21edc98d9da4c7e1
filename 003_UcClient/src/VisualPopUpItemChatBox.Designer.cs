namespace UcClient
{
    partial class VisualPopUpItemChatBox
    {
        /// <summary> 
        /// Erforderliche Designervariable.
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxChatIcon = new System.Windows.Forms.PictureBox();
            this.panelChatEditBackground = new UcClient.PanelWithBorderColor();
            this.pictureBoxSendMessage = new UcClient.PictBoxButton();
            this.textEditChatMessage = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxChatIcon)).BeginInit();
            this.panelChatEditBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSendMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditChatMessage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxChatIcon
            // 
            this.pictureBoxChatIcon.Location = new System.Drawing.Point(11, 2);
            this.pictureBoxChatIcon.Name = "pictureBoxChatIcon";
            this.pictureBoxChatIcon.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxChatIcon.TabIndex = 4;
            this.pictureBoxChatIcon.TabStop = false;
            // 
            // panelChatEditBackground
            // 
            this.panelChatEditBackground.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.panelChatEditBackground.BorderColor = System.Drawing.Color.Transparent;
            this.panelChatEditBackground.BorderSize = 1;
            this.panelChatEditBackground.Controls.Add(this.pictureBoxSendMessage);
            this.panelChatEditBackground.Controls.Add(this.textEditChatMessage);
            this.panelChatEditBackground.Location = new System.Drawing.Point(39, 0);
            this.panelChatEditBackground.Name = "panelChatEditBackground";
            this.panelChatEditBackground.Size = new System.Drawing.Size(461, 82);
            this.panelChatEditBackground.TabIndex = 3;
            // 
            // pictureBoxSendMessage
            // 
            this.pictureBoxSendMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxSendMessage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureBoxSendMessage.Location = new System.Drawing.Point(427, 45);
            this.pictureBoxSendMessage.Name = "pictureBoxSendMessage";
            this.pictureBoxSendMessage.Size = new System.Drawing.Size(21, 21);
            this.pictureBoxSendMessage.TabIndex = 2;
            this.pictureBoxSendMessage.TabStop = false;
            this.pictureBoxSendMessage.Click += new System.EventHandler(this.pictureBoxSendMessage_Click);
            // 
            // textEditChatMessage
            // 
            this.textEditChatMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.textEditChatMessage.Location = new System.Drawing.Point(14, 3);
            this.textEditChatMessage.Name = "textEditChatMessage";
            this.textEditChatMessage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textEditChatMessage.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.textEditChatMessage.Size = new System.Drawing.Size(401, 74);
            this.textEditChatMessage.TabIndex = 1;
            this.textEditChatMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditChatMessage_KeyPress);
            this.textEditChatMessage.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textEditChatMessage_KeyUp);
            // 
            // VisualPopUpItemChatBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pictureBoxChatIcon);
            this.Controls.Add(this.panelChatEditBackground);
            this.Name = "VisualPopUpItemChatBox";
            this.Size = new System.Drawing.Size(500, 82);
            this.Load += new System.EventHandler(this.VisualPopUpItemChatBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxChatIcon)).EndInit();
            this.panelChatEditBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSendMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditChatMessage.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private PictBoxButton pictureBoxSendMessage;
        private DevExpress.XtraEditors.MemoEdit textEditChatMessage;
        private PanelWithBorderColor panelChatEditBackground;
        private System.Windows.Forms.PictureBox pictureBoxChatIcon;
    }
}
