namespace UcClient {
    partial class VisualAddressBookEntryAttribute {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.panel1 = new UcClient.MyDoubleBufferedPanel();
            this.labelControlAttributeName = new DevExpress.XtraEditors.LabelControl();
            this.labelControlShortdial = new DevExpress.XtraEditors.LabelControl();
            this.myTextEditShortdial = new UcClient.MyTextEdit();
            this.myTextEditAttributeValue = new UcClient.MyTextEdit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myTextEditShortdial.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myTextEditAttributeValue.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelControlAttributeName);
            this.panel1.Controls.Add(this.labelControlShortdial);
            this.panel1.Controls.Add(this.myTextEditShortdial);
            this.panel1.Controls.Add(this.myTextEditAttributeValue);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(226, 22);
            this.panel1.TabIndex = 6;
            // 
            // labelControlAttributeName
            // 
            this.labelControlAttributeName.Location = new System.Drawing.Point(0, 2);
            this.labelControlAttributeName.Name = "labelControlAttributeName";
            this.labelControlAttributeName.Size = new System.Drawing.Size(63, 13);
            this.labelControlAttributeName.TabIndex = 0;
            this.labelControlAttributeName.Text = "labelControl1";
            // 
            // labelControlShortdial
            // 
            this.labelControlShortdial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControlShortdial.Location = new System.Drawing.Point(182, 2);
            this.labelControlShortdial.Name = "labelControlShortdial";
            this.labelControlShortdial.Size = new System.Drawing.Size(12, 13);
            this.labelControlShortdial.TabIndex = 2;
            this.labelControlShortdial.Text = "*6";
            // 
            // myTextEditShortdial
            // 
            this.myTextEditShortdial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.myTextEditShortdial.EditValue = "";
            this.myTextEditShortdial.Location = new System.Drawing.Point(197, 0);
            this.myTextEditShortdial.Name = "myTextEditShortdial";
            this.myTextEditShortdial.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.myTextEditShortdial.Properties.Mask.EditMask = "\\d?\\d?\\d?\\d?\\d?\\d?";
            this.myTextEditShortdial.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.myTextEditShortdial.Properties.Mask.SaveLiteral = false;
            this.myTextEditShortdial.Properties.Mask.ShowPlaceHolders = false;
            this.myTextEditShortdial.Properties.ReadOnly = true;
            this.myTextEditShortdial.Size = new System.Drawing.Size(29, 18);
            this.myTextEditShortdial.TabIndex = 3;
            // 
            // myTextEditAttributeValue
            // 
            this.myTextEditAttributeValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.myTextEditAttributeValue.EnterMoveNextControl = true;
            this.myTextEditAttributeValue.Location = new System.Drawing.Point(85, 0);
            this.myTextEditAttributeValue.Name = "myTextEditAttributeValue";
            this.myTextEditAttributeValue.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.myTextEditAttributeValue.Properties.ReadOnly = true;
            this.myTextEditAttributeValue.Size = new System.Drawing.Size(88, 18);
            this.myTextEditAttributeValue.TabIndex = 1;
            // 
            // VisualAddressBookEntryAttribute
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "VisualAddressBookEntryAttribute";
            this.Size = new System.Drawing.Size(226, 22);
            this.Controls.Add(this.panel1);
            this.Load += new System.EventHandler(this.VisualAddressBookEntryAttribute_Load);
            ((System.ComponentModel.ISupportInitialize)(this.myTextEditShortdial.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myTextEditAttributeValue.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private MyDoubleBufferedPanel panel1;
        private DevExpress.XtraEditors.LabelControl labelControlAttributeName;
        private MyTextEdit myTextEditAttributeValue;
        private DevExpress.XtraEditors.LabelControl labelControlShortdial;
        private MyTextEdit myTextEditShortdial;
        #endregion
    }
}
