namespace UcClient
{
    partial class FormCallResponseUrlEdit
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCallResponseUrlEdit));
            this.textEditFavoriteName = new DevExpress.XtraEditors.TextEdit();
            this.labelControlName = new DevExpress.XtraEditors.LabelControl();
            this.labelControlFavoriteUrl = new DevExpress.XtraEditors.LabelControl();
            this.textEditUrl = new DevExpress.XtraEditors.TextEdit();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonInsertCallerId = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditCallmenu = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditExternalBrowser = new DevExpress.XtraEditors.CheckEdit();
            this.labelControlCallerIdFilter = new DevExpress.XtraEditors.LabelControl();
            this.textEditCallerIdFilter = new DevExpress.XtraEditors.TextEdit();
            this.labelControlCallerIdHint = new DevExpress.XtraEditors.LabelControl();
            this.labelControlCallDirection = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditDirection = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEditCallState = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControlCallState = new DevExpress.XtraEditors.LabelControl();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.labelControlStartUrl = new DevExpress.XtraEditors.LabelControl();
            this.textEditDefaultUrl = new DevExpress.XtraEditors.TextEdit();
            this.simpleButtonCallerIdNational = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonCallerIdCanonical = new DevExpress.XtraEditors.SimpleButton();
            this.checkEditSuppressScriptErrors = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditClosePanelAfterCall = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditShowInBrowserPanel = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditExecuteUrl = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditRunCommandLine = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditRunExeHidden = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditAllowNavigation = new DevExpress.XtraEditors.CheckEdit();
            this.checkEditUseChromium = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditFavoriteName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCallmenu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditExternalBrowser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditCallerIdFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditDirection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditCallState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDefaultUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSuppressScriptErrors.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditClosePanelAfterCall.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditShowInBrowserPanel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditExecuteUrl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditRunCommandLine.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditRunExeHidden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllowNavigation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseChromium.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textEditFavoriteName
            // 
            resources.ApplyResources(this.textEditFavoriteName, "textEditFavoriteName");
            this.textEditFavoriteName.Name = "textEditFavoriteName";
            // 
            // labelControlName
            // 
            resources.ApplyResources(this.labelControlName, "labelControlName");
            this.labelControlName.Name = "labelControlName";
            // 
            // labelControlFavoriteUrl
            // 
            resources.ApplyResources(this.labelControlFavoriteUrl, "labelControlFavoriteUrl");
            this.labelControlFavoriteUrl.Name = "labelControlFavoriteUrl";
            // 
            // textEditUrl
            // 
            resources.ApplyResources(this.textEditUrl, "textEditUrl");
            this.textEditUrl.Name = "textEditUrl";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // simpleButtonInsertCallerId
            // 
            resources.ApplyResources(this.simpleButtonInsertCallerId, "simpleButtonInsertCallerId");
            this.simpleButtonInsertCallerId.Name = "simpleButtonInsertCallerId";
            this.simpleButtonInsertCallerId.Click += new System.EventHandler(this.simpleButtonInsertCallerId_Click);
            // 
            // checkEditCallmenu
            // 
            resources.ApplyResources(this.checkEditCallmenu, "checkEditCallmenu");
            this.checkEditCallmenu.Name = "checkEditCallmenu";
            this.checkEditCallmenu.Properties.Caption = resources.GetString("checkEditCallmenu.Properties.Caption");
            // 
            // checkEditExternalBrowser
            // 
            resources.ApplyResources(this.checkEditExternalBrowser, "checkEditExternalBrowser");
            this.checkEditExternalBrowser.Name = "checkEditExternalBrowser";
            this.checkEditExternalBrowser.Properties.Caption = resources.GetString("checkEditExternalBrowser.Properties.Caption");
            this.checkEditExternalBrowser.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditExternalBrowser.Properties.RadioGroupIndex = 1;
            this.checkEditExternalBrowser.TabStop = false;
            // 
            // labelControlCallerIdFilter
            // 
            resources.ApplyResources(this.labelControlCallerIdFilter, "labelControlCallerIdFilter");
            this.labelControlCallerIdFilter.Name = "labelControlCallerIdFilter";
            // 
            // textEditCallerIdFilter
            // 
            resources.ApplyResources(this.textEditCallerIdFilter, "textEditCallerIdFilter");
            this.textEditCallerIdFilter.Name = "textEditCallerIdFilter";
            // 
            // labelControlCallerIdHint
            // 
            resources.ApplyResources(this.labelControlCallerIdHint, "labelControlCallerIdHint");
            this.labelControlCallerIdHint.Name = "labelControlCallerIdHint";
            // 
            // labelControlCallDirection
            // 
            resources.ApplyResources(this.labelControlCallDirection, "labelControlCallDirection");
            this.labelControlCallDirection.Name = "labelControlCallDirection";
            // 
            // comboBoxEditDirection
            // 
            resources.ApplyResources(this.comboBoxEditDirection, "comboBoxEditDirection");
            this.comboBoxEditDirection.Name = "comboBoxEditDirection";
            this.comboBoxEditDirection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditDirection.Properties.Buttons"))))});
            this.comboBoxEditDirection.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // comboBoxEditCallState
            // 
            resources.ApplyResources(this.comboBoxEditCallState, "comboBoxEditCallState");
            this.comboBoxEditCallState.Name = "comboBoxEditCallState";
            this.comboBoxEditCallState.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditCallState.Properties.Buttons"))))});
            this.comboBoxEditCallState.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEditCallState.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditCallState_SelectedIndexChanged);
            // 
            // labelControlCallState
            // 
            resources.ApplyResources(this.labelControlCallState, "labelControlCallState");
            this.labelControlCallState.Name = "labelControlCallState";
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // labelControlStartUrl
            // 
            resources.ApplyResources(this.labelControlStartUrl, "labelControlStartUrl");
            this.labelControlStartUrl.Name = "labelControlStartUrl";
            // 
            // textEditDefaultUrl
            // 
            resources.ApplyResources(this.textEditDefaultUrl, "textEditDefaultUrl");
            this.textEditDefaultUrl.Name = "textEditDefaultUrl";
            // 
            // simpleButtonCallerIdNational
            // 
            resources.ApplyResources(this.simpleButtonCallerIdNational, "simpleButtonCallerIdNational");
            this.simpleButtonCallerIdNational.Name = "simpleButtonCallerIdNational";
            this.simpleButtonCallerIdNational.Click += new System.EventHandler(this.simpleButtonCallerIdNational_Click);
            // 
            // simpleButtonCallerIdCanonical
            // 
            resources.ApplyResources(this.simpleButtonCallerIdCanonical, "simpleButtonCallerIdCanonical");
            this.simpleButtonCallerIdCanonical.Name = "simpleButtonCallerIdCanonical";
            this.simpleButtonCallerIdCanonical.Click += new System.EventHandler(this.simpleButtonCallerIdCanonical_Click);
            // 
            // checkEditSuppressScriptErrors
            // 
            resources.ApplyResources(this.checkEditSuppressScriptErrors, "checkEditSuppressScriptErrors");
            this.checkEditSuppressScriptErrors.Name = "checkEditSuppressScriptErrors";
            this.checkEditSuppressScriptErrors.Properties.Caption = resources.GetString("checkEditSuppressScriptErrors.Properties.Caption");
            // 
            // checkEditClosePanelAfterCall
            // 
            resources.ApplyResources(this.checkEditClosePanelAfterCall, "checkEditClosePanelAfterCall");
            this.checkEditClosePanelAfterCall.Name = "checkEditClosePanelAfterCall";
            this.checkEditClosePanelAfterCall.Properties.Caption = resources.GetString("checkEditClosePanelAfterCall.Properties.Caption");
            // 
            // checkEditShowInBrowserPanel
            // 
            resources.ApplyResources(this.checkEditShowInBrowserPanel, "checkEditShowInBrowserPanel");
            this.checkEditShowInBrowserPanel.Name = "checkEditShowInBrowserPanel";
            this.checkEditShowInBrowserPanel.Properties.Caption = resources.GetString("checkEditShowInBrowserPanel.Properties.Caption");
            this.checkEditShowInBrowserPanel.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditShowInBrowserPanel.Properties.RadioGroupIndex = 1;
            this.checkEditShowInBrowserPanel.TabStop = false;
            this.checkEditShowInBrowserPanel.CheckedChanged += new System.EventHandler(this.checkEditShowInBrowserPanel_CheckedChanged);
            // 
            // checkEditExecuteUrl
            // 
            resources.ApplyResources(this.checkEditExecuteUrl, "checkEditExecuteUrl");
            this.checkEditExecuteUrl.Name = "checkEditExecuteUrl";
            this.checkEditExecuteUrl.Properties.Caption = resources.GetString("checkEditExecuteUrl.Properties.Caption");
            this.checkEditExecuteUrl.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditExecuteUrl.Properties.RadioGroupIndex = 1;
            this.checkEditExecuteUrl.TabStop = false;
            // 
            // checkEditRunCommandLine
            // 
            resources.ApplyResources(this.checkEditRunCommandLine, "checkEditRunCommandLine");
            this.checkEditRunCommandLine.Name = "checkEditRunCommandLine";
            this.checkEditRunCommandLine.Properties.Caption = resources.GetString("checkEditRunCommandLine.Properties.Caption");
            this.checkEditRunCommandLine.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.checkEditRunCommandLine.Properties.RadioGroupIndex = 1;
            this.checkEditRunCommandLine.TabStop = false;
            this.checkEditRunCommandLine.CheckedChanged += new System.EventHandler(this.checkEditRunCommandLine_CheckedChanged);
            // 
            // checkEditRunExeHidden
            // 
            resources.ApplyResources(this.checkEditRunExeHidden, "checkEditRunExeHidden");
            this.checkEditRunExeHidden.Name = "checkEditRunExeHidden";
            this.checkEditRunExeHidden.Properties.Caption = resources.GetString("checkEditRunExeHidden.Properties.Caption");
            // 
            // checkEditAllowNavigation
            // 
            resources.ApplyResources(this.checkEditAllowNavigation, "checkEditAllowNavigation");
            this.checkEditAllowNavigation.Name = "checkEditAllowNavigation";
            this.checkEditAllowNavigation.Properties.Caption = resources.GetString("checkEditAllowNavigation.Properties.Caption");
            // 
            // checkEditUseChromium
            // 
            resources.ApplyResources(this.checkEditUseChromium, "checkEditUseChromium");
            this.checkEditUseChromium.Name = "checkEditUseChromium";
            this.checkEditUseChromium.Properties.Caption = resources.GetString("checkEditUseChromium.Properties.Caption");
            // 
            // FormCallResponseUrlEdit
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.Controls.Add(this.checkEditUseChromium);
            this.Controls.Add(this.checkEditAllowNavigation);
            this.Controls.Add(this.checkEditRunExeHidden);
            this.Controls.Add(this.checkEditRunCommandLine);
            this.Controls.Add(this.checkEditExecuteUrl);
            this.Controls.Add(this.checkEditShowInBrowserPanel);
            this.Controls.Add(this.checkEditClosePanelAfterCall);
            this.Controls.Add(this.checkEditSuppressScriptErrors);
            this.Controls.Add(this.simpleButtonCallerIdCanonical);
            this.Controls.Add(this.simpleButtonCallerIdNational);
            this.Controls.Add(this.textEditDefaultUrl);
            this.Controls.Add(this.labelControlStartUrl);
            this.Controls.Add(this.labelControlCallState);
            this.Controls.Add(this.comboBoxEditCallState);
            this.Controls.Add(this.comboBoxEditDirection);
            this.Controls.Add(this.labelControlCallDirection);
            this.Controls.Add(this.labelControlCallerIdHint);
            this.Controls.Add(this.textEditCallerIdFilter);
            this.Controls.Add(this.labelControlCallerIdFilter);
            this.Controls.Add(this.checkEditExternalBrowser);
            this.Controls.Add(this.checkEditCallmenu);
            this.Controls.Add(this.simpleButtonInsertCallerId);
            this.Controls.Add(this.textEditFavoriteName);
            this.Controls.Add(this.labelControlName);
            this.Controls.Add(this.labelControlFavoriteUrl);
            this.Controls.Add(this.textEditUrl);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.simpleButtonCancel);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("FormCallResponseUrlEdit.IconOptions.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCallResponseUrlEdit";
            this.Load += new System.EventHandler(this.FormCallResponseUrlEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textEditFavoriteName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditCallmenu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditExternalBrowser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditCallerIdFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditDirection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditCallState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditDefaultUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSuppressScriptErrors.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditClosePanelAfterCall.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditShowInBrowserPanel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditExecuteUrl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditRunCommandLine.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditRunExeHidden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditAllowNavigation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseChromium.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DevExpress.XtraEditors.TextEdit textEditFavoriteName;
        private DevExpress.XtraEditors.LabelControl labelControlName;
        private DevExpress.XtraEditors.LabelControl labelControlFavoriteUrl;
        private DevExpress.XtraEditors.TextEdit textEditUrl;
        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonInsertCallerId;
        private DevExpress.XtraEditors.CheckEdit checkEditCallmenu;
        private DevExpress.XtraEditors.CheckEdit checkEditExternalBrowser;
        private DevExpress.XtraEditors.LabelControl labelControlCallerIdFilter;
        private DevExpress.XtraEditors.TextEdit textEditCallerIdFilter;
        private DevExpress.XtraEditors.LabelControl labelControlCallerIdHint;
        private DevExpress.XtraEditors.LabelControl labelControlCallDirection;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditDirection;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditCallState;
        private DevExpress.XtraEditors.LabelControl labelControlCallState;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private DevExpress.XtraEditors.TextEdit textEditDefaultUrl;
        private DevExpress.XtraEditors.LabelControl labelControlStartUrl;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCallerIdCanonical;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCallerIdNational;
        private DevExpress.XtraEditors.CheckEdit checkEditSuppressScriptErrors;
        private DevExpress.XtraEditors.CheckEdit checkEditClosePanelAfterCall;
        private DevExpress.XtraEditors.CheckEdit checkEditShowInBrowserPanel;
        private DevExpress.XtraEditors.CheckEdit checkEditRunCommandLine;
        private DevExpress.XtraEditors.CheckEdit checkEditExecuteUrl;
        private DevExpress.XtraEditors.CheckEdit checkEditRunExeHidden;
        private DevExpress.XtraEditors.CheckEdit checkEditAllowNavigation;
        private DevExpress.XtraEditors.CheckEdit checkEditUseChromium;
    }
}
