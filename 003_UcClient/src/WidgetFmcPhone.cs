/*
 * Shows and edits one FMC phone: a caption row with an enable check box, an expand button and a
 * delete button, and a details panel that can be collapsed, with the call number, a delay combo
 * box, a key-press confirmation box and a grid of weekly schedule rows. Setting FmcPhone copies
 * the model into the controls while m_isUpdating is set, so the change handlers do not write the
 * values back. User edits change m_fmcPhone directly and then call OnFmcPhoneChangedByUser. That
 * method checks every schedule row, then saves either at once or when the 5000 ms timerDelaySave
 * fires. ExpandStateChanged is raised after expanding or collapsing and after a schedule row is
 * added or removed. UccFmcPhoneDeletedByUser is raised once the phone has been deleted.
 */
#region Imports

using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using NLog;

using UccAPI;

#endregion

namespace UcClient
{
	public partial class WidgetFmcPhone : XtraUserControl
	{
		#region Private Fields

		private static Logger s_logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Accepts an optional leading plus followed by one or more digits, with nothing after
		/// them; \z also rejects a trailing newline. "+4930123" matches, while "030 123" and
		/// "12-34" do not.
		/// </summary>
		public static Regex RegExValidCallNumber = new Regex(@"^(\+)?[0-9]+\z");

		/// <summary>
		/// All of these are built in ApplySkin; each collapsed bitmap is a copy of the matching
		/// expanded one, rotated by 270 degrees.
		/// </summary>
		private Bitmap m_expandButtonExpandedBitmap;
		private Bitmap m_expandButtonExpandedMouseOverBitmap;
		private Bitmap m_expandButtonExpandedClickedBitmap;
		private Bitmap m_expandButtonCollapsedBitmap;
		private Bitmap m_expandButtonCollapsedMouseOverBitmap;
		private Bitmap m_expandButtonCollapsedClickedBitmap;
		private Bitmap m_bmpDeleteRegular;
		private Bitmap m_bmpDeleteMouseOver;

		/// <summary>
		/// The widget starts collapsed; ShowFmcPhoneSettings clears this flag when the phone has no
		/// number yet.
		/// </summary>
		private bool m_isCollapsed = true;

		/// <summary>
		/// These formats are loaded again in ApplySkin, so a change of skin replaces them.
		/// </summary>
		private UccSkinFormat m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
		private UccSkinFormat m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
		private UccSkinFormat m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
		private UccSkinFormat m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
		private UccSkinFormat m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");

		/// <summary>
		/// The lowest grid height that UpdateGridSize allows, even when the grid has no rows.
		/// </summary>
		private int m_gridMinHeight = UccSkinManager.UpScale(20);

		/// <summary>
		/// Tracks the hovered delete cell: m_curr* is the cell under the mouse now, and m_prev* is
		/// the cell that was last redrawn. A handle of -1 or a null column means no cell.
		/// </summary>
		private int m_prevRowHandle = -1;
		private int m_currRowHandle = -1;
		private GridColumn m_prevColumn = null;
		private GridColumn m_currColumn = null;

		/// <summary>
		/// Data source of the grid, holding the same entry objects as m_fmcPhone.Schedules; adding
		/// and removing rows updates both lists together.
		/// </summary>
		private SortableBindingList<UccFmcPhoneScheduleEntry> m_scheduleEntries = new SortableBindingList<UccFmcPhoneScheduleEntry>();

		private UccServerConnection m_serverConnection = null;
		private UccFmcPhone m_fmcPhone = null;

		/// <summary>
		/// While true, OnFmcPhoneChangedByUser ignores the change events that ShowFmcPhoneSettings
		/// causes when it fills the controls.
		/// </summary>
		private bool m_isUpdating = false;
		/// <summary>
		/// Set only after all schedule rows pass the checks; SaveChanges sends nothing unless it is
		/// true.
		/// </summary>
		private bool m_hasUnsavedChanges = false;
		/// <summary>
		/// Set first when deleting, so that no later timer tick or change handler saves the phone
		/// again.
		/// </summary>
		private	bool m_isDeleted = false;

		#endregion Private Fields

		#region Public Events

		internal event EventHandler ExpandStateChanged;
		internal event EventHandler UccFmcPhoneDeletedByUser;

