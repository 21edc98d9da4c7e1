/*
 * Shows a list of phone entries as child WidgetFmcPhone rows stacked in a flow panel inside a
 * scrollable control, under a header strip and beside an add button. On load it applies the skin
 * and shows the phones cached on the server connection. ShowFmcPhones reconciles the existing rows
 * with a new list, adding rows for unmatched phones and removing rows whose nonzero id has gone.
 * The flow panel's width follows the scrollable control's client width, and its height is set to
 * the total height of its rows so the outer control does the scrolling. Row backgrounds alternate
 * between the odd and even skin formats by position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using UccAPI;
using UccWrapper;

namespace UcClient
{
    public partial class WidgetFmcPhoneList : DevExpress.XtraEditors.XtraUserControl, InterfaceWidget
    {
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly UccServerConnection m_serverConnection;
        private readonly BarManager m_barManager;
        private FormMain m_mainForm;
        /// <summary>
        /// Last client width seen for the flow panel; it starts at 0, so the first real width
        /// triggers header and row resizing.
        /// </summary>
        private int m_flowLayoutPanelWidth;

        /// <summary>
        /// Set here and re-read by ApplySkin; ApplyRowFormat takes its odd and even background
        /// colours from these.
        /// </summary>
        private UccSkinFormat m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");
        private UccSkinFormat m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
        private UccSkinFormat m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
        private UccSkinFormat m_griddLinesFormatFormat = UccSkinManager.GetFormat("Tables", "GridLines");

        public WidgetFmcPhoneList(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm)
        {
            m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;

            // The size handlers are attached after InitializeComponent because the controls exist
            // only from then on.
            InitializeComponent();


            xtraScrollableControlFmcPhones.ClientSizeChanged += XtraScrollableControlFmcPhones_ClientSizeChanged;
            flowLayoutPanelFmcPhones.ClientSizeChanged += FlowLayoutPanelFmcPhones_ClientSizeChanged;
        }

        private void WidgetIFmc_Load(object sender, EventArgs e)
        {
            // The skin is applied first so that rows created by ShowFmcPhones get the current
            // formats.
            ApplySkin();
            ShowFmcPhones(m_serverConnection.FmcPhones.GetCachedFmcPhones());
        }

        public WidgetTypes WidgetType
        {
            get
            {
                return WidgetTypes.WidgetIFmc;
            }
        }

        public void ApplySkin()
        {
            m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");
            m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
            m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
            m_griddLinesFormatFormat = UccSkinManager.GetFormat("Tables", "GridLines");

            panelControlCaption.Appearance.BackColor = m_headerFormat.BackColor;
            labelControlCallNumber.Appearance.ForeColor = m_headerFormat.ForeColor;
            labelControlActive.Appearance.ForeColor = m_headerFormat.ForeColor;

            xtraScrollableControlFmcPhones.BackColor = BackColor;
            // Each row has a 1-pixel bottom margin, so this colour shows between rows as a grid
            // line.
            flowLayoutPanelFmcPhones.BackColor = m_griddLinesFormatFormat.BorderColor;
            foreach (Control control in flowLayoutPanelFmcPhones.Controls)
            {
                (control as WidgetFmcPhone)?.ApplySkin();
            }

            // This also calls ApplySkin on each row again after setting its row colour.
            ApplyRowFormats();
        }

        public Image GetPanelIcon()
        {
            return ImageUtils.EnlargeCanvas(UccSkinManager.RenderSvg("Panels", "window_option_ifmc.svg", UccSkinManager.UpScaleSize(44, 22, true), false), UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        public string GetPanelTitle()
        {
            return UccUtils.GetString("TitleIFmcPanel");
        }

        public void OnUccEvent(UccEventBase uccEvent)
        {
        }

        internal void ShowFmcPhones(List<UccFmcPhone> fmcPhones)
        {
            // The button state is refreshed even when the list is null; a null list changes
            // nothing else.
            simpleButtonAddFmcPhone.Enabled = m_serverConnection.IsPermissionGranted("ifmc_edit");

            if (fmcPhones == null)
            {
                return;
            }

            Dictionary<int, WidgetFmcPhone> fmcIdToWidgetFmcPhoneMap = new Dictionary<int, WidgetFmcPhone>();
            Dictionary<string, WidgetFmcPhone> fmcPhoneNumberToWidgetFmcPhoneMap = new Dictionary<string, WidgetFmcPhone>();
            HashSet<int> displayedIds = new HashSet<int>();

            WidgetFmcPhone widgetFmcPhoneWithUnsetNumber = null;

            // Indexes the current rows: saved rows (nonzero FmcId) by id, every row with a number
            // by number, and an unsaved row with a number as the one reuse candidate. Where
            // several rows share a number, or several unsaved rows exist, the last one wins.
            foreach (Control control in flowLayoutPanelFmcPhones.Controls)
            {
                WidgetFmcPhone widgetFmcPhone = (WidgetFmcPhone)control;
                if (widgetFmcPhone != null)
                {
                    if (widgetFmcPhone.FmcPhone.FmcId != 0)
                    {
                        fmcIdToWidgetFmcPhoneMap[widgetFmcPhone.FmcPhone.FmcId] = widgetFmcPhone;
                    }
                    else if (!String.IsNullOrEmpty(widgetFmcPhone.FmcPhone.Number))
                    {
                        widgetFmcPhoneWithUnsetNumber = widgetFmcPhone;
                    }

                    if (!String.IsNullOrEmpty(widgetFmcPhone.FmcPhone.Number))
                    {
                        fmcPhoneNumberToWidgetFmcPhoneMap[widgetFmcPhone.FmcPhone.Number] = widgetFmcPhone;
                    }
                }
            }

            bool isWidgetOdd = true;
            bool requiresUpdateOfWidgetFormats = false;
            // Matching order is id, then number, then the unsaved candidate, else a new row.
            // Example: rows {id 5, "100"} and {id 0, "200"}, new list [{id 5}, {id 7, "300"}]; id
            // 5 matches by id, id 7 matches neither map, "200" is absent from the list, so the
            // unsaved row takes phone 7 and no row is added.
            foreach (var fmcPhone in fmcPhones)
            {
                displayedIds.Add(fmcPhone.FmcId);
                WidgetFmcPhone widgetFmcPhone;
                if (fmcIdToWidgetFmcPhoneMap.TryGetValue(fmcPhone.FmcId, out widgetFmcPhone))
                {
                    widgetFmcPhone.FmcPhone = fmcPhone;
                }
                else if (fmcPhoneNumberToWidgetFmcPhoneMap.TryGetValue(fmcPhone.Number, out widgetFmcPhone))
                {
                    widgetFmcPhone.FmcPhone = fmcPhone;
                }
                else if (widgetFmcPhoneWithUnsetNumber != null && !fmcPhones.Exists(p => p.Number == widgetFmcPhoneWithUnsetNumber.FmcPhone.Number))
                {
                    widgetFmcPhoneWithUnsetNumber.FmcPhone = fmcPhone;
                    widgetFmcPhoneWithUnsetNumber = null;
                }
                else
                {
                    requiresUpdateOfWidgetFormats = true;
                    // The parity passed here only gives a first colour; setting the flag makes
                    // ApplyRowFormats recolour every row by position at the end.
                    AddFmcPhoneWidget(fmcPhone, isWidgetOdd);
                    isWidgetOdd = !isWidgetOdd;
                }
            }

            // Ids are gathered first because removing entries from the dictionary while
            // enumerating its Keys would throw.
            List<int> widgetsToHide = new List<int>();
            foreach (int widgetId in fmcIdToWidgetFmcPhoneMap.Keys)
            {
                if (!displayedIds.Contains(widgetId))
                {
                    widgetsToHide.Add(widgetId);
                }
            }

            foreach (int widgetId in widgetsToHide)
            {
                WidgetFmcPhone widgetFmcPhone;
                if (fmcIdToWidgetFmcPhoneMap.TryGetValue(widgetId, out widgetFmcPhone))
                {
                    flowLayoutPanelFmcPhones.Controls.Remove(widgetFmcPhone);
                    fmcIdToWidgetFmcPhoneMap.Remove(widgetId);
                    requiresUpdateOfWidgetFormats = true;
                }
            }

            AdjustFlowLayoutPanelHeight();

            if (!requiresUpdateOfWidgetFormats)
            {
                return;
            }

            ApplyRowFormats();
        }

        /// <summary>
        /// Each new row takes the panel's current client width and has a 1-pixel bottom margin; the
        /// edit permission is checked again for every row.
        /// </summary>
        private void AddFmcPhoneWidget(UccFmcPhone uccFmcPhone, bool isOddRow)
        {

            bool hasIFmcEditPermissions = m_serverConnection.IsPermissionGranted("ifmc_edit");

            WidgetFmcPhone widgetFmcPhone = new WidgetFmcPhone(uccFmcPhone, m_serverConnection, hasIFmcEditPermissions)
            {
                Margin = new Padding(0, 0, 0, 1),
                Width = flowLayoutPanelFmcPhones.ClientRectangle.Width
            };

            flowLayoutPanelFmcPhones.Controls.Add(widgetFmcPhone);

            // These subscriptions keep the panel height and row colours correct when a row
            // expands, collapses or is deleted.
            widgetFmcPhone.ExpandStateChanged += WidgetFmcPhone_ExpandStateChanged;
            widgetFmcPhone.UccFmcPhoneDeletedByUser += WidgetFmcPhone_UccFmcPhoneDeletedByUser;
            ApplyRowFormat(widgetFmcPhone, isOddRow);
        }

        /// <summary>
        /// An empty list removes every row with a nonzero id; rows with id 0 are not in the id map
        /// and stay.
        /// </summary>
        internal void ClearDisplayedFmcPhones()
        {
            ShowFmcPhones(new List<UccFmcPhone>());
        }

        internal void ForceSavingOfDelayedFmcPhoneChanges()
        {
            foreach (Control control in flowLayoutPanelFmcPhones.Controls)
            {
                (control as WidgetFmcPhone)?.ForceSavingOfDelayedFmcPhoneChanges();
            }
        }

        /// <summary>
        /// Removes the row and then recolours and resizes, so the alternating colours and the panel
        /// height match the remaining rows.
        /// </summary>
        private void WidgetFmcPhone_UccFmcPhoneDeletedByUser(object sender, EventArgs e)
        {
            WidgetFmcPhone widgetFmcPhone = sender as WidgetFmcPhone;
            if (widgetFmcPhone == null)
            {
                return;
            }

            UccFmcPhone uccFmcPhone = widgetFmcPhone?.FmcPhone;

            flowLayoutPanelFmcPhones.Controls.Remove(widgetFmcPhone);

            ApplyRowFormats();
            AdjustFlowLayoutPanelHeight();
        }

        private void WidgetFmcPhone_ExpandStateChanged(object sender, EventArgs e)
        {
            AdjustFlowLayoutPanelHeight();
        }

        private void simpleButtonAddFmcPhone_Click(object sender, EventArgs e)
        {
            if (!m_serverConnection.IsPermissionGranted("ifmc_edit"))
            {
                return;
            }

            // Pending edits on existing rows are flushed before a blank entry is added.
            ForceSavingOfDelayedFmcPhoneChanges();

            UccFmcPhone uccFmcPhone = new UccFmcPhone();
            // The odd flag is overwritten at once by ApplyRowFormats, which colours the new last
            // row by its position.
            AddFmcPhoneWidget(uccFmcPhone, false);
            ApplyRowFormats();
            AdjustFlowLayoutPanelHeight();
        }

        /// <summary>
        /// Keeping the flow panel at the client width means a vertical scrollbar narrows the rows
        /// rather than showing a horizontal one; the width change then raises the flow panel's own
        /// ClientSizeChanged.
        /// </summary>
        private void XtraScrollableControlFmcPhones_ClientSizeChanged(object sender, EventArgs e)
        {
            flowLayoutPanelFmcPhones.Width = xtraScrollableControlFmcPhones.ClientRectangle.Width;
        }

        private void FlowLayoutPanelFmcPhones_ClientSizeChanged(object sender, EventArgs e)
        {
            int newWidth = flowLayoutPanelFmcPhones.ClientRectangle.Width;
            // Height changes made by AdjustFlowLayoutPanelHeight also raise this event; the check
            // skips them when the width is unchanged.
            if (newWidth == m_flowLayoutPanelWidth)
            {
                return;
            }

            m_flowLayoutPanelWidth = newWidth;
            // Keeps the header label 30 pixels in from the right edge of the rows, e.g. width 400
            // and label width 60 give x = 310.
            labelControlActive.Location = new Point(m_flowLayoutPanelWidth - labelControlActive.Width - 30, labelControlActive.Location.Y);

            AdjustFmcPhoneControlsWidth();
        }

        public void CalculateLayout()
        {
        }

        private void AdjustFmcPhoneControlsWidth()
        {
            foreach (Control control in flowLayoutPanelFmcPhones.Controls)
            {
                control.Width = flowLayoutPanelFmcPhones.ClientRectangle.Width;
            }
        }

        /// <summary>
        /// Sums each row's height plus its top and bottom margins, e.g. rows of 40 and 120 with a
        /// 1-pixel bottom margin give 41 + 121 = 162.
        /// </summary>
        private void AdjustFlowLayoutPanelHeight()
        {
            int newHeight = 0;

            foreach (Control control in flowLayoutPanelFmcPhones.Controls)
            {
                newHeight += control.Height + control.Margin.Top + control.Margin.Bottom;
            }

            flowLayoutPanelFmcPhones.Height = newHeight;
        }

        /// <summary>
        /// The first WidgetFmcPhone child is odd and parity flips per row, so colours always follow
        /// the current order.
        /// </summary>
        private void ApplyRowFormats()
        {
            bool isOddRow = true;

            foreach (Control control in flowLayoutPanelFmcPhones.Controls)
            {
                WidgetFmcPhone widgetFmcPhone = control as WidgetFmcPhone;
                if (widgetFmcPhone != null)
                {
                    ApplyRowFormat(widgetFmcPhone, isOddRow);
                    isOddRow = !isOddRow;
                }
            }
        }

        private void ApplyRowFormat(WidgetFmcPhone widgetFmcPhone, bool isOddRow)
        {
            widgetFmcPhone.Appearance.BackColor = isOddRow ? m_oddRowFormat.BackColor : m_evenRowFormat.BackColor;
            widgetFmcPhone.ApplySkin();
        }

        /// <summary>
        /// When the list becomes visible and holds exactly one row that is collapsed, that row is
        /// expanded.
        /// </summary>
        private void WidgetFmcPhoneList_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
            {
                return;
            }

            bool isExpanded = false;
            int widgetCount = 0;
            WidgetFmcPhone lastWidget = null;

            // The loop stops at the first expanded row, so widgetCount counts only up to it;
            // lastWidget holds the first row found.
            foreach (Control control in flowLayoutPanelFmcPhones.Controls)
            {
                WidgetFmcPhone widgetFmcPhone = control as WidgetFmcPhone;
                if (widgetFmcPhone != null)
                {
                    if (lastWidget == null)
                    {
                        lastWidget = widgetFmcPhone;
                    }

                    widgetCount += 1;

                    if (!widgetFmcPhone.IsCollapsed)
                    {
                        isExpanded = true;
                        break;
                    }
                }
            }

            // Two or more rows, an expanded row or no rows at all each leave the rows unchanged.
            if (widgetCount > 1)
            {
                return;
            }

            if (isExpanded)
            {
                return;
            }

            if (lastWidget == null)
            {
                return;
            }

            lastWidget.IsCollapsed = false;
        }
    }
}
