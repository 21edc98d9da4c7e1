using System.Windows.Forms;

namespace UcClient
{
    partial class FormFunctionKeyProperties
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFunctionKeyProperties));
            this.labelControlKeyType = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditFunctionKeyType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControlKeyName = new DevExpress.XtraEditors.LabelControl();
            this.textEditKeyName = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonSave = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControlKeyDetails = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPageBusyLampField = new DevExpress.XtraTab.XtraTabPage();
            this.simpleButtonBlfSelectUser = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlBlfNumber = new DevExpress.XtraEditors.LabelControl();
            this.labelControlCallNumber = new DevExpress.XtraEditors.LabelControl();
            this.textEditBlfUser = new DevExpress.XtraEditors.TextEdit();
            this.labelControlUser = new DevExpress.XtraEditors.LabelControl();
            this.panelBlf = new System.Windows.Forms.Panel();
            this.xtraTabPageBlfEmpty = new DevExpress.XtraTab.XtraTabPage();
            this.simpleButtonEmptyBlfSelectUser = new DevExpress.XtraEditors.SimpleButton();
            this.panelBlfEmpty = new System.Windows.Forms.Panel();
            this.labelControlBlfEmptyUser = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageBusyLampFieldMulti = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlBlf = new DevExpress.XtraGrid.GridControl();
            this.gridViewBlf = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnKeyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCallNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSelectUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDelete = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabPageQuickDial = new DevExpress.XtraTab.XtraTabPage();
            this.buttonEditQuickDialNumber = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControlQuickDialNumber = new DevExpress.XtraEditors.LabelControl();
            this.panelQuickDial = new System.Windows.Forms.Panel();
            this.xtraTabPageForwardNumber = new DevExpress.XtraTab.XtraTabPage();
            this.panelForwardNumber = new System.Windows.Forms.Panel();
            this.gridControlForwardNumber = new DevExpress.XtraGrid.GridControl();
            this.gridViewForwardNumber = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnForwardNumberActivate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnForwardNumberIsGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnForwardNumberCalled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControlForwardNumber = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageForwardAll = new DevExpress.XtraTab.XtraTabPage();
            this.panelForwardAll = new System.Windows.Forms.Panel();
            this.comboBoxEditCallForwardType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControlCallForwardType = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageForwardToTarget = new DevExpress.XtraTab.XtraTabPage();
            this.panelForwardToTarget = new System.Windows.Forms.Panel();
            this.lookUpEditForwardCustomNumberToTarget = new DevExpress.XtraEditors.LookUpEdit();
            this.radioGroupForwardToTarget = new DevExpress.XtraEditors.RadioGroup();
            this.labelControlForwardToTarget = new DevExpress.XtraEditors.LabelControl();
            this.gridControlForwardNumberToTarget = new DevExpress.XtraGrid.GridControl();
            this.gridViewForwardNumberToTarget = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnForwardNumberToTargetActivate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnForwardNumberToTargetIsGroup = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnForwardNumberToTargetCallNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControlForwardNumberToTarget = new DevExpress.XtraEditors.LabelControl();
            this.lookUpEditForwardMailboxToTarget = new DevExpress.XtraEditors.LookUpEdit();
            this.xtraTabPageGroupLogin = new DevExpress.XtraTab.XtraTabPage();
            this.panelGroupLogOn = new System.Windows.Forms.Panel();
            this.gridControlGroupLogOn = new DevExpress.XtraGrid.GridControl();
            this.gridViewGroupLogOn = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnGroupLogOnActivate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGroupLogOnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControlGroupLogOn = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageDND = new DevExpress.XtraTab.XtraTabPage();
            this.panelDND = new System.Windows.Forms.Panel();
            this.xtraTabPageCcbs = new DevExpress.XtraTab.XtraTabPage();
            this.panelCcbs = new System.Windows.Forms.Panel();
            this.xtraTabPagePoEmpty = new DevExpress.XtraTab.XtraTabPage();
            this.panelPoEmpty = new System.Windows.Forms.Panel();
            this.labelControlPoEmptyNumber = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonSelectPoEmpty = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPagePo = new DevExpress.XtraTab.XtraTabPage();
            this.panelPo = new System.Windows.Forms.Panel();
            this.textEditPoNumber = new DevExpress.XtraEditors.TextEdit();
            this.labelControlPoNumber = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonSelectPo = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPagePoMulti = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlPo = new DevExpress.XtraGrid.GridControl();
            this.gridViewPo = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnPoName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPoNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPoSelectNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPoDelete = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabPageSignalNumberEmpty = new DevExpress.XtraTab.XtraTabPage();
            this.panelSignalNumberEmpty = new System.Windows.Forms.Panel();
            this.labelControlDisplayNumberEmpty = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonSelectSignalNumberEmpty = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPageSignalNumber = new DevExpress.XtraTab.XtraTabPage();
            this.panelSignalNumber = new System.Windows.Forms.Panel();
            this.textEditSignalNumber = new DevExpress.XtraEditors.TextEdit();
            this.labelControlSignalNumber = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonSelectSignalNumber = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPageSignalNumberMulti = new DevExpress.XtraTab.XtraTabPage();
            this.gridControlSignalNumber = new DevExpress.XtraGrid.GridControl();
            this.gridViewSignalNumber = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnSignalNumberName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSignalNumberNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSignalNumberSelectNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSignalNumberDelete = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtraTabPageModuleActivation = new DevExpress.XtraTab.XtraTabPage();
            this.panelModuleActivation = new System.Windows.Forms.Panel();
            this.gridControlModuleActivation = new DevExpress.XtraGrid.GridControl();
            this.gridViewModuleActivation = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnModuleActivate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnModuleName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.labelControlModuleActivation = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPagePhoneContact = new DevExpress.XtraTab.XtraTabPage();
            this.panelPhoneContact = new System.Windows.Forms.Panel();
            this.comboBoxEditPhoneContactFolder = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEditPhoneContactView = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControlPhoneContactFolder = new DevExpress.XtraEditors.LabelControl();
            this.labelControlPhoneContactView = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPagePhoneCallList = new DevExpress.XtraTab.XtraTabPage();
            this.panelPhoneMenuCallLists = new System.Windows.Forms.Panel();
            this.comboBoxEditPhoneCallLists = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControlPhoneCallList = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPagePhoneDTMF = new DevExpress.XtraTab.XtraTabPage();
            this.panelPhoneDTMF = new System.Windows.Forms.Panel();
            this.textEditPhoneDtmf = new DevExpress.XtraEditors.TextEdit();
            this.labelControlPhoneDTMF = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPagePhoneUrl = new DevExpress.XtraTab.XtraTabPage();
            this.panelPhoneURL = new System.Windows.Forms.Panel();
            this.textEditPhoneUrl = new DevExpress.XtraEditors.TextEdit();
            this.labelControlPhoneUrl = new DevExpress.XtraEditors.LabelControl();
            this.xtraTabPageSeparator = new DevExpress.XtraTab.XtraTabPage();
            this.panelSeparator = new System.Windows.Forms.Panel();
            this.simpleButtonBlfMultiSelectUser = new DevExpress.XtraEditors.SimpleButton();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditFunctionKeyType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKeyName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlKeyDetails)).BeginInit();
            this.xtraTabControlKeyDetails.SuspendLayout();
            this.xtraTabPageBusyLampField.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditBlfUser.Properties)).BeginInit();
            this.xtraTabPageBlfEmpty.SuspendLayout();
            this.panelBlfEmpty.SuspendLayout();
            this.xtraTabPageBusyLampFieldMulti.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlBlf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBlf)).BeginInit();
            this.xtraTabPageQuickDial.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditQuickDialNumber.Properties)).BeginInit();
            this.xtraTabPageForwardNumber.SuspendLayout();
            this.panelForwardNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForwardNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewForwardNumber)).BeginInit();
            this.xtraTabPageForwardAll.SuspendLayout();
            this.panelForwardAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditCallForwardType.Properties)).BeginInit();
            this.xtraTabPageForwardToTarget.SuspendLayout();
            this.panelForwardToTarget.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditForwardCustomNumberToTarget.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupForwardToTarget.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForwardNumberToTarget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewForwardNumberToTarget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditForwardMailboxToTarget.Properties)).BeginInit();
            this.xtraTabPageGroupLogin.SuspendLayout();
            this.panelGroupLogOn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGroupLogOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGroupLogOn)).BeginInit();
            this.xtraTabPageDND.SuspendLayout();
            this.xtraTabPageCcbs.SuspendLayout();
            this.xtraTabPagePoEmpty.SuspendLayout();
            this.panelPoEmpty.SuspendLayout();
            this.xtraTabPagePo.SuspendLayout();
            this.panelPo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPoNumber.Properties)).BeginInit();
            this.xtraTabPagePoMulti.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPo)).BeginInit();
            this.xtraTabPageSignalNumberEmpty.SuspendLayout();
            this.panelSignalNumberEmpty.SuspendLayout();
            this.xtraTabPageSignalNumber.SuspendLayout();
            this.panelSignalNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSignalNumber.Properties)).BeginInit();
            this.xtraTabPageSignalNumberMulti.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSignalNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSignalNumber)).BeginInit();
            this.xtraTabPageModuleActivation.SuspendLayout();
            this.panelModuleActivation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlModuleActivation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewModuleActivation)).BeginInit();
            this.xtraTabPagePhoneContact.SuspendLayout();
            this.panelPhoneContact.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPhoneContactFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPhoneContactView.Properties)).BeginInit();
            this.xtraTabPagePhoneCallList.SuspendLayout();
            this.panelPhoneMenuCallLists.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPhoneCallLists.Properties)).BeginInit();
            this.xtraTabPagePhoneDTMF.SuspendLayout();
            this.panelPhoneDTMF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPhoneDtmf.Properties)).BeginInit();
            this.xtraTabPagePhoneUrl.SuspendLayout();
            this.panelPhoneURL.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPhoneUrl.Properties)).BeginInit();
            this.xtraTabPageSeparator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControlKeyType
            // 
            resources.ApplyResources(this.labelControlKeyType, "labelControlKeyType");
            this.labelControlKeyType.Name = "labelControlKeyType";
            // 
            // comboBoxEditFunctionKeyType
            // 
            resources.ApplyResources(this.comboBoxEditFunctionKeyType, "comboBoxEditFunctionKeyType");
            this.comboBoxEditFunctionKeyType.Name = "comboBoxEditFunctionKeyType";
            this.comboBoxEditFunctionKeyType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditFunctionKeyType.Properties.Buttons"))))});
            this.comboBoxEditFunctionKeyType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditFunctionKeyType.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditFunctionKeyType_SelectedIndexChanged);
            // 
            // labelControlKeyName
            // 
            resources.ApplyResources(this.labelControlKeyName, "labelControlKeyName");
            this.labelControlKeyName.Name = "labelControlKeyName";
            // 
            // textEditKeyName
            // 
            resources.ApplyResources(this.textEditKeyName, "textEditKeyName");
            this.textEditKeyName.Name = "textEditKeyName";
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            // 
            // simpleButtonSave
            // 
            resources.ApplyResources(this.simpleButtonSave, "simpleButtonSave");
            this.simpleButtonSave.Name = "simpleButtonSave";
            this.simpleButtonSave.Click += new System.EventHandler(this.simpleButtonSave_Click);
            // 
            // xtraTabControlKeyDetails
            // 
            resources.ApplyResources(this.xtraTabControlKeyDetails, "xtraTabControlKeyDetails");
            this.xtraTabControlKeyDetails.Name = "xtraTabControlKeyDetails";
            this.xtraTabControlKeyDetails.SelectedTabPage = this.xtraTabPageBusyLampField;
            this.xtraTabControlKeyDetails.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageBlfEmpty,
            this.xtraTabPageBusyLampField,
            this.xtraTabPageBusyLampFieldMulti,
            this.xtraTabPageQuickDial,
            this.xtraTabPageForwardNumber,
            this.xtraTabPageForwardAll,
            this.xtraTabPageForwardToTarget,
            this.xtraTabPageGroupLogin,
            this.xtraTabPageDND,
            this.xtraTabPageCcbs,
            this.xtraTabPagePoEmpty,
            this.xtraTabPagePo,
            this.xtraTabPagePoMulti,
            this.xtraTabPageSignalNumberEmpty,
            this.xtraTabPageSignalNumber,
            this.xtraTabPageSignalNumberMulti,
            this.xtraTabPageModuleActivation,
            this.xtraTabPagePhoneContact,
            this.xtraTabPagePhoneCallList,
            this.xtraTabPagePhoneDTMF,
            this.xtraTabPagePhoneUrl,
            this.xtraTabPageSeparator});
            // 
            // xtraTabPageBusyLampField
            // 
            this.xtraTabPageBusyLampField.Controls.Add(this.simpleButtonBlfSelectUser);
            this.xtraTabPageBusyLampField.Controls.Add(this.labelControlBlfNumber);
            this.xtraTabPageBusyLampField.Controls.Add(this.labelControlCallNumber);
            this.xtraTabPageBusyLampField.Controls.Add(this.textEditBlfUser);
            this.xtraTabPageBusyLampField.Controls.Add(this.labelControlUser);
            this.xtraTabPageBusyLampField.Controls.Add(this.panelBlf);
            this.xtraTabPageBusyLampField.Name = "xtraTabPageBusyLampField";
            resources.ApplyResources(this.xtraTabPageBusyLampField, "xtraTabPageBusyLampField");
            // 
            // simpleButtonBlfSelectUser
            // 
            resources.ApplyResources(this.simpleButtonBlfSelectUser, "simpleButtonBlfSelectUser");
            this.simpleButtonBlfSelectUser.Name = "simpleButtonBlfSelectUser";
            this.simpleButtonBlfSelectUser.Click += new System.EventHandler(this.simpleButtonBlfSelectUser_Click);
            // 
            // labelControlBlfNumber
            // 
            resources.ApplyResources(this.labelControlBlfNumber, "labelControlBlfNumber");
            this.labelControlBlfNumber.Name = "labelControlBlfNumber";
            // 
            // labelControlCallNumber
            // 
            resources.ApplyResources(this.labelControlCallNumber, "labelControlCallNumber");
            this.labelControlCallNumber.Name = "labelControlCallNumber";
            // 
            // textEditBlfUser
            // 
            resources.ApplyResources(this.textEditBlfUser, "textEditBlfUser");
            this.textEditBlfUser.Name = "textEditBlfUser";
            this.textEditBlfUser.Properties.ReadOnly = true;
            // 
            // labelControlUser
            // 
            resources.ApplyResources(this.labelControlUser, "labelControlUser");
            this.labelControlUser.Name = "labelControlUser";
            // 
            // panelBlf
            // 
            resources.ApplyResources(this.panelBlf, "panelBlf");
            this.panelBlf.Name = "panelBlf";
            // 
            // xtraTabPageBlfEmpty
            // 
            this.xtraTabPageBlfEmpty.Appearance.PageClient.BackColor = System.Drawing.Color.Transparent;
            this.xtraTabPageBlfEmpty.Appearance.PageClient.Options.UseBackColor = true;
            this.xtraTabPageBlfEmpty.Controls.Add(this.simpleButtonEmptyBlfSelectUser);
            this.xtraTabPageBlfEmpty.Controls.Add(this.panelBlfEmpty);
            this.xtraTabPageBlfEmpty.Name = "xtraTabPageBlfEmpty";
            resources.ApplyResources(this.xtraTabPageBlfEmpty, "xtraTabPageBlfEmpty");
            // 
            // simpleButtonEmptyBlfSelectUser
            // 
            resources.ApplyResources(this.simpleButtonEmptyBlfSelectUser, "simpleButtonEmptyBlfSelectUser");
            this.simpleButtonEmptyBlfSelectUser.Name = "simpleButtonEmptyBlfSelectUser";
            this.simpleButtonEmptyBlfSelectUser.Click += new System.EventHandler(this.simpleButtonEmptyBlfSelectUser_Click);
            // 
            // panelBlfEmpty
            // 
            this.panelBlfEmpty.Controls.Add(this.labelControlBlfEmptyUser);
            resources.ApplyResources(this.panelBlfEmpty, "panelBlfEmpty");
            this.panelBlfEmpty.Name = "panelBlfEmpty";
            // 
            // labelControlBlfEmptyUser
            // 
            resources.ApplyResources(this.labelControlBlfEmptyUser, "labelControlBlfEmptyUser");
            this.labelControlBlfEmptyUser.Name = "labelControlBlfEmptyUser";
            // 
            // xtraTabPageBusyLampFieldMulti
            // 
            this.xtraTabPageBusyLampFieldMulti.Controls.Add(this.gridControlBlf);
            this.xtraTabPageBusyLampFieldMulti.Name = "xtraTabPageBusyLampFieldMulti";
            resources.ApplyResources(this.xtraTabPageBusyLampFieldMulti, "xtraTabPageBusyLampFieldMulti");
            // 
            // gridControlBlf
            // 
            resources.ApplyResources(this.gridControlBlf, "gridControlBlf");
            this.gridControlBlf.MainView = this.gridViewBlf;
            this.gridControlBlf.Name = "gridControlBlf";
            this.gridControlBlf.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewBlf});
            // 
            // gridViewBlf
            // 
            this.gridViewBlf.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnKeyName,
            this.gridColumnCallNumber,
            this.gridColumnSelectUser,
            this.gridColumnDelete});
            this.gridViewBlf.GridControl = this.gridControlBlf;
            this.gridViewBlf.Name = "gridViewBlf";
            this.gridViewBlf.OptionsCustomization.AllowFilter = false;
            this.gridViewBlf.OptionsCustomization.AllowGroup = false;
            this.gridViewBlf.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewBlf.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewBlf.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewBlf.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewBlf.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewBlf.OptionsView.ShowGroupPanel = false;
            this.gridViewBlf.OptionsView.ShowIndicator = false;
            // 
            // gridColumnKeyName
            // 
            resources.ApplyResources(this.gridColumnKeyName, "gridColumnKeyName");
            this.gridColumnKeyName.Name = "gridColumnKeyName";
            // 
            // gridColumnCallNumber
            // 
            resources.ApplyResources(this.gridColumnCallNumber, "gridColumnCallNumber");
            this.gridColumnCallNumber.Name = "gridColumnCallNumber";
            this.gridColumnCallNumber.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnSelectUser
            // 
            this.gridColumnSelectUser.Name = "gridColumnSelectUser";
            this.gridColumnSelectUser.OptionsColumn.AllowEdit = false;
            this.gridColumnSelectUser.OptionsColumn.AllowFocus = false;
            this.gridColumnSelectUser.OptionsColumn.FixedWidth = true;
            resources.ApplyResources(this.gridColumnSelectUser, "gridColumnSelectUser");
            // 
            // gridColumnDelete
            // 
            this.gridColumnDelete.Name = "gridColumnDelete";
            this.gridColumnDelete.OptionsColumn.AllowEdit = false;
            this.gridColumnDelete.OptionsColumn.FixedWidth = true;
            resources.ApplyResources(this.gridColumnDelete, "gridColumnDelete");
            // 
            // xtraTabPageQuickDial
            // 
            this.xtraTabPageQuickDial.Controls.Add(this.buttonEditQuickDialNumber);
            this.xtraTabPageQuickDial.Controls.Add(this.labelControlQuickDialNumber);
            this.xtraTabPageQuickDial.Controls.Add(this.panelQuickDial);
            this.xtraTabPageQuickDial.Name = "xtraTabPageQuickDial";
            resources.ApplyResources(this.xtraTabPageQuickDial, "xtraTabPageQuickDial");
            // 
            // buttonEditQuickDialNumber
            // 
            resources.ApplyResources(this.buttonEditQuickDialNumber, "buttonEditQuickDialNumber");
            this.buttonEditQuickDialNumber.Name = "buttonEditQuickDialNumber";
            this.buttonEditQuickDialNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("buttonEditQuickDialNumber.Properties.Buttons"))))});
            this.buttonEditQuickDialNumber.Properties.NullValuePrompt = resources.GetString("buttonEditQuickDialNumber.Properties.NullValuePrompt");
            this.buttonEditQuickDialNumber.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditQuickDialNumber_ButtonClick);
            // 
            // labelControlQuickDialNumber
            // 
            resources.ApplyResources(this.labelControlQuickDialNumber, "labelControlQuickDialNumber");
            this.labelControlQuickDialNumber.Name = "labelControlQuickDialNumber";
            // 
            // panelQuickDial
            // 
            resources.ApplyResources(this.panelQuickDial, "panelQuickDial");
            this.panelQuickDial.Name = "panelQuickDial";
            // 
            // xtraTabPageForwardNumber
            // 
            this.xtraTabPageForwardNumber.Controls.Add(this.panelForwardNumber);
            this.xtraTabPageForwardNumber.Name = "xtraTabPageForwardNumber";
            resources.ApplyResources(this.xtraTabPageForwardNumber, "xtraTabPageForwardNumber");
            // 
            // panelForwardNumber
            // 
            this.panelForwardNumber.Controls.Add(this.gridControlForwardNumber);
            this.panelForwardNumber.Controls.Add(this.labelControlForwardNumber);
            resources.ApplyResources(this.panelForwardNumber, "panelForwardNumber");
            this.panelForwardNumber.Name = "panelForwardNumber";
            // 
            // gridControlForwardNumber
            // 
            resources.ApplyResources(this.gridControlForwardNumber, "gridControlForwardNumber");
            this.gridControlForwardNumber.MainView = this.gridViewForwardNumber;
            this.gridControlForwardNumber.Name = "gridControlForwardNumber";
            this.gridControlForwardNumber.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewForwardNumber});
            // 
            // gridViewForwardNumber
            // 
            this.gridViewForwardNumber.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnForwardNumberActivate,
            this.gridColumnForwardNumberIsGroup,
            this.gridColumnForwardNumberCalled});
            this.gridViewForwardNumber.GridControl = this.gridControlForwardNumber;
            this.gridViewForwardNumber.Name = "gridViewForwardNumber";
            this.gridViewForwardNumber.OptionsCustomization.AllowFilter = false;
            this.gridViewForwardNumber.OptionsCustomization.AllowGroup = false;
            this.gridViewForwardNumber.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewForwardNumber.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewForwardNumber.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewForwardNumber.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewForwardNumber.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewForwardNumber.OptionsView.ShowGroupPanel = false;
            this.gridViewForwardNumber.OptionsView.ShowIndicator = false;
            // 
            // gridColumnForwardNumberActivate
            // 
            this.gridColumnForwardNumberActivate.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnForwardNumberActivate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnForwardNumberActivate, "gridColumnForwardNumberActivate");
            this.gridColumnForwardNumberActivate.Name = "gridColumnForwardNumberActivate";
            // 
            // gridColumnForwardNumberIsGroup
            // 
            this.gridColumnForwardNumberIsGroup.Name = "gridColumnForwardNumberIsGroup";
            this.gridColumnForwardNumberIsGroup.OptionsColumn.AllowEdit = false;
            this.gridColumnForwardNumberIsGroup.OptionsColumn.AllowFocus = false;
            this.gridColumnForwardNumberIsGroup.OptionsColumn.FixedWidth = true;
            resources.ApplyResources(this.gridColumnForwardNumberIsGroup, "gridColumnForwardNumberIsGroup");
            // 
            // gridColumnForwardNumberCalled
            // 
            resources.ApplyResources(this.gridColumnForwardNumberCalled, "gridColumnForwardNumberCalled");
            this.gridColumnForwardNumberCalled.Name = "gridColumnForwardNumberCalled";
            this.gridColumnForwardNumberCalled.OptionsColumn.AllowEdit = false;
            // 
            // labelControlForwardNumber
            // 
            resources.ApplyResources(this.labelControlForwardNumber, "labelControlForwardNumber");
            this.labelControlForwardNumber.Name = "labelControlForwardNumber";
            // 
            // xtraTabPageForwardAll
            // 
            this.xtraTabPageForwardAll.Controls.Add(this.panelForwardAll);
            this.xtraTabPageForwardAll.Name = "xtraTabPageForwardAll";
            resources.ApplyResources(this.xtraTabPageForwardAll, "xtraTabPageForwardAll");
            // 
            // panelForwardAll
            // 
            this.panelForwardAll.Controls.Add(this.comboBoxEditCallForwardType);
            this.panelForwardAll.Controls.Add(this.labelControlCallForwardType);
            resources.ApplyResources(this.panelForwardAll, "panelForwardAll");
            this.panelForwardAll.Name = "panelForwardAll";
            // 
            // comboBoxEditCallForwardType
            // 
            resources.ApplyResources(this.comboBoxEditCallForwardType, "comboBoxEditCallForwardType");
            this.comboBoxEditCallForwardType.Name = "comboBoxEditCallForwardType";
            this.comboBoxEditCallForwardType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditCallForwardType.Properties.Buttons"))))});
            this.comboBoxEditCallForwardType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControlCallForwardType
            // 
            resources.ApplyResources(this.labelControlCallForwardType, "labelControlCallForwardType");
            this.labelControlCallForwardType.Name = "labelControlCallForwardType";
            // 
            // xtraTabPageForwardToTarget
            // 
            this.xtraTabPageForwardToTarget.Controls.Add(this.panelForwardToTarget);
            this.xtraTabPageForwardToTarget.Name = "xtraTabPageForwardToTarget";
            resources.ApplyResources(this.xtraTabPageForwardToTarget, "xtraTabPageForwardToTarget");
            // 
            // panelForwardToTarget
            // 
            this.panelForwardToTarget.Controls.Add(this.lookUpEditForwardCustomNumberToTarget);
            this.panelForwardToTarget.Controls.Add(this.radioGroupForwardToTarget);
            this.panelForwardToTarget.Controls.Add(this.labelControlForwardToTarget);
            this.panelForwardToTarget.Controls.Add(this.gridControlForwardNumberToTarget);
            this.panelForwardToTarget.Controls.Add(this.labelControlForwardNumberToTarget);
            this.panelForwardToTarget.Controls.Add(this.lookUpEditForwardMailboxToTarget);
            resources.ApplyResources(this.panelForwardToTarget, "panelForwardToTarget");
            this.panelForwardToTarget.Name = "panelForwardToTarget";
            // 
            // lookUpEditForwardCustomNumberToTarget
            // 
            resources.ApplyResources(this.lookUpEditForwardCustomNumberToTarget, "lookUpEditForwardCustomNumberToTarget");
            this.lookUpEditForwardCustomNumberToTarget.Name = "lookUpEditForwardCustomNumberToTarget";
            this.lookUpEditForwardCustomNumberToTarget.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpEditForwardCustomNumberToTarget.Properties.Buttons"))))});
            this.lookUpEditForwardCustomNumberToTarget.Properties.NullText = resources.GetString("lookUpEditForwardCustomNumberToTarget.Properties.NullText");
            this.lookUpEditForwardCustomNumberToTarget.Properties.PopupSizeable = false;
            this.lookUpEditForwardCustomNumberToTarget.Properties.SearchMode = DevExpress.XtraEditors.Controls.SearchMode.AutoSuggest;
            this.lookUpEditForwardCustomNumberToTarget.Properties.ShowFooter = false;
            this.lookUpEditForwardCustomNumberToTarget.Properties.ShowHeader = false;
            this.lookUpEditForwardCustomNumberToTarget.Properties.ShowLines = false;
            this.lookUpEditForwardCustomNumberToTarget.Properties.UseDropDownRowsAsMaxCount = true;
            this.lookUpEditForwardCustomNumberToTarget.AutoSuggest += new DevExpress.XtraEditors.Controls.LookUpEditAutoSuggestEventHandler(this.LookUpEditForwardCustomNumberToTarget_AutoSuggest);
            this.lookUpEditForwardCustomNumberToTarget.BeforePopup += new System.EventHandler(this.Properties_BeforePopup);
            // 
            // radioGroupForwardToTarget
            // 
            resources.ApplyResources(this.radioGroupForwardToTarget, "radioGroupForwardToTarget");
            this.radioGroupForwardToTarget.Name = "radioGroupForwardToTarget";
            this.radioGroupForwardToTarget.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioGroupForwardToTarget.Properties.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("radioGroupForwardToTarget.Properties.Appearance.BackColor2")));
            this.radioGroupForwardToTarget.Properties.Appearance.Options.UseBackColor = true;
            this.radioGroupForwardToTarget.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioGroupForwardToTarget.Properties.Columns = 1;
            this.radioGroupForwardToTarget.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.radioGroupForwardToTarget.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupForwardToTarget.Properties.Items"), resources.GetString("radioGroupForwardToTarget.Properties.Items1"), ((bool)(resources.GetObject("radioGroupForwardToTarget.Properties.Items2"))), resources.GetObject("radioGroupForwardToTarget.Properties.Items3"), resources.GetString("radioGroupForwardToTarget.Properties.Items4")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupForwardToTarget.Properties.Items5"), resources.GetString("radioGroupForwardToTarget.Properties.Items6"), ((bool)(resources.GetObject("radioGroupForwardToTarget.Properties.Items7"))), resources.GetObject("radioGroupForwardToTarget.Properties.Items8"), resources.GetString("radioGroupForwardToTarget.Properties.Items9"))});
            this.radioGroupForwardToTarget.SelectedIndexChanged += new System.EventHandler(this.radioGroupForwardToTarget_SelectedIndexChanged);
            // 
            // labelControlForwardToTarget
            // 
            resources.ApplyResources(this.labelControlForwardToTarget, "labelControlForwardToTarget");
            this.labelControlForwardToTarget.Name = "labelControlForwardToTarget";
            // 
            // gridControlForwardNumberToTarget
            // 
            resources.ApplyResources(this.gridControlForwardNumberToTarget, "gridControlForwardNumberToTarget");
            this.gridControlForwardNumberToTarget.MainView = this.gridViewForwardNumberToTarget;
            this.gridControlForwardNumberToTarget.Name = "gridControlForwardNumberToTarget";
            this.gridControlForwardNumberToTarget.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewForwardNumberToTarget});
            // 
            // gridViewForwardNumberToTarget
            // 
            this.gridViewForwardNumberToTarget.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnForwardNumberToTargetActivate,
            this.gridColumnForwardNumberToTargetIsGroup,
            this.gridColumnForwardNumberToTargetCallNumber});
            this.gridViewForwardNumberToTarget.GridControl = this.gridControlForwardNumberToTarget;
            this.gridViewForwardNumberToTarget.Name = "gridViewForwardNumberToTarget";
            this.gridViewForwardNumberToTarget.OptionsCustomization.AllowFilter = false;
            this.gridViewForwardNumberToTarget.OptionsCustomization.AllowGroup = false;
            this.gridViewForwardNumberToTarget.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewForwardNumberToTarget.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewForwardNumberToTarget.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewForwardNumberToTarget.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewForwardNumberToTarget.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewForwardNumberToTarget.OptionsView.ShowGroupPanel = false;
            this.gridViewForwardNumberToTarget.OptionsView.ShowIndicator = false;
            // 
            // gridColumnForwardNumberToTargetActivate
            // 
            this.gridColumnForwardNumberToTargetActivate.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnForwardNumberToTargetActivate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnForwardNumberToTargetActivate, "gridColumnForwardNumberToTargetActivate");
            this.gridColumnForwardNumberToTargetActivate.Name = "gridColumnForwardNumberToTargetActivate";
            // 
            // gridColumnForwardNumberToTargetIsGroup
            // 
            this.gridColumnForwardNumberToTargetIsGroup.Name = "gridColumnForwardNumberToTargetIsGroup";
            this.gridColumnForwardNumberToTargetIsGroup.OptionsColumn.AllowEdit = false;
            this.gridColumnForwardNumberToTargetIsGroup.OptionsColumn.AllowFocus = false;
            this.gridColumnForwardNumberToTargetIsGroup.OptionsColumn.FixedWidth = true;
            resources.ApplyResources(this.gridColumnForwardNumberToTargetIsGroup, "gridColumnForwardNumberToTargetIsGroup");
            // 
            // gridColumnForwardNumberToTargetCallNumber
            // 
            resources.ApplyResources(this.gridColumnForwardNumberToTargetCallNumber, "gridColumnForwardNumberToTargetCallNumber");
            this.gridColumnForwardNumberToTargetCallNumber.Name = "gridColumnForwardNumberToTargetCallNumber";
            // 
            // labelControlForwardNumberToTarget
            // 
            resources.ApplyResources(this.labelControlForwardNumberToTarget, "labelControlForwardNumberToTarget");
            this.labelControlForwardNumberToTarget.Name = "labelControlForwardNumberToTarget";
            // 
            // lookUpEditForwardMailboxToTarget
            // 
            resources.ApplyResources(this.lookUpEditForwardMailboxToTarget, "lookUpEditForwardMailboxToTarget");
            this.lookUpEditForwardMailboxToTarget.Name = "lookUpEditForwardMailboxToTarget";
            this.lookUpEditForwardMailboxToTarget.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpEditForwardMailboxToTarget.Properties.Buttons"))))});
            this.lookUpEditForwardMailboxToTarget.Properties.NullText = resources.GetString("lookUpEditForwardMailboxToTarget.Properties.NullText");
            this.lookUpEditForwardMailboxToTarget.Properties.PopupSizeable = false;
            // 
            // xtraTabPageGroupLogin
            // 
            this.xtraTabPageGroupLogin.Controls.Add(this.panelGroupLogOn);
            this.xtraTabPageGroupLogin.Name = "xtraTabPageGroupLogin";
            resources.ApplyResources(this.xtraTabPageGroupLogin, "xtraTabPageGroupLogin");
            // 
            // panelGroupLogOn
            // 
            this.panelGroupLogOn.Controls.Add(this.gridControlGroupLogOn);
            this.panelGroupLogOn.Controls.Add(this.labelControlGroupLogOn);
            resources.ApplyResources(this.panelGroupLogOn, "panelGroupLogOn");
            this.panelGroupLogOn.Name = "panelGroupLogOn";
            // 
            // gridControlGroupLogOn
            // 
            resources.ApplyResources(this.gridControlGroupLogOn, "gridControlGroupLogOn");
            this.gridControlGroupLogOn.MainView = this.gridViewGroupLogOn;
            this.gridControlGroupLogOn.Name = "gridControlGroupLogOn";
            this.gridControlGroupLogOn.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewGroupLogOn});
            // 
            // gridViewGroupLogOn
            // 
            this.gridViewGroupLogOn.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnGroupLogOnActivate,
            this.gridColumnGroupLogOnName});
            this.gridViewGroupLogOn.GridControl = this.gridControlGroupLogOn;
            this.gridViewGroupLogOn.Name = "gridViewGroupLogOn";
            this.gridViewGroupLogOn.OptionsCustomization.AllowFilter = false;
            this.gridViewGroupLogOn.OptionsCustomization.AllowGroup = false;
            this.gridViewGroupLogOn.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewGroupLogOn.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewGroupLogOn.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewGroupLogOn.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewGroupLogOn.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewGroupLogOn.OptionsView.ShowGroupPanel = false;
            this.gridViewGroupLogOn.OptionsView.ShowIndicator = false;
            // 
            // gridColumnGroupLogOnActivate
            // 
            this.gridColumnGroupLogOnActivate.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnGroupLogOnActivate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnGroupLogOnActivate, "gridColumnGroupLogOnActivate");
            this.gridColumnGroupLogOnActivate.Name = "gridColumnGroupLogOnActivate";
            // 
            // gridColumnGroupLogOnName
            // 
            resources.ApplyResources(this.gridColumnGroupLogOnName, "gridColumnGroupLogOnName");
            this.gridColumnGroupLogOnName.Name = "gridColumnGroupLogOnName";
            this.gridColumnGroupLogOnName.OptionsColumn.AllowEdit = false;
            // 
            // labelControlGroupLogOn
            // 
            resources.ApplyResources(this.labelControlGroupLogOn, "labelControlGroupLogOn");
            this.labelControlGroupLogOn.Name = "labelControlGroupLogOn";
            // 
            // xtraTabPageDND
            // 
            this.xtraTabPageDND.Controls.Add(this.panelDND);
            this.xtraTabPageDND.Name = "xtraTabPageDND";
            resources.ApplyResources(this.xtraTabPageDND, "xtraTabPageDND");
            // 
            // panelDND
            // 
            resources.ApplyResources(this.panelDND, "panelDND");
            this.panelDND.Name = "panelDND";
            // 
            // xtraTabPageCcbs
            // 
            this.xtraTabPageCcbs.Controls.Add(this.panelCcbs);
            this.xtraTabPageCcbs.Name = "xtraTabPageCcbs";
            resources.ApplyResources(this.xtraTabPageCcbs, "xtraTabPageCcbs");
            // 
            // panelCcbs
            // 
            resources.ApplyResources(this.panelCcbs, "panelCcbs");
            this.panelCcbs.Name = "panelCcbs";
            // 
            // xtraTabPagePoEmpty
            // 
            this.xtraTabPagePoEmpty.Controls.Add(this.panelPoEmpty);
            this.xtraTabPagePoEmpty.Name = "xtraTabPagePoEmpty";
            resources.ApplyResources(this.xtraTabPagePoEmpty, "xtraTabPagePoEmpty");
            // 
            // panelPoEmpty
            // 
            this.panelPoEmpty.Controls.Add(this.labelControlPoEmptyNumber);
            this.panelPoEmpty.Controls.Add(this.simpleButtonSelectPoEmpty);
            resources.ApplyResources(this.panelPoEmpty, "panelPoEmpty");
            this.panelPoEmpty.Name = "panelPoEmpty";
            // 
            // labelControlPoEmptyNumber
            // 
            resources.ApplyResources(this.labelControlPoEmptyNumber, "labelControlPoEmptyNumber");
            this.labelControlPoEmptyNumber.Name = "labelControlPoEmptyNumber";
            this.labelControlPoEmptyNumber.UseMnemonic = false;
            // 
            // simpleButtonSelectPoEmpty
            // 
            resources.ApplyResources(this.simpleButtonSelectPoEmpty, "simpleButtonSelectPoEmpty");
            this.simpleButtonSelectPoEmpty.Name = "simpleButtonSelectPoEmpty";
            this.simpleButtonSelectPoEmpty.Click += new System.EventHandler(this.simpleButtonSelectPoEmpty_Click);
            // 
            // xtraTabPagePo
            // 
            this.xtraTabPagePo.Controls.Add(this.panelPo);
            this.xtraTabPagePo.Name = "xtraTabPagePo";
            resources.ApplyResources(this.xtraTabPagePo, "xtraTabPagePo");
            // 
            // panelPo
            // 
            this.panelPo.Controls.Add(this.textEditPoNumber);
            this.panelPo.Controls.Add(this.labelControlPoNumber);
            this.panelPo.Controls.Add(this.simpleButtonSelectPo);
            resources.ApplyResources(this.panelPo, "panelPo");
            this.panelPo.Name = "panelPo";
            // 
            // textEditPoNumber
            // 
            resources.ApplyResources(this.textEditPoNumber, "textEditPoNumber");
            this.textEditPoNumber.Name = "textEditPoNumber";
            this.textEditPoNumber.Properties.ReadOnly = true;
            // 
            // labelControlPoNumber
            // 
            resources.ApplyResources(this.labelControlPoNumber, "labelControlPoNumber");
            this.labelControlPoNumber.Name = "labelControlPoNumber";
            this.labelControlPoNumber.UseMnemonic = false;
            // 
            // simpleButtonSelectPo
            // 
            resources.ApplyResources(this.simpleButtonSelectPo, "simpleButtonSelectPo");
            this.simpleButtonSelectPo.Name = "simpleButtonSelectPo";
            this.simpleButtonSelectPo.Click += new System.EventHandler(this.simpleButtonSelectPo_Click);
            // 
            // xtraTabPagePoMulti
            // 
            this.xtraTabPagePoMulti.Controls.Add(this.gridControlPo);
            this.xtraTabPagePoMulti.Name = "xtraTabPagePoMulti";
            resources.ApplyResources(this.xtraTabPagePoMulti, "xtraTabPagePoMulti");
            // 
            // gridControlPo
            // 
            resources.ApplyResources(this.gridControlPo, "gridControlPo");
            this.gridControlPo.MainView = this.gridViewPo;
            this.gridControlPo.Name = "gridControlPo";
            this.gridControlPo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPo});
            // 
            // gridViewPo
            // 
            this.gridViewPo.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnPoName,
            this.gridColumnPoNumber,
            this.gridColumnPoSelectNumber,
            this.gridColumnPoDelete});
            this.gridViewPo.GridControl = this.gridControlPo;
            this.gridViewPo.Name = "gridViewPo";
            this.gridViewPo.OptionsCustomization.AllowFilter = false;
            this.gridViewPo.OptionsCustomization.AllowGroup = false;
            this.gridViewPo.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewPo.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewPo.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewPo.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewPo.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewPo.OptionsView.ShowGroupPanel = false;
            this.gridViewPo.OptionsView.ShowIndicator = false;
            // 
            // gridColumnPoName
            // 
            resources.ApplyResources(this.gridColumnPoName, "gridColumnPoName");
            this.gridColumnPoName.Name = "gridColumnPoName";
            // 
            // gridColumnPoNumber
            // 
            resources.ApplyResources(this.gridColumnPoNumber, "gridColumnPoNumber");
            this.gridColumnPoNumber.Name = "gridColumnPoNumber";
            this.gridColumnPoNumber.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnPoSelectNumber
            // 
            this.gridColumnPoSelectNumber.Name = "gridColumnPoSelectNumber";
            this.gridColumnPoSelectNumber.OptionsColumn.AllowEdit = false;
            this.gridColumnPoSelectNumber.OptionsColumn.AllowFocus = false;
            this.gridColumnPoSelectNumber.OptionsColumn.FixedWidth = true;
            resources.ApplyResources(this.gridColumnPoSelectNumber, "gridColumnPoSelectNumber");
            // 
            // gridColumnPoDelete
            // 
            this.gridColumnPoDelete.Name = "gridColumnPoDelete";
            this.gridColumnPoDelete.OptionsColumn.AllowEdit = false;
            this.gridColumnPoDelete.OptionsColumn.FixedWidth = true;
            resources.ApplyResources(this.gridColumnPoDelete, "gridColumnPoDelete");
            // 
            // xtraTabPageSignalNumberEmpty
            // 
            this.xtraTabPageSignalNumberEmpty.Controls.Add(this.panelSignalNumberEmpty);
            this.xtraTabPageSignalNumberEmpty.Name = "xtraTabPageSignalNumberEmpty";
            resources.ApplyResources(this.xtraTabPageSignalNumberEmpty, "xtraTabPageSignalNumberEmpty");
            // 
            // panelSignalNumberEmpty
            // 
            this.panelSignalNumberEmpty.Controls.Add(this.labelControlDisplayNumberEmpty);
            this.panelSignalNumberEmpty.Controls.Add(this.simpleButtonSelectSignalNumberEmpty);
            resources.ApplyResources(this.panelSignalNumberEmpty, "panelSignalNumberEmpty");
            this.panelSignalNumberEmpty.Name = "panelSignalNumberEmpty";
            // 
            // labelControlDisplayNumberEmpty
            // 
            resources.ApplyResources(this.labelControlDisplayNumberEmpty, "labelControlDisplayNumberEmpty");
            this.labelControlDisplayNumberEmpty.Name = "labelControlDisplayNumberEmpty";
            this.labelControlDisplayNumberEmpty.UseMnemonic = false;
            // 
            // simpleButtonSelectSignalNumberEmpty
            // 
            resources.ApplyResources(this.simpleButtonSelectSignalNumberEmpty, "simpleButtonSelectSignalNumberEmpty");
            this.simpleButtonSelectSignalNumberEmpty.Name = "simpleButtonSelectSignalNumberEmpty";
            this.simpleButtonSelectSignalNumberEmpty.Click += new System.EventHandler(this.simpleButtonSelectSignalNumberEmpty_Click);
            // 
            // xtraTabPageSignalNumber
            // 
            this.xtraTabPageSignalNumber.Controls.Add(this.panelSignalNumber);
            this.xtraTabPageSignalNumber.Name = "xtraTabPageSignalNumber";
            resources.ApplyResources(this.xtraTabPageSignalNumber, "xtraTabPageSignalNumber");
            // 
            // panelSignalNumber
            // 
            this.panelSignalNumber.Controls.Add(this.textEditSignalNumber);
            this.panelSignalNumber.Controls.Add(this.labelControlSignalNumber);
            this.panelSignalNumber.Controls.Add(this.simpleButtonSelectSignalNumber);
            resources.ApplyResources(this.panelSignalNumber, "panelSignalNumber");
            this.panelSignalNumber.Name = "panelSignalNumber";
            // 
            // textEditSignalNumber
            // 
            resources.ApplyResources(this.textEditSignalNumber, "textEditSignalNumber");
            this.textEditSignalNumber.Name = "textEditSignalNumber";
            this.textEditSignalNumber.Properties.ReadOnly = true;
            // 
            // labelControlSignalNumber
            // 
            resources.ApplyResources(this.labelControlSignalNumber, "labelControlSignalNumber");
            this.labelControlSignalNumber.Name = "labelControlSignalNumber";
            this.labelControlSignalNumber.UseMnemonic = false;
            // 
            // simpleButtonSelectSignalNumber
            // 
            resources.ApplyResources(this.simpleButtonSelectSignalNumber, "simpleButtonSelectSignalNumber");
            this.simpleButtonSelectSignalNumber.Name = "simpleButtonSelectSignalNumber";
            this.simpleButtonSelectSignalNumber.Click += new System.EventHandler(this.simpleButtonSelectSignalNumber_Click);
            // 
            // xtraTabPageSignalNumberMulti
            // 
            this.xtraTabPageSignalNumberMulti.Controls.Add(this.gridControlSignalNumber);
            this.xtraTabPageSignalNumberMulti.Name = "xtraTabPageSignalNumberMulti";
            resources.ApplyResources(this.xtraTabPageSignalNumberMulti, "xtraTabPageSignalNumberMulti");
            // 
            // gridControlSignalNumber
            // 
            resources.ApplyResources(this.gridControlSignalNumber, "gridControlSignalNumber");
            this.gridControlSignalNumber.MainView = this.gridViewSignalNumber;
            this.gridControlSignalNumber.Name = "gridControlSignalNumber";
            this.gridControlSignalNumber.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSignalNumber});
            // 
            // gridViewSignalNumber
            // 
            this.gridViewSignalNumber.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnSignalNumberName,
            this.gridColumnSignalNumberNumber,
            this.gridColumnSignalNumberSelectNumber,
            this.gridColumnSignalNumberDelete});
            this.gridViewSignalNumber.GridControl = this.gridControlSignalNumber;
            this.gridViewSignalNumber.Name = "gridViewSignalNumber";
            this.gridViewSignalNumber.OptionsCustomization.AllowFilter = false;
            this.gridViewSignalNumber.OptionsCustomization.AllowGroup = false;
            this.gridViewSignalNumber.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewSignalNumber.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewSignalNumber.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewSignalNumber.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewSignalNumber.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewSignalNumber.OptionsView.ShowGroupPanel = false;
            this.gridViewSignalNumber.OptionsView.ShowIndicator = false;
            // 
            // gridColumnSignalNumberName
            // 
            resources.ApplyResources(this.gridColumnSignalNumberName, "gridColumnSignalNumberName");
            this.gridColumnSignalNumberName.Name = "gridColumnSignalNumberName";
            // 
            // gridColumnSignalNumberNumber
            // 
            resources.ApplyResources(this.gridColumnSignalNumberNumber, "gridColumnSignalNumberNumber");
            this.gridColumnSignalNumberNumber.Name = "gridColumnSignalNumberNumber";
            this.gridColumnSignalNumberNumber.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnSignalNumberSelectNumber
            // 
            this.gridColumnSignalNumberSelectNumber.Name = "gridColumnSignalNumberSelectNumber";
            this.gridColumnSignalNumberSelectNumber.OptionsColumn.AllowEdit = false;
            this.gridColumnSignalNumberSelectNumber.OptionsColumn.AllowFocus = false;
            this.gridColumnSignalNumberSelectNumber.OptionsColumn.FixedWidth = true;
            resources.ApplyResources(this.gridColumnSignalNumberSelectNumber, "gridColumnSignalNumberSelectNumber");
            // 
            // gridColumnSignalNumberDelete
            // 
            this.gridColumnSignalNumberDelete.Name = "gridColumnSignalNumberDelete";
            this.gridColumnSignalNumberDelete.OptionsColumn.AllowEdit = false;
            this.gridColumnSignalNumberDelete.OptionsColumn.FixedWidth = true;
            resources.ApplyResources(this.gridColumnSignalNumberDelete, "gridColumnSignalNumberDelete");
            // 
            // xtraTabPageModuleActivation
            // 
            this.xtraTabPageModuleActivation.Controls.Add(this.panelModuleActivation);
            this.xtraTabPageModuleActivation.Name = "xtraTabPageModuleActivation";
            resources.ApplyResources(this.xtraTabPageModuleActivation, "xtraTabPageModuleActivation");
            // 
            // panelModuleActivation
            // 
            this.panelModuleActivation.Controls.Add(this.gridControlModuleActivation);
            this.panelModuleActivation.Controls.Add(this.labelControlModuleActivation);
            resources.ApplyResources(this.panelModuleActivation, "panelModuleActivation");
            this.panelModuleActivation.Name = "panelModuleActivation";
            // 
            // gridControlModuleActivation
            // 
            resources.ApplyResources(this.gridControlModuleActivation, "gridControlModuleActivation");
            this.gridControlModuleActivation.MainView = this.gridViewModuleActivation;
            this.gridControlModuleActivation.Name = "gridControlModuleActivation";
            this.gridControlModuleActivation.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewModuleActivation});
            // 
            // gridViewModuleActivation
            // 
            this.gridViewModuleActivation.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnModuleActivate,
            this.gridColumnModuleName});
            this.gridViewModuleActivation.GridControl = this.gridControlModuleActivation;
            this.gridViewModuleActivation.Name = "gridViewModuleActivation";
            this.gridViewModuleActivation.OptionsCustomization.AllowFilter = false;
            this.gridViewModuleActivation.OptionsCustomization.AllowGroup = false;
            this.gridViewModuleActivation.OptionsFilter.AllowMRUFilterList = false;
            this.gridViewModuleActivation.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gridViewModuleActivation.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewModuleActivation.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewModuleActivation.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewModuleActivation.OptionsView.ShowGroupPanel = false;
            this.gridViewModuleActivation.OptionsView.ShowIndicator = false;
            // 
            // gridColumnModuleActivate
            // 
            this.gridColumnModuleActivate.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumnModuleActivate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gridColumnModuleActivate, "gridColumnModuleActivate");
            this.gridColumnModuleActivate.Name = "gridColumnModuleActivate";
            // 
            // gridColumnModuleName
            // 
            resources.ApplyResources(this.gridColumnModuleName, "gridColumnModuleName");
            this.gridColumnModuleName.Name = "gridColumnModuleName";
            this.gridColumnModuleName.OptionsColumn.AllowEdit = false;
            // 
            // labelControlModuleActivation
            // 
            resources.ApplyResources(this.labelControlModuleActivation, "labelControlModuleActivation");
            this.labelControlModuleActivation.Name = "labelControlModuleActivation";
            // 
            // xtraTabPagePhoneContact
            // 
            this.xtraTabPagePhoneContact.Controls.Add(this.panelPhoneContact);
            this.xtraTabPagePhoneContact.Name = "xtraTabPagePhoneContact";
            resources.ApplyResources(this.xtraTabPagePhoneContact, "xtraTabPagePhoneContact");
            // 
            // panelPhoneContact
            // 
            this.panelPhoneContact.Controls.Add(this.comboBoxEditPhoneContactFolder);
            this.panelPhoneContact.Controls.Add(this.comboBoxEditPhoneContactView);
            this.panelPhoneContact.Controls.Add(this.labelControlPhoneContactFolder);
            this.panelPhoneContact.Controls.Add(this.labelControlPhoneContactView);
            resources.ApplyResources(this.panelPhoneContact, "panelPhoneContact");
            this.panelPhoneContact.Name = "panelPhoneContact";
            // 
            // comboBoxEditPhoneContactFolder
            // 
            resources.ApplyResources(this.comboBoxEditPhoneContactFolder, "comboBoxEditPhoneContactFolder");
            this.comboBoxEditPhoneContactFolder.Name = "comboBoxEditPhoneContactFolder";
            this.comboBoxEditPhoneContactFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditPhoneContactFolder.Properties.Buttons"))))});
            this.comboBoxEditPhoneContactFolder.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // comboBoxEditPhoneContactView
            // 
            resources.ApplyResources(this.comboBoxEditPhoneContactView, "comboBoxEditPhoneContactView");
            this.comboBoxEditPhoneContactView.Name = "comboBoxEditPhoneContactView";
            this.comboBoxEditPhoneContactView.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditPhoneContactView.Properties.Buttons"))))});
            this.comboBoxEditPhoneContactView.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControlPhoneContactFolder
            // 
            resources.ApplyResources(this.labelControlPhoneContactFolder, "labelControlPhoneContactFolder");
            this.labelControlPhoneContactFolder.Name = "labelControlPhoneContactFolder";
            // 
            // labelControlPhoneContactView
            // 
            resources.ApplyResources(this.labelControlPhoneContactView, "labelControlPhoneContactView");
            this.labelControlPhoneContactView.Name = "labelControlPhoneContactView";
            // 
            // xtraTabPagePhoneCallList
            // 
            this.xtraTabPagePhoneCallList.Controls.Add(this.panelPhoneMenuCallLists);
            this.xtraTabPagePhoneCallList.Name = "xtraTabPagePhoneCallList";
            resources.ApplyResources(this.xtraTabPagePhoneCallList, "xtraTabPagePhoneCallList");
            // 
            // panelPhoneMenuCallLists
            // 
            this.panelPhoneMenuCallLists.Controls.Add(this.comboBoxEditPhoneCallLists);
            this.panelPhoneMenuCallLists.Controls.Add(this.labelControlPhoneCallList);
            resources.ApplyResources(this.panelPhoneMenuCallLists, "panelPhoneMenuCallLists");
            this.panelPhoneMenuCallLists.Name = "panelPhoneMenuCallLists";
            // 
            // comboBoxEditPhoneCallLists
            // 
            resources.ApplyResources(this.comboBoxEditPhoneCallLists, "comboBoxEditPhoneCallLists");
            this.comboBoxEditPhoneCallLists.Name = "comboBoxEditPhoneCallLists";
            this.comboBoxEditPhoneCallLists.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditPhoneCallLists.Properties.Buttons"))))});
            this.comboBoxEditPhoneCallLists.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControlPhoneCallList
            // 
            resources.ApplyResources(this.labelControlPhoneCallList, "labelControlPhoneCallList");
            this.labelControlPhoneCallList.Name = "labelControlPhoneCallList";
            // 
            // xtraTabPagePhoneDTMF
            // 
            this.xtraTabPagePhoneDTMF.Controls.Add(this.panelPhoneDTMF);
            this.xtraTabPagePhoneDTMF.Name = "xtraTabPagePhoneDTMF";
            resources.ApplyResources(this.xtraTabPagePhoneDTMF, "xtraTabPagePhoneDTMF");
            // 
            // panelPhoneDTMF
            // 
            this.panelPhoneDTMF.Controls.Add(this.textEditPhoneDtmf);
            this.panelPhoneDTMF.Controls.Add(this.labelControlPhoneDTMF);
            resources.ApplyResources(this.panelPhoneDTMF, "panelPhoneDTMF");
            this.panelPhoneDTMF.Name = "panelPhoneDTMF";
            // 
            // textEditPhoneDtmf
            // 
            resources.ApplyResources(this.textEditPhoneDtmf, "textEditPhoneDtmf");
            this.textEditPhoneDtmf.Name = "textEditPhoneDtmf";
            this.textEditPhoneDtmf.Properties.Mask.EditMask = resources.GetString("textEditPhoneDtmf.Properties.Mask.EditMask");
            this.textEditPhoneDtmf.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditPhoneDtmf.Properties.Mask.MaskType")));
            this.textEditPhoneDtmf.Properties.NullValuePrompt = resources.GetString("textEditPhoneDtmf.Properties.NullValuePrompt");
            // 
            // labelControlPhoneDTMF
            // 
            resources.ApplyResources(this.labelControlPhoneDTMF, "labelControlPhoneDTMF");
            this.labelControlPhoneDTMF.Name = "labelControlPhoneDTMF";
            // 
            // xtraTabPagePhoneUrl
            // 
            this.xtraTabPagePhoneUrl.Controls.Add(this.panelPhoneURL);
            this.xtraTabPagePhoneUrl.Name = "xtraTabPagePhoneUrl";
            resources.ApplyResources(this.xtraTabPagePhoneUrl, "xtraTabPagePhoneUrl");
            // 
            // panelPhoneURL
            // 
            this.panelPhoneURL.Controls.Add(this.textEditPhoneUrl);
            this.panelPhoneURL.Controls.Add(this.labelControlPhoneUrl);
            resources.ApplyResources(this.panelPhoneURL, "panelPhoneURL");
            this.panelPhoneURL.Name = "panelPhoneURL";
            // 
            // textEditPhoneUrl
            // 
            resources.ApplyResources(this.textEditPhoneUrl, "textEditPhoneUrl");
            this.textEditPhoneUrl.Name = "textEditPhoneUrl";
            this.textEditPhoneUrl.Properties.NullValuePrompt = resources.GetString("textEditPhoneUrl.Properties.NullValuePrompt");
            // 
            // labelControlPhoneUrl
            // 
            resources.ApplyResources(this.labelControlPhoneUrl, "labelControlPhoneUrl");
            this.labelControlPhoneUrl.Name = "labelControlPhoneUrl";
            // 
            // xtraTabPageSeparator
            // 
            this.xtraTabPageSeparator.Controls.Add(this.panelSeparator);
            this.xtraTabPageSeparator.Name = "xtraTabPageSeparator";
            resources.ApplyResources(this.xtraTabPageSeparator, "xtraTabPageSeparator");
            // 
            // panelSeparator
            // 
            resources.ApplyResources(this.panelSeparator, "panelSeparator");
            this.panelSeparator.Name = "panelSeparator";
            // 
            // simpleButtonBlfMultiSelectUser
            // 
            resources.ApplyResources(this.simpleButtonBlfMultiSelectUser, "simpleButtonBlfMultiSelectUser");
            this.simpleButtonBlfMultiSelectUser.Name = "simpleButtonBlfMultiSelectUser";
            this.simpleButtonBlfMultiSelectUser.Click += new System.EventHandler(this.simpleButtonBlfMultiSelectUser_Click);
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // FormFunctionKeyProperties
            // 
            this.AcceptButton = this.simpleButtonSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.Controls.Add(this.simpleButtonBlfMultiSelectUser);
            this.Controls.Add(this.simpleButtonSave);
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.textEditKeyName);
            this.Controls.Add(this.labelControlKeyName);
            this.Controls.Add(this.comboBoxEditFunctionKeyType);
            this.Controls.Add(this.labelControlKeyType);
            this.Controls.Add(this.xtraTabControlKeyDetails);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("FormFunctionKeyProperties.IconOptions.Icon")));
            this.Name = "FormFunctionKeyProperties";
            this.Load += new System.EventHandler(this.FormFunctionKeyProperties_Load);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditFunctionKeyType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKeyName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControlKeyDetails)).EndInit();
            this.xtraTabControlKeyDetails.ResumeLayout(false);
            this.xtraTabPageBusyLampField.ResumeLayout(false);
            this.xtraTabPageBusyLampField.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditBlfUser.Properties)).EndInit();
            this.xtraTabPageBlfEmpty.ResumeLayout(false);
            this.panelBlfEmpty.ResumeLayout(false);
            this.panelBlfEmpty.PerformLayout();
            this.xtraTabPageBusyLampFieldMulti.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlBlf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewBlf)).EndInit();
            this.xtraTabPageQuickDial.ResumeLayout(false);
            this.xtraTabPageQuickDial.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditQuickDialNumber.Properties)).EndInit();
            this.xtraTabPageForwardNumber.ResumeLayout(false);
            this.panelForwardNumber.ResumeLayout(false);
            this.panelForwardNumber.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForwardNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewForwardNumber)).EndInit();
            this.xtraTabPageForwardAll.ResumeLayout(false);
            this.panelForwardAll.ResumeLayout(false);
            this.panelForwardAll.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditCallForwardType.Properties)).EndInit();
            this.xtraTabPageForwardToTarget.ResumeLayout(false);
            this.panelForwardToTarget.ResumeLayout(false);
            this.panelForwardToTarget.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditForwardCustomNumberToTarget.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupForwardToTarget.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlForwardNumberToTarget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewForwardNumberToTarget)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditForwardMailboxToTarget.Properties)).EndInit();
            this.xtraTabPageGroupLogin.ResumeLayout(false);
            this.panelGroupLogOn.ResumeLayout(false);
            this.panelGroupLogOn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlGroupLogOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewGroupLogOn)).EndInit();
            this.xtraTabPageDND.ResumeLayout(false);
            this.xtraTabPageCcbs.ResumeLayout(false);
            this.xtraTabPagePoEmpty.ResumeLayout(false);
            this.panelPoEmpty.ResumeLayout(false);
            this.panelPoEmpty.PerformLayout();
            this.xtraTabPagePo.ResumeLayout(false);
            this.panelPo.ResumeLayout(false);
            this.panelPo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPoNumber.Properties)).EndInit();
            this.xtraTabPagePoMulti.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPo)).EndInit();
            this.xtraTabPageSignalNumberEmpty.ResumeLayout(false);
            this.panelSignalNumberEmpty.ResumeLayout(false);
            this.panelSignalNumberEmpty.PerformLayout();
            this.xtraTabPageSignalNumber.ResumeLayout(false);
            this.panelSignalNumber.ResumeLayout(false);
            this.panelSignalNumber.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSignalNumber.Properties)).EndInit();
            this.xtraTabPageSignalNumberMulti.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSignalNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSignalNumber)).EndInit();
            this.xtraTabPageModuleActivation.ResumeLayout(false);
            this.panelModuleActivation.ResumeLayout(false);
            this.panelModuleActivation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlModuleActivation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewModuleActivation)).EndInit();
            this.xtraTabPagePhoneContact.ResumeLayout(false);
            this.panelPhoneContact.ResumeLayout(false);
            this.panelPhoneContact.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPhoneContactFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPhoneContactView.Properties)).EndInit();
            this.xtraTabPagePhoneCallList.ResumeLayout(false);
            this.panelPhoneMenuCallLists.ResumeLayout(false);
            this.panelPhoneMenuCallLists.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditPhoneCallLists.Properties)).EndInit();
            this.xtraTabPagePhoneDTMF.ResumeLayout(false);
            this.panelPhoneDTMF.ResumeLayout(false);
            this.panelPhoneDTMF.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPhoneDtmf.Properties)).EndInit();
            this.xtraTabPagePhoneUrl.ResumeLayout(false);
            this.panelPhoneURL.ResumeLayout(false);
            this.panelPhoneURL.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPhoneUrl.Properties)).EndInit();
            this.xtraTabPageSeparator.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControlKeyType;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditFunctionKeyType;
        private DevExpress.XtraEditors.LabelControl labelControlKeyName;
        private DevExpress.XtraEditors.TextEdit textEditKeyName;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSave;
        private DevExpress.XtraTab.XtraTabControl xtraTabControlKeyDetails;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageBlfEmpty;
        private System.Windows.Forms.Panel panelBlfEmpty;
        private DevExpress.XtraEditors.LabelControl labelControlBlfEmptyUser;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageBusyLampField;
        private DevExpress.XtraEditors.SimpleButton simpleButtonBlfSelectUser;
        private DevExpress.XtraEditors.LabelControl labelControlBlfNumber;
        private DevExpress.XtraEditors.LabelControl labelControlCallNumber;
        private DevExpress.XtraEditors.TextEdit textEditBlfUser;
        private DevExpress.XtraEditors.LabelControl labelControlUser;
        private System.Windows.Forms.Panel panelBlf;
        private DevExpress.XtraEditors.SimpleButton simpleButtonEmptyBlfSelectUser;
        private DevExpress.XtraEditors.SimpleButton simpleButtonBlfMultiSelectUser;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageBusyLampFieldMulti;
        private DevExpress.XtraGrid.GridControl gridControlBlf;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewBlf;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKeyName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCallNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSelectUser;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDelete;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageQuickDial;
        private DevExpress.XtraEditors.ButtonEdit buttonEditQuickDialNumber;
        private DevExpress.XtraEditors.LabelControl labelControlQuickDialNumber;
        private System.Windows.Forms.Panel panelQuickDial;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageForwardNumber;
        private System.Windows.Forms.Panel panelForwardNumber;
        private DevExpress.XtraGrid.GridControl gridControlForwardNumber;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewForwardNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnForwardNumberActivate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnForwardNumberIsGroup;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnForwardNumberCalled;
        private DevExpress.XtraEditors.LabelControl labelControlForwardNumber;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageForwardAll;
        private System.Windows.Forms.Panel panelForwardAll;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditCallForwardType;
        private DevExpress.XtraEditors.LabelControl labelControlCallForwardType;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageForwardToTarget;
        private System.Windows.Forms.Panel panelForwardToTarget;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditForwardCustomNumberToTarget;
        private DevExpress.XtraEditors.RadioGroup radioGroupForwardToTarget;
        private DevExpress.XtraEditors.LabelControl labelControlForwardToTarget;
        private DevExpress.XtraGrid.GridControl gridControlForwardNumberToTarget;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewForwardNumberToTarget;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnForwardNumberToTargetActivate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnForwardNumberToTargetIsGroup;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnForwardNumberToTargetCallNumber;
        private DevExpress.XtraEditors.LabelControl labelControlForwardNumberToTarget;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditForwardMailboxToTarget;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageGroupLogin;
        private System.Windows.Forms.Panel panelGroupLogOn;
        private DevExpress.XtraGrid.GridControl gridControlGroupLogOn;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewGroupLogOn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGroupLogOnActivate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGroupLogOnName;
        private DevExpress.XtraEditors.LabelControl labelControlGroupLogOn;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageDND;
        private System.Windows.Forms.Panel panelDND;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageCcbs;
        private System.Windows.Forms.Panel panelCcbs;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagePoEmpty;
        private System.Windows.Forms.Panel panelPoEmpty;
        private DevExpress.XtraEditors.LabelControl labelControlPoEmptyNumber;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSelectPoEmpty;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagePo;
        private System.Windows.Forms.Panel panelPo;
        private DevExpress.XtraEditors.TextEdit textEditPoNumber;
        private DevExpress.XtraEditors.LabelControl labelControlPoNumber;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSelectPo;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagePoMulti;
        private DevExpress.XtraGrid.GridControl gridControlPo;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPo;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPoName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPoNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPoSelectNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPoDelete;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSignalNumberEmpty;
        private System.Windows.Forms.Panel panelSignalNumberEmpty;
        private DevExpress.XtraEditors.LabelControl labelControlDisplayNumberEmpty;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSelectSignalNumberEmpty;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSignalNumber;
        private System.Windows.Forms.Panel panelSignalNumber;
        private DevExpress.XtraEditors.TextEdit textEditSignalNumber;
        private DevExpress.XtraEditors.LabelControl labelControlSignalNumber;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSelectSignalNumber;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSignalNumberMulti;
        private DevExpress.XtraGrid.GridControl gridControlSignalNumber;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSignalNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSignalNumberName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSignalNumberNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSignalNumberSelectNumber;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSignalNumberDelete;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageModuleActivation;
        private System.Windows.Forms.Panel panelModuleActivation;
        private DevExpress.XtraGrid.GridControl gridControlModuleActivation;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewModuleActivation;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnModuleActivate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnModuleName;
        private DevExpress.XtraEditors.LabelControl labelControlModuleActivation;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagePhoneContact;
        private System.Windows.Forms.Panel panelPhoneContact;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditPhoneContactFolder;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditPhoneContactView;
        private DevExpress.XtraEditors.LabelControl labelControlPhoneContactFolder;
        private DevExpress.XtraEditors.LabelControl labelControlPhoneContactView;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagePhoneCallList;
        private System.Windows.Forms.Panel panelPhoneMenuCallLists;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditPhoneCallLists;
        private DevExpress.XtraEditors.LabelControl labelControlPhoneCallList;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagePhoneDTMF;
        private System.Windows.Forms.Panel panelPhoneDTMF;
        private DevExpress.XtraEditors.TextEdit textEditPhoneDtmf;
        private DevExpress.XtraEditors.LabelControl labelControlPhoneDTMF;
        private DevExpress.XtraTab.XtraTabPage xtraTabPagePhoneUrl;
        private System.Windows.Forms.Panel panelPhoneURL;
        private DevExpress.XtraEditors.TextEdit textEditPhoneUrl;
        private DevExpress.XtraEditors.LabelControl labelControlPhoneUrl;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSeparator;
        private System.Windows.Forms.Panel panelSeparator;
    }
}
