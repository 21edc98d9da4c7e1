namespace UcClient
{
    partial class VisualPopUpItemSearchBox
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
            this.panelBorder = new UcClient.PanelWithBorderColor();
            this.pictureBoxConfirm = new System.Windows.Forms.PictureBox();
            this.textEditSearch = new DevExpress.XtraEditors.TextEdit();
            this.labelControlSeparator = new DevExpress.XtraEditors.LabelControl();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.timerShowShortSearchStringWarning = new System.Windows.Forms.Timer(this.components);
            this.panelBorder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConfirm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBorder
            // 
            this.panelBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.panelBorder.BorderColor = System.Drawing.Color.Transparent;
            this.panelBorder.BorderSize = 1;
            this.panelBorder.Controls.Add(this.pictureBoxConfirm);
            this.panelBorder.Controls.Add(this.textEditSearch);
            this.panelBorder.Location = new System.Drawing.Point(0, 8);
            this.panelBorder.Name = "panelBorder";
            this.panelBorder.Size = new System.Drawing.Size(283, 20);
            this.panelBorder.TabIndex = 0;
            // 
            // pictureBoxConfirm
            // 
            this.pictureBoxConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxConfirm.Location = new System.Drawing.Point(265, 4);
            this.pictureBoxConfirm.Name = "pictureBoxConfirm";
            this.pictureBoxConfirm.Size = new System.Drawing.Size(12, 12);
            this.pictureBoxConfirm.TabIndex = 1;
            this.pictureBoxConfirm.TabStop = false;
            this.pictureBoxConfirm.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBoxConfirm_MouseClick);
            this.pictureBoxConfirm.MouseEnter += new System.EventHandler(this.pictureBoxConfirm_MouseEnter);
            this.pictureBoxConfirm.MouseLeave += new System.EventHandler(this.pictureBoxConfirm_MouseLeave);
            // 
            // textEditSearch
            // 
            this.textEditSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditSearch.Location = new System.Drawing.Point(1, 1);
            this.textEditSearch.Name = "textEditSearch";
            this.textEditSearch.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textEditSearch.Size = new System.Drawing.Size(259, 18);
            this.textEditSearch.TabIndex = 0;
            this.textEditSearch.TextChanged += new System.EventHandler(this.textEditSearch_TextChanged);
            this.textEditSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditSearch_KeyPress);
            this.textEditSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textEditSearch_KeyUp);
            // 
            // labelControlSeparator
            // 
            this.labelControlSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.labelControlSeparator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControlSeparator.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.labelControlSeparator.Location = new System.Drawing.Point(0, 35);
            this.labelControlSeparator.Name = "labelControlSeparator";
            this.labelControlSeparator.Size = new System.Drawing.Size(283, 1);
            this.labelControlSeparator.TabIndex = 1;
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // timerShowShortSearchStringWarning
            // 
            this.timerShowShortSearchStringWarning.Interval = 1000;
            this.timerShowShortSearchStringWarning.Tick += new System.EventHandler(this.timerShowShortSearchStringWarning_Tick);
            // 
            // VisualPopUpItemSearchBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.labelControlSeparator);
            this.Controls.Add(this.panelBorder);
            this.Name = "VisualPopUpItemSearchBox";
            this.Size = new System.Drawing.Size(283, 36);
            this.Load += new System.EventHandler(this.VisualPopUpItemSearchBox_Load);
            this.ClientSizeChanged += new System.EventHandler(this.VisualPopUpItemSearchBox_ClientSizeChanged);
            this.MouseEnter += new System.EventHandler(this.VisualPopUpItemSearchBox_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.VisualPopUpItemSearchBox_MouseLeave);
            this.panelBorder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConfirm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private PanelWithBorderColor panelBorder;
        private DevExpress.XtraEditors.LabelControl labelControlSeparator;
        private DevExpress.XtraEditors.TextEdit textEditSearch;
        private System.Windows.Forms.PictureBox pictureBoxConfirm;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private System.Windows.Forms.Timer timerShowShortSearchStringWarning;


    }
}
