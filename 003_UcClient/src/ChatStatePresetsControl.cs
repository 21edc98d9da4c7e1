/*
 * Shows and edits a list of chat presence presets, each a presence state plus a message, in a
 * three-column grid. The caller loads rows with SetPresets and reads them back with GetPresets,
 * and a blank trailing "new entry" row lets the user add presets by typing. Mouse-move tracking
 * records the hovered cell, and CustomDrawCell uses it to paint the state icon, a placeholder text
 * and a delete glyph. Clicking a state icon opens a popup menu whose items carry the preset and
 * the chosen state in their Tag. Escape pressed inside a cell editor is remembered, so that the
 * KeyUp that follows does not also cancel the host dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using UccAPI;

namespace UcClient {
    public class ChatStatePresetsControl : XtraUserControl {
        /// <summary>
        /// Grid data source: the loaded presets in order, followed by the blank new-entry row.
        /// </summary>
        readonly SortableBindingList<UccChatStatePreset> m_presets = new SortableBindingList<UccChatStatePreset>();
        /// <summary>
        /// When null, DoShowMenu and AddMenuEntry return at once, so no state menu can open.
        /// </summary>
        internal BarManager m_barManager;
        /// <summary>
        /// Hover tracking for the icon and delete cells: "curr" is the cell under the mouse and
        /// "prev" is the one to repaint when it changes. A row handle of -1 with a null column
        /// means no cell.
        /// </summary>
        GridColumn m_prevColumn;
        int m_prevRowHandle = -1;
        GridColumn m_currColumn;
        int m_currRowHandle = -1;
        readonly Bitmap m_bmpDeleteRegular;
        readonly Bitmap m_bmpDeleteMouseOver;
        readonly Bitmap m_bmpExpandRegular;
        readonly Bitmap m_bmpExpandMouseOver;
        /// <summary>
        /// CustomDrawCell indexes this list by the state's integer value, so entry i must belong to
        /// the state whose value is i. That holds while the enum runs contiguously upward from
        /// Unavailable at zero.
        /// </summary>
        readonly List<Image> m_chatStateBitmaps = new List<Image>();
        /// <summary>
        /// Italic font and brush used only for the placeholder text in empty message cells.
        /// </summary>
        readonly Font m_emptyValueFont;
        readonly Brush m_emptyValueBrush;

        IContainer components;
        GridControl gridControlChatStatePresets;
        GridView gridViewChatStatePresets;
        GridColumn columnStatusIcon;
        GridColumn columnStatusMessage;
        RepositoryItemTextEdit repositoryItemTextEdit1;
        GridColumn columnDelete;
        DefaultToolTipController defaultToolTipController;

        public ChatStatePresetsControl(BarManager barManager) {
            m_barManager = barManager;
            InitializeComponent();
            
            // create chat state bubbles for all states
            for (UccXmppPresenceState state = UccXmppPresenceState.Unavailable; state <= UccXmppPresenceState.DoNotDisturb; state++) {
                // Bubbles are added in enum order, which keeps the list index equal to the state
                // value.
                Image bmp = WidgetOwnPresence.GetChatStateBubbleWithOverlay(state, string.Empty, false, true);
                m_chatStateBitmaps.Add(bmp);
            }

            // data binding
            columnStatusIcon.FieldName = nameof(UccChatStatePreset.XmppState);
            columnStatusMessage.FieldName = nameof(UccChatStatePreset.Message);
            // Binding the list directly means row edits write into the same preset objects that
            // GetPresets later returns.
            gridControlChatStatePresets.DataSource = m_presets;

            // events
            gridControlChatStatePresets.MouseDown += gridControlChatStatePresets_MouseDown;
            gridViewChatStatePresets.CustomDrawCell += gridViewChatStatePresets_CustomDrawCell;
            gridViewChatStatePresets.MouseMove += gridViewChatStatePresets_MouseMove;
            gridViewChatStatePresets.MouseLeave += gridViewChatStatePresets_MouseLeave;
            gridViewChatStatePresets.RowCellClick += gridViewChatStatePresets_RowCellClick;
            defaultToolTipController.DefaultController.BeforeShow += DefaultController_BeforeShow;
            // Catches message edits so the new-entry row can be replaced once it is filled.
            columnStatusMessage.View.CellValueChanged += View_CellValueChanged;

            // set localized strings
            columnStatusMessage.Caption = UccUtils.GetString("LabelColumnChatStatusMessage");
            
            // load cross combine bitmaps and pre-render them for performance reasons
            var imageSize = UccSkinManager.UpScaleSize(16, 16, true);
            // Each glyph is rendered in both the normal and the hover colour up front, so drawing
            // only has to pick one bitmap.
            m_bmpDeleteRegular = UccSkinManager.RenderSvg("Common", "icon_delete.svg", imageSize, UccColors.UccTextColor, false);
            m_bmpDeleteMouseOver = UccSkinManager.RenderSvg("Common", "icon_delete.svg", imageSize, UccColors.UccFillColorMouseOver, false);
            m_bmpExpandRegular = UccSkinManager.RenderSvg("Common", "button_expand.svg", imageSize, UccColors.UccTextColor, false);
            m_bmpExpandMouseOver = UccSkinManager.RenderSvg("Common", "button_expand.svg", imageSize, UccColors.UccFillColorMouseOver, false);

            // custom skinning of grid
            var emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
            var evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
            var oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
            var selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
            var headerFormat = UccSkinManager.GetFormat("Tables", "Header");
            var tooltipFormat = UccSkinManager.GetFormat("Common", "Tooltip");
            var defaultFormat = UccSkinManager.GetFormat("Default", "Default");

            // cell custom style
            m_emptyValueFont = new Font(defaultFormat.Font, defaultFormat.FontSize, FontStyle.Italic, defaultFormat.FontUnit);
            m_emptyValueBrush = UccSkinManager.GetSolidColorBrush(defaultFormat.ForeColor);
            
            // These skin colours replace the fixed colours that InitializeComponent assigned
            // earlier.
            gridViewChatStatePresets.Appearance.Empty.BackColor = emptySpaceFormat.BackColor;
            gridViewChatStatePresets.Appearance.EvenRow.BackColor = evenRowFormat.BackColor;
            gridViewChatStatePresets.Appearance.OddRow.BackColor = oddRowFormat.BackColor;
            gridViewChatStatePresets.Appearance.FocusedRow.BackColor = selectedRowFormat.BackColor;
            gridViewChatStatePresets.Appearance.HideSelectionRow.BackColor = selectedRowFormat.BackColor;
            gridViewChatStatePresets.Appearance.SelectedRow.BackColor = selectedRowFormat.BackColor;
            
            gridViewChatStatePresets.Appearance.HeaderPanel.ForeColor = headerFormat.ForeColor;
            gridViewChatStatePresets.Appearance.EvenRow.ForeColor = evenRowFormat.ForeColor;
            gridViewChatStatePresets.Appearance.OddRow.ForeColor = oddRowFormat.ForeColor;
            gridViewChatStatePresets.Appearance.FocusedRow.ForeColor = selectedRowFormat.ForeColor;
            gridViewChatStatePresets.Appearance.HideSelectionRow.ForeColor = selectedRowFormat.ForeColor;
            gridViewChatStatePresets.Appearance.SelectedRow.ForeColor = selectedRowFormat.ForeColor;
            
            var tooltipFont = new Font(tooltipFormat.Font, tooltipFormat.FontSize, tooltipFormat.FontUnit);
            defaultToolTipController.DefaultController.ToolTipStyle = ToolTipStyle.WindowsXP;
            defaultToolTipController.DefaultController.Appearance.BackColor = tooltipFormat.BackColor;
            defaultToolTipController.DefaultController.Appearance.ForeColor = tooltipFormat.ForeColor;
            defaultToolTipController.DefaultController.Appearance.BorderColor = tooltipFormat.BorderColor;
            defaultToolTipController.DefaultController.Appearance.Options.UseBackColor = true;
            defaultToolTipController.DefaultController.Appearance.Font = tooltipFont;
            defaultToolTipController.DefaultController.AppearanceTitle.Font = tooltipFont;
            defaultToolTipController.DefaultController.AppearanceTitle.ForeColor = tooltipFormat.ForeColor;
        }
        
        /// <summary>
        /// Set by EditorKeyPress when Esc is typed into an active editor, then cleared by the next
        /// Escape KeyUp. Without it, closing an editor with Esc would also cancel the dialog.
        /// </summary>
        bool m_ignoreNextEscape;

        public sealed override Color BackColor {
            get => base.BackColor;
            set => base.BackColor = value;
        }
        public sealed override string Text {
            get => base.Text;
            set => base.Text = value;
        }
        
        void ChatStatePresetsControl_Load(object sender, EventArgs e) {
            // The view is forced to initialize before its row height is changed. The designer
            // value of 25 is replaced by a scaled 23.
            gridControlChatStatePresets.ForceInitialize();
            gridViewChatStatePresets.RowHeight = UccSkinManager.UpScale(23, true);
        }

        /// <summary>
        /// Replaces the whole list and then appends a fresh blank row. A null argument throws when
        /// the loop starts.
        /// </summary>
        internal void SetPresets(List<UccChatStatePreset> presets) {
            m_presets.Clear();
            foreach (var uccChatStatePreset in presets) {
                m_presets.Add(uccChatStatePreset);
            }
            AddNewEntryLine();
        }

        /// <summary>
        /// Keeps only presets with a non-empty message, so the blank row and any row whose message
        /// was cleared are dropped. It returns the same preset objects the grid edited, not copies.
        /// </summary>
        internal List<UccChatStatePreset> GetPresets() {
            List<UccChatStatePreset> presets = new List<UccChatStatePreset>();
            foreach (UccChatStatePreset preset in m_presets) {
                if (!string.IsNullOrEmpty(preset.Message)) {
                    presets.Add(preset);
                }
            }
            return presets;
        }

        /// <summary>
        /// Deletes only on a left click in the delete column, and never on the blank row. That row
        /// has no delete glyph and would otherwise leave the grid without an entry line.
        /// </summary>
        void gridViewChatStatePresets_RowCellClick(object sender, RowCellClickEventArgs e) {
            if (!(sender is GridView gridView)) {
                return;
            }
            if (e.Button != MouseButtons.Left) {
                return;
            }
            if (e.Column != columnDelete) {
                return;
            }
            if (!(gridControlChatStatePresets.MainView.GetRow(e.RowHandle) is UccChatStatePreset preset)) {
                return;
            }
            if (preset == m_newEntryPreset) {
                return;
            }
            m_presets.Remove(preset);
            // Restores an entry line if the list ends up empty.
            if (m_presets.Count == 0) {
                AddNewEntryLine();
            }
        }
        
        /// <summary>
        /// The placeholder row, recognised by reference rather than by content.
        /// </summary>
        UccChatStatePreset m_newEntryPreset;

        void AddNewEntryLine() {
            // A new blank row starts as Available with an empty message.
            m_newEntryPreset = new UccChatStatePreset(UccXmppPresenceState.Available, string.Empty, string.Empty, false);
            m_presets.Add(m_newEntryPreset);
        }

        /// <summary>
        /// Turns the blank row into a real preset once a message is typed into it. For example,
        /// typing "In a meeting" into the blank row keeps that row as a normal preset, and a new
        /// blank row is appended beneath it. Edits to other rows or columns, or an edit that leaves
        /// the message empty, change nothing.
        /// </summary>
        void View_CellValueChanged(object sender, CellValueChangedEventArgs e) {
            if (e.RowHandle < 0) {
                return;
            }
            if (e.Column != columnStatusMessage) {
                return;
            }
            if (!(gridControlChatStatePresets.MainView.GetRow(e.RowHandle) is UccChatStatePreset preset)) {
                return;
            }
            if (preset != m_newEntryPreset) {
                return;
            }
            if (string.IsNullOrEmpty(preset.Message)) {
                return;
            }
            AddNewEntryLine();
        }

        void gridControlChatStatePresets_MouseDown(object sender, MouseEventArgs e) {
            // Every mouse button reaches DoShowMenu, and the hit filtering happens there.
            DoShowMenu(gridViewChatStatePresets.CalcHitInfo(e.Location));
        }
        
        /// <summary>
        /// Builds one menu item labelled with the state's default message and its bubble glyph. The
        /// Tag carries the target preset and the state, so the shared click handler needs no other
        /// context.
        /// </summary>
        void AddMenuEntry(PopUpMenuEx menu, UccXmppPresenceState state, UccChatStatePreset preset) {
            if (m_barManager == null) {
                return;
            }
            var name = WidgetOwnPresence.GetDefaultPresenceStateMessage(state);
            var imageLeft = WidgetOwnPresence.GetChatStateBubbleWithOverlay(state, string.Empty, false, false);
            var menuItem = new BarButtonItem(m_barManager, name) {
                Tag = new ChatStateConfigMenuData(preset, state),
                Glyph = imageLeft
            };
            menuItem.ItemClick += menuItem_ItemClick;
            menu.AddItem(menuItem);
        }

        void menuItem_ItemClick(object sender, ItemClickEventArgs e) {
            var data = e.Item.Tag as ChatStateConfigMenuData;
            if (data == null) {
                return;
            }
            // Writes the chosen state into the preset object itself. The data source is then
            // refreshed so the icon cell repaints with the new bubble.
            data.Preset.XmppState = data.ChosenState;
            // tell grid to refresh view
            gridControlChatStatePresets.RefreshDataSource();
        }
        
        /// <summary>
        /// execute and display context menu for chat state selection
        /// </summary>
        void DoShowMenu(GridHitInfo hi) {
            // Opens only for a data-row cell in the status icon column.
            if (m_barManager == null) {
                return;
            }
            if (!hi.InRowCell) {
                return;
            }
            if (hi.RowHandle < 0) {
                return;
            }
            if (hi.Column != columnStatusIcon) {
                return;
            }
            var menu = new PopUpMenuEx(m_barManager, true);
            // MultiSelect is enabled, so the menu is refused unless exactly one row is selected.
            if (gridViewChatStatePresets.SelectedRowsCount != 1) {
                return;
            }
            if (!(gridControlChatStatePresets.MainView.GetRow(hi.RowHandle) is UccChatStatePreset preset)) {
                return;
            }
            // The menu lists the states in this fixed order: Available, Away, DoNotDisturb,
            // Unavailable.
            AddMenuEntry(menu, UccXmppPresenceState.Available, preset);
            AddMenuEntry(menu, UccXmppPresenceState.Away, preset);
            AddMenuEntry(menu, UccXmppPresenceState.DoNotDisturb, preset);
            AddMenuEntry(menu, UccXmppPresenceState.Unavailable, preset);
            // HitPoint is relative to the grid control and is converted to screen coordinates for
            // the popup.
            menu.ShowPopup(m_barManager, gridControlChatStatePresets.PointToScreen(hi.HitPoint));
        }

        /// <summary>
        /// Show tooltip for chat state bubble icon
        /// </summary>
        void DefaultController_BeforeShow(object sender, ToolTipControllerShowEventArgs e) {
            // Only status-icon cells get the custom tooltip text. Every other tooltip passes
            // through unchanged.
            var baseView = (e.SelectedObject as GridToolTipInfo)?.Object as CellToolTipInfo;
            if (baseView != null && baseView.Column == columnStatusIcon) {
                e.ToolTip = UccUtils.GetString("TooltipSelectChatPresenceState");
            }
        }

        /// <summary>
        /// Clears the hover state and repaints the cell that was hovered so its glyph returns to
        /// the normal colour. The current fields are cleared before the repaint, so CustomDrawCell
        /// no longer treats that cell as hovered.
        /// </summary>
        void ResetMouseOver(object sender) {
            if (m_currColumn == null) return;
            if (m_currRowHandle == -1) return;
            var gridView = sender as GridView;

            m_prevColumn = m_currColumn;
            m_prevRowHandle = m_currRowHandle;
            m_currColumn = null;
            m_currRowHandle = -1;
            gridView?.InvalidateRowCell(m_prevRowHandle, m_prevColumn);
            m_prevColumn = null;
            m_prevRowHandle = -1;
        }

        void gridViewChatStatePresets_MouseLeave(object sender, EventArgs e) {
            ResetMouseOver(sender);
        }

        /// <summary>
        /// Only columns 0 and 2, the icon and delete columns, are hover targets. The new cell and
        /// the previously hovered cell are both invalidated, so the highlight moves. For example,
        /// moving from row 1's icon to row 1's delete cell repaints both cells, and prev then
        /// becomes the delete cell.
        /// </summary>
        void gridViewChatStatePresets_MouseMove(object sender, MouseEventArgs e) {
            if (!(sender is GridView gridView)) return;
            var hi = gridView.CalcHitInfo(e.Location);

            if (hi.HitTest == GridHitTest.RowCell) {
                if ((hi.Column.AbsoluteIndex == 0) || (hi.Column.AbsoluteIndex == 2)) {
                    m_currColumn = hi.Column;
                    m_currRowHandle = hi.RowHandle;
                    gridView.InvalidateRowCell(hi.RowHandle, hi.Column);
                }
                else {
                    m_currColumn = null;
                    m_currRowHandle = -1;
                }

                if ((m_prevRowHandle != -1) && (m_prevColumn != null)) {
                    gridView.InvalidateRowCell(m_prevRowHandle, m_prevColumn);
                }

                m_prevColumn = m_currColumn;
                m_prevRowHandle = m_currRowHandle;
                return;
            }
            // Any hit outside a row cell, such as a header or empty space, clears the hover.
            ResetMouseOver(sender);
        }
        
        /// <summary>
        /// Chooses its drawing by absolute column index: 0 is the icon, 1 is the message and 2 is
        /// delete. Any cell left unhandled falls back to the grid's default drawing.
        /// </summary>
        void gridViewChatStatePresets_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            try {

                var mouseOver = false;
                if (e.Column == m_currColumn && e.RowHandle == m_currRowHandle) {
                    mouseOver = true;
                    e.Handled = true;
                }

                switch (e.Column.AbsoluteIndex) {
                    case 0: {
                        e.Handled = true;
                        
                        // draw chat state icon
                        var chatState = (UccXmppPresenceState)e.CellValue;
                        // The cell value is the preset's state, cast to an int to pick its
                        // pre-rendered bubble.
                        var img = m_chatStateBitmaps[(int)chatState];
                        if (img == null) {
                            return;
                        }
                        // Uses an 8 px left inset and centres the image vertically. For example, a
                        // 23 px row with a 16 px image gives a top offset of (23 - 16) / 2 = 3.
                        var imgPoint = new Point(
                            e.Bounds.X + 8,
                            e.Bounds.Y + (e.Bounds.Height - img.Height) / 2);
                        e.Graphics.DrawImage(img, imgPoint);
                        
                        // draw expand button to open contextual menu
                        var pointExpand = new Point(imgPoint.X + img.Width + 6, imgPoint.Y - 3);
                        e.Graphics.DrawImage(
                            mouseOver 
                                ? m_bmpExpandMouseOver 
                                : m_bmpExpandRegular,
                            pointExpand);
                        
                        break;
                    }
                    
                    // draw empty value entry message
                    case 1:
                        // Draws the placeholder only for an empty or null message. Non-empty
                        // messages stay unhandled and get default drawing.
                        if (e.CellValue as string == null || string.IsNullOrEmpty(e.CellValue as string)) {
                            var message = UccUtils.GetString("MessageEnterChatStatusMessage");
                            var emptyTextSize = e.Graphics.MeasureString(message, m_emptyValueFont);
                            var messageRect = new RectangleF(e.Bounds.X + 3, e.Bounds.Y + (e.Bounds.Height - emptyTextSize.Height) / 2, emptyTextSize.Width, emptyTextSize.Height);
                            e.Graphics.DrawString(message, m_emptyValueFont, m_emptyValueBrush, messageRect);
                            e.Handled = true;
                        }
                        break;
                    
                    // draw delete button
                    case 2:
                        // The blank row gets no delete glyph, but the cell is still marked handled
                        // so that nothing else is drawn there.
                        if (gridControlChatStatePresets.MainView.GetRow(e.RowHandle) as UccChatStatePreset != m_newEntryPreset) {
                            var pointClose = new Point(
                                e.Bounds.X + (e.Bounds.Width - m_bmpDeleteRegular.Width) / 2,
                                e.Bounds.Y + (e.Bounds.Height - m_bmpDeleteRegular.Height) / 2);
                            e.Graphics.DrawImage(
                                mouseOver 
                                    ? m_bmpDeleteMouseOver 
                                    : m_bmpDeleteRegular,
                                pointClose);
                        }
                        e.Handled = true;
                        break;
                }
                if (e.Handled) {
                    return;
                }
                e.DefaultDraw();
            } catch (Exception) {
            }
        }

        void gridControlChatStatePresets_EditorKeyPress(object sender, KeyPressEventArgs e) {
            // Character 0x1B is the Esc key typed while a cell editor is active.
            if (e.KeyChar != 0x1B) { // Esc
                return;
            }
            m_ignoreNextEscape = true;
            e.Handled = true;
        }

        /// <summary>
        /// An Escape release that did not follow an editor Esc sets the Cancel result on the parent
        /// form. Nothing happens unless the direct parent is a FormChatStateConfiguration.
        /// </summary>
        void gridControlChatStatePresets_KeyUp(object sender, KeyEventArgs eventArgs) {
            if (eventArgs.KeyCode != Keys.Escape) {
                return;
            }
            if (m_ignoreNextEscape) {
                m_ignoreNextEscape = false;
                return;
            }
            var frm = Parent as FormChatStateConfiguration;
            if (frm == null) {
                return;
            }
            frm.DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid with its columns in order 0 icon, 1 message and 2 delete. CustomDrawCell
        /// and the hover tracking rely on these indices. The colours set here are overwritten by
        /// the skin colours in the constructor.
        /// </summary>
        void InitializeComponent() {
            components = new Container();
            gridControlChatStatePresets = new GridControl();
            gridViewChatStatePresets = new GridView();
            columnStatusIcon = new GridColumn();
            columnStatusMessage = new GridColumn();
            repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            columnDelete = new GridColumn();
            defaultToolTipController = new DefaultToolTipController(components);
            ((ISupportInitialize)gridControlChatStatePresets).BeginInit();
            ((ISupportInitialize)gridViewChatStatePresets).BeginInit();
            ((ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            SuspendLayout();
            // 
            // gridControlChatStatePresets
            // 
            gridControlChatStatePresets.Cursor = Cursors.Default;
            gridControlChatStatePresets.Dock = DockStyle.Fill;
            gridControlChatStatePresets.Location = new Point(0, 0);
            gridControlChatStatePresets.MainView = gridViewChatStatePresets;
            gridControlChatStatePresets.Name = "gridControlChatStatePresets";
            gridControlChatStatePresets.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemTextEdit1 });
            gridControlChatStatePresets.Size = new Size(311, 212);
            gridControlChatStatePresets.TabIndex = 5;
            gridControlChatStatePresets.ViewCollection.AddRange(new BaseView[] { gridViewChatStatePresets });
            gridControlChatStatePresets.EditorKeyPress += gridControlChatStatePresets_EditorKeyPress;
            gridControlChatStatePresets.KeyUp += gridControlChatStatePresets_KeyUp;
            // 
            // gridViewChatStatePresets
            // 
            gridViewChatStatePresets.ActiveFilterEnabled = false;
            gridViewChatStatePresets.Appearance.Empty.BackColor = Color.FromArgb(64, 64, 64);
            gridViewChatStatePresets.Appearance.Empty.Options.UseBackColor = true;
            gridViewChatStatePresets.Appearance.EvenRow.BackColor = Color.FromArgb(63, 63, 63);
            gridViewChatStatePresets.Appearance.EvenRow.Options.UseBackColor = true;
            gridViewChatStatePresets.Appearance.FocusedRow.BackColor = Color.FromArgb(148, 103, 25);
            gridViewChatStatePresets.Appearance.FocusedRow.Options.UseBackColor = true;
            gridViewChatStatePresets.Appearance.HideSelectionRow.BackColor = Color.FromArgb(148, 103, 25);
            gridViewChatStatePresets.Appearance.HideSelectionRow.Options.UseBackColor = true;
            gridViewChatStatePresets.Appearance.OddRow.BackColor = Color.FromArgb(50, 50, 50);
            gridViewChatStatePresets.Appearance.OddRow.Options.UseBackColor = true;
            gridViewChatStatePresets.Appearance.SelectedRow.BackColor = Color.FromArgb(148, 103, 25);
            gridViewChatStatePresets.Appearance.SelectedRow.Options.UseBackColor = true;
            gridViewChatStatePresets.Columns.AddRange(new GridColumn[] { columnStatusIcon, columnStatusMessage, columnDelete });
            gridViewChatStatePresets.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            gridViewChatStatePresets.GridControl = gridControlChatStatePresets;
            gridViewChatStatePresets.Name = "gridViewChatStatePresets";
            gridViewChatStatePresets.OptionsCustomization.AllowColumnMoving = false;
            gridViewChatStatePresets.OptionsCustomization.AllowFilter = false;
            gridViewChatStatePresets.OptionsCustomization.AllowGroup = false;
            gridViewChatStatePresets.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewChatStatePresets.OptionsMenu.EnableColumnMenu = false;
            gridViewChatStatePresets.OptionsMenu.EnableFooterMenu = false;
            gridViewChatStatePresets.OptionsMenu.EnableGroupPanelMenu = false;
            gridViewChatStatePresets.OptionsMenu.ShowAddNewSummaryItem = DefaultBoolean.False;
            gridViewChatStatePresets.OptionsMenu.ShowAutoFilterRowItem = false;
            gridViewChatStatePresets.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            gridViewChatStatePresets.OptionsMenu.ShowGroupSortSummaryItems = false;
            gridViewChatStatePresets.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewChatStatePresets.OptionsSelection.MultiSelect = true;
            gridViewChatStatePresets.OptionsView.EnableAppearanceEvenRow = true;
            gridViewChatStatePresets.OptionsView.EnableAppearanceOddRow = true;
            gridViewChatStatePresets.OptionsView.ShowGroupPanel = false;
            gridViewChatStatePresets.OptionsView.ShowIndicator = false;
            gridViewChatStatePresets.RowHeight = 25;
            // 
            // columnStatusIcon
            // 
            columnStatusIcon.Name = "columnStatusIcon";
            columnStatusIcon.OptionsColumn.AllowEdit = false;
            columnStatusIcon.OptionsColumn.FixedWidth = true;
            columnStatusIcon.OptionsColumn.ShowCaption = false;
            columnStatusIcon.Visible = true;
            columnStatusIcon.VisibleIndex = 0;
            columnStatusIcon.Width = 49;
            // 
            // columnStatusMessage
            // 
            columnStatusMessage.Caption = "Status Message";
            columnStatusMessage.ColumnEdit = repositoryItemTextEdit1;
            columnStatusMessage.Name = "columnStatusMessage";
            columnStatusMessage.Visible = true;
            columnStatusMessage.VisibleIndex = 1;
            columnStatusMessage.Width = 225;
            // 
            // repositoryItemTextEdit1
            // 
            repositoryItemTextEdit1.AutoHeight = false;
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // columnDelete
            // 
            columnDelete.Name = "columnDelete";
            columnDelete.OptionsColumn.AllowEdit = false;
            columnDelete.OptionsColumn.ShowCaption = false;
            columnDelete.Visible = true;
            columnDelete.VisibleIndex = 2;
            columnDelete.Width = 31;
            // 
            // ChatStatePresetsControl
            // 
            defaultToolTipController.SetAllowHtmlText(this, DefaultBoolean.Default);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gridControlChatStatePresets);
            Name = "ChatStatePresetsControl";
            Size = new Size(311, 212);
            Load += ChatStatePresetsControl_Load;
            ((ISupportInitialize)gridControlChatStatePresets).EndInit();
            ((ISupportInitialize)gridViewChatStatePresets).EndInit();
            ((ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ResumeLayout(false);
        }
    }

    /// <summary>
    /// Immutable pair held in a state menu item's Tag: the preset to change and the state to give
    /// it.
    /// </summary>
    class ChatStateConfigMenuData {
        internal ChatStateConfigMenuData(UccChatStatePreset preset, UccXmppPresenceState chosenState) {
            Preset = preset;
            ChosenState = chosenState;
        }

        internal UccChatStatePreset Preset { get; }
        
        internal UccXmppPresenceState ChosenState { get; }
    }
}
