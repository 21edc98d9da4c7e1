/*
 * Shows one UccRedirectSetting as a table row and turns user edits into RedirectionChanged events.
 * Setting Redirection stores a copy and calls ShowRedirectionSettings, which fills the controls,
 * moves them left when the timeout box is hidden, loads the mailboxes and then sets which editors
 * are enabled. The check box, timeout, radio buttons, mailbox box and number field each compare
 * their value with the stored setting. On a difference they call
 * ValidateAndTriggerSaveChangedRedirections, which writes the entered values into that same stored
 * object and raises the event with it. A ContactSearchController can fill the number field, and
 * CleanUp must be called to detach and release it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using UccAPI;
using UccWrapper;
using DevExpress.XtraEditors.DXErrorProvider;
using System.Collections.Generic;

namespace UcClient
{
    /// <summary>
    /// Event data for RedirectionChanged; the constructor keeps the given reference as is.
    /// </summary>
    public class RedirectionChangedArgs : EventArgs
    {
        public RedirectionChangedArgs(UccRedirectSetting redirection)
        {
            this.Redirection = redirection;
        }
        public UccRedirectSetting Redirection { get; set; }
    }
    
    public class WidgetRedirectionItem : DevExpress.XtraEditors.XtraUserControl
    {
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly UccServerConnection _serverConnection;
        /// <summary>
        /// Null until Redirection is first set, and most handlers read it without a null check, so
        /// Redirection must be set before the user can edit the row. The handlers change this
        /// object in place.
        /// </summary>
        private UccRedirectSetting _redirectSetting;
        /// <summary>
        /// Chooses between the even-row and odd-row table background in ApplySkin.
        /// </summary>
        private bool m_evenRow = false;
        private ContactSearchController m_contactSearchController = null;
        private readonly DXErrorProvider m_dxErrorProvider;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelControlArrow;
        private DevExpress.XtraEditors.CheckEdit checkEditEnableRedirection;
        private DevExpress.XtraEditors.TextEdit textEditNumber;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditVoicemail;
        private DevExpress.XtraEditors.LabelControl labelControlCalledNumber;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditTimeout;
        private System.Windows.Forms.PictureBox pictureBoxGroup;
        private DevExpress.XtraEditors.CheckEdit radioButtonVoicemail;
        private DevExpress.XtraEditors.CheckEdit radioButtonNumber;
        
        /// <summary>
        /// Declared as a plain EventHandler but always raised with a RedirectionChangedArgs, so
        /// subscribers cast e to read the setting.
        /// </summary>
        internal event EventHandler RedirectionChanged;
        private UccSkinFormat m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
        private UccSkinFormat m_oddRowFormat = UccSkinManager.GetFormat("Tables",   "OddRow" );

        /// <summary>
        /// InitializeComponent must run first because the handlers and the controller use its
        /// controls. Giving both radio CheckEdits RadioGroupIndex 1 makes them mutually exclusive.
        /// barManager and formMain are only passed on to the controller.
        /// </summary>
        public WidgetRedirectionItem(UccServerConnection serverConnection, BarManager barManager, FormMain formMain, DXErrorProvider errorProvider)
        {
            InitializeComponent();

            _serverConnection = serverConnection;
            radioButtonVoicemail.Properties.RadioGroupIndex = 1;
            radioButtonNumber.Properties.RadioGroupIndex = 1;

            m_contactSearchController = new ContactSearchController(this, textEditNumber,
                                                                    serverConnection, formMain, barManager, errorProvider,
                                                                    ContactSearchUseCase.ContactSearchChoosePhoneNumber);
            m_contactSearchController.FunctionKeyPressEventHandler += new EventHandler(ctrl_FunctionKeyPressed);
            m_contactSearchController.MenuItemClickEventHandler += new EventHandler(ctrl_MenuItemClicked);
            m_dxErrorProvider = errorProvider;
        }

        /// <summary>
        /// Calling it twice is harmless: the first call sets the field to null and the second
        /// returns early. The new delegates are equal to the ones added in the constructor (same
        /// method, same target), so the -= calls remove them.
        /// </summary>
        internal void CleanUp()
        {
            if (m_contactSearchController == null)
                return;
            m_contactSearchController.FunctionKeyPressEventHandler -= new EventHandler(ctrl_FunctionKeyPressed);
            m_contactSearchController.MenuItemClickEventHandler -= new EventHandler(ctrl_MenuItemClicked);
            m_contactSearchController.Dispose();
            m_contactSearchController = null;
        }

        /// <summary>
        /// The setter does nothing when the incoming value IsEqual to the stored one. This avoids
        /// redrawing, including the left shift in ShowRedirectionSettings. Otherwise it stores a
        /// new UccRedirectSetting built from value rather than value itself.
        /// </summary>
        internal UccRedirectSetting Redirection
        {
            get { return _redirectSetting; }
            set
            {
                if (_redirectSetting != null && _redirectSetting.IsEqual(value))
                {
                    return;
                }

                _redirectSetting = new UccRedirectSetting(value);
                ShowRedirectionSettings();
            }
        }

        private void ShowRedirectionSettings()
        {
            checkEditEnableRedirection.ToolTip = UccUtils.GetString(this._redirectSetting.IsGroupRedirect ? "TooltipEnableRedirectionGroupNumber" : "TooltipEnableRedirection");
            radioButtonVoicemail.ToolTip = UccUtils.GetString("TooltipRedirectNumberToVoicemail");
            radioButtonNumber.ToolTip = UccUtils.GetString("TooltipRedirectNumberToEnteredNumber");

            // Setting Checked here fires the CheckedChanged handler, but that handler returns at
            // once because the new state equals IsEnabled.
            checkEditEnableRedirection.Checked = _redirectSetting.IsEnabled;
            // Without voicemail permission, a voicemail redirect is shown unchecked. The handler
            // is detached for that one assignment so this display-only change does not save
            // IsEnabled = false.
            if (!CheckIfVoicemailPermissionIsGranted())
            {
                if (_redirectSetting.DestinationType == UccRedirectSettingDestinationType.Voicemail)
                {
                    checkEditEnableRedirection.CheckedChanged -= new System.EventHandler(this.checkEditEnableRedirection_CheckedChanged);
                    checkEditEnableRedirection.Checked = false;
                    checkEditEnableRedirection.CheckedChanged += new System.EventHandler(this.checkEditEnableRedirection_CheckedChanged);
                }
                radioButtonVoicemail.Enabled = false;
            }
            labelControlCalledNumber.Text = _redirectSetting.CalledNumber;

            pictureBoxGroup.Visible = _redirectSetting.IsGroupRedirect;
            // The group icon is rendered at an upscaled 16 x 16 in the row's text colour, and only
            // for group redirects.
            Size size = UccSkinManager.UpScaleSize(16, 16, true);
            if (_redirectSetting.IsGroupRedirect)
            {
                pictureBoxGroup.Image = (System.Drawing.Image)UccSkinManager.RenderSvg("Redirections", "redirect_groupnumber.svg", size, this.ForeColor, false);
            }

            comboBoxEditTimeout.Visible = _redirectSetting.RedirectType == UccRedirectSettingType.Timeout;
            // A stored timeout of 0 is shown as "120", the last entry of the list. A stored 30
            // shows as "30".
            comboBoxEditTimeout.Text = _redirectSetting.Timeout != 0 ? _redirectSetting.Timeout.ToString() : "120";
            
			
            // With the timeout box hidden, the arrow and everything to its right move left by the
            // gap between the arrow and the timeout box. With the designer positions the gap is
            // 203 - 150 = 53, so the voicemail radio moves from 224 to 171 and the number field
            // from 390 to 337.
            if (!comboBoxEditTimeout.Visible)
            {
                int xOffset = labelControlArrow.Left - comboBoxEditTimeout.Left;
                labelControlArrow.Location = new Point(labelControlArrow.Left - xOffset, labelControlArrow.Top);
                radioButtonVoicemail.Location = new Point(radioButtonVoicemail.Left - xOffset, radioButtonVoicemail.Top);
                comboBoxEditVoicemail.Location = new Point(comboBoxEditVoicemail.Left - xOffset, comboBoxEditVoicemail.Top);
                radioButtonNumber.Location = new Point(radioButtonNumber.Left - xOffset, radioButtonNumber.Top);
                textEditNumber.Location = new Point(textEditNumber.Left - xOffset, textEditNumber.Top);
            }
            
            // Done after the shift so the number field reaches the right edge. With the designer
            // width of 533 and the field at 337, it becomes 196 wide.
            CalculateTextEditNumberWidth();

            // The mailbox list is rebuilt on each call. The dictionary maps MailboxId to mailbox
            // so the mailbox to preselect can be found by id. With duplicate ids both stay in the
            // list, but the later one is selected.
            comboBoxEditVoicemail.Properties.Items.Clear();
            Dictionary<string,UccMailbox> mailboxesDict = new Dictionary<string, UccMailbox>();
            foreach (UccMailbox mailbox in _redirectSetting.Mailboxes)
            {
                comboBoxEditVoicemail.Properties.Items.Add(mailbox);
                mailboxesDict[mailbox.MailboxId] = mailbox;
            }
            // The last number is shown even in voicemail mode, so switching to the number radio
            // brings it back.
            textEditNumber.Text = _redirectSetting.LastDestinationNumber;
            
            string selectedMailbox;
            // For a phone destination the mailbox box still preselects LastDestinationMailbox. For
            // voicemail, Destination holds the mailbox id, and the voicemail radio is checked only
            // when permission is granted.
            if(_redirectSetting.DestinationType == UccRedirectSettingDestinationType.Phonenumber)
            {
                radioButtonNumber.Checked = true;
                selectedMailbox = _redirectSetting.LastDestinationMailbox;
            }
            else {
                radioButtonVoicemail.Checked = CheckIfVoicemailPermissionIsGranted();
                selectedMailbox = _redirectSetting.Destination;
            }
            
            // An empty or unknown id leaves the mailbox selection as it was.
            if(!string.IsNullOrEmpty(selectedMailbox) && mailboxesDict.TryGetValue(selectedMailbox, out UccMailbox mailbox2Select))
            {
                comboBoxEditVoicemail.SelectedItem = mailbox2Select;
            }

            UpdateButtonStates();
        }

        private void CalculateTextEditNumberWidth()
        {
            textEditNumber.Width = this.Width - textEditNumber.Left;
        }

        private void WidgetRedirectionItem_Load(object sender, EventArgs e)
        {            
            ApplySkin();
            textEditNumber.Properties.NullValuePrompt = UccUtils.GetString("RedirectionsDestinationNumberNullvaluePrompt");
        }

        internal bool EvenRow
        {
            get { return m_evenRow; }
            set
            {
                m_evenRow = value;
                ApplySkin();
            }
        }

        internal void ApplySkin()
        {
            m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
            m_oddRowFormat  = UccSkinManager.GetFormat("Tables", "OddRow");

            BackColor = m_evenRow ? m_evenRowFormat.BackColor : m_oddRowFormat.BackColor;

            comboBoxEditTimeout.BackColor     = this.BackColor;
            comboBoxEditTimeout.BorderStyle   = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            comboBoxEditVoicemail.BackColor   = this.BackColor;
            comboBoxEditVoicemail.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            textEditNumber.BackColor          = this.BackColor;    
            textEditNumber.BorderStyle        = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        

        /// <summary>
        /// With permission, the voicemail radio is enabled only if at least one mailbox is listed.
        /// Without it, its enabled state is left as is: disabled by the designer and by
        /// ShowRedirectionSettings. Each editor is enabled only while its radio is checked.
        /// </summary>
        private void UpdateButtonStates()
        {
            if (CheckIfVoicemailPermissionIsGranted())
            {
                radioButtonVoicemail.Enabled = comboBoxEditVoicemail.Properties.Items.Count != 0;
            }
            comboBoxEditVoicemail.Enabled = radioButtonVoicemail.Checked;            
            textEditNumber.Enabled = radioButtonNumber.Checked;
        }

        /// <summary>
        /// Asked of the server connection on every call, not cached.
        /// </summary>
        private bool CheckIfVoicemailPermissionIsGranted()
        {
            return _serverConnection.IsPermissionGranted("voicemail");
        }

        /// <summary>
        /// Turning the redirect on with no destination is undone. Setting Checked back to false
        /// re-enters this handler, which returns at once because IsEnabled was false, so nothing is
        /// saved.
        /// </summary>
        private void checkEditEnableRedirection_CheckedChanged(object sender, EventArgs e)
        {
            bool newEnabledStatus = checkEditEnableRedirection.Checked;
            
            if (newEnabledStatus == _redirectSetting.IsEnabled)
                return;

            if (newEnabledStatus && !IsEnteredDestinationValid())
            {
                checkEditEnableRedirection.Checked = false;
                ShowErrorWhenDestinationPhoneNumberNotGiven();
                return;
            }

            ValidateAndTriggerSaveChangedRedirections();
        }

        private bool IsEnteredDestinationValid()
        {
            // The destination checked is the selected mailbox id in voicemail mode and the number
            // text otherwise.
            return !string.IsNullOrEmpty(radioButtonVoicemail.Checked ? GetSelectedMailboxId() : textEditNumber.Text);
        }
 
        private void comboBoxEditTimeout_SelectedValueChanged(object sender, EventArgs e)
        {
            if (GetTimeout() != _redirectSetting.Timeout)
            {
                ValidateAndTriggerSaveChangedRedirections();
            }
        }

        /// <summary>
        /// Text that does not parse gives 0, because TryParse sets ret to 0 on failure.
        /// </summary>
        private int GetTimeout()
        {
            int ret = 0;
            int.TryParse(comboBoxEditTimeout.Text, out ret);
            return ret;
        }

        private void radioButtonVoicemail_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
            // Nothing is saved while the chosen type matches the stored one.
            if(GetEnteredDestinationType() == _redirectSetting.DestinationType)
            {
                return;
            }
            // Switching to an empty number while the redirect is checked unchecks the box instead.
            // If the stored setting is enabled, the check box handler then runs the save path,
            // which stores IsEnabled = false.
            if (radioButtonNumber.Checked && !IsDestinationPhoneNumberGiven() && checkEditEnableRedirection.Checked)
            {
                checkEditEnableRedirection.Checked = false;
                return;
            }
            ValidateAndTriggerSaveChangedRedirections(); 
        }

        private void radioButtonNumber_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButtonStates();
            if (GetEnteredDestinationType() == _redirectSetting.DestinationType)
            {
                return;
            }
            // Same rule as the voicemail radio handler: an empty number while checked turns the
            // redirect off instead of saving the new type.
            if (radioButtonNumber.Checked && !IsDestinationPhoneNumberGiven() && checkEditEnableRedirection.Checked)
            {
                checkEditEnableRedirection.Checked = false;
                return;
            }
            ValidateAndTriggerSaveChangedRedirections(); 
        }

        private void comboBoxEditVoicemail_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In number mode a mailbox choice is not saved; it only counts once the voicemail
            // radio is chosen.
            if(_redirectSetting.DestinationType != UccRedirectSettingDestinationType.Voicemail)
            {
                return;
            }

            if(GetSelectedMailboxId()==_redirectSetting.Destination)
            {
                return;
            }

            ValidateAndTriggerSaveChangedRedirections();
        }

        /// <summary>
        /// Returns an empty string when nothing is selected or the item is not a UccMailbox.
        /// </summary>
        private string GetSelectedMailboxId()
        {
            string mailBoxId = string.Empty;
            if (comboBoxEditVoicemail.SelectedItem is UccMailbox selectedMailbox)
            {
                mailBoxId = selectedMailbox.MailboxId;
            }
            return mailBoxId;
        }

        /// <summary>
        /// Only in number mode. An empty number shows the warning, and the save step then stores
        /// nothing unless the stored type was voicemail.
        /// </summary>
        private void textEditNumber_Leave(object sender, EventArgs e)
        {
            if(!radioButtonNumber.Checked)
            {
                return;
            }
            ShowErrorWhenDestinationPhoneNumberNotGiven();
            ValidateAndTriggerSaveChangedRedirections();
        }

        private void textEditNumber_Enter(object sender, EventArgs e)
        {
            ShowErrorWhenDestinationPhoneNumberNotGiven();
        }

        /// <summary>
        /// Reads timeout, type and destination from the controls, not from the stored setting.
        /// </summary>
        private void ValidateAndTriggerSaveChangedRedirections()
        {
            int timeout = GetTimeout();
            UccRedirectSettingDestinationType settingsDestinationType = GetEnteredDestinationType();
            string destination = settingsDestinationType == UccRedirectSettingDestinationType.Voicemail?
                                 GetSelectedMailboxId() :
                                 textEditNumber.Text;

            ShowErrorWhenDestinationPhoneNumberNotGiven();
            // Switching from voicemail to an empty number stores only IsEnabled = false and raises
            // the event. The old type and destination stay in the setting.
            if (settingsDestinationType == UccRedirectSettingDestinationType.Phonenumber 
                   && _redirectSetting.DestinationType == UccRedirectSettingDestinationType.Voicemail
                   && string.IsNullOrEmpty(destination))
            { 
                _redirectSetting.IsEnabled = false;
                TriggerSaveChangedRedirections();
                return;
            }

            
            // In every other case an empty destination saves nothing and raises no event.
            if(string.IsNullOrEmpty(destination))
            {
                return;
            }
            
            _redirectSetting.IsEnabled = checkEditEnableRedirection.Checked;
            _redirectSetting.Timeout = timeout;
            _redirectSetting.DestinationType = settingsDestinationType;
            _redirectSetting.Destination = destination;

            TriggerSaveChangedRedirections();
        } 

        private void TriggerSaveChangedRedirections()
        {
            // Subscribers receive the widget's own setting object, not a copy.
            RedirectionChanged?.Invoke(this, new RedirectionChangedArgs(_redirectSetting));
        }
        
        private UccRedirectSettingDestinationType GetEnteredDestinationType()
        {
            return radioButtonVoicemail.Checked ? UccRedirectSettingDestinationType.Voicemail
                     : UccRedirectSettingDestinationType.Phonenumber;
        }
    

        /// <summary>
        /// The warning is set only when none is already shown; in every other case the field's
        /// error is cleared to None.
        /// </summary>
        private void ShowErrorWhenDestinationPhoneNumberNotGiven()
        {
            if(radioButtonNumber.Checked && !IsDestinationPhoneNumberGiven())
            {
                if(m_dxErrorProvider.GetErrorType(textEditNumber) == DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning)
                {
                    return;
                }
                m_dxErrorProvider.SetError(textEditNumber, UccUtils.GetString("MessageRedirectionMissingDestinationNumber"), DevExpress.XtraEditors.DXErrorProvider.ErrorType.Warning);
            }
            else
            {
                m_dxErrorProvider.SetErrorType(textEditNumber, DevExpress.XtraEditors.DXErrorProvider.ErrorType.None);
            }
        }

        private bool IsDestinationPhoneNumberGiven()
        {
            return !string.IsNullOrEmpty(textEditNumber.Text);
        }
        
        /// <summary>
        /// Escape clears the number field. The key is not marked handled, and nothing is saved
        /// until the field loses focus.
        /// </summary>
        private void textEditNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)    // Escape
            {
                textEditNumber.Text = String.Empty;
                return;
            }
        }

        #region ContactSearchController

        void ctrl_MenuItemClicked(object sender, EventArgs e)
        {
            // Missing event args, a missing item or an empty Tag leave the field unchanged.
            string tag = (string)(((e as ItemClickEventArgs))?.Item)?.Tag;
            if (string.IsNullOrEmpty(tag))
            {
                return;
            }

            textEditNumber.Text = tag;
        }

        /// <summary>
        /// Only a sender that is a WidgetBusyLampField with a function key is used. Chat keys give
        /// their Id. Other keys give the first non-empty of InternalPhone, Phone, Phone2,
        /// MobilePhone and HomePhone: with the first two empty and Phone2 "123", the field gets
        /// "123". The field is only filled here; saving happens on Leave.
        /// </summary>
        void ctrl_FunctionKeyPressed(object sender, EventArgs e)
        {
            UccFunctionKey functionKey = (sender as WidgetBusyLampField)?.FunctionKey;

            if (functionKey == null)
            {
                return;
            }

            string numberToDial;
            if (functionKey.KeyType == UccFunctionKeyType.Chat)
            {
                numberToDial = functionKey.Id;
            }
            else
            {
                numberToDial = functionKey.InternalPhone;

                if (string.IsNullOrEmpty(numberToDial))
                {
                    numberToDial = functionKey.Phone;
                    if (string.IsNullOrEmpty(numberToDial))
                    {
                        numberToDial = functionKey.Phone2;
                        if (string.IsNullOrEmpty(numberToDial))
                        {
                            numberToDial = functionKey.MobilePhone;
                            if (string.IsNullOrEmpty(numberToDial))
                            {
                                numberToDial = functionKey.HomePhone;
                            }
                        }
                    }
                }
            }
            if(string.IsNullOrEmpty(numberToDial))
            {
                return;
            }
            textEditNumber.Text = numberToDial; 
        }

        #endregion 

        /// <summary>
        /// Releases only the designer container; the contact search controller is released by
        /// CleanUp, not here.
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

        /// <summary>
        /// Designer layout: all edit handlers are connected here, and the voicemail radio starts
        /// disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelControlArrow = new DevExpress.XtraEditors.LabelControl();
            this.checkEditEnableRedirection = new DevExpress.XtraEditors.CheckEdit();
            this.textEditNumber = new DevExpress.XtraEditors.TextEdit();
            this.comboBoxEditVoicemail = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControlCalledNumber = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEditTimeout = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pictureBoxGroup = new System.Windows.Forms.PictureBox();
            this.radioButtonVoicemail = new DevExpress.XtraEditors.CheckEdit();
            this.radioButtonNumber = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditEnableRedirection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditVoicemail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonVoicemail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonNumber.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControlArrow
            // 
            this.labelControlArrow.Appearance.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.labelControlArrow.Appearance.Options.UseFont = true;
            this.labelControlArrow.Location = new System.Drawing.Point(203, 7);
            this.labelControlArrow.Name = "labelControlArrow";
            this.labelControlArrow.Size = new System.Drawing.Size(11, 12);
            this.labelControlArrow.TabIndex = 1;
            this.labelControlArrow.Text = "à";
            // 
            // checkEditEnableRedirection
            // 
            this.checkEditEnableRedirection.Location = new System.Drawing.Point(3, 5);
            this.checkEditEnableRedirection.Name = "checkEditEnableRedirection";
            this.checkEditEnableRedirection.Properties.Caption = "";
            this.checkEditEnableRedirection.Size = new System.Drawing.Size(20, 20);
            this.checkEditEnableRedirection.TabIndex = 1;
            this.checkEditEnableRedirection.CheckedChanged += new System.EventHandler(this.checkEditEnableRedirection_CheckedChanged);
            // 
            // textEditNumber
            // 
            this.textEditNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textEditNumber.Location = new System.Drawing.Point(390, 4);
            this.textEditNumber.Name = "textEditNumber";
            this.textEditNumber.Properties.NullValuePrompt = "Number";
            this.textEditNumber.Size = new System.Drawing.Size(139, 20);
            this.textEditNumber.TabIndex = 6;
            this.textEditNumber.Enter += new System.EventHandler(this.textEditNumber_Enter);
            this.textEditNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textEditNumber_KeyPress);
            this.textEditNumber.Leave += new System.EventHandler(this.textEditNumber_Leave);
            // 
            // comboBoxEditVoicemail
            // 
            this.comboBoxEditVoicemail.Location = new System.Drawing.Point(243, 5);
            this.comboBoxEditVoicemail.Name = "comboBoxEditVoicemail";
            this.comboBoxEditVoicemail.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditVoicemail.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditVoicemail.Size = new System.Drawing.Size(123, 20);
            this.comboBoxEditVoicemail.TabIndex = 5;
            this.comboBoxEditVoicemail.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditVoicemail_SelectedIndexChanged);
            // 
            // labelControlCalledNumber
            // 
            this.labelControlCalledNumber.Location = new System.Drawing.Point(40, 7);
            this.labelControlCalledNumber.Name = "labelControlCalledNumber";
            this.labelControlCalledNumber.Size = new System.Drawing.Size(63, 13);
            this.labelControlCalledNumber.TabIndex = 6;
            this.labelControlCalledNumber.Text = "labelControl1";
            // 
            // comboBoxEditTimeout
            // 
            this.comboBoxEditTimeout.EditValue = "120";
            this.comboBoxEditTimeout.Location = new System.Drawing.Point(150, 5);
            this.comboBoxEditTimeout.Name = "comboBoxEditTimeout";
            this.comboBoxEditTimeout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditTimeout.Properties.DropDownRows = 10;
            this.comboBoxEditTimeout.Properties.ImmediatePopup = true;
            this.comboBoxEditTimeout.Properties.Items.AddRange(new object[] {
            "5",
            "10",
            "15",
            "20",
            "25",
            "30",
            "45",
            "60",
            "90",
            "120"});
            this.comboBoxEditTimeout.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditTimeout.Size = new System.Drawing.Size(44, 20);
            this.comboBoxEditTimeout.TabIndex = 2;
            this.comboBoxEditTimeout.SelectedValueChanged += new System.EventHandler(this.comboBoxEditTimeout_SelectedValueChanged);
            // 
            // pictureBoxGroup
            // 
            this.pictureBoxGroup.Location = new System.Drawing.Point(23, 6);
            this.pictureBoxGroup.Name = "pictureBoxGroup";
            this.pictureBoxGroup.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxGroup.TabIndex = 8;
            this.pictureBoxGroup.TabStop = false;
            // 
            // radioButtonVoicemail
            // 
            this.radioButtonVoicemail.Location = new System.Drawing.Point(224, 5);
            this.radioButtonVoicemail.Name = "radioButtonVoicemail";
            this.radioButtonVoicemail.Properties.Caption = "";
            this.radioButtonVoicemail.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioButtonVoicemail.Size = new System.Drawing.Size(18, 20);
            this.radioButtonVoicemail.TabIndex = 4;
            this.radioButtonVoicemail.Enabled = false;
            this.radioButtonVoicemail.CheckedChanged += new System.EventHandler(this.radioButtonVoicemail_CheckedChanged);
            // 
            // radioButtonNumber
            // 
            this.radioButtonNumber.Location = new System.Drawing.Point(371, 5);
            this.radioButtonNumber.Name = "radioButtonNumber";
            this.radioButtonNumber.Properties.Caption = "";
            this.radioButtonNumber.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioButtonNumber.Size = new System.Drawing.Size(18, 20);
            this.radioButtonNumber.TabIndex = 4;
            this.radioButtonNumber.CheckedChanged += new System.EventHandler(this.radioButtonNumber_CheckedChanged);
            // 
            // WidgetRedirectionItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioButtonNumber);
            this.Controls.Add(this.radioButtonVoicemail);
            this.Controls.Add(this.pictureBoxGroup);
            this.Controls.Add(this.labelControlCalledNumber);
            this.Controls.Add(this.comboBoxEditVoicemail);
            this.Controls.Add(this.textEditNumber);
            this.Controls.Add(this.checkEditEnableRedirection);
            this.Controls.Add(this.labelControlArrow);
            this.Controls.Add(this.comboBoxEditTimeout);
            this.Name = "WidgetRedirectionItem";
            this.Size = new System.Drawing.Size(533, 25);
            this.Load += new System.EventHandler(this.WidgetRedirectionItem_Load);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditEnableRedirection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditVoicemail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditTimeout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonVoicemail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonNumber.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        
    }
}
