/*
 * Lets the user edit a managed conference from the REST API in a fixed-size dialog built in code.
 * On Load, the conference in m_managedConference, or a new one starting in five minutes, fills the
 * name, the start picker and a working list of participant entries. Adding participants fetches
 * the account list asynchronously and shows a selection dialog, while removing uses the list box
 * selection. Save copies the fields back into the same conference object, with times as
 * milliseconds since the Unix epoch, and sends it without closing the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using IO.Swagger.Model;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// Edits a managed conference (name, start time, participants) and saves it through the REST
    /// API: an existing conference is saved, a new or copied one created. The result goes to the
    /// conferences widget, which closes this dialog when the server accepted it.
    /// </summary>
    public class FormEditConference : XtraForm
    {
        /// <summary>
        /// Start times travel as milliseconds since the Unix epoch in UTC; the two converters below
        /// map them to and from local DateTime values.
        /// </summary>
        private static readonly DateTime JavaEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly UccServerConnection m_serverConnection;
        private readonly FormMain m_mainForm;
        private readonly BarManager m_barManager;
        private readonly bool m_isExistingConference;
        private readonly List<UccManagedConferenceParticipantEntry> m_participants = new List<UccManagedConferenceParticipantEntry>();

        private readonly TextEdit textEditName = new TextEdit();
        private readonly DateTimePicker dateTimePickerStart = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " " + DateTimeFormatInfo.CurrentInfo.ShortTimePattern };
        private readonly ListBoxControl listBoxControlParticipants = new ListBoxControl();
        private readonly SimpleButton simpleButtonAddParticipant = new SimpleButton();
        private readonly SimpleButton simpleButtonRemoveParticipant = new SimpleButton();
        private readonly SimpleButton simpleButtonSave = new SimpleButton();
        private readonly SimpleButton simpleButtonCancel = new SimpleButton { DialogResult = DialogResult.Cancel };

        /// <summary>The conference shown; null for a new conference.</summary>
        internal ManagedConference m_managedConference;

        internal WidgetConferences ParentWidgetConferences { get; set; }

        public FormEditConference(UccServerConnection serverConnection, FormMain mainForm, BarManager barManager, bool isExistingConference)
        {
            m_serverConnection = serverConnection;
            m_mainForm = mainForm;
            m_barManager = barManager;
            m_isExistingConference = isExistingConference;

            // Fixed layout at scaled sizes: the participant list fills the space between its label
            // and the bottom button row, with Add and Remove in a column to its right, and Cancel
            // at the right edge with Save to its left.
            ClientSize = UccSkinManager.UpScaleSize(420, 360);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            int margin = UccSkinManager.UpScale(12);
            var labelName = new LabelControl { Text = UccUtils.GetString("LabelConferenceName"), Location = new Point(margin, margin) };
            textEditName.SetBounds(margin, labelName.Bottom + 4, ClientSize.Width - 2 * margin, UccSkinManager.UpScale(22));
            var labelStart = new LabelControl { Text = UccUtils.GetString("LabelConferenceStart"), Location = new Point(margin, textEditName.Bottom + margin) };
            dateTimePickerStart.SetBounds(margin, labelStart.Bottom + 4, UccSkinManager.UpScale(200), UccSkinManager.UpScale(22));
            var labelParticipants = new LabelControl { Text = UccUtils.GetString("LabelConferenceParticipants"), Location = new Point(margin, dateTimePickerStart.Bottom + margin) };
            int buttonWidth = UccSkinManager.UpScale(100), buttonHeight = UccSkinManager.UpScale(26);
            int buttonsTop = ClientSize.Height - margin - buttonHeight;
            // The list width leaves room for the side buttons plus left, middle and right margins,
            // and its height ends one margin above the button row.
            listBoxControlParticipants.SetBounds(margin, labelParticipants.Bottom + 4, ClientSize.Width - 3 * margin - buttonWidth, buttonsTop - margin - labelParticipants.Bottom - 4);
            simpleButtonAddParticipant.SetBounds(listBoxControlParticipants.Right + margin, listBoxControlParticipants.Top, buttonWidth, buttonHeight);
            simpleButtonRemoveParticipant.SetBounds(simpleButtonAddParticipant.Left, simpleButtonAddParticipant.Bottom + 6, buttonWidth, buttonHeight);
            simpleButtonCancel.SetBounds(ClientSize.Width - margin - buttonWidth, buttonsTop, buttonWidth, buttonHeight);
            simpleButtonSave.SetBounds(simpleButtonCancel.Left - 6 - buttonWidth, buttonsTop, buttonWidth, buttonHeight);

            simpleButtonAddParticipant.Text = UccUtils.GetString("ButtonAddParticipant");
            simpleButtonRemoveParticipant.Text = UccUtils.GetString("ButtonRemoveParticipant");
            simpleButtonSave.Text = UccUtils.GetString("ButtonOk");
            simpleButtonCancel.Text = UccUtils.GetString("ButtonCancel");
            // Add requests the account list from the REST API; the selection dialog opens in
            // OnAccountsReceived once the result arrives.
            simpleButtonAddParticipant.Click += (sender, e) => m_serverConnection.RestApiWrapper.GetAccountsListAsync(OnAccountsReceived);
            simpleButtonRemoveParticipant.Click += (sender, e) => RemoveSelectedParticipant();
            simpleButtonSave.Click += (sender, e) => Save();

            Controls.AddRange(new Control[] { labelName, textEditName, labelStart, dateTimePickerStart, labelParticipants, listBoxControlParticipants,
                                              simpleButtonAddParticipant, simpleButtonRemoveParticipant, simpleButtonSave, simpleButtonCancel });
            // Save has no DialogResult, so Enter or a click saves without closing; Cancel closes
            // with DialogResult.Cancel.
            AcceptButton = simpleButtonSave;
            CancelButton = simpleButtonCancel;
            Load += FormEditConference_Load;
            FormMain.ConfigureFormBorder(this);
        }

        /// <summary>Milliseconds since 1970-01-01 UTC as local time.</summary>
        public static DateTime FromJavaTimestamp(long javaTimestamp)
        {
            return JavaEpoch.AddMilliseconds(javaTimestamp).ToLocalTime();
        }

        public static long ToJavaTimestamp(DateTime time)
        {
            // ToUniversalTime treats an Unspecified value as local, and the cast drops fractions
            // of a millisecond, so FromJavaTimestamp(ToJavaTimestamp(t)) gives back t truncated to
            // whole milliseconds.
            return (long)(time.ToUniversalTime() - JavaEpoch).TotalMilliseconds;
        }

        private void FormEditConference_Load(object sender, EventArgs e)
        {
            // To edit an existing conference, m_managedConference must be set before the form
            // loads; otherwise a new one with an empty participant list starts five minutes from
            // now. A missing start time falls back to the current time.
            if (m_managedConference == null)
                m_managedConference = new ManagedConference { Participants = new List<ManagedConferenceParticipant>(), StartTime = ToJavaTimestamp(DateTime.Now.AddMinutes(5)) };
            textEditName.Text = m_managedConference.Name;
            dateTimePickerStart.Value = FromJavaTimestamp(m_managedConference.StartTime.GetValueOrDefault(ToJavaTimestamp(DateTime.Now)));
            // m_participants is filled only here, with null Participants counting as none. The
            // list box is rebuilt from it in the same order, so a list index is also an index into
            // m_participants.
            foreach (ManagedConferenceParticipant participant in m_managedConference.Participants ?? new List<ManagedConferenceParticipant>())
                m_participants.Add(new UccManagedConferenceParticipantEntry(participant));
            RefreshParticipants();
        }

        private void RefreshParticipants()
        {
            listBoxControlParticipants.Items.Clear();
            foreach (UccManagedConferenceParticipantEntry entry in m_participants)
                listBoxControlParticipants.Items.Add(string.IsNullOrEmpty(entry.PhoneNumber) ? entry.Name : $"{entry.Name} ({entry.PhoneNumber})");
            simpleButtonRemoveParticipant.Enabled = m_participants.Count > 0;
        }

        private void OnAccountsReceived(RestApiResult restApiResult)
        {
            // BeginInvoke runs the handling on the form's thread. A result that is not an account
            // list, or has no Result, gives an empty list, so the selection dialog still opens.
            BeginInvoke(new Action(() =>
            {
                var accounts = (restApiResult as RestApiResultGetAccountList)?.Result ?? new List<Account>();
                using (var selectUser = new FormConferenceSelectUser(m_serverConnection, m_mainForm, m_barManager, accounts) { StartPosition = FormStartPosition.CenterParent })
                {
                    // Cancelling the selection returns before anything is added or refreshed.
                    if (selectUser.ShowDialog(this) != DialogResult.OK)
                        return;
                    foreach (Account account in selectUser.SelectedAccounts)
                        m_participants.Add(new UccManagedConferenceParticipantEntry(account.DisplayInformation, account.PrimaryInternalPhoneNumber, string.Empty) { UserId = account.AccountId });
                    if (selectUser.EnteredParticipant != null && !selectUser.EnteredParticipant.IsEmpty())
                        m_participants.Add(selectUser.EnteredParticipant);
                }
                RefreshParticipants();
            }));
        }

        private void RemoveSelectedParticipant()
        {
            int index = listBoxControlParticipants.SelectedIndex;
            // No selection gives index -1 and is ignored; the index maps straight into
            // m_participants.
            if (index < 0 || index >= m_participants.Count)
                return;
            m_participants.RemoveAt(index);
            RefreshParticipants();
        }

        private void Save()
        {
            // A blank name shows a warning and keeps the dialog open without sending anything.
            if (string.IsNullOrWhiteSpace(textEditName.Text))
            {
                XtraMessageBox.Show(this, UccUtils.GetString("MessageFieldRequired"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The fields are written into m_managedConference itself, so the object passed in is
            // changed before the server answers. Participants are rebuilt from the working
            // entries, replacing the old list.
            m_managedConference.Name = textEditName.Text.Trim();
            m_managedConference.StartTime = ToJavaTimestamp(dateTimePickerStart.Value);
            m_managedConference.Participants = m_participants.Select(entry => new ManagedConferenceParticipant
            {
                DisplayName = entry.Name,
                EMailAddress = entry.EMailAddress,
                PhoneNumber = entry.PhoneNumber,
                UserId = entry.UserId,
                ParticipantId = entry.ParticipantId,
                IsModerator = entry.IsModerator,
                CallOnStart = entry.CallOnStart
            }).ToList();

            // Save or create is chosen by the constructor flag, not by whether m_managedConference
            // was null, so a conference passed with false is created anew. ParentWidgetConferences
            // must be set, as its handler receives the result.
            if (m_isExistingConference)
                m_serverConnection.RestApiWrapper.SaveManagedConferenceAsync(m_managedConference, ParentWidgetConferences.OnReceivedGenericConferencesResult);
            else
                m_serverConnection.RestApiWrapper.CreateManagedConferenceAsync(m_managedConference, ParentWidgetConferences.OnReceivedGenericConferencesResult);
        }
    }
}
