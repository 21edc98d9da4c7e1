namespace UcClient
{
    partial class VisualCallEgg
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.defaultToolTipController = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.timerDelayPopUp = new System.Windows.Forms.Timer(this.components);
            this.timerRefresh = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timerDelayPopUp
            // 
            this.timerDelayPopUp.Interval = 1000;
            this.timerDelayPopUp.Tick += new System.EventHandler(this.timerDelayPopUp_Tick);
            // 
            // timerRefresh
            // 
            this.timerRefresh.Interval = 500;
            this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
            // 
            // VisualCallEgg
            // 
            this.defaultToolTipController.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "VisualCallEgg";
            this.Size = new System.Drawing.Size(304, 74);
            this.Load += new System.EventHandler(this.VisualCallEgg_Load);
            this.Click += new System.EventHandler(this.VisualCallEgg_Click);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.VisualCallEgg_MouseDown);
            this.MouseEnter += new System.EventHandler(this.VisualCallEgg_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.VisualCallEgg_MouseLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.VisualCallEgg_MouseUp);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.Utils.DefaultToolTipController defaultToolTipController;
        private System.Windows.Forms.Timer timerDelayPopUp;
        private System.Windows.Forms.Timer timerRefresh;
    }
}
