namespace CleanupInstallation
{
    partial class Form1
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonCleanUp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBox1;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( Form1 )
                                                                                                                         );
            this.buttonCleanUp = new System.Windows.Forms.Button();
            this.label1        = new System.Windows.Forms.Label();
            this.label2        = new System.Windows.Forms.Label();
            this.label3        = new System.Windows.Forms.Label();
            this.checkBox1     = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // buttonCleanUp
            // 
            this.buttonCleanUp.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom
                                                                             | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCleanUp.Enabled  =  false;
            this.buttonCleanUp.Location = new System.Drawing.Point( 428, 232 );
            this.buttonCleanUp.Name     = "buttonCleanUp";
            this.buttonCleanUp.Size     = new System.Drawing.Size( 75,  23 );
            this.buttonCleanUp.TabIndex = 1;
            this.buttonCleanUp.Text     = "Clean Up";
            this.buttonCleanUp.UseVisualStyleBackColor = true;
            this.buttonCleanUp.Click += new System.EventHandler( this.buttonCleanUp_Click );
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 13, 13 );
            this.label1.Name     = "label1";
            this.label1.Size     = new System.Drawing.Size( 428, 13 );
            this.label1.TabIndex = 2;
            this.label1.Text     = "Check the confirmation and press \'Clean Up\' for uninstalling CYTEREN by brute force.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 13, 39 );
            this.label2.Name     = "label2";
            this.label2.Size     = new System.Drawing.Size( 280, 13 );
            this.label2.TabIndex = 3;
            this.label2.Text     = "Installation registry keys and program files will be removed.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 13, 64 );
            this.label3.Name     = "label3";
            this.label3.Size     = new System.Drawing.Size( 234, 13 );
            this.label3.TabIndex = 4;
            this.label3.Text     = "Configuration and temp files will not be removed.";
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point( 16,  118 );
            this.checkBox1.Name     = "checkBox1";
            this.checkBox1.Size     = new System.Drawing.Size( 295, 17 );
            this.checkBox1.TabIndex = 5;
            this.checkBox1.Text     = "I confirm that I want to remove CYTEREN.";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler( this.checkBox1_CheckedChanged );
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F,       13F );
            this.AutoScaleMode       = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize          = new System.Drawing.Size( 515, 267 );
            this.Controls.Add( this.checkBox1 );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.buttonCleanUp );
            this.Icon = ((System.Drawing.Icon) (resources.GetObject( "$this.Icon" )));
            this.Name = "Form1";
            this.Text = "Cleanup CYTEREN Installation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.Form1_FormClosing );
            this.ResumeLayout( false );
            this.PerformLayout();
        }
        #endregion
    }
}
