namespace UcClient {
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class WidgetBusyLampField {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Windows Form Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            this.defaultToolTipController = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.timerDelayPopUp = new Timer(this.components);
            this.SuspendLayout();
            this.DoubleBuffered = true;
            // 
            // timerDelayPopUp
            // 
            this.timerDelayPopUp.Interval = 1000;
            this.timerDelayPopUp.Tick += new System.EventHandler(this.timerDelayPopUp_Tick);
            // 
            // defaultToolTipController.DefaultController
            // 
            this.defaultToolTipController.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            // 
            // WidgetBusyLampField
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.MaximumSize = new Size(450, 36);
            this.MinimumSize = new Size(160, 36);
            this.Name = "WidgetBusyLampField";
            this.Size = new Size(180, 36);
            this.Load += new System.EventHandler(this.WidgetBusyLampField_Load);
            this.SizeChanged += new System.EventHandler(this.WidgetBusyLampField_SizeChanged);
            this.Click += new System.EventHandler(this.WidgetBusyLampField_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.WidgetBusyLampField_Paint);
            this.DoubleClick += new System.EventHandler(this.WidgetBusyLampField_DoubleClick);
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.Utils.DefaultToolTipController defaultToolTipController;
        private Timer timerDelayPopUp;
    }
}