		#endregion Public Events

		#region Public Constructor

		/// <summary>
		/// m_serverConnection is stored before InitializeComponent. The grid is bound before
		/// FmcPhone is assigned, so ShowFmcPhoneSettings fills the list the grid already shows.
		/// ApplySkin runs after that because it creates the expand bitmaps and then picks the icon
		/// that matches the state ShowFmcPhoneSettings has set.
		/// </summary>
		public WidgetFmcPhone(UccFmcPhone uccFmcPhone, UccServerConnection serverConnection, bool isEditAllowed)
		{
			m_serverConnection = serverConnection;
			InitializeComponent();

			gridControlFmcPhoneSchedules.DataSource = m_scheduleEntries;

			// Add some event handlers
			this.gridViewFmcPhoneSchedules.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridViewFmcPhoneSchedules_CustomDrawCell);
			this.gridViewFmcPhoneSchedules.MouseMove += new MouseEventHandler(this.GridViewFmcPhoneSchedules_MouseMove);
			this.gridViewFmcPhoneSchedules.MouseLeave += new EventHandler(this.GridViewFmcPhoneSchedules_MouseLeave);
			this.gridViewFmcPhoneSchedules.RowCellClick += new RowCellClickEventHandler(this.GridViewFmcPhoneSchedules_RowCellClick);
			this.gridViewFmcPhoneSchedules.MouseDown += new MouseEventHandler(this.GridViewFmcPhoneSchedules_MouseDown);
			this.gridViewFmcPhoneSchedules.CellValueChanged += new CellValueChangedEventHandler(this.GridViewFmcPhoneSchedules_CellValueChanged);
			this.gridViewFmcPhoneSchedules.ValidatingEditor += new BaseContainerValidateEditorEventHandler(this.GridViewFmcPhoneSchedules_ValidatingEditor);

			FmcPhone = uccFmcPhone;

			ApplySkin();

			checkEditEnableFmcPhone.ToolTip = UccUtils.GetString("TooltipFmcEnableDevice");
			pictBoxButtonDeleteFmcPhone.SetTooltipText(UccUtils.GetString("TooltipFmcDeleteDevice"));
			pictBoxButtonExpand.SetTooltipText(UccUtils.GetString("TooltipFmcExpandDevice"));

			// isEditAllowed does not affect the enable check box or the expand button.
			pictBoxButtonDeleteFmcPhone.Enabled = isEditAllowed;
			textEditCallNumber.ReadOnly = !isEditAllowed;
			comboBoxEditFmcPhoneDelay.Enabled = isEditAllowed;
			checkEditConfirmByKeyPress.Enabled = isEditAllowed;
			gridControlFmcPhoneSchedules.Enabled = isEditAllowed;
			simpleButtonAddSchedule.Enabled = isEditAllowed;
		}

		#endregion Public Constructor

		#region Private Event Handling (Higher Level)

		private void WidgetFmcPhone_Load(object sender, EventArgs e)
		{
		}

		#endregion Private Event Handling (Higher Level)

		#region Private Methods

		/// <summary>
		/// Loads the table formats again and renders every icon at a scaled 16x16 size; the
		/// collapsed arrow is the expanded arrow turned by 270 degrees. The expand icon is chosen
		/// again at the end because its bitmaps have just been replaced.
		/// </summary>
		internal void ApplySkin()
		{
			this.BackColor = UccSkinManager.GetColor(UccColors.UccFillColorHeaders);

			m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
			m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
			m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
			m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
			m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");

			// The widget state buttons
			Size iconSize = UccSkinManager.UpScaleSize(16, 16);
			m_expandButtonExpandedBitmap = UccSkinManager.RenderSvg("Common", "button_expand.svg", iconSize, UccColors.UccTextColorLight);
			m_expandButtonExpandedMouseOverBitmap = UccSkinManager.RenderSvg("Common", "button_expand.svg", iconSize, UccColors.UccFillColorMouseOver);
			m_expandButtonExpandedClickedBitmap = UccSkinManager.RenderSvg("Common", "button_expand.svg", iconSize, UccColors.UccFillColorSelected);

			m_expandButtonCollapsedBitmap = new Bitmap(m_expandButtonExpandedBitmap);
			m_expandButtonCollapsedBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
			m_expandButtonCollapsedMouseOverBitmap = new Bitmap(m_expandButtonExpandedMouseOverBitmap);
			m_expandButtonCollapsedMouseOverBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
			m_expandButtonCollapsedClickedBitmap = new Bitmap(m_expandButtonExpandedClickedBitmap);
			m_expandButtonCollapsedClickedBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);

