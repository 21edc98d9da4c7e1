namespace UcClient
{
    partial class WidgetConferences
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.defaultToolTipController = new DevExpress.Utils.DefaultToolTipController(this.components);
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.gridControlConferences = new DevExpress.XtraGrid.GridControl();
            this.gridViewConferences = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnConferenceName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnConferenceTimestamp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnConferenceMenu = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnConferenceDelete = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.simpleButtonAddNewConference = new SimpleButtonEx();
            this.panelControlWidgetBackground = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlConferences)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewConferences)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // panelControlWidgetBackground
            // 
            this.defaultToolTipController.SetAllowHtmlText(this.panelControlWidgetBackground, DevExpress.Utils.DefaultBoolean.Default);
            this.panelControlWidgetBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlWidgetBackground.Location = new System.Drawing.Point(0, 0);
            this.panelControlWidgetBackground.Name = "panelControlWidgetBackground";
            this.panelControlWidgetBackground.Size = new System.Drawing.Size(768, 485);
            this.panelControlWidgetBackground.TabIndex = 0;
            this.panelControlWidgetBackground.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // gridControlConferences
            // 
            this.gridControlConferences.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControlConferences.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridControlConferences.Location = new System.Drawing.Point(4, 43);
            this.gridControlConferences.MainView = this.gridViewConferences;
            this.gridControlConferences.Name = "gridControlConferences";
            this.gridControlConferences.Size = new System.Drawing.Size(761, 439);
            this.gridControlConferences.TabIndex = 1;
            this.gridControlConferences.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewConferences});
            // 
            // gridViewConferences
            // 
            this.gridViewConferences.ActiveFilterEnabled = false;
            this.gridViewConferences.Appearance.Empty.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.gridViewConferences.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewConferences.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(63, 63, 63);
            this.gridViewConferences.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewConferences.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(148, 103, 25);
            this.gridViewConferences.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewConferences.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(148, 103, 25);
            this.gridViewConferences.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewConferences.Appearance.OddRow.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.gridViewConferences.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewConferences.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(148, 103, 25);
            this.gridViewConferences.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewConferences.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnConferenceName,
            this.gridColumnConferenceTimestamp,
            this.gridColumnConferenceMenu,
            this.gridColumnConferenceDelete});
            this.gridViewConferences.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gridViewConferences.GridControl = this.gridControlConferences;
            this.gridViewConferences.Name = "gridViewConferences";
            this.gridViewConferences.OptionsBehavior.Editable = false;
            this.gridViewConferences.OptionsBehavior.ReadOnly = true;
            this.gridViewConferences.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewConferences.OptionsCustomization.AllowFilter = false;
            this.gridViewConferences.OptionsCustomization.AllowGroup = false;
            this.gridViewConferences.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewConferences.OptionsMenu.EnableColumnMenu = false;
            this.gridViewConferences.OptionsMenu.EnableFooterMenu = false;
            this.gridViewConferences.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewConferences.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewConferences.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewConferences.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewConferences.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewConferences.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewConferences.OptionsSelection.MultiSelect = true;
            this.gridViewConferences.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewConferences.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewConferences.OptionsView.ShowGroupPanel = false;
            this.gridViewConferences.OptionsView.ShowIndicator = false;
            this.gridViewConferences.RowHeight = 25;
            // 
            // gridColumnConferenceName
            // 
            this.gridColumnConferenceName.Caption = "Name";
            this.gridColumnConferenceName.Name = "gridColumnConferenceName";
            this.gridColumnConferenceName.Visible = true;
            this.gridColumnConferenceName.VisibleIndex = 0;
            // 
            // gridColumnConferenceTimestamp
            // 
            this.gridColumnConferenceTimestamp.Caption = "Date";
            this.gridColumnConferenceTimestamp.DisplayFormat.FormatString = "g";
            this.gridColumnConferenceTimestamp.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnConferenceTimestamp.Name = "gridColumnConferenceTimestamp";
            this.gridColumnConferenceTimestamp.Visible = true;
            this.gridColumnConferenceTimestamp.VisibleIndex = 1;
            // 
            // gridColumnConferenceMenu
            // 
            this.gridColumnConferenceMenu.MaxWidth = 30;
            this.gridColumnConferenceMenu.MinWidth = 30;
            this.gridColumnConferenceMenu.Name = "gridColumnConferenceMenu";
            this.gridColumnConferenceMenu.OptionsColumn.ShowCaption = false;
            this.gridColumnConferenceMenu.Visible = true;
            this.gridColumnConferenceMenu.VisibleIndex = 2;
            this.gridColumnConferenceMenu.Width = 30;
            // 
            // gridColumnConferenceDelete
            // 
            this.gridColumnConferenceDelete.MaxWidth = 30;
            this.gridColumnConferenceDelete.MinWidth = 30;
            this.gridColumnConferenceDelete.Name = "gridColumnConferenceDelete";
            this.gridColumnConferenceDelete.Visible = true;
            this.gridColumnConferenceDelete.VisibleIndex = 3;
            this.gridColumnConferenceDelete.Width = 30;
            // 
            // xtraTabControl
            // 
            this.xtraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabControl.Location = new System.Drawing.Point(0, 8);
            this.xtraTabControl.Name = "xtraTabControl";
            this.xtraTabControl.Size = new System.Drawing.Size(768, 32);
            this.xtraTabControl.TabIndex = 2;
            this.xtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
            // 
            // simpleButtonAddNewConference
            // 
            this.simpleButtonAddNewConference.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.simpleButtonAddNewConference.BackgroundMouseOver = null;
            this.simpleButtonAddNewConference.BackgroundPressed = null;
            this.simpleButtonAddNewConference.BackgroundRegular = null;
            this.simpleButtonAddNewConference.ImageMouseOver = null;
            this.simpleButtonAddNewConference.ImagePressed = null;
            this.simpleButtonAddNewConference.ImageRegular = null;
            this.simpleButtonAddNewConference.Location = new System.Drawing.Point(725, 8);
            this.simpleButtonAddNewConference.Name = "simpleButtonAddNewConference";
            this.simpleButtonAddNewConference.Size = new System.Drawing.Size(40, 20);
            this.simpleButtonAddNewConference.TabIndex = 3;
            this.simpleButtonAddNewConference.Click += new System.EventHandler(this.simpleButtonAddNewConference_Click);
            // 
            // WidgetConferences
            // 
            this.defaultToolTipController.SetAllowHtmlText(this, DevExpress.Utils.DefaultBoolean.Default);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControlWidgetBackground);
            this.panelControlWidgetBackground.Controls.Add(this.simpleButtonAddNewConference);
            this.panelControlWidgetBackground.Controls.Add(this.gridControlConferences);
            this.panelControlWidgetBackground.Controls.Add(this.xtraTabControl);
            this.Name = "WidgetConferences";
            this.Size = new System.Drawing.Size(768, 485);
            this.Load += new System.EventHandler(this.WidgetConferences_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlConferences)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewConferences)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.Utils.DefaultToolTipController defaultToolTipController;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private DevExpress.XtraGrid.GridControl gridControlConferences;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewConferences;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConferenceMenu;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConferenceName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConferenceTimestamp;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnConferenceDelete;
        private SimpleButtonEx simpleButtonAddNewConference;
        private DevExpress.XtraEditors.PanelControl panelControlWidgetBackground;
    }
}
