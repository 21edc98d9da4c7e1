#region

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using NLog;
using UccAPI;
using Timer = System.Threading.Timer;

#endregion

namespace UcClient
{
    public partial class WidgetWebBrowser
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "WidgetWebBrowser";
            this.Load += new System.EventHandler(this.WidgetWebBrowser_Load);
            this.ResumeLayout(false);
        }

    }
}
