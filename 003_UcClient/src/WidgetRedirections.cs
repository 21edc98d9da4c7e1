/*
 * Shows the connection's redirect settings as one editable row per setting, filtered by the
 * selected tab (always, busy or timeout), with a hand-painted column header above a scrollable
 * list. Load applies the skin, sizes the list, restores the saved tab and fills the rows.
 * ShowRedirectionsForSelectedTab filters and sorts m_redirections. If the rows on screen still
 * line up with the new list, it only swaps their data; otherwise it disposes them and builds new
 * ones. When the user edits a row, its RedirectionChanged event is forwarded to the server
 * connection, and resize events rerun CalculateLayout to choose between fitting the rows and
 * scrolling horizontally.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using UccAPI;
using DevExpress.XtraBars;
using NLog;

namespace UcClient
{
    public class WidgetRedirections : XtraUserControl, InterfaceWidget
    {

        /// <summary>
        /// Set here so the header can paint before ApplySkin runs; ApplySkin reads both formats
        /// again so a skin change takes effect.
        /// </summary>
        private UccSkinFormat m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");
        private UccSkinFormat m_formatGridLines = UccSkinManager.GetFormat("Tables", "GridLines");

        private UccServerConnection m_serverConnection = null;
        private DevExpress.XtraBars.BarManager m_barManager = null;
        private FormMain m_mainForm = null;
        private List<UccRedirectSetting> m_redirections = null;
        /// <summary>
        /// Stays false until Load has restored the saved tab, so tab changes made during loading
        /// are not written back to the settings.
        /// </summary>
        private bool m_appliedLastSelection = false;

        /// <summary>
        /// Null until ApplySkin creates it; the header paint draws lines but skips the column
        /// titles while it is null.
        /// </summary>
        private Font m_fontHeader = null;

        /// <summary>
        /// Widest text extent among the current rows, recomputed by SetMinWidth on each
        /// CalculateLayout.
        /// </summary>
        private int _minWidth;
		/// <summary>
		/// Header column x positions, scaled like the rest of the skin; the voicemail and target
		/// columns are shifted left on tabs without a timeout column.
		/// </summary>
		private readonly int m_offsetColumnCalledNumber = UccSkinManager.UpScale(44);
        private readonly int m_offsetColumnTimeout = UccSkinManager.UpScale(176);
		private readonly int m_offsetColumnVoicemail = UccSkinManager.UpScale(257);
        private readonly int m_offsetColumnTargetNumber = UccSkinManager.UpScale(429);

		private readonly int _offsetText = UccSkinManager.UpScale(2);

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.Utils.DefaultToolTipController defaultToolTipController;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControlRedirections;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelRedirections;
        private DevExpress.XtraEditors.PanelControl panelControlTableHeader;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private DevExpress.XtraEditors.PanelControl panelControlWidgetBackground;

        public WidgetRedirections(UccServerConnection serverConnection, DevExpress.XtraBars.BarManager barManager, FormMain mainForm)
        {
            m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;
            // Starts from the connection's cached settings, so the first display needs no
            // ShowRedirections call.
            m_redirections = m_serverConnection.Redirections.GetCachedRedirectSettings();

            InitializeComponent();

            // The selected tab index is later cast straight to UccRedirectSettingType, so this
            // page order must match that enum's values.
            xtraTabControl.TabPages.Add(UccUtils.GetString("RedirectionsTabAlways"));
            xtraTabControl.TabPages.Add(UccUtils.GetString("RedirectionsTabBusy"));
            xtraTabControl.TabPages.Add(UccUtils.GetString("RedirectionsTabTimeout"));
        }

        private void WidgetRedirections_Load(object sender, EventArgs e)
        {
            ApplySkin();

            // do not show scroll bars:
            flowLayoutPanelRedirections.Location = new System.Drawing.Point(0, 0);
            // No rows exist yet at this point, so _minWidth is 0 and the list simply takes the
            // scroll area's client width.
            CalculateLayout();

            // If this changes the page, the SelectedPageChanged handler runs while
            // m_appliedLastSelection is still false, so the stored index is not overwritten.
            xtraTabControl.SelectedTabPageIndex = Properties.Settings.Default.RedirectionsListTabIndex;

            // hide the tab bar
            xtraTabControl.PaintStyleName = "MyCustomHiddenTabPages";

            // Called directly as well, because no page-change event fires when the saved index
            // equals the current one.
            ShowRedirectionsForSelectedTab();

            m_appliedLastSelection = true;
        }

        #region --- InterfaceWidget ---

        public WidgetTypes WidgetType
        {
            get
            {
                return WidgetTypes.WidgetRedirections;
            }
        }

        /// <summary>
        /// Widens the list beyond the visible area only when the text needs it. For example, with
        /// _minWidth 600 and a client width of 500, the panel and every row become 600 wide and the
        /// horizontal scroll bar is shown; with 400 the panel fills the 500-pixel client width and
        /// the bar is hidden.
        /// </summary>
        public void CalculateLayout()
        {
            SetMinWidth();
            int scrollControlWidth = xtraScrollableControlRedirections.ClientRectangle.Width;
            if (_minWidth <= scrollControlWidth)
            {
                flowLayoutPanelRedirections.Width
                    = xtraScrollableControlRedirections.ClientRectangle.Width;
                xtraScrollableControlRedirections.HorizontalScroll.Visible = false;
                AdjustItemsWidth(false);
            }
            else
            {
                flowLayoutPanelRedirections.Width = _minWidth;
                xtraScrollableControlRedirections.HorizontalScroll.Visible = true;
                AdjustItemsWidth(true);
            }
        }

        /// <summary>
        /// An empty list never matches a non-empty set of rows, so every row is removed and
        /// disposed.
        /// </summary>
        internal void ClearDisplayedRedirections()
        {
            var emptyRedirections = new List<UccRedirectSetting>();
            ShowRedirections(emptyRedirections);
        }

        public void ApplySkin()
        {
            m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");
            m_formatGridLines = UccSkinManager.GetFormat("Tables", "GridLines");
            flowLayoutPanelRedirections.BackColor = m_formatGridLines.BorderColor;
            m_fontHeader = new Font(m_headerFormat.Font, m_headerFormat.FontSize, m_headerFormat.FontUnit);

            // Each row is reskinned on its own; an exception in one row is swallowed so the
            // remaining rows still get the new skin.
            foreach (Control c in flowLayoutPanelRedirections.Controls)
            {
                WidgetRedirectionItem wri = c as WidgetRedirectionItem;
                if (wri != null)
                {
                    try
                    {
                        wri.ApplySkin();
                    }
                    catch(Exception)
                    {
                    }
                }
            }
        }

        public Image GetPanelIcon()
        {
            // Renders the panel's SVG icon at a scaled 44x22 and adds scaled padding on the right
            // side of the canvas.
            Image img = UccSkinManager.RenderSvg("Panels", "window_option_redirections.svg", UccSkinManager.UpScaleSize(44, 22), false);
            return ImageUtils.EnlargeCanvas(img, UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        public string GetPanelTitle()
        {
            return UccUtils.GetString("TitleRedirectionsPanel");
        }

        /// <summary>
        /// This widget ignores UCC events; its data changes only through ShowRedirections or user
        /// edits.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
        }

        #endregion

        #region --- event handlers for resizing and relocation ---

        private void xtraScrollableControlRedirections_ClientSizeChanged(object sender, EventArgs e)
        {
            // Rechecks whether the rows fit whenever the visible area is resized.
            CalculateLayout();
        }

        private void flowLayoutPanelRedirections_ClientSizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// With useMinWidth, every row gets the widest text extent; otherwise each row gets the
        /// panel's current width.
        /// </summary>
        private void AdjustItemsWidth(bool useMinWidth)
        {
            foreach (Control c in flowLayoutPanelRedirections.Controls)
            {
                c.Width = useMinWidth ? _minWidth : flowLayoutPanelRedirections.Width;
            }
        }

        /// <summary>
        /// Sets the panel height to the sum of all row heights plus their vertical margins. For
        /// example, three rows 24 high with the 1-pixel bottom margin give 3 × (24 + 0 + 1) = 75.
        /// </summary>
        private void AdjustFlowLayoutPanelHeight()
        {
            int height = 0;
            foreach (Control c in flowLayoutPanelRedirections.Controls)
            {
                height += c.Height + c.Margin.Top + c.Margin.Bottom;
            }
            flowLayoutPanelRedirections.Height = height;
        }

        #endregion

        #region --- tab control event handling ---

        private void xtraTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // The tab is always redrawn below; only persisting the index depends on loading having
            // finished.
            if (m_appliedLastSelection == true)
            {
                // set new list tab setting only if app is fully loaded to avoid oscillation of
                // widget location and size
                Properties.Settings.Default.RedirectionsListTabIndex = xtraTabControl.SelectedTabPageIndex;
            }
            ShowRedirectionsForSelectedTab();
        }

        // in theory this method could be private, but sometimes we might want to force pre-determined redirections
        public void ShowRedirections(List<UccRedirectSetting> redirections)
        {
            // Replaces the whole source list, then filters it for the current tab just as a tab
            // change would.
            m_redirections = redirections;
            ShowRedirectionsForSelectedTab();
        }

        private void ShowRedirectionsForSelectedTab()
        {
            // Header columns depend on the tab (the timeout column appears only there), so the
            // header is repainted on every refresh.
            panelControlTableHeader.Invalidate();

            bool updateExistingItems = false;
            List<UccRedirectSetting> selectedRedirections = new List<UccRedirectSetting>();

            // A null list or an index outside the enum range leaves the selection empty, which
            // clears the rows.
            if ((m_redirections != null) && (xtraTabControl.SelectedTabPageIndex >= 0) && (xtraTabControl.SelectedTabPageIndex <= (int)UccRedirectSettingType.Timeout))
            {
                var requestedRedirectionType = (UccRedirectSettingType)xtraTabControl.SelectedTabPageIndex;
                foreach (UccRedirectSetting redirection in m_redirections)
                {
                    if (redirection.RedirectType == requestedRedirectionType)
                    {
                        selectedRedirections.Add(redirection);
                    }
                }
            }

            // Sorting gives a stable order, so the index-by-index comparison with the existing
            // rows below is meaningful.
            selectedRedirections.Sort(new UccRedirectSettingComparer());

            // items are updated but not added or deleted
            if (selectedRedirections.Count == flowLayoutPanelRedirections.Controls.Count)
            {
                bool mismatchFound = false;
                for (int i = 0; i < selectedRedirections.Count; i++)
                {
                    WidgetRedirectionItem wri = flowLayoutPanelRedirections.Controls[i] as WidgetRedirectionItem;
                    if (wri == null)
                    {   // during integrity check we found a control item that is not a WidgetRedirectionItem instance, we cannot adjust the items
                        mismatchFound = true;
                        break;
                    }

                    if (wri.Redirection.RedirectType != selectedRedirections[i].RedirectType)
                    {   // redirection type does not match and should always match
                        mismatchFound = true;
                        break;
                    }

                    if (wri.Redirection.IsGroupRedirect != selectedRedirections[i].IsGroupRedirect)
                    {   // group redirection state does not match
                        mismatchFound = true;
                        break;
                    }

                    if (wri.Redirection.CalledNumber != selectedRedirections[i].CalledNumber)
                    {   // called number does not match, like "*6" in "*61234567890"
                        mismatchFound = true;
                        break;
                    }
                }
                // Reuse avoids recreating controls, which would lose focus and scroll state while
                // the same settings are refreshed.
                updateExistingItems = !mismatchFound;
            }

            if (updateExistingItems == true)
            {
                for (int i = 0; i < selectedRedirections.Count; i++)
                {
                    WidgetRedirectionItem wri = flowLayoutPanelRedirections.Controls[i] as WidgetRedirectionItem;
                    if (wri != null)
                    {
                        // The row receives the new setting object; how it updates its display is
                        // left to WidgetRedirectionItem.
                        wri.Redirection = selectedRedirections[i];
                    }
                }
            }
            else
            {   // remove and dispose all, then create new ones

                // remove all previous items
                List<Control> controlsToDispose = new List<Control>();
                // Handlers are detached and CleanUp called before disposal so a dying row cannot
                // send a change to the server.
                foreach (Control c in flowLayoutPanelRedirections.Controls)
                {
                    WidgetRedirectionItem wri = c as WidgetRedirectionItem;
                    if (wri != null)
                    {
                        wri.RedirectionChanged -= OnRedirectionChangedByUser;
                        wri.CleanUp();
                        controlsToDispose.Add(wri);
                    }
                }
                // Clear only removes the controls from the panel without disposing them, hence the
                // separate disposal loop; a failure while disposing one control does not stop the
                // rest.
                flowLayoutPanelRedirections.Controls.Clear();
                foreach (Control c in controlsToDispose)
                {
                    try 
                    {
                        if (c.IsDisposed) 
                        {
                            continue;
                        }
                        c.Dispose();
                    }
                    catch (Exception){}
                }
                controlsToDispose.Clear();

                // create new ones
                bool evenRow = false;
                foreach (UccRedirectSetting setting in selectedRedirections)
                {
                    // Every row shares the connection, bar manager, main form and this widget's
                    // error provider. The 1-pixel bottom margin leaves a gap through which the
                    // panel's grid-line background shows as a separator.
                    WidgetRedirectionItem wri = new WidgetRedirectionItem(m_serverConnection, m_barManager, m_mainForm, dxErrorProvider)
                    {
                        Padding = new Padding(0),
                        Margin = new Padding(0, 0, 0, 1),
                        Redirection = setting,
                        EvenRow = evenRow,
                        Width = flowLayoutPanelRedirections.Width
                    };

                    flowLayoutPanelRedirections.Controls.Add(wri);
                    evenRow = !evenRow;

                    // Subscribed only after the row is set up and added, so setting Redirection
                    // above does not reach the server.
                    wri.RedirectionChanged += OnRedirectionChangedByUser;

                }
            }

            // Height is fixed after the row set changes; rows are then stretched to the panel's
            // current width.
            AdjustFlowLayoutPanelHeight();
            AdjustItemsWidth(false);
        }

        /// <summary>
        /// The foreach casts every child to WidgetRedirectionItem, so the panel must hold only such
        /// rows. For each row, the last TextEdit child in Controls order that is not a ComboBoxEdit
        /// sets its extent as Left plus measured text width plus a scaled offset. The largest row
        /// extent becomes _minWidth, and with no rows it stays 0.
        /// </summary>
        private void SetMinWidth()
        {
            _minWidth = 0;
            foreach (WidgetRedirectionItem item in flowLayoutPanelRedirections.Controls)
            {
                int textWidth = 0;
                foreach (Control control in item.Controls)
                {
                    var textControl = control as TextEdit;
                    if (textControl != null && !(textControl is ComboBoxEdit))
                    {
                        var textSize = TextRenderer.MeasureText(textControl.Text, item.Font);
                        textWidth = textControl.Left + textSize.Width + UccSkinManager.UpScale(_offsetText);
                    }
                }

                if (_minWidth < textWidth)
                {
                    _minWidth = textWidth;
                }
            }
        }

        #endregion

        #region --- event handling for saving changed redirections ---

        private void OnRedirectionChangedByUser(object sender, EventArgs e)
        {
            // Any other EventArgs type is ignored, so only events carrying a setting reach the
            // server.
            RedirectionChangedArgs redirectionChangedArgs = e as RedirectionChangedArgs;
            if (redirectionChangedArgs == null)
            {   // wrong call?
                return;
            }
            // Each user edit is sent immediately as a single setting.
            m_serverConnection.SetRedirectSetting(redirectionChangedArgs.Redirection);
        }

        #endregion


        #region --- table header painting ---

        private void panelControlTableHeader_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Brush brushBackground = UccSkinManager.GetSolidColorBrush(m_headerFormat.BackColor);
                Brush brushText = UccSkinManager.GetSolidColorBrush(m_headerFormat.ForeColor);
                Pen penLines = UccSkinManager.GetSolidColorPen(m_headerFormat.BorderColor);
                // Only the invalidated clip area is refilled with the header background.
                e.Graphics.FillRectangle(brushBackground, e.ClipRectangle);

                // On tabs without a timeout column, the voicemail and target columns move left by
                // a scaled 62; with the unscaled numbers, 257 − 62 = 195 and 429 − 62 = 367.
                int xOffSet = xtraTabControl.SelectedTabPageIndex == (int)UccRedirectSettingType.Timeout
					? 0 : UccSkinManager.UpScale(62);

                // draw separator lines
                panelControlTableHeader_PaintSeparatorLine(m_offsetColumnCalledNumber, penLines, e);
                panelControlTableHeader_PaintSeparatorLine(m_offsetColumnVoicemail - xOffSet, penLines, e);
                panelControlTableHeader_PaintSeparatorLine(m_offsetColumnTargetNumber - xOffSet, penLines, e);

                if(xtraTabControl.SelectedTabPageIndex == (int)UccRedirectSettingType.Timeout)
                {
                    panelControlTableHeader_PaintSeparatorLine(m_offsetColumnTimeout, penLines, e);
                }
                // Draws the bottom border along the header's last pixel row.
                e.Graphics.DrawLine(penLines, new Point(0, panelControlTableHeader.Height - 1), new Point(panelControlTableHeader.ClientRectangle.Width, panelControlTableHeader.Height - 1));

                // Separators and border are already drawn, so before the first ApplySkin the
                // header shows its grid without titles.
                if (m_fontHeader == null)
                {
                    return;
                }

                // draw texts
                panelControlTableHeader_PaintText(m_offsetColumnCalledNumber + _offsetText, brushText, UccUtils.GetString("ColumnRedirectionsCalledNumber"), e);
                panelControlTableHeader_PaintText(m_offsetColumnVoicemail + _offsetText - xOffSet, brushText, UccUtils.GetString("ColumnRedirectionsVoicemailbox"), e);
                panelControlTableHeader_PaintText(m_offsetColumnTargetNumber + _offsetText - xOffSet, brushText, UccUtils.GetString("ColumnRedirectionsTargetNumber"), e);
                if (xtraTabControl.SelectedTabPageIndex == (int)UccRedirectSettingType.Timeout)
                {               
                    panelControlTableHeader_PaintText(m_offsetColumnTimeout + _offsetText, brushText, UccUtils.GetString("ColumnRedirectionsAfterXSec"), e);
                }
            }
            catch (Exception exc)
            {
                // Painting errors are logged rather than thrown, since an exception in a paint
                // handler would propagate out of the control's paint.
                m_logger.ErrorException("OnPaint", exc);
            }
        }

        private void panelControlTableHeader_PaintSeparatorLine(int x, Pen pen, PaintEventArgs e)
        {
            try
            {
                // Vertical separator from y = 1 down to the last pixel row, leaving the top row
                // clear.
                e.Graphics.DrawLine(pen, new Point(x, 1), new Point(x, panelControlTableHeader.Height - 1));
            }
            catch (Exception)
            {
            }
        }

        private void panelControlTableHeader_PaintText(int x, Brush brush, string text, PaintEventArgs e)
        {
            try
            {
                // Titles sit 5 pixels below the header top; drawing errors are swallowed so one
                // bad title does not stop the rest.
                e.Graphics.DrawString(text, m_fontHeader, brush, new PointF(x, 5));
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region --- designer ---

        protected override void Dispose(bool disposing)
        {
            // components holds the tooltip controller and error provider, so both are released
            // along with this control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.defaultToolTipController = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.xtraScrollableControlRedirections = new DevExpress.XtraEditors.XtraScrollableControl();
            this.flowLayoutPanelRedirections = new System.Windows.Forms.FlowLayoutPanel();
            this.panelControlTableHeader = new DevExpress.XtraEditors.PanelControl();
            this.panelControlWidgetBackground = new DevExpress.XtraEditors.PanelControl();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            this.xtraScrollableControlRedirections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTableHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).BeginInit();
            this.panelControlWidgetBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl.Location = new System.Drawing.Point(0, 8);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.Size = new System.Drawing.Size(768, 32);
            this.xtraTabControl.TabIndex = 4;
            this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
            // 
            // xtraScrollableControlRedirections
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.xtraScrollableControlRedirections, DevExpress.Utils.DefaultBoolean.Default);
            this.xtraScrollableControlRedirections.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraScrollableControlRedirections.Controls.Add(this.flowLayoutPanelRedirections);
            this.xtraScrollableControlRedirections.Location = new System.Drawing.Point(4, 66);
            this.xtraScrollableControlRedirections.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.xtraScrollableControlRedirections.Name = "xtraScrollableControlRedirections";
            this.xtraScrollableControlRedirections.Size = new System.Drawing.Size(761, 419);
            this.xtraScrollableControlRedirections.TabIndex = 5;
            this.xtraScrollableControlRedirections.ClientSizeChanged += new System.EventHandler(this.xtraScrollableControlRedirections_ClientSizeChanged);
            // 
            // flowLayoutPanelRedirections
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.flowLayoutPanelRedirections, DevExpress.Utils.DefaultBoolean.Default);
            this.flowLayoutPanelRedirections.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelRedirections.Name = "flowLayoutPanelRedirections";
            this.flowLayoutPanelRedirections.Size = new System.Drawing.Size(200, 100);
            this.flowLayoutPanelRedirections.TabIndex = 0;
            this.flowLayoutPanelRedirections.ClientSizeChanged += new System.EventHandler(this.flowLayoutPanelRedirections_ClientSizeChanged);
            // 
            // panelControlTableHeader
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.panelControlTableHeader, DevExpress.Utils.DefaultBoolean.Default);
            this.panelControlTableHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelControlTableHeader.Location = new System.Drawing.Point(4, 44);
            this.panelControlTableHeader.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.panelControlTableHeader.Name = "panelControlTableHeader";
            this.panelControlTableHeader.Size = new System.Drawing.Size(761, 22);
            this.panelControlTableHeader.TabIndex = 6;
            this.panelControlTableHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.panelControlTableHeader_Paint);
            // 
            // panelControlWidgetBackground
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.panelControlWidgetBackground, DevExpress.Utils.DefaultBoolean.Default);
            this.panelControlWidgetBackground.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControlWidgetBackground.Controls.Add(this.panelControlTableHeader);
            this.panelControlWidgetBackground.Controls.Add(this.xtraScrollableControlRedirections);
            this.panelControlWidgetBackground.Controls.Add(this.xtraTabControl);
            this.panelControlWidgetBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlWidgetBackground.Location = new System.Drawing.Point(0, 0);
            this.panelControlWidgetBackground.Name = "panelControlWidgetBackground";
            this.panelControlWidgetBackground.Size = new System.Drawing.Size(768, 485);
            this.panelControlWidgetBackground.TabIndex = 7;
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // WidgetRedirections
            // 
            this.defaultToolTipController.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControlWidgetBackground);
            this.Name = "WidgetRedirections";
            this.Size = new System.Drawing.Size(768, 485);
            this.Load += new System.EventHandler(this.WidgetRedirections_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            this.xtraScrollableControlRedirections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControlTableHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).EndInit();
            this.panelControlWidgetBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Shared by all instances; used to log header paint failures.
        /// </summary>
        private static NLog.Logger m_logger = LogManager.GetCurrentClassLogger();
    }
}
