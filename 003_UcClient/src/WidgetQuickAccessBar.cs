/*
 * Builds and lays out a horizontal bar of five widgets under a thin top border line, and supplies
 * static helpers that widgets can use for paired separator lines. The connection, bar manager and
 * main form must be assigned before the Load event, which creates the widgets with them, adds each
 * to both the widget list and Controls, and runs CalculateLayout. CalculateLayout sets the shared
 * static QabWidgetHeight from the labels setting, resizes the bar, reserves each visible widget's
 * minimum width, hands out spare width in a fixed priority, then places visible controls left to
 * right. Visibility setters, ApplySkin and size changes all end in a fresh CalculateLayout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace UcClient
{
    public partial class WidgetQuickAccessBar : DevExpress.XtraEditors.XtraUserControl
    {
        DevExpress.XtraEditors.LabelControl m_topBorder;
        /// <summary>
        /// Widgets in creation order; it stays null until Load runs, so the layout, skin and
        /// visibility members need Load to have happened first.
        /// </summary>
        List<DevExpress.XtraEditors.XtraUserControl> m_widgets;
        WidgetOwnPresence m_widgetOwnPresence;
        WidgetQabDial m_widgetDial;
        WidgetQabRedirections m_widgetRedirections;
        WidgetQabWindows m_widgetWindows;
        WidgetQuabLogo m_widgetLogo;

        UccAPI.UccServerConnection m_serverConnection;
        DevExpress.XtraBars.BarManager m_barManager;
        FormMain m_mainForm;
        /// <summary>
        /// Shared by every instance and read by the static separator helpers; it holds the unscaled
        /// default until a CalculateLayout call stores the scaled value for the current labels
        /// setting.
        /// </summary>
        public static int QabWidgetHeight = WidgetHeightDefault;
        private const int WidgetHeightDefault = 69;
        internal const int WidgetHeightWithLabels = 82;

        public WidgetQuickAccessBar()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Read only in Load, where it is passed to the widget constructors; this class does not
        /// pass a later assigned value on to widgets already built.
        /// </summary>
        public UccAPI.UccServerConnection ServerConnection
        {
            get
            {
                return m_serverConnection;
            }
            set
            {
                m_serverConnection = value;
            }
        }
        public DevExpress.XtraBars.BarManager BarManager
        {
            get
            {
                return m_barManager;
            }
            set
            {
                m_barManager = value;
            }
        }

        public FormMain MainForm
        {
            get
            {
                return m_mainForm;
            }
            set
            {
                m_mainForm = value;
            }
        }

        private void WidgetQuickAccessBar_Load(object sender, EventArgs e)
        {
            // Each widget starts at the left edge just below the border line, with the bar's
            // height minus the border; CalculateLayout later resets heights and X positions.
            m_widgets = new List<DevExpress.XtraEditors.XtraUserControl>();
            int borderHeight = UccAPI.UccSkinManager.UpScale(1);
            m_widgetOwnPresence = new WidgetOwnPresence(m_serverConnection, m_barManager)
            {
                Height = this.Height - borderHeight,
                Anchor = AnchorStyles.Left | AnchorStyles.Top,
                Location = new System.Drawing.Point(0, borderHeight),
            };
            m_widgets.Add(m_widgetOwnPresence);
            // The order of these Controls.Add calls is the left-to-right order CalculateLayout
            // uses when it positions widgets.
            Controls.Add(m_widgetOwnPresence);

            m_widgetDial = new WidgetQabDial(m_serverConnection, m_barManager, m_mainForm)
            {
                Height = this.Height - borderHeight,
                Anchor = AnchorStyles.Left | AnchorStyles.Top,
                Location = new System.Drawing.Point(0, borderHeight),
            };
            m_widgets.Add(m_widgetDial);
            Controls.Add(m_widgetDial);

            m_widgetRedirections = new WidgetQabRedirections(m_serverConnection, m_barManager)
            {
                Height = this.Height - borderHeight,
                Anchor = AnchorStyles.Left | AnchorStyles.Top,
                Location = new System.Drawing.Point(0, borderHeight),
            };
            m_widgets.Add(m_widgetRedirections);
            Controls.Add(m_widgetRedirections);

            m_widgetWindows = new WidgetQabWindows(m_serverConnection, m_barManager)
            {
                Height = this.Height - borderHeight,
                Anchor = AnchorStyles.Left | AnchorStyles.Top,
                Location = new System.Drawing.Point(0, borderHeight),
            };
            m_widgets.Add(m_widgetWindows);
            Controls.Add(m_widgetWindows);

            m_widgetLogo = new WidgetQuabLogo()
            {
                Height = this.Height - borderHeight,
                Anchor = AnchorStyles.Left | AnchorStyles.Top,
                Location = new System.Drawing.Point(0, borderHeight),
            };
            m_widgets.Add(m_widgetLogo);
            Controls.Add(m_widgetLogo);

            // Spans the full width at the top with a scaled height of one pixel; it is added last,
            // skipped when widgets are positioned, and its width is reset at the end of each
            // layout.
            m_topBorder = new DevExpress.XtraEditors.LabelControl()
            {
                BorderStyle = BorderStyles.Simple,
                Height = borderHeight,
                Width = Width,
                Location = new System.Drawing.Point(0, 0),
                Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top,
                AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical,
            };
            Controls.Add(m_topBorder);

            CalculateLayout();
        }

        /// <summary>
        /// Adds two adjacent lines, each UpScale(1) wide, at X 0 and X separatorWidth, in two
        /// border colors, and appends them to separatorLines in that order, which
        /// ApplySkinToSeparator depends on. Their height comes from QabWidgetHeight at the moment
        /// of the call.
        /// </summary>
        internal static void AddSeparator(Control parentWidget, List<DevExpress.XtraEditors.LabelControl> separatorLines)
        {
            int separatorWidth = UccAPI.UccSkinManager.UpScale(1);
            int yTopOffsetSeparator = UccAPI.UccSkinManager.UpScale(1);
            DevExpress.XtraEditors.LabelControl labelPresence = new DevExpress.XtraEditors.LabelControl()
            {
                BorderStyle = BorderStyles.Simple,
                AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical,
                Height = QabWidgetHeight - UccAPI.UccSkinManager.UpScale(10),
                Width = separatorWidth,
                Anchor = AnchorStyles.Top | AnchorStyles.Left,
                Location = new System.Drawing.Point(0, yTopOffsetSeparator),
            };
            labelPresence.Appearance.BorderColor = UccAPI.UccSkinManager.GetColor(UccAPI.UccColors.UccBorderColor);
            parentWidget.Controls.Add(labelPresence);
            separatorLines.Add(labelPresence);

            DevExpress.XtraEditors.LabelControl labelRedirection = new DevExpress.XtraEditors.LabelControl()
            {
                BorderStyle = BorderStyles.Simple,
                AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical,
                Height = QabWidgetHeight - UccAPI.UccSkinManager.UpScale(10),
                Width = separatorWidth,
                Anchor = AnchorStyles.Top | AnchorStyles.Left,
                Location = new System.Drawing.Point(separatorWidth, yTopOffsetSeparator),
            };
            labelRedirection.Appearance.BorderColor = UccAPI.UccSkinManager.GetColor(UccAPI.UccColors.UccBorderColor2);
            parentWidget.Controls.Add(labelRedirection);
            separatorLines.Add(labelRedirection);
        }

        internal static void ApplySkinToSeparator(List<DevExpress.XtraEditors.LabelControl> separatorLines)
        {
            if (separatorLines == null)
                return;
            // Colors are assigned by index, so only a list filled by exactly one AddSeparator call
            // is recolored; any other count leaves the colors unchanged.
            if (separatorLines.Count != 2)
                return;

            separatorLines[0].Appearance.BorderColor = UccAPI.UccSkinManager.GetColor(UccAPI.UccColors.UccBorderColor);
            separatorLines[1].Appearance.BorderColor = UccAPI.UccSkinManager.GetColor(UccAPI.UccColors.UccBorderColor2);
        }

        /// <summary>
        /// Gives every line in the list the height QabWidgetHeight minus UpScale(10) and centers it
        /// vertically below the border, keeping its X position.
        /// </summary>
        internal static void CalculateLayoutSeparator(List<DevExpress.XtraEditors.LabelControl> separatorLines)
        {
            if (separatorLines == null)
                return;

            int borderHeight = UccAPI.UccSkinManager.UpScale(1);
            foreach (DevExpress.XtraEditors.LabelControl sep in separatorLines)
            {
                sep.Height = WidgetQuickAccessBar.QabWidgetHeight - UccAPI.UccSkinManager.UpScale(10);
                // For example, with QabWidgetHeight 69, UpScale(10) giving 10 and borderHeight 1,
                // the height is 59 and Y is 1 + (69 - 59) / 2 = 6.
                sep.Location = new Point(sep.Location.X, borderHeight + (((WidgetQuickAccessBar.QabWidgetHeight - sep.Height) / 2)));
            }
        }

        internal bool WidgetDialVisible
        {
            get
            {
                return m_widgetDial.Visible;
            }
            set
            {
                // The early return applies only while the bar is visible; while it is hidden,
                // every assignment reapplies the value and runs the layout again.
                if (Visible && m_widgetDial.Visible == value)
                    return;
                m_widgetDial.Visible = value;
                CalculateLayout();
            }
        }

        internal bool WidgetRedirectionsVisible
        {
            get
            {
                return m_widgetRedirections.Visible;
            }
            set
            {
                // Same rule as WidgetDialVisible: skipped only when the bar is visible and the
                // value is unchanged.
                if (Visible && m_widgetRedirections.Visible == value)
                    return;
                m_widgetRedirections.Visible = value;
                CalculateLayout();
            }
        }
        internal bool WidgetWindowsVisible
        {
            get
            {
                return m_widgetWindows.Visible;
            }
            set
            {
                if (Visible && m_widgetWindows.Visible == value)
                    return;
                m_widgetWindows.Visible = value;
                CalculateLayout();
            }
        }
        internal bool WidgetLogoVisible
        {
            get
            {
                return m_widgetLogo.Visible;
            }
            set
            {
                if (Visible && m_widgetLogo.Visible == value)
                    return;
                m_widgetLogo.Visible = value;
                CalculateLayout();
            }
        }

        public void CalculateLayout()
        {
            int oldQabHeight = QabWidgetHeight;
            int borderHeight = UccAPI.UccSkinManager.UpScale(1);
            // The base height depends on the QabShowPanelLabels setting and is then scaled; the
            // result is shared through the static field.
            QabWidgetHeight = UccAPI.UccSkinManager.UpScale(UcClient.Properties.Settings.Default.QabShowPanelLabels ? WidgetHeightWithLabels : WidgetHeightDefault);
            // Height is assigned only when the target height changed or the bar's actual height
            // differs from it, so a repeated call leaves it alone.
            if(oldQabHeight != QabWidgetHeight || (QabWidgetHeight + borderHeight) != Height)
                Height = QabWidgetHeight + borderHeight;

            // Every widget, visible or not, gets the new height; widgets implementing
            // InterfaceWidget then run their own layout, after QabWidgetHeight has already been
            // updated.
            foreach (DevExpress.XtraEditors.XtraUserControl widgetControl in m_widgets)
            {
                Control control = widgetControl;
                InterfaceWidget widget = control as InterfaceWidget;
                control.Height = QabWidgetHeight;
                if (widget != null)
                {
                    widget.CalculateLayout();
                }
            }
            // Reserves the minimum width of each visible widget. The presence widget's width is
            // never set below, so only its minimum is counted here, while its actual width is used
            // when positioning.
            int remainingWidth = Width;
            foreach (DevExpress.XtraEditors.XtraUserControl widget in m_widgets)
            {
                if(widget.Visible)
                    remainingWidth -= widget.MinimumSize.Width;
            }
            // Spare width goes first to windows, then redirections, then dial, each capped at its
            // MaximumSize width minus its MinimumSize width. For example, Width 1000 with visible
            // minimums presence 300, dial 100, redirections 150, windows 100 and logo 50 leaves
            // 300; windows with maximum 250 takes 150, redirections with maximum 200 takes 50,
            // dial with maximum 100 takes 0, and the logo gets the last 100.
            if (m_widgetWindows.Visible)
            {
                if (remainingWidth > 0)
                {
                    int addSize = Math.Min(m_widgetWindows.MaximumSize.Width - m_widgetWindows.MinimumSize.Width, remainingWidth);
                    m_widgetWindows.Width = m_widgetWindows.MinimumSize.Width + addSize;
                    remainingWidth -= addSize;
                }
                else
                {
                    m_widgetWindows.Width = m_widgetWindows.MinimumSize.Width;
                }
                m_widgetWindows.CalculateLayout();
            }
            if (m_widgetRedirections.Visible)
            {
                if (remainingWidth > 0)
                {
                    int addSize = Math.Min(m_widgetRedirections.MaximumSize.Width - m_widgetRedirections.MinimumSize.Width, remainingWidth);
                    m_widgetRedirections.Width = m_widgetRedirections.MinimumSize.Width + addSize;
                    remainingWidth -= addSize;
                }
                else
                {
                    m_widgetRedirections.Width = m_widgetRedirections.MinimumSize.Width;
                }
                m_widgetRedirections.CalculateLayout();
            }
            if (m_widgetDial.Visible)
            {
                if (remainingWidth > 0)
                {
                    int addSize = Math.Min(m_widgetDial.MaximumSize.Width - m_widgetDial.MinimumSize.Width, remainingWidth);
                    m_widgetDial.Width = m_widgetDial.MinimumSize.Width + addSize;
                    remainingWidth -= addSize;
                }
                else
                {
                    m_widgetDial.Width = m_widgetDial.MinimumSize.Width;
                }
                m_widgetDial.CalculateLayout();
            }
            // The logo takes all remaining spare width with no maximum applied.
            if (m_widgetLogo.Visible)
            {
                if(remainingWidth > 0)
                {
                    m_widgetLogo.Width = m_widgetLogo.MinimumSize.Width + remainingWidth;
                }
                else
                {
                    m_widgetLogo.Width = m_widgetLogo.MinimumSize.Width;
                }
                m_widgetLogo.CalculateLayout();
            }
            int x = 0;
            // Controls are walked in insertion order, so positions run presence, dial,
            // redirections, windows, logo, which differs from the growth priority above; hidden
            // widgets take no space and Y stays as set in Load.
            foreach (Control widget in Controls)
            {
                if (widget != m_topBorder && widget.Visible)
                {
                    widget.Location = new System.Drawing.Point(x, widget.Location.Y);
                    x += widget.Width;
                }
            }
            m_topBorder.Width = Width;
        }

        public System.Drawing.Size GetMinimumSize()
        {
            // The width is only the presence widget's minimum; the height is the bar's current
            // height.
            return new System.Drawing.Size(m_widgetOwnPresence.MinimumSize.Width, Height);
        }

        private void WidgetQuickAccessBar_SizeChanged(object sender, EventArgs e)
        {
            // Runs the full layout again, including the height check, for the new size.
            CalculateLayout();
        }

        public void ApplySkin()
        {
            foreach (DevExpress.XtraEditors.XtraUserControl widget in m_widgets)
            {
                // The cast and the call are both inside the try, so a widget that is not an
                // InterfaceWidget, or whose ApplySkin throws, is skipped without stopping the
                // rest.
                try
                {
                    ((InterfaceWidget)widget).ApplySkin();
                }
                catch (Exception)
                { } // ignore
            }
            // The bar background and the top border line both take UccBorderColor2, and the layout
            // is then recomputed with the new skin in place.
            BackColor = UccAPI.UccSkinManager.GetColor(UccAPI.UccColors.UccBorderColor2);
            m_topBorder.Appearance.BackColor = m_topBorder.Appearance.BorderColor = UccAPI.UccSkinManager.GetColor(UccAPI.UccColors.UccBorderColor2);
            CalculateLayout();
        }

        /// <summary>
        /// Returns the widget created in Load; it is null before Load has run.
        /// </summary>
        public WidgetOwnPresence OwnPresenceWidget
        {
            get
            {
                return m_widgetOwnPresence;
            }
        }

        public WidgetQabRedirections RedirectionsWidget
        {
            get
            {
                return m_widgetRedirections;
            }
        }
        public WidgetQabWindows WindowsWidget
        {
            get
            {
                return m_widgetWindows;
            }
        }

        public WidgetQabDial DialWidget
        {
            get
            {
                return m_widgetDial;
            }
        }
    }
}
