/*
 * Modal dialog that asks for a fax destination and leaves the canonical number in FaxNumber when
 * it closes with OK. The text box is wired to a ContactSearchController, whose function-key and
 * menu callbacks copy a fax number from the chosen contact into the box. When the printer supplied
 * an existing PDF, Load first tries to read a number marked with @@ in the printer's text file. If
 * one is found and FaxCommitRequired is off, Load sends at once without user input. Every send
 * goes through SendFaxAndCloseDialog, which validates and cleans the box's text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using NLog;
using UccAPI;
using UcClient.Properties;

namespace UcClient
{
    public class FormEnterFaxDestination : XtraForm
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Matches a number between @@ markers: an optional leading plus, then characters such as
        /// digits, brackets, spaces, dashes, dots and slashes; for "@@+49 (30) 123-45@@" group 1 is
        /// "+49 (30) 123-45".
        /// </summary>
        private const string NumberPattern = @"\@\@(\+?[\d\(\) -\./]+)\@\@";
        private static readonly Regex m_numberRegex = new Regex(NumberPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private readonly UccServerConnection m_serverConnection;
        private readonly FormMain m_mainForm;
        /// <summary>
        /// Set by the caller before showing to prefill the box; after an OK result it holds the
        /// cleaned number.
        /// </summary>
        public string FaxNumber;
        public string TextFileFromPrinter;
        public List<string> PdfFilesFromPrinter;
        public string FaxPhoneNumberFromPrinter;
        private readonly ContactSearchController m_contactSearchController;

        private IContainer components;
        private LabelControl labelControlFaxNumber;
        private MyCustomTextEdit textEditFaxNumber;
        private SimpleButton simpleButtonSend;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;

        public FormEnterFaxDestination(UccServerConnection serverConnection, BarManager barManager, FormMain formMain)
        {
            FaxNumber = "";
            m_serverConnection = serverConnection;
            m_mainForm = formMain;
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);

            m_contactSearchController = new ContactSearchController(this, textEditFaxNumber, m_serverConnection, m_mainForm, barManager, dxErrorProvider, ContactSearchUseCase.ContactSearchChooseFaxNumber)
            {
                FunctionKeyPressEventHandler = ctrl_FunctionKeyPressed,
                MenuItemClickEventHandler = ctrl_MenuItemClicked
            };

            Disposed += FormEnterFaxDestination_Disposed;
        }

        /// <summary>
        /// Unsubscribes itself so it runs once, then releases the search controller created in the
        /// constructor.
        /// </summary>
        private void FormEnterFaxDestination_Disposed(object sender, EventArgs e)
        {
            Disposed -= FormEnterFaxDestination_Disposed;
            m_contactSearchController.Dispose();
            DestroyHandle();
        }

        private void FormEnterFaxDestination_Load(object sender, EventArgs e)
        {
            // initialize placholder text. This cannot be done in designer!
            textEditFaxNumber.Properties.NullValuePrompt = UccUtils.GetString("DisplayMessageEnterNameOrNumber");
            textEditFaxNumber.Properties.NullValuePromptShowForEmptyValue = true;
            textEditFaxNumber.Properties.NullValuePromptAlwaysVisible = true;
            // Prefills whatever number the caller put in FaxNumber.
            textEditFaxNumber.Text = FaxNumber;

            // Detection runs only when the printer produced at least one PDF and the first one
            // exists on disk.
            if (PdfFilesFromPrinter != null && PdfFilesFromPrinter.Count > 0 && File.Exists(PdfFilesFromPrinter[0]))
            {
                DetectFaxNumber();
                // Copies the detected number, or the unchanged preset, back into the box.
                textEditFaxNumber.Text = FaxNumber;
                if (!string.IsNullOrEmpty(FaxNumber) && !Settings.Default.FaxCommitRequired)
                {
                    // With a number known and no confirmation required, the fax is sent without
                    // waiting for the user.
                    SendFaxAndCloseDialog();
                }
            }

            m_mainForm.TriggerFakeHotkeyForSetForegroundWindow(Handle);
        }

        private void simpleButtonSend_Click(object sender, EventArgs e)
        {
            SendFaxAndCloseDialog();
        }

        private void SendFaxAndCloseDialog()
        {
            dxErrorProvider.ClearErrors();
            // An empty box is flagged on the field and the dialog stays open.
            if (string.IsNullOrEmpty(textEditFaxNumber.Text))
            {
                dxErrorProvider.SetError(textEditFaxNumber, UccUtils.GetString("MessageFieldRequired"),
                    DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                return;
            }

            m_logger.Trace("User input: " + textEditFaxNumber.Text);
            FaxNumber = m_serverConnection.PhoneClient.CleanAndFixDialstring(textEditFaxNumber.Text,
                UccPhoneNumberSource.IsUserInput);
            m_logger.Trace("Canonical number: " + FaxNumber);

            // Cleaning can reduce non-empty input to nothing, which gets its own error.
            if (string.IsNullOrEmpty(FaxNumber))
            {
                dxErrorProvider.SetError(textEditFaxNumber, UccUtils.GetString("MessageFaxNumberRequired"),
                    DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
                return;
            }

            // Setting DialogResult closes the modal dialog with OK; FaxNumber now holds the
            // cleaned number.
            DialogResult = DialogResult.OK;
        }

        private void DetectFaxNumber()
        {
            // Guards in order: parsing enabled, no number supplied by the caller, a text file path
            // given and present on disk.
            if (!Settings.Default.FaxParseNumber)
            {
                return;
            }
            if (!string.IsNullOrEmpty(FaxNumber))
            {
                // Don't parse our TextFile if we already have the number.
                return;
            }

            if (string.IsNullOrEmpty(TextFileFromPrinter))
            {
                return;
            }

            if (!File.Exists(TextFileFromPrinter))
            {
                return;
            }

            m_logger.Trace("DetermineFaxNumberFromFile: Trying to determine number from fax text file.");

            FaxNumber = FindFirstNumberInFile(TextFileFromPrinter);

            m_logger.Trace("DetermineFaxNumberFromFile: Number retrieved from file: " + FaxNumber);

            if (string.IsNullOrEmpty(FaxNumber))
            {
                return;
            }

            // A number from the file is cleaned the same way as typed input.
            FaxNumber = m_serverConnection.PhoneClient.CleanAndFixDialstring(FaxNumber,
                UccPhoneNumberSource.IsUserInput);

            m_logger.Trace("DetermineFaxNumberFromFile: Canonical number: " + FaxNumber);
        }

        private bool ShouldObtainNumberConfirmationFromUser()
        {
            // True when the user must confirm or no number is known.
            return Settings.Default.FaxCommitRequired || (string.IsNullOrEmpty(FaxNumber));
        }

        public string FindFirstNumberInFile(string filePath)
        {
            // Reads the whole file and returns group 1 of the first match, without the @@ markers;
            // returns null when nothing matches or reading fails, the failure being logged.
            try
            {
                var sr = new StreamReader(filePath);
                string fileContents = sr.ReadToEnd();
                sr.Close();
                Match m = m_numberRegex.Match(fileContents);
                if (m.Success)
                {
                    return m.Groups[1].Value;
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("FindFirstNumberInFile: Error while parsing file " + filePath + " for number", ex);
            }

            return null;
        }

        private void ctrl_MenuItemClicked(object sender, EventArgs e)
        {
            BarButtonItem clickedItem = (e as ItemClickEventArgs)?.Item as BarButtonItem;
            if (clickedItem == null)
                return;

            // Menu items carry their phone number in Tag; items without one leave the box
            // unchanged.
            string phoneNumber = (string)clickedItem.Tag;
            if (string.IsNullOrEmpty(phoneNumber))
                return;

            textEditFaxNumber.Text = phoneNumber;
        }

        private void ctrl_FunctionKeyPressed(object sender, EventArgs e)
        {
            UccFunctionKey key = (sender as WidgetBusyLampField)?.FunctionKey;
            if (key == null)
                return;

            // Falls back from Fax to HomeFax to OtherFax and leaves the box alone when all three
            // are empty.
            string phoneNumber = key.Fax;
            if (string.IsNullOrEmpty(phoneNumber))
            {
                phoneNumber = key.HomeFax;
                if (string.IsNullOrEmpty(phoneNumber))
                {
                    phoneNumber = key.OtherFax;
                    if (string.IsNullOrEmpty(phoneNumber) && string.IsNullOrEmpty(phoneNumber))
                        return;
                }
            }

            textEditFaxNumber.Text = phoneNumber;
        }

        private void textEditFaxNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Escape clears the box; other keys pass through untouched.
            if (e.KeyChar != (char)Keys.Escape)
                return;

            textEditFaxNumber.Text = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup; the placeholder values set on the box here are overwritten in Load.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(FormEnterFaxDestination));
            labelControlFaxNumber = new LabelControl();
            textEditFaxNumber = new MyCustomTextEdit();
            simpleButtonSend = new SimpleButton();
            dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(components);
            ((ISupportInitialize)textEditFaxNumber.Properties).BeginInit();
            ((ISupportInitialize)dxErrorProvider).BeginInit();
            SuspendLayout();
            // 
            // labelControlFaxNumber
            // 
            resources.ApplyResources(labelControlFaxNumber, "labelControlFaxNumber");
            labelControlFaxNumber.Name = "labelControlFaxNumber";
            // 
            // textEditFaxNumber
            // 
            resources.ApplyResources(textEditFaxNumber, "textEditFaxNumber");
            textEditFaxNumber.Name = "textEditFaxNumber";
            textEditFaxNumber.Properties.NullValuePrompt = resources.GetString("textEditFaxNumber.Properties.NullValuePrompt");
            textEditFaxNumber.Properties.NullValuePromptAlwaysVisible = false;
            textEditFaxNumber.Properties.NullValuePromptShowForEmptyValue = (bool)resources.GetObject("textEditFaxNumber.Properties.NullValuePromptShowForEmptyValue");
            textEditFaxNumber.Properties.ShowNullValuePromptWhenFocused = true;
            textEditFaxNumber.KeyPress += textEditFaxNumber_KeyPress;
            // 
            // simpleButtonSend
            // 
            resources.ApplyResources(simpleButtonSend, "simpleButtonSend");
            simpleButtonSend.Name = "simpleButtonSend";
            simpleButtonSend.Click += simpleButtonSend_Click;
            // 
            // dxErrorProvider
            // 
            dxErrorProvider.ContainerControl = this;
            // 
            // FormEnterFaxDestination
            // 
            AcceptButton = simpleButtonSend;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(simpleButtonSend);
            Controls.Add(textEditFaxNumber);
            Controls.Add(labelControlFaxNumber);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormEnterFaxDestination";
            TopMost = true;
            Load += FormEnterFaxDestination_Load;
            ((ISupportInitialize)textEditFaxNumber.Properties).EndInit();
            ((ISupportInitialize)dxErrorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
