namespace UcClient
{
	partial class WidgetFmcPhone
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WidgetFmcPhone));
			this.checkEditEnableFmcPhone = new DevExpress.XtraEditors.CheckEdit();
			this.panelControlCaption = new DevExpress.XtraEditors.PanelControl();
			this.labelControlCallNumberCaption = new DevExpress.XtraEditors.LabelControl();
			this.pictBoxButtonExpand = new UcClient.PictBoxButton();
			this.pictBoxButtonDeleteFmcPhone = new UcClient.PictBoxButton();
			this.panelControlDetails = new DevExpress.XtraEditors.PanelControl();
			this.simpleButtonAddSchedule = new DevExpress.XtraEditors.SimpleButton();
			this.gridControlFmcPhoneSchedules = new DevExpress.XtraGrid.GridControl();
			this.gridViewFmcPhoneSchedules = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.columnMonday = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnTuesday = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnWednesday = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnThursday = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnFriday = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnSaturday = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnSunday = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnFrom = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnTo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.columnDelete = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.labelControlSchedules = new DevExpress.XtraEditors.LabelControl();
			this.checkEditConfirmByKeyPress = new DevExpress.XtraEditors.CheckEdit();
			this.labelControlCallDelayUnit = new DevExpress.XtraEditors.LabelControl();
			this.comboBoxEditFmcPhoneDelay = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControlCallDelay = new DevExpress.XtraEditors.LabelControl();
			this.textEditCallNumber = new DevExpress.XtraEditors.TextEdit();
			this.labelControlCallNumber = new DevExpress.XtraEditors.LabelControl();
			this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
			this.timerDelaySave = new System.Windows.Forms.Timer(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.checkEditEnableFmcPhone.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlCaption)).BeginInit();
			this.panelControlCaption.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonExpand)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonDeleteFmcPhone)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlDetails)).BeginInit();
			this.panelControlDetails.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlFmcPhoneSchedules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewFmcPhoneSchedules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditConfirmByKeyPress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditFmcPhoneDelay.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditCallNumber.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// checkEditEnableFmcPhone
			// 
			resources.ApplyResources(this.checkEditEnableFmcPhone, "checkEditEnableFmcPhone");
			this.checkEditEnableFmcPhone.Name = "checkEditEnableFmcPhone";
			this.checkEditEnableFmcPhone.Properties.Caption = resources.GetString("checkEditEnableFmcPhone.Properties.Caption");
			this.checkEditEnableFmcPhone.Properties.GlyphAlignment = ((DevExpress.Utils.HorzAlignment)(resources.GetObject("checkEditEnableFmcPhone.Properties.GlyphAlignment")));
			this.checkEditEnableFmcPhone.CheckedChanged += new System.EventHandler(this.checkEditEnableFmcPhone_CheckedChanged);
			// 
			// panelControlCaption
			// 
			resources.ApplyResources(this.panelControlCaption, "panelControlCaption");
			this.panelControlCaption.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControlCaption.Controls.Add(this.labelControlCallNumberCaption);
			this.panelControlCaption.Controls.Add(this.pictBoxButtonExpand);
			this.panelControlCaption.Controls.Add(this.pictBoxButtonDeleteFmcPhone);
			this.panelControlCaption.Controls.Add(this.checkEditEnableFmcPhone);
			this.panelControlCaption.Name = "panelControlCaption";
			// 
			// labelControlCallNumberCaption
			// 
			resources.ApplyResources(this.labelControlCallNumberCaption, "labelControlCallNumberCaption");
			this.labelControlCallNumberCaption.Name = "labelControlCallNumberCaption";
			// 
			// pictBoxButtonExpand
			// 
			resources.ApplyResources(this.pictBoxButtonExpand, "pictBoxButtonExpand");
			this.pictBoxButtonExpand.Name = "pictBoxButtonExpand";
			this.pictBoxButtonExpand.TabStop = false;
			this.pictBoxButtonExpand.Click += new System.EventHandler(this.pictBoxButtonExpand_Click);
			// 
			// pictBoxButtonDeleteFmcPhone
			// 
			resources.ApplyResources(this.pictBoxButtonDeleteFmcPhone, "pictBoxButtonDeleteFmcPhone");
			this.pictBoxButtonDeleteFmcPhone.Name = "pictBoxButtonDeleteFmcPhone";
			this.pictBoxButtonDeleteFmcPhone.TabStop = false;
			this.pictBoxButtonDeleteFmcPhone.Click += new System.EventHandler(this.pictBoxButtonDeleteFmcPhone_Click);
			// 
			// panelControlDetails
			// 
			resources.ApplyResources(this.panelControlDetails, "panelControlDetails");
			this.panelControlDetails.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControlDetails.Controls.Add(this.simpleButtonAddSchedule);
			this.panelControlDetails.Controls.Add(this.gridControlFmcPhoneSchedules);
			this.panelControlDetails.Controls.Add(this.labelControlSchedules);
			this.panelControlDetails.Controls.Add(this.checkEditConfirmByKeyPress);
			this.panelControlDetails.Controls.Add(this.labelControlCallDelayUnit);
			this.panelControlDetails.Controls.Add(this.comboBoxEditFmcPhoneDelay);
			this.panelControlDetails.Controls.Add(this.labelControlCallDelay);
			this.panelControlDetails.Controls.Add(this.textEditCallNumber);
			this.panelControlDetails.Controls.Add(this.labelControlCallNumber);
			this.panelControlDetails.Name = "panelControlDetails";
			// 
			// simpleButtonAddSchedule
			// 
			resources.ApplyResources(this.simpleButtonAddSchedule, "simpleButtonAddSchedule");
			this.simpleButtonAddSchedule.Appearance.Options.UseTextOptions = true;
			this.simpleButtonAddSchedule.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.simpleButtonAddSchedule.Name = "simpleButtonAddSchedule";
			this.simpleButtonAddSchedule.Click += new System.EventHandler(this.simpleButtonAddSchedule_Click);
			// 
			// gridControlFmcPhoneSchedules
			// 
			resources.ApplyResources(this.gridControlFmcPhoneSchedules, "gridControlFmcPhoneSchedules");
			this.gridControlFmcPhoneSchedules.Cursor = System.Windows.Forms.Cursors.Default;
			this.gridControlFmcPhoneSchedules.MainView = this.gridViewFmcPhoneSchedules;
			this.gridControlFmcPhoneSchedules.Name = "gridControlFmcPhoneSchedules";
			this.gridControlFmcPhoneSchedules.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
			this.gridControlFmcPhoneSchedules.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFmcPhoneSchedules});
			// 
			// gridViewFmcPhoneSchedules
			// 
			this.gridViewFmcPhoneSchedules.ActiveFilterEnabled = false;
			this.gridViewFmcPhoneSchedules.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewFmcPhoneSchedules.Appearance.Empty.BackColor")));
			this.gridViewFmcPhoneSchedules.Appearance.Empty.Options.UseBackColor = true;
			this.gridViewFmcPhoneSchedules.Appearance.EvenRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewFmcPhoneSchedules.Appearance.EvenRow.BackColor")));
			this.gridViewFmcPhoneSchedules.Appearance.EvenRow.Options.UseBackColor = true;
			this.gridViewFmcPhoneSchedules.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewFmcPhoneSchedules.Appearance.FocusedRow.BackColor")));
			this.gridViewFmcPhoneSchedules.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridViewFmcPhoneSchedules.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewFmcPhoneSchedules.Appearance.HideSelectionRow.BackColor")));
			this.gridViewFmcPhoneSchedules.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridViewFmcPhoneSchedules.Appearance.OddRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewFmcPhoneSchedules.Appearance.OddRow.BackColor")));
			this.gridViewFmcPhoneSchedules.Appearance.OddRow.Options.UseBackColor = true;
			this.gridViewFmcPhoneSchedules.Appearance.SelectedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("gridViewFmcPhoneSchedules.Appearance.SelectedRow.BackColor")));
			this.gridViewFmcPhoneSchedules.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridViewFmcPhoneSchedules.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.columnMonday,
            this.gridColumnTuesday,
            this.gridColumnWednesday,
            this.gridColumnThursday,
            this.gridColumnFriday,
            this.gridColumnSaturday,
            this.gridColumnSunday,
            this.gridColumnFrom,
            this.gridColumnTo,
            this.columnDelete});
			this.gridViewFmcPhoneSchedules.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
			this.gridViewFmcPhoneSchedules.GridControl = this.gridControlFmcPhoneSchedules;
			this.gridViewFmcPhoneSchedules.Name = "gridViewFmcPhoneSchedules";
			this.gridViewFmcPhoneSchedules.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewFmcPhoneSchedules.OptionsCustomization.AllowFilter = false;
			this.gridViewFmcPhoneSchedules.OptionsCustomization.AllowGroup = false;
			this.gridViewFmcPhoneSchedules.OptionsCustomization.AllowQuickHideColumns = false;
			this.gridViewFmcPhoneSchedules.OptionsCustomization.AllowSort = false;
			this.gridViewFmcPhoneSchedules.OptionsMenu.EnableColumnMenu = false;
			this.gridViewFmcPhoneSchedules.OptionsMenu.EnableFooterMenu = false;
			this.gridViewFmcPhoneSchedules.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridViewFmcPhoneSchedules.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
			this.gridViewFmcPhoneSchedules.OptionsMenu.ShowAutoFilterRowItem = false;
			this.gridViewFmcPhoneSchedules.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
			this.gridViewFmcPhoneSchedules.OptionsMenu.ShowGroupSortSummaryItems = false;
			this.gridViewFmcPhoneSchedules.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.gridViewFmcPhoneSchedules.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.gridViewFmcPhoneSchedules.OptionsView.EnableAppearanceEvenRow = true;
			this.gridViewFmcPhoneSchedules.OptionsView.EnableAppearanceOddRow = true;
			this.gridViewFmcPhoneSchedules.OptionsView.ShowGroupPanel = false;
			this.gridViewFmcPhoneSchedules.OptionsView.ShowIndicator = false;
			this.gridViewFmcPhoneSchedules.RowHeight = 25;
			// 
			// columnMonday
			// 
			this.columnMonday.AppearanceHeader.Options.UseTextOptions = true;
			this.columnMonday.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.columnMonday, "columnMonday");
			this.columnMonday.FieldName = "Monday";
			this.columnMonday.Name = "columnMonday";
			// 
			// gridColumnTuesday
			// 
			this.gridColumnTuesday.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnTuesday.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.gridColumnTuesday, "gridColumnTuesday");
			this.gridColumnTuesday.FieldName = "Tuesday";
			this.gridColumnTuesday.Name = "gridColumnTuesday";
			// 
			// gridColumnWednesday
			// 
			this.gridColumnWednesday.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnWednesday.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.gridColumnWednesday, "gridColumnWednesday");
			this.gridColumnWednesday.FieldName = "Wednesday";
			this.gridColumnWednesday.Name = "gridColumnWednesday";
			// 
			// gridColumnThursday
			// 
			this.gridColumnThursday.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnThursday.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.gridColumnThursday, "gridColumnThursday");
			this.gridColumnThursday.FieldName = "Thursday";
			this.gridColumnThursday.Name = "gridColumnThursday";
			// 
			// gridColumnFriday
			// 
			this.gridColumnFriday.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnFriday.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.gridColumnFriday, "gridColumnFriday");
			this.gridColumnFriday.FieldName = "Friday";
			this.gridColumnFriday.Name = "gridColumnFriday";
			// 
			// gridColumnSaturday
			// 
			this.gridColumnSaturday.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnSaturday.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.gridColumnSaturday, "gridColumnSaturday");
			this.gridColumnSaturday.FieldName = "Saturday";
			this.gridColumnSaturday.Name = "gridColumnSaturday";
			// 
			// gridColumnSunday
			// 
			this.gridColumnSunday.AppearanceHeader.Options.UseTextOptions = true;
			this.gridColumnSunday.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.gridColumnSunday, "gridColumnSunday");
			this.gridColumnSunday.FieldName = "Sunday";
			this.gridColumnSunday.Name = "gridColumnSunday";
			// 
			// gridColumnFrom
			// 
			resources.ApplyResources(this.gridColumnFrom, "gridColumnFrom");
			this.gridColumnFrom.FieldName = "TimeBegin";
			this.gridColumnFrom.Name = "gridColumnFrom";
			// 
			// gridColumnTo
			// 
			resources.ApplyResources(this.gridColumnTo, "gridColumnTo");
			this.gridColumnTo.FieldName = "TimeEnd";
			this.gridColumnTo.Name = "gridColumnTo";
			// 
			// columnDelete
			// 
			this.columnDelete.Name = "columnDelete";
			this.columnDelete.OptionsColumn.AllowEdit = false;
			this.columnDelete.OptionsColumn.ShowCaption = false;
			resources.ApplyResources(this.columnDelete, "columnDelete");
			// 
			// repositoryItemTextEdit1
			// 
			resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// labelControlSchedules
			// 
			resources.ApplyResources(this.labelControlSchedules, "labelControlSchedules");
			this.labelControlSchedules.Name = "labelControlSchedules";
			// 
			// checkEditConfirmByKeyPress
			// 
			resources.ApplyResources(this.checkEditConfirmByKeyPress, "checkEditConfirmByKeyPress");
			this.checkEditConfirmByKeyPress.Name = "checkEditConfirmByKeyPress";
			this.checkEditConfirmByKeyPress.Properties.Caption = resources.GetString("checkEditConfirmByKeyPress.Properties.Caption");
			this.checkEditConfirmByKeyPress.CheckedChanged += new System.EventHandler(this.checkEditConfirmByKeyPress_CheckedChanged);
			// 
			// labelControlCallDelayUnit
			// 
			resources.ApplyResources(this.labelControlCallDelayUnit, "labelControlCallDelayUnit");
			this.labelControlCallDelayUnit.Name = "labelControlCallDelayUnit";
			// 
			// comboBoxEditFmcPhoneDelay
			// 
			resources.ApplyResources(this.comboBoxEditFmcPhoneDelay, "comboBoxEditFmcPhoneDelay");
			this.comboBoxEditFmcPhoneDelay.Name = "comboBoxEditFmcPhoneDelay";
			this.comboBoxEditFmcPhoneDelay.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditFmcPhoneDelay.Properties.Buttons"))))});
			this.comboBoxEditFmcPhoneDelay.Properties.DropDownRows = 8;
			this.comboBoxEditFmcPhoneDelay.Properties.Items.AddRange(new object[] {
            resources.GetString("comboBoxEditFmcPhoneDelay.Properties.Items"),
            resources.GetString("comboBoxEditFmcPhoneDelay.Properties.Items1"),
            resources.GetString("comboBoxEditFmcPhoneDelay.Properties.Items2"),
            resources.GetString("comboBoxEditFmcPhoneDelay.Properties.Items3"),
            resources.GetString("comboBoxEditFmcPhoneDelay.Properties.Items4"),
            resources.GetString("comboBoxEditFmcPhoneDelay.Properties.Items5"),
            resources.GetString("comboBoxEditFmcPhoneDelay.Properties.Items6"),
            resources.GetString("comboBoxEditFmcPhoneDelay.Properties.Items7")});
			this.comboBoxEditFmcPhoneDelay.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.comboBoxEditFmcPhoneDelay.EditValueChanged += new System.EventHandler(this.comboBoxEditFmcPhoneDelay_EditValueChanged);
			// 
			// labelControlCallDelay
			// 
			resources.ApplyResources(this.labelControlCallDelay, "labelControlCallDelay");
			this.labelControlCallDelay.Name = "labelControlCallDelay";
			// 
			// textEditCallNumber
			// 
			resources.ApplyResources(this.textEditCallNumber, "textEditCallNumber");
			this.textEditCallNumber.Name = "textEditCallNumber";
			this.textEditCallNumber.Properties.NullValuePrompt = resources.GetString("textEditCallNumber.Properties.NullValuePrompt");
			this.textEditCallNumber.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("textEditCallNumber.Properties.NullValuePromptShowForEmptyValue")));
			this.textEditCallNumber.Properties.ShowNullValuePromptWhenFocused = true;
			this.textEditCallNumber.EditValueChanged += new System.EventHandler(this.textEditCallNumber_EditValueChanged);
			this.textEditCallNumber.Leave += new System.EventHandler(this.textEditCallNumber_Leave);
			// 
			// labelControlCallNumber
			// 
			resources.ApplyResources(this.labelControlCallNumber, "labelControlCallNumber");
			this.labelControlCallNumber.Name = "labelControlCallNumber";
			// 
			// dxErrorProvider
			// 
			this.dxErrorProvider.ContainerControl = this;
			// 
			// timerDelaySave
			// 
			this.timerDelaySave.Interval = 5000;
			this.timerDelaySave.Tick += new System.EventHandler(this.timerDelaySave_Tick);
			// 
			// WidgetFmcPhone
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelControlDetails);
			this.Controls.Add(this.panelControlCaption);
			this.Name = "WidgetFmcPhone";
			this.Load += new System.EventHandler(this.WidgetFmcPhone_Load);
			((System.ComponentModel.ISupportInitialize)(this.checkEditEnableFmcPhone.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlCaption)).EndInit();
			this.panelControlCaption.ResumeLayout(false);
			this.panelControlCaption.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonExpand)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictBoxButtonDeleteFmcPhone)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlDetails)).EndInit();
			this.panelControlDetails.ResumeLayout(false);
			this.panelControlDetails.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlFmcPhoneSchedules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewFmcPhoneSchedules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditConfirmByKeyPress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboBoxEditFmcPhoneDelay.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textEditCallNumber.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
		private DevExpress.XtraEditors.CheckEdit checkEditEnableFmcPhone;
		private DevExpress.XtraEditors.PanelControl panelControlCaption;
		private PictBoxButton pictBoxButtonDeleteFmcPhone;
		private DevExpress.XtraEditors.PanelControl panelControlDetails;
		private DevExpress.XtraEditors.CheckEdit checkEditConfirmByKeyPress;
		private DevExpress.XtraEditors.LabelControl labelControlCallDelayUnit;
		private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditFmcPhoneDelay;
		private DevExpress.XtraEditors.LabelControl labelControlCallDelay;
		private DevExpress.XtraEditors.TextEdit textEditCallNumber;
		private DevExpress.XtraEditors.LabelControl labelControlCallNumber;
		private DevExpress.XtraEditors.LabelControl labelControlCallNumberCaption;
		private DevExpress.XtraEditors.LabelControl labelControlSchedules;
		private DevExpress.XtraGrid.GridControl gridControlFmcPhoneSchedules;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewFmcPhoneSchedules;
		private DevExpress.XtraGrid.Columns.GridColumn columnMonday;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnTuesday;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnWednesday;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnThursday;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnFriday;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnSaturday;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnSunday;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnFrom;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnTo;
		private DevExpress.XtraGrid.Columns.GridColumn columnDelete;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		private DevExpress.XtraEditors.SimpleButton simpleButtonAddSchedule;
		private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
		private System.Windows.Forms.Timer timerDelaySave;
		private PictBoxButton pictBoxButtonExpand;
		private System.Windows.Forms.Timer timer1;
	}
}
