/*
 * Shows a borderless popup beside a busy lamp field: a title bar over one info line per call or
 * per active redirection, laid out in aligned columns. AddCallInfos or AddRedirectionInfos first
 * clears the old lines through ClearInfoLines, then builds panels with AddInfoPanel, and
 * CalculateLayout sizes the form around them. ShowTooltip then applies the skin colours, clamps
 * the position inside the parent form and shows the popup. For active calls, a one-second timer
 * rewrites the duration labels in place. Mouse leave and click events from every child control are
 * passed on to the parent field, which decides when to hide the popup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using UccAPI;

namespace UcClient
{
    /// <summary>
    /// Popup form owned by one WidgetBusyLampField; m_infoPanels holds the info lines in
    /// top-to-bottom order, and m_timerLabels holds only the duration labels, in the order of the
    /// calls that got one.
    /// </summary>
    public class BlfTooltipEx : DevExpress.XtraEditors.XtraForm
    {
        private WidgetBusyLampField m_parentBlf = null;
        private List<UccCallInfo> m_callInfos = null;

        private IContainer components = null;
        private DevExpress.XtraEditors.PanelControl panelControlTitle;
        private DevExpress.XtraEditors.LabelControl labelControlTitle;
        private Timer timerCallDuration;

        /// <summary>
        /// The setter pushes the new colour into info panels that already exist; panels created
        /// later take it from AddInfoPanel.
        /// </summary>
        Color m_backgroundColor = Color.White;
        public Color InfoBackgroundColor
        {
            get => m_backgroundColor;
            set
            {
                m_backgroundColor = value;
                foreach (var ip in m_infoPanels)
                {
                    ip.Appearance.BackColor = m_backgroundColor;
                }
            }
        }

        private Color m_textColor = Color.Black;
        public Color InfoTextColor
        {
            get => m_textColor;
            set
            {
                m_textColor = value;
                foreach (var ip in m_infoPanels)
                {
                    ip.Appearance.ForeColor = m_textColor;
                }
            }
        }

        /// <summary>
        /// Used as the form's own back colour, so it shows as a frame in the one-pixel margins
        /// CalculateLayout leaves around and between the info panels.
        /// </summary>
        private Color m_frameColor = Color.Red;
        public Color FrameColor
        {
            get
            {
                return m_frameColor;
            }
            set
            {
                m_frameColor = value;
                Appearance.BackColor = m_frameColor;
            }
        }

        /// <summary>
        /// Reloaded on each ApplySkin; its font size and unit set the arrow glyph in redirection
        /// lines.
        /// </summary>
        UccSkinFormat m_formatDefault = UccSkinManager.GetFormat("Default", "Default");

        readonly List<DevExpress.XtraEditors.XtraPanel> m_infoPanels = new List<DevExpress.XtraEditors.XtraPanel>();
        readonly List<DevExpress.XtraEditors.LabelControl> m_timerLabels = new List<DevExpress.XtraEditors.LabelControl>();

        public BlfTooltipEx(WidgetBusyLampField parentBlf)
        {
            m_parentBlf = parentBlf;
            InitializeComponent();
        }

        private void BlfTooltipEx_Disposed(object sender, EventArgs e)
        {
            Disposed -= BlfTooltipEx_Disposed;
            ClearInfoLines();
            m_parentBlf = null;
            DestroyHandle();
        }

        // The parent BLF checks if the mouse is over the parent BLF or the BlfTooltipEx.
        // Therefore, there's the possibility of a missing MouseLeave on one of this Forms' subcontrols whenever controls are added or removed from those containers.
        // To avoid such a bug an event-chain has to be built around every control caused by the fact that the parent BLF only receives the MouseLeave event of the topmost control.
        private void BlfTooltipEx_MouseLeave(object sender, EventArgs e)
        {
            m_parentBlf?.OnBlfTooltipExMouseLeave(false);
        }

        /// <summary>
        /// Unlike MouseLeave, this passes true to the parent and does not check m_parentBlf for
        /// null.
        /// </summary>
        private void BlfTooltipEx_MouseClick(object sender, MouseEventArgs e)
        {
            m_parentBlf.OnBlfTooltipExMouseLeave(true);
        }

        /// <summary>
        /// Colours are applied again on each show, so skin changes made while the popup was hidden
        /// take effect.
        /// </summary>
        private void ApplySkin()
        {
            m_formatDefault = UccSkinManager.GetFormat("Default", "Default");
            var formatTitle = UccSkinManager.GetFormat("BusyLampFields", "BlfInfoPopUpTitle");

            panelControlTitle.Appearance.BackColor = formatTitle.BackColor;
            labelControlTitle.Appearance.ForeColor = formatTitle.ForeColor;

            Appearance.BackColor = m_frameColor;
            foreach (var ip in m_infoPanels)
            {
                ip.Appearance.BackColor = m_backgroundColor;
                ip.Appearance.ForeColor = m_textColor;
            }
        }

        /// <summary>
        /// Stops the timer first so a tick can't write to labels that are being disposed, and
        /// clearing m_callInfos makes any later tick return at once.
        /// </summary>
        public void ClearInfoLines()
        {
            timerCallDuration.Stop();
            // Children are gathered and disposed only after the loops, so no Controls collection
            // is changed while it is being enumerated; dispose errors are swallowed so one bad
            // control doesn't stop the rest.
            var disposeControls = new List<Control>();
            foreach (var ip in m_infoPanels)
            {
                Controls.Remove(ip);
                ip.MouseLeave -= BlfTooltipEx_MouseLeave;
                foreach (Control c in ip.Controls)
                {
                    c.MouseLeave -= BlfTooltipEx_MouseLeave;
                    disposeControls.Add(c);
                }
                ip.Controls.Clear();
                disposeControls.Add(ip);
            }
            foreach (var dc in disposeControls)
            {
                try
                {
                    if (!dc.IsDisposed)
                        dc.Dispose();
                }
                catch { }
            }

            disposeControls.Clear();
            m_infoPanels.Clear();
            m_timerLabels.Clear();
            m_callInfos = null;
        }

        /// <summary>
        /// Builds a three-column line for each redirection that is both enabled and of type Always:
        /// called number, arrow, target. Each column pass starts at the left edge plus the widest
        /// label of the columns before it plus a small gap, so columns line up across lines.
        /// </summary>
        public void AddRedirectionInfos(List<UccRedirectSetting> redirections)
        {
            ClearInfoLines();
            int leftPos = UccSkinManager.UpScale(2);

            int maxWidth = 0;
            var displayableRedirections = new List<UccRedirectSetting>();
            // Only this first pass creates panels, one for each displayable redirection, so the
            // later passes index them by position in the same order.
            foreach (var r in redirections)
            {
                if (r.RedirectType == UccRedirectSettingType.Always && r.IsEnabled)
                {
                    displayableRedirections.Add(r);
                    // Add the called number.
                    var ip1 = AddInfoPanel();
                    ip1.Height = UccSkinManager.UpScale(14);
                    ip1.Width = Width - UccSkinManager.UpScale(2);
                    var lc1 = new DevExpress.XtraEditors.LabelControl();
                    lc1.Appearance.ForeColor = m_textColor;
                    lc1.Text = r.CalledNumber;
                    ip1.Controls.Add(lc1);
                    lc1.MouseLeave += BlfTooltipEx_MouseLeave;
                    lc1.Location = new Point(leftPos, 0);
                    lc1.Height = UccSkinManager.UpScale(14);
                    if (lc1.Width > maxWidth)
                    {
                        maxWidth = lc1.Width;
                    }
                }
            }
            // Example: left edge 2 and widest number label 60 put the arrow column at 66 when
            // UpScale(4) is 4.
            leftPos += maxWidth + UccSkinManager.UpScale(4);
            maxWidth = 0;

            int addedInfoPanels = 0;
            foreach (var r in displayableRedirections)
            {
                if (addedInfoPanels >= m_infoPanels.Count)
                    break;
                // Add the arrow.
                var ip2 = m_infoPanels[addedInfoPanels];
                ++addedInfoPanels;
                var lc2 = new DevExpress.XtraEditors.LabelControl();
                lc2.Appearance.ForeColor = m_textColor;
                lc2.Text = "à";
                // Using Wingdings to display an Arrow.
                lc2.Appearance.Font = new Font("Wingdings", m_formatDefault.FontSize, m_formatDefault.FontUnit);
                ip2.Controls.Add(lc2);
                lc2.MouseLeave += BlfTooltipEx_MouseLeave;
                lc2.Location = new Point(leftPos, 0);
                lc2.Height = UccSkinManager.UpScale(14);
                if (lc2.Width > maxWidth)
                {
                    maxWidth = lc2.Width;
                }
            }
            leftPos += maxWidth + UccSkinManager.UpScale(4);

            addedInfoPanels = 0;
            maxWidth = 0;
            foreach (var r in displayableRedirections)
            {
                if (addedInfoPanels >= m_infoPanels.Count)
                    break;
                // Add the redirection target.
                var ip3 = m_infoPanels[addedInfoPanels];
                ++addedInfoPanels;
                var lc3 = new DevExpress.XtraEditors.LabelControl();
                lc3.Appearance.ForeColor = m_textColor;
                // For a mailbox destination the label shows the name of the mailbox whose id
                // equals Destination; if none matches, the text is left unset.
                if (r.DestinationType == UccRedirectSettingDestinationType.Phonenumber)
                {
                    lc3.Text = r.Destination;
                }
                else
                {
                    foreach (var m in r.Mailboxes)
                    {
                        if (m.MailboxId == r.Destination)
                        {
                            lc3.Text = m.MailboxName;
                            break;
                        }
                    }
                }
                ip3.Controls.Add(lc3);
                lc3.MouseLeave += BlfTooltipEx_MouseLeave;
                lc3.Location = new Point(leftPos, 0);
                lc3.Height = UccSkinManager.UpScale(14);
                // Overrides the width set when the panel was created, so CalculateLayout sees the
                // real content width of the line.
                ip3.Width = leftPos + lc3.Width + UccSkinManager.UpScale(2);
            }

            CalculateLayout();
        }

        /// <summary>
        /// A null list leaves the popup with no info lines and the timer stopped. Each call gets a
        /// name column showing description, else number, else a localized unknown text; active
        /// calls with a nonzero Duration also get a right-aligned elapsed-time column.
        /// </summary>
        public void AddCallInfos(List<UccCallInfo> callInfos)
        {
            ClearInfoLines();
            m_callInfos = callInfos;
            if (m_callInfos == null)
                return;

            int leftPos = 2;
            int maxWidth = 0;

            foreach (var ci in callInfos)
            {
                // add label for number or description with not fixed size.
                var ip1 = AddInfoPanel();
                ip1.Height = UccSkinManager.UpScale(14);
                ip1.Width = Width - UccSkinManager.UpScale(2);
                var lc1 = new DevExpress.XtraEditors.LabelControl();
                lc1.Appearance.ForeColor = m_textColor;
                if (!string.IsNullOrEmpty(ci.Description))
                {
                    lc1.Text = ci.Description;
                }
                else if (!string.IsNullOrEmpty(ci.Number))
                {
                    lc1.Text = ci.Number;
                }
                else
                {
                    lc1.Text = UccUtils.GetString("CallInfoDescriptionUnknown");
                }
                ip1.Controls.Add(lc1);
                lc1.MouseLeave += BlfTooltipEx_MouseLeave;
                lc1.Location = new Point(leftPos, 0);
                lc1.Height = UccSkinManager.UpScale(14);
                if (lc1.Width > maxWidth)
                {
                    maxWidth = lc1.Width;
                }
                ip1.Width = leftPos + lc1.Width;
            }
            leftPos += maxWidth + UccSkinManager.UpScale(4);

            // Create label for displaying call duration timer.
            int addedInfoPanels = 0;
            maxWidth = 0;
            try
            {
                // Scratch graphics used only for text measurement; the finally block releases it
                // even if building a label throws.
                var graphics = DevExpress.Utils.Drawing.GraphicsInfo.Default.AddGraphics(null, null);
                foreach (var ci in callInfos)
                {
                    if (addedInfoPanels >= m_infoPanels.Count)
                        break;
                    var ip2 = m_infoPanels[addedInfoPanels];
                    ++addedInfoPanels;
                    // The same test is used in the timer tick, so the n-th call that passes it
                    // maps to the n-th entry in m_timerLabels.
                    if (ci.Duration != 0 && ci.State == UccCallInfoState.Active)
                    {
                        // add timer label.
                        var lc2 = new DevExpress.XtraEditors.LabelControl();
                        m_timerLabels.Add(lc2);
                        lc2.Appearance.ForeColor = m_textColor;
                        var duration = DateTime.Now - ci.StartTime;
                        // Example: 4 min 7 s gives "04:07"; 1 h 5 min 3 s gives "1:05:03".
                        lc2.Text = duration.ToString(duration.Hours == 0 ? "mm\\:ss" : "h\\:mm\\:ss");
                        lc2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
                        // Auto size is off and the width is fixed to the widest expected time
                        // text, so the label doesn't resize or shift as the seconds change.
                        var labelWidth = graphics.MeasureString("99:99:99", lc2.Appearance.Font).Width;
                        lc2.Width = (int)Math.Ceiling(labelWidth);
                        ip2.Controls.Add(lc2);
                        lc2.MouseLeave += BlfTooltipEx_MouseLeave;
                        lc2.Location = new Point(leftPos, 0);
                        lc2.Height = UccSkinManager.UpScale(14);
                        lc2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                        if (lc2.Width > maxWidth)
                        {
                            maxWidth = lc2.Width;
                        }
                        ip2.Width = leftPos + lc2.Width + UccSkinManager.UpScale(2);
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                DevExpress.Utils.Drawing.GraphicsInfo.Default.ReleaseGraphics();
            }

            CalculateLayout();

            // starting timer.
            timerCallDuration.Start();
        }

        /// <summary>
        /// Calculate the final Background and Label+Panel positions and set them accordingly.
        /// </summary>
        private void CalculateLayout()
        {
            // Example: title height 14, two panels of height 14 with UpScale(1) as 1 gives form
            // height 14 + 15 + 15 = 44.
            int height = panelControlTitle.Height;
            // The starting width is the current inner width, so a new layout can only widen the
            // form, never narrow it.
            int width = Width - UccSkinManager.UpScale(2);
            foreach (var ip in m_infoPanels)
            {
                height += ip.Height + UccSkinManager.UpScale(1);
                if (ip.Width > width)
                {
                    width = ip.Width;
                }
            }

            Height = height;
            Width = width + UccSkinManager.UpScale(2);

            int topPos = panelControlTitle.Height;
            foreach (var ip in m_infoPanels)
            {
                // Every panel gets the same width and sits one pixel in from the left, leaving the
                // frame colour visible on each side.
                ip.Width = width;
                ip.Location = new Point(1, topPos);
                topPos += ip.Height + UccSkinManager.UpScale(1);
            }
        }

        /// <summary>
        /// Add and store a new info line, setting the correct backcolor and textcolor.
        /// </summary>
        /// <returns>The info line panel on which controls can be placed.</returns>
        private DevExpress.XtraEditors.XtraPanel AddInfoPanel()
        {
            var infoPanel = new DevExpress.XtraEditors.XtraPanel();
            infoPanel.Appearance.BackColor = m_backgroundColor;
            infoPanel.Appearance.ForeColor = m_textColor;
            Controls.Add(infoPanel);
            infoPanel.MouseLeave += BlfTooltipEx_MouseLeave;
            m_infoPanels.Add(infoPanel);

            return infoPanel;
        }

        public string Title
        {
            get => labelControlTitle.Text;
            set => labelControlTitle.Text = value;
        }

        /// <summary>
        /// The size clamped here is the one set by the last AddCallInfos or AddRedirectionInfos, so
        /// content should be added before this call.
        /// </summary>
        public void ShowTooltip(Form parentForm, Point screenPos)
        {
            ApplySkin();
            SetScreenLocation(screenPos, parentForm.Bounds);
            Show(parentForm);
        }

        /// <summary>
        /// Moves the popup back inside the parent's bounds, leaving a margin at the bottom and
        /// right edges. Example with UpScale returning its argument: parent right edge 800, popup
        /// width 130 at X 700 gives 700 + 130 + 5 &gt; 800, so X becomes 800 - 130 - 10 = 660.
        /// </summary>
        private void SetScreenLocation(Point screenPos, Rectangle parentRect)
        {
            Rectangle objectBounds = new Rectangle(screenPos, Size);

            int parentTopBound = parentRect.Y;
            int parentLeftBound = parentRect.X;
            int parentBottomBound = parentRect.Y + parentRect.Height;
            int parentRightBound = parentRect.X + parentRect.Width;

            int offsetScaled10 = UccSkinManager.UpScale(10);
            int offsetScaled10_2 = UccSkinManager.UpScale(10);
            int offsetScaled10_3 = UccSkinManager.UpScale(5);


            if (objectBounds.Y < parentTopBound)
            {
                objectBounds.Y = parentTopBound;
            }
            if (objectBounds.Y + objectBounds.Height + offsetScaled10_3 > parentBottomBound)
            {
                objectBounds.Y = parentBottomBound - objectBounds.Height - offsetScaled10;
            }
            if (objectBounds.X < parentLeftBound)
            {
                objectBounds.X = parentLeftBound;
            }
            if (objectBounds.X + objectBounds.Width + offsetScaled10_3 > parentRightBound)
            {
                objectBounds.X = parentRightBound - objectBounds.Width - offsetScaled10_2;
            }

            Location = new Point(objectBounds.X, objectBounds.Y);
        }

        /// <summary>
        /// Lets the popup appear without taking focus from the parent form.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get => true;
        }

        /// <summary>
        /// Walks the calls with the same filter used to create the timer labels and stops early if
        /// there are fewer labels than matching calls.
        /// </summary>
        private void timerCallDuration_Tick(object sender, EventArgs e)
        {
            int addedInfoPanels = 0;
            if (m_callInfos == null)
                return;
            foreach (var ci in m_callInfos)
            {
                if (ci.Duration != 0 && ci.State == UccCallInfoState.Active)
                {
                    if (addedInfoPanels >= m_timerLabels.Count)
                        return;
                    var lc = m_timerLabels[addedInfoPanels];
                    ++addedInfoPanels;
                    var duration = DateTime.Now - ci.StartTime;
                    lc.Text = duration.ToString(duration.Hours == 0 ? "mm\\:ss" : "h\\:mm\\:ss");
                }
            }
        }

        /// <summary>
        /// Stops the timer so no tick runs against a closed form.
        /// </summary>
        private void WidgetTooltipEx_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerCallDuration.Stop();
        }

        /// <summary>
        /// Lays out again at load time so the size is correct on the first show.
        /// </summary>
        private void BlfTooltipEx_Load(object sender, EventArgs e)
        {
            CalculateLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: the title panel and label forward clicks and mouse leave to the parent
        /// field like the info lines do, and the timer ticks once per second.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panelControlTitle = new DevExpress.XtraEditors.PanelControl();
            labelControlTitle = new DevExpress.XtraEditors.LabelControl();
            timerCallDuration = new Timer(components);
            ((ISupportInitialize)panelControlTitle).BeginInit();
            panelControlTitle.SuspendLayout();
            SuspendLayout();
            // 
            // panelControlTitle
            // 
            panelControlTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelControlTitle.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControlTitle.Controls.Add(labelControlTitle);
            panelControlTitle.Location = new Point(0, 0);
            panelControlTitle.Margin = new Padding(0);
            panelControlTitle.Name = "panelControlTitle";
            panelControlTitle.Size = new Size(128, 14);
            panelControlTitle.TabIndex = 0;
            panelControlTitle.MouseClick += BlfTooltipEx_MouseClick;
            panelControlTitle.MouseLeave += BlfTooltipEx_MouseLeave;
            // 
            // labelControlTitle
            // 
            labelControlTitle.Location = new Point(3, 0);
            labelControlTitle.Margin = new Padding(0);
            labelControlTitle.Name = "labelControlTitle";
            labelControlTitle.Size = new Size(20, 13);
            labelControlTitle.TabIndex = 0;
            labelControlTitle.Text = "Title";
            labelControlTitle.MouseClick += BlfTooltipEx_MouseClick;
            labelControlTitle.MouseLeave += BlfTooltipEx_MouseLeave;
            // 
            // timerCallDuration
            // 
            timerCallDuration.Interval = 1000;
            timerCallDuration.Tick += timerCallDuration_Tick;
            // 
            // BlfTooltipEx
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(128, 29);
            ControlBox = false;
            Controls.Add(panelControlTitle);
            FormBorderStyle = FormBorderStyle.None;
            Name = "BlfTooltipEx";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "WidgetTooltipEx";
            FormClosing += WidgetTooltipEx_FormClosing;
            Load += BlfTooltipEx_Load;
            MouseClick += BlfTooltipEx_MouseClick;
            MouseLeave += BlfTooltipEx_MouseLeave;
            ((ISupportInitialize)panelControlTitle).EndInit();
            panelControlTitle.ResumeLayout(false);
            panelControlTitle.PerformLayout();
            ResumeLayout(false);
        }
    }
}
