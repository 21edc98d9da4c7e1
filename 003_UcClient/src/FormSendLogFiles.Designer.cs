namespace UcClient
{
    partial class FormSendLogFiles
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSendLogFiles));
            this.labelControlSupportCaseId = new DevExpress.XtraEditors.LabelControl();
            this.textEditSupportCase = new DevExpress.XtraEditors.TextEdit();
            this.labelControlComment = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonSubmit = new DevExpress.XtraEditors.SimpleButton();
            this.textEditComment = new DevExpress.XtraEditors.MemoEdit();
            this.labelControlHash = new DevExpress.XtraEditors.LabelControl();
            this.labelControlSupportPackage = new DevExpress.XtraEditors.LabelControl();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.labelControlProgress = new DevExpress.XtraEditors.LabelControl();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.labelControlHint = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.textEditSupportCase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControlSupportCaseId
            // 
            resources.ApplyResources(this.labelControlSupportCaseId, "labelControlSupportCaseId");
            this.labelControlSupportCaseId.Name = "labelControlSupportCaseId";
            // 
            // textEditSupportCase
            // 
            resources.ApplyResources(this.textEditSupportCase, "textEditSupportCase");
            this.textEditSupportCase.Name = "textEditSupportCase";
            this.textEditSupportCase.Properties.Mask.EditMask = resources.GetString("textEditSupportCase.Properties.Mask.EditMask");
            this.textEditSupportCase.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("textEditSupportCase.Properties.Mask.MaskType")));
            // 
            // labelControlComment
            // 
            resources.ApplyResources(this.labelControlComment, "labelControlComment");
            this.labelControlComment.Name = "labelControlComment";
            // 
            // simpleButtonSubmit
            // 
            resources.ApplyResources(this.simpleButtonSubmit, "simpleButtonSubmit");
            this.simpleButtonSubmit.Name = "simpleButtonSubmit";
            this.simpleButtonSubmit.Click += new System.EventHandler(this.simpleButtonSubmit_Click);
            // 
            // textEditComment
            // 
            resources.ApplyResources(this.textEditComment, "textEditComment");
            this.textEditComment.Name = "textEditComment";
            this.textEditComment.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // labelControlHash
            // 
            resources.ApplyResources(this.labelControlHash, "labelControlHash");
            this.labelControlHash.Name = "labelControlHash";
            // 
            // labelControlSupportPackage
            // 
            resources.ApplyResources(this.labelControlSupportPackage, "labelControlSupportPackage");
            this.labelControlSupportPackage.Name = "labelControlSupportPackage";
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // labelControlProgress
            // 
            resources.ApplyResources(this.labelControlProgress, "labelControlProgress");
            this.labelControlProgress.Name = "labelControlProgress";
            // 
            // simpleButtonCancel
            // 
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // labelControlHint
            // 
            resources.ApplyResources(this.labelControlHint, "labelControlHint");
            this.labelControlHint.Name = "labelControlHint";
            // 
            // FormSendLogFiles
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.Controls.Add(this.labelControlHint);
            this.Controls.Add(this.simpleButtonCancel);
            this.Controls.Add(this.labelControlProgress);
            this.Controls.Add(this.labelControlSupportPackage);
            this.Controls.Add(this.labelControlHash);
            this.Controls.Add(this.simpleButtonSubmit);
            this.Controls.Add(this.labelControlComment);
            this.Controls.Add(this.textEditSupportCase);
            this.Controls.Add(this.labelControlSupportCaseId);
            this.Controls.Add(this.textEditComment);
            this.Name = "FormSendLogFiles";
            ((System.ComponentModel.ISupportInitialize)(this.textEditSupportCase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControlSupportCaseId;
        private DevExpress.XtraEditors.TextEdit textEditSupportCase;
        private DevExpress.XtraEditors.LabelControl labelControlComment;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSubmit;
        private DevExpress.XtraEditors.MemoEdit textEditComment;
        private DevExpress.XtraEditors.LabelControl labelControlHash;
        private DevExpress.XtraEditors.LabelControl labelControlSupportPackage;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.LabelControl labelControlProgress;
        private DevExpress.XtraEditors.LabelControl labelControlHint;
    }
}
