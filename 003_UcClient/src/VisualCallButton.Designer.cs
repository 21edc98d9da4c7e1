namespace UcClient {
    partial class VisualCallButton {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // VisualCallButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "VisualCallButton";
            this.DoubleBuffered = true;
            this.Size = new System.Drawing.Size(150, 51);
            this.Load += new System.EventHandler(this.VisualCallButton_Load);
            this.Click += new System.EventHandler(this.VisualCallButton_Click);
            this.MouseEnter += new System.EventHandler(this.VisualCallButton_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.VisualCallButton_MouseLeave);
            this.ResumeLayout(false);
        }


        #endregion
    }
}
