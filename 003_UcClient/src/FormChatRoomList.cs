/*
 * Shows a list of chat rooms in a DevExpress grid and lets the user join them, and lets
 * administrators create or delete rooms. The grid is bound to m_chatRoomInfos, which callers fill
 * through SetChatRooms. For administrators, a blank row held in m_newEntryPreset is appended last;
 * its name and description cells can be edited and show italic placeholders while empty, and its
 * button column offers an add button instead of join. On other rows, the join button or a left
 * double-click asks the server connection to join the room and closes the form with OK, and
 * administrators also get a delete button. Escape closes the form with Cancel, unless an in-place
 * editor has just used that Escape to cancel an edit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using UccAPI;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;

namespace UcClient
{
    /// <summary>
    /// Modal room picker; every outcome that should end the dialog is reported by setting
    /// DialogResult, never by calling Close.
    /// </summary>
    public class FormChatRoomList :
        DevExpress.XtraEditors.XtraForm
    {
        private readonly UccServerConnection m_serverConnection;
        private readonly BarManager m_barManager;
        /// <summary>
        /// Bound list behind the grid; for administrators its last item after SetChatRooms is the
        /// editable add row.
        /// </summary>
        private readonly SortableBindingList<UccChatRoomInfo> m_chatRoomInfos = new SortableBindingList<UccChatRoomInfo>();
        /// <summary>
        /// Italic font used only for the placeholder text drawn in empty add-row cells.
        /// </summary>
        private readonly Font m_emptyValueFont;
        private readonly Brush m_emptyValueBrush;
        /// <summary>
        /// The add row for administrators, found by reference in the edit, draw and button
        /// handlers; it stays null for other users.
        /// </summary>
        private UccChatRoomInfo m_newEntryPreset;
        /// <summary>
        /// Set when Escape is pressed inside a cell editor and read by the KeyUp handler, so
        /// cancelling an edit does not also close the form.
        /// </summary>
        private bool m_ignoreNextEscape;
        /// <summary>
        /// Button editor swapped into the join column only for the add row, so that cell shows the
        /// add button instead of join and delete.
        /// </summary>
        private readonly RepositoryItemButtonEdit m_buttonEdit;
        private readonly bool m_userIsAdmin;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gridControlChatRoomList;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewChatRoomList;
        private DevExpress.XtraGrid.Columns.GridColumn columnRoomName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditRoomName;
        private DevExpress.XtraGrid.Columns.GridColumn columnJoin;
        private DevExpress.XtraGrid.Columns.GridColumn columnRoomDescription;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditRoomDescription;
        private DevExpress.Utils.DefaultToolTipController defaultToolTipController;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditJoin;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;

        /// <summary>
        /// InitializeComponent must run first because the steps below use its columns and editors.
        /// The admin flag is read before the delete button is added at the end. The join column is
        /// bound to Jid, so a button editor's EditValue is the room's Jid, which the handlers use
        /// to find the row.
        /// </summary>
        public FormChatRoomList(BarManager barManager, UccServerConnection serverConnection)
        {
            m_barManager = barManager;
            m_serverConnection = serverConnection;
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
            m_userIsAdmin = m_serverConnection.IsPermissionGranted("administration");

            Text = UccUtils.GetString("TitleChatRoomList");
            columnRoomName.FieldName = nameof(UccChatRoomInfo.Name);
            columnRoomDescription.FieldName = nameof(UccChatRoomInfo.Description);
            columnJoin.FieldName = nameof(UccChatRoomInfo.Jid);

            gridControlChatRoomList.DataSource = m_chatRoomInfos;
            gridControlChatRoomList.KeyUp += gridViewChatRoomList_KeyUp;
            gridViewChatRoomList.CustomDrawCell += gridViewChatRoomList_CustomDrawCell;
            gridViewChatRoomList.CustomRowCellEdit += GridViewChatRoomList_CustomRowCellEdit;
            gridViewChatRoomList.ValidatingEditor += GridViewChatRoomList_ValidatingEditor;

            columnRoomName.Caption = UccUtils.GetString("LabelColumnChatRoomName");
            columnRoomDescription.Caption = UccUtils.GetString("LabelColumnChatRoomDescription");
            // Both columns belong to gridViewChatRoomList, so this handler controls editor opening
            // for the whole view, including the join column.
            columnRoomName.View.ShowingEditor += View_ShowingEditor;
            columnRoomDescription.View.ShowingEditor += View_ShowingEditor;

            var tableEmptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
            var evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
            var oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
            var selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
            var headerFormat = UccSkinManager.GetFormat("Tables", "Header");
            var tooltipSkinFormat = UccSkinManager.GetFormat("Common", "Tooltip");
            var labelFormat = UccSkinManager.GetFormat("Default", "Default");
            // Placeholder font: the default label face and size from the skin, set in italics.
            this.m_emptyValueFont = new Font(labelFormat.Font, labelFormat.FontSize, FontStyle.Italic, labelFormat.FontUnit);
            this.m_emptyValueBrush = UccSkinManager.GetSolidColorBrush(labelFormat.ForeColor);

            // Skin colors applied here replace the fixed colors set in InitializeComponent.
            this.gridViewChatRoomList.Appearance.Empty.BackColor = tableEmptySpaceFormat.BackColor;

            this.gridViewChatRoomList.Appearance.EvenRow.BackColor = evenRowFormat.BackColor;
            this.gridViewChatRoomList.Appearance.OddRow.BackColor = oddRowFormat.BackColor;

            this.gridViewChatRoomList.Appearance.FocusedRow.BackColor = selectedRowFormat.BackColor;
            this.gridViewChatRoomList.Appearance.HideSelectionRow.BackColor = selectedRowFormat.BackColor;
            this.gridViewChatRoomList.Appearance.SelectedRow.BackColor = selectedRowFormat.BackColor;
            this.gridViewChatRoomList.Appearance.HeaderPanel.ForeColor = headerFormat.ForeColor;

            this.gridViewChatRoomList.Appearance.EvenRow.ForeColor = evenRowFormat.ForeColor;
            this.gridViewChatRoomList.Appearance.OddRow.ForeColor = oddRowFormat.ForeColor;

            this.gridViewChatRoomList.Appearance.FocusedRow.ForeColor = selectedRowFormat.ForeColor;
            this.gridViewChatRoomList.Appearance.HideSelectionRow.ForeColor = selectedRowFormat.ForeColor;
            this.gridViewChatRoomList.Appearance.SelectedRow.ForeColor = selectedRowFormat.ForeColor;

            var tooltipFont = new Font(tooltipSkinFormat.Font, tooltipSkinFormat.FontSize, tooltipSkinFormat.FontUnit);
            this.defaultToolTipController.DefaultController.ToolTipStyle = DevExpress.Utils.ToolTipStyle.Windows7;
            this.defaultToolTipController.DefaultController.Appearance.BackColor = tooltipSkinFormat.BackColor;
            this.defaultToolTipController.DefaultController.Appearance.ForeColor = tooltipSkinFormat.ForeColor;
            this.defaultToolTipController.DefaultController.Appearance.BorderColor = tooltipSkinFormat.BorderColor;
            this.defaultToolTipController.DefaultController.Appearance.Options.UseBackColor = true;
            this.defaultToolTipController.DefaultController.Appearance.Font = tooltipFont;
            this.defaultToolTipController.DefaultController.AppearanceTitle.Font = tooltipFont;
            this.defaultToolTipController.DefaultController.AppearanceTitle.ForeColor = tooltipSkinFormat.ForeColor;

            // HideTextEditor shows only the buttons. Clearing the list drops the default button,
            // so the cell shows only the add glyph button.
            m_buttonEdit = new RepositoryItemButtonEdit { TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor };
            m_buttonEdit.Buttons.Clear();
            m_buttonEdit.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            var buttonAdd = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
            {
                Caption = UccUtils.GetString("ButtonAddChatRoom")
            };
            m_buttonEdit.Buttons.Add(buttonAdd);
            // Join, delete and add all go to one handler, which tells them apart by the row's Jid
            // and the button kind.
            this.repositoryItemButtonEditJoin.ButtonPressed += this.RepositoryItemButtonEditJoin_ButtonClick;
            m_buttonEdit.ButtonPressed += this.RepositoryItemButtonEditJoin_ButtonClick;
            gridViewChatRoomList.DoubleClick += this.GridViewChatRoomList_DoubleClick;

            // Puts localized text on the design-time Join glyph button.
            foreach (DevExpress.XtraEditors.Controls.EditorButton button in repositoryItemButtonEditJoin.Buttons)
                if (button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
                    button.Caption = UccUtils.GetString("ButtonJoinChatRoom");
            // Administrators get a second button of kind Right, and the shared handler treats that
            // kind as delete.
            if (m_userIsAdmin)
                repositoryItemButtonEditJoin.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(
                    DevExpress.XtraEditors.Controls.ButtonPredefines.Right, UccUtils.GetString("TooltipDeleteChatRoom")));
        }

        /// <summary>
        /// ForceInitialize builds the view before its row height is set; the skin-scaled height
        /// replaces the design-time value of 25.
        /// </summary>
        private void FormChatRoomList_Load(object sender, EventArgs e)
        {
            gridControlChatRoomList.ForceInitialize();
            gridViewChatRoomList.RowHeight = UccSkinManager.UpScale(23, true);
        }

        /// <summary>
        /// Plain pass-throughs to the base members, sealed so no subclass can override them.
        /// </summary>
        public override sealed Color BackColor { get => base.BackColor; set => base.BackColor = value; }
        public override sealed string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        /// <summary>
        /// Replaces the whole list. Rooms keep the caller's order and are not checked for
        /// duplicates, and the add row is appended after them. Passing an empty list leaves only
        /// the add row for administrators, or an empty grid for other users.
        /// </summary>
        internal void SetChatRooms(List<UccChatRoomInfo> chatRoomInfos)
        {
            m_chatRoomInfos.Clear();
            var usedNames = new HashSet<string>();
            foreach (var chatRoomEntry in chatRoomInfos)
            {
                m_chatRoomInfos.Add(chatRoomEntry);
                usedNames.Add(chatRoomEntry.Name);
            }
            AddNewEntryLineIfUserIsAdmin();
        }

        /// <summary>
        /// A new add row is made on every call, so text typed before a refresh is dropped with the
        /// old row.
        /// </summary>
        private void AddNewEntryLineIfUserIsAdmin()
        {
            if (!m_userIsAdmin)
                return;
            m_newEntryPreset = new UccChatRoomInfo();
            m_chatRoomInfos.Add(m_newEntryPreset);
        }

        /// <summary>
        /// Checks only the name column. An empty name passes so the user can leave the field, and
        /// presence is checked later when Add is pressed. A non-empty name that fails
        /// IsChatRoomNameValid sets Valid to false, which keeps the editor open and shows a
        /// critical error icon until the text is fixed.
        /// </summary>
        private void GridViewChatRoomList_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            var view = sender as GridView;
            if (view == null)
                return;
            if (view.FocusedColumn.FieldName == nameof(UccChatRoomInfo.Name))
            {
                var textEdit = (sender as GridView).ActiveEditor as TextEdit;
                if (textEdit == null)
                    return;
                if (string.IsNullOrEmpty(textEdit.Text) || UccUtils.IsChatRoomNameValid(textEdit.Text))
                {
                    // Clears any icon left from an earlier invalid entry in this editor.
                    this.dxErrorProvider.SetError(textEdit, string.Empty, DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
                    e.ErrorText = string.Empty;
                    e.Valid = true;
                    return;
                }
                e.ErrorText = UccUtils.GetString("MessageErrorChatRoomNameIsInvalid");
                e.Valid = false;
                textEdit.CausesValidation = true;
                this.dxErrorProvider.SetError(textEdit, e.ErrorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
            }
        }

        /// <summary>
        /// Clicks with other mouse buttons are ignored. If the event carries no MouseEventArgs, the
        /// current cursor position is used and the click is still handled.
        /// </summary>
        private void GridViewChatRoomList_DoubleClick(object sender, EventArgs e)
        {
            if (e is MouseEventArgs mouseEventArgs && mouseEventArgs.Button != MouseButtons.Left)
                return;
            var view = (GridView)sender;
            // The screen position is converted to grid control coordinates, which CalcHitInfo
            // expects.
            var gridViewPoint = view.GridControl.PointToClient(Control.MousePosition);
            this.DoRowDoubleClick(view, gridViewPoint);
        }
        /// <summary>
        /// Joins only when the hit lands on a data row whose Jid is non-empty and found in the
        /// list. Negative row handles are skipped. The form closes with OK only if JoinChatRoom
        /// found the room.
        /// </summary>
        private void DoRowDoubleClick(GridView view, Point pt)
        {
            GridHitInfo hitInfo = view.CalcHitInfo(pt);
            if (!hitInfo.InRow && !hitInfo.InRowCell)
                return;

            if (hitInfo.RowHandle < 0)
                return;

            var jid = this.gridViewChatRoomList.GetRowCellValue(hitInfo.RowHandle, columnJoin) as string;
            if (string.IsNullOrEmpty(jid))
                return;
            if (!JoinChatRoom(jid))
                return;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles join, delete and add. A null or empty Jid marks the add row. For administrators,
        /// three checks run in order: name present, name valid, description present. The first
        /// check that fails shows a warning and stops, leaving the form open. If all three pass,
        /// the room is created from the add row's values and the form closes with OK. Other users
        /// pressing a button on a row without a Jid get no response.
        /// </summary>
        private void RepositoryItemButtonEditJoin_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs eventArgs)
        {
            var buttonEdit = sender as ButtonEdit;
            if (buttonEdit == null)
                return;
            var jid = buttonEdit.EditValue as string;
            if (string.IsNullOrEmpty(jid))
            {
                if (!m_userIsAdmin)
                    return;
                if (string.IsNullOrEmpty(m_newEntryPreset.Name))
                {
                    XtraMessageBox.Show(
                        UccUtils.GetString("MessageErrorMissingChatRoomName"),
                        UccUtils.GetString("ApplicationName"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
                if (!UccUtils.IsChatRoomNameValid(m_newEntryPreset.Name))
                {
                    XtraMessageBox.Show(
                        UccUtils.GetString("MessageErrorChatRoomNameIsInvalid"),
                        UccUtils.GetString("ApplicationName"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
                if (string.IsNullOrEmpty(m_newEntryPreset.Description))
                {
                    XtraMessageBox.Show(
                        UccUtils.GetString("MessageErrorMissingChatRoomDescription"),
                        UccUtils.GetString("ApplicationName"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                m_serverConnection.CreatePersistentMultiUserChat(m_newEntryPreset.Name, m_newEntryPreset.Description);
                this.DialogResult = DialogResult.OK;
                return;
            }
            // Glyph is join; Right is the delete button, which only administrators have.
            switch (eventArgs.Button.Kind)
            {
                case DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph:
                    if (!JoinChatRoom(jid))
                        break;
                    this.DialogResult = DialogResult.OK;
                    break;
                case DevExpress.XtraEditors.Controls.ButtonPredefines.Right:
                    DeleteChatRoom(jid);
                    break;
            }
        }

        /// <summary>
        /// Linear search for the first entry with this Jid. Roster-group placeholder entries go
        /// through create-or-join by roster group name; other entries join by room Name. Returns
        /// false when no entry matches, so the caller leaves the form open.
        /// </summary>
        private bool JoinChatRoom(string jid)
        {
            foreach (var chatRoomEntry in m_chatRoomInfos)
            {
                if (chatRoomEntry.Jid != jid)
                    continue;
                if (chatRoomEntry.IsDummyForRosterGroup)
                    m_serverConnection.CreateOrJoinPersistentMultiUserChatForRosterGroup(chatRoomEntry.RosterGroupName);
                else
                    m_serverConnection.JoinPersistentMultiUserChat(chatRoomEntry.Name);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Asks for confirmation with Cancel as the default button, then asks the server to destroy
        /// the first room with this Jid. The row is removed only if the server reports success;
        /// otherwise an error box appears and the row stays. The form stays open in every case.
        /// </summary>
        private void DeleteChatRoom(string jid)
        {
            UccChatRoomInfo deleted = null;
            foreach (var chatRoomEntry in m_chatRoomInfos)
            {
                if (chatRoomEntry.Jid != jid)
                    continue;
                if (XtraMessageBox.Show(
                    UccUtils.GetString("MessageChatRoomConfirmDestroy"),
                    UccUtils.GetString("ApplicationName"),
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    break;

                if (m_serverConnection.DestroyPersistentMultiUserChat(chatRoomEntry.Jid))
                    deleted = chatRoomEntry;
                else
                    XtraMessageBox.Show(
                        UccUtils.GetString("MessageChatRoomCouldNotBeDestroyed"),
                        UccUtils.GetString("ApplicationName"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                break;
            }
            // Removal waits until after the loop so the list is not changed while it is being
            // enumerated.
            if (deleted != null)
                m_chatRoomInfos.Remove(deleted);
        }

        /// <summary>
        /// Raised while a cell editor has focus. Escape arrives as character 27, equal to
        /// Keys.Escape, so the cast comparison matches it.
        /// </summary>
        private void gridControlChatRoomList_EditorKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)Keys.Escape)
                return;
            m_ignoreNextEscape = true;
            e.Handled = true;
        }

        /// <summary>
        /// The add row may edit every cell. Other rows may open an editor only in the join column
        /// (index 2, from the column order in InitializeComponent), which leaves their name and
        /// description read-only while their buttons still work.
        /// </summary>
        private void View_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var view = sender as GridView;
            if (view == null)
                return;
            var row = gridControlChatRoomList.MainView.GetRow(view.FocusedRowHandle) as UccChatRoomInfo;
            if (row == m_newEntryPreset)
                return;
            if (view.FocusedColumn.AbsoluteIndex == 2)
                return;
            e.Cancel = true;
        }

        /// <summary>
        /// Only the add row's join cell gets the add button; all other cells keep the editor their
        /// column assigns.
        /// </summary>
        private void GridViewChatRoomList_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            var row = gridControlChatRoomList.MainView.GetRow(e.RowHandle) as UccChatRoomInfo;
            if (row != m_newEntryPreset)
                return;
            if (e.Column.AbsoluteIndex != 2)
                return;
            e.RepositoryItem = m_buttonEdit;
        }

        /// <summary>
        /// Empty name or description cells in the add row draw localized italic placeholder text
        /// instead of the value. The text sits 3 pixels from the left and is centred vertically: a
        /// 25-pixel cell with 15-pixel text gives a top offset of (25 − 15) / 2 = 5. All other
        /// cells use default drawing, and exceptions thrown while drawing are caught and ignored.
        /// </summary>
        private void gridViewChatRoomList_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                var row = gridControlChatRoomList.MainView.GetRow(e.RowHandle) as UccChatRoomInfo;
                bool isNewEntryPreset = row == m_newEntryPreset;
                switch (e.Column.AbsoluteIndex)
                {
                    case 0:
                        // room name
                        {
                            string str = (e.CellValue as string);
                            if (isNewEntryPreset && string.IsNullOrEmpty(str))
                            {
                                var emptyValue = UccUtils.GetString("MessageEnterChatRoomName");
                                var size = e.Graphics.MeasureString(emptyValue, this.m_emptyValueFont);
                                RectangleF targetRectangle = new RectangleF(e.Bounds.X + 3, e.Bounds.Y + (e.Bounds.Height - size.Height) / 2, size.Width, size.Height);
                                e.Graphics.DrawString(emptyValue, this.m_emptyValueFont, this.m_emptyValueBrush, targetRectangle);
                                e.Handled = true;
                            }
                        }
                        break;
                    case 1:
                        // room description
                        {
                            string str = (e.CellValue as string);
                            if (isNewEntryPreset && string.IsNullOrEmpty(str))
                            {
                                var emptyValue = UccUtils.GetString("MessageEnterChatRoomDescription");
                                var size = e.Graphics.MeasureString(emptyValue, this.m_emptyValueFont);
                                RectangleF targetRectangle = new RectangleF(e.Bounds.X + 3, e.Bounds.Y + (e.Bounds.Height - size.Height) / 2, size.Width, size.Height);
                                e.Graphics.DrawString(emptyValue, this.m_emptyValueFont, this.m_emptyValueBrush, targetRectangle);
                                e.Handled = true;
                            }
                        }
                        break;
                    // The join column always uses default drawing, so its buttons appear normally.
                    case 2: // join button
                        break;
                }
                if (e.Handled)
                    return;
                e.DefaultDraw();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Example: the first Escape inside an editor sets the flag on KeyPress and clears it here
        /// on KeyUp, so the form stays open; a second Escape then closes it with Cancel.
        /// </summary>
        private void gridViewChatRoomList_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape)
                return;
            if (m_ignoreNextEscape)
            {
                m_ignoreNextEscape = false;
                return;
            }
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// components owns the tooltip controller and error provider created in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The column order (name, description, join) fixes the AbsoluteIndex
        /// values 0, 1 and 2 that the handlers test. The colors and the Join caption set here are
        /// replaced by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormChatRoomList));
            this.gridControlChatRoomList = new DevExpress.XtraGrid.GridControl();
            this.gridViewChatRoomList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.columnRoomName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditRoomName = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.columnRoomDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditRoomDescription = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.columnJoin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEditJoin = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.defaultToolTipController = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlChatRoomList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewChatRoomList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditRoomName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditRoomDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditJoin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlChatRoomList
            // 
            this.gridControlChatRoomList.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridControlChatRoomList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControlChatRoomList.Location = new System.Drawing.Point(0, 0);
            this.gridControlChatRoomList.MainView = this.gridViewChatRoomList;
            this.gridControlChatRoomList.Name = "gridControlChatRoomList";
            this.gridControlChatRoomList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                this.repositoryItemTextEditRoomName,
                this.repositoryItemTextEditRoomDescription,
                this.repositoryItemButtonEditJoin});
            this.gridControlChatRoomList.Size = new System.Drawing.Size(415, 318);
            this.gridControlChatRoomList.TabIndex = 5;
            this.gridControlChatRoomList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gridViewChatRoomList});
            this.gridControlChatRoomList.EditorKeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridControlChatRoomList_EditorKeyPress);
            // 
            // gridViewChatRoomList
            // 
            this.gridViewChatRoomList.ActiveFilterEnabled = false;
            this.gridViewChatRoomList.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.gridViewChatRoomList.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewChatRoomList.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(63, 63, 63);
            this.gridViewChatRoomList.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewChatRoomList.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(148, 103, 25);
            this.gridViewChatRoomList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewChatRoomList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(148, 103, 25);
            this.gridViewChatRoomList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewChatRoomList.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.gridViewChatRoomList.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewChatRoomList.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(148, 103, 25);
            this.gridViewChatRoomList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewChatRoomList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                this.columnRoomName,
                this.columnRoomDescription,
                this.columnJoin});
            this.gridViewChatRoomList.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gridViewChatRoomList.GridControl = this.gridControlChatRoomList;
            this.gridViewChatRoomList.Name = "gridViewChatRoomList";
            this.gridViewChatRoomList.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewChatRoomList.OptionsCustomization.AllowFilter = false;
            this.gridViewChatRoomList.OptionsCustomization.AllowGroup = false;
            this.gridViewChatRoomList.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewChatRoomList.OptionsMenu.EnableColumnMenu = false;
            this.gridViewChatRoomList.OptionsMenu.EnableFooterMenu = false;
            this.gridViewChatRoomList.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewChatRoomList.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewChatRoomList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewChatRoomList.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewChatRoomList.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewChatRoomList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewChatRoomList.OptionsSelection.MultiSelect = true;
            this.gridViewChatRoomList.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewChatRoomList.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewChatRoomList.OptionsView.ShowGroupPanel = false;
            this.gridViewChatRoomList.OptionsView.ShowIndicator = false;
            this.gridViewChatRoomList.RowHeight = 25;
            // 
            // columnRoomName
            // 
            this.columnRoomName.Caption = "Name";
            this.columnRoomName.ColumnEdit = this.repositoryItemTextEditRoomName;
            this.columnRoomName.Name = "columnRoomName";
            this.columnRoomName.Visible = true;
            this.columnRoomName.VisibleIndex = 0;
            this.columnRoomName.Width = 114;
            // 
            // repositoryItemTextEditRoomName
            // 
            this.repositoryItemTextEditRoomName.AutoHeight = false;
            this.repositoryItemTextEditRoomName.Name = "repositoryItemTextEditRoomName";
            // 
            // columnRoomDescription
            // 
            this.columnRoomDescription.Caption = "Description";
            this.columnRoomDescription.ColumnEdit = this.repositoryItemTextEditRoomDescription;
            this.columnRoomDescription.Name = "columnRoomDescription";
            this.columnRoomDescription.Visible = true;
            this.columnRoomDescription.VisibleIndex = 1;
            this.columnRoomDescription.Width = 199;
            // 
            // repositoryItemTextEditRoomDescription
            // 
            this.repositoryItemTextEditRoomDescription.AutoHeight = false;
            this.repositoryItemTextEditRoomDescription.Name = "repositoryItemTextEditRoomDescription";
            // 
            // columnJoin
            // 
            this.columnJoin.ColumnEdit = this.repositoryItemButtonEditJoin;
            this.columnJoin.Name = "columnJoin";
            this.columnJoin.OptionsColumn.ShowCaption = false;
            this.columnJoin.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.columnJoin.Visible = true;
            this.columnJoin.VisibleIndex = 2;
            this.columnJoin.Width = 100;
            // 
            // repositoryItemButtonEditJoin
            // 
            this.repositoryItemButtonEditJoin.AutoHeight = false;
            this.repositoryItemButtonEditJoin.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Join", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.repositoryItemButtonEditJoin.Name = "repositoryItemButtonEditJoin";
            this.repositoryItemButtonEditJoin.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // FormChatRoomList
            // 
            this.defaultToolTipController.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 318);
            this.Controls.Add(this.gridControlChatRoomList);
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Shadow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Load += new System.EventHandler(this.FormChatRoomList_Load);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormChatRoomList";
            this.Text = "Chat Rooms";
            ((System.ComponentModel.ISupportInitialize)(this.gridControlChatRoomList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewChatRoomList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditRoomName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditRoomDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditJoin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
