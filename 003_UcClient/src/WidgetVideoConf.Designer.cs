namespace UcClient {
    partial class WidgetVideoConf {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Controls.
        /// </summary>
        private System.Windows.Forms.Panel panelVideoContent;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.panelVideoContent = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelVideoContent
            // 
            this.panelVideoContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelVideoContent.Location = new System.Drawing.Point(0, 26);
            this.panelVideoContent.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.panelVideoContent.Name = "panelVideoContent";
            this.panelVideoContent.Size = new System.Drawing.Size(406, 225);
            this.panelVideoContent.TabIndex = 0;
            this.panelVideoContent.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // WidgetVideoConf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelVideoContent);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "WidgetVideoConf";
            this.Size = new System.Drawing.Size(406, 251);
            Load += WidgetVideoConf_Load;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
