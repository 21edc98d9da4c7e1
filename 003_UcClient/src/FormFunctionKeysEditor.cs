/*
 * Lets the user lay out a phone's function keys on a grid, fill them from a palette of key-type
 * templates, and save the set to the server and optionally provision it to a phone.
 * FormFunctionKeysEditor_Load sends four REST requests. Each answer is passed to the main form's
 * UI thread through BeginInvoke before a Handle* method applies it. The keys live in
 * m_functionKeys, whose list order is the key order. After every insert, removal or resize,
 * NormalizeFunctionKeyPositions makes the Position values strictly increasing and maps each
 * Position to a column-major table cell. Selection, label editing, drag and drop and the
 * properties dialog all work on that list. UpdateFunctionKeyAvailability then enables or disables
 * each palette template using per-type limits and current counts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using IO.Swagger.Model;
using NLog;
using UccAPI;

namespace UcClient {
    public partial class FormFunctionKeysEditor : XtraForm {
        #region Class Members

        /// <summary>
        /// Used by the result callbacks, which log any exception raised while handing a result over
        /// to the UI thread.
        /// </summary>
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Spacing between keys, scaled by the skin manager; it is added once to both the cell
        /// width and the cell height in Init.
        /// </summary>
        private static int m_marginBetweenKeys = UccSkinManager.UpScale(2, true);
        /// <summary>
        /// Width of one grid line between cells. The distance from one cell's start to the next is
        /// the cell size plus this width, and the drag, highlight and layout code all use that
        /// distance.
        /// </summary>
        private static int m_gridLineWidth = UccSkinManager.UpScale(1, true);

        /// <summary>
        /// Skin format of the key labels; Init turns its font, size and unit into m_keyLabelFont.
        /// </summary>
        private readonly UccSkinFormat m_formatKeyRegular =
            UccSkinManager.GetFormat("FunctionKeysEditor", "FunctionKeyTemplate");
        /// <summary>
        /// Cell size in pixels, computed once in Init from the default configured key size, the key
        /// spacing and the form's own Margin; it is not recomputed when the window is resized.
        /// </summary>
        private int m_cellWidth;
        private int m_cellHeight;

        #region Drag and Drop Data

        /// <summary>
        /// Which table cell is highlighted during a drag; the column and row are read only while
        /// m_isDragDropCellMouseOver is true.
        /// </summary>
        private bool m_isDragDropCellMouseOver;
        private int m_dragDropCellMouseOverColumn;
        private int m_dragDropCellMouseOverRow;

        #endregion

        /// <summary>
        /// The keys on the grid, in key order. After NormalizeFunctionKeyPositions their Position
        /// values rise strictly along the list, which GetMaxFunctionKeyPosition (reads the last
        /// element) and InsertFunctionKeysAtPosition (searches by Position) depend on.
        /// </summary>
        private readonly List<VisualFunctionKeyEdit> m_functionKeys = new List<VisualFunctionKeyEdit>();
        /// <summary>
        /// Null when the parameterless constructor is used; the loads in
        /// FormFunctionKeysEditor_Load and the save call are guarded with ?., other uses are not.
        /// </summary>
        private readonly UccServerConnection m_serverConnection;
        /// <summary>
        /// Target of BeginInvoke in every result callback and passed on to each key control and
        /// properties dialog.
        /// </summary>
        private readonly FormMain m_mainForm;
        private readonly BarManager m_barManager;
        /// <summary>
        /// Shared label font handed to every key control and template created by this form.
        /// </summary>
        private Font m_keyLabelFont;
        /// <summary>
        /// Cell fill brushes used by TableLayoutPanelKeys_CellPaint: the form's back color
        /// normally, and a light text color for the cell under a drag.
        /// </summary>
        private Brush m_tableBackgroundBrush;
        private Brush m_tableBackgroundBrushMouseOver;

        /// <summary>
        /// Anchor for Shift+click range selection and the key whose label F2 or a label
        /// double-click opens for editing; null when no anchor is set.
        /// </summary>
        private VisualFunctionKeyEdit m_lastSelectedFunctionKey;
        /// <summary>
        /// Key whose label edit box is open, or null. Only ShowLabelEditBoxForSelectedFunctionKey
        /// sets it, and CancelLabelEditBox or a successful ConfirmLabelEditBox clears it.
        /// </summary>
        private VisualFunctionKeyEdit m_FunctionKeyWithLabelEdit;
        /// <summary>
        /// Key types offered in the palette, filled in HandleOnFunctionKeyDefaultsReceived and read
        /// by GetFunctionKeyParamsesForMenu and GetFunctionKeyParamsForRestKeyType.
        /// </summary>
        private readonly List<RestFunctionKeyParams> m_restFunctionFunctionKeyParams = new List<RestFunctionKeyParams>();
        /// <summary>
        /// Fixed list "00" to "99" built in Init; used keys are filtered out of it per edit.
        /// </summary>
        private readonly List<string> m_availableParkAndOrbitNumbers = new List<string>();
        /// <summary>
        /// Signal numbers from the defaults answer plus one extra entry with Id 0, appended last.
        /// </summary>
        private readonly List<PhoneNumber> m_availableSignalNumbers = new List<PhoneNumber>();
        /// <summary>
        /// Number ids a ForwardSingleNumber key may redirect; a key referring to any other id is
        /// marked with an error.
        /// </summary>
        private readonly List<int> m_permittedNumberIdsForRedirection = new List<int>();
        /// <summary>
        /// Edit model from the defaults answer; null until that answer arrives or when it fails,
        /// and AddNewFunctionKeyAtPosition does nothing while it is null.
        /// </summary>
        private EditFunctionKey m_editFunctionKeyDefaults;
        /// <summary>
        /// Accounts from the accounts answer; null until it arrives. It bounds the BusyLampField
        /// count and feeds the account choices of the properties dialog.
        /// </summary>
        private List<Account> m_availableAccountsForBlfs;
        /// <summary>
        /// Upper limit of keys per type, set in UpdateMaxCountPerKeyType. A value of 0 or a missing
        /// entry makes CanAddFunctionKeyType allow any number of keys.
        /// </summary>
        private readonly Dictionary<FunctionKey.FunctionKeyTypeEnum, int> m_maxCountForFunctionKeyType = new Dictionary<FunctionKey.FunctionKeyTypeEnum, int>();
        /// <summary>
        /// Keys per type currently on the grid; cleared and recounted on each
        /// UpdateFunctionKeyAvailability.
        /// </summary>
        private readonly Dictionary<FunctionKey.FunctionKeyTypeEnum, int> m_currentCountForFunctionKeyType = new Dictionary<FunctionKey.FunctionKeyTypeEnum, int>();
        #region Selection Stuff

        /// <summary>
        /// Rubber-band corners in the form's client coordinates; the start point is set on mouse
        /// down and the end point follows the mouse.
        /// </summary>
        private Point m_multiSelectionStartPoint;
        private Point m_multiSelectionEndPoint;
        /// <summary>
        /// Normalized rectangle from the two corners, with non-negative width and height.
        /// </summary>
        private Rectangle m_multiSelectionRectangle;
        /// <summary>
        /// Rectangle last drawn on screen with a reversible (XOR) frame; it is kept so it can be
        /// drawn again to erase it.
        /// </summary>
        private Rectangle m_drawnMultiSelectionRectangle;
        /// <summary>
        /// True between a mouse down that starts a rubber band and the matching mouse up; move and
        /// up events are ignored while false.
        /// </summary>
        private bool m_showMultiSelectionRectangle;

        #endregion

        #endregion

        #region Construction and Initialisation

        /// <summary>
        /// Designer constructor: the server connection, main form and bar manager stay null.
        /// </summary>
        public FormFunctionKeysEditor() {
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
            Init();
        }

        /// <summary>
        /// Fields are assigned before InitializeComponent and Init, so nothing in the setup sees
        /// them unset.
        /// </summary>
        public FormFunctionKeysEditor(UccServerConnection serverConnection, FormMain formMain, BarManager barManager) {
            m_serverConnection = serverConnection;
            m_mainForm = formMain;
            m_barManager = barManager;
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
            Init();
        }

        /// <summary>
        /// Wires the event handlers not set in the designer, sets up the key grid, computes the
        /// cell size and creates the brushes, the label font and the park-and-orbit list.
        /// Provisioning stays disabled until phones arrive.
        /// </summary>
        private void Init() {
            // install event handlers
            MouseClick += FormFunctionKeysEditor_MouseClick;
            // A click on an empty area of the form, grid, scroll area or palette closes the label
            // editor and clears the selection; clicks on keys go to FuncKeyCtrl_MouseClick
            // instead.
            tableLayoutPanelKeys.MouseClick += FormFunctionKeysEditor_MouseClick;
            xtraScrollableControlKeys.MouseClick += FormFunctionKeysEditor_MouseClick;
            flowLayoutPanelKeyEdits.MouseClick += FormFunctionKeysEditor_MouseClick;

            // Drag and drop onto the grid; the designer already sets AllowDrop on
            // tableLayoutPanelKeys.
            tableLayoutPanelKeys.DragEnter += TableLayoutPanelKeys_DragEnter;
            tableLayoutPanelKeys.DragOver += TableLayoutPanelKeys_DragOver;
            tableLayoutPanelKeys.DragDrop += TableLayoutPanelKeys_DragDrop;
            tableLayoutPanelKeys.DragLeave += TableLayoutPanelKeys_DragLeave;
            // Custom cell painting draws the drag highlight; see TableLayoutPanelKeys_CellPaint.
            tableLayoutPanelKeys.CellPaint += TableLayoutPanelKeys_CellPaint;

            // The form and its direct child controls get the shortcut handler; nested controls do
            // not, and key controls are hooked one by one in
            // AddVisualFunctionKeyEditToTableControl.
            KeyDown += FormFunctionKeysEditor_KeyDown;
            foreach (Control control in Controls) {
                control.KeyDown += FormFunctionKeysEditor_KeyDown;
            }

            // Rubber-band selection starts from the form, the grid or its scroll area, but not
            // from a key control, since those are not hooked here.
            MouseDown += FormFunctionKeysEditor_MouseDown;
            tableLayoutPanelKeys.MouseDown += FormFunctionKeysEditor_MouseDown;
            xtraScrollableControlKeys.MouseDown += FormFunctionKeysEditor_MouseDown;
            MouseMove += FormFunctionKeysEditor_MouseMove;
            tableLayoutPanelKeys.MouseMove += FormFunctionKeysEditor_MouseMove;
            xtraScrollableControlKeys.MouseMove += FormFunctionKeysEditor_MouseMove;
            MouseUp += FormFunctionKeysEditor_MouseUp;
            tableLayoutPanelKeys.MouseUp += FormFunctionKeysEditor_MouseUp;
            xtraScrollableControlKeys.MouseUp += FormFunctionKeysEditor_MouseUp;

            // the table starts with two columns and ten rows, further columns are added as needed
            tableLayoutPanelKeys.GrowStyle = TableLayoutPanelGrowStyle.AddColumns;
            // The starting size of 2 columns by 10 rows lasts only until AdjustTableLayoutPanel
            // first recomputes both counts.
            tableLayoutPanelKeys.ColumnCount = 2;
            tableLayoutPanelKeys.RowCount = 10;

            // A cell holds one key plus the key spacing and the form's left and right margin.
            // TableLayoutPanelKeys_DragOver, GetHighlightedCellRect and AdjustTableLayoutPanel all
            // compute with these values.
            m_cellWidth = VisualFunctionKeyEdit.DefaultWidthConfiguredKey + m_marginBetweenKeys + Margin.Left + Margin.Right;
            m_cellHeight = VisualFunctionKeyEdit.DefaultHeightConfiguredKey + m_marginBetweenKeys + Margin.Top + Margin.Bottom;

            // The table background uses the border color, and the cells are filled over it in
            // TableLayoutPanelKeys_CellPaint.
            tableLayoutPanelKeys.BackColor = UccSkinManager.GetColor(UccColors.UccBorderColor);
            tableLayoutPanelKeys.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;

            // Only the row styles that exist at this point get the cell height;
            // AdjustTableLayoutPanel rebuilds them when the row count changes.
            foreach (RowStyle rowStyle in tableLayoutPanelKeys.RowStyles) {
                rowStyle.Height = m_cellHeight;
            }

            // The normal cell fill is the form's back color, so cells blend with the dialog and
            // only the grid lines show the border color.
            m_tableBackgroundBrush = new SolidBrush(BackColor);
            m_tableBackgroundBrushMouseOver = new SolidBrush(UccSkinManager.GetColor(UccColors.UccTextColorLight));

            // The palette panel starts at the top-left of its scroll area and stretches with its
            // width; its height is set when the templates are built.
            flowLayoutPanelKeyEdits.Location = new Point(0, 0);
            flowLayoutPanelKeyEdits.Width = xtraScrollableControlKeyTemplates.ClientSize.Width;
            flowLayoutPanelKeyEdits.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            // One font instance created here is shared by all keys and templates.
            m_keyLabelFont = new Font(m_formatKeyRegular.Font, m_formatKeyRegular.FontSize,
                m_formatKeyRegular.FontUnit);

            // build list of available park and orbit numbers, 00 .. 99
            for (int n = 0; n < 100; n++) {
                // The "00" format pads single digits, so 7 becomes "07"; the 100 strings match the
                // ParkAndOrbit limit of 100 set in UpdateMaxCountPerKeyType.
                string npoStr = $"{n:00}";
                m_availableParkAndOrbitNumbers.Add(npoStr);
            }

            // Both stay disabled until HandleOnPhonesReceived gets at least one phone id.
            comboBoxEditProvisonPhone.Enabled = false;
            checkEditProvisionToPhone.Enabled = false;
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Keyboard shortcuts, also hooked on every key control. Delete and Ctrl+A close any label
        /// editor first so it does not stay open over a removed or reselected key.
        /// </summary>
        private void FormFunctionKeysEditor_KeyDown(object sender, KeyEventArgs eventArgs) {
            switch (eventArgs.KeyCode) {
                case Keys.Delete:
                    CancelLabelEditBox();
                    DeleteSelectedFunctionKeys();
                    break;
                case Keys.A:
                    // The modifiers must equal Control exactly, so Ctrl+Shift+A does nothing.
                    if (eventArgs.Modifiers == Keys.Control) {
                        CancelLabelEditBox();
                        SelectAllFunctionKeys(true);
                    }

                    break;
                // Opens the label editor for m_lastSelectedFunctionKey, not for the focused
                // control.
                case Keys.F2:
                    ShowLabelEditBoxForSelectedFunctionKey();
                    break;
                case Keys.Escape:
                    // dismiss a showing label edit box first, otherwise close the dialog
                    if (!CancelLabelEditBox()) {
                        DialogResult = DialogResult.Cancel;
                    }

                    break;
                // Enter commits the label edit; without an open editor ConfirmLabelEditBox returns
                // false and nothing happens.
                case Keys.Return:
                    ConfirmLabelEditBox();
                    break;
            }
        }

        /// <summary>
        /// The four requests run side by side and their answers can arrive in any order. The
        /// defaults and accounts answers each rerun UpdateMaxCountPerKeyType, because the limits
        /// need both answers.
        /// </summary>
        private void FormFunctionKeysEditor_Load(object sender, EventArgs e) {
            //load data
            m_serverConnection?.RestApiWrapper.GetEditFunctionKeyDefaultsAsync(OnFunctionKeyDefaultsReceived);
            m_serverConnection?.RestApiWrapper.GetAccountsListAsync(OnAccountsListReceived);
            m_serverConnection?.RestApiWrapper.GetFunctionKeysAsync(OnFunctionKeysReceived);
            m_serverConnection?.RestApiWrapper.GetPhonesForFunctionKeySetAsync(OnPhonesReceived);
        }

        /// <summary>
        /// Adds a key of the default type after the last position by opening the properties dialog.
        /// </summary>
        private void simpleButtonAddKey_Click(object sender, EventArgs e) {
            CancelLabelEditBox();
            AddNewFunctionKeyAfterLastKey();
        }

        private void simpleButtonDeleteSelection_Click(object sender, EventArgs e) {
            CancelLabelEditBox();
            DeleteSelectedFunctionKeys();
        }

        /// <summary>
        /// Apply saves with DialogResult.None, so the dialog stays open after a successful save.
        /// </summary>
        private void simpleButtonApply_Click(object sender, EventArgs e) {
            CancelLabelEditBox();
            SaveFunctionKeys(DialogResult.None);
        }

        /// <summary>
        /// Save passes DialogResult.OK, which HandleOnFunctionKeysSaved or the provisioning answer
        /// sets on the form to close it once the server accepts the set.
        /// </summary>
        private void simpleButtonSave_Click(object sender, EventArgs e) {
            CancelLabelEditBox();
            SaveFunctionKeys(DialogResult.OK);
        }

        /// <summary>
        /// The designer also sets DialogResult.Cancel on this button, so the dialog closes either
        /// way; the handler closes an open label editor first.
        /// </summary>
        private void simpleButtonCancel_Click(object sender, EventArgs e) {
            CancelLabelEditBox();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Clicking anywhere outside a key clears every selection.
        /// </summary>
        private void FormFunctionKeysEditor_MouseClick(object sender, MouseEventArgs e) {
            CancelLabelEditBox();
            SelectAllFunctionKeys(false);
        }

        /// <summary>
        /// Selects a key on a plain left press, before the click arrives.
        /// </summary>
        private void FunctionKeyEdit_MouseDown(object sender, MouseEventArgs mouseEventArgs) {
            CancelLabelEditBox();

            VisualFunctionKeyEdit functionKeyEdit = sender as VisualFunctionKeyEdit;
            if (functionKeyEdit == null) {
                return;
            }

            // The comparison is exact, so Ctrl+Shift counts as neither Ctrl nor Shift.
            Keys modifierKeys = ModifierKeys;
            bool isControlDown = modifierKeys == Keys.Control;
            bool isShiftDown = modifierKeys == Keys.Shift;

            // ignore mouse buttons others than left button
            if (mouseEventArgs.Button != MouseButtons.Left) {
                return;
            }

            // ignore mouse button if ctrl or shift are pressed
            if (isControlDown) {
                return;
            }

            if (isShiftDown) {
                return;
            }

            // ignore mouse button if this function edit function key  is already selected
            if (functionKeyEdit.IsSelected) {
                return;
            }

            // Pressing on a key that is already selected does not change the selection. A
            // multi-selection therefore survives the press and is what
            // GetDraggedFunctionKeyControls collects if a drag follows.
            SelectFunctionKey(functionKeyEdit);
        }

        /// <summary>
        /// Click handler for keys: a right click selects the key if needed and opens the context
        /// menu; a left click toggles, extends or replaces the selection depending on Ctrl and
        /// Shift.
        /// </summary>
        private void FuncKeyCtrl_MouseClick(object sender, MouseEventArgs mouseEventArgs) {
            CancelLabelEditBox();

            VisualFunctionKeyEdit functionKeyEdit = sender as VisualFunctionKeyEdit;
            if (functionKeyEdit == null) {
                return;
            }

            Keys modifierKeys = ModifierKeys;
            bool isControlDown = modifierKeys == Keys.Control;
            bool isShiftDown = modifierKeys == Keys.Shift;

            // A right click on a key that is part of a multi-selection keeps the selection, so the
            // menu offers "delete selected".
            if (mouseEventArgs.Button == MouseButtons.Right) {
                if (!functionKeyEdit.IsSelected) {
                    SelectFunctionKey(functionKeyEdit);
                }

                ShowContextMenu(mouseEventArgs, functionKeyEdit);
            }
            else if (mouseEventArgs.Button == MouseButtons.Left) {
                // Ctrl toggles one key, Shift selects the range from the anchor to this key, and a
                // plain click selects this key alone.
                if (isControlDown) {
                    ToggleFunctionKeySelection(functionKeyEdit);
                }
                else if (isShiftDown) {
                    SelectFunctionKeyRange(functionKeyEdit);
                }
                else {
                    SelectFunctionKey(functionKeyEdit);
                }
            }
        }

        /// <summary>
        /// A double-click on the label text edits the label in place; anywhere else on the key it
        /// opens the properties dialog.
        /// </summary>
        private void VisualFunctionKeyEdit_MouseDoubleClick(object sender, MouseEventArgs e) {
            CancelLabelEditBox();

            VisualFunctionKeyEdit functionKeyEdit = sender as VisualFunctionKeyEdit;
            if (functionKeyEdit == null) {
                return;
            }

            // if click point is on label  we present a editor for the label text
            // otherwise we present the properties dialog
            if (functionKeyEdit.IsPointOnLabel(e.Location)) {
                // This edits m_lastSelectedFunctionKey, not the sender. It relies on the preceding
                // click having made this key the anchor, as SelectFunctionKey does for a plain
                // click.
                ShowLabelEditBoxForSelectedFunctionKey();
            }
            else {
                EditFunctionKey(functionKeyEdit);
            }
        }

        /// <summary>
        /// Double-clicking a palette template adds a key of that type after the last key.
        /// </summary>
        private void VisualFunctionKeyEditTemplate_MouseDoubleClick(object sender, MouseEventArgs e) {
            VisualFunctionKeyEdit functionKeyEdit = sender as VisualFunctionKeyEdit;
            if (functionKeyEdit == null) {
                return;
            }

            // The template's type is used; BusyLampField is used only if the template has no
            // model.
            AddNewFunctionKeyAfterLastKey(functionKeyEdit?.FunctionKeyModel?.FunctionKeyType ??
                                          FunctionKey.FunctionKeyTypeEnum.BusyLampField);
        }

        /// <summary>
        /// Handles the delete button inside a key.
        /// </summary>
        private void VisualFunctionKeyEdit_ButtonDeleteFunctionKeyClicked(object sender, EventArgs e) {
            CancelLabelEditBox();

            VisualFunctionKeyEdit functionKeyEdit = sender as VisualFunctionKeyEdit;
            if (functionKeyEdit == null) {
                return;
            }

            // Removing with normalization recomputes the grid. The recount afterwards re-enables
            // templates whose type limit is no longer reached.
            RemoveVisualFunctionKeyEdit(functionKeyEdit, true);

            UpdateFunctionKeyAvailability();
        }

        private void VisualFunctionKeyEdit_ButtonEditFunctionKeyClicked(object sender, EventArgs e) {
            CancelLabelEditBox();

            VisualFunctionKeyEdit functionKeyEdit = sender as VisualFunctionKeyEdit;
            if (functionKeyEdit == null) {
                return;
            }

            EditFunctionKey(functionKeyEdit);
        }

        /// <summary>
        /// Context menu for a key. With more than one key selected it offers only "delete
        /// selected"; otherwise it offers edit and delete for this key.
        /// </summary>
        private void ShowContextMenu(MouseEventArgs mouseEventArgs, VisualFunctionKeyEdit functionKeyEdit) {
            CancelLabelEditBox();
            
            bool isMultiSelection = IsMultiSelection();
            
            PopUpMenuEx popupMenu = new PopUpMenuEx(m_barManager, true);

            if (isMultiSelection) {
                BarButtonItem itemDeleteSelected =
                    new BarButtonItem(m_barManager, UccUtils.GetString("MenuFunctionKeyDeleteSelected"));
                itemDeleteSelected.ItemClick += ItemDeleteSelected_ItemClick;
                // The clicked key rides along in Tag so the item handlers know which key the menu
                // was opened for.
                itemDeleteSelected.Tag = functionKeyEdit;
                popupMenu.AddItem(itemDeleteSelected);
            }
            else {
                BarButtonItem itemEdit = new BarButtonItem(m_barManager, UccUtils.GetString("MenuFunctionKeyEdit"));
                itemEdit.ItemClick += ItemEdit_ItemClick;
                itemEdit.Tag = functionKeyEdit;
                popupMenu.AddItem(itemEdit);

                BarButtonItem itemDelete =
                    new BarButtonItem(m_barManager, UccUtils.GetString("MenuFunctionKeyDelete"));
                itemDelete.ItemClick += ItemDelete_ItemClick;
                itemDelete.Tag = functionKeyEdit;
                popupMenu.AddItem(itemDelete);
            }

            // The click location is relative to the key, so it is converted to screen coordinates
            // for the popup.
            popupMenu.ShowPopup(m_barManager, functionKeyEdit.PointToScreen(mouseEventArgs.Location));
        }

        private void ItemEdit_ItemClick(object sender, ItemClickEventArgs eventArgs) {
            VisualFunctionKeyEdit functionKeyEdit = eventArgs.Item?.Tag as VisualFunctionKeyEdit;
            if (functionKeyEdit == null) {
                return;
            }

            EditFunctionKey(functionKeyEdit);
        }

        /// <summary>
        /// Removes the key from the menu and normalizes the grid.
        /// </summary>
        private void ItemDelete_ItemClick(object sender, ItemClickEventArgs eventArgs) {
            VisualFunctionKeyEdit functionKeyEdit = eventArgs.Item?.Tag as VisualFunctionKeyEdit;
            if (functionKeyEdit == null) {
                return;
            }

            RemoveVisualFunctionKeyEdit(functionKeyEdit, true);
        }

        private void ItemDeleteSelected_ItemClick(object sender, ItemClickEventArgs eventArgs) {
            DeleteSelectedFunctionKeys();
        }

        /// <summary>
        /// Opens the properties dialog for an existing key. If its edit model is not cached yet, it
        /// is fetched first and HandleOnFunctionKeyEditReceived opens the dialog when the answer
        /// arrives.
        /// </summary>
        private void EditFunctionKey(VisualFunctionKeyEdit visualFunctionKeyEdit) {
            if (visualFunctionKeyEdit.EditFunctionKeyModel != null) {
                // the edit model is already present, so we can show the dialog directly
                ShowEditExistingFunctionKey(visualFunctionKeyEdit);
            }
            else {
                // otherwise we have to get the edit model first, and we will show the dialog when the edit answer arrives
                m_serverConnection.RestApiWrapper.GetEditFunctionKeyAsync(visualFunctionKeyEdit.FunctionKeyModel.Id, OnFunctionKeyEditReceived);
            }
        }

        /// <summary>
        /// Like the other result callbacks: results that arrive after the dialog is disposed are
        /// dropped, the rest run on the main form's UI thread through BeginInvoke, and any
        /// exception from handing them over is logged.
        /// </summary>
        private void OnFunctionKeyEditReceived(RestApiResult result) {
            try {
                if (IsDisposed) {
                    return;
                }

                m_mainForm.BeginInvoke(new Action(() => HandleOnFunctionKeyEditReceived(result)));
            }
            catch (Exception e) {
                m_logger.ErrorException("", e);
            }
        }

        private void OnFunctionKeyDefaultsReceived(RestApiResult result) {
            try {
                if (IsDisposed) {
                    return;
                }

                m_mainForm.BeginInvoke(new Action(() => HandleOnFunctionKeyDefaultsReceived(result)));
            }
            catch (Exception e) {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Rebuilds everything that comes from the edit defaults: the palette templates, the
        /// per-type limits, the selectable signal numbers and the ids allowed for redirection.
        /// </summary>
        private void HandleOnFunctionKeyDefaultsReceived(RestApiResult result) {
            EditFunctionKey defaults = (result as RestApiResultEditFunctionKey)?.Result;
            // Clears the earlier palette first, so a repeated answer does not add the templates
            // twice.
            m_restFunctionFunctionKeyParams.Clear();
            flowLayoutPanelKeyEdits.Controls.Clear();
            flowLayoutPanelKeyEdits.Height = 0;
            m_editFunctionKeyDefaults = defaults;

            // Without defaults the palette stays empty and the lists below keep their previous
            // contents; new keys cannot be added then.
            if (m_editFunctionKeyDefaults == null) {
                return;
            }

            // All sixteen types are added with ShowInMenu set, in the order they appear in the
            // palette and in GetFunctionKeyParamsesForMenu.
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.BusyLampField, true, "KEYTYPENAME_BUSYLAMPFIELD"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.QuickDial, true, "KEYTYPENAME_QUICKDIAL"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.ForwardSingleNumber, true, "KEYTYPENAME_FORWARDSINGLENUMBER"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.ForwardAllNumbers, true, "KEYTYPENAME_FORWARDALLNUMBERS"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.ForwardToTarget, true, "KEYTYPENAME_FORWARDTOTARGET"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.GroupLogin, true, "KEYTYPENAME_GROUPLOGIN"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.DoNotDisturb, true, "KEYTYPENAME_DONOTDISTURB"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.CompletionOfCallsToBusySubscriber, true, "KEYTYPENAME_COMPLETIONOFCALLSTOBUSYSUBSCRIBER"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.ParkAndOrbit, true, "KEYTYPENAME_PARKANDORBIT"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.SignalNumber, true, "KEYTYPENAME_SIGNALNUMBER"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.ModuleActivation, true, "KEYTYPENAME_MODULEACTIVATION"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.PhoneAddressBook, true, "KEYTYPENAME_PHONEADDRESSBOOK"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.PhoneCallList, true, "KEYTYPENAME_PHONECALLLIST"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.PhoneDTMF, true, "KEYTYPENAME_PHONEDTMF"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.PhoneGenericURL, true, "KEYTYPENAME_PHONEGENERICURL"));
            m_restFunctionFunctionKeyParams.Add(new RestFunctionKeyParams(FunctionKey.FunctionKeyTypeEnum.Seperator, true, "KEYTYPENAME_SEPARATOR"));

            // The limits depend on the defaults just stored; the accounts part is refreshed again
            // when the accounts answer arrives.
            UpdateMaxCountPerKeyType();
            
            int addedHeight = 0;
            
            foreach (RestFunctionKeyParams paramRestFunctionKeyParams in m_restFunctionFunctionKeyParams) {
                if (paramRestFunctionKeyParams.ShowInMenu) {
                    // Template keys are plain models that exist only to show a type in the palette
                    // and to be dragged or double-clicked.
                    FunctionKey templateFunctionKey = new FunctionKey(null, null, null, null, null, null, null, null,
                        null, null, null, null, default(FunctionKey.FunctionKeyTypeEnum), null, null, null, null,
                        null, null, null);
                    templateFunctionKey.FunctionKeyType = paramRestFunctionKeyParams.RestFunctionKeyType;
                    templateFunctionKey.Name = paramRestFunctionKeyParams.GenericMenuName;
                    // the template Id is -1, so we can identify it later while dragging
                    templateFunctionKey.Id = "-1";

                    VisualFunctionKeyEdit visualFunctionKeyEdit = new VisualFunctionKeyEdit(m_serverConnection, m_mainForm, templateFunctionKey, m_keyLabelFont, m_barManager, true);
                    flowLayoutPanelKeyEdits.Controls.Add(visualFunctionKeyEdit);
                    // The panel height becomes the sum of each template's height and vertical
                    // margins.
                    addedHeight += visualFunctionKeyEdit.Height + visualFunctionKeyEdit.Margin.Top + visualFunctionKeyEdit.Margin.Bottom;

                    // Only double-click is hooked here; dragging a template is handled by the
                    // grid's drag events, where a source not parented to the grid counts as a
                    // copy.
                    visualFunctionKeyEdit.MouseDoubleClick += VisualFunctionKeyEditTemplate_MouseDoubleClick;
                }
            }

            flowLayoutPanelKeyEdits.Height = addedHeight;

            // form phone number edit
            m_availableSignalNumbers.Clear();
            // The signal numbers offered come from the defaults; the list is cleared first so a
            // repeated answer replaces it.
            if (m_editFunctionKeyDefaults.EditFunctionKeySignalNumber?.PossibleSignalnumbers != null) {
                foreach (PhoneNumber phoneNumber in m_editFunctionKeyDefaults.EditFunctionKeySignalNumber
                    .PossibleSignalnumbers) {
                    m_availableSignalNumbers.Add(phoneNumber);
                }
            }

            // The extra entry with Id 0 is appended after the server's numbers.
            // GetUnassignedPhoneNumbersForEditingThisFunctionKey maps a missing DisplayNumberId to
            // 0, so a SignalNumber key without a number id hides this entry.
            m_availableSignalNumbers.Add(new PhoneNumber(null, null, null, null, null, null, null, null, null, null,
                default(PhoneNumber.TypeEnum)) { Id = 0 });

            m_permittedNumberIdsForRedirection.Clear();
            // Without the "group_redirection" permission, group numbers are left out of the
            // permitted ids, and forwards that use them get an error in
            // ShowErrorsForNotPermittedKeyTypes.
            bool redirectionGroupPermitted = m_serverConnection.IsPermissionGranted("group_redirection");
            if (m_editFunctionKeyDefaults.EditFunctionKeyForwardNumberUnconditional?.EditCalledNumbers != null) {
                foreach (EditFunctionKeyForwardNumberUnconditionalNumberSetting accountSetting in m_editFunctionKeyDefaults
                    .EditFunctionKeyForwardNumberUnconditional?.EditCalledNumbers) {
                    if (!redirectionGroupPermitted) {
                        // hide group numbers for forwards if user has no permission to edit group reference
                        if (accountSetting.Group ?? false) {
                            continue;
                        }
                    }

                    // A missing NumberId is stored as 0.
                    m_permittedNumberIdsForRedirection.Add(accountSetting.NumberId ?? 0);
                }
            }
        }

        /// <summary>
        /// Accounts answer callback; see OnFunctionKeyEditReceived for the shared pattern.
        /// </summary>
        private void OnAccountsListReceived(RestApiResult restApiResult) {
            try {
                if (IsDisposed) {
                    return;
                }

                m_mainForm.BeginInvoke(new Action(() => HandleOnAccountsListReceived(restApiResult)));
            }
            catch (Exception e) {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// An answer of another result type leaves the accounts and limits unchanged.
        /// </summary>
        private void HandleOnAccountsListReceived(RestApiResult result) {
            RestApiResultGetAccountList defaultsResult = result as RestApiResultGetAccountList;
            if (defaultsResult == null) {
                return;
            }

            m_availableAccountsForBlfs = defaultsResult.Result;
            // The BusyLampField limit equals the account count, so it must be recomputed now.
            UpdateMaxCountPerKeyType();
        }

        private void OnPhonesReceived(RestApiResult result) {
            try {
                if (IsDisposed) {
                    return;
                }

                m_mainForm.BeginInvoke(new Action(() => HandleOnPhonesReceived(result)));
            }
            catch (Exception e) {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Fills the phone picker. Provisioning controls are enabled only when the answer has at
        /// least one phone id; otherwise the picker is left empty and both controls keep their
        /// state.
        /// </summary>
        private void HandleOnPhonesReceived(RestApiResult result) {
            List<string> phoneIds = (result as RestApiResultGetPhones)?.PhoneIds;
            comboBoxEditProvisonPhone.Properties.Items.Clear();

            if (phoneIds == null) {
                return;
            }

            if (phoneIds.Count == 0) {
                return;
            }

            foreach (string phoneId in phoneIds) {
                comboBoxEditProvisonPhone.Properties.Items.Add(phoneId);
            }

            // The first phone is preselected, so a checked provisioning box always has a target
            // phone.
            comboBoxEditProvisonPhone.SelectedIndex = 0;
            checkEditProvisionToPhone.Enabled = true;
            comboBoxEditProvisonPhone.Enabled = true;
        }

        private void OnFunctionKeysReceived(RestApiResult result) {
            try {
                if (IsDisposed) {
                    return;
                }

                m_mainForm.BeginInvoke(new Action(() => HandleOnFunctionKeysReceived(result)));
            }
            catch (Exception e) {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Replaces the grid with the server's key set in answer order, normalizes positions, marks
        /// keys with errors, and updates the palette.
        /// </summary>
        private void HandleOnFunctionKeysReceived(RestApiResult result) {
            List<FunctionKey> functionKeys = (result as RestApiResultGetAllFunctionKeys)?.FunctionKeys;

            // The grid is cleared even when the answer failed, leaving an empty grid instead of
            // stale keys.
            ClearVisualFunctionKeyEdits();

            if (functionKeys == null) {
                return;
            }

            // The keys are added in answer order; normalization then only moves keys whose
            // Position is not above the previous key's.
            AddVisualFunctionKeyEdits(functionKeys, true);

            // update if the function key types have to be removed from the choices
            // because they are used once
            UpdateFunctionKeyAvailability();
        }

        #endregion

        #region Multiselection by Rubberband

        /// <summary>
        /// Starts a rubber band on mouse down over the form, grid or scroll area.
        /// </summary>
        private void FormFunctionKeysEditor_MouseDown(object sender, MouseEventArgs e) {
            CancelLabelEditBox();
            StartMultiSelection();
        }

        private void FormFunctionKeysEditor_MouseMove(object sender, MouseEventArgs e) {
            UpdateMultiSelection();
        }

        private void FormFunctionKeysEditor_MouseUp(object sender, MouseEventArgs e) {
            EndMultiSelection();
        }

        private void StartMultiSelection() {
            // Control.MousePosition is in screen coordinates and is converted to the form's client
            // area, so the points match whichever control raised the event.
            m_multiSelectionStartPoint = PointToClient(Control.MousePosition);
            m_multiSelectionEndPoint = m_multiSelectionStartPoint;
            m_showMultiSelectionRectangle = true;
        }

        private void UpdateMultiSelection() {
            if (!m_showMultiSelectionRectangle) {
                return;
            }

            // Nothing happens unless a rubber band was started.
            m_multiSelectionEndPoint = PointToClient(Control.MousePosition);
            UpdateSelectionRect();
        }

        /// <summary>
        /// On mouse up, applies the rubber band to the selection and erases its frame.
        /// </summary>
        private void EndMultiSelection() {
            if (!m_showMultiSelectionRectangle) {
                return;
            }

            // The flag is cleared first, so later mouse moves no longer change the band.
            m_showMultiSelectionRectangle = false;

            UpdateSelectionRect();
            SelectFunctionKeysFromMultiSelectionRectangle();
            ClearSelectionRect();
        }

        /// <summary>
        /// Setting both corners to the origin gives a zero-sized rectangle, so UpdateSelectionRect
        /// erases the old frame and draws no new one.
        /// </summary>
        private void ClearSelectionRect() {
            m_multiSelectionStartPoint = m_multiSelectionEndPoint = new Point(0, 0);
            UpdateSelectionRect();
        }

        /// <summary>
        /// Reversible frames are drawn in XOR mode: drawing the same rectangle a second time erases
        /// it. Each update therefore redraws the previous rectangle before drawing the new one; a
        /// zero width or height is never drawn, which keeps draws and erases paired.
        /// </summary>
        private void UpdateSelectionRect() {
            if (m_drawnMultiSelectionRectangle.Width != 0 && m_drawnMultiSelectionRectangle.Height != 0) {
                ControlPaint.DrawReversibleFrame(RectangleToScreen(m_drawnMultiSelectionRectangle), BackColor, FrameStyle.Dashed);
            }

            // Normalizes the two corners; start (50,80) and end (20,30) give left 20, top 30,
            // width 30, height 50.
            int left = Math.Min(m_multiSelectionStartPoint.X, m_multiSelectionEndPoint.X);
            int top = Math.Min(m_multiSelectionStartPoint.Y, m_multiSelectionEndPoint.Y);
            int width = Math.Abs(m_multiSelectionEndPoint.X - m_multiSelectionStartPoint.X);
            int height = Math.Abs(m_multiSelectionEndPoint.Y - m_multiSelectionStartPoint.Y);

            m_multiSelectionRectangle = new Rectangle(left, top, width, height);
            m_drawnMultiSelectionRectangle = m_multiSelectionRectangle;

            if (m_drawnMultiSelectionRectangle.Width != 0 && m_drawnMultiSelectionRectangle.Height != 0) {
                ControlPaint.DrawReversibleFrame(RectangleToScreen(m_drawnMultiSelectionRectangle), BackColor, FrameStyle.Dashed);
            }
        }

        /// <summary>
        /// Selects every key whose bounds meet the rubber band, using the coordinates of the key
        /// scroll area.
        /// </summary>
        private void SelectFunctionKeysFromMultiSelectionRectangle() {
            Point panelFunctionKeysLocation = panelControlFunctionKeys.Location;

            Rectangle rectangle = m_multiSelectionRectangle;
            // Subtracting the panel's location moves the band from form coordinates into the key
            // panel's coordinates. Clipping to the scroll area's client rectangle ignores any part
            // of the band outside the key area.
            rectangle.Offset(-panelFunctionKeysLocation.X, -panelFunctionKeysLocation.Y);
            rectangle.Intersect(xtraScrollableControlKeys.ClientRectangle);

            Point tableLayoutLocation = tableLayoutPanelKeys.Location;

            // Each key's bounds are moved by its location in the table and by the table's location
            // in the scroll area, so they compare with the band in the same coordinates.
            foreach (VisualFunctionKeyEdit control in m_functionKeys) {
                Rectangle controlRectangle = control.ClientRectangle;
                controlRectangle.Offset(control.Location);
                controlRectangle.Offset(tableLayoutLocation);

                bool inRect = controlRectangle.IntersectsWith(rectangle);
                // Every key is set, so keys outside the band become unselected.
                control.SetSelected(inRect);
            }
        }

        #endregion

        #region Selection

        /// <summary>
        /// Makes one key the only selection and the Shift-click anchor.
        /// </summary>
        private void SelectFunctionKey(VisualFunctionKeyEdit functionKeyEdit) {
            if (functionKeyEdit == null) {
                return;
            }

            functionKeyEdit.SetSelected(true);
            m_lastSelectedFunctionKey = functionKeyEdit;

            foreach (VisualFunctionKeyEdit control in m_functionKeys) {
                if (control == functionKeyEdit) {
                    continue;
                }

                control.SetSelected(false);
            }
        }

        /// <summary>
        /// Selects the keys whose Position lies between the anchor and the clicked key. If the
        /// anchor is at 3 and key 7 is clicked, positions 3 through 7 are selected and all others
        /// are cleared.
        /// </summary>
        private void SelectFunctionKeyRange(VisualFunctionKeyEdit functionKeyEdit) {
            if (functionKeyEdit == null) {
                return;
            }

            // Without an anchor the range is the clicked key alone.
            int pos1 = m_lastSelectedFunctionKey?.Position ?? functionKeyEdit.Position;
            int pos2 = functionKeyEdit.Position;
            int lower = Math.Min(pos1, pos2);
            int upper = Math.Max(pos1, pos2);

            foreach (VisualFunctionKeyEdit control in m_functionKeys) {
                int pos = control.Position;
                bool inRange = pos >= lower && pos <= upper;
                control.SetSelected(inRange);
            }

            // The anchor is cleared, so a following Shift+click selects just the clicked key.
            m_lastSelectedFunctionKey = null;
        }

        /// <summary>
        /// Ctrl+click: flips one key and makes it the anchor if it is now selected; otherwise
        /// clears the anchor.
        /// </summary>
        private void ToggleFunctionKeySelection(VisualFunctionKeyEdit functionKeyEdit) {
            if (functionKeyEdit == null) {
                return;
            }

            functionKeyEdit.SetSelected(!functionKeyEdit.IsSelected);
            m_lastSelectedFunctionKey = functionKeyEdit.IsSelected ? functionKeyEdit : null;
        }

        /// <summary>
        /// Selects or clears every key; the anchor stays as it is.
        /// </summary>
        private void SelectAllFunctionKeys(bool select) {
            foreach (VisualFunctionKeyEdit control in m_functionKeys) {
                control.SetSelected(select);
            }
        }

        /// <summary>
        /// Counts selected keys and stops at the second one, since only "more than one" matters.
        /// </summary>
        private bool IsMultiSelection() {
            int noOfSelected = 0;
            foreach (VisualFunctionKeyEdit control in m_functionKeys) {
                if (control.IsSelected) {
                    noOfSelected++;
                }

                if (noOfSelected > 1) {
                    break;
                }
            }

            return noOfSelected > 1;
        }

        /// <summary>
        /// Deletes the selected keys, normalizes the grid, and recounts the palette limits.
        /// </summary>
        private void DeleteSelectedFunctionKeys() {
            // copy selected controls to local list to avoid
            // modification while enumeration (that'll happen
            // if calling function RemoveVisualFunctionKeyEdit() iterating m_functionKeys list)
            List<VisualFunctionKeyEdit> selectedControls = new List<VisualFunctionKeyEdit>();

            foreach (VisualFunctionKeyEdit control in m_functionKeys) {
                if (control.IsSelected) {
                    selectedControls.Add(control);
                }
            }

            // Removing the collected keys with normalization renumbers the grid once after the
            // whole batch.
            RemoveVisualFunctionKeyEdits(selectedControls, true);

            // update if the function key types have to be removed from the choices
            // because they are used once
            UpdateFunctionKeyAvailability();
        }

        #endregion

        #region Label Editing

        /// <summary>
        /// Opens the label editor on the anchor key after closing any editor that is already open.
        /// </summary>
        private void ShowLabelEditBoxForSelectedFunctionKey() {
            // dismiss any showing edit box
            CancelLabelEditBox();

            if (m_lastSelectedFunctionKey == null) {
                return;
            }

            m_FunctionKeyWithLabelEdit = m_lastSelectedFunctionKey;
            m_FunctionKeyWithLabelEdit.ShowLabelEditBox();
        }

        /// <summary>
        /// Hides the editor without keeping its text. Returns true only if one was open, which lets
        /// Escape close the editor first and the dialog on a second press.
        /// </summary>
        private bool CancelLabelEditBox() {
            if (m_FunctionKeyWithLabelEdit == null) {
                return false;
            }

            m_FunctionKeyWithLabelEdit.HideLabelEditBox();
            m_FunctionKeyWithLabelEdit = null;
            return true;
        }

        /// <summary>
        /// Commits the label edit. If the key rejects the text, false is returned and the editor
        /// stays open for correction.
        /// </summary>
        private bool ConfirmLabelEditBox() {
            if (m_FunctionKeyWithLabelEdit == null) {
                return false;
            }

            if (!m_FunctionKeyWithLabelEdit.ConfirmLabelEditBox()) {
                return false;
            }

            m_FunctionKeyWithLabelEdit.HideLabelEditBox();
            m_FunctionKeyWithLabelEdit = null;
            return true;
        }

        #endregion
        
        #region Save

        /// <summary>
        /// Sends the whole set to the server in list order. Keys are first re-marked with errors
        /// for types the user may not have, but these markings do not stop the request.
        /// </summary>
        private void SaveFunctionKeys(DialogResult dialogResult) {
            ClearErrors();
            ShowErrorsForNotPermittedKeyTypes();
            
            List<FunctionKey> functionKeys = new List<FunctionKey>();

            foreach (VisualFunctionKeyEdit control in m_functionKeys) {
                functionKeys.Add(control.FunctionKeyModel);
            }

            // The requested dialog result travels with the request and returns in the answer, so
            // Apply and Save share one result handler.
            m_serverConnection?.RestApiWrapper.UpdateFunctionKeySetAsync(functionKeys, OnFunctionKeysSaved, dialogResult);
        }

        /// <summary>
        /// Save answer callback; see OnFunctionKeyEditReceived for the shared pattern.
        /// </summary>
        private void OnFunctionKeysSaved(RestApiResult result) {
            try {
                if (IsDisposed) {
                    return;
                }

                m_mainForm.BeginInvoke(new Action(() => HandleOnFunctionKeysSaved(result)));
            }
            catch (Exception e) {
                m_logger.ErrorException("", e);
            }
        }
        
        /// <summary>
        /// Provisioning answer callback; see OnFunctionKeyEditReceived for the shared pattern.
        /// </summary>
        private void CallbackFunctionKeysProvisioned(RestApiResult result) {
            try {
                if (IsDisposed) {
                    return;
                }

                m_mainForm.BeginInvoke(new Action(() => HandleOnCallbackFunctionKeysProvisioned(result)));
            }
            catch (Exception e) {
                m_logger.ErrorException("", e);
            }
        }

        private void HandleOnFunctionKeyEditReceived(RestApiResult result) {
            // The answer names the key it belongs to; the properties dialog opens for that key
            // once its edit model is known.
            RestApiResultEditFunctionKey editResult = result as RestApiResultEditFunctionKey;
            // A failed request or an empty model shows an error box and opens no dialog.
            if (editResult?.Result == null) {
                ShowRestError(result);
                return;
            }

            // If the key was removed while the request ran, no key matches the id and the answer
            // is ignored.
            VisualFunctionKeyEdit visualFunctionKeyEdit = m_functionKeys.Find(key => key.FunctionKeyModel.Id == editResult.FunctionKeyId);
            if (visualFunctionKeyEdit == null) {
                return;
            }

            // The edit model is cached on the key, so later edits of this key skip the request.
            visualFunctionKeyEdit.EditFunctionKeyModel = editResult.Result;
            ShowEditExistingFunctionKey(visualFunctionKeyEdit);
        }

        /// <summary>
        /// After a successful save, either starts provisioning or closes the dialog with the
        /// requested result; on failure the error is shown and the dialog stays open.
        /// </summary>
        private void HandleOnFunctionKeysSaved(RestApiResult result) {
            RestApiResultUpdateFunctionKeySet saveResult = result as RestApiResultUpdateFunctionKeySet;
            // A result with a failure flag or a non-empty error list both count as a failed save.
            if (!result.Succeeded || saveResult?.Errors?.Count > 0) {
                ShowRestError(result);
                return;
            }

            // The dialog result sent with the request; None when the answer is of another type.
            DialogResult dialogResult = saveResult?.DialogResult ?? DialogResult.None;
            // With provisioning chosen, the keys are sent to the phone next; its answer closes
            // the dialog.
            if (checkEditProvisionToPhone.Enabled && checkEditProvisionToPhone.Checked && comboBoxEditProvisonPhone.SelectedItem is string phoneId) {
                m_serverConnection.RestApiWrapper.ProvisionFunctionKeySetAsync(phoneId, CallbackFunctionKeysProvisioned, dialogResult);
                return;
            }

            // None (from Apply) keeps the dialog open.
            if (dialogResult != DialogResult.None) {
                DialogResult = dialogResult;
            }
        }

        /// <summary>
        /// Closes the dialog with the result carried through the provisioning request, or shows the
        /// error and stays open.
        /// </summary>
        private void HandleOnCallbackFunctionKeysProvisioned(RestApiResult result) {
            if (!result.Succeeded) {
                ShowRestError(result);
                return;
            }

            DialogResult dialogResult = (result as RestApiResultProvisionFunctionKeySet)?.DialogResult ?? DialogResult.None;
            if (dialogResult != DialogResult.None) {
                DialogResult = dialogResult;
            }
        }

        /// <summary>
        /// Uses the server's message, or a generic text when it is null or empty.
        /// </summary>
        private void ShowRestError(RestApiResult result) {
            string message = string.IsNullOrEmpty(result?.ErrorMessage) ? UccUtils.GetString("ErrorFunctionKeysRestRequestFailed") : result.ErrorMessage;
            XtraMessageBox.Show(this, message, UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Removes every key's error and warning marks so they can be recomputed.
        /// </summary>
        private void ClearErrors() {
            foreach (VisualFunctionKeyEdit control in m_functionKeys) {
                control.ClearError();
            }
        }

        #endregion

        #region Drag and Drop 

        /// <summary>
        /// Entering the grid during a drag closes the label editor and decides between move, copy
        /// or no drop.
        /// </summary>
        private void TableLayoutPanelKeys_DragEnter(object sender, DragEventArgs eventArgs) {
            CancelLabelEditBox();
            SetDragDropEffect(eventArgs);
        }

        /// <summary>
        /// Finds the cell under the cursor. With cells 100 wide, 50 high and a 1-pixel line, point
        /// (250,120) gives column 250/101 = 2 and row 120/51 = 2.
        /// </summary>
        private void TableLayoutPanelKeys_DragOver(object sender, DragEventArgs eventArgs) {
            Point position = tableLayoutPanelKeys.PointToClient(new Point(eventArgs.X, eventArgs.Y));

            // calculate column and row for the cell the mouse cursor is over
            int column = position.X / (m_cellWidth + m_gridLineWidth);
            int row = position.Y / (m_cellHeight + m_gridLineWidth);
            SetTableCellMouseOver(true, column, row);
        }

        /// <summary>
        /// Leaving the grid removes the highlight; the column and row are irrelevant when the flag
        /// is false.
        /// </summary>
        private void TableLayoutPanelKeys_DragLeave(object sender, EventArgs e) {
            SetTableCellMouseOver(false, 0, 0);
        }

        /// <summary>
        /// Changes the highlighted cell and repaints only the old and new cell areas. It returns
        /// early when nothing changed, because DragOver fires repeatedly while the mouse rests.
        /// </summary>
        private void SetTableCellMouseOver(bool isMouseOver, int column, int row) {
            if (isMouseOver == m_isDragDropCellMouseOver && column == m_dragDropCellMouseOverColumn &&
                row == m_dragDropCellMouseOverRow) {
                // nothing changed
                return;
            }

            // The old rectangle must be taken before the fields change, or the old cell would
            // never be repainted.
            Rectangle oldHighlightedRect = GetHighlightedCellRect();

            m_dragDropCellMouseOverColumn = column;
            m_dragDropCellMouseOverRow = row;
            m_isDragDropCellMouseOver = isMouseOver;

            Rectangle newHighlightedRect = GetHighlightedCellRect();

            if (!oldHighlightedRect.IsEmpty) {
                tableLayoutPanelKeys.Invalidate(oldHighlightedRect);
            }

            if (!newHighlightedRect.IsEmpty) {
                tableLayoutPanelKeys.Invalidate(newHighlightedRect);
            }
        }

        /// <summary>
        /// Rectangle of the highlighted cell in table coordinates, or Rectangle.Empty when no cell
        /// is highlighted.
        /// </summary>
        private Rectangle GetHighlightedCellRect() {
            if (m_isDragDropCellMouseOver) {
                return new Rectangle(m_dragDropCellMouseOverColumn * (m_cellWidth + m_gridLineWidth),
                    m_dragDropCellMouseOverRow * (m_cellHeight + m_gridLineWidth), m_cellWidth, m_cellHeight);
            }

            return Rectangle.Empty;
        }

        /// <summary>
        /// Fills each cell with the normal brush, or with the highlight brush for the cell under a
        /// drag.
        /// </summary>
        private void TableLayoutPanelKeys_CellPaint(object sender, TableLayoutCellPaintEventArgs eventArgs) {
            Brush backgroundBrush = m_tableBackgroundBrush;

            if (m_isDragDropCellMouseOver && eventArgs.Column == m_dragDropCellMouseOverColumn &&
                eventArgs.Row == m_dragDropCellMouseOverRow) {
                backgroundBrush = m_tableBackgroundBrushMouseOver;
            }

            eventArgs.Graphics.FillRectangle(backgroundBrush, eventArgs.CellBounds);
        }

        /// <summary>
        /// Handles a drop: keys dragged inside the grid move to the drop cell, and a palette
        /// template opens the properties dialog for a new key of its type at that cell.
        /// </summary>
        private void TableLayoutPanelKeys_DragDrop(object sender, DragEventArgs eventArgs) {
            // un-highlight the cell the mouse cursor is over
            SetTableCellMouseOver(false, 0, 0);

            // force update of effect
            SetDragDropEffect(eventArgs);

            // The effect is recomputed here rather than trusting the last DragOver, and a drop
            // without a usable key is ignored.
            if (eventArgs.Effect == DragDropEffects.None) {
                return;
            }

            // The dragged data carries the source control; SetDragDropEffect chose Move if it sits
            // in the grid and Copy if it comes from the palette.
            VisualFunctionKeyEdit visualFunctionKeyEdit = GetvisualFunctionKeyEditFromDragAndDropData(eventArgs);
            if (visualFunctionKeyEdit == null) {
                return;
            }

            Point dropPoint = tableLayoutPanelKeys.PointToClient(new Point(eventArgs.X, eventArgs.Y));
            // The drop position is computed before the dragged keys are removed. Removal does not
            // normalize, so the remaining keys keep their positions and the number still names the
            // same cell.
            int dropPosition = PositionFromPoint(dropPoint);

            if (eventArgs.Effect == DragDropEffects.Move) {
                // we move function keys within visualFunctionKeyEdits

                List<VisualFunctionKeyEdit> draggedFunctionKeyEditControls = GetDraggedFunctionKeyControls();
                // Every selected key moves along with the one under the cursor.
                RemoveVisualFunctionKeyEdits(draggedFunctionKeyEditControls, false);

                // Gaps left by the moved keys stay. With keys 0 to 5, moving key 1 to cell 4 gives
                // positions 0, 2, 3, 4 (moved), 5, 6.
                InsertFunctionKeysAtPosition(draggedFunctionKeyEditControls, dropPosition);
            }
            else {
                // we move from the scrollable panel with the templates to the faceplate panel
                AddNewFunctionKeyAtPosition(visualFunctionKeyEdit.FunctionKeyModel.FunctionKeyType, dropPosition);
            }
        }

        /// <summary>
        /// A double-click on an empty grid area adds a key of the default type at that cell.
        /// </summary>
        private void tableLayoutPanelKeys_MouseDoubleClick(object sender, MouseEventArgs mouseEventArgs) {
            int destinationPosition = PositionFromPoint(mouseEventArgs.Location);

            AddNewFunctionKeyAtPosition(destinationPosition);
        }

        /// <summary>
        /// Appends after the highest position; on an empty grid, -1 + 1 = 0.
        /// </summary>
        private void AddNewFunctionKeyAfterLastKey() {
            int destinationPosition = GetMaxFunctionKeyPosition() + 1;
            AddNewFunctionKeyAtPosition(destinationPosition);
        }

        private void AddNewFunctionKeyAfterLastKey(FunctionKey.FunctionKeyTypeEnum functionKeyType) {
            int destinationPosition = GetMaxFunctionKeyPosition() + 1;
            AddNewFunctionKeyAtPosition(functionKeyType, destinationPosition);
        }

        private void AddNewFunctionKeyAtPosition(int destinationPosition) {
            AddNewFunctionKeyAtPosition(GetDefaultFunctionKeyType(), destinationPosition);
        }

        /// <summary>
        /// New keys are BusyLampField by default, or QuickDial when no more BusyLampField keys may
        /// be added.
        /// </summary>
        private FunctionKey.FunctionKeyTypeEnum GetDefaultFunctionKeyType() {
            if (!CanAddFunctionKeyType(FunctionKey.FunctionKeyTypeEnum.BusyLampField)) {
                return FunctionKey.FunctionKeyTypeEnum.QuickDial;
            }

            return FunctionKey.FunctionKeyTypeEnum.BusyLampField;
        }

        /// <summary>
        /// Opens the properties dialog for a new key of the given type and, on OK, inserts every
        /// key the dialog confirmed, starting at the given position.
        /// </summary>
        private void AddNewFunctionKeyAtPosition(FunctionKey.FunctionKeyTypeEnum functionKeyType, int destinationPosition) {
            if (m_editFunctionKeyDefaults == null) {
                return;
            }
            // The dialog works on a deep copy, so its edits never reach the shared defaults used
            // for later keys.
            EditFunctionKey newEditFunctionKey = DeepCopy(m_editFunctionKeyDefaults, null);

            // get account list again, filtering already assigned accounts
            List<Account> availableAccountsForBlfs = GetUnassignedAccountsForEditingThisFunctionKey(null);

            // Passing null excludes no key, so every number used anywhere on the grid is filtered
            // out.
            List<string> availableParkAndOrbitNumbers = GetUnassignedParkAndOrbitNumbersForEditingThisFunctionKey(null);

            List<PhoneNumber> availableSignalNumbers = GetUnassignedPhoneNumbersForEditingThisFunctionKey(null);

            // The dialog receives this form, so it can call back into the internal helpers such as
            // CanAddFunctionKeyType and IsFunctionKeyDuplicate.
            FormFunctionKeyProperties dialog = new FormFunctionKeyProperties(m_serverConnection, m_barManager, m_mainForm, this,
                functionKeyType, newEditFunctionKey, 
                availableAccountsForBlfs, availableParkAndOrbitNumbers, availableSignalNumbers) {
                StartPosition = FormStartPosition.CenterParent
            };

            // Cancel leaves the grid unchanged.
            if (dialog.ShowDialog() != DialogResult.OK) {
                return;
            }

            List<VisualFunctionKeyEdit> newvisualFunctionKeyEdits = new List<VisualFunctionKeyEdit>();

            // ConfirmedFunctionKeys and ConfirmedEditFunctionKeys are read as parallel lists:
            // entry i of one belongs to entry i of the other.
            for (int i = 0; i < dialog.ConfirmedFunctionKeys.Count; i++) {
                VisualFunctionKeyEdit newVisualFunctionKeyEdit =
                    new VisualFunctionKeyEdit(m_serverConnection, m_mainForm,
                        dialog.ConfirmedFunctionKeys[i],
                        m_keyLabelFont, m_barManager, false) {
                        EditFunctionKeyModel = dialog.ConfirmedEditFunctionKeys[i]
                    };

                // New keys get their permission and redirection marks right away.
                ShowErrorsForNotPermittedKeyTypes(newVisualFunctionKeyEdit);

                newvisualFunctionKeyEdits.Add(newVisualFunctionKeyEdit);
            }

            // The new keys take consecutive positions from the target on, and existing keys at or
            // after that position move behind them.
            InsertFunctionKeysAtPosition(newvisualFunctionKeyEdits, destinationPosition);

            UpdateFunctionKeyAvailability();

            // Scrolls the first new key into view.
            xtraScrollableControlKeys.ScrollControlIntoView(newvisualFunctionKeyEdits[0]);
        }

        /// <summary>
        /// Opens the properties dialog for an existing key. On OK, the first confirmed key updates
        /// this key's edit model, and any further keys are inserted right after it.
        /// </summary>
        private void ShowEditExistingFunctionKey(VisualFunctionKeyEdit visualFunctionKeyEdit) {
            // get account list again, filtering already assigned accounts
            List<Account> availableAccountsForBlfs =
                GetUnassignedAccountsForEditingThisFunctionKey(visualFunctionKeyEdit);

            List<string> availableParkAndOrbitNumbers =
                GetUnassignedParkAndOrbitNumbersForEditingThisFunctionKey(visualFunctionKeyEdit);

            List<PhoneNumber> availableSignalNumbers =
                GetUnassignedPhoneNumbersForEditingThisFunctionKey(visualFunctionKeyEdit);

            FormFunctionKeyProperties dialog = new FormFunctionKeyProperties(m_serverConnection, m_barManager, m_mainForm, this,
                visualFunctionKeyEdit.FunctionKeyModel,
                visualFunctionKeyEdit.EditFunctionKeyModel,
                availableAccountsForBlfs, availableParkAndOrbitNumbers, availableSignalNumbers) {
                StartPosition = FormStartPosition.CenterParent
            };
            
            // Existing error or warning marks are shown in the dialog, with the flagged field
            // name.
            if (visualFunctionKeyEdit.HasError || visualFunctionKeyEdit.HasWarning) {
                dialog.SetError(true, visualFunctionKeyEdit.ErrorMessage, visualFunctionKeyEdit.ErrorTooltip, visualFunctionKeyEdit.ErrorFieldName,
                    visualFunctionKeyEdit.HasWarning ? ErrorType.Warning : ErrorType.Default);
            }

            // Cancel keeps the key and its error marks unchanged.
            if (dialog.ShowDialog() != DialogResult.OK) {
                return;
            }

            // when we get sone confirmed function keys, we modify
            // our existing visual function key
            // but keep a position and the assigned FunctionKeyId
            visualFunctionKeyEdit.ClearError();

            // With no confirmed key the marks stay cleared and nothing else changes.
            if (dialog.ConfirmedFunctionKeys.Count == 0) {
                return;
            }

            // The edit model is replaced here, and the key is then re-marked and repainted.
            visualFunctionKeyEdit.EditFunctionKeyModel = dialog.ConfirmedEditFunctionKeys[0];

            ShowErrorsForNotPermittedKeyTypes(visualFunctionKeyEdit);
            visualFunctionKeyEdit.Invalidate();

            // create new visual key edits for the rest of the keys in the list
            if (dialog.ConfirmedFunctionKeys.Count == 1) {
                // With a single key the type counts may still change, so the palette is refreshed
                // before returning.
                UpdateFunctionKeyAvailability();
                return;
            }

            List<VisualFunctionKeyEdit> newVisualFunctionKeyEdits = new List<VisualFunctionKeyEdit>();

            // Keys from index 1 on are new controls; index 0 is the edited key itself.
            for (int i = 1; i < dialog.ConfirmedFunctionKeys.Count; i++) {
                VisualFunctionKeyEdit newVisualFunctionKeyEdit =
                    new VisualFunctionKeyEdit(m_serverConnection, m_mainForm,
                        dialog.ConfirmedFunctionKeys[i],
                        m_keyLabelFont, m_barManager, false) {
                        EditFunctionKeyModel = dialog.ConfirmedEditFunctionKeys[i]
                    };

                ShowErrorsForNotPermittedKeyTypes(newVisualFunctionKeyEdit);

                newVisualFunctionKeyEdits.Add(newVisualFunctionKeyEdit);
            }

            // The extra keys go in right after the edited key, and the keys behind them move back.
            InsertFunctionKeysAtPosition(newVisualFunctionKeyEdits, visualFunctionKeyEdit.Position + 1);

            UpdateFunctionKeyAvailability();
        }

        /// <summary>
        /// Accounts offered for a BusyLampField key: all known accounts except those already used
        /// by another BusyLampField key. The key given as the argument (or none, when null) is not
        /// counted as using its account.
        /// </summary>
        private List<Account> GetUnassignedAccountsForEditingThisFunctionKey(VisualFunctionKeyEdit editedVisualFunctionKeyEdit) {
            // get account list again, filtering already assigned accounts
            List<Account> availableAccountsForBlfs = new List<Account>();
            HashSet<int> accountIdsOfAssignedAccounts = new HashSet<int>();
            foreach (VisualFunctionKeyEdit currentFunctionKey in m_functionKeys) {
                if (currentFunctionKey == editedVisualFunctionKeyEdit) {
                    continue;
                }

                if (currentFunctionKey.FunctionKeyModel == null) {
                    continue;
                }

                if (currentFunctionKey.FunctionKeyModel.FunctionKeyType !=
                    FunctionKey.FunctionKeyTypeEnum.BusyLampField) {
                    continue;
                }

                if (currentFunctionKey.FunctionKeyModel.BlfAccountId.HasValue) {
                    accountIdsOfAssignedAccounts.Add(currentFunctionKey.FunctionKeyModel.BlfAccountId.Value);
                }
            }

            // Before the accounts answer arrives, the list is null and nothing is offered.
            foreach (Account account in m_availableAccountsForBlfs ?? new List<Account>()) {
                // Accounts without an id are never offered.
                if (!(account.AccountId != null)) {
                    continue;
                }

                if (!accountIdsOfAssignedAccounts.Contains(account.AccountId.Value)) {
                    availableAccountsForBlfs.Add(account);
                }
            }

            return availableAccountsForBlfs;
        }

        /// <summary>
        /// Park-and-orbit numbers "00" to "99" not used by another ParkAndOrbit key; keys with an
        /// empty number block nothing.
        /// </summary>
        private List<string> GetUnassignedParkAndOrbitNumbersForEditingThisFunctionKey(VisualFunctionKeyEdit editedVisualFunctionKeyEdit) {
            // get park and orbit numbers again, filtering already assigned numbers
            List<string> availableParkAndOrbitNumbers = new List<string>();
            HashSet<string> assignedParkAndOrbitNumbers = new HashSet<string>();
            foreach (VisualFunctionKeyEdit currentFunctionKey in m_functionKeys) {
                if (currentFunctionKey == editedVisualFunctionKeyEdit) {
                    continue;
                }

                if (currentFunctionKey.FunctionKeyModel == null) {
                    continue;
                }

                if (currentFunctionKey.FunctionKeyModel.FunctionKeyType !=
                    FunctionKey.FunctionKeyTypeEnum.ParkAndOrbit) {
                    continue;
                }

                if (String.IsNullOrEmpty(currentFunctionKey.FunctionKeyModel.PoNumber)) {
                    continue;
                }

                assignedParkAndOrbitNumbers.Add(currentFunctionKey.FunctionKeyModel.PoNumber);
            }

            // The result keeps the ascending order of the master list.
            foreach (string npo in m_availableParkAndOrbitNumbers) {
                if (assignedParkAndOrbitNumbers.Contains(npo)) {
                    continue;
                }

                availableParkAndOrbitNumbers.Add(npo);
            }

            return availableParkAndOrbitNumbers;
        }

        /// <summary>
        /// Signal numbers not used by another SignalNumber key.
        /// </summary>
        private List<PhoneNumber> GetUnassignedPhoneNumbersForEditingThisFunctionKey(VisualFunctionKeyEdit editedVisualFunctionKeyEdit) {
            // get signal numbers again, filtering already assigned numbers
            List<PhoneNumber> availableSignalNumbers = new List<PhoneNumber>();
            HashSet<int> signalNumberIdsOfAssignedAccounts = new HashSet<int>();
            foreach (VisualFunctionKeyEdit currentFunctionKey in m_functionKeys) {
                if (currentFunctionKey == editedVisualFunctionKeyEdit) {
                    continue;
                }

                if (currentFunctionKey.FunctionKeyModel == null) {
                    continue;
                }

                if (currentFunctionKey.FunctionKeyModel.FunctionKeyType !=
                    FunctionKey.FunctionKeyTypeEnum.SignalNumber) {
                    continue;
                }

                // A key without a number id counts as using id 0, which matches the extra entry
                // added in HandleOnFunctionKeyDefaultsReceived.
                signalNumberIdsOfAssignedAccounts.Add(currentFunctionKey.FunctionKeyModel.DisplayNumberId ?? 0);
            }

            foreach (PhoneNumber phoneNumber in m_availableSignalNumbers) {
                if (signalNumberIdsOfAssignedAccounts.Contains(phoneNumber.Id ?? 0)) {
                    continue;
                }

                availableSignalNumbers.Add(phoneNumber);
            }

            return availableSignalNumbers;
        }

        /// <summary>
        /// Builds a new edit model. Every section present in defaults is copied into new objects,
        /// with null strings turned into empty strings and lists rebuilt item by item, so the copy
        /// can change without touching defaults. Sections that settings provides then replace the
        /// copied ones.
        /// </summary>
        internal static EditFunctionKey DeepCopy(EditFunctionKey defaults, EditFunctionKey settings = null) {
            // All sections start as null; a section stays null when defaults lacks it.
            EditFunctionKey newEditFunctionKey = new EditFunctionKey(
                editFunctionKeyBusyLampField: null,
                editFunctionKeyCallList: null,
                editFunctionKeyCcbs: null,
                editFunctionKeyDnd: null,
                editFunctionKeyDtmf: null,
                editFunctionKeyForwardCall: null,
                editFunctionKeyForwardNumberUnconditional: null,
                editFunctionKeyForwardToTarget: null,
                editFunctionKeyGenericUrl: null,
                editFunctionKeyGroupLogin: null,
                editFunctionKeyModuleActivation: null,
                editFunctionKeyParkAndOrbit: null,
                editFunctionKeyPhoneContact: null,
                editFunctionKeyQuickDial: null,
                editFunctionKeySeperator: null,
                editFunctionKeySignalNumber: null);

            // The copy of this section carries over the account id, display information, name and
            // number.
            if (defaults.EditFunctionKeyBusyLampField != null) {
                newEditFunctionKey.EditFunctionKeyBusyLampField = new EditFunctionKeyBusyLampField(
                    editFunctionKeyAvailableAccounts: null,
                    blfAccountId: null,
                    blfDisplayInformation: null,
                    name: null,
                    number: null)
                {
                    BlfAccountId = defaults.EditFunctionKeyBusyLampField.BlfAccountId,
                    BlfDisplayInformation = defaults.EditFunctionKeyBusyLampField.BlfDisplayInformation ?? string.Empty,
                    Name = defaults.EditFunctionKeyBusyLampField.Name ?? string.Empty,
                    Number = defaults.EditFunctionKeyBusyLampField.Number ?? string.Empty
                };
            }

            if (defaults.EditFunctionKeyQuickDial != null) {
                newEditFunctionKey.EditFunctionKeyQuickDial = new EditFunctionKeyQuickDial(name: null, number: null)
                {
                    Name = defaults.EditFunctionKeyQuickDial.Name ?? string.Empty,
                    Number = defaults.EditFunctionKeyQuickDial.Number ?? string.Empty
                };
            }

            if (defaults.EditFunctionKeyQuickDial != null) {
                newEditFunctionKey.EditFunctionKeyQuickDial = new EditFunctionKeyQuickDial(name: null, number: null)
                {
                    Name = defaults.EditFunctionKeyQuickDial.Name ?? string.Empty,
                    Number = defaults.EditFunctionKeyQuickDial.Number ?? string.Empty
                };
            }

            // Each called-number setting is copied into a new object, so toggling Activated in the
            // copy leaves the defaults as they were.
            if (defaults.EditFunctionKeyForwardNumberUnconditional != null) {
                newEditFunctionKey.EditFunctionKeyForwardNumberUnconditional =
                    new EditFunctionKeyForwardNumberUnconditional(editCalledNumbers: null, name: null)
                    {
                        Name = defaults.EditFunctionKeyForwardNumberUnconditional.Name ?? string.Empty,
                        EditCalledNumbers = new List<EditFunctionKeyForwardNumberUnconditionalNumberSetting>()
                    };
                if (defaults.EditFunctionKeyForwardNumberUnconditional.EditCalledNumbers != null) {
                    foreach (EditFunctionKeyForwardNumberUnconditionalNumberSetting editCalledNumber in
                        defaults
                            .EditFunctionKeyForwardNumberUnconditional.EditCalledNumbers) {
                        newEditFunctionKey.EditFunctionKeyForwardNumberUnconditional.EditCalledNumbers.Add(
                            new EditFunctionKeyForwardNumberUnconditionalNumberSetting(activated: null, group: null, number: null, numberId: null)
                            {
                                Activated = editCalledNumber.Activated,
                                Group = editCalledNumber.Group,
                                Number = editCalledNumber.Number ?? string.Empty,
                                NumberId = editCalledNumber.NumberId
                            }
                        );
                    }
                }
            }

            // The forward type names are copied into a new list.
            if (defaults.EditFunctionKeyForwardCall != null) {
                newEditFunctionKey.EditFunctionKeyForwardCall = new EditFunctionKeyForwardCall(
                        forwardType: default(EditFunctionKeyForwardCall.ForwardTypeEnum), forwardTypes: null, name: null)
                {
                    Name = defaults.EditFunctionKeyForwardCall.Name ?? string.Empty,
                    ForwardType = defaults.EditFunctionKeyForwardCall.ForwardType,
                    ForwardTypes = new List<string>()
                };
                if (defaults.EditFunctionKeyForwardCall.ForwardTypes != null) {
                    foreach (string forwardTypeName in defaults.EditFunctionKeyForwardCall.ForwardTypes) {
                        newEditFunctionKey.EditFunctionKeyForwardCall.ForwardTypes.Add(forwardTypeName);
                    }
                }
            }

            // Copies the name, target and target type, and gives the copy a new empty
            // RedirectNumberIds list.
            if (defaults.EditFunctionKeyForwardToTarget != null) {
                newEditFunctionKey.EditFunctionKeyForwardToTarget = new EditFunctionKeyForwardToTarget(
                        forwardTarget: null,
                        forwardTargetType: default(EditFunctionKeyForwardToTarget.ForwardTargetTypeEnum),
                        name: null,
                        redirectNumberIds: null)
                {
                    Name = defaults.EditFunctionKeyForwardToTarget.Name ?? string.Empty,
                    ForwardTarget = defaults.EditFunctionKeyForwardToTarget.ForwardTarget,
                    ForwardTargetType = defaults.EditFunctionKeyForwardToTarget.ForwardTargetType,
                    RedirectNumberIds = new List<string>()
                };
            }

            // Each group setting is copied into a new object.
            if (defaults.EditFunctionKeyGroupLogin != null) {
                newEditFunctionKey.EditFunctionKeyGroupLogin = new EditFunctionKeyGroupLogin(editFunctionKeyGlGroupSettings: null, name: null)
                {
                    Name = defaults.EditFunctionKeyGroupLogin.Name ?? string.Empty,
                    EditFunctionKeyGlGroupSettings = new List<EditFunctionKeyGroupLoginGroupSettings>()
                };
                if (defaults.EditFunctionKeyGroupLogin.EditFunctionKeyGlGroupSettings != null) {
                    foreach (EditFunctionKeyGroupLoginGroupSettings groupLoginGroupSetting in defaults
                        .EditFunctionKeyGroupLogin.EditFunctionKeyGlGroupSettings) {
                        newEditFunctionKey.EditFunctionKeyGroupLogin.EditFunctionKeyGlGroupSettings.Add(
                            new EditFunctionKeyGroupLoginGroupSettings(activated: null, groupId: null, groupname: null)
                            {
                                Activated = groupLoginGroupSetting.Activated,
                                GroupId = groupLoginGroupSetting.GroupId,
                                Groupname = groupLoginGroupSetting.Groupname ?? string.Empty
                            });
                    }
                }
            }

            if (defaults.EditFunctionKeyDnd != null) {
                newEditFunctionKey.EditFunctionKeyDnd = new EditFunctionKeyDnd(name: null)
                {
                    Name = defaults.EditFunctionKeyDnd.Name ?? string.Empty
                };
            }

            if (defaults.EditFunctionKeyCcbs != null) {
                newEditFunctionKey.EditFunctionKeyCcbs = new EditFunctionKeyCcbs(name: null)
                {
                    Name = defaults.EditFunctionKeyCcbs.Name ?? string.Empty
                };
            }

            // The list of possible park numbers is copied into a new list.
            if (defaults.EditFunctionKeyParkAndOrbit != null) {
                newEditFunctionKey.EditFunctionKeyParkAndOrbit = new EditFunctionKeyParkAndOrbit(name: null, parkAndOrbitNumber: null, parkAndOrbitNumbers: null)
                {
                    Name = defaults.EditFunctionKeyParkAndOrbit.Name ?? string.Empty,
                    ParkAndOrbitNumber = defaults.EditFunctionKeyParkAndOrbit.ParkAndOrbitNumber ?? string.Empty,
                    ParkAndOrbitNumbers = new List<string>()
                };
                if (defaults.EditFunctionKeyParkAndOrbit.ParkAndOrbitNumbers != null) {
                    foreach (string npo in defaults.EditFunctionKeyParkAndOrbit.ParkAndOrbitNumbers) {
                        newEditFunctionKey.EditFunctionKeyParkAndOrbit.ParkAndOrbitNumbers.Add(npo);
                    }
                }
            }

            // The selected number and its id are copied, and each possible number below becomes a
            // new PhoneNumber with the same field values.
            if (defaults.EditFunctionKeySignalNumber != null) {
                newEditFunctionKey.EditFunctionKeySignalNumber = new EditFunctionKeySignalNumber(
                    name: null,
                    phoneNumber: null,
                    phoneNumberId: null,
                    possibleSignalnumbers: null)
                {
                    Name = defaults.EditFunctionKeySignalNumber.Name ?? string.Empty,
                    PhoneNumber = defaults.EditFunctionKeySignalNumber.PhoneNumber ?? string.Empty,
                    PhoneNumberId = defaults.EditFunctionKeySignalNumber.PhoneNumberId,
                    PossibleSignalnumbers = new List<PhoneNumber>()
                };
                if (defaults.EditFunctionKeySignalNumber.PossibleSignalnumbers != null) {
                    foreach (PhoneNumber possibleSignalnumber in defaults.EditFunctionKeySignalNumber
                        .PossibleSignalnumbers) {
                        newEditFunctionKey.EditFunctionKeySignalNumber.PossibleSignalnumbers.Add(
                            new PhoneNumber(null, null, null, null, null, null, null, null, null, null, default(PhoneNumber.TypeEnum))
                            {
                                AssignedGroupAccountId = possibleSignalnumber.AssignedGroupAccountId,
                                AssignedModuleInstanceId =
                                    possibleSignalnumber.AssignedModuleInstanceId ?? string.Empty,
                                AssignedUserAccountId = possibleSignalnumber.AssignedUserAccountId,
                                ExitCode = possibleSignalnumber.ExitCode ?? string.Empty,
                                Id = possibleSignalnumber.Id,
                                LocalPrefix = possibleSignalnumber.LocalPrefix ?? string.Empty,
                                NationalPrefix = possibleSignalnumber.NationalPrefix ?? string.Empty,
                                Number = possibleSignalnumber.Number ?? string.Empty,
                                NumberBlockId = possibleSignalnumber.NumberBlockId,
                                Type = possibleSignalnumber.Type
                            });
                    }
                }
            }

            // Each module setting is copied into a new object.
            if (defaults.EditFunctionKeyModuleActivation != null) {
                newEditFunctionKey.EditFunctionKeyModuleActivation = new EditFunctionKeyModuleActivation(editFunctionKeyMaModuleSettings: null, name: null)
                {
                    Name = defaults.EditFunctionKeyModuleActivation.Name ?? string.Empty,
                    EditFunctionKeyMaModuleSettings = new List<EditFunctionKeyModuleActivationModuleSettings>()
                };
                if (defaults.EditFunctionKeyModuleActivation.EditFunctionKeyMaModuleSettings != null) {
                    foreach (EditFunctionKeyModuleActivationModuleSettings moduleActivationSetting in defaults
                        .EditFunctionKeyModuleActivation.EditFunctionKeyMaModuleSettings) {
                        newEditFunctionKey.EditFunctionKeyModuleActivation.EditFunctionKeyMaModuleSettings.Add(
                            new EditFunctionKeyModuleActivationModuleSettings(activated: null, moduleId: null, name: null)
                            {
                                Activated = moduleActivationSetting.Activated,
                                ModuleId = moduleActivationSetting.ModuleId,
                                Name = moduleActivationSetting.Name ?? string.Empty
                            });
                    }
                }
            }

            // The request kinds and folder lists are copied into new lists.
            if (defaults.EditFunctionKeyPhoneContact != null) {
                newEditFunctionKey.EditFunctionKeyPhoneContact = new EditFunctionKeyPhoneContact(
                    default(EditFunctionKeyPhoneContact.AddressbookRequestEnum),
                    addressbookRequests:
                    null,
                    folders: null,
                    name: null,
                    selectedFolder: null)
                {
                    Name = defaults.EditFunctionKeyPhoneContact.Name ?? string.Empty,
                    AddressbookRequest = defaults.EditFunctionKeyPhoneContact.AddressbookRequest,
                    AddressbookRequests = new List<string>(),
                    SelectedFolder = defaults.EditFunctionKeyPhoneContact.SelectedFolder ?? string.Empty,
                    Folders = new List<string>()
                };
                // Null list entries become empty strings here and in the folder and call-list
                // lists below.
                if (defaults.EditFunctionKeyPhoneContact.AddressbookRequests != null) {
                    foreach (string addressbookRequest in defaults.EditFunctionKeyPhoneContact
                        .AddressbookRequests) {
                        newEditFunctionKey.EditFunctionKeyPhoneContact.AddressbookRequests.Add(addressbookRequest ??
                            string.Empty);
                    }
                }

                if (defaults.EditFunctionKeyPhoneContact.Folders != null) {
                    foreach (string folder in defaults.EditFunctionKeyPhoneContact.Folders) {
                        newEditFunctionKey.EditFunctionKeyPhoneContact.Folders.Add(folder ?? string.Empty);
                    }
                }
            }

            if (defaults.EditFunctionKeyCallList != null) {
                newEditFunctionKey.EditFunctionKeyCallList = new EditFunctionKeyCallList(
                    callListRequest:
                    default(EditFunctionKeyCallList.CallListRequestEnum), callListRequests: null, name: null)
                {
                    Name = defaults.EditFunctionKeyCallList.Name ?? string.Empty,
                    CallListRequest = defaults.EditFunctionKeyCallList.CallListRequest,
                    CallListRequests = new List<string>()
                };
                if (defaults.EditFunctionKeyCallList.CallListRequests != null) {
                    foreach (string callListRequest in defaults.EditFunctionKeyCallList.CallListRequests) {
                        newEditFunctionKey.EditFunctionKeyCallList.CallListRequests.Add(callListRequest ?? string.Empty);
                    }
                }
            }

            if (defaults.EditFunctionKeyDtmf != null) {
                newEditFunctionKey.EditFunctionKeyDtmf = new EditFunctionKeyDtmf(dtmf: null, name: null)
                {
                    Name = defaults.EditFunctionKeyDtmf.Name ?? string.Empty,
                    Dtmf = defaults.EditFunctionKeyDtmf.Dtmf ?? string.Empty
                };
            }

            if (defaults.EditFunctionKeyGenericUrl != null) {
                newEditFunctionKey.EditFunctionKeyGenericUrl = new EditFunctionKeyGenericUrl(genericURL: null, name: null)
                {
                    Name = defaults.EditFunctionKeyGenericUrl.Name ?? string.Empty,
                    GenericURL = defaults.EditFunctionKeyGenericUrl.GenericURL ?? string.Empty
                };
            }

            if (defaults.EditFunctionKeySeperator != null) {
                newEditFunctionKey.EditFunctionKeySeperator = new EditFunctionKeySeperator(name: null)
                {
                    Name = defaults.EditFunctionKeySeperator.Name ?? string.Empty
                };
            }

            // Without settings the pure copy of the defaults is returned, as for a new key.
            if (settings == null) {
                return newEditFunctionKey;
            }

            // Sections from settings are assigned by reference, not copied, so later changes to
            // them show in both objects.
            if (settings.EditFunctionKeyBusyLampField != null) {
                newEditFunctionKey.EditFunctionKeyBusyLampField = settings.EditFunctionKeyBusyLampField;
            }

            if (settings.EditFunctionKeyQuickDial != null) {
                newEditFunctionKey.EditFunctionKeyQuickDial = settings.EditFunctionKeyQuickDial;
            }

            if (settings.EditFunctionKeyForwardNumberUnconditional != null) {
                newEditFunctionKey.EditFunctionKeyForwardNumberUnconditional =
                    settings.EditFunctionKeyForwardNumberUnconditional;
            }

            if (settings.EditFunctionKeyForwardCall != null) {
                newEditFunctionKey.EditFunctionKeyForwardCall = settings.EditFunctionKeyForwardCall;
            }

            if (settings.EditFunctionKeyForwardToTarget != null) {
                newEditFunctionKey.EditFunctionKeyForwardToTarget = settings.EditFunctionKeyForwardToTarget;
            }

            if (settings.EditFunctionKeyGroupLogin != null) {
                newEditFunctionKey.EditFunctionKeyGroupLogin = settings.EditFunctionKeyGroupLogin;
            }

            if (settings.EditFunctionKeyDnd != null) {
                newEditFunctionKey.EditFunctionKeyDnd = settings.EditFunctionKeyDnd;
            }

            if (settings.EditFunctionKeyCcbs != null) {
                newEditFunctionKey.EditFunctionKeyCcbs = settings.EditFunctionKeyCcbs;
            }

            if (settings.EditFunctionKeyParkAndOrbit != null) {
                newEditFunctionKey.EditFunctionKeyParkAndOrbit = settings.EditFunctionKeyParkAndOrbit;
            }

            if (settings.EditFunctionKeySignalNumber != null) {
                newEditFunctionKey.EditFunctionKeySignalNumber = settings.EditFunctionKeySignalNumber;
            }

            if (settings.EditFunctionKeyModuleActivation != null) {
                newEditFunctionKey.EditFunctionKeyModuleActivation = settings.EditFunctionKeyModuleActivation;
            }

            if (settings.EditFunctionKeyPhoneContact != null) {
                newEditFunctionKey.EditFunctionKeyPhoneContact = settings.EditFunctionKeyPhoneContact;
            }

            if (settings.EditFunctionKeyCallList != null) {
                newEditFunctionKey.EditFunctionKeyCallList = settings.EditFunctionKeyCallList;
            }

            if (settings.EditFunctionKeyDtmf != null) {
                newEditFunctionKey.EditFunctionKeyDtmf = settings.EditFunctionKeyDtmf;
            }

            if (settings.EditFunctionKeyGenericUrl != null) {
                newEditFunctionKey.EditFunctionKeyGenericUrl = settings.EditFunctionKeyGenericUrl;
            }

            if (settings.EditFunctionKeySeperator != null) {
                newEditFunctionKey.EditFunctionKeySeperator = settings.EditFunctionKeySeperator;
            }

            return newEditFunctionKey;
        }

        #region Visual Function Key Deletion and Insertion

        /// <summary>
        /// Adds server keys in one layout pass. Normalizing and error marking run once after the
        /// whole batch instead of once per key.
        /// </summary>
        private void AddVisualFunctionKeyEdits(List<FunctionKey> functionKeys, bool adjustTableLayout) {
            tableLayoutPanelKeys.SuspendLayout();

            foreach (FunctionKey functionKey in functionKeys) {
                AddVisualFunctionKeyEdit(functionKey, false);
            }

            tableLayoutPanelKeys.ResumeLayout();

            if (adjustTableLayout) {
                NormalizeFunctionKeyPositions();
                ShowErrorsForNotPermittedKeyTypes();
            }
        }

        /// <summary>
        /// Inserts controls with consecutive positions from destinationPosition on. In the list
        /// they go before the first key whose position is at or after that number, and
        /// normalization then moves any clashing keys back.
        /// </summary>
        private void InsertFunctionKeysAtPosition(List<VisualFunctionKeyEdit> draggedVisualFunctionKeyEdits, int destinationPosition) {
            int nextPosition = destinationPosition;

            tableLayoutPanelKeys.SuspendLayout();
            foreach (VisualFunctionKeyEdit control in draggedVisualFunctionKeyEdits) {
                AddVisualFunctionKeyEditToTableControl(control);
                // Controls are placed into the table first, then their positions are set; their
                // cells are assigned later in NormalizeFunctionKeyPositions.
                control.Position = nextPosition++;
            }

            tableLayoutPanelKeys.ResumeLayout();

            // Keys at 0 to 4 and two new keys at 2 give index 2. After insertion the list holds 0,
            // 1, 2, 3, 2, 3, 4, which normalization turns into 0 through 6.
            int idx = m_functionKeys.FindIndex(ctrl => ctrl.Position >= destinationPosition);

            if (idx == -1) {
                // No key at or after the target, so the new keys go at the end.
                m_functionKeys.AddRange(draggedVisualFunctionKeyEdits);
            }
            else {
                m_functionKeys.InsertRange(idx, draggedVisualFunctionKeyEdits);
            }

            NormalizeFunctionKeyPositions();
        }

        /// <summary>
        /// Wraps a server model in a new grid key control.
        /// </summary>
        private void AddVisualFunctionKeyEdit(FunctionKey functionKey, bool adjustTableLayout) {
            AddVisualFunctionKeyEdit(new VisualFunctionKeyEdit(m_serverConnection, m_mainForm, functionKey, m_keyLabelFont, m_barManager, false), adjustTableLayout);
        }

        /// <summary>
        /// Appends a control at the end of the list; its existing Position is kept until
        /// normalization.
        /// </summary>
        private void AddVisualFunctionKeyEdit(VisualFunctionKeyEdit visualFunctionKeyEdit, bool adjustTableLayout) {
            AddVisualFunctionKeyEditToTableControl(visualFunctionKeyEdit);

            m_functionKeys.Add(visualFunctionKeyEdit);

            if (adjustTableLayout) {
                NormalizeFunctionKeyPositions();
            }
        }

        /// <summary>
        /// Re-marks every key on the grid.
        /// </summary>
        private void ShowErrorsForNotPermittedKeyTypes() {
            foreach (VisualFunctionKeyEdit visualFunctionKeyEdit in m_functionKeys) {
                ShowErrorsForNotPermittedKeyTypes(visualFunctionKeyEdit);
            }
        }
        
        /// <summary>
        /// Sets marks on one key: a warning for the four phone-side types, and an error for
        /// forwards to numbers not permitted and for types the user lacks permission for. Existing
        /// marks are not cleared here; ClearErrors or ClearError does that.
        /// </summary>
        private void ShowErrorsForNotPermittedKeyTypes(VisualFunctionKeyEdit visualFunctionKeyEdit) {
            FunctionKey.FunctionKeyTypeEnum keyType = visualFunctionKeyEdit.FunctionKeyModel.FunctionKeyType;
            // These four types get a warning only (second flag set, first clear); the key can
            // still be saved.
            if (keyType == FunctionKey.FunctionKeyTypeEnum.PhoneDTMF ||
                keyType == FunctionKey.FunctionKeyTypeEnum.PhoneGenericURL ||
                keyType == FunctionKey.FunctionKeyTypeEnum.PhoneAddressBook ||
                keyType == FunctionKey.FunctionKeyTypeEnum.PhoneCallList
            ) {
                visualFunctionKeyEdit.SetError(false, true, string.Empty, UccUtils.GetString("WarningFunctionKeyTypeNotIntendedForUcc"), "");
            }
            
            // check that the forwarded numbers are permitted for redirection
            if (visualFunctionKeyEdit.FunctionKeyModel.FunctionKeyType ==
                FunctionKey.FunctionKeyTypeEnum.ForwardSingleNumber) {
                // Ids that are null are skipped; any other id outside the permitted list marks the
                // key with an error.
                foreach (int? number in visualFunctionKeyEdit.FunctionKeyModel.RedirectNumberIds) {
                    if (!number.HasValue) {
                        continue;
                    }

                    if (!m_permittedNumberIdsForRedirection.Contains(number.GetValueOrDefault())) {
                        visualFunctionKeyEdit.SetError(true, false,
                            UccUtils.GetString("ErrorFunctionKeyEditTypeNotPermitted"),
                            UccUtils.GetString("ErrorFunctionKeyEditGroupForwardNotPermitted"), "");
                    }
                }
            }

            // Types that need no permission, or whose permission is granted, get no further mark.
            if (IsPermissionForKeyGranted(visualFunctionKeyEdit.FunctionKeyModel.FunctionKeyType)) {
                return;
            }
            
            visualFunctionKeyEdit.SetError(true, false, UccUtils.GetString("ErrorFunctionKeyEditTypeNotPermitted"),
                UccUtils.GetString("ErrorFunctionKeyEditTypeNotPermittedTooltip"), "");
        }

        /// <summary>
        /// Removes several controls in one layout pass and normalizes once at the end if asked.
        /// </summary>
        private void RemoveVisualFunctionKeyEdits(List<VisualFunctionKeyEdit> functionKeyEdits, bool adjustTableLayout) {
            tableLayoutPanelKeys.SuspendLayout();
            foreach (VisualFunctionKeyEdit visualFunctionKeyEdit in functionKeyEdits) {
                RemoveVisualFunctionKeyEdit(visualFunctionKeyEdit, false);
            }

            tableLayoutPanelKeys.ResumeLayout();

            if (adjustTableLayout) {
                NormalizeFunctionKeyPositions();
            }
        }

        /// <summary>
        /// Takes the control out of the list and the table and unhooks its handlers; positions
        /// close up only if adjustTableLayout is true.
        /// </summary>
        private void RemoveVisualFunctionKeyEdit(VisualFunctionKeyEdit functionKeyEdit, bool adjustTableLayout) {
            m_functionKeys.Remove(functionKeyEdit);

            RemoveFunctionKeyEditFromTableControl(functionKeyEdit);

            if (adjustTableLayout) {
                NormalizeFunctionKeyPositions();
            }
        }

        /// <summary>
        /// Empties the grid, unhooking every key first so old controls raise no more events here.
        /// </summary>
        private void ClearVisualFunctionKeyEdits() {
            foreach (VisualFunctionKeyEdit visualFunctionKeyEdit in m_functionKeys) {
                RemoveFunctionKeyEditFromTableControl(visualFunctionKeyEdit);
            }

            // Also removes any other control in the table that is not in the list.
            tableLayoutPanelKeys.Controls.Clear();
            m_functionKeys.Clear();

            // The old anchor would point at a removed control, so it is reset.
            m_lastSelectedFunctionKey = null;
        }

        /// <summary>
        /// Hooks a key's mouse, button and keyboard events and puts it in the table. Each handler
        /// added here must also be removed in RemoveFunctionKeyEditFromTableControl.
        /// </summary>
        private void AddVisualFunctionKeyEditToTableControl(VisualFunctionKeyEdit visualFunctionKeyEdit) {
            visualFunctionKeyEdit.MouseClick += FuncKeyCtrl_MouseClick;
            visualFunctionKeyEdit.MouseDown += FunctionKeyEdit_MouseDown;
            visualFunctionKeyEdit.MouseDoubleClick += VisualFunctionKeyEdit_MouseDoubleClick;
            visualFunctionKeyEdit.ButtonEditFunctionKeyClicked += VisualFunctionKeyEdit_ButtonEditFunctionKeyClicked;
            visualFunctionKeyEdit.ButtonDeleteFunctionKeyClicked +=
                VisualFunctionKeyEdit_ButtonDeleteFunctionKeyClicked;
            visualFunctionKeyEdit.KeyDown += FormFunctionKeysEditor_KeyDown;

            tableLayoutPanelKeys.Controls.Add(visualFunctionKeyEdit);
        }

        /// <summary>
        /// Exact mirror of AddVisualFunctionKeyEditToTableControl, so a removed key stops calling
        /// into this form.
        /// </summary>
        private void RemoveFunctionKeyEditFromTableControl(VisualFunctionKeyEdit visualFunctionKeyEdit) {
            visualFunctionKeyEdit.MouseClick -= FuncKeyCtrl_MouseClick;
            visualFunctionKeyEdit.MouseDown -= FunctionKeyEdit_MouseDown;
            visualFunctionKeyEdit.MouseDoubleClick -= VisualFunctionKeyEdit_MouseDoubleClick;
            visualFunctionKeyEdit.ButtonEditFunctionKeyClicked -= VisualFunctionKeyEdit_ButtonEditFunctionKeyClicked;
            visualFunctionKeyEdit.ButtonDeleteFunctionKeyClicked -=
                VisualFunctionKeyEdit_ButtonDeleteFunctionKeyClicked;
            visualFunctionKeyEdit.KeyDown -= FormFunctionKeysEditor_KeyDown;

            tableLayoutPanelKeys.Controls.Remove(visualFunctionKeyEdit);
        }

        #endregion

        /// <summary>
        /// The row count depends on the height of the scroll area, so every resize reflows the
        /// grid.
        /// </summary>
        private void FormFunctionKeysEditor_ClientSizeChanged(object sender, EventArgs e) {
            NormalizeFunctionKeyPositions();
        }

        #region Position Normalisation

        /// <summary>
        /// Runs three steps in order: make positions unique and increasing, size the table for the
        /// highest position, then assign each key its cell. The last step needs the row count set
        /// by the second.
        /// </summary>
        private void NormalizeFunctionKeyPositions() {
            tableLayoutPanelKeys.SuspendLayout();

            AdjustvisualFunctionKeyEditPositions();
            AdjustTableLayoutPanel();
            AssignTableLayoutCellPositions();

            // The table is hidden while the suspended layout is applied and shown again
            // afterwards.
            tableLayoutPanelKeys.Visible = false;
            tableLayoutPanelKeys.ResumeLayout();
            tableLayoutPanelKeys.Visible = true;
        }

        private void SortFunctionKeysByPosition() {
            m_functionKeys.Sort(new UccFunctionKeyComparer());
        }

        /// <summary>
        /// Walks the list and pushes each key to at least one past the previous key. Positions 0,
        /// 3, 3, 2 become 0, 3, 4, 5; gaps are kept.
        /// </summary>
        private void AdjustvisualFunctionKeyEditPositions() {
            int minUnassignedPosition = -1;
            foreach (VisualFunctionKeyEdit visualFunctionKeyEdit in m_functionKeys) {
                if (visualFunctionKeyEdit.Position <= minUnassignedPosition) {
                    visualFunctionKeyEdit.Position = minUnassignedPosition + 1;
                }

                minUnassignedPosition = visualFunctionKeyEdit.Position;
            }
        }

        /// <summary>
        /// Sets the row count from the visible height and the column count from the number of cells
        /// the keys need, and sizes the table and its styles to match.
        /// </summary>
        private void AdjustTableLayoutPanel() {
            // Positions can have gaps, so the cells needed are the highest position plus one, or
            // the key count if that is larger. Positions 0, 1, 5 need 6 cells, and an empty grid
            // still gets 1.
            int funcKeyCount = Math.Max(GetMaxFunctionKeyPosition() + 1, m_functionKeys.Count);
            if (funcKeyCount == 0) {
                funcKeyCount = 1;
            }

            // As many whole rows as fit in the scroll area's height. A 545-pixel area with
            // 53-pixel cells and a 1-pixel line gives 545/54 = 10 rows; at least one row is kept.
            int rows = xtraScrollableControlKeys.ClientSize.Height / (m_cellHeight + m_gridLineWidth);
            if (rows < 1) {
                rows = 1;
            }

            if (rows != tableLayoutPanelKeys.RowCount) {
                tableLayoutPanelKeys.RowCount = rows;
                // Row styles are rebuilt only when the count changes; the height is always reset
                // to rows times the row distance.
                tableLayoutPanelKeys.Height = (m_cellHeight + m_gridLineWidth) * tableLayoutPanelKeys.RowCount;

                tableLayoutPanelKeys.RowStyles.Clear();
                for (int i = 0; i < tableLayoutPanelKeys.RowCount; i++) {
                    RowStyle rowStyle = new RowStyle(SizeType.Absolute, m_cellHeight);
                    tableLayoutPanelKeys.RowStyles.Add(rowStyle);
                }
            }
            else {
                tableLayoutPanelKeys.Height = (m_cellHeight + m_gridLineWidth) * tableLayoutPanelKeys.RowCount;
            }

            // 25 cells with 10 rows give 25/10 + 1 = 3, plus 1 for the remainder, so 4 columns. 20
            // cells give 3 columns. There is always at least one empty column after the last key.
            int columns = funcKeyCount / tableLayoutPanelKeys.RowCount + 1;
            if (funcKeyCount % tableLayoutPanelKeys.RowCount != 0) {
                columns += 1;
            }

            // Column styles are rebuilt only when the count changes; otherwise only their widths
            // are reset.
            if (columns != tableLayoutPanelKeys.ColumnCount) {
                tableLayoutPanelKeys.ColumnCount = columns;
                tableLayoutPanelKeys.Width = (m_cellWidth + m_gridLineWidth) * tableLayoutPanelKeys.ColumnCount;

                tableLayoutPanelKeys.ColumnStyles.Clear();
                for (int i = 0; i < tableLayoutPanelKeys.ColumnCount; i++) {
                    ColumnStyle columnStyle = new ColumnStyle(SizeType.Absolute, m_cellWidth);
                    tableLayoutPanelKeys.ColumnStyles.Add(columnStyle);
                }
            }
            else {
                foreach (ColumnStyle columnStyle in tableLayoutPanelKeys.ColumnStyles) {
                    columnStyle.Width = m_cellWidth;
                }

                tableLayoutPanelKeys.Width = (m_cellWidth + m_gridLineWidth) * tableLayoutPanelKeys.ColumnCount;
            }
        }

        /// <summary>
        /// Maps positions to cells column by column: with 10 rows, position 23 lands in column 2,
        /// row 3.
        /// </summary>
        private void AssignTableLayoutCellPositions() {
            foreach (VisualFunctionKeyEdit visualFunctionKeyEdit in m_functionKeys) {
                int column = visualFunctionKeyEdit.Position / tableLayoutPanelKeys.RowCount;
                int row = visualFunctionKeyEdit.Position % tableLayoutPanelKeys.RowCount;

                tableLayoutPanelKeys.SetCellPosition(visualFunctionKeyEdit,
                    new TableLayoutPanelCellPosition(column, row));
            }
        }

        #endregion

        #region Helper

        /// <summary>
        /// Valid because the list is in position order after normalization; -1 on an empty grid, so
        /// "last + 1" gives 0.
        /// </summary>
        private int GetMaxFunctionKeyPosition() {
            if (m_functionKeys.Count == 0) {
                return -1;
            }

            return m_functionKeys[m_functionKeys.Count - 1].Position;
        }

        /// <summary>
        /// Converts a point in the table to a position. Column 2 and row 3 with 10 rows give 2 × 10
        /// + 3 = 23.
        /// </summary>
        private int PositionFromPoint(Point pt) {
            int column = pt.X / m_cellWidth;
            int row = pt.Y / (m_cellHeight + m_gridLineWidth);

            return (column * tableLayoutPanelKeys.RowCount) + row;
        }

        /// <summary>
        /// Move when the dragged control is a key on the grid, Copy when it comes from the palette,
        /// None when the data holds no key or the source does not allow that effect.
        /// </summary>
        private void SetDragDropEffect(DragEventArgs eventArgs) {
            VisualFunctionKeyEdit visualFunctionKeyEdit = GetvisualFunctionKeyEditFromDragAndDropData(eventArgs);
            if (visualFunctionKeyEdit == null) {
                eventArgs.Effect = DragDropEffects.None;
                return;
            }

            DragDropEffects effect = (visualFunctionKeyEdit.Parent == tableLayoutPanelKeys)
                ? DragDropEffects.Move
                : DragDropEffects.Copy;

            // The allowed-effects mask from the source decides; for example, a source that allows
            // only Copy cannot be moved.
            eventArgs.Effect = ((eventArgs.AllowedEffect & effect) != 0) ? effect : DragDropEffects.None;
        }

        /// <summary>
        /// Returns null when the drag data holds no key control.
        /// </summary>
        private static VisualFunctionKeyEdit GetvisualFunctionKeyEditFromDragAndDropData(DragEventArgs eventArgs) {
            return eventArgs.Data.GetData(typeof(VisualFunctionKeyEdit)) as VisualFunctionKeyEdit;
        }

        /// <summary>
        /// Collects every selected key plus the key being dragged, even if it is not selected, in
        /// list order.
        /// </summary>
        private List<VisualFunctionKeyEdit> GetDraggedFunctionKeyControls() {
            List<VisualFunctionKeyEdit> draggedControls = new List<VisualFunctionKeyEdit>();

            foreach (VisualFunctionKeyEdit control in m_functionKeys) {
                if (control.IsSelected || control.IsDragging) {
                    draggedControls.Add(control);
                }
            }

            return draggedControls;
        }

        /// <summary>
        /// Types offered in the palette, for other dialogs; empty until the defaults answer has
        /// arrived.
        /// </summary>
        internal List<RestFunctionKeyParams> GetFunctionKeyParamsesForMenu() {
            List<RestFunctionKeyParams> list = new List<RestFunctionKeyParams>();
            if (m_restFunctionFunctionKeyParams.Count == 0) {
                return list;
            }

            foreach (RestFunctionKeyParams paramsObject in m_restFunctionFunctionKeyParams) {
                if (paramsObject.ShowInMenu) {
                    list.Add(paramsObject);
                }
            }

            return list;
        }

        /// <summary>
        /// Finds a type's entry by its enum value; returns the default (null) when the type is not
        /// listed.
        /// </summary>
        internal RestFunctionKeyParams GetFunctionKeyParamsForRestKeyType(FunctionKey.FunctionKeyTypeEnum restKeyTypeName) {
            return m_restFunctionFunctionKeyParams.Find(parms => parms.RestFunctionKeyType.Equals(restKeyTypeName));
        }

        /// <summary>
        /// Sets the maximum number of keys per type. Most limits come from the defaults and the
        /// accounts, so this runs after both answers.
        /// </summary>
        private void UpdateMaxCountPerKeyType() {
            // Matches the 100 park-and-orbit numbers "00" to "99" built in Init.
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.ParkAndOrbit] = 100;
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.CompletionOfCallsToBusySubscriber] = 1;
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.DoNotDisturb] = 1;
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.ForwardAllNumbers] = 3;
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.PhoneCallList] = 3;
            // One key per account; 0 before the accounts answer.
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.BusyLampField] = (m_availableAccountsForBlfs?.Count ?? 0);
            // One key per non-empty combination of called numbers: 3 numbers give 2^3 − 1 = 7.
            // With no numbers the result is 0, which CanAddFunctionKeyType reads as no limit.
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.ForwardSingleNumber] =
                (1 << (m_editFunctionKeyDefaults?.EditFunctionKeyForwardNumberUnconditional?.EditCalledNumbers?.Count ?? 0)) - 1; // eg 8 numbers -> 255 keys possible with all combinations
            // Group login and module activation keys also count combinations, but stay at 0 when
            // there is nothing to combine.
            int possibleGroupingCount = m_editFunctionKeyDefaults?.EditFunctionKeyGroupLogin
                ?.EditFunctionKeyGlGroupSettings?.Count ?? 0;
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.GroupLogin] =
                possibleGroupingCount == 0
                    ? 0
                    : ((1 << possibleGroupingCount) - 1); // eg 8 groups -> 255 keys possible with all combinations

            int possibleModuleActivationCount = m_editFunctionKeyDefaults?.EditFunctionKeyModuleActivation
                ?.EditFunctionKeyMaModuleSettings?.Count ?? 0;
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.ModuleActivation] =
                possibleModuleActivationCount == 0
                    ? 0
                    : ((1 << possibleModuleActivationCount) - 1); // eg 8 modules -> 255 keys possible with all combinations

            // One key per possible signal number plus one, matching the extra entry with Id 0: 3
            // numbers give 4. Without a list, null + 1 is null and the limit falls back to 1.
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.SignalNumber] =
                m_editFunctionKeyDefaults?.EditFunctionKeySignalNumber?.PossibleSignalnumbers?.Count + 1 ?? 1;

            // One key per pair of request kind and folder.
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.PhoneAddressBook] =
                (m_editFunctionKeyDefaults?.EditFunctionKeyPhoneContact?.AddressbookRequests?.Count ?? 0) *
                (m_editFunctionKeyDefaults?.EditFunctionKeyPhoneContact?.Folders?.Count ?? 0); // eg 2x4-combinations possible

            // the count of the following key types is not limited
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.QuickDial] = 0;
            // A limit of 0 means CanAddFunctionKeyType does not limit these types.
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.PhoneDTMF] = 0;
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.PhoneGenericURL] = 0;
            m_maxCountForFunctionKeyType[FunctionKey.FunctionKeyTypeEnum.Seperator] = 0;
        }
        
        /// <summary>
        /// Tells the properties dialog whether another key on the grid already has the same type
        /// and configuration. Separators and null candidates are never duplicates.
        /// </summary>
        internal bool IsFunctionKeyDuplicate(FunctionKey candidate) {
            
            if (candidate == null) {
                return false;
            }
            
            if (m_functionKeys == null) {
                return false;
            }

            if (candidate.FunctionKeyType == FunctionKey.FunctionKeyTypeEnum.Seperator) {
                return false;
            }

            foreach (VisualFunctionKeyEdit visualFunctionKeyEdit in m_functionKeys) {
                FunctionKey key = visualFunctionKeyEdit.FunctionKeyModel;

                if (key == null) {
                    continue;
                }

                // skip the candidate itself, identified by the same id and the same position
                if (key.Id.Equals(candidate.Id)) {
                    if (key.Position.Equals(candidate.Position)) {
                        continue;
                    }
                }

                if (EqualsFunctionKeyConfiguration(key, candidate)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the fields that identify a key of each type; keys of different types never
        /// match.
        /// </summary>
        private bool EqualsFunctionKeyConfiguration(FunctionKey key, FunctionKey alternate) {
            if (key == null) {
                return false;
            }

            if (alternate == null) {
                return false;
            }

            FunctionKey.FunctionKeyTypeEnum type = key.FunctionKeyType;
            if (!type.Equals(alternate.FunctionKeyType)) {
                return false;
            }

            // Types not listed here, such as ForwardToTarget, fall through to false and never
            // count as duplicates.
            switch (key.FunctionKeyType) {
                case FunctionKey.FunctionKeyTypeEnum.BusyLampField:
                    if (key.BlfAccountId.Equals(alternate.BlfAccountId)) {
                        return true;
                    }

                    break;
                case FunctionKey.FunctionKeyTypeEnum.QuickDial:
                    if (key.DirectCallTargetnumber.Equals(alternate.DirectCallTargetnumber)) {
                        return true;
                    }

                    break;
                case FunctionKey.FunctionKeyTypeEnum.ForwardSingleNumber:
                    if (EqualsList(key.RedirectNumberIds, alternate.RedirectNumberIds)) {
                        return true;
                    }

                    break;
                case FunctionKey.FunctionKeyTypeEnum.ForwardAllNumbers:
                    if (key.ForwardType.Equals(alternate.ForwardType)) {
                        return true;
                    }

                    break;
                case FunctionKey.FunctionKeyTypeEnum.GroupLogin:
                    if (EqualsList(key.GroupIds, alternate.GroupIds)) {
                        return true;
                    }

                    break;
                // Do-not-disturb and callback-on-busy keys have nothing to tell them apart, so any
                // two keys of either type match.
                case FunctionKey.FunctionKeyTypeEnum.DoNotDisturb:
                    return true;
                case FunctionKey.FunctionKeyTypeEnum.CompletionOfCallsToBusySubscriber:
                    return true;
                case FunctionKey.FunctionKeyTypeEnum.ParkAndOrbit:
                    if (key.PoNumber.Equals(alternate.PoNumber)) {
                        return true;
                    }

                    break;
                case FunctionKey.FunctionKeyTypeEnum.SignalNumber:
                    if (key.DisplayNumberId.Equals(alternate.DisplayNumberId)) {
                        return true;
                    }

                    break;
                case FunctionKey.FunctionKeyTypeEnum.ModuleActivation:
                    if (EqualsList(key.ActivateModuleIds, alternate.ActivateModuleIds)) {
                        return true;
                    }

                    break;
                case FunctionKey.FunctionKeyTypeEnum.PhoneAddressBook:
                    if (key.AddressbookRequest.Equals(alternate.AddressbookRequest) &&
                        key.AddressBookFolderName.Equals(alternate.AddressBookFolderName)) {
                        return true;
                    }

                    break;
                case FunctionKey.FunctionKeyTypeEnum.PhoneCallList:
                    if (key.CallListRequest.Equals(alternate.CallListRequest)) {
                        return true;
                    }

                    break;
                case FunctionKey.FunctionKeyTypeEnum.PhoneDTMF:
                    if (key.Dtmf.Equals(alternate.Dtmf)) {
                        return true;
                    }

                    break;
                case FunctionKey.FunctionKeyTypeEnum.PhoneGenericURL:
                    if (key.GenericURL.Equals(alternate.GenericURL)) {
                        return true;
                    }

                    break;
                case FunctionKey.FunctionKeyTypeEnum.Seperator:
                    if (key.Name.Equals(alternate.Name)) {
                        return true;
                    }

                    break;
            }

            return false;
        }

        /// <summary>
        /// Compares id lists regardless of order: [1, 2] and [2, 1] match. The counts must be equal
        /// first, then the sets, so [1, 1, 2] and [1, 2, 2] also match.
        /// </summary>
        private bool EqualsList(List<int?> listA, List<int?> listB) {
            if (listA.Count != listB.Count) {
                return false;
            }

            HashSet<int> setA = ListToHashSet(listA);
            HashSet<int> setB = ListToHashSet(listB);

            return setA.SetEquals(setB);
        }

        /// <summary>
        /// Null entries are left out of the set but still count in the length check of EqualsList.
        /// </summary>
        private HashSet<int> ListToHashSet(List<int?> list) {
            HashSet<int> set = new HashSet<int>();

            foreach (int? value in list) {
                if (!value.HasValue) {
                    continue;
                }

                set.Add(value.Value);
            }

            return set;
        }

        /// <summary>
        /// String version of the same order-insensitive comparison.
        /// </summary>
        private bool EqualsList(List<string> listA, List<string> listB) {
            if (listA.Count != listB.Count) {
                return false;
            }

            HashSet<string> setA = ListToHashSet(listA);
            HashSet<string> setB = ListToHashSet(listB);

            return setA.SetEquals(setB);
        }

        private HashSet<string> ListToHashSet(List<string> list) {
            HashSet<string> set = new HashSet<string>();

            foreach (string value in list) {
                set.Add(value);
            }

            return set;
        }

        /// <summary>
        /// Recounts the keys per type and enables each palette template only while its type may
        /// still be added. Call it after any change to the grid's keys.
        /// </summary>
        private void UpdateFunctionKeyAvailability() {

            ResetFunctionKeyCounts();
            CountFunctionKeysPerType();
            
            // Apply availability states
            foreach (Control control in flowLayoutPanelKeyEdits.Controls) {
                VisualFunctionKeyEdit visualFunctionKeyEdit = control as VisualFunctionKeyEdit;
                if (visualFunctionKeyEdit == null) {
                    continue;
                }

                visualFunctionKeyEdit.Enabled = CanAddFunctionKeyType(visualFunctionKeyEdit.FunctionKeyModel.FunctionKeyType);
            }
        }

        /// <summary>
        /// Permission comes first; then a limit of 0 or none allows any number. Otherwise the
        /// current count must be below the limit: with one do-not-disturb key and a limit of 1,
        /// another is refused.
        /// </summary>
        internal bool CanAddFunctionKeyType(FunctionKey.FunctionKeyTypeEnum functionKeyType) {
            if (!IsPermissionForKeyGranted(functionKeyType)) {
                return false;
            }
            
            int maxKeyCount = 0;
            m_maxCountForFunctionKeyType.TryGetValue(functionKeyType, out maxKeyCount);

            if (maxKeyCount == 0) {
                return true;
            }

            int currentKeyCount = 0;
            m_currentCountForFunctionKeyType.TryGetValue(functionKeyType, out currentKeyCount);

            return currentKeyCount < maxKeyCount;
        }

        /// <summary>
        /// Module keys need "fkey_module_key", and the three forwarding types need "redirection";
        /// all other types are always allowed.
        /// </summary>
        internal bool IsPermissionForKeyGranted(FunctionKey.FunctionKeyTypeEnum functionKeyType) {
            switch (functionKeyType) {
                case FunctionKey.FunctionKeyTypeEnum.ModuleActivation:
                    return m_serverConnection.IsPermissionGranted("fkey_module_key");
                case FunctionKey.FunctionKeyTypeEnum.ForwardSingleNumber:
                case FunctionKey.FunctionKeyTypeEnum.ForwardAllNumbers:
                case FunctionKey.FunctionKeyTypeEnum.ForwardToTarget:
                    return m_serverConnection.IsPermissionGranted("redirection");
                default:
                    return true;
            }
        }

        /// <summary>
        /// Clears the counts so CountFunctionKeysPerType starts from zero.
        /// </summary>
        private void ResetFunctionKeyCounts() {
            m_currentCountForFunctionKeyType.Clear();
        }

        /// <summary>
        /// Counts the keys on the grid per type; types with no key get no entry and read as 0.
        /// </summary>
        private void CountFunctionKeysPerType() {
            foreach (VisualFunctionKeyEdit visualFunctionKeyEdit in m_functionKeys) {
                int keyCount = GetCurrentCountForKeyType(visualFunctionKeyEdit.FunctionKeyModel.FunctionKeyType) + 1;
                SetCurrentCountForKeyType(visualFunctionKeyEdit.FunctionKeyModel.FunctionKeyType, keyCount);
            }
        }

        /// <summary>
        /// Returns 0 for a type that has no entry yet.
        /// </summary>
        private int GetCurrentCountForKeyType(FunctionKey.FunctionKeyTypeEnum keyType) {
            int count;
            if (!m_currentCountForFunctionKeyType.TryGetValue(keyType, out count)) {
                return 0;
            }

            return count;
        }

        private void SetCurrentCountForKeyType(FunctionKey.FunctionKeyTypeEnum keyType, int count) {
            m_currentCountForFunctionKeyType[keyType] = count;
        }

        #endregion
        #endregion
    }
}
