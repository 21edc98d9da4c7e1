namespace UcClient
{
    partial class WidgetCallmanager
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
            this.xtraScrollableControl = new DevExpress.XtraEditors.XtraScrollableControl();
            this.doubleBufferedFlowLayoutPanel = new UcClient.MyDoubleBufferedFlowLayoutPanel();
            this.widgetDial = new UcClient.WidgetDial();
            this.xtraScrollableControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraScrollableControl
            // 
            this.xtraScrollableControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraScrollableControl.Controls.Add(this.doubleBufferedFlowLayoutPanel);
            this.xtraScrollableControl.Location = new System.Drawing.Point(46, 186);
            this.xtraScrollableControl.Name = "xtraScrollableControl";
            this.xtraScrollableControl.Size = new System.Drawing.Size(304, 165);
            this.xtraScrollableControl.TabIndex = 0;
            // 
            // doubleBufferedFlowLayoutPanel
            // 
            this.doubleBufferedFlowLayoutPanel.Location = new System.Drawing.Point(33, 30);
            this.doubleBufferedFlowLayoutPanel.Name = "doubleBufferedFlowLayoutPanel";
            this.doubleBufferedFlowLayoutPanel.Size = new System.Drawing.Size(200, 100);
            this.doubleBufferedFlowLayoutPanel.TabIndex = 0;
            // 
            // widgetDial
            // 
            this.widgetDial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.widgetDial.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.widgetDial.Location = new System.Drawing.Point(0, 0);
            this.widgetDial.Name = "widgetDial";
            this.widgetDial.Size = new System.Drawing.Size(400, 58);
            this.widgetDial.TabIndex = 1;
            // 
            // WidgetCallmanager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.widgetDial);
            this.Controls.Add(this.xtraScrollableControl);
            this.DoubleBuffered = true;
            this.Name = "WidgetCallmanager";
            this.Size = new System.Drawing.Size(400, 400);
            this.Load += new System.EventHandler(this.WidgetCallmanager_Load);
            this.ClientSizeChanged += new System.EventHandler(this.WidgetCallmanager_ClientSizeChanged);
            this.xtraScrollableControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl;
        private MyDoubleBufferedFlowLayoutPanel doubleBufferedFlowLayoutPanel;
        private WidgetDial widgetDial;
    }
}
