/*
 * Builds the client's small modal dialogs in code. DialogLayout stacks their controls and adds a
 * right-aligned button row at sizes passed through UpScale. Each form fills in localized texts,
 * wires its buttons and exposes the entered values as properties. Forms with a validating or
 * saving step hook the OK button's Click: the change password dialog closes itself only when the
 * input passes, and the comment dialog saves and then closes through the button's DialogResult.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using UccAPI;

namespace UcClient
{
    /// <summary>Lays out the client's small dialogs: a column of controls above a row of buttons.</summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// Stacks the controls from the top, then right-aligns the buttons below them; the first
        /// button is the accept button and a button with DialogResult.Cancel the cancel button.
        /// </summary>
        internal static void Arrange(Form form, int width, Control[] controls, params SimpleButton[] buttons)
        {
            // All sizes pass through UccSkinManager.UpScale, including width, which is the client
            // width before scaling.
            int margin = UccSkinManager.UpScale(12);
            int top = margin;
            foreach (Control control in controls)
            {
                // Labels grow vertically to fit their wrapped text, so only X, Y and Width are set
                // for them; other controls get full bounds with a height of at least UpScale(22).
                if (control is LabelControl label)
                    label.AutoSizeMode = LabelAutoSizeMode.Vertical;
                control.SetBounds(margin, top, UccSkinManager.UpScale(width) - 2 * margin, control is LabelControl ? 0 : Math.Max(control.Height, UccSkinManager.UpScale(22)), control is LabelControl ? BoundsSpecified.X | BoundsSpecified.Y | BoundsSpecified.Width : BoundsSpecified.All);
                form.Controls.Add(control);
                // Each control starts 6 scaled pixels below the bottom of the previous one, so a
                // label's auto-sized height pushes down what follows.
                top = control.Bottom + UccSkinManager.UpScale(6);
            }
            int buttonWidth = UccSkinManager.UpScale(100), buttonHeight = UccSkinManager.UpScale(26);
            int left = UccSkinManager.UpScale(width) - margin;
            // Buttons are placed right to left from the right margin, 100 wide with gaps of 6. At
            // scale 1 and width 360, two buttons fill 348 down to 142: the last spans 248 to 348
            // and the first 142 to 242.
            for (int i = buttons.Length - 1; i >= 0; i--)
            {
                left -= buttonWidth;
                buttons[i].SetBounds(left, top + margin, buttonWidth, buttonHeight);
                left -= UccSkinManager.UpScale(6);
                form.Controls.Add(buttons[i]);
                if (buttons[i].DialogResult == DialogResult.Cancel)
                    form.CancelButton = buttons[i];
            }
            // buttons[0] is the accept button, so at least one button must be passed.
            form.AcceptButton = buttons[0];
            // The height leaves one margin above the button row and one below it.
            form.ClientSize = new Size(UccSkinManager.UpScale(width), top + 2 * margin + buttonHeight);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MinimizeBox = form.MaximizeBox = false;
            form.ShowInTaskbar = false;
        }

        internal static SimpleButton Button(string textId, DialogResult result)
        {
            return new SimpleButton { Text = UccUtils.GetString(textId), DialogResult = result };
        }
    }

    /// <summary>Asks for the old password and a new one (typed twice).</summary>
    public class FormChangePassword : XtraForm
    {
        private readonly TextEdit m_oldPassword = new TextEdit();
        private readonly TextEdit m_newPassword = new TextEdit();
        private readonly TextEdit m_confirmPassword = new TextEdit();
        private readonly LabelControl m_error = new LabelControl();

        public FormChangePassword()
        {
            Text = UccUtils.GetString("TitleFormChangePassword");
            foreach (TextEdit edit in new[] { m_oldPassword, m_newPassword, m_confirmPassword })
                edit.Properties.UseSystemPasswordChar = true;
            m_error.Appearance.ForeColor = Color.Red;
            // DialogResult.None keeps the OK button from closing the dialog; Confirm sets
            // DialogResult.OK, which closes it, only when the input passes.
            SimpleButton ok = DialogLayout.Button("ButtonOk", DialogResult.None);
            ok.Click += (sender, e) => Confirm();
            DialogLayout.Arrange(this, 360, new Control[]
            {
                new LabelControl { Text = UccUtils.GetString("LabelOldPassword") }, m_oldPassword,
                new LabelControl { Text = UccUtils.GetString("LabelNewPassword") }, m_newPassword,
                new LabelControl { Text = UccUtils.GetString("LabelConfirmNewPassword") }, m_confirmPassword, m_error
            }, ok, DialogLayout.Button("ButtonCancel", DialogResult.Cancel));
            FormMain.ConfigureFormBorder(this);
        }

        public string OldPassword => m_oldPassword.Text;
        public string NewPassword => m_newPassword.Text;

        private void Confirm()
        {
            // Only the new password is checked: it must be non-empty and equal the confirmation. A
            // failure shows its message in the red label and leaves the dialog open, and the old
            // password is passed on as typed.
            if (string.IsNullOrEmpty(NewPassword))
                m_error.Text = UccUtils.GetString("MessageFieldRequired");
            else if (NewPassword != m_confirmPassword.Text)
                m_error.Text = UccUtils.GetString("ErrorMessagePasswordsDoNotMatch");
            else
                DialogResult = DialogResult.OK;
        }
    }

    /// <summary>Offers an update: installed and new version, the release notes and "ignore this update".</summary>
    public class FormAutoUpdate : XtraForm
    {
        private readonly LabelControl m_versions = new LabelControl();
        private readonly HyperlinkLabelControl m_releaseNotes = new HyperlinkLabelControl();
        private readonly CheckEdit m_ignoreThisUpdate = new CheckEdit();
        private string m_installedVersion = string.Empty, m_updateVersion = string.Empty;

        public FormAutoUpdate()
        {
            Text = UccUtils.GetString("ApplicationName");
            m_ignoreThisUpdate.Text = UccUtils.GetString("AutoUpdateIgnoreThisUpdate");
            m_releaseNotes.Text = UccUtils.GetString("AutoUpdateReleaseNotes");
            m_releaseNotes.Visible = false;
            // The link stays hidden until ReleaseNotesUrl is set to a non-empty value; clicking it
            // starts the URL held in Tag with Process.Start.
            m_releaseNotes.Click += (sender, e) => Process.Start(ReleaseNotesUrl);
            DialogLayout.Arrange(this, 400, new Control[] { m_versions, m_releaseNotes, m_ignoreThisUpdate },
                DialogLayout.Button("ButtonOk", DialogResult.OK), DialogLayout.Button("ButtonCancel", DialogResult.Cancel));
            FormMain.ConfigureFormBorder(this);
        }

        /// <summary>
        /// Setting either version rewrites the message at once, so the two can be set in any order.
        /// The format gets the update version as argument 0 and the installed version as argument
        /// 1.
        /// </summary>
        public string InstalledVersion { get => m_installedVersion; set { m_installedVersion = value; ShowVersions(); } }
        public string UpdateVersion { get => m_updateVersion; set { m_updateVersion = value; ShowVersions(); } }

        public string ReleaseNotesUrl
        {
            get => m_releaseNotes.Tag as string;
            set { m_releaseNotes.Tag = value; m_releaseNotes.Visible = !string.IsNullOrEmpty(value); }
        }

        public bool IgnoreThisUpdate => m_ignoreThisUpdate.Checked;

        private void ShowVersions()
        {
            m_versions.Text = string.Format(UccUtils.GetString("AutoUpdateNewVersionAvailable"), m_updateVersion, m_installedVersion);
        }
    }

    /// <summary>Shows the client's name and version.</summary>
    public class FormAboutClient : XtraForm
    {
        public FormAboutClient()
        {
            Text = UccUtils.GetString("ApplicationName");
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Shows the file version of the running assembly; if the file has none, the assembly
            // version is used.
            string version = FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion ?? assembly.GetName().Version.ToString();
            var name = new LabelControl { Text = UccUtils.GetString("ApplicationName") };
            name.Appearance.Font = new Font(Font.FontFamily, Font.Size * 1.5f, FontStyle.Bold);
            DialogLayout.Arrange(this, 360, new Control[] { name, new LabelControl { Text = "Version " + version } },
                DialogLayout.Button("ButtonOk", DialogResult.OK));
            FormMain.ConfigureFormBorder(this);
        }
    }

    /// <summary>Edits the comment of a call list entry; an emptied comment is cleared on the server.</summary>
    public class FormCallListEntryComment : XtraForm
    {
        private readonly UccServerConnection m_serverConnection;
        private readonly UccCallListEntry m_callListEntry;
        private readonly MemoEdit m_comment = new MemoEdit { Height = 100 };

        public FormCallListEntryComment(UccServerConnection serverConnection, UccCallListEntry callListEntry)
        {
            m_serverConnection = serverConnection;
            m_callListEntry = callListEntry;
            Text = UccUtils.GetString("TooltipComment");
            m_comment.Text = callListEntry.Comment;
            // The author line is empty when there is no author; otherwise it shows the author and
            // the modification time in the general short format.
            string author = string.IsNullOrEmpty(callListEntry.CommentAuthor) ? string.Empty : $"{callListEntry.CommentAuthor}, {callListEntry.CommentModified:g}";
            SimpleButton ok = DialogLayout.Button("ButtonOk", DialogResult.OK);
            ok.Click += (sender, e) => Save();
            DialogLayout.Arrange(this, 400, new Control[] { new LabelControl { Text = $"{callListEntry.Name} {callListEntry.PhoneNumber}" }, m_comment, new LabelControl { Text = author } },
                ok, DialogLayout.Button("ButtonCancel", DialogResult.Cancel));
            // Arrange made OK the accept button; clearing it means Enter does not press OK while
            // typing in the multi-line comment.
            AcceptButton = null;
            FormMain.ConfigureFormBorder(this);
        }

        private void Save()
        {
            // OK closes the form through its DialogResult after this handler runs. The trimmed
            // comment is compared with the stored one, with null counting as empty, so an
            // unchanged comment sends nothing; an emptied one is cleared and any other is added.
            string comment = m_comment.Text.Trim();
            if (comment == (m_callListEntry.Comment ?? string.Empty))
                return;
            if (comment.Length == 0)
                m_serverConnection.ClearCallListEntryComment(m_callListEntry.Id);
            else
                m_serverConnection.AddCallListEntryComment(m_callListEntry.Id, comment);
        }
    }

    /// <summary>A message box with a check box below the message; Checked holds its state after Show.</summary>
    public class MessageBoxWithCheckBox : XtraForm
    {
        private readonly CheckEdit m_checkBox = new CheckEdit();

        public bool Checked => m_checkBox.Checked;

        public DialogResult Show(string message, string caption, string checkBoxText, bool isChecked, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Text = caption;
            m_checkBox.Text = checkBoxText;
            m_checkBox.Checked = isChecked;
            // Only OKCancel gives two buttons; every other MessageBoxButtons value gives a single
            // OK button.
            SimpleButton[] dialogButtons = buttons == MessageBoxButtons.OKCancel
                ? new[] { DialogLayout.Button("ButtonOk", DialogResult.OK), DialogLayout.Button("ButtonCancel", DialogResult.Cancel) }
                : new[] { DialogLayout.Button("ButtonOk", DialogResult.OK) };
            DialogLayout.Arrange(this, 420, new Control[] { new LabelControl { Text = message }, m_checkBox }, dialogButtons);
            // Button2 selects the second button and any other value the first. With a single
            // button, Button2 gives index 1, fails the bounds check, and no button is focused.
            int defaultIndex = defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
            if (defaultIndex < dialogButtons.Length)
                ActiveControl = dialogButtons[defaultIndex];
            StartPosition = FormStartPosition.CenterScreen;
            return ShowDialog();
        }
    }
}
