/*
 * A dialog shows text containing hyperlinks in a wrapping label, above an OK button that closes it
 * with DialogResult.OK. Callers must set WhatsNewInfoText before the form loads, because the Load
 * handler copies it into the label then.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Diagnostics;
using System.Windows.Forms;

namespace UcClient
{
    /// <summary>
    /// Windows Form showing "WHAT'S NEW" as hypertext link control
    /// </summary>
    public class FormWhatsNew : XtraForm
    {
        private IContainer components;
        private SimpleButton simpleButtonOK;
        private HyperlinkLabelControl hyperlinkLabelControlReleaseNotes;
        private PanelControl panelControl1;

        /// <summary>
        /// Read only once, during Load, so changes made after the form is shown are not displayed.
        /// </summary>
        internal string WhatsNewInfoText { get; set; }

        public FormWhatsNew()
        {
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
        }

        private void FormWhatsNew_Load(object sender, EventArgs e)
        {
            hyperlinkLabelControlReleaseNotes.Text = WhatsNewInfoText;

            // Links use the form's text color in normal, pressed and visited states, so only the
            // always-on underline marks them.
            hyperlinkLabelControlReleaseNotes.Appearance.LinkColor = ForeColor;
            hyperlinkLabelControlReleaseNotes.Appearance.PressedColor = ForeColor;
            hyperlinkLabelControlReleaseNotes.Appearance.VisitedColor = ForeColor;

            hyperlinkLabelControlReleaseNotes.HyperlinkClick += HyperlinkLabelControlReleaseNotes_HyperlinkClick;
        }

        private void HyperlinkLabelControlReleaseNotes_HyperlinkClick(object sender, HyperlinkClickEventArgs eventArgs)
        {
            // Passes the clicked link's target to the shell, which opens it with its default
            // handler.
            Process.Start(eventArgs.Link);
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so the null check guards it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormWhatsNew));
            simpleButtonOK = new SimpleButton();
            hyperlinkLabelControlReleaseNotes = new HyperlinkLabelControl();
            panelControl1 = new PanelControl();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            SuspendLayout();
            // 
            // simpleButtonOK
            // 
            resources.ApplyResources(simpleButtonOK, "simpleButtonOK");
            simpleButtonOK.DialogResult = DialogResult.OK;
            simpleButtonOK.Name = "simpleButtonOK";
            // 
            // hyperlinkLabelControlReleaseNotes
            // 
            hyperlinkLabelControlReleaseNotes.Appearance.Options.UseTextOptions = true;
            hyperlinkLabelControlReleaseNotes.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            resources.ApplyResources(hyperlinkLabelControlReleaseNotes, "hyperlinkLabelControlReleaseNotes");
            hyperlinkLabelControlReleaseNotes.Cursor = Cursors.Hand;
            hyperlinkLabelControlReleaseNotes.LinkBehavior = LinkBehavior.AlwaysUnderline;
            hyperlinkLabelControlReleaseNotes.Name = "hyperlinkLabelControlReleaseNotes";
            hyperlinkLabelControlReleaseNotes.UseMnemonic = false;
            // 
            // panelControl1
            // 
            resources.ApplyResources(panelControl1, "panelControl1");
            panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControl1.Controls.Add(hyperlinkLabelControlReleaseNotes);
            panelControl1.Name = "panelControl1";
            // 
            // FormWhatsNew
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelControl1);
            Controls.Add(simpleButtonOK);
            IconOptions.Icon = (System.Drawing.Icon)resources.GetObject("FormWhatsNew.IconOptions.Icon");
            Name = "FormWhatsNew";
            TopMost = true;
            Load += FormWhatsNew_Load;
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
