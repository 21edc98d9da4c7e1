using UccAPI;

namespace UcClient
{
    partial class VisualDtmfPad
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        PanelWithBorderColor panelControlFrame;

        MyTextEdit textEditDTMF;
        DevExpress.XtraEditors.SimpleButton buttonDtmf1;
        DevExpress.XtraEditors.SimpleButton buttonDtmf3;
        DevExpress.XtraEditors.SimpleButton buttonDtmf2;
        DevExpress.XtraEditors.SimpleButton buttonDtmf6;
        DevExpress.XtraEditors.SimpleButton buttonDtmf5;
        DevExpress.XtraEditors.SimpleButton buttonDtmf4;
        DevExpress.XtraEditors.SimpleButton buttonDtmfHash;
        DevExpress.XtraEditors.SimpleButton buttonDtmf0;
        DevExpress.XtraEditors.SimpleButton buttonDtmfAsterisk;
        DevExpress.XtraEditors.SimpleButton buttonDtmf9;
        DevExpress.XtraEditors.SimpleButton buttonDtmf8;
        DevExpress.XtraEditors.SimpleButton buttonDtmf7;
        private PanelWithBorderColor panelWithBorderColor1;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisualDtmfPad));
            this.panelControlFrame = new UcClient.PanelWithBorderColor();
            this.textEditDTMF = new UcClient.MyTextEdit();
            this.panelWithBorderColor1 = new UcClient.PanelWithBorderColor();
            this.buttonDtmfHash = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDtmf0 = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDtmfAsterisk = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDtmf9 = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDtmf8 = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDtmf7 = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDtmf6 = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDtmf5 = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDtmf4 = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDtmf3 = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDtmf2 = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDtmf1 = new DevExpress.XtraEditors.SimpleButton();
            this.panelControlFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDTMF.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControlFrame
            // 
            this.panelControlFrame.BorderColor = System.Drawing.Color.Transparent;
            this.panelControlFrame.BorderSize = 1;
            this.panelControlFrame.Controls.Add(this.textEditDTMF);
            this.panelControlFrame.Controls.Add(this.panelWithBorderColor1);
            this.panelControlFrame.Controls.Add(this.buttonDtmfHash);
            this.panelControlFrame.Controls.Add(this.buttonDtmf0);
            this.panelControlFrame.Controls.Add(this.buttonDtmfAsterisk);
            this.panelControlFrame.Controls.Add(this.buttonDtmf9);
            this.panelControlFrame.Controls.Add(this.buttonDtmf8);
            this.panelControlFrame.Controls.Add(this.buttonDtmf7);
            this.panelControlFrame.Controls.Add(this.buttonDtmf6);
            this.panelControlFrame.Controls.Add(this.buttonDtmf5);
            this.panelControlFrame.Controls.Add(this.buttonDtmf4);
            this.panelControlFrame.Controls.Add(this.buttonDtmf3);
            this.panelControlFrame.Controls.Add(this.buttonDtmf2);
            this.panelControlFrame.Controls.Add(this.buttonDtmf1);
            resources.ApplyResources(this.panelControlFrame, "panelControlFrame");
            this.panelControlFrame.Name = "panelControlFrame";
            // 
            // textEditDTMF
            // 
            resources.ApplyResources(this.textEditDTMF, "textEditDTMF");
            this.textEditDTMF.Name = "textEditDTMF";
            this.textEditDTMF.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.textEditDTMF.Properties.NullValuePrompt = resources.GetString("textEditDTMF.Properties.NullValuePrompt");
            this.textEditDTMF.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("textEditDTMF.Properties.NullValuePromptShowForEmptyValue")));
            this.textEditDTMF.Properties.ShowNullValuePromptWhenFocused = true;
            this.textEditDTMF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditDTMF_KeyPress);
            this.textEditDTMF.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textEditDTMF_KeyUp);
            // 
            // panelWithBorderColor1
            // 
            this.panelWithBorderColor1.BorderColor = System.Drawing.Color.Transparent;
            this.panelWithBorderColor1.BorderSize = 1;
            resources.ApplyResources(this.panelWithBorderColor1, "panelWithBorderColor1");
            this.panelWithBorderColor1.Name = "panelWithBorderColor1";
            // 
            // buttonDtmfHash
            // 
            resources.ApplyResources(this.buttonDtmfHash, "buttonDtmfHash");
            this.buttonDtmfHash.Name = "buttonDtmfHash";
            this.buttonDtmfHash.Click += new System.EventHandler(this.buttonDtmfHash_Click);
            // 
            // buttonDtmf0
            // 
            resources.ApplyResources(this.buttonDtmf0, "buttonDtmf0");
            this.buttonDtmf0.Name = "buttonDtmf0";
            this.buttonDtmf0.Click += new System.EventHandler(this.buttonDtmf0_Click);
            // 
            // buttonDtmfAsterisk
            // 
            resources.ApplyResources(this.buttonDtmfAsterisk, "buttonDtmfAsterisk");
            this.buttonDtmfAsterisk.Name = "buttonDtmfAsterisk";
            this.buttonDtmfAsterisk.Click += new System.EventHandler(this.buttonDtmfAsterisk_Click);
            // 
            // buttonDtmf9
            // 
            resources.ApplyResources(this.buttonDtmf9, "buttonDtmf9");
            this.buttonDtmf9.Name = "buttonDtmf9";
            this.buttonDtmf9.Click += new System.EventHandler(this.buttonDtmf9_Click);
            // 
            // buttonDtmf8
            // 
            resources.ApplyResources(this.buttonDtmf8, "buttonDtmf8");
            this.buttonDtmf8.Name = "buttonDtmf8";
            this.buttonDtmf8.Click += new System.EventHandler(this.buttonDtmf8_Click);
            // 
            // buttonDtmf7
            // 
            resources.ApplyResources(this.buttonDtmf7, "buttonDtmf7");
            this.buttonDtmf7.Name = "buttonDtmf7";
            this.buttonDtmf7.Click += new System.EventHandler(this.buttonDtmf7_Click);
            // 
            // buttonDtmf6
            // 
            resources.ApplyResources(this.buttonDtmf6, "buttonDtmf6");
            this.buttonDtmf6.Name = "buttonDtmf6";
            this.buttonDtmf6.Click += new System.EventHandler(this.buttonDtmf6_Click);
            // 
            // buttonDtmf5
            // 
            resources.ApplyResources(this.buttonDtmf5, "buttonDtmf5");
            this.buttonDtmf5.Name = "buttonDtmf5";
            this.buttonDtmf5.Click += new System.EventHandler(this.buttonDtmf5_Click);
            // 
            // buttonDtmf4
            // 
            resources.ApplyResources(this.buttonDtmf4, "buttonDtmf4");
            this.buttonDtmf4.Name = "buttonDtmf4";
            this.buttonDtmf4.Click += new System.EventHandler(this.buttonDtmf4_Click);
            // 
            // buttonDtmf3
            // 
            resources.ApplyResources(this.buttonDtmf3, "buttonDtmf3");
            this.buttonDtmf3.Name = "buttonDtmf3";
            this.buttonDtmf3.Click += new System.EventHandler(this.buttonDtmf3_Click);
            // 
            // buttonDtmf2
            // 
            resources.ApplyResources(this.buttonDtmf2, "buttonDtmf2");
            this.buttonDtmf2.Name = "buttonDtmf2";
            this.buttonDtmf2.Click += new System.EventHandler(this.buttonDtmf2_Click);
            // 
            // buttonDtmf1
            // 
            resources.ApplyResources(this.buttonDtmf1, "buttonDtmf1");
            this.buttonDtmf1.Name = "buttonDtmf1";
            this.buttonDtmf1.Click += new System.EventHandler(this.buttonDtmf1_Click);
            // 
            // VisualDtmfPad
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControlFrame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "VisualDtmfPad";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Deactivate += new System.EventHandler(this.VisualDtmfPad_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VisualDtmfPad_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.VisualDtmfPad_FormClosed);
            this.Load += new System.EventHandler(this.VisualDtmfPad_Load);
            this.Shown += new System.EventHandler(this.VisualDtmfPad_Shown);
            this.Leave += new System.EventHandler(this.VisualDtmfPad_Leave);
            this.panelControlFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEditDTMF.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
