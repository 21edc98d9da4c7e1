/*
 * Lists the "Always" redirections that have a destination, one WidgetQabRedirectionItem row each,
 * inside a scrollable flow panel framed by the quick access bar's separator. ShowRedirections
 * keeps the scroll position and notes which row the user toggled, throws away the old rows, and
 * sorts and filters the new settings before building a row for each. It turns off voicemail
 * redirections on the server when the voicemail permission is missing. CalculateLayout then sizes
 * the scroll area, stretches each row to the panel width, and picks a minimum height from the row
 * count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using UccAPI;

namespace UcClient
{
    public class WidgetQabRedirections : XtraUserControl, InterfaceWidget
    {
        /// <summary>
        /// Separator labels created by WidgetQuickAccessBar.AddSeparator and later laid out and
        /// skinned through it.
        /// </summary>
        private readonly List<LabelControl> m_separatorLinesLeftAligned = new List<LabelControl>();
        private readonly UccServerConnection _serverConnection;

        private readonly BarManager m_barManager;
        /// <summary>
        /// Rows currently shown; kept in the same order as flowLayoutPanel.Controls, and emptied
        /// and disposed by Clear.
        /// </summary>
        private readonly List<WidgetQabRedirectionItem> m_redirectItemWidgets;

        private System.ComponentModel.IContainer components = null;
        private XtraScrollableControl xtraScrollableControl;
        private MyDoubleBufferedFlowLayoutPanel flowLayoutPanel;
        
        public WidgetQabRedirections(UccServerConnection serverConnection, BarManager barManager)
        {
            _serverConnection = serverConnection;
            m_barManager = barManager;
            m_redirectItemWidgets = new List<WidgetQabRedirectionItem>();
            InitializeComponent();
            WidgetQuickAccessBar.AddSeparator(this, m_separatorLinesLeftAligned);
        }

        private void WidgetRedirections_Load(object sender, EventArgs e)
        {
            Size = new Size(Size.Width, WidgetQuickAccessBar.QabWidgetHeight);
            // Moves the flow panel into the scroll control's origin and gives it that control's
            // client width, so rows stretch across it while its height grows with the rows.
            flowLayoutPanel.Parent = xtraScrollableControl;
            flowLayoutPanel.Location = new Point(0, 0);
            flowLayoutPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            flowLayoutPanel.Width = xtraScrollableControl.ClientRectangle.Width;
            ApplySkin();
        }

        public int MaxWidthHorizontalLayout
        {
            get { return UccSkinManager.UpScale(250); }
        }

        public WidgetTypes WidgetType
        {
            get { return WidgetTypes.WidgetQabRedirections; }
        }

        public void CalculateLayout()
        {
            WidgetQuickAccessBar.CalculateLayoutSeparator(m_separatorLinesLeftAligned);
            MinimumSize = UccSkinManager.UpScaleSize(240, 67);
            MaximumSize = UccSkinManager.UpScaleSize(320, 82);
            Height = WidgetQuickAccessBar.QabWidgetHeight;
            xtraScrollableControl.Location = UccSkinManager.UpScalePoint(12, 8);
            xtraScrollableControl.Height = Height - UccSkinManager.UpScale(16);
            xtraScrollableControl.Width = Width - UccSkinManager.UpScale(16);

            // The panel height is the sum of the row heights, which lets the scroll control decide
            // whether a scrollbar is needed.
            var height = 0;
            foreach (var widget in m_redirectItemWidgets)
            {
                widget.Width = flowLayoutPanel.Width;
                widget.CalculateLayout();
                height += widget.Height;
            }
            flowLayoutPanel.Height = height;

            // With one or two rows the minimum height fits the rows plus padding; for example, two
            // 19-pixel rows give 2*19+12 = 50 at a scale of one. With no rows or three or more, it
            // uses the bar's standard height.
            if (m_redirectItemWidgets.Count == 0)
            {
                MinimumSize = new Size(UccSkinManager.UpScale(240), WidgetQuickAccessBar.QabWidgetHeight);
            }
            else if (m_redirectItemWidgets.Count < 3)
            {
                MinimumSize = new Size(UccSkinManager.UpScale(240), m_redirectItemWidgets.Count * m_redirectItemWidgets[0].Height + UccSkinManager.UpScale(12));
            }
            else
            {
                MinimumSize = new Size(UccSkinManager.UpScale(240), WidgetQuickAccessBar.QabWidgetHeight);
            }
        }

        public void ApplySkin()
        {
            WidgetQuickAccessBar.ApplySkinToSeparator(m_separatorLinesLeftAligned);
            
            flowLayoutPanel.BackColor = UccSkinManager.GetColor(UccColors.White);
            xtraScrollableControl.BackColor = UccSkinManager.GetColor(UccColors.White);

            foreach (var control in m_redirectItemWidgets)
            {
                try
                {
                    // Each row gets a white back color before its own ApplySkin, which then copies
                    // that color onto the row's child controls.
                    var widget = (InterfaceWidget)control;
                    control.BackColor = UccSkinManager.GetColor(UccColors.White);
                    widget.ApplySkin();
                }
                catch (System.Exception)
                {
                }
            }
        }

        public Image GetPanelIcon()
        {
            return null;
        }

        public string GetPanelTitle()
        {
            return "";
        }

        internal void ClearDisplayedRedirections()
        {
            // An empty list goes through the normal path: old rows are removed and the layout is
            // recalculated with zero rows.
            ShowRedirections(new List<UccRedirectSetting>());
        }

        public void ShowRedirections(List<UccRedirectSetting> redirections)
        {
            // Both scroll values are read before Clear, because removing the rows resets the
            // scroll control.
            var visible = xtraScrollableControl.VerticalScroll.Visible;    // Scrollbar visible BEFORE items added
            var verticalScollvalue = xtraScrollableControl.VerticalScroll.Value;
            var lastCheckboxWasChecked = -1;

            // Finds the first row whose checkbox the user toggled, so that focus can return to the
            // same index after rebuilding.
            for (var i = 0; i < flowLayoutPanel.Controls.Count; i++)
            {
                var item = flowLayoutPanel.Controls[i] as WidgetQabRedirectionItem;
                if ((item == null) || (!item.CheckBoxStateChanged)) { continue; }
                lastCheckboxWasChecked = i; 
                break;
            }

            Clear();
            // A null list leaves the widget empty and skips the layout step.
            if (redirections == null) { return; }

            // Sorts the caller's list in place.
            redirections.Sort(new UccRedirectSettingComparer());

            foreach (var redirection in redirections)
            {
                if ((redirection.RedirectType != UccRedirectSettingType.Always) || String.IsNullOrEmpty(redirection.Destination)) continue;

                // Without the voicemail permission, a voicemail redirection is not shown, and if
                // it is enabled it is first disabled on the server.
                if ((!_serverConnection.IsPermissionGranted("voicemail")) && (redirection.DestinationType == UccRedirectSettingDestinationType.Voicemail))
                {
                    if (redirection.IsEnabled)
                    {
                        redirection.IsEnabled = false;
                        _serverConnection.SetRedirectSetting(redirection);
                    }
                    continue;
                }

                var widget = new WidgetQabRedirectionItem(_serverConnection, m_barManager);
                m_redirectItemWidgets.Add(widget);
                flowLayoutPanel.Controls.Add(widget);
                // Grows the panel as each row is added; CalculateLayout sets the final height
                // afterwards.
                flowLayoutPanel.Height = widget.Height * m_redirectItemWidgets.Count;

                widget.Redirection = redirection;
            }
            
            CalculateLayout();
            
            // The old scroll offset is restored only if a scrollbar was shown before the rebuild.
            if (visible)
            {
                xtraScrollableControl.VerticalScroll.Value = verticalScollvalue;
            }

            if ((1 != -lastCheckboxWasChecked) && (lastCheckboxWasChecked < flowLayoutPanel.Controls.Count))
            {
                flowLayoutPanel.Controls[lastCheckboxWasChecked].Select();
            }
        }

        private void Clear()
        {
            // Rows are detached from the panel first, then each row not already disposed is
            // disposed.
            flowLayoutPanel.Controls.Clear();
            foreach (var redirectItemWidget in m_redirectItemWidgets)
            {
                if (!redirectItemWidget.IsDisposed)
                {
                    redirectItemWidget.Dispose();
                }
            }
            m_redirectItemWidgets.Clear();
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
            this.xtraScrollableControl = new DevExpress.XtraEditors.XtraScrollableControl();
            this.flowLayoutPanel = new MyDoubleBufferedFlowLayoutPanel();
            this.xtraScrollableControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraScrollableControl
            // 
            this.xtraScrollableControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraScrollableControl.Controls.Add(this.flowLayoutPanel);
            this.xtraScrollableControl.Location = new System.Drawing.Point(10, 8);
            this.xtraScrollableControl.Name = "xtraScrollableControl";
            this.xtraScrollableControl.Size = new System.Drawing.Size(142, 57);
            this.xtraScrollableControl.TabIndex = 0;
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.Location = new System.Drawing.Point(13, 3);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(113, 32);
            this.flowLayoutPanel.TabIndex = 0;
            // 
            // WidgetQabRedirections
            // 
            this.DoubleBuffered = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.xtraScrollableControl);
            this.MinimumSize = new System.Drawing.Size(160, 67);
            this.Name = "WidgetQabRedirections";
            this.Size = new System.Drawing.Size(160, 67);
            this.Load += new System.EventHandler(this.WidgetRedirections_Load);
            this.xtraScrollableControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