			m_bmpDeleteRegular = UccSkinManager.RenderSvg("Common", "icon_delete.svg", iconSize, UccColors.UccTextColorHeaders);
			m_bmpDeleteMouseOver = UccSkinManager.RenderSvg("Common", "icon_delete.svg", iconSize, UccColors.UccFillColorMouseOver);

			pictBoxButtonDeleteFmcPhone.RegularImage = m_bmpDeleteRegular;
			pictBoxButtonDeleteFmcPhone.MouseOverImage = m_bmpDeleteMouseOver;

			gridViewFmcPhoneSchedules.Appearance.Empty.BackColor = m_emptySpaceFormat.BackColor;

			gridViewFmcPhoneSchedules.Appearance.EvenRow.BackColor = m_evenRowFormat.BackColor;
			gridViewFmcPhoneSchedules.Appearance.OddRow.BackColor = m_oddRowFormat.BackColor;
			gridViewFmcPhoneSchedules.Appearance.FocusedRow.BackColor = m_selectedRowFormat.BackColor;
			gridViewFmcPhoneSchedules.Appearance.HideSelectionRow.BackColor = m_selectedRowFormat.BackColor;
			gridViewFmcPhoneSchedules.Appearance.SelectedRow.BackColor = m_selectedRowFormat.BackColor;

			gridViewFmcPhoneSchedules.Appearance.HeaderPanel.ForeColor = m_headerFormat.ForeColor;
			gridViewFmcPhoneSchedules.Appearance.EvenRow.ForeColor = m_evenRowFormat.ForeColor;
			gridViewFmcPhoneSchedules.Appearance.OddRow.ForeColor = m_oddRowFormat.ForeColor;
			gridViewFmcPhoneSchedules.Appearance.FocusedRow.ForeColor = m_selectedRowFormat.ForeColor;
			gridViewFmcPhoneSchedules.Appearance.HideSelectionRow.ForeColor = m_selectedRowFormat.ForeColor;
			gridViewFmcPhoneSchedules.Appearance.SelectedRow.ForeColor = m_selectedRowFormat.ForeColor;

			this.textEditCallNumber.Properties.Appearance.BackColor = UccSkinManager.GetColor(UccColors.UccFillColorHeaders);
			this.comboBoxEditFmcPhoneDelay.Properties.Appearance.BackColor = UccSkinManager.GetColor(UccColors.UccFillColorHeaders);

