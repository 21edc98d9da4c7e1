/*
 * Wraps a ChatStatePresetsControl that fills the whole window and passes preset lists straight
 * through to it in both directions, so the form keeps no preset state of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace UcClient
{
    public class FormChatStateConfiguration : XtraForm
    {
        private ChatStatePresetsControl m_chatStatePresetsControl;
        private IContainer components;

        public FormChatStateConfiguration(BarManager barManager)
        {
            InitializeComponent();

            FormMain.ConfigureFormBorder(this);
            // Replaces the designer's fixed caption with the localized title; it has to follow
            // InitializeComponent, which sets Text itself.
            Text = UccAPI.UccUtils.GetString("TitleChatStatusConfigurator");

            // Built in code rather than by the designer because it needs the caller's BarManager;
            // docking to Fill makes it take the whole client area.
            m_chatStatePresetsControl = new ChatStatePresetsControl(barManager)
            {
                Dock = DockStyle.Fill
            };

            Controls.Add(m_chatStatePresetsControl);
        }

        private void FormChatStateConfiguration_Load(object sender, EventArgs e)
        {
        }

        internal void SetPresets(List<UccChatStatePreset> presets)
        {
            m_chatStatePresetsControl.SetPresets(presets);
        }

        internal List<UccChatStatePreset> GetPresets()
        {
            return m_chatStatePresetsControl.GetPresets();
        }

        /// <summary>
        /// Forwards unchanged to the base; sealing keeps subclasses from overriding it.
        /// </summary>
        public sealed override System.Drawing.Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Same pass-through as BackColor.
        /// </summary>
        public sealed override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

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
            var resources = new ComponentResourceManager(typeof(FormChatStateConfiguration));
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(307, 169);
            FormBorderEffect = FormBorderEffect.Shadow;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormChatStateConfiguration";
            Text = "Chat Status Presets";
            Load += FormChatStateConfiguration_Load;
            ResumeLayout(false);
        }
    }
}
