/*
 * Shows a server-held addressbook as a paged, sortable, searchable grid with one tab per tag, and
 * lets the user call, e-mail, edit, create and delete contacts from it. Loading happens in two
 * asynchronous stages: once the REST client is connected (on Load or through the connect-result
 * event), ReloadAddressbook fetches the tags and OnTagsReceived rebuilds the tab pages on the main
 * form's thread. Tab changes, searches, paging, header sorting and resizing all lead to
 * RefreshSummaryTable, which requests one page of contact summaries. The reply comes back through
 * BeginInvoke and is rebuilt into a new DataTable whose last column holds the
 * UccAddressbookEntrySummary object; that table is then bound to the grid. The fields m_page,
 * m_pageSize, m_sortBy, m_ascending, m_currentTagFilter and m_currentSearchTerm are the shared
 * request state, and every trigger updates them before it refreshes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using UccAPI;
using NLog;


using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using System;
using IO.Swagger.Model;
using DevExpress.Utils;

namespace UcClient
{
	public class WidgetAddressbook : DevExpress.XtraEditors.XtraUserControl, InterfaceWidget
	{
		public static Logger m_logger = LogManager.GetCurrentClassLogger();

		// models the data that are stored and manipulated by the server and used by the UC client
		private readonly UccServerConnection    m_serverConnection      = null;
        /// <summary>
        /// Shared bar manager passed to every popup menu, submenu and menu item that DoShowMenu and
        /// AddPhoneNumberToSubMenu create.
        /// </summary>
        public BarManager                       m_barManager;
        /// <summary>
        /// Used to marshal server callbacks onto the main form's thread with BeginInvoke, to read
        /// TelephonyConnected when enabling call menu items, and as the owner handed to the contact
        /// dialog.
        /// </summary>
        private readonly FormMain               m_mainForm              = null;
        /// <summary>
        /// Mirrors the REST login state. ReloadAddressbook and RefreshSummaryTable send nothing
        /// while it is false. It is set from IsLoggedIn at construction and then from each
        /// connect-result event.
        /// </summary>
        private bool                            m_restClientConnected   = false;

        /// <summary>
        /// Tags from the last GetTagsAsync reply. OnTagsReceived replaces the list as a whole,
        /// using an empty list when the reply is missing, and UpdateTabPages reads it on the UI
        /// thread.
        /// </summary>
        private List<UccAddressbookTag>         m_tags = null;
		/// <summary>
		/// Together with m_tabToIdDictionary this is a two-way mapping between tag ID and tab page.
		/// UpdateTabPages fills both together and ClearAddressbook clears both together. The 'all
		/// folders' tab never gets an entry, so looking it up finds no tag and the request goes out
		/// with an empty tag filter.
		/// </summary>
		private readonly Dictionary<string, XtraTabPage> m_idToTabDictionary = new Dictionary<string, XtraTabPage>();
		public Dictionary<XtraTabPage, string>  m_tabToIdDictionary = new Dictionary<XtraTabPage, string>();

        // the currently opened contact dialog
        private VisualAddressbookEntry          m_visualAddressbookEntry;

        // colors of the pager buttons
        private Color                           m_disabledOverlayColor;
        private Color                           m_normalOverlayColor;
        private Color                           m_highlightOverlayColor;

        // for full table reloads, we reuse the same datatable and data source
        private System.Data.DataTable m_data = new DataTable();

        // variables that control the hover-action of UI-fields
        GridColumn prevColumn = null;
		/// <summary>
		/// currColumn and currRowHandle name the call cell under the mouse (null and -1 when there
		/// is none), and CustomDrawCell draws that cell with the highlighted icon. The prev pair
		/// remembers the last hovered cell so it can be repainted without the highlight.
		/// </summary>
		GridColumn currColumn = null;
		int prevRowHandle = -1;
		int currRowHandle = -1;

        // parameters affecting the portion of table to be loaded
        // must be read by server until we store current selection in the local settings
        private string                          m_sortBy = "familyname";
        /// <summary>
        /// Flipped when the header of the current sort column is clicked again, and reset to true
        /// when a different sortable column is clicked.
        /// </summary>
        private bool                            m_ascending = true;
        /// <summary>
        /// Number of rows requested per page. Load and CalculateLayout recompute it from the grid's
        /// visible height, and the result always lies between 1 and 40.
        /// </summary>
        private int                             m_pageSize = 20;
        /// <summary>
        /// Zero-based page index sent with each summary request. A tab change, a new search, a sort
        /// change or ClearAddressbook resets it to 0.
        /// </summary>
        private int                             m_page = 0;
        /// <summary>
        /// Phone-number attributes from the last accepted summary reply. In DoShowMenu, position i
        /// describes PhoneNumbers[i] of each contact and picks that number's icon.
        /// </summary>
        private List<UccAddressbookAttribute>   m_phoneNumberAttributes = null;
		/// <summary>
		/// Position of the e-mail attribute within SummaryValues, or -1 when the last accepted
		/// reply has no such column. DoShowMenu adds the send-mail item only when this index is
		/// within range for the contact.
		/// </summary>
		private int                             m_summaryAttributeEMailIndex = -1;
        /// <summary>
        /// Tag filter and search term of the latest request. HandleOnSummaryReceived drops any
        /// reply whose tag or term differs from these, so a slow reply to an older request cannot
        /// overwrite the grid.
        /// </summary>
        private string                          m_currentTagFilter = string.Empty;
        private string                          m_currentSearchTerm = string.Empty;
        

        // the current skin assigned to the widget
        private UccSkinFormat                   m_emptySpaceFormat  = UccSkinManager.GetFormat("Tables" , "TableEmptySpace");
		private UccSkinFormat                   m_evenRowFormat     = UccSkinManager.GetFormat("Tables" , "EvenRow");
		private UccSkinFormat                   m_oddRowFormat      = UccSkinManager.GetFormat("Tables" , "OddRow");
		private UccSkinFormat                   m_selectedRowFormat = UccSkinManager.GetFormat("Tables" , "SelectedRow");
		private UccSkinFormat                   m_headerFormat      = UccSkinManager.GetFormat("Tables" , "Header");
		private UccSkinFormat                   m_overlayFormat     = UccSkinManager.GetFormat("Addressbook" , "PanelButtons");
        private UccSkinFormat                   m_formatTooltip     = UccSkinManager.GetFormat("Common", "Tooltip");

        // icons used in the table
        private readonly Bitmap m_placeCallIcon                      = UccSkinManager.RenderSvg("Common", "icon_call.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccControlBackgroundColor, false);
        private readonly Bitmap m_placeCallIconMouseOver             = UccSkinManager.RenderSvg("Common", "icon_call.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccFillColorSelected, false);
        /// <summary>
        /// The 'many' icons mark contacts with more than one configured phone number. Each call
        /// icon is rendered once here at the scaled 16x16 size, whereas ApplySkin re-renders the
        /// pager icons on every skin change.
        /// </summary>
        private readonly Bitmap m_placeCallIconMultipleNumbers       = UccSkinManager.RenderSvg("Addressbook", "icon_call_many.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccControlBackgroundColor, false);
        private readonly Bitmap m_placeCallIconMultipleNumbersMouseOver = UccSkinManager.RenderSvg("Addressbook", "icon_call_many.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccFillColorSelected, false);

        /// <summary>
        /// Glyph size for popup menu items. Unlike the other icons, it is not passed through
        /// UpScaleSize.
        /// </summary>
        private Size   m_menuIconSize                = new Size(16, 16);

        // controls
        private System.ComponentModel.IContainer components = null;
        private XtraTabControl xtraTabControl;
        private ButtonEdit buttonEditAddressbookSearch;
        private System.Windows.Forms.Timer timerStartSearch;
        private GridControl gridControlAddressbook;
        private GridView gridViewAddressbook;
        private GridColumn columnPlaceCall;
        private PictBoxButton pictBoxButtonNextPage;
        private PictBoxButton pictBoxButtonPreviousPage;
        private PictBoxButton pictBoxButtonFirstPage;
        private PictBoxButton pictBoxButtonAddContact;
        private DefaultToolTipController defaultToolTipController;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private PanelControl panelControlWidgetBackground;

        /// <summary>
        /// InitializeComponent must create the controls before any handler is attached to them.
        /// IsLoggedIn is read after subscribing to connect results, so the flag starts from the
        /// login state at that moment and later changes arrive through the event.
        /// </summary>
        public WidgetAddressbook(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm)
		{
            m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;

			InitializeComponent();

            // connect to server
            m_serverConnection.RestApiWrapper.RestClientConnectResult += RestClientWrapperRestClientConnectResult;
            m_restClientConnected = m_serverConnection.RestApiWrapper.IsLoggedIn;

            // All three pager colors start as the control's fore color. ApplySkin later gives them
            // their skin values and re-renders each pager icon in its normal, mouse-over and
            // disabled variant.
            m_disabledOverlayColor = Appearance.ForeColor;
            m_normalOverlayColor = Appearance.ForeColor;
            m_highlightOverlayColor = Appearance.ForeColor;

            gridViewAddressbook.RowCellClick += gridViewAddressbook_RowCellClick;
            gridViewAddressbook.DoubleClick  += new EventHandler(gridViewAddressbook_DoubleClick);
            gridViewAddressbook.KeyUp += new KeyEventHandler(gridViewAddressbook_KeyUp);
            gridViewAddressbook.CustomDrawCell += new RowCellCustomDrawEventHandler(gridViewAddressbook_CustomDrawCell);
            gridViewAddressbook.MouseMove += new MouseEventHandler(gridViewAddressbook_MouseMove);
            gridViewAddressbook.MouseLeave += new EventHandler(gridViewAddressbook_MouseLeave);
            gridViewAddressbook.FocusedRowChanged += new FocusedRowChangedEventHandler(gridViewAddressbook_FocusedRowChanged);
            gridViewAddressbook.MouseDown += gridViewAddressbook_MouseDown;

            // start with defaults, they will be overridden later on
            columnPlaceCall.FieldName = "__UccContactSummary";
            // Binding the call column to the '__UccContactSummary' field makes its cell value the
            // whole UccAddressbookEntrySummary object. CustomDrawCell, the tooltip handler and the
            // click handlers read that object through GetRowCellValue.
            columnPlaceCall.Caption = " ";

			pictBoxButtonFirstPage.PictBoxButtonClicked += pictBoxButtonFirstPage_PictBoxButtonClicked;
			pictBoxButtonNextPage.PictBoxButtonClicked += pictBoxButtonNextPage_PictBoxButtonClicked;
			pictBoxButtonPreviousPage.PictBoxButtonClicked += pictBoxButtonPreviousPage_PictBoxButtonClicked;

			// We want tooltips for PlaceCall columns only for entries with more than one phonenumber.
			// Return an empty string for all other tooltips.
			defaultToolTipController.DefaultController.BeforeShow += DefaultController_BeforeShow;

			// The Disposed handler detaches from the server connection's event and from the
			// default tooltip controller, so neither keeps calling into a disposed widget.
			Disposed += WidgetAddressbook_Disposed;
		}

		private void WidgetAddressbook_Disposed(object sender, EventArgs e)
		{
			Disposed -= WidgetAddressbook_Disposed;

            m_serverConnection.RestApiWrapper.RestClientConnectResult -= RestClientWrapperRestClientConnectResult;

			defaultToolTipController.DefaultController.BeforeShow -= DefaultController_BeforeShow;
		}

		/// <summary>
		/// A tooltip whose text equals the type name 'UccAPI.UccAddressbookEntrySummary' is taken
		/// to belong to the call column. Its text is replaced by a localized call hint built from
		/// the hovered row's summary object.
		/// </summary>
		private void DefaultController_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
		{
			if (e.ToolTip == "UccAPI.UccAddressbookEntrySummary")
			{
				CellToolTipInfo tooltipInfo = (e.SelectedObject as GridToolTipInfo)?.Object as CellToolTipInfo;
				if (tooltipInfo != null)
				{
					UccAddressbookEntrySummary contactSummary = gridViewAddressbook.GetRowCellValue(tooltipInfo.RowHandle, tooltipInfo.Column) as UccAddressbookEntrySummary;
					if (contactSummary != null)
					{
						// The chosen format string gets the primary phone number as argument {0}.
						// Contacts with more than one configured number get the multiple-numbers
						// wording.
						string tooltipText = contactSummary.CountConfiguredPhoneNumbers > 1 ? UccUtils.GetString("TooltipAddressbookPlaceCallMultipleNumbers") : UccUtils.GetString("TooltipAddressbookPlaceCall");
						e.ToolTip = string.Format(tooltipText, contactSummary.PrimaryPhoneNumber);
					}
				}
			}
		}

		/// <summary>
		/// Runs for every connect attempt. On success ReloadAddressbook requests the tags again. On
		/// failure only the flag is cleared, which suppresses later reloads and refreshes until a
		/// successful connect.
		/// </summary>
		private void RestClientWrapperRestClientConnectResult(bool connected, Exception ex, int errorCode, string errorMessage)
        {
            m_restClientConnected = connected;
            if (! connected)
            {
                return;
            }

            ReloadAddressbook();
        }
        
		/// <summary>
		/// Sets the localized prompt and tooltips, then measures the page size now that the control
		/// is loaded. The page is reset to 0 before ReloadAddressbook starts the tag request.
		/// </summary>
		private void WidgedAddressbook_Load(object sender, EventArgs e)
		{
            buttonEditAddressbookSearch.Properties.NullValuePrompt = UccUtils.GetString("DisplayMessageSearchName");
            buttonEditAddressbookSearch.Properties.NullValuePromptShowForEmptyValue = true;

            pictBoxButtonFirstPage.SetTooltipText(UccUtils.GetString("TooltipAddressbookGotoFirstPage"));
            pictBoxButtonPreviousPage.SetTooltipText(UccUtils.GetString("TooltipAddressbookGotoPreviousPage"));
            pictBoxButtonNextPage.SetTooltipText(UccUtils.GetString("TooltipAddressbookGotoNextPage"));
            pictBoxButtonAddContact.SetTooltipText(UccUtils.GetString("TooltipAddressbookAddNewContact"));

            xtraTabControl.PaintStyleName = "MyCustomHiddenTabPages";

            ApplySkin();
            m_pageSize = CalculatePageSize();
            m_page = 0;
            
            ReloadAddressbook();
        }

        /// <summary>
        /// Called after HandleOnSummaryReceived rebuilds the grid columns. The row height and the
        /// fixed call-column width are scaled from 23 and 30 pixels. A width saved in the settings
        /// is applied to each of the first three columns only when it is nonzero; a zero leaves
        /// that column's current width.
        /// </summary>
        internal void SetColumnWidths()
        {
            // get the generic skin dimensions
            gridViewAddressbook.RowHeight = UccSkinManager.UpScale(23, true);

            // the place call column has a fixed width, it depends only on the button size
            columnPlaceCall.MaxWidth = columnPlaceCall.MinWidth = columnPlaceCall.Width = UccSkinManager.UpScale(30, true);

            // we keep the dynamic, but need to override the default value at first start if there are at least columns defined
            if (gridViewAddressbook.Columns.Count <= 3)
            {
                return;
            }

            // With more than three columns there are at least two summary columns, followed by the
            // phone and call columns. So index 0 and 1 are summary columns, and index 2 is either
            // the third summary column or the phone column when there are only two.
            if (Properties.Settings.Default.ColumnWidthAddressbookLastName != 0)
            {
                gridViewAddressbook.Columns[0].Width = Properties.Settings.Default.ColumnWidthAddressbookLastName;
            }

            if (Properties.Settings.Default.ColumnWidthAddressbookFirstName != 0)
            {
                gridViewAddressbook.Columns[1].Width = Properties.Settings.Default.ColumnWidthAddressbookFirstName;
            }

            if (Properties.Settings.Default.ColumnWidthAddressbookThirdColumn != 0)
            {
                gridViewAddressbook.Columns[2].Width = Properties.Settings.Default.ColumnWidthAddressbookThirdColumn;
            }

            
        }

        /// <summary>
        /// Copies the current widths of the first three columns into the settings, under the same
        /// column-count guard as SetColumnWidths. It only sets the values and does not save the
        /// settings.
        /// </summary>
        internal void GetColumnWidths()
        {
            if (gridViewAddressbook.Columns.Count <= 3)
            {
                return;
            }

            Properties.Settings.Default.ColumnWidthAddressbookLastName = gridViewAddressbook.Columns[0].Width;
            Properties.Settings.Default.ColumnWidthAddressbookFirstName = gridViewAddressbook.Columns[1].Width;
			Properties.Settings.Default.ColumnWidthAddressbookThirdColumn = gridViewAddressbook.Columns[2].Width;
		}

		public WidgetTypes WidgetType
		{
            get { return WidgetTypes.WidgetAddressbook; }
		}

        /// <summary>
        /// The row count is the client height divided by the row height, minus one row; for
        /// example, a 460 px client area with 23 px rows gives 460 / 23 - 1 = 19. It returns 20
        /// when the row height is 0 (avoiding a division by zero), when no GridViewInfo is
        /// available, or when the result is not positive. Results above 40 are capped at 40.
        /// </summary>
        private int CalculatePageSize()
        {
            if (gridViewAddressbook.RowHeight == 0)
            {
                return 20;
            }

            if (!(gridViewAddressbook.GetViewInfo() is GridViewInfo viewInfo))
            {
                return 20;
            }

            int heightForRows = viewInfo.ViewRects.Client.Height;
            int pageSize = heightForRows / gridViewAddressbook.RowHeight - 1;
            if (pageSize <= 0)
            {
                return 20;
            }

            if (pageSize > 40)
            {
                return 40;
            }

            return pageSize;
        }

        /// <summary>
        /// Runs only while the widget is visible, and sends no request when the measured page size
        /// is unchanged. Otherwise it keeps the first visible row roughly in place and reloads the
        /// page.
        /// </summary>
        public void CalculateLayout()
        {
            if (! Visible)
            {
                return;
            }

            int newPageSize = CalculatePageSize();
            if (newPageSize == m_pageSize)
            {
                return;
            }

            // The new page is the index of the old first row divided by the new size, rounded
            // down. For example, page 3 with 20 rows starts at row 60, which becomes page 60 / 15
            // = 4 with 15 rows per page.
            int newPage = (m_page * m_pageSize) / newPageSize;

            m_pageSize = newPageSize;
            m_page = newPage;
            RefreshSummaryTable();
        }

		/// <summary>
		/// Re-reads every format so that a skin change takes effect, then copies the colors into
		/// the grid appearances. The focused, selected and hide-selection rows all share the
		/// selected-row format. The four pager buttons are then re-rendered in their normal,
		/// mouse-over and disabled colors.
		/// </summary>
		public void ApplySkin()
		{
            m_emptySpaceFormat    = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
            m_evenRowFormat       = UccSkinManager.GetFormat("Tables", "EvenRow");
            m_oddRowFormat        = UccSkinManager.GetFormat("Tables", "OddRow");
            m_selectedRowFormat   = UccSkinManager.GetFormat("Tables", "SelectedRow");
            m_headerFormat        = UccSkinManager.GetFormat("Tables", "Header");
            m_overlayFormat       = UccSkinManager.GetFormat("Addressbook", "PanelButtons");
            m_formatTooltip       = UccSkinManager.GetFormat("Common", "Tooltip");

            gridViewAddressbook.Appearance.Empty.BackColor = m_emptySpaceFormat.BackColor;
            gridViewAddressbook.Appearance.EvenRow.BackColor = m_evenRowFormat.BackColor;
            gridViewAddressbook.Appearance.OddRow.BackColor = m_oddRowFormat.BackColor;
            gridViewAddressbook.Appearance.FocusedRow.BackColor = m_selectedRowFormat.BackColor;
            gridViewAddressbook.Appearance.HideSelectionRow.BackColor = m_selectedRowFormat.BackColor;
            gridViewAddressbook.Appearance.SelectedRow.BackColor = m_selectedRowFormat.BackColor;
            gridViewAddressbook.Appearance.HeaderPanel.ForeColor = m_headerFormat.ForeColor;
            gridViewAddressbook.Appearance.EvenRow.ForeColor = m_evenRowFormat.ForeColor;
            gridViewAddressbook.Appearance.OddRow.ForeColor = m_oddRowFormat.ForeColor;
            gridViewAddressbook.Appearance.FocusedRow.ForeColor = m_selectedRowFormat.ForeColor;
            gridViewAddressbook.Appearance.HideSelectionRow.ForeColor = m_selectedRowFormat.ForeColor;
            gridViewAddressbook.Appearance.SelectedRow.ForeColor = m_selectedRowFormat.ForeColor;

            m_highlightOverlayColor = m_overlayFormat.HighLightColor;
            m_normalOverlayColor = m_overlayFormat.ForeColor;
            m_disabledOverlayColor = m_overlayFormat.DisabledColor;

            Size iconSize = UccSkinManager.UpScaleSize(16, 16, true);
            pictBoxButtonFirstPage.RegularImage    = UccSkinManager.RenderSvg("Addressbook", "but_first_page.svg", iconSize, m_normalOverlayColor, false);
            pictBoxButtonFirstPage.MouseOverImage  = UccSkinManager.RenderSvg("Addressbook", "but_first_page.svg", iconSize, m_highlightOverlayColor, false);
            pictBoxButtonFirstPage.DisabledImage   = UccSkinManager.RenderSvg("Addressbook", "but_first_page.svg", iconSize, m_disabledOverlayColor, false);
            pictBoxButtonNextPage.RegularImage     = UccSkinManager.RenderSvg("Addressbook", "but_next_page.svg", iconSize, m_normalOverlayColor, false);
            pictBoxButtonNextPage.MouseOverImage   = UccSkinManager.RenderSvg("Addressbook", "but_next_page.svg", iconSize, m_highlightOverlayColor, false);
            pictBoxButtonNextPage.DisabledImage    = UccSkinManager.RenderSvg("Addressbook", "but_next_page.svg", iconSize, m_disabledOverlayColor, false);
            pictBoxButtonPreviousPage.RegularImage = UccSkinManager.RenderSvg("Addressbook", "but_previous_page.svg", iconSize, m_normalOverlayColor, false);
            pictBoxButtonPreviousPage.MouseOverImage = UccSkinManager.RenderSvg("Addressbook", "but_previous_page.svg", iconSize, m_highlightOverlayColor, false);
            pictBoxButtonPreviousPage.DisabledImage = UccSkinManager.RenderSvg("Addressbook", "but_previous_page.svg", iconSize, m_disabledOverlayColor, false);
            pictBoxButtonAddContact.RegularImage   = UccSkinManager.RenderSvg("Addressbook", "but_add_contact.svg", iconSize, m_normalOverlayColor, false);
            pictBoxButtonAddContact.MouseOverImage = UccSkinManager.RenderSvg("Addressbook", "but_add_contact.svg", iconSize, m_highlightOverlayColor, false);
            pictBoxButtonAddContact.DisabledImage  = UccSkinManager.RenderSvg("Addressbook", "but_add_contact.svg", iconSize, m_disabledOverlayColor, false);

            // One font object serves both the tooltip body and its title.
            var tooltipFont = new Font(m_formatTooltip.Font, m_formatTooltip.FontSize, m_formatTooltip.FontUnit);
            defaultToolTipController.DefaultController.ToolTipStyle = ToolTipStyle.WindowsXP;
            defaultToolTipController.DefaultController.Appearance.BackColor = m_formatTooltip.BackColor;
            defaultToolTipController.DefaultController.Appearance.ForeColor = m_formatTooltip.ForeColor;
            defaultToolTipController.DefaultController.Appearance.BorderColor = m_formatTooltip.BorderColor;
            defaultToolTipController.DefaultController.Appearance.Options.UseBackColor = true;
            defaultToolTipController.DefaultController.Appearance.Font = tooltipFont;
            defaultToolTipController.DefaultController.AppearanceTitle.Font = tooltipFont;
            defaultToolTipController.DefaultController.AppearanceTitle.ForeColor = m_formatTooltip.ForeColor;
        }

        /// <summary>
        /// Renders the 44x22 panel icon and enlarges its canvas by the padding (0, 0, 4, 0) passed
        /// to UpScalePadding.
        /// </summary>
        public Image GetPanelIcon()
        {
            Image addressbookIcon = UccSkinManager.RenderSvg("Panels", "window_option_addressbook.svg", UccSkinManager.UpScaleSize(44, 22, true), false);
            return ImageUtils.EnlargeCanvas(addressbookIcon, UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }
        
        public string GetPanelTitle()
        {
            return UccUtils.GetString("TitleAddressbookPanel");
        }

        public void OnUccEvent(UccEventBase uccEvent)
        {
            switch (uccEvent.EventType)
            {
                default:
                    break;
            }
        }

        // present tab pages for addressbook tags
        void UpdateTabPages()
        {
            // Runs on the UI thread via BeginInvoke. ClearAddressbook first empties the tabs, both
            // dictionaries and the data, so the tabs are always rebuilt from scratch. An 'all
            // folders' tab with no tag ID is added unless there is exactly one tag: three tags
            // give four tabs, one tag gives only that tag's tab, and a null or empty list gives
            // only 'all folders'.
            try
            {
                ClearAddressbook();

                var tags = m_tags;
                if (tags == null || tags.Count != 1)
                {
                    xtraTabControl.TabPages.Add(UccUtils.GetString("AddressbookTabPageAllFolders"));
                }

                if (tags == null)
                {
                    return;
                }

                // this effectively restores the order of the elements in the main list
                foreach (UccAddressbookTag tag in tags)
                {
                    // A tag ID that appears twice keeps only its first tab, because Dictionary.Add
                    // would throw on the duplicate key.
                    if (! m_idToTabDictionary.ContainsKey(tag.ID))
                    {
                        var newTab = xtraTabControl.TabPages.Add(tag.Alias);
                        m_idToTabDictionary.Add(tag.ID, newTab);
                        m_tabToIdDictionary.Add(newTab, tag.ID);
                    }
                }

            }
            catch (Exception exp)
            {
                m_logger.ErrorException("", exp);
            }
        }

        /// <summary>
        /// Afterwards all three navigation buttons are disabled. Page 0 disables first and
        /// previous, and the empty table (0 rows, fewer than m_pageSize, which is at least 1)
        /// disables next.
        /// </summary>
        internal void ClearAddressbook()
        {
            m_data.Clear();
            xtraTabControl.TabPages.Clear();
            m_idToTabDictionary.Clear();
            m_tabToIdDictionary.Clear();
            m_page = 0;

            // update visibility state of pager buttons
            UpdatePageButtons();
        }

        /// <summary>
        /// Requests the tag list in the UI language only when logged in and the 'addressbook'
        /// permission is granted. Otherwise nothing happens and the grid keeps its content. The
        /// reply goes to OnTagsReceived.
        /// </summary>
        internal void ReloadAddressbook()
        {
            if (! m_restClientConnected)
            {
                return;
            }

            if (! m_serverConnection.IsPermissionGranted("addressbook"))
            {
                return;
            }
            
            m_serverConnection.RestApiWrapper.GetTagsAsync(OnTagsReceived, Properties.Settings.Default.LanguageCodeUI);
        }

        /// <summary>
        /// A reply of another type, or one with a null result, is treated as an empty tag list,
        /// which leaves only the 'all folders' tab. The tab rebuild is queued through the main
        /// form's BeginInvoke so that the tab controls are touched on its thread.
        /// </summary>
        private void OnTagsReceived(RestApiResult restApiResult)
        {
            var resultGetTags = restApiResult as RestApiResultGetTags;
            List<UccAddressbookTag> tags = resultGetTags?.Result ?? new List<UccAddressbookTag>();
            m_tags = tags;
            m_mainForm.BeginInvoke(new Action(UpdateTabPages));
        }

        /// <summary>
        /// The delete result is handled on the main form's thread, because the handler may show a
        /// message box and refresh the grid.
        /// </summary>
        private void OnAddressbookEntriesDeleted(RestApiResult result)
        {
            m_mainForm.BeginInvoke(new Action(() =>
            {
                HandleOnAddressbookEntriesDeleted(result);
            }));
        }

        /// <summary>
        /// Without an exception the table is simply refreshed. With an exception, a warning is
        /// chosen by count: when more than one contact was requested and not all were deleted, the
        /// text gets the failed count, the requested count and the server message (5 requested and
        /// 3 deleted gives 2 of 5). Otherwise the single-entry text gets only the server message.
        /// Error codes 401 to 403 select the access-denied wording.
        /// </summary>
        private void HandleOnAddressbookEntriesDeleted(RestApiResult result)
        {
            if (result.Ex != null)
            {
                // A failed result of another type is dropped with no message and no refresh.
                if (!(result is RestApiResultAddressBookEntriesDeleted resultAddressbookEntriesDeleted))
                    return;

                var idsRequested = resultAddressbookEntriesDeleted.ContactIdsRequested;
                var idsDeleted = resultAddressbookEntriesDeleted.ContactIdsDeleted;

                string errorMessage;

                if (idsRequested.Count > 1 && idsRequested.Count != idsDeleted.Count)
                {
                    string messageText = result.ErrorCode >= 401 && result.ErrorCode <= 403 ?
                        UccUtils.GetString("MessageAddressbookEntriesDeleteFailedAccessDenied") :
                        UccUtils.GetString("MessageAddressbookEntriesDeleteFailed");
                    // The localized texts contain a literal backslash-n, which is turned into a
                    // real line break here.
                    messageText = messageText.Replace("\\n", Environment.NewLine);
                    errorMessage = string.Format(messageText, idsRequested.Count - idsDeleted.Count, idsRequested.Count, result.ErrorMessage);
                }
                else
                {
                    string messageText = result.ErrorCode >= 401 && result.ErrorCode <= 403 ?
                        UccUtils.GetString("MessageAddressbookEntryDeleteFailedAccessDenied") :
                        UccUtils.GetString("MessageAddressbookEntryDeleteFailed");
                    messageText = messageText.Replace("\\n", Environment.NewLine);
                    errorMessage = string.Format(messageText, result.ErrorMessage);
                }

                XtraMessageBox.Show(this, errorMessage, UccUtils.GetString("ApplicationName"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                // We allow to just continue if some lines have been deleted.
                if (idsDeleted.Count == 0)
                {
                    return;
                }
            }

            RefreshSummaryTable();
        }

        /// <summary>
        /// The summary reply arrives through a callback. BeginInvoke moves the table rebuild onto
        /// the main form's thread, where the grid may be touched.
        /// </summary>
        private void OnSummaryReceived(RestApiResult result)
        {
            m_mainForm.BeginInvoke(new Action(() =>
            {
                HandleOnSummaryReceived(result);
            }));
		}

        /// <summary>
        /// Accepts only a RestApiResultAddressBookSummary whose three lists are present and whose
        /// tag ID and search term match the current filter. Anything else, including replies to
        /// superseded requests, is dropped and the grid keeps its rows. An accepted reply resets
        /// the e-mail index, builds a new DataTable, rebuilds the grid columns when their count no
        /// longer fits, and rebinds the grid.
        /// </summary>
        private void HandleOnSummaryReceived(RestApiResult result)
        {
            RestApiResultAddressBookSummary resultSummary      = result as RestApiResultAddressBookSummary;
            RestApiResultAddressBookSummary resultBookByLastName = result as RestApiResultAddressBookSummary;
            string summaryName = (result as RestApiResultAddressBookSummary)?.SearchTerm;
            if (resultSummary == null || resultBookByLastName == null)
                return;

            List<UccAddressbookEntrySummary>  summary             = resultSummary?.ContactSummaries;
            List<UccAddressbookAttribute>     phoneNumberAttributes = resultSummary?.PhoneNumberAttributes;
            List<UccAddressbookAttribute>     summaryAttributes   = resultSummary?.SummaryAttributes;
            string                                  summaryTagId        = resultSummary?.TagId;
            if (summary == null || summaryAttributes == null || phoneNumberAttributes == null || summaryTagId != m_currentTagFilter || summaryName != m_currentSearchTerm)
            {
                return;
            }

            m_summaryAttributeEMailIndex = -1;
            m_phoneNumberAttributes = phoneNumberAttributes;

            // build a new table form scratch
            var newData = new DataTable();
            // The table has one string column per summary attribute, named after its DisplayKey,
            // then '__summaryPhoneNumber', then '__UccContactSummary' holding the entry object.
            // For example, three attributes with Email as the third give five columns and an
            // e-mail index of 2.
            int summaryAttributeIndex = 0;
            foreach (UccAddressbookAttribute attribute in summaryAttributes)
            {
                DataColumn newColumn = new DataColumn(attribute.DisplayKey.ToString(), Type.GetType("System.String"));
                newData.Columns.Add(newColumn);
                if (attribute.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Email)
                {
                    m_summaryAttributeEMailIndex = summaryAttributeIndex;
                }

                summaryAttributeIndex++;
            }

            DataColumn summaryColumn = new DataColumn("__summaryPhoneNumber", Type.GetType("System.String"));
            newData.Columns.Add(summaryColumn);

            DataColumn contactColumn = new DataColumn("__UccContactSummary", typeof(UccAddressbookEntrySummary));
            newData.Columns.Add(contactColumn);

            // update column headers
            if (summaryAttributes.Count != gridViewAddressbook.Columns.Count - 2)
            {
                // Grid columns are rebuilt only when the attribute count differs from the grid's
                // column count minus the phone and call columns; otherwise the existing headers
                // and their sort tags stay. On the first reply the grid holds only the call
                // column, so 1 - 2 = -1 never matches and a rebuild always happens. Removing index
                // 0 until one column is left keeps the last column, which is the call column.
                while (gridViewAddressbook.Columns.Count > 1)
                {
                    gridViewAddressbook.Columns.RemoveAt(0);
                }

                int targetIndex = 0;

                // add the summary columns
                foreach (UccAddressbookAttribute attribute in summaryAttributes)
                {
                    // The Tag holds the attribute name, which MouseDown sends as the sort field.
                    // The caption is looked up under the i18n display name with dots replaced by
                    // underscores. Grid sorting is switched off for the column, and the sort field
                    // is instead passed with the server request.
                    GridColumn gridColumn = new GridColumn
                    {
                        FieldName = attribute.DisplayKey.ToString(),
                        Tag = attribute.Name,
                        Caption = UccUtils.GetString(attribute.I18nDisplayName.Replace('.', '_'))
                    };
                    gridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                    gridViewAddressbook.Columns.Insert(targetIndex, gridColumn);

                    gridColumn.VisibleIndex = targetIndex;
                    gridColumn.Visible = true;
                    targetIndex++;
                }

                // add the phone number column
                {
                    // The phone column has no Tag, so clicking its header never changes the sort.
                    GridColumn gridColumn = new GridColumn
                    {
                        FieldName = "__summaryPhoneNumber",
                        Caption = UccUtils.GetString("de_fensavex_cyteren_addressbook_line_label_telephonenumber")
                    };
                    gridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                    gridViewAddressbook.Columns.Insert(targetIndex, gridColumn);

                    gridColumn.VisibleIndex = targetIndex;
                    gridColumn.Visible = true;
                    targetIndex++;
                }

                // for the call-button, make it the final column
                columnPlaceCall.VisibleIndex = targetIndex;

                // this forces a recalculation of the dimensions
                gridControlAddressbook.ForceInitialize();
                // Saved widths are applied only after a column rebuild, so ordinary page loads
                // keep widths the user has changed.
                SetColumnWidths();
            }

            // convert summary-line to tabular data
            foreach (UccAddressbookEntrySummary addressbookEntry in summary)
            {
                // Each row's ItemArray is SummaryValues, then the primary phone number, then the
                // entry object in the last slot, matching the column layout; DeleteSelectedRows
                // relies on the object being last. An array longer than the column count makes the
                // ItemArray setter throw, so a contact may not carry more SummaryValues than there
                // are summary attributes.
                DataRow row = newData.NewRow();
                List<string> fullSummary = new List<string>(addressbookEntry.SummaryValues);
                fullSummary.Add(addressbookEntry.PrimaryPhoneNumber);

                object[] theArray = new object[fullSummary.Count + 1];
                for (int i = 0; i < fullSummary.Count; i++)
                {
                    theArray[i] = fullSummary[i];
                }

                theArray[fullSummary.Count] = addressbookEntry;
                row.ItemArray = theArray;
                newData.Rows.Add(row);
            }

            // A new table is bound each time so the grid picks up the new column set. m_data
            // points at it so that UpdatePageButtons counts its rows.
            m_data = newData;
            gridControlAddressbook.DataSource = newData;

            // update visibility state of pager buttons
            UpdatePageButtons();
        }

        /// <summary>
        /// First and previous are enabled from page 1 on. Next is enabled when the last page came
        /// back full, for example 20 rows with a page size of 20, while 19 rows mark it as the last
        /// page. A final page of exactly m_pageSize rows still enables next, and the following page
        /// then arrives empty.
        /// </summary>
        private void UpdatePageButtons()
        {
            if (m_page == 0)
            {
                pictBoxButtonFirstPage.Enabled = false;
                pictBoxButtonPreviousPage.Enabled = false;
            }
            else
            {
                pictBoxButtonFirstPage.Enabled = true;
                pictBoxButtonPreviousPage.Enabled = true;
            }

            // we normally get m_pageSize values on a full table
            pictBoxButtonNextPage.Enabled = m_data.Rows.Count >= m_pageSize;
        }

        /// <summary>
        /// Only the call column is painted by hand. A contact with no configured number gets
        /// nothing, one number gets the single-call icon and more than one gets the 'many' icon.
        /// Each icon is centred in the cell and swapped for its mouse-over variant while that cell
        /// is hovered. Setting Handled stops the default drawing of the cell's text.
        /// </summary>
        void gridViewAddressbook_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
	    {
		    try
		    {
			    bool overlayMode = e.Column == currColumn && e.RowHandle == currRowHandle;

			    // handle the custom columns first
			    if (e.Column == columnPlaceCall)
			    {
				    // we get the phone numbers stored as a string, but need a more detailed data in the callback
				    UccAddressbookEntrySummary contactSummary = e.CellValue as UccAddressbookEntrySummary;
				    int countPhoneNumbers = 0;
				    if (contactSummary != null)
				    {
					    countPhoneNumbers = contactSummary.CountConfiguredPhoneNumbers;
				    }

				    if (countPhoneNumbers == 1)
				    {
					    // Centring example: a 30 px wide cell at X 100 with a 16 px icon gives X =
					    // 100 + (30 - 16) / 2 = 107, and the same formula applies vertically.
					    var pointImage = new Point(e.Bounds.X + (e.Bounds.Width - m_placeCallIcon.Width) / 2, e.Bounds.Y + (e.Bounds.Height - m_placeCallIcon.Height) / 2);
					    e.Graphics.DrawImage(overlayMode ? m_placeCallIconMouseOver : m_placeCallIcon, pointImage);
				    }
				    else if (countPhoneNumbers > 1)
				    {
					    // draw "many phonenumbers available"-image
					    var pointImage = new Point(e.Bounds.X + (e.Bounds.Width - m_placeCallIconMultipleNumbers.Width) / 2, e.Bounds.Y + (e.Bounds.Height - m_placeCallIconMultipleNumbers.Height) / 2);
					    e.Graphics.DrawImage(overlayMode ? m_placeCallIconMultipleNumbersMouseOver : m_placeCallIconMultipleNumbers, pointImage);
				    }

				    e.Handled = true;
			    }

			    if (e.Handled)
			        return;

		        e.DefaultDraw();
		    }
		    catch (Exception)
		    {

		    }
	    }


	    void gridViewAddressbook_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
        }

	    /// <summary>
	    /// Forgets the hovered cell and repaints it so its highlight goes away. It does nothing
	    /// when no cell is hovered. The prev fields serve only as temporaries here and end reset to
	    /// null and -1.
	    /// </summary>
	    private void ResetMouseOver(object sender)
        {
            if (currColumn == null)
                return;

            if (currRowHandle == -1)
                return;
            
            GridView gv = sender as GridView;
            prevColumn = currColumn;
            prevRowHandle = currRowHandle;
            currColumn = null;
            currRowHandle = -1;

            gv.InvalidateRowCell(prevRowHandle, prevColumn);
            prevColumn = null;
            prevRowHandle = -1;
        }

        private void gridViewAddressbook_MouseLeave(object sender, System.EventArgs e)
        {
            ResetMouseOver(sender);
        }

        /// <summary>
        /// Hover is tracked only over the call column. Entering a call cell marks it and repaints
        /// it, while any other cell clears the mark; outside the row cells ResetMouseOver is used.
        /// The previously hovered cell is repainted on each move so that an old highlight
        /// disappears.
        /// </summary>
        private void gridViewAddressbook_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GridView gv = sender as GridView;
            GridHitInfo hi = gv.CalcHitInfo(e.Location);
            if (hi.HitTest != GridHitTest.RowCell)
            {
                ResetMouseOver(sender);
                return;
            }

            if (hi.Column == columnPlaceCall)
            {
                currColumn = hi.Column;
                currRowHandle = hi.RowHandle;
                gv.InvalidateRowCell(hi.RowHandle, hi.Column);
            }
            else
            {
                currColumn = null;
                currRowHandle = -1;
            }

            if (prevRowHandle != -1 && prevColumn != null)
            {
                gv.InvalidateRowCell(prevRowHandle, prevColumn);
            }

            prevColumn = currColumn;
            prevRowHandle = currRowHandle;
            return;
        }

        /// <summary>
        /// Only a bare Delete key deletes. With Shift, Ctrl or Alt held, nothing happens.
        /// </summary>
        private void gridViewAddressbook_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return;

            if (e.Modifiers != 0)
            {
                return;
            }

            DeleteSelectedRows();
        }

        /// <summary>
        /// Takes the ID from the summary object in the last column of each selected row, asks for
        /// confirmation, and sends a single DeleteContactsAsync call for all the IDs; the reply
        /// goes to OnAddressbookEntriesDeleted. Rows without such an object are skipped, and if
        /// none remain, nothing is asked or sent.
        /// </summary>
        private void DeleteSelectedRows()
        {
            // Remove selected entries. We need a different string to be displayed depending on the number
            // of entries to delete, so we collect some data.
            try
            {
                // preconditions
                List<string> deleteIds = new List<string>();
                string lastDeletedRowSummary = string.Empty;
                bool showRowInMessageBox = gridViewAddressbook.GetSelectedRows().Length == 1;

                // gather details to be deleted
                foreach (int rowHandle in gridViewAddressbook.GetSelectedRows())
                {
                    object row = gridControlAddressbook.MainView.GetRow(rowHandle);
                    if (row == null)
                        continue;

                    if (!(row is DataRowView drv))
                        continue;

                    DataRow dr = drv.Row;
                    if (dr.ItemArray == null)
                        continue;

                    if (dr.ItemArray.Length == 0)
                        continue;

                    // We need to handle multiple selects by handling all selected rows
                    // We use the last attributes in row as that is the one with additional data about the addressbook entries
                    if (!(dr.ItemArray[dr.ItemArray.Length - 1] is UccAddressbookEntrySummary contactSummary))
                        continue;

                    deleteIds.Add(contactSummary.ID);

                    if (showRowInMessageBox == false)
                        continue;

                    // When exactly one row is selected, the confirmation names the contact by its
                    // first two non-empty summary values joined with a comma, for example 'Doe'
                    // and 'John' give 'Doe, John'.
                    for (int iAttribute = 0; iAttribute < 2; iAttribute++)
                    {
                        if (iAttribute >= contactSummary.SummaryValues.Count)
                            break;

                        if (string.IsNullOrEmpty(contactSummary.SummaryValues[iAttribute]))
                            continue;

                        if (string.IsNullOrEmpty(lastDeletedRowSummary) == false)
                        {
                            lastDeletedRowSummary += ", ";
                        }

                        lastDeletedRowSummary += contactSummary.SummaryValues[iAttribute];
                    }
                }

                // collect all information -> delete it
                if (deleteIds.Count == 0)
                    return;

                // If a single row had both first values empty, the count wording is used even for
                // one entry.
                if (string.IsNullOrEmpty(lastDeletedRowSummary) == false)
                {
                    string message = string.Format(UccUtils.GetString("MessageAddressbookConfirmDeleteSingleEntry"), lastDeletedRowSummary);
                    DialogResult result = XtraMessageBox.Show(this, message, UccUtils.GetString("ApplicationName"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                    if (result != DialogResult.OK)
                        return;
                }
                else
                {
                    string message = string.Format(UccUtils.GetString("MessageAddressbookConfirmDeleteMultipleEntries"), deleteIds.Count);
                    DialogResult result = XtraMessageBox.Show(this, message, UccUtils.GetString("ApplicationName"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                    if (result != DialogResult.OK)
                        return;
                }

                m_serverConnection.RestApiWrapper.DeleteContactsAsync(deleteIds, OnAddressbookEntriesDeleted);
            }
            catch (Exception exp)
            {
                m_logger.ErrorException("", exp);

            }
        }

        /// <summary>
        /// Double-clicks with a button other than the left one are ignored. The hit position is
        /// taken from the current cursor and converted to grid client coordinates.
        /// </summary>
        private void gridViewAddressbook_DoubleClick(object sender, EventArgs e)
        {
            if (e is MouseEventArgs me && me.Button != MouseButtons.Left)
                return;

            GridView currentView = (GridView)sender;
            Point pt = currentView.GridControl.PointToClient(Control.MousePosition);
        
            DoRowDoubleClick(currentView, pt);
        }

        /// <summary>
        /// Opens the edit dialog for the contact in the hit row after making it the only selected
        /// row. Hits outside rows and negative row handles are ignored.
        /// </summary>
        private void DoRowDoubleClick(GridView view, Point pt)
        {
            GridHitInfo hi = view.CalcHitInfo(pt);
            if (!hi.InRow && !hi.InRowCell)
                return;

            if (hi.RowHandle < 0)
                return;

            var contactSummary = gridViewAddressbook.GetRowCellValue(hi.RowHandle, columnPlaceCall) as UccAddressbookEntrySummary;
            if (contactSummary == null)
                return; 
          
            gridViewAddressbook.ClearSelection();
            gridViewAddressbook.SelectRow(hi.RowHandle);

            ShowEditContactForm(contactSummary);
        }

        /// <summary>
        /// A left click on a call cell calls the primary number at once (useDefaultPhoneNumber is
        /// true), with an empty phone ID.
        /// </summary>
        private void gridViewAddressbook_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
        {
            GridView currentView = sender as GridView;
            if (currentView == null)
            {
                return;
            }
            if (e.Button != MouseButtons.Left)
                return;

            if (e.Column == columnPlaceCall)
            {
                GridHitInfo hitInfo = currentView.CalcHitInfo(e.Location);
                PlaceCallToRowEntry(hitInfo, string.Empty, true);
            }
        }

        /// <summary>
        /// Detaches the refresh handler from the current dialog, closes the dialog if it is still
        /// visible, and in finally always forgets it, so at most one dialog is tracked. Exceptions
        /// from closing are ignored.
        /// </summary>
        private void CloseContactForm()
        {
            try
            {
                if (m_visualAddressbookEntry == null)
                {
                    return;
                }

                m_visualAddressbookEntry.AdressBookEntryWriten -= VisualAddressbookEntryOnAdressBookEntryWriten;

                if (!m_visualAddressbookEntry.Visible)
                {
                    return;
                }

                m_visualAddressbookEntry.Close();
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                m_visualAddressbookEntry = null;
            }
        }

        /// <summary>
        /// Reloads the current page after the dialog has written an entry.
        /// </summary>
        private void VisualAddressbookEntryOnAdressBookEntryWriten(object sender, EventArgs eventArgs)
        {
            RefreshSummaryTable();
        }

        private void ShowEditContactForm(UccAddressbookEntrySummary contactSummary)
        {
            VisualAddressbookEntry newDialog = new VisualAddressbookEntry(contactSummary, null, m_serverConnection, m_mainForm);
            ShowEditContactForm(newDialog);
        }

        /// <summary>
        /// Opens a dialog for a new entry (no existing summary), prefilled with the given names,
        /// number and tag ID.
        /// </summary>
        private void ShowCreateContactForm(string firstName, string lastName, string phoneNumber, string tagId)
        {
            VisualAddressbookEntry newDialog = new VisualAddressbookEntry(null, null, m_serverConnection, m_mainForm);
            newDialog.SetNewContactParameters(firstName, lastName, phoneNumber, tagId);
            ShowEditContactForm(newDialog);
        }

        /// <summary>
        /// Closes any previous dialog first, then subscribes to the new dialog's write event so the
        /// table refreshes after a save. The dialog is shown non-modally, centred on screen, with
        /// the parent form as its owner.
        /// </summary>
        private void ShowEditContactForm(VisualAddressbookEntry visualAddressbookEntry)
        {
            CloseContactForm();

            visualAddressbookEntry.StartPosition = FormStartPosition.CenterScreen;
            m_visualAddressbookEntry = visualAddressbookEntry;
            m_visualAddressbookEntry.AdressBookEntryWriten += VisualAddressbookEntryOnAdressBookEntryWriten;
            visualAddressbookEntry.Show(ParentForm);
        }

        /// <summary>
        /// Chooses the number to call: the primary one when the default is requested, or when the
        /// contact has exactly one configured number. With several numbers and no default, the
        /// context menu opens instead. Contacts with no configured number, or with an empty primary
        /// number, place no call.
        /// </summary>
        private void PlaceCallToRowEntry(GridHitInfo hi, string phoneId, bool useDefaultPhoneNumber)
        { 
             if (hi.RowHandle < 0)
                return;

            try
            {
                var contactSummary = gridViewAddressbook.GetRowCellValue(hi.RowHandle, columnPlaceCall) as UccAddressbookEntrySummary;
                if (contactSummary == null)
                    return;
                    
                if (contactSummary.CountConfiguredPhoneNumbers == 0)
                {
                    return;
                }

                string phoneNumber = string.Empty;
                if (useDefaultPhoneNumber)
                {
                    phoneNumber = contactSummary.PrimaryPhoneNumber;
                }
                else if (contactSummary.CountConfiguredPhoneNumbers == 1)
                {
                    phoneNumber = contactSummary.PrimaryPhoneNumber;
                }
                else
                {
                    DoShowMenu(hi);
                    return;
                }

				if (string.IsNullOrEmpty(phoneNumber))
					return;
 
				m_logger.Info("Place call to: {0}", phoneNumber);
                m_serverConnection.PlaceCallWithPhoneEx(phoneNumber, phoneId, UccPhoneNumberSource.IsFromAddressbook, true);
            }
            catch (Exception exp)
            {
                m_logger.ErrorException("", exp);
            }
        }

        /// <summary>
        /// A left click on a column header changes the sort and a right click opens the context
        /// menu. Left clicks elsewhere, and all other buttons, do nothing here.
        /// </summary>
        private void gridViewAddressbook_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GridHitInfo hi = gridViewAddressbook.CalcHitInfo(e.Location);

            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (hi.InColumn)
                    {
						// The clickable header must have columns with given valid sort fields stored in the TAG attributes
						string fieldName = string.Empty;
						// Only the first three visible columns with a non-empty Tag can be sorted.
						// The Tag holds the sort field name set during the column rebuild.
						if (hi.Column.VisibleIndex < 0)
							return;

						if (hi.Column.VisibleIndex > 2)
							return;

						if (hi.Column.Tag == null)
							return;

						fieldName = hi.Column.Tag as string;
						if (string.IsNullOrEmpty(fieldName))
							return;

						// Clicking the current sort column flips its direction, while a different
						// column starts ascending.
						if (fieldName == m_sortBy)
						{
							m_ascending = !m_ascending;
						}
						else
						{
							m_sortBy = fieldName;
							m_ascending = true;
						}

						// Only the clicked column keeps a sort order; all the others are set to
						// None.
						hi.Column.SortOrder = m_ascending ? DevExpress.Data.ColumnSortOrder.Ascending : DevExpress.Data.ColumnSortOrder.Descending;

						foreach (GridColumn gridColumn in gridViewAddressbook.Columns)
						{
							if (gridColumn != hi.Column)
							{
								gridColumn.SortOrder = DevExpress.Data.ColumnSortOrder.None;
							}
						}

						// The table is emptied and page 0 is requested, so the new order starts
						// from the top.
						m_data.Clear();
						m_page = 0;
                        RefreshSummaryTable();
                    }
                    return;
                case MouseButtons.Right:
                    break;
                default:
                    return;
            }

            DoShowMenu(hi);
        }

        /// <summary>
        /// Used when the user has more than one phone. It adds one submenu per number and one item
        /// per phone ID inside it, and each item's Tag pairs the number with the phone ID for
        /// popUpMenu_PlaceCallWithPhoneClick. The soft phone's ID is shown as the localized
        /// soft-phone name followed by the ID in parentheses.
        /// </summary>
        void AddPhoneNumberToSubMenu(BarSubItem subMenu, string phoneNumber, string bitmapName, bool menuIsEnabled, List<string> phoneIds, string softPhoneId)
        {
            BarSubItem phoneNumberMenu = new BarSubItem(m_barManager, phoneNumber);
            phoneNumberMenu.Glyph = UccSkinManager.RenderSvg("BusyLampFields", bitmapName, m_menuIconSize, UccColors.UccTextColor, false);
            subMenu.AddItem(phoneNumberMenu);
            foreach (string phoneId in phoneIds)
            {
                string caption = phoneId;
                if (phoneId == softPhoneId)
                {
                    caption = UccUtils.GetString("FriendlyNameSoftPhone") + " (" + phoneId + ")";

                }
                BarButtonItem phoneIdMenu = new BarButtonItem(m_barManager, caption);
                phoneIdMenu.Tag = new PaceCallMenuItemData(phoneNumber, phoneId);
                phoneIdMenu.ItemClick += popUpMenu_PlaceCallWithPhoneClick;
                phoneIdMenu.Enabled = menuIsEnabled;
                phoneNumberMenu.AddItem(phoneIdMenu);
            }
        }

        /// <summary>
        /// Items built when there is at most one phone carry the bare number string in Tag, and
        /// this handler calls it without a phone ID.
        /// </summary>
        private void popUpMenu_PlaceCallClick(object sender, ItemClickEventArgs e)
        {
            var item = e.Item as BarButtonItem;
            if (item == null)
            {
                return;
            }
            string phoneNumber = (string)item.Tag;
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return;
            }
            m_logger.Info("Place call to: {0}", phoneNumber);
            m_serverConnection.PlaceCallEx(phoneNumber, UccPhoneNumberSource.IsFromAddressbook, true);
        }

        /// <summary>
        /// Calls the number from the item's Tag on the phone chosen in the submenu.
        /// </summary>
        private void popUpMenu_PlaceCallWithPhoneClick(object sender, ItemClickEventArgs e)
        {
            var item = e.Item as BarButtonItem;
            if (item == null)
            {
                return;
            }
            PaceCallMenuItemData placeCallData = item.Tag as PaceCallMenuItemData;
            if (placeCallData == null)
            {
                return;
            }
            m_logger.Info("Place call to: {0}", placeCallData.PhoneNumber);
            m_serverConnection.PlaceCallWithPhoneEx(placeCallData.PhoneNumber, placeCallData.PhoneId, UccPhoneNumberSource.IsFromAddressbook, true);
        }

		/// <summary>
		/// Passes the address from the item's Tag to the phone client's SendEMail, with two empty
		/// strings as the other arguments.
		/// </summary>
		private void popUpMenu_SendEMailClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			var item = e.Item as DevExpress.XtraBars.BarButtonItem;
            if (item == null)
            {
                return;
            }
            string eMail = (string)item.Tag;
            if (string.IsNullOrEmpty(eMail))
            {
                return;
            }
            m_serverConnection.PhoneClient.SendEMail(eMail, "", "");
        }
		
		private void itemDelete_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            DeleteSelectedRows();
		}

        /// <summary>
        /// Builds a new popup on each call. With exactly one selected row it offers call items, a
        /// send-mail item when the summaries have an e-mail column, and show-entry; if that row has
        /// no summary object, no menu appears. A delete item is always added, so with several rows
        /// selected, delete is the only choice.
        /// </summary>
        private void DoShowMenu(GridHitInfo hi)
        {
            if (!hi.InRowCell)
                return;

            if (hi.RowHandle < 0)
                return;

            // create menu
            PopUpMenuEx popupMenu = new PopUpMenuEx(m_barManager, true);

            // if there are several rows selected, only the 'delete'-option should be availible
            // we can't share one submenu for the implementation on another, it would be 'moved'
            // instead of 'copied' into the other one.
            if (gridViewAddressbook.SelectedRowsCount == 1)
            {
                var contactSummary = gridViewAddressbook.GetRowCellValue(hi.RowHandle, columnPlaceCall) as UccAddressbookEntrySummary;
                if (contactSummary == null)
                    return;

                // Call items are created in every case, but they are disabled while the main form
                // reports that telephony is not connected.
                BarSubItem placeCallMenu = new BarSubItem(m_barManager, UccUtils.GetString("MenuBusyLampFieldPlaceCall"));
                popupMenu.AddItem(placeCallMenu);

                List<string> phoneIds = m_serverConnection.PhoneClient.GetPhoneIds();
                string softPhoneId = m_serverConnection.PhoneClient.SipDeviceNameWithPrefix;

                // With more than one phone, each number becomes a submenu listing the phones. With
                // one phone or none, each number is a direct menu item.
                if (phoneIds.Count > 1)
                {
                    m_logger.Trace("Add phone numbers");
                    if (string.IsNullOrEmpty(contactSummary.InternalNumber) == false)
                    {
                        AddPhoneNumberToSubMenu(placeCallMenu, contactSummary.InternalNumber, "menu_phonenumber_internal.svg", m_mainForm.TelephonyConnected, phoneIds, softPhoneId);
                    }

                    if (string.IsNullOrEmpty(contactSummary.ExternalNumber) == false)
                    {
                        AddPhoneNumberToSubMenu(placeCallMenu, contactSummary.ExternalNumber, "menu_phonenumber_internal.svg", m_mainForm.TelephonyConnected, phoneIds, softPhoneId);
                    }

                    // PhoneNumbers and m_phoneNumberAttributes are matched by position to pick
                    // each icon. A number with no matching attribute keeps the generic icon
                    // through the FreeCustomDisplayKey1 default. The index is advanced before
                    // empty numbers are skipped, so the positions stay aligned.
                    int summaryAttributeIndex = 0;
                    foreach (string phoneNumber in contactSummary.PhoneNumbers)
                    {
                        var kindOfNumber = IO.Swagger.Model.Attribute.DisplayKeyEnum.FreeCustomDisplayKey1;
                        if (m_phoneNumberAttributes != null && summaryAttributeIndex < m_phoneNumberAttributes.Count)
                        {
                            kindOfNumber = m_phoneNumberAttributes[summaryAttributeIndex].DisplayKey;
                        }

                        summaryAttributeIndex++;

                        if (string.IsNullOrEmpty(phoneNumber))
                            continue;

                        string iconName = "menu_phonenumber_generic.svg";
                        if (kindOfNumber == IO.Swagger.Model.Attribute.DisplayKeyEnum.PhoneNumberPrivate)
                            iconName = "menu_phonenumber_home.svg";
                        else if (kindOfNumber == IO.Swagger.Model.Attribute.DisplayKeyEnum.PhoneNumberWork)
                            iconName = "menu_phonenumber_company.svg";
                        else if (kindOfNumber == IO.Swagger.Model.Attribute.DisplayKeyEnum.PhoneNumberMobile)
                            iconName = "menu_phonenumber_mobile.svg";

                        AddPhoneNumberToSubMenu(placeCallMenu, phoneNumber, iconName, m_mainForm.TelephonyConnected, phoneIds, softPhoneId);
                    }
                }
                else
                {
                    m_logger.Trace("Add phone numbers");
                    if (string.IsNullOrEmpty(contactSummary.InternalNumber) == false)
                    {
                        BarButtonItem callNumber = new BarButtonItem(m_barManager, contactSummary.InternalNumber);
                        callNumber.Glyph = UccSkinManager.RenderSvg("BusyLampFields", "menu_phonenumber_internal.svg", m_menuIconSize, UccColors.UccTextColor, false);
                        callNumber.Tag = contactSummary.InternalNumber;
                        callNumber.ItemClick += popUpMenu_PlaceCallClick;
                        callNumber.Enabled = m_mainForm.TelephonyConnected;
                        placeCallMenu.AddItem(callNumber);
                    }

                    if (string.IsNullOrEmpty(contactSummary.ExternalNumber) == false)
                    {
                        BarButtonItem callNumber = new BarButtonItem(m_barManager, contactSummary.ExternalNumber);
                        callNumber.Glyph = UccSkinManager.RenderSvg("BusyLampFields", "menu_phonenumber_internal.svg", m_menuIconSize, UccColors.UccTextColor, false);
                        callNumber.Tag = contactSummary.ExternalNumber;
                        callNumber.ItemClick += popUpMenu_PlaceCallClick;
                        callNumber.Enabled = m_mainForm.TelephonyConnected;
                        placeCallMenu.AddItem(callNumber);
                    }

                    // The same positional matching as in the multi-phone branch.
                    int summaryAttributeIndex = 0;
                    foreach (string phoneNumber in contactSummary.PhoneNumbers)
                    {
                        var kindOfNumber = IO.Swagger.Model.Attribute.DisplayKeyEnum.FreeCustomDisplayKey1;
                        if (m_phoneNumberAttributes != null && summaryAttributeIndex < m_phoneNumberAttributes.Count)
                        {
                            kindOfNumber = m_phoneNumberAttributes[summaryAttributeIndex].DisplayKey;
                        }

                        summaryAttributeIndex++;

                        if (string.IsNullOrEmpty(phoneNumber))
                            continue;

                        string iconName = "menu_phonenumber_generic.svg";
                        if (kindOfNumber == IO.Swagger.Model.Attribute.DisplayKeyEnum.PhoneNumberPrivate)
                            iconName = "menu_phonenumber_home.svg";
                        else if (kindOfNumber == IO.Swagger.Model.Attribute.DisplayKeyEnum.PhoneNumberWork)
                            iconName = "menu_phonenumber_company.svg";
                        else if (kindOfNumber == IO.Swagger.Model.Attribute.DisplayKeyEnum.PhoneNumberMobile)
                            iconName = "menu_phonenumber_mobile.svg";

                        BarButtonItem callNumber = new BarButtonItem(m_barManager, phoneNumber);
                        callNumber.Glyph = UccSkinManager.RenderSvg("BusyLampFields", iconName, m_menuIconSize, UccColors.UccTextColor, false);
                        callNumber.Tag = phoneNumber;
                        callNumber.ItemClick += popUpMenu_PlaceCallClick;
                        callNumber.Enabled = m_mainForm.TelephonyConnected;
                        placeCallMenu.AddItem(callNumber);
                    }
                }

				// The e-mail item appears only when the e-mail index is within this contact's
				// SummaryValues, and it is disabled when the contact's address is empty.
				if (m_summaryAttributeEMailIndex >= 0 && m_summaryAttributeEMailIndex < contactSummary.SummaryValues.Count)
				{
					string eMail = contactSummary.SummaryValues[m_summaryAttributeEMailIndex];
             		BarButtonItem emailItem = new BarButtonItem(m_barManager, UccUtils.GetString("MenuBusyLampFieldSendEMail"));
	            	emailItem.Glyph = UccSkinManager.RenderSvg("BusyLampFields", "menu_email.svg", m_menuIconSize, UccColors.UccTextColor, false);
		            emailItem.Tag = eMail;
			        emailItem.ItemClick += popUpMenu_SendEMailClick;
				    emailItem.Enabled = string.IsNullOrEmpty(eMail) == false;
                    popupMenu.AddItem(emailItem);
				}
                
                // add edit-option
                BarButtonItem itemShow = new BarButtonItem(m_barManager, UccUtils.GetString("MenuAddressbookShowAddressbookEntry"));
                itemShow.ItemClick += itemShow_ItemClick;
                itemShow.Tag = contactSummary;
                popupMenu.AddItem(itemShow);
            }

            // add delete-option
            {
                BarButtonItem itemDelete = new BarButtonItem(m_barManager, UccUtils.GetString("MenuCallListEntryDelete"));
                itemDelete.ItemClick += itemDelete_ItemClick;
                popupMenu.AddItem(itemDelete);
            }

            // show menu
            if (popupMenu.ItemLinks.Count == 0)
                return;

            // The menu opens at the hit point, converted from grid to screen coordinates.
            popupMenu.ShowPopup(m_barManager, gridControlAddressbook.PointToScreen(hi.HitPoint));
        }

        /// <summary>
        /// Opens the edit dialog for the summary stored in the item's Tag.
        /// </summary>
        private void itemShow_ItemClick(object sender, ItemClickEventArgs e)
        {
            var item = e.Item as BarButtonItem;
            if (item == null)
                return;

            if (!(item.Tag is UccAddressbookEntrySummary summary))
                return;

            ShowEditContactForm(summary);
        }

        /// <summary>
        /// Each edit restarts the 1000 ms timer, so a search runs one second after typing stops.
        /// Emptying the box skips the timer and reloads page 0 at once without a search term.
        /// </summary>
        private void buttonEditAddressbookSearch_EditValueChanged(object sender, EventArgs e)
        {
            timerStartSearch.Stop();

            if (string.IsNullOrEmpty(buttonEditAddressbookSearch.Text))
            {
                m_currentSearchTerm = string.Empty;
                m_page = 0;
                dxErrorProvider.ClearErrors();
                RefreshSummaryTable();
                return;
            }

            timerStartSearch.Start();
        }

        /// <summary>
        /// Escape (character 27) clears the box, which raises EditValueChanged and so triggers an
        /// unfiltered reload.
        /// </summary>
        private void buttonEditAddressbookSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != 27)
            {
                return;
            }

            buttonEditAddressbookSearch.Text = string.Empty;
        }

		// "clear button" was clicked (nothing to select as tabs depend on server data)
		private void buttonEditAddressbookSearch_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// Only the predefined Combo button, which acts as the clear button, reacts.
			if (e.Button.Kind != DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
				return;

			buttonEditAddressbookSearch.Text = string.Empty;
		}

		/// <summary>
		/// The page never goes below 0, so a click on page 0 simply reloads page 0.
		/// </summary>
		private void pictBoxButtonPreviousPage_PictBoxButtonClicked(object sender, EventArgs e)
        {
            m_page--;
            if (m_page <= 0)
            {
                m_page = 0;
            }

            RefreshSummaryTable();
        }

        /// <summary>
        /// There is no upper bound here. The only limit is the next button's enabled state, which
        /// depends on whether the last page came back full.
        /// </summary>
        private void pictBoxButtonNextPage_PictBoxButtonClicked(object sender, EventArgs e)
        {
            m_page++;

            RefreshSummaryTable();
        }

        private void pictBoxButtonFirstPage_PictBoxButtonClicked(object sender, EventArgs e)
        {
            m_page = 0;

            RefreshSummaryTable();
        }

        /// <summary>
        /// A term shorter than two characters after trimming shows a warning on the box and sends
        /// no request; for example ' a ' trims to 'a'. A longer term resets to page 0 and
        /// refreshes, and RefreshSummaryTable sends the untrimmed text.
        /// </summary>
        private void timerStartSearch_Tick(object sender, EventArgs e)
        {
            timerStartSearch.Stop();
            string searchString = buttonEditAddressbookSearch.Text;

            if (string.IsNullOrEmpty(searchString))
            {
                dxErrorProvider.ClearErrors();
                return;
            }
            
            if (searchString.Trim().Length < 2)
            {
                dxErrorProvider.SetError(buttonEditAddressbookSearch, UccUtils.GetString("MessageWarningSearchStringTooShort"));
                dxErrorProvider.SetErrorType(buttonEditAddressbookSearch, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
            
            }
            else
            {
                dxErrorProvider.ClearErrors();
                m_page = 0;
                RefreshSummaryTable();
            }
        }
        
		private void xtraTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // reset page scroller
            m_page = 0;
            RefreshSummaryTable();
        }

        /// <summary>
        /// Central request path. After the login, permission and tab checks, it records the
        /// selected tab's tag ID (empty for 'all folders' or for any tab without a mapping) and the
        /// search text as the current filter, then requests one page with the current paging and
        /// sort. HandleOnSummaryReceived later compares the reply's tag and term with these fields.
        /// </summary>
        private void RefreshSummaryTable()
        {
            if (! m_restClientConnected)
            {
                return;
            }

            if (! m_serverConnection.IsPermissionGranted("addressbook"))
            {
                return;
            }

            if (xtraTabControl.SelectedTabPageIndex == -1)
            {
                return;
            }

            // get the currently shown tag selection
            string tagId = string.Empty;
            XtraTabPage selectedTab = xtraTabControl.SelectedTabPage;
            if (selectedTab == null)
            {
                return;
            }

			if (m_tabToIdDictionary.TryGetValue(selectedTab, out string tag))
			{
				tagId = tag;
			}

            m_currentTagFilter = tagId;

            m_currentSearchTerm = string.Empty;
            if (!string.IsNullOrEmpty(buttonEditAddressbookSearch.Text))
            {
                m_currentSearchTerm = buttonEditAddressbookSearch.Text;
            }

            m_serverConnection.RestApiWrapper.GetSummaryTableAsync(m_currentTagFilter, m_currentSearchTerm, m_page, m_pageSize, m_sortBy, m_ascending, OnSummaryReceived);
        }
        
        /// <summary>
        /// A new contact gets the selected tab's tag ID, except on tab 0, which stays untagged.
        /// </summary>
        private void pictBoxButtonAddContact_Click(object sender, EventArgs e)
        {
            string tagId = string.Empty;
            if (xtraTabControl.SelectedTabPageIndex != -1)
            {
				if (xtraTabControl.SelectedTabPageIndex != 0) // first tab "all folders" shouldn't have a real tag Id assigned!
				{
					XtraTabPage selectedTab = xtraTabControl.SelectedTabPage;
					if (selectedTab != null)
					{
						if (m_tabToIdDictionary.TryGetValue(selectedTab, out string tag))
						{
							tagId = tag;
						}
					}
				}
            }

            Point screenCoordinates = new Point(pictBoxButtonAddContact.Location.X + pictBoxButtonAddContact.Width, pictBoxButtonAddContact.Location.Y + pictBoxButtonAddContact.Height);
            CreateNewContact(PointToScreen(screenCoordinates),  string.Empty, string.Empty, string.Empty, tagId);
        }

        internal void CreateNewContact(Point screenCoordinates, string firstName, string lastName, string phoneNumber, string tagId)
        {
            ShowCreateContactForm(firstName, lastName, phoneNumber, tagId);
        }


        private void WidgetAddressbook_ClientSizeChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The page size is re-measured when the widget becomes visible, since CalculateLayout
        /// itself returns early while hidden.
        /// </summary>
        private void WidgetAddressbook_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
                return;

            CalculateLayout();
        }

        /// <summary>
        /// Disposes the designer container, which owns the timer, tooltip controller and error
        /// provider created with it, and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup: the controls are created, put into BeginInit and SuspendLayout,
        /// configured, and then released in reverse order. The grid is read-only with multi-select,
        /// has no filtering, grouping, column moving or column menus, and starts with only
        /// columnPlaceCall. The timer interval gives the 1000 ms search delay.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            xtraTabControl = new XtraTabControl();
            buttonEditAddressbookSearch = new ButtonEdit();
            timerStartSearch = new System.Windows.Forms.Timer(components);
            gridControlAddressbook = new GridControl();
            gridViewAddressbook = new GridView();
            columnPlaceCall = new GridColumn();
            pictBoxButtonNextPage = new PictBoxButton();
            pictBoxButtonPreviousPage = new PictBoxButton();
            pictBoxButtonFirstPage = new PictBoxButton();
            pictBoxButtonAddContact = new PictBoxButton();
            defaultToolTipController = new DefaultToolTipController(components);
            panelControlWidgetBackground = new PanelControl();
            dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(components);
            ((ISupportInitialize)xtraTabControl).BeginInit();
            ((ISupportInitialize)buttonEditAddressbookSearch.Properties).BeginInit();
            ((ISupportInitialize)gridControlAddressbook).BeginInit();
            ((ISupportInitialize)gridViewAddressbook).BeginInit();
            ((ISupportInitialize)pictBoxButtonNextPage).BeginInit();
            ((ISupportInitialize)pictBoxButtonPreviousPage).BeginInit();
            ((ISupportInitialize)pictBoxButtonFirstPage).BeginInit();
            ((ISupportInitialize)pictBoxButtonAddContact).BeginInit();
            ((ISupportInitialize)panelControlWidgetBackground).BeginInit();
            panelControlWidgetBackground.SuspendLayout();
            ((ISupportInitialize)dxErrorProvider).BeginInit();
            SuspendLayout();
            // 
            // xtraTabControl
            // 
            xtraTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            xtraTabControl.Location = new Point(0, 8);
            xtraTabControl.Name = "xtraTabControl";
            xtraTabControl.Size = new Size(768, 32);
            xtraTabControl.TabIndex = 1;
            xtraTabControl.SelectedPageChanged += new TabPageChangedEventHandler(xtraTabControl_SelectedPageChanged);
            // 
            // buttonEditAddressbookSearch
            // 
            buttonEditAddressbookSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            buttonEditAddressbookSearch.Location = new Point(4, 44);
            buttonEditAddressbookSearch.Name = "buttonEditAddressbookSearch";
            buttonEditAddressbookSearch.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            buttonEditAddressbookSearch.Size = new Size(539, 20);
            buttonEditAddressbookSearch.TabIndex = 2;
            buttonEditAddressbookSearch.ButtonClick += new ButtonPressedEventHandler(buttonEditAddressbookSearch_ButtonClick);
            buttonEditAddressbookSearch.EditValueChanged += new EventHandler(buttonEditAddressbookSearch_EditValueChanged);
            buttonEditAddressbookSearch.KeyPress += new KeyPressEventHandler(buttonEditAddressbookSearch_KeyPress);
            // 
            // timerStartSearch
            // 
            timerStartSearch.Interval = 1000;
            timerStartSearch.Tick += new EventHandler(timerStartSearch_Tick);
            // 
            // gridControlAddressbook
            // 
            gridControlAddressbook.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridControlAddressbook.Cursor = Cursors.Default;
            gridControlAddressbook.Location = new Point(4, 71);
            gridControlAddressbook.MainView = gridViewAddressbook;
            gridControlAddressbook.Name = "gridControlAddressbook";
            gridControlAddressbook.Size = new Size(761, 411);
            gridControlAddressbook.TabIndex = 3;
            gridControlAddressbook.ViewCollection.AddRange(new BaseView[] {
                gridViewAddressbook});
            // 
            // gridViewAddressbook
            // 
            gridViewAddressbook.ActiveFilterEnabled = false;
            gridViewAddressbook.Appearance.Empty.BackColor = Color.FromArgb(64, 64, 64);
            gridViewAddressbook.Appearance.Empty.Options.UseBackColor = true;
            gridViewAddressbook.Appearance.EvenRow.BackColor = Color.FromArgb(63, 63, 63);
            gridViewAddressbook.Appearance.EvenRow.Options.UseBackColor = true;
            gridViewAddressbook.Appearance.FocusedRow.BackColor = Color.FromArgb(148, 103, 25);
            gridViewAddressbook.Appearance.FocusedRow.Options.UseBackColor = true;
            gridViewAddressbook.Appearance.HideSelectionRow.BackColor = Color.FromArgb(148, 103, 25);
            gridViewAddressbook.Appearance.HideSelectionRow.Options.UseBackColor = true;
            gridViewAddressbook.Appearance.OddRow.BackColor = Color.FromArgb(50, 50, 50);
            gridViewAddressbook.Appearance.OddRow.Options.UseBackColor = true;
            gridViewAddressbook.Appearance.SelectedRow.BackColor = Color.FromArgb(148, 103, 25);
            gridViewAddressbook.Appearance.SelectedRow.Options.UseBackColor = true;
            gridViewAddressbook.Columns.AddRange(new GridColumn[] {
                columnPlaceCall});
            gridViewAddressbook.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            gridViewAddressbook.GridControl = gridControlAddressbook;
            gridViewAddressbook.Name = "gridViewAddressbook";
            gridViewAddressbook.OptionsBehavior.Editable = false;
            gridViewAddressbook.OptionsBehavior.ReadOnly = true;
            gridViewAddressbook.OptionsCustomization.AllowColumnMoving = false;
            gridViewAddressbook.OptionsCustomization.AllowFilter = false;
            gridViewAddressbook.OptionsCustomization.AllowGroup = false;
            gridViewAddressbook.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewAddressbook.OptionsMenu.EnableColumnMenu = false;
            gridViewAddressbook.OptionsMenu.EnableFooterMenu = false;
            gridViewAddressbook.OptionsMenu.EnableGroupPanelMenu = false;
            gridViewAddressbook.OptionsMenu.ShowAddNewSummaryItem = DefaultBoolean.False;
            gridViewAddressbook.OptionsMenu.ShowAutoFilterRowItem = false;
            gridViewAddressbook.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            gridViewAddressbook.OptionsMenu.ShowGroupSortSummaryItems = false;
            gridViewAddressbook.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewAddressbook.OptionsSelection.MultiSelect = true;
            gridViewAddressbook.OptionsView.EnableAppearanceEvenRow = true;
            gridViewAddressbook.OptionsView.EnableAppearanceOddRow = true;
            gridViewAddressbook.OptionsView.ShowGroupPanel = false;
            gridViewAddressbook.OptionsView.ShowIndicator = false;
            gridViewAddressbook.RowHeight = 25;
            // 
            // columnPlaceCall
            // 
            columnPlaceCall.Name = "columnPlaceCall";
            columnPlaceCall.OptionsColumn.ShowCaption = false;
            columnPlaceCall.Visible = true;
            columnPlaceCall.VisibleIndex = 0;
            columnPlaceCall.Width = 30;
            // 
            // pictBoxButtonNextPage
            // 
            defaultToolTipController.SetAllowHtmlText(pictBoxButtonNextPage, DefaultBoolean.Default);
            pictBoxButtonNextPage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictBoxButtonNextPage.Location = new Point(722, 45);
            pictBoxButtonNextPage.Name = "pictBoxButtonNextPage";
            pictBoxButtonNextPage.Size = new Size(16, 16);
            pictBoxButtonNextPage.TabIndex = 4;
            pictBoxButtonNextPage.TabStop = false;
            // 
            // pictBoxButtonPreviousPage
            // 
            defaultToolTipController.SetAllowHtmlText(pictBoxButtonPreviousPage, DefaultBoolean.Default);
            pictBoxButtonPreviousPage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictBoxButtonPreviousPage.Location = new Point(702, 45);
            pictBoxButtonPreviousPage.Name = "pictBoxButtonPreviousPage";
            pictBoxButtonPreviousPage.Size = new Size(16, 16);
            pictBoxButtonPreviousPage.TabIndex = 5;
            pictBoxButtonPreviousPage.TabStop = false;
            // 
            // pictBoxButtonFirstPage
            // 
            defaultToolTipController.SetAllowHtmlText(pictBoxButtonFirstPage, DefaultBoolean.Default);
            pictBoxButtonFirstPage.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictBoxButtonFirstPage.Location = new Point(682, 45);
            pictBoxButtonFirstPage.Name = "pictBoxButtonFirstPage";
            pictBoxButtonFirstPage.Size = new Size(16, 16);
            pictBoxButtonFirstPage.TabIndex = 6;
            pictBoxButtonFirstPage.TabStop = false;
            // 
            // pictBoxButtonAddContact
            // 
            defaultToolTipController.SetAllowHtmlText(pictBoxButtonAddContact, DefaultBoolean.Default);
            pictBoxButtonAddContact.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictBoxButtonAddContact.Location = new Point(742, 45);
            pictBoxButtonAddContact.Name = "pictBoxButtonAddContact";
            pictBoxButtonAddContact.Size = new Size(16, 16);
            pictBoxButtonAddContact.TabIndex = 7;
            pictBoxButtonAddContact.TabStop = false;
            pictBoxButtonAddContact.Click += new EventHandler(pictBoxButtonAddContact_Click);
            // 
            // panelControlWidgetBackground
            // 
            defaultToolTipController.SetAllowHtmlText(panelControlWidgetBackground, DefaultBoolean.Default);
            panelControlWidgetBackground.BorderStyle = BorderStyles.NoBorder;
            panelControlWidgetBackground.Controls.Add(xtraTabControl);
            panelControlWidgetBackground.Controls.Add(pictBoxButtonAddContact);
            panelControlWidgetBackground.Controls.Add(pictBoxButtonNextPage);
            panelControlWidgetBackground.Controls.Add(pictBoxButtonPreviousPage);
            panelControlWidgetBackground.Controls.Add(pictBoxButtonFirstPage);
            panelControlWidgetBackground.Controls.Add(gridControlAddressbook);
            panelControlWidgetBackground.Controls.Add(buttonEditAddressbookSearch);
            panelControlWidgetBackground.Dock = DockStyle.Fill;
            panelControlWidgetBackground.Location = new Point(0, 0);
            panelControlWidgetBackground.Name = "panelControlWidgetBackground";
            panelControlWidgetBackground.Size = new Size(768, 485);
            panelControlWidgetBackground.TabIndex = 0;
            // 
            // dxErrorProvider
            // 
            dxErrorProvider.ContainerControl = this;
            // 
            // WidgetAddressbook
            // 
            defaultToolTipController.SetAllowHtmlText(this, DefaultBoolean.Default);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panelControlWidgetBackground);
            Name = "WidgetAddressbook";
            Size = new Size(768, 485);
            Load += new EventHandler(WidgedAddressbook_Load);
            ClientSizeChanged += new EventHandler(WidgetAddressbook_ClientSizeChanged);
            VisibleChanged += new EventHandler(WidgetAddressbook_VisibleChanged);
            ((ISupportInitialize)xtraTabControl).EndInit();
            ((ISupportInitialize)buttonEditAddressbookSearch.Properties).EndInit();
            ((ISupportInitialize)gridControlAddressbook).EndInit();
            ((ISupportInitialize)gridViewAddressbook).EndInit();
            ((ISupportInitialize)pictBoxButtonNextPage).EndInit();
            ((ISupportInitialize)pictBoxButtonPreviousPage).EndInit();
            ((ISupportInitialize)pictBoxButtonFirstPage).EndInit();
            ((ISupportInitialize)pictBoxButtonAddContact).EndInit();
            ((ISupportInitialize)panelControlWidgetBackground).EndInit();
            panelControlWidgetBackground.ResumeLayout(false);
            ((ISupportInitialize)dxErrorProvider).EndInit();
            ResumeLayout(false);
        }
	}
}
