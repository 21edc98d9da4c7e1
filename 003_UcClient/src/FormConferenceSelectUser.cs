/*
 * Runs a dialog that picks conference participants from one of three sources chosen in a combo
 * box. Index 0 lists the accounts passed to the constructor and filters them locally, index 1
 * queries the server address book as the user types, and index 2 shows text fields for entering
 * one participant by hand. Changing the combo switches the tab page and the search control
 * binding. The Select button or a double click then reads the chosen entries into
 * SelectedAccounts, SelecteContactSummaries or EnteredParticipant, depending on the same index.
 * Address-book queries wait one second after the last keystroke, run asynchronously, are
 * marshalled back to the UI thread and are dropped if the search term changed meanwhile.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using IO.Swagger.Model;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using UccAPI;
using UccWrapper;
using Account = IO.Swagger.Model.Account;
using Attribute = IO.Swagger.Model.Attribute;

namespace UcClient
{
    public class FormConferenceSelectUser : DevExpress.XtraEditors.XtraForm
    {
        #region -- private data -------

        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set only by the four-argument constructor; the parameterless constructor leaves this and
        /// the other injected fields null. Used for the "addressbook" permission check and the
        /// asynchronous summary query.
        /// </summary>
        private readonly UccServerConnection m_serverConnection;
        /// <summary>
        /// Its BeginInvoke moves address-book callbacks onto the UI thread before any control is
        /// touched.
        /// </summary>
        private readonly FormMain m_mainForm;
        private readonly BarManager m_barManager;
        private readonly List<Account> m_availableAccounts;
        /// <summary>
        /// Keys are the exact strings shown in listBoxControlUser, so a selected list item maps
        /// back to its account. Two accounts with the same display string share one key, and the
        /// later one wins.
        /// </summary>
        private readonly Dictionary<string, Account> m_displayNameToAccountDictionary = new Dictionary<string, Account>();
        /// <summary>
        /// Same lookup for address-book results. It is cleared and rebuilt for each accepted result
        /// set.
        /// </summary>
        private readonly Dictionary<string, ContactSummary> m_displayNameToContactSummaryDictionary = new Dictionary<string, ContactSummary>();
        /// <summary>
        /// Static, so the chosen search location carries over to the next instance of the dialog in
        /// the same process.
        /// </summary>
        private static int m_lastSearchLocationIndex = 0;

        /// <summary>
        /// Read by the caller after DialogResult.OK. Only the list matching the selected location
        /// is filled.
        /// </summary>
        internal List<Account> SelectedAccounts = new List<Account>();
        internal List<ContactSummary> SelecteContactSummaries = new List<ContactSummary>();
        /// <summary>
        /// Set only when the manual-input location (index 2) passes validation.
        /// </summary>
        internal UccManagedConferenceParticipantEntry EnteredParticipant;
        /// <summary>
        /// Term of the latest server query. It is compared with the term echoed in each result so
        /// that responses to older queries are ignored.
        /// </summary>
        private string m_currentSearchTerm = string.Empty;
        #endregion

        #region -- controls -------

        private IContainer components;
        private SearchControl searchControlUser;
        private ListBoxControl listBoxControlUser;
        private SimpleButton simpleButtonSelect;
        private SimpleButton simpleButtonCancel;
        private ComboBoxEdit comboBoxEditSearchLocation;
        private LabelControl labelControlSearchLocation;
        private System.Windows.Forms.Timer timerStartSearch;
        private DXErrorProvider dxErrorProvider;
        private XtraTabControl xtraTabControlParticipant;
        private XtraTabPage xtraTabPageSelectParticipant;
        private XtraTabPage xtraTabPageEnterParticipant;
        private TextEdit textEditEMail;
        private LabelControl labelControlEMail;
        private TextEdit textEditPhoneNumber;
        private LabelControl labelControlPhoneNumber;
        private TextEdit textEditName;
        private LabelControl labelControlName;
        private PanelControl panelControlSelectParticipants;
        private PanelControl panelControlEnterParticipant;
        #endregion

        #region -- c'tor ----
        /// <summary>
        /// Constructor family
        /// </summary>
        public FormConferenceSelectUser()
        {
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
        }


        /// <summary>
        /// Dependencies are stored before InitializeComponent, so they are already in place when
        /// designer-wired events fire.
        /// </summary>
        public FormConferenceSelectUser(UccServerConnection serverConnection, FormMain formMain, DevExpress.XtraBars.BarManager barManager, List<Account> availableAccounts)
        {
            m_serverConnection = serverConnection;
            m_mainForm = formMain;
            m_barManager = barManager;
            m_availableAccounts = availableAccounts;
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);
        }

        /// <summary>
        /// Assigning the remembered index lets comboBoxEditSearchLocation_SelectedIndexChanged
        /// prepare the matching page before the form is shown.
        /// </summary>
        private void FormConferenceSelectUser_Load(object sender, EventArgs e)
        {
            comboBoxEditSearchLocation.SelectedIndex = m_lastSearchLocationIndex;
            panelControlSelectParticipants.BackColor = BackColor;
            panelControlEnterParticipant.BackColor = BackColor;
            xtraTabControlParticipant.BorderStyle = BorderStyles.NoBorder;
            panelControlSelectParticipants.BorderStyle = BorderStyles.NoBorder;
            panelControlEnterParticipant.BorderStyle = BorderStyles.NoBorder;
            // Puts keyboard focus in the search box so typing starts a filter or search at once.
            searchControlUser.Select();
        }




        #endregion

        #region -- Search Location -----

        private void comboBoxEditSearchLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears warnings such as the short-search-term message so they do not remain on a
            // page that is no longer active.
            dxErrorProvider.ClearErrors();

            switch (comboBoxEditSearchLocation.SelectedIndex)
            {
                case 1:
                    ShowAddressbookSearch();
                    break;

                case 2:
                    ShowManualInput();
                    break;

                // Index 0, and any unexpected index such as -1, falls back to the local account
                // list.
                case 0:
                default:
                    ShowUserSelection();
                    break;
            }
        }

        private void ShowUserSelection()
        {
            xtraTabControlParticipant.SelectedTabPage = xtraTabPageSelectParticipant;

            listBoxControlUser.Items.Clear();
            // Binding the list as Client makes the search control filter the list items locally.
            // In this mode searchControlUser_EditValueChanged returns early and no server query is
            // sent.
            searchControlUser.Client = listBoxControlUser;

            // With no accounts supplied, the page stays empty and the dictionary keeps whatever it
            // held before.
            if (m_availableAccounts == null)
            {
                return;
            }

            m_displayNameToAccountDictionary.Clear();
            foreach (Account account in m_availableAccounts)
            {
                var displayUsername = account.DisplayInformation;
                int index = listBoxControlUser.Items.Add(displayUsername);
                m_displayNameToAccountDictionary[displayUsername] = account;
                // SelectedIndex is assigned after every add, so the most recently added account
                // ends up as the selected item.
                listBoxControlUser.SelectedIndex = index;
            }
        }

        private void ShowAddressbookSearch()
        {
            xtraTabControlParticipant.SelectedTabPage = xtraTabPageSelectParticipant;

            listBoxControlUser.Items.Clear();

            // A missing permission only shows a message. The page still switches, and
            // SearchInAddressbook later returns early without querying.
            if (!m_serverConnection.IsPermissionGranted("addressbook"))
            {
                string message = UccUtils.GetString("MessageMissingPermissionAddressbook");
                string caption = UccUtils.GetString("ApplicationName");
                XtraMessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Unbinding the list stops local filtering, so typed text drives the timed server
            // search instead.
            searchControlUser.Client = null;
        }


        private void ShowManualInput()
        {
            xtraTabControlParticipant.SelectedTabPage = xtraTabPageEnterParticipant;

            // Unbinds the list so the hidden search box no longer filters it.
            searchControlUser.Client = null;
        }
        #endregion

        #region -- Static names

        /// <summary>
        /// Formats "family, first". For example FamilyName "Doe" with FirstName "Jo" gives "Doe,
        /// Jo", and an empty first name gives just "Doe".
        /// </summary>
        internal static string GetDisplayUsernameForAccount(User user)
        {
            if (!string.IsNullOrEmpty(user.FirstName))
            {
                return user.FamilyName + ", " + user.FirstName;
            }
            
            return user.FamilyName;
        }

        #endregion

        #region -- Selecting accounts ----

        private void simpleButtonSelect_Click(object sender, EventArgs e)
        {
            // Remember the current selected tab index
            m_lastSearchLocationIndex = comboBoxEditSearchLocation.SelectedIndex;

            // The double-click path below does not update m_lastSearchLocationIndex; only this
            // button does.
            GetSelectedParticipantsAndCloseDialog();
        }

        private void listBoxControlUser_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            GetSelectedParticipantsAndCloseDialog();
        }

        /// <summary>
        /// Dispatches on the same indices as the location combo. DialogResult is set to OK only
        /// when the matching collector reports a result, so failed validation or an empty selection
        /// keeps the dialog open.
        /// </summary>
        private void GetSelectedParticipantsAndCloseDialog()
        {
            bool haveSelectedItems = false;

            switch (comboBoxEditSearchLocation.SelectedIndex)
            {
                case 2:
                    haveSelectedItems = GetEnteredParticipant();
                    break;

                case 1:
                    haveSelectedItems = GetSelectedContactSummaries();
                    break;

                case 0:
                default:
                    haveSelectedItems = GetSelectedUsers();
                    break;
            }
            if (!haveSelectedItems)
            {
                return;
            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Maps each selected display string back through m_displayNameToAccountDictionary. Items
        /// that are not strings, or that have no entry, are skipped, and the result is true only if
        /// SelectedAccounts holds at least one account.
        /// </summary>
        private bool GetSelectedUsers()
        {
            foreach (object item in listBoxControlUser.SelectedItems)
            {
                string displayName = item as string;
                if (string.IsNullOrEmpty(displayName))
                {
                    continue;
                }

                if (!m_displayNameToAccountDictionary.TryGetValue(displayName, out Account account))
                {
                    continue;
                }

                SelectedAccounts.Add(account);
            }

            return SelectedAccounts.Count != 0;
        }

        /// <summary>
        /// Same mapping as GetSelectedUsers, but over the address-book results.
        /// </summary>
        private bool GetSelectedContactSummaries()
        {
            foreach (object item in listBoxControlUser.SelectedItems)
            {
                string displayName = item as string;
                if (string.IsNullOrEmpty(displayName))
                {
                    continue;
                }

                if (!m_displayNameToContactSummaryDictionary.TryGetValue(displayName, out ContactSummary contactSummary))
                {
                    continue;
                }

                SelecteContactSummaries.Add(contactSummary);
            }

            return SelecteContactSummaries.Count != 0;
        }

        /// <summary>
        /// Name and e-mail are both checked before testing HasErrors, so both fields can be flagged
        /// in one pass. The phone number is optional and only chooses between the two- and
        /// three-argument participant constructors.
        /// </summary>
        private bool GetEnteredParticipant()
        {
            dxErrorProvider.ClearErrors();
            if (string.IsNullOrEmpty(textEditName.Text))
            {
                dxErrorProvider.SetError(textEditName, UccUtils.GetString("MessageFieldRequired"));
            }

            if (string.IsNullOrEmpty(textEditEMail.Text))
            {
                dxErrorProvider.SetError(textEditEMail, UccUtils.GetString("MessageFieldRequired"));
            }

            if (dxErrorProvider.HasErrors)
            {
                return false;
            }

            if (string.IsNullOrEmpty(textEditPhoneNumber.Text))
            {
                EnteredParticipant = new UccManagedConferenceParticipantEntry(textEditName.Text, textEditEMail.Text);
            }
            else
            {
                EnteredParticipant = new UccManagedConferenceParticipantEntry(textEditName.Text, textEditPhoneNumber.Text, textEditEMail.Text);
            }

            return true;
        }

        #endregion

        #region -- Keyboard handling


        /// <summary>
        /// KeyPreview lets the form see Escape before the child controls do. With text still in the
        /// search box the form stays open, and Escape only cancels the dialog when the search box
        /// is empty.
        /// </summary>
        private void FormConferenceSelectUser_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape)
            {
                return;
            }
            if (!string.IsNullOrEmpty(searchControlUser.Text))
            {
                return;
            }
            DialogResult = DialogResult.Cancel;
        }

        #endregion


        #region -- Address book server search

        /// <summary>
        /// Stopping and restarting the timer on each change means the query runs 1000 ms after the
        /// last keystroke. Typing "ab" quickly produces one query for "ab", not one for "a"
        /// followed by another. Clearing the text empties the results immediately.
        /// </summary>
        private void searchControlUser_EditValueChanged(object sender, EventArgs e)
        {
            if (IsUserSearch)
            {
                return;
            }

            timerStartSearch.Stop();
            if (string.IsNullOrEmpty(searchControlUser.Text))
            {
                ClearAddressbookSearchResults();
                return;
            }

            timerStartSearch.Start();
        }

        private void timerStartSearch_Tick(object sender, EventArgs e)
        {
            if (IsUserSearch)
            {
                return;
            }

            // The timer is stopped before searching, so each burst of typing yields a single
            // query.
            timerStartSearch.Stop();
            SearchInAddressbook();
        }

        /// <summary>
        /// Trimmed length must be at least 2. For example " a " trims to "a", which shows a warning
        /// icon and sends nothing. The untrimmed text is what is actually sent.
        /// </summary>
        private void SearchInAddressbook()
        {
            if (!m_serverConnection.IsPermissionGranted("addressbook"))
            {
                return;
            }

            string searchTerm = searchControlUser.Text;
            if (string.IsNullOrEmpty(searchTerm))
            {
                ClearAddressbookSearchResults();
                return;
            }

            if (searchTerm.Trim().Length < 2)
            {
                dxErrorProvider.SetError(searchControlUser, UccUtils.GetString("MessageWarningSearchStringTooShort"));
                dxErrorProvider.SetErrorType(searchControlUser, ErrorType.Warning);
                return;
            }

            dxErrorProvider.ClearErrors();
            SearchInAddressbook(searchTerm);
        }

        /// <summary>
        /// Searches optimized to support autocompletion while typing
        /// </summary>
        /// <param name="searchTerm">new search term entered by the user</param>
        private void SearchInAddressbook(string searchTerm)
        {
            // Remember the current search term
            m_currentSearchTerm = searchTerm;

            if (string.IsNullOrEmpty(m_currentSearchTerm))
            {
                // no valid search string recognized
                return;
            }

            // Asks all books (empty book id) for the first 30 matches sorted ascending by family
            // name. The callback may run on a thread other than the UI thread.
            m_serverConnection.RestApiWrapper.GetSummaryTableAsync(
                string.Empty,  // All books
                m_currentSearchTerm,  // Search term
                0,  // offset
                30,  // limit
                "familyname",  // sort key
                true,  // Ascending
                OnSummaryReceived);  // Callback
        }

        /// <summary>
        /// Response handler from summary request
        /// </summary>
        /// <param name="result"></param>
        private void OnSummaryReceived(RestApiResult result)
        {
            // The result is handled on the UI thread because it updates listBoxControlUser and the
            // dictionary.
            m_mainForm.BeginInvoke(new Action(() => HandleOnSummaryReceived(result)));
        }

        private void HandleOnSummaryReceived(RestApiResult result)
        {
            // parse the response
            RestApiResultAddressBookSummary addressBookResult = result as RestApiResultAddressBookSummary;
            // Drops responses whose term no longer matches the latest query. Results of another
            // type give a null term and are dropped too, because m_currentSearchTerm is non-empty
            // whenever a query was sent.
            if (addressBookResult?.SearchTerm != m_currentSearchTerm)
            {
                return;
            }

            // On an error code the previous list contents remain, since clearing only happens
            // further down.
            if (result.ErrorCode != UccApiResultCode.Result_OK)
            {
                // no valid result available
                return;
            }

            List<UccAddressbookEntrySummary> summaryEntries = addressBookResult?.ContactSummaries;
            List<UccAddressbookAttribute> summaryAttributes = addressBookResult?.SummaryAttributes;

            if (summaryEntries == null)
            {
                return;
            }

            // -1 marks a column that the server did not return. The matching name part then stays
            // empty.
            int columnIndexFirstName = -1;
            int columnIndexLastName = -1;
            int columnIndexCompany = -1;

            // Clearing happens only after a valid, current result, so a stale or failed response
            // never blanks the list.
            listBoxControlUser.Items.Clear();
            m_displayNameToContactSummaryDictionary.Clear();

            if (summaryEntries.Count == 0)
            {
                return;
            }

            // Find the correct column indices
            int columnIndex = 0;
            // SummaryValues are positional, aligned with SummaryAttributes. For example,
            // attributes [FAMILYNAME, FIRSTNAME] give last name index 0 and first name index 1.
            foreach (UccAddressbookAttribute attribute in summaryAttributes)
            {
                if (attribute.DisplayKey == Attribute.DisplayKeyEnum.FIRSTNAME)
                {
                    columnIndexFirstName = columnIndex;
                }
                else if (attribute.DisplayKey == Attribute.DisplayKeyEnum.FAMILYNAME)
                {
                    columnIndexLastName = columnIndex;
                }
                else if (attribute.DisplayKey == Attribute.DisplayKeyEnum.COMPANYNAME)
                {
                    columnIndexCompany = columnIndex;
                }
                columnIndex++;
            }

            // Another search has been started while trying to retrieve the search results: ignore these results
            if (addressBookResult.SearchTerm != m_currentSearchTerm)
            {
                return;
            }

            foreach (UccAddressbookEntrySummary summary in summaryEntries)
            {
                var m_nameforsearch = string.Empty;
                string firstname = string.Empty;
                string lastname = string.Empty;
                string company = string.Empty;
                if (columnIndexFirstName != -1)
                {
                    firstname = summary.SummaryValues[columnIndexFirstName];
                }

                if (columnIndexLastName != -1)
                {
                    lastname = summary.SummaryValues[columnIndexLastName];
                }

                if (columnIndexCompany != -1)
                {
                    company = summary.SummaryValues[columnIndexCompany];
                }

                // Builds the list text from the name parts and the company. "Lee" and "Ann" with
                // company "Example Co" give "Lee, Ann (Example Co)", a company alone gives
                // "Example Co", and an entry with no name parts and no company is skipped.
                if (!string.IsNullOrEmpty(firstname) && !string.IsNullOrEmpty(lastname))
                {
                    m_nameforsearch = lastname + ", " + firstname;  //form nameforsearch with first and lastname for suggestions
                }
                else if (!string.IsNullOrEmpty(firstname))
                {
                    m_nameforsearch = firstname;
                }
                else if (!string.IsNullOrEmpty(lastname))
                {
                    m_nameforsearch = lastname;
                }

                if (!string.IsNullOrEmpty(m_nameforsearch) && !string.IsNullOrEmpty(company))
                {
                    m_nameforsearch += " (" + company + ")";
                }
                else if (string.IsNullOrEmpty(m_nameforsearch) && !string.IsNullOrEmpty(company))
                {
                    m_nameforsearch = company;
                }

                // The display string is the dictionary key. Equal strings from two entries add two
                // list items, but both map to the later entry's model.
                if (!string.IsNullOrEmpty(m_nameforsearch))
                {
                    m_displayNameToContactSummaryDictionary[m_nameforsearch] = summary.Model;
                    listBoxControlUser.Items.Add(m_nameforsearch);
                }
            }
        }

        /// <summary>
        /// Leaves m_displayNameToContactSummaryDictionary untouched; it is rebuilt on the next
        /// accepted result.
        /// </summary>
        private void ClearAddressbookSearchResults()
        {
            dxErrorProvider.ClearErrors();
            listBoxControlUser.Items.Clear();
        }

        #endregion

        #region -- Helpers

        /// <summary>
        /// True for index 0, the local account list. In that mode the server-search handlers return
        /// early.
        /// </summary>
        private bool IsUserSearch
        {
            get
            {
                return comboBoxEditSearchLocation.SelectedIndex == 0;
            }
        }

        private bool IsAddressbookSearch
        {
            get
            {
                return !IsUserSearch;
            }
        }
        #endregion

        #region -- Designer

        /// <summary>
        /// Disposing components also disposes the timer and the error provider created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Combo items come from resources in the order that defines indices 0 to 2 used throughout
        /// this form. The list allows extended multi-selection and is sorted ascending, the timer
        /// interval of 1000 ms sets the search delay, and the Cancel button and Escape handler both
        /// end the dialog with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormConferenceSelectUser));
            searchControlUser = new SearchControl();
            listBoxControlUser = new ListBoxControl();
            simpleButtonSelect = new SimpleButton();
            simpleButtonCancel = new SimpleButton();
            comboBoxEditSearchLocation = new ComboBoxEdit();
            labelControlSearchLocation = new LabelControl();
            timerStartSearch = new System.Windows.Forms.Timer(components);
            dxErrorProvider = new DXErrorProvider(components);
            xtraTabControlParticipant = new XtraTabControl();
            xtraTabPageSelectParticipant = new XtraTabPage();
            panelControlSelectParticipants = new PanelControl();
            xtraTabPageEnterParticipant = new XtraTabPage();
            panelControlEnterParticipant = new PanelControl();
            textEditName = new TextEdit();
            textEditEMail = new TextEdit();
            labelControlEMail = new LabelControl();
            labelControlName = new LabelControl();
            textEditPhoneNumber = new TextEdit();
            labelControlPhoneNumber = new LabelControl();
            ((ISupportInitialize)searchControlUser.Properties).BeginInit();
            ((ISupportInitialize)listBoxControlUser).BeginInit();
            ((ISupportInitialize)comboBoxEditSearchLocation.Properties).BeginInit();
            ((ISupportInitialize)dxErrorProvider).BeginInit();
            ((ISupportInitialize)xtraTabControlParticipant).BeginInit();
            xtraTabControlParticipant.SuspendLayout();
            xtraTabPageSelectParticipant.SuspendLayout();
            ((ISupportInitialize)panelControlSelectParticipants).BeginInit();
            panelControlSelectParticipants.SuspendLayout();
            xtraTabPageEnterParticipant.SuspendLayout();
            ((ISupportInitialize)panelControlEnterParticipant).BeginInit();
            panelControlEnterParticipant.SuspendLayout();
            ((ISupportInitialize)textEditName.Properties).BeginInit();
            ((ISupportInitialize)textEditEMail.Properties).BeginInit();
            ((ISupportInitialize)textEditPhoneNumber.Properties).BeginInit();
            SuspendLayout();

            // searchControlUser
            resources.ApplyResources(searchControlUser, "searchControlUser");
            searchControlUser.Client = listBoxControlUser;
            searchControlUser.Name = "searchControlUser";
            searchControlUser.Properties.Buttons.AddRange(new EditorButton[] { new ClearButton(), new SearchButton() });
            searchControlUser.Properties.Client = listBoxControlUser;
            searchControlUser.Properties.NullValuePrompt = resources.GetString("searchControlUser.Properties.NullValuePrompt");
            searchControlUser.EditValueChanged += searchControlUser_EditValueChanged;

            // listBoxControlUser
            resources.ApplyResources(listBoxControlUser, "listBoxControlUser");
            listBoxControlUser.Cursor = Cursors.Default;
            listBoxControlUser.Name = "listBoxControlUser";
            listBoxControlUser.SelectionMode = SelectionMode.MultiExtended;
            listBoxControlUser.SortOrder = SortOrder.Ascending;
            listBoxControlUser.MouseDoubleClick += listBoxControlUser_MouseDoubleClick;

            // simpleButtonSelect
            resources.ApplyResources(simpleButtonSelect, "simpleButtonSelect");
            simpleButtonSelect.Name = "simpleButtonSelect";
            simpleButtonSelect.Click += simpleButtonSelect_Click;

            // simpleButtonCancel
            resources.ApplyResources(simpleButtonCancel, "simpleButtonCancel");
            simpleButtonCancel.DialogResult = DialogResult.Cancel;
            simpleButtonCancel.Name = "simpleButtonCancel";

            // comboBoxEditSearchLocation
            resources.ApplyResources(comboBoxEditSearchLocation, "comboBoxEditSearchLocation");
            comboBoxEditSearchLocation.Name = "comboBoxEditSearchLocation";
            comboBoxEditSearchLocation.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)resources.GetObject("comboBoxEditSearchLocation.Properties.Buttons"))
            });
            comboBoxEditSearchLocation.Properties.Items.AddRange(new object[]
            {
                resources.GetString("comboBoxEditSearchLocation.Properties.Items"),
                resources.GetString("comboBoxEditSearchLocation.Properties.Items1"),
                resources.GetString("comboBoxEditSearchLocation.Properties.Items2")
            });
            comboBoxEditSearchLocation.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            comboBoxEditSearchLocation.SelectedIndexChanged += comboBoxEditSearchLocation_SelectedIndexChanged;

            // labelControlSearchLocation
            resources.ApplyResources(labelControlSearchLocation, "labelControlSearchLocation");
            labelControlSearchLocation.Name = "labelControlSearchLocation";

            // timerStartSearch
            timerStartSearch.Interval = 1000;
            timerStartSearch.Tick += timerStartSearch_Tick;

            // dxErrorProvider
            dxErrorProvider.ContainerControl = this;

            // xtraTabControlParticipant
            resources.ApplyResources(xtraTabControlParticipant, "xtraTabControlParticipant");
            xtraTabControlParticipant.Name = "xtraTabControlParticipant";
            xtraTabControlParticipant.SelectedTabPage = xtraTabPageSelectParticipant;
            xtraTabControlParticipant.TabPages.AddRange(new XtraTabPage[] { xtraTabPageSelectParticipant, xtraTabPageEnterParticipant });

            // xtraTabPageSelectParticipant
            xtraTabPageSelectParticipant.Controls.Add(panelControlSelectParticipants);
            xtraTabPageSelectParticipant.Name = "xtraTabPageSelectParticipant";
            resources.ApplyResources(xtraTabPageSelectParticipant, "xtraTabPageSelectParticipant");

            // panelControlSelectParticipants
            panelControlSelectParticipants.Controls.Add(searchControlUser);
            panelControlSelectParticipants.Controls.Add(listBoxControlUser);
            resources.ApplyResources(panelControlSelectParticipants, "panelControlSelectParticipants");
            panelControlSelectParticipants.Name = "panelControlSelectParticipants";

            // xtraTabPageEnterParticipant
            xtraTabPageEnterParticipant.Controls.Add(panelControlEnterParticipant);
            xtraTabPageEnterParticipant.Name = "xtraTabPageEnterParticipant";
            resources.ApplyResources(xtraTabPageEnterParticipant, "xtraTabPageEnterParticipant");

            // panelControlEnterParticipant
            panelControlEnterParticipant.Controls.Add(textEditName);
            panelControlEnterParticipant.Controls.Add(textEditEMail);
            panelControlEnterParticipant.Controls.Add(labelControlEMail);
            panelControlEnterParticipant.Controls.Add(labelControlName);
            panelControlEnterParticipant.Controls.Add(textEditPhoneNumber);
            panelControlEnterParticipant.Controls.Add(labelControlPhoneNumber);
            resources.ApplyResources(panelControlEnterParticipant, "panelControlEnterParticipant");
            panelControlEnterParticipant.Name = "panelControlEnterParticipant";

            // textEditName
            resources.ApplyResources(textEditName, "textEditName");
            textEditName.Name = "textEditName";

            // textEditEMail
            resources.ApplyResources(textEditEMail, "textEditEMail");
            textEditEMail.Name = "textEditEMail";
            textEditEMail.Properties.Mask.EditMask = resources.GetString("textEditEMail.Properties.Mask.EditMask");
            textEditEMail.Properties.Mask.MaskType = (MaskType)resources.GetObject("textEditEMail.Properties.Mask.MaskType");

            // labelControlEMail
            resources.ApplyResources(labelControlEMail, "labelControlEMail");
            labelControlEMail.Name = "labelControlEMail";

            // labelControlName
            resources.ApplyResources(labelControlName, "labelControlName");
            labelControlName.Name = "labelControlName";

            // textEditPhoneNumber
            resources.ApplyResources(textEditPhoneNumber, "textEditPhoneNumber");
            textEditPhoneNumber.Name = "textEditPhoneNumber";
            textEditPhoneNumber.Properties.Mask.EditMask = resources.GetString("textEditPhoneNumber.Properties.Mask.EditMask");
            textEditPhoneNumber.Properties.Mask.MaskType = (MaskType)resources.GetObject("textEditPhoneNumber.Properties.Mask.MaskType");

            // labelControlPhoneNumber
            resources.ApplyResources(labelControlPhoneNumber, "labelControlPhoneNumber");
            labelControlPhoneNumber.Name = "labelControlPhoneNumber";

            // FormConferenceSelectUser
            AcceptButton = simpleButtonSelect;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(xtraTabControlParticipant);
            Controls.Add(labelControlSearchLocation);
            Controls.Add(comboBoxEditSearchLocation);
            Controls.Add(simpleButtonSelect);
            Controls.Add(simpleButtonCancel);
            KeyPreview = true;
            Name = "FormConferenceSelectUser";
            Load += FormConferenceSelectUser_Load;
            KeyDown += FormConferenceSelectUser_KeyDown;

            ((ISupportInitialize)searchControlUser.Properties).EndInit();
            ((ISupportInitialize)listBoxControlUser).EndInit();
            ((ISupportInitialize)comboBoxEditSearchLocation.Properties).EndInit();
            ((ISupportInitialize)dxErrorProvider).EndInit();
            ((ISupportInitialize)xtraTabControlParticipant).EndInit();
            xtraTabControlParticipant.ResumeLayout(false);
            xtraTabPageSelectParticipant.ResumeLayout(false);
            ((ISupportInitialize)panelControlSelectParticipants).EndInit();
            panelControlSelectParticipants.ResumeLayout(false);
            xtraTabPageEnterParticipant.ResumeLayout(false);
            ((ISupportInitialize)panelControlEnterParticipant).EndInit();
            panelControlEnterParticipant.ResumeLayout(false);
            panelControlEnterParticipant.PerformLayout();
            ((ISupportInitialize)textEditName.Properties).EndInit();
            ((ISupportInitialize)textEditEMail.Properties).EndInit();
            ((ISupportInitialize)textEditPhoneNumber.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
