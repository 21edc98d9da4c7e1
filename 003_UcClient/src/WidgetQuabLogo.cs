/*
 * Shows the product logo as an SVG image, placed against the right edge of the quick access bar,
 * with the bar's shared separator. The minimum size is set on Load and again in CalculateLayout.
 * ApplySkin renders the logo at the scaled 168 by 40 size.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using UccAPI;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Image = System.Drawing.Image;
using System.Resources;

namespace UcClient
{
    public class WidgetQuabLogo : XtraUserControl, InterfaceWidget
    {
        private readonly List<LabelControl> m_separatorLinesLeftAligned = new List<LabelControl>();

        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBoxLogo;

        public WidgetQuabLogo()
        {
            InitializeComponent();
            WidgetQuickAccessBar.AddSeparator(this, m_separatorLinesLeftAligned);
        }

        private void WidgetQabLogo_Load(object sender, EventArgs e)
        {
            // Minimum width stays large enough for the logo plus its margins.
            MinimumSize = new Size(UccSkinManager.UpScale(201), WidgetQuickAccessBar.QabWidgetHeight);
            ApplySkin();
        }

        public WidgetTypes WidgetType
        {
            get { return WidgetTypes.WidgetQabLogo; }
        }

        public void CalculateLayout()
        {
            MinimumSize = new Size(UccSkinManager.UpScale(201), WidgetQuickAccessBar.QabWidgetHeight);
            pictureBoxLogo.Size = UccSkinManager.UpScaleSize(168, 40);
            // Right-aligned with an 18-pixel margin; for example, at a scale of one with a width
            // of 201, the logo's left edge is 201-168-18 = 15.
            pictureBoxLogo.Location = new Point(Width - pictureBoxLogo.Width - UccSkinManager.UpScale(18), UccSkinManager.UpScale(14));
            WidgetQuickAccessBar.CalculateLayoutSeparator(m_separatorLinesLeftAligned);
        }

        public void ApplySkin()
        {
            WidgetQuickAccessBar.ApplySkinToSeparator(m_separatorLinesLeftAligned);
            pictureBoxLogo.Size = UccSkinManager.UpScaleSize(168, 40);
            // The SVG is rendered at the size just set, so the image matches the box exactly.
            pictureBoxLogo.Image = (Image)UccSkinManager.RenderSvg("Common", "cyteren_logo.svg", pictureBoxLogo.Size);
        }

        public Image GetPanelIcon()
        {
            return null;
        }

        public string GetPanelTitle()
        {
            return "";
        }

        public void OnUccEvent(UccEventBase uccEvent)
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.pictureBoxLogo.Location = new System.Drawing.Point(18, 16);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(165, 36);
            this.pictureBoxLogo.TabIndex = 0;
            this.pictureBoxLogo.TabStop = false;
            // 
            // WidgetQuabLogo
            // 
            this.DoubleBuffered = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pictureBoxLogo);
            this.MinimumSize = new System.Drawing.Size(201, 67);
            this.Name = "WidgetQuabLogo";
            this.Size = new System.Drawing.Size(201, 67);
            this.Load += new System.EventHandler(this.WidgetQabLogo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