			ShowCollapsedOrExpandedIcon();
		}

		internal UccFmcPhone FmcPhone
		{
			get { return m_fmcPhone; }
			// Assigning a phone refreshes every control from it, including the schedule grid and
			// the widget height.
			set
			{
				m_fmcPhone = value;
				ShowFmcPhoneSettings();
			}
		}

		/// <summary>
		/// Does nothing when no phone is set. Any control events raised here reach
		/// OnFmcPhoneChangedByUser while m_isUpdating is true, so they neither save nor validate.
		/// </summary>
		private void ShowFmcPhoneSettings()
		{
			if (m_fmcPhone == null)
			{
				return;
			}

			// Expand, if this is a new special phone number
			if (string.IsNullOrEmpty(m_fmcPhone.Number))
			{
				// Only the flag is changed here, with no ExpandStateChanged event and no icon
				// update; the icon follows at the next ShowCollapsedOrExpandedIcon call.
				m_isCollapsed = false;
			}

			m_isUpdating = true;

			labelControlCallNumberCaption.Text = m_fmcPhone.Number;
			checkEditEnableFmcPhone.Checked = m_fmcPhone.Active;
			textEditCallNumber.Text = m_fmcPhone.Number;
			// Shown as a decimal string, which comboBoxEditFmcPhoneDelay_EditValueChanged parses
			// back with Int32.TryParse.
			comboBoxEditFmcPhoneDelay.Text = m_fmcPhone.Delay.ToString();
			checkEditConfirmByKeyPress.Checked = m_fmcPhone.ConfirmByDtmf;

			// Show all entries in grid
			if (this.m_fmcPhone.Schedules.Count == this.m_scheduleEntries.Count)
			{
				// When the row count is the same, each bound item is replaced by index, so the
				// grid refreshes its rows without the list being reset.
				for (int i = 0; i < this.m_fmcPhone.Schedules.Count; ++i)
				{
					this.m_scheduleEntries[i] = this.m_fmcPhone.Schedules[i];
				}
			}
			else
			{
				// When adding new rows, this is only way to do it
				this.m_scheduleEntries.Clear();
				this.m_scheduleEntries.AddRange(this.m_fmcPhone.Schedules);
			}

			m_isUpdating = false;

			// Called after m_isUpdating is cleared so that the height matches the rows that have
			// just been loaded.
			SetHeight();
		}

		private void ShowCollapsedOrExpandedIcon()
		{
			// Each of the three button states uses the arrow that matches m_isCollapsed.
			pictBoxButtonExpand.RegularImage = m_isCollapsed ? m_expandButtonCollapsedBitmap : m_expandButtonExpandedBitmap;
			pictBoxButtonExpand.MouseOverImage = m_isCollapsed ? m_expandButtonCollapsedMouseOverBitmap : m_expandButtonExpandedMouseOverBitmap;
			pictBoxButtonExpand.ActiveImage = m_isCollapsed ? m_expandButtonCollapsedClickedBitmap : m_expandButtonExpandedClickedBitmap;
		}

		/// <summary>
		/// When collapsed, the height ends 5 scaled pixels below the caption label. When expanded,
		/// the grid is resized first, and the height then covers the panel offset, the grid offset
		/// inside the panel, the grid height and a 50-pixel scaled margin.
		/// </summary>
		private void SetHeight()
		{
			if (m_isCollapsed)
			{
				this.Height = labelControlCallNumberCaption.Location.Y + labelControlCallNumberCaption.Height + UccSkinManager.UpScale(5);
			}
			else
			{
				UpdateGridSize();

				this.Height =
					panelControlDetails.Location.Y +
					gridControlFmcPhoneSchedules.Location.Y +
					gridControlFmcPhoneSchedules.Height +
					UccSkinManager.UpScale(50);
			}
		}

		internal bool IsCollapsed
		{
			get { return m_isCollapsed; }
			set
			{
				// Setting the same value does nothing, so no event is raised.
				if (value == m_isCollapsed)
				{
					return;
				}

				m_isCollapsed = value;
				ShowCollapsedOrExpandedIcon();
				SetHeight();
				SendExpandStateChangedEvent();
			}
		}

		private void UpdateGridSize()
		{
			// Asks the view how much height it needs inside a rectangle 10000 pixels tall, so the
			// rows are not limited by the current control size.
			int neededGridHeight = this.gridViewFmcPhoneSchedules.GetViewInfo().CalcRealViewHeight(
				new Rectangle(
					this.gridControlFmcPhoneSchedules.Location.X,
					this.gridControlFmcPhoneSchedules.Location.Y,
					this.gridControlFmcPhoneSchedules.Width,
					10000),
				true);

			// The grid doesn't resize automatically if the last entry was removed. 
			// Here is a work-around:
			neededGridHeight = Math.Max(m_gridMinHeight, neededGridHeight);

			// Calculate the needed height again. This will work well except for the case when
			// the last entry was removed.
			neededGridHeight = Math.Max(
				UccSkinManager.UpScale(24) + UccSkinManager.UpScale(32) * this.gridViewFmcPhoneSchedules.DataRowCount + UccSkinManager.UpScale(1),
				neededGridHeight);

			// Only the height changes; LayoutChanged then makes the view lay itself out again at
			// the new size.
			this.gridControlFmcPhoneSchedules.Size = new Size(this.gridControlFmcPhoneSchedules.Width, neededGridHeight);
			this.gridViewFmcPhoneSchedules.LayoutChanged();
		}

		#endregion Private Methods

		#region Private Event Handling (Lower Level)

		private void pictBoxButtonExpand_Click(object sender, EventArgs e)
		{
			IsCollapsed = !IsCollapsed;
		}

		private void checkEditEnableFmcPhone_CheckedChanged(object sender, EventArgs e)
		{
			// This change is saved at once (delayChange false), not through the timer.
			if (m_fmcPhone.Active != this.checkEditEnableFmcPhone.Checked)
			{
				m_fmcPhone.Active = this.checkEditEnableFmcPhone.Checked;
				OnFmcPhoneChangedByUser(false);
			}
		}

		private void simpleButtonAddSchedule_Click(object sender, EventArgs e)
		{
			AddFmcPhoneScheduleEntry();
		}

		private void pictBoxButtonDeleteFmcPhone_Click(object sender, EventArgs e)
		{
			// A confirmation is asked for only when FmcId is not 0; otherwise the phone is deleted
			// without asking. Button2 (Cancel) is the default button.
			if (FmcPhone.FmcId != 0)
			{
				string confirmationMessage = string.Format(UccUtils.GetString("MessageFmcConfirmDeleteDevice"), FmcPhone.Number);

				if (XtraMessageBox.Show(
					this, 
					confirmationMessage,
					UccUtils.GetString("ApplicationName"),
					MessageBoxButtons.OKCancel,
					MessageBoxIcon.Warning,
					MessageBoxDefaultButton.Button2) != DialogResult.OK)
				{
					return;
				}
			}

			DeleteFmcPhoneAndNotifyParent();
		}

		private void textEditCallNumber_EditValueChanged(object sender, EventArgs e)
		{
			// Only shows or clears the error icon; the model is changed in
			// textEditCallNumber_Leave. An empty box is not marked as an error.
			string callNumber = textEditCallNumber.Text;

			if (!string.IsNullOrEmpty(callNumber) && !RegExValidCallNumber.IsMatch(callNumber))
			{
				dxErrorProvider.SetError(textEditCallNumber, UccUtils.GetString("MessageFmcInvalidCallNumber"), ErrorType.Critical);
			}
			else
			{
				dxErrorProvider.SetErrorType(textEditCallNumber, ErrorType.None);
			}
		}

		private void textEditCallNumber_Leave(object sender, EventArgs e)
		{
			// Empty or non-matching text stays in the box and never reaches the model.
			if (string.IsNullOrEmpty(textEditCallNumber.Text))
			{
				return;
			}

			if (!RegExValidCallNumber.IsMatch(textEditCallNumber.Text))
			{
				return;
			}

			if (m_fmcPhone.Number != textEditCallNumber.Text)
			{
				m_fmcPhone.Number = textEditCallNumber.Text;
				this.labelControlCallNumberCaption.Text = m_fmcPhone.Number;
				// Delayed save, so several quick edits lead to a single server call.
				OnFmcPhoneChangedByUser(true);
			}
		}

		private void comboBoxEditFmcPhoneDelay_EditValueChanged(object sender, EventArgs e)
		{
			int newDelay;

			// Text that is not a number is ignored and leaves Delay unchanged.
			if (!Int32.TryParse(comboBoxEditFmcPhoneDelay.Text, out newDelay))
			{
				return;
			}

			if (m_fmcPhone.Delay != newDelay)
			{
				m_fmcPhone.Delay = newDelay;
				OnFmcPhoneChangedByUser(true);
			}
		}

		private void checkEditConfirmByKeyPress_CheckedChanged(object sender, EventArgs e)
		{
			if (m_fmcPhone.ConfirmByDtmf != checkEditConfirmByKeyPress.Checked)
			{
				m_fmcPhone.ConfirmByDtmf = checkEditConfirmByKeyPress.Checked;
				OnFmcPhoneChangedByUser(true);
			}
		}

		private void GridViewFmcPhoneSchedules_MouseDown(object sender, MouseEventArgs e)
		{
			// Lets one click toggle a check box cell instead of first focusing it.
			GridHitInfo hi = this.gridViewFmcPhoneSchedules.CalcHitInfo(e.Location);

			if (!hi.InRowCell)
			{
				return;
			}

			if (!(hi.Column.RealColumnEdit is RepositoryItemCheckEdit))
			{
				return;
			}

			// Assumes that check box columns hold bool values. SetRowCellValue raises
			// CellValueChanged, which schedules the save; marking the mouse event as handled stops
			// the grid from handling the same click again.
			bool value = (bool)this.gridViewFmcPhoneSchedules.GetRowCellValue(hi.RowHandle, hi.Column);
			this.gridViewFmcPhoneSchedules.SetRowCellValue(hi.RowHandle, hi.Column, !value);

			DXMouseEventArgs.GetMouseArgs(e).Handled = true;
		}

		private void GridViewFmcPhoneSchedules_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs eventArgs)
		{
			// Null values and values that are not strings are accepted. Strings, which are the
			// time cells, must be non-empty and pass UccUtils.IsTimeStringValid.
			if (eventArgs.Value == null)
			{
				return;
			}

			if (eventArgs.Value is string)
			{
				string timeString = (string)eventArgs.Value;

				if (string.IsNullOrEmpty(timeString) || !UccUtils.IsTimeStringValid(timeString))
				{
					eventArgs.Valid = false;
					eventArgs.ErrorText = UccUtils.GetString("MessageFmcInvalidTimestring");
					return;
				}
			}

			eventArgs.Valid = true;
		}

		private void GridViewFmcPhoneSchedules_CellValueChanged(object sender, CellValueChangedEventArgs eventArgs)
		{
			OnFmcPhoneChangedByUser(true);
		}

		private void AddFmcPhoneScheduleEntry()
		{
			// The same object goes into both lists, so later grid edits change the phone's
			// schedule too. If the new row fails the checks in OnFmcPhoneChangedByUser, nothing is
			// saved until it is fixed.
			var phoneScheduleEntry = new UccFmcPhoneScheduleEntry();
			m_scheduleEntries.Add(phoneScheduleEntry);
			m_fmcPhone.Schedules.Add(phoneScheduleEntry);

			SetHeight();
			SendExpandStateChangedEvent();
			OnFmcPhoneChangedByUser(true);
		}

		private void SendExpandStateChangedEvent()
		{
			ExpandStateChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// The central change path: it checks rows, then sets m_hasUnsavedChanges, then either
		/// restarts the timer or saves at once.
		/// </summary>
		private void OnFmcPhoneChangedByUser(bool delayChange)
		{
			if (m_isUpdating)
			{
				return;
			}

			if (m_isDeleted)
			{
				return;
			}

			// Any pending delayed save is cancelled here. If a schedule row fails the checks
			// below, the method clears the unsaved flag and returns, so nothing is saved until
			// the rows are valid again.
			timerDelaySave.Stop();

			// Errors are recomputed on every call, so a row that has been fixed loses its old
			// error mark.
			this.gridViewFmcPhoneSchedules.ClearColumnErrors();

			for (int i = 0; i < this.m_scheduleEntries.Count; ++i)
			{
				bool hasError = false;
				UccFmcPhoneScheduleEntry phoneScheduleEntry = this.m_scheduleEntries[i];

				// A row with no weekday gets its error on the Monday column and becomes the
				// focused row.
				if (!phoneScheduleEntry.Monday && !phoneScheduleEntry.Tuesday && !phoneScheduleEntry.Wednesday &&
					!phoneScheduleEntry.Thursday && !phoneScheduleEntry.Friday && !phoneScheduleEntry.Saturday && !phoneScheduleEntry.Sunday)
				{
					this.gridViewFmcPhoneSchedules.FocusedRowHandle = this.gridViewFmcPhoneSchedules.GetRowHandle(i);
					this.gridViewFmcPhoneSchedules.SetColumnError(this.columnMonday, UccUtils.GetString("ErrorFmcConfigNoDaySelected"));
					hasError = true;
				}

				// A begin time equal to or later than the end time gets its error on the From
				// column; 08:00 to 08:00 fails, for example.
				if (UccUtils.CompareTimeString(phoneScheduleEntry.TimeBegin, phoneScheduleEntry.TimeEnd) >= 0)
				{
					this.gridViewFmcPhoneSchedules.FocusedRowHandle = this.gridViewFmcPhoneSchedules.GetRowHandle(i);
					this.gridViewFmcPhoneSchedules.SetColumnError(this.gridColumnFrom, UccUtils.GetString("ErrorFmcConfigDurationIsInvalid"));
					hasError = true;
				}

				// The first invalid row stops the loop, so at most one row is marked at a time.
				if (hasError)
				{
					m_hasUnsavedChanges = false;
					return;
				}
			}

			m_hasUnsavedChanges = true;

			if (delayChange)
			{
				// Stopping before starting restarts the 5000 ms countdown. Three edits made 2 s
				// apart therefore give one save, 5 s after the last edit.
				timerDelaySave.Stop();
				timerDelaySave.Start();
			}
			else
			{
				SaveChanges();
			}
		}

		private void timerDelaySave_Tick(object sender, EventArgs e)
		{
			SaveChanges();
		}

		/// <summary>
		/// Saves any pending change now; when nothing is pending, SaveChanges returns without a
		/// server call.
		/// </summary>
		internal void ForceSavingOfDelayedFmcPhoneChanges()
		{
			SaveChanges();
		}

		private void SaveChanges()
		{
			// The timer is stopped first so that a pending tick does not run a second save.
			timerDelaySave.Stop();

			if (m_isDeleted)
			{
				return;
			}

			if (!m_hasUnsavedChanges)
			{
				return;
			}

			dxErrorProvider.ClearErrors();

			// The flag is cleared before the server call, so a failed save is not retried until
			// the next change. The error text is then shown on the call number box.
			m_hasUnsavedChanges = false;

			if (!m_serverConnection.FmcPhones.SaveFmcPhone(m_fmcPhone, out string errorMessage))
			{
				dxErrorProvider.SetError(textEditCallNumber, errorMessage, ErrorType.Default);
			}
		}

		private void DeleteFmcPhoneAndNotifyParent()
		{
			// m_isDeleted is set before the server call and stays set even if the call fails, so
			// this widget saves nothing more in either case.
			m_isDeleted = true;
			timerDelaySave.Stop();

			// A phone whose FmcId is 0 is not sent to the server; the parent is only notified.
			if (m_fmcPhone.FmcId != 0)
			{
				dxErrorProvider.ClearErrors();

				if (!m_serverConnection.FmcPhones.DeleteFmcPhone(m_fmcPhone, out string errorMessage))
				{
					dxErrorProvider.SetError(textEditCallNumber, errorMessage, ErrorType.Default);
					// When the server delete fails, the error is shown and
					// UccFmcPhoneDeletedByUser is not raised.
					return;
				}
			}

			UccFmcPhoneDeletedByUser?.Invoke(this, new EventArgs());
		}

		private void DeleteFmcPhoneScheduleEntry(UccFmcPhoneScheduleEntry uccFmcPhoneScheduleEntry)
		{
			// Removed from both lists so that the grid and the phone's schedules stay the same.
			m_scheduleEntries.Remove(uccFmcPhoneScheduleEntry);
			m_fmcPhone.Schedules.Remove(uccFmcPhoneScheduleEntry);

			SetHeight();

			SendExpandStateChangedEvent();
			OnFmcPhoneChangedByUser(true);
		}

		#region GridView Event Handling

		/// <summary>
		/// A row is deleted only by a left click in the delete column, and only while more than one
		/// row exists, so the last row cannot be removed.
		/// </summary>
		private void GridViewFmcPhoneSchedules_RowCellClick(object sender, RowCellClickEventArgs e)
		{
			GridView view = sender as GridView;

			if (view == null)
			{
				return;
			}

			// Ignore right button clicks
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			// Only react on the "delete" column
			if (e.Column != this.columnDelete)
			{
				return;
			}

			if (!CanDeleteFmcPhoneEntries())
			{
				return;
			}

			// GetRow returns null for handles that are not data rows, and such clicks are ignored.
			UccFmcPhoneScheduleEntry entryToBeDeleted = gridControlFmcPhoneSchedules.MainView.GetRow(e.RowHandle) as UccFmcPhoneScheduleEntry;

			if (entryToBeDeleted == null)
			{
				return;
			}

			DeleteFmcPhoneScheduleEntry(entryToBeDeleted);
		}

		/// <summary>
		/// Keeps m_curr* on the delete cell under the mouse. Both the new cell and the previous one
		/// are invalidated so that CustomDrawCell redraws them with the right icon.
		/// </summary>
		private void GridViewFmcPhoneSchedules_MouseMove(object sender, MouseEventArgs e)
		{
			GridView view = sender as GridView;

			if (view == null)
			{
				return;
			}

			GridHitInfo hitInfo = view.CalcHitInfo(e.Location);

			// Any area that is not a row cell, such as a header or empty space, clears the hover
			// through ResetMouseOver.
			if (hitInfo.HitTest == GridHitTest.RowCell)
			{
				// remember the combination of RowHandle and Column on which the user moves the mouse
				if (hitInfo.Column == this.columnDelete)
				{
					m_currColumn = hitInfo.Column;
					m_currRowHandle = hitInfo.RowHandle;

					// notify a grid that the focused cell's appearance has been changed 
					view.InvalidateRowCell(hitInfo.RowHandle, hitInfo.Column);
				}
				else
				{
					m_currColumn = null;
					m_currRowHandle = -1;
				}

				// Was there a delete image on last mouse position?
				if (m_prevRowHandle != -1 && m_prevColumn != null)
				{
					// notify a grid that the focused cell's appearance has been changed
					view.InvalidateRowCell(m_prevRowHandle, m_prevColumn);
				}

				// Remember mouse position for the next move
				m_prevColumn = m_currColumn;
				m_prevRowHandle = m_currRowHandle;
			}
			else
			{
				ResetMouseOver(sender);
			}
		}

		private void GridViewFmcPhoneSchedules_MouseLeave(object sender, EventArgs e)
		{
			ResetMouseOver(sender);
		}

		/// <summary>
		/// m_currColumn is only ever set to columnDelete, so the hovered cell is always a delete
		/// cell. Delete cells never use the default drawing, and they stay blank while only one row
		/// exists. Any exception while drawing is ignored.
		/// </summary>
		private void GridViewFmcPhoneSchedules_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			try
			{
				bool isMouseOver = false;

				// Is this a cell, that the mouse moves over?
				if (e.Column == m_currColumn && e.RowHandle == m_currRowHandle)
				{
					isMouseOver = true;

					// override standard method
					e.Handled = true;
				}

				if (e.Column == this.columnDelete)
				{
					if (CanDeleteFmcPhoneEntries())
					{
						// Centers the icon in the cell. With a cell 40 pixels wide and an icon 16
						// pixels wide, the icon starts (40 - 16) / 2 = 12 pixels from the left
						// edge.
						Point drawPoint = new Point(
							e.Bounds.X + (e.Bounds.Width - m_bmpDeleteRegular.Width) / 2,
							e.Bounds.Y + (e.Bounds.Height - m_bmpDeleteRegular.Height) / 2);

						e.Graphics.DrawImage(isMouseOver ? m_bmpDeleteMouseOver : m_bmpDeleteRegular, drawPoint);
					}

					e.Handled = true;
				}

				if (!e.Handled)
				{
					e.DefaultDraw();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Does nothing when no cell is hovered. Otherwise it redraws the last hovered cell with
		/// the regular icon, then resets both the current and the previous position to none.
		/// </summary>
		private void ResetMouseOver(object sender)
		{
			// Was there a icons drawn on last mouse position?
			if (m_currColumn == null)
			{
				return;
			}

			if (m_currRowHandle == -1)
			{
				return;
			}

			GridView view = sender as GridView;

			m_prevColumn = m_currColumn;
			m_prevRowHandle = m_currRowHandle;

			// Remind the current position as undefined
			m_currColumn = null;
			m_currRowHandle = -1;

			if (view != null)
			{
				// notify a grid that the focused cell's appearance has been changed 
				view.InvalidateRowCell(m_prevRowHandle, m_prevColumn);
			}

			// Set the undefined position as the new previous positions for the next mouse move
			m_prevColumn = null;
			m_prevRowHandle = -1;
		}

		/// <summary>
		/// Deleting is allowed only while at least two rows exist; CustomDrawCell also uses this to
		/// decide whether delete icons are drawn.
		/// </summary>
		private bool CanDeleteFmcPhoneEntries()
		{
			return m_scheduleEntries.Count > 1;
		}

		#endregion GridView Event Handling

		#endregion Private Event Handling (Lower Level)

		#region Clean Up

		protected override void Dispose(bool disposing)
		{
			// components holds the error provider and both timers, so disposing it stops and
			// releases them.
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion Clean Up
	}
}
