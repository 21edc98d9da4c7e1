/*
 * Shows one redirection as a row made of an enable checkbox, an optional group icon, the called
 * number, an arrow label and the destination, and sends checkbox changes to the server. The owner
 * assigns Redirection, which fills the controls and stores the setting that the checkbox handler
 * later compares against and passes to SetRedirectSetting. ApplyCheckboxTextColor recolors the
 * labels and the group icon to match the checked state. CalculateLayout then places the controls
 * left to right from the checkbox's right edge, and the destination label takes whatever width
 * remains.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using UccAPI;

namespace UcClient
{
    // ReSharper disable once InconsistentNaming
    public class WidgetQabRedirectionItem : XtraUserControl, InterfaceWidget
    {
        // ReSharper disable once InconsistentNaming
        private readonly UccServerConnection _serverConnection;
        private readonly BarManager m_barManager;

        /// <summary>
        /// Becomes true once the user toggles the checkbox to a value that differs from the stored
        /// setting; the list widget scans for it before rebuilding its rows.
        /// </summary>
        internal bool CheckBoxStateChanged { get; set; }

        /// <summary>
        /// Null until Redirection is assigned, so ApplyCheckboxTextColor checks for null because
        /// Load may run first.
        /// </summary>
        private UccRedirectSetting m_redirectSetting;

        private System.ComponentModel.IContainer components = null;
        private CheckEdit checkboxRedirection;
        private LabelControl labelRedirectionDestination;
        private LabelControl labelControlArrow;
        private PictureBox pictureBoxGroup;
        private LabelControl labelControlCalledNumber;

        public WidgetQabRedirectionItem(UccServerConnection serverConnection, BarManager barManager)
        {
            _serverConnection = serverConnection;
            m_barManager = barManager;
            CheckBoxStateChanged = false;
            InitializeComponent();
        }

        private void WidgetRedirectionItem_Load(object sender, EventArgs e)
        {
            checkboxRedirection.ToolTip = UccUtils.GetString("TooltipEnableRedirection");
            ApplySkin();
        }

        public void ApplySkin()
        {
            var skinFormat = UccSkinManager.GetFormat("Default", "Default");
            labelControlArrow.Text = "à";
            // Rebuilds the arrow font at the skin's size and unit, replacing the designer's fixed
            // point size so the symbol scales with the skin.
            labelControlArrow.Appearance.Font = new Font("Wingdings", skinFormat.FontSize, skinFormat.FontUnit);
            // The child controls copy this control's back color, which the list sets to white on
            // each row just before calling ApplySkin.
            checkboxRedirection.BackColor = BackColor;
            labelControlCalledNumber.BackColor = BackColor;
            labelRedirectionDestination.BackColor = BackColor;
            labelControlArrow.BackColor = BackColor;
            ApplyCheckboxTextColor();
        }

        public int MaxWidthHorizontalLayout
        {
            get { return UccSkinManager.UpScale(220); }
        }

        public WidgetTypes WidgetType
        {
            get { return WidgetTypes.WidgetQabRedirectionItem; }
        }

        public void CalculateLayout()
        {
            // Example at a scale where UpScale returns its argument: the checkbox's right edge is
            // 0+20, so the icon sits at 25, and the called number starts at 41 with the icon
            // visible or at 25 without it.
            pictureBoxGroup.Location = new Point(checkboxRedirection.Right + UccSkinManager.UpScale(5), pictureBoxGroup.Top);
            labelControlCalledNumber.Location = new Point(pictureBoxGroup.Visible
                ? pictureBoxGroup.Right : checkboxRedirection.Right + UccSkinManager.UpScale(5), labelControlCalledNumber.Top);
            labelControlArrow.Location = new Point(labelControlCalledNumber.Location.X + labelControlCalledNumber.Width + UccSkinManager.UpScale(5), labelControlArrow.Location.Y);
            labelRedirectionDestination.Location = new Point(labelControlArrow.Location.X + labelControlArrow.Width + UccSkinManager.UpScale(5), labelRedirectionDestination.Location.Y);
            // The destination fills the rest of the row, and its AutoEllipsis setting cuts off
            // long text.
            labelRedirectionDestination.Width = Width - labelRedirectionDestination.Location.X;
        }

        public Image GetPanelIcon()
        {
            return null;
        }

        public string GetPanelTitle()
        {
            return "";
        }

        public UccRedirectSetting Redirection
        {
            get { return m_redirectSetting; }
            set
            {
                // The setting must be stored before Checked is set below, so that the
                // CheckedChanged handler sees matching values and returns without sending the
                // setting back to the server.
                m_redirectSetting = new UccRedirectSetting(value);
                labelControlCalledNumber.Text = m_redirectSetting.CalledNumber;
                checkboxRedirection.Checked = m_redirectSetting.IsEnabled;
                checkboxRedirection.ToolTip =
                    UccUtils.GetString((m_redirectSetting.IsGroupRedirect) ? "TooltipEnableRedirectionGroupNumber" : "TooltipEnableRedirection");
                pictureBoxGroup.Visible = m_redirectSetting.IsGroupRedirect;
                if (m_redirectSetting.IsGroupRedirect) {
                    var groupIconSize = UccSkinManager.UpScaleSize(16, 16);
                    // The group icon is drawn in the selected color when enabled and in gray
                    // otherwise, the same choice ApplyCheckboxTextColor makes on later toggles.
                    pictureBoxGroup.Image = (Image) UccSkinManager.RenderSvg("Redirections", "redirect_groupnumber.svg", groupIconSize,
                        m_redirectSetting.IsEnabled ? UccColors.UccFillColorSelected : UccColors.Gray);
                }
                // These starting positions leave room for the 16-pixel group icon; CalculateLayout
                // later recomputes the position from the icon's visibility.
                if (m_redirectSetting.IsGroupRedirect) {
                    labelControlCalledNumber.Location = UccSkinManager.UpScalePoint(42, 3);
                } else {
                    labelControlCalledNumber.Location = UccSkinManager.UpScalePoint(20, 3);
                }
                // A redirection with no destination cannot be toggled.
                checkboxRedirection.Enabled = !String.IsNullOrEmpty(m_redirectSetting.Destination);

                if (m_redirectSetting.DestinationType == UccRedirectSettingDestinationType.Phonenumber)
                {
                    labelRedirectionDestination.Text = m_redirectSetting.Destination;
                }
                else
                {
                    // Non-phone destinations are mailbox ids, shown by the first matching mailbox
                    // name; if none matches, the label keeps its earlier text.
                    foreach(UccMailbox mailbox in m_redirectSetting.Mailboxes)
                    {
                        if (mailbox.MailboxId == m_redirectSetting.Destination)
                        {
                            labelRedirectionDestination.Text = mailbox.MailboxName;
                            break;
                        }
                    }
                }
            }
        }

        private void checkboxRedirection_CheckedChanged(object sender, EventArgs e)
        {
            // Recolor on every change, including changes made by the Redirection setter.
            ApplyCheckboxTextColor();
            // When the checked state already equals the stored value, the change came from the
            // setter, so nothing is sent.
            if (checkboxRedirection.Checked == m_redirectSetting.IsEnabled) { return; }
            CheckBoxStateChanged = true;
            m_redirectSetting.IsEnabled = checkboxRedirection.Checked;
            _serverConnection.SetRedirectSetting(m_redirectSetting);
        }

        private void ApplyCheckboxTextColor()
        {
            // One color for every part of the row: selected color when checked, gray otherwise.
            var checkboxColor = UccSkinManager.GetColor(checkboxRedirection.Checked ? UccColors.UccFillColorSelected : UccColors.Gray);

            labelControlCalledNumber.ForeColor = checkboxColor;
            labelRedirectionDestination.ForeColor = checkboxColor;
            labelControlArrow.ForeColor = checkboxColor;
            checkboxRedirection.ForeColor = checkboxColor;

            // The group icon is re-rendered only for group redirects that have been assigned.
            if ((m_redirectSetting == null) || !m_redirectSetting.IsGroupRedirect) { return; }
            var groupIconSize = UccSkinManager.UpScaleSize(16, 16);
            pictureBoxGroup.Image = (Image) UccSkinManager.RenderSvg("Redirections", "redirect_groupnumber.svg", groupIconSize,
                (checkboxRedirection.Checked) ? UccColors.UccFillColorSelected : UccColors.Gray);
        }

        public void OnUccEvent(UccEventBase uccEvent)
        {
        }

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
            this.checkboxRedirection = new DevExpress.XtraEditors.CheckEdit();
            this.labelRedirectionDestination = new DevExpress.XtraEditors.LabelControl();
            this.labelControlArrow = new DevExpress.XtraEditors.LabelControl();
            this.pictureBoxGroup = new System.Windows.Forms.PictureBox();
            this.labelControlCalledNumber = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxRedirection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // checkboxRedirection
            // 
            this.checkboxRedirection.Location = new System.Drawing.Point(0, 1);
            this.checkboxRedirection.Name = "checkboxRedirection";
            this.checkboxRedirection.Properties.Caption = "";
            this.checkboxRedirection.Size = new System.Drawing.Size(20, 19);
            this.checkboxRedirection.TabIndex = 0;
            this.checkboxRedirection.CheckedChanged += new System.EventHandler(this.checkboxRedirection_CheckedChanged);
            // 
            // labelRedirectionDestination
            // 
            this.labelRedirectionDestination.AutoEllipsis = true;
            this.labelRedirectionDestination.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelRedirectionDestination.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.labelRedirectionDestination.Location = new System.Drawing.Point(73, 3);
            this.labelRedirectionDestination.Name = "labelRedirectionDestination";
            this.labelRedirectionDestination.Size = new System.Drawing.Size(54, 13);
            this.labelRedirectionDestination.TabIndex = 1;
            this.labelRedirectionDestination.Text = "Destination";
            // 
            // labelControlArrow
            // 
            this.labelControlArrow.Appearance.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.labelControlArrow.Appearance.Options.UseFont = true;
            this.labelControlArrow.Location = new System.Drawing.Point(56, 3);
            this.labelControlArrow.Name = "labelControlArrow";
            this.labelControlArrow.Size = new System.Drawing.Size(11, 12);
            this.labelControlArrow.TabIndex = 2;
            this.labelControlArrow.Text = "à";
            // 
            // pictureBoxGroup
            // 
            this.pictureBoxGroup.Location = new System.Drawing.Point(20, 1);
            this.pictureBoxGroup.Name = "pictureBoxGroup";
            this.pictureBoxGroup.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxGroup.TabIndex = 10;
            this.pictureBoxGroup.TabStop = false;
            // 
            // labelControlCalledNumber
            // 
            this.labelControlCalledNumber.Location = new System.Drawing.Point(42, 3);
            this.labelControlCalledNumber.Name = "labelControlCalledNumber";
            this.labelControlCalledNumber.Size = new System.Drawing.Size(12, 13);
            this.labelControlCalledNumber.TabIndex = 9;
            this.labelControlCalledNumber.Text = "42";
            // 
            // WidgetQabRedirectionItem
            // 
            this.DoubleBuffered = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxGroup);
            this.Controls.Add(this.labelControlCalledNumber);
            this.Controls.Add(this.labelControlArrow);
            this.Controls.Add(this.labelRedirectionDestination);
            this.Controls.Add(this.checkboxRedirection);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "WidgetQabRedirectionItem";
            this.Size = new System.Drawing.Size(160, 19);
            this.Load += new System.EventHandler(this.WidgetRedirectionItem_Load);
            ((System.ComponentModel.ISupportInitialize)(this.checkboxRedirection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGroup)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
