/*
 * Runs an incremental contact search behind a text box or a call-button search box, and shows the
 * hits as busy-lamp widgets in a drop-down list owned by the main form. Each edit restarts a
 * one-second timer. When it fires, work moves to the UI thread and up to three searches start: a
 * server function-key search, a contact search by name, and an address-book REST search.
 * Function-key results come back through the server event queue, which is drained on the UI
 * thread. Name and address-book results come back through callbacks, and contacts already on
 * screen are merged into existing widgets rather than shown twice. Search ids decide which results
 * are still wanted; the shown one is terminated on the server when the search is cancelled or the
 * list closes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using NLog;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// Acts as the owner of its own drop-down list. In the call-menu use case the parent control is
    /// used as the owner instead, and every main-form drop-down call receives that owner.
    /// </summary>
    internal class ContactSearchController : IVisualDropDownListOwner, IDisposable
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        private readonly UccServerConnection m_serverConnection;
        private readonly BarManager m_barManager;
        private readonly FormMain m_mainForm;
        /// <summary>
        /// Guards the drain-scheduled flag together with each enqueue, so at most one drain of the
        /// event queue is pending on the UI thread at a time.
        /// </summary>
        private readonly object m_uccEventQueueHandlerLock = new object();
        /// <summary>
        /// Filled by OnUccEvent with function-key events and emptied by
        /// HandleUccEventsAsyncOnMainThread on the UI thread.
        /// </summary>
        private readonly ConcurrentQueue<UccEventBase> m_uccEventQueue = new ConcurrentQueue<UccEventBase>();
        /// <summary>
        /// Ids of function-key searches whose results are still wanted; every access locks on the
        /// set itself. OnSearchResult ignores results for ids that are not in it.
        /// </summary>
        private readonly HashSet<string> m_searchIds = new HashSet<string>();
        /// <summary>
        /// Maps a function key id to every widget showing that key, so one server event can update
        /// several widgets.
        /// </summary>
        private readonly MultiValueDictionary<string, InterfaceWidget> m_functionKeyWidgets = new MultiValueDictionary<string, InterfaceWidget>();
        /// <summary>
        /// Index by phone number of the keys shown for the current search. Name and address-book
        /// results use it to merge a contact into an already shown key; it is cleared when a new
        /// search starts.
        /// </summary>
        private readonly Dictionary<string, UccFunctionKey> m_dummyFunctionKeysByPhoneNumber = new Dictionary<string, UccFunctionKey>();
        /// <summary>
        /// Same index keyed by e-mail address, used when no phone number matches.
        /// </summary>
        private readonly Dictionary<string, UccFunctionKey> m_dummyFunctionKeysByEMailAddress = new Dictionary<string, UccFunctionKey>();
        private Control m_parentControl;
        private BaseEdit m_searchBoxControl;
        private VisualPopUpItemSearchBox m_callButtonSearchBox;
        private readonly DXErrorProvider m_dxErrorProvider;

        /// <summary>
        /// True from the moment a drain is scheduled until the drain finds the queue empty under
        /// the lock.
        /// </summary>
        private bool m_isAsyncEventHandlerRunning;
        /// <summary>
        /// Function-key result currently on screen; its search id is terminated on the server when
        /// the display is cancelled or the list closes.
        /// </summary>
        private UccFunctionKeySearchResult m_lastSearchResult;
        /// <summary>
        /// In the call-menu use case, the items taken out of the drop-down before results are
        /// shown. They are put back when the input is emptied.
        /// </summary>
        private List<Control> m_cachedListItemsScrolling;
        /// <summary>
        /// Set for each new search so that its first batch opens the drop-down and later batches
        /// are appended.
        /// </summary>
        private bool m_isFirstSearchResult;
        /// <summary>
        /// Gates keyboard navigation and the removal of result items in the call menu.
        /// </summary>
        private bool m_isShowingSearchResult;
        /// <summary>
        /// One-shot debounce timer; its callback runs on a thread-pool thread.
        /// </summary>
        private readonly System.Threading.Timer m_triggerSearchTimer;
        private readonly ContactSearchUseCase m_useCase;

        private IVisualDropDownListOwner m_relatedDropDownListOwner;

        internal BlfVisualizationType BlfVisualization;
        /// <summary>
        /// When set, widget key presses are handed to this handler instead of placing a call.
        /// </summary>
        internal EventHandler FunctionKeyPressEventHandler;
        /// <summary>
        /// When set, widget menu clicks are handed to this handler instead of the default
        /// close-and-clear behaviour.
        /// </summary>
        internal EventHandler MenuItemClickEventHandler;

        /// <summary>
        /// The search box is assigned through its property, so its event handlers are attached
        /// here. The controller also registers on the server event queue and must be disposed to
        /// unregister.
        /// </summary>
        internal ContactSearchController(Control parentControl, BaseEdit searchBoxControl, UccServerConnection serverConnection, FormMain mainForm,
            BarManager barManager, DXErrorProvider dxErrorProvider, ContactSearchUseCase useCase)
        {
            IsDisposed = false;
            m_parentControl = parentControl;
            m_serverConnection = serverConnection;
            m_mainForm = mainForm;
            m_barManager = barManager;
            m_dxErrorProvider = dxErrorProvider;
            m_useCase = useCase;
            BlfVisualization = BlfVisualizationType.BlfRegularExpandOverlay;
            FunctionKeyPressEventHandler = null;
            m_relatedDropDownListOwner = this;
            // If the parent control does not implement IVisualDropDownListOwner, the cast yields
            // null.
            if (m_useCase == ContactSearchUseCase.ContactSearchCallMenu)
            {
                m_relatedDropDownListOwner = parentControl as IVisualDropDownListOwner;
            }

            // Created through the single-argument constructor, so the timer stays idle until
            // StartTimer sets a due time.
            m_triggerSearchTimer = new System.Threading.Timer(OnTimerTriggerSearch);
            SearchBoxControl = searchBoxControl;

            m_serverConnection?.EventQueue.AddEventHandler(OnUccEvent);
        }

        public void Dispose()
        {
            // Makes Dispose idempotent; a second call returns at once.
            if (IsDisposed)
            {
                return;
            }

            m_serverConnection?.EventQueue.RemoveEventHandler(OnUccEvent);
            // Going through the property setter detaches the search box's three event handlers.
            SearchBoxControl = null;
            m_parentControl = null;
            m_relatedDropDownListOwner = null;

            // The timer is stopped before IsDisposed is set, because StopTimer does nothing once
            // the flag is true.
            StopTimer();
            m_triggerSearchTimer.Dispose();

            IsDisposed = true;
        }

        internal BaseEdit SearchBoxControl
        {
            get => m_searchBoxControl;
            // The old control's handlers are removed before the new control's are added, so
            // replacing a control never leaves two subscriptions. Assigning null only detaches.
            set
            {
                if (m_searchBoxControl != null)
                {
                    m_searchBoxControl.EditValueChanged -= OnSearchBoxControl_EditValueChanged;
                    m_searchBoxControl.Leave -= OnSearchBoxControl_Leave;
                    m_searchBoxControl.KeyDown -= OnSearchBoxControl_KeyDown;
                    m_searchBoxControl = null;
                }

                m_searchBoxControl = value;
                if (m_searchBoxControl == null)
                {
                    return;
                }

                m_searchBoxControl.EditValueChanged += OnSearchBoxControl_EditValueChanged;
                m_searchBoxControl.Leave += OnSearchBoxControl_Leave;
                m_searchBoxControl.KeyDown += OnSearchBoxControl_KeyDown;
            }
        }

        internal VisualPopUpItemSearchBox CallButtonSearchBox
        {
            get => m_callButtonSearchBox;
            // Hooks InputChanged to the same edit handler the text box uses. This box gets no
            // Leave handler, so leaving it does not cancel the search.
            set
            {
                if (m_callButtonSearchBox != null)
                {
                    m_callButtonSearchBox.InputChanged -= OnSearchBoxControl_EditValueChanged;
                    m_callButtonSearchBox.KeyDown -= OnSearchBoxControl_KeyDown;
                    m_callButtonSearchBox = null;
                }

                m_callButtonSearchBox = value;
                if (m_callButtonSearchBox == null)
                {
                    return;
                }

                m_callButtonSearchBox.InputChanged += OnSearchBoxControl_EditValueChanged;
                m_callButtonSearchBox.KeyDown += OnSearchBoxControl_KeyDown;
            }
        }

        private void OnSearchBoxControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are only intercepted while results are shown; otherwise the box handles them
            // normally.
            if (!m_isShowingSearchResult)
            {
                return;
            }

            switch (e.KeyCode)
            {
                // Keys.Next is Page Down. It moves the selection down like the Down arrow, and
                // Handled stops the caret from moving.
                case Keys.Next:
                case Keys.Down:
                    SelectNextSearchResult(true);
                    e.Handled = true;
                    return;
                case Keys.Prior:
                case Keys.Up:
                    SelectNextSearchResult(false);
                    e.Handled = true;
                    return;
                // Return confirms the selected item but does not mark the key handled.
                case Keys.Return:
                    ConfirmSelectedSearchResult();
                    return;
                // Right opens the context menu only when the caret is at the end. For example,
                // with text "Ann" (length 3), SelectionStart 3 opens the menu, while
                // SelectionStart 1 just moves the caret.
                case Keys.Right:
                    if (sender is TextEdit textEdit)
                    {
                        var textLength = textEdit.Text.Length;
                        if (textEdit.SelectionStart >= textLength)
                        {
                            ShowContextMenuSelectedSearchResult();
                        }
                    }

                    return;
            }
        }

        /// <summary>
        /// Each navigation helper repeats the showing-results guard, then delegates to the main
        /// form with the related list owner.
        /// </summary>
        private void SelectNextSearchResult(bool directionDown)
        {
            if (!m_isShowingSearchResult)
            {
                return;
            }

            m_mainForm.SelectNextScrollingListItem(m_relatedDropDownListOwner, directionDown);
        }

        private void ConfirmSelectedSearchResult()
        {
            if (!m_isShowingSearchResult)
            {
                return;
            }

            m_mainForm.ConfirmSelectedScrollingListItem(m_relatedDropDownListOwner);
        }

        private void ShowContextMenuSelectedSearchResult()
        {
            if (!m_isShowingSearchResult)
            {
                return;
            }

            m_mainForm.ShowContextMenuSelectedScrollingListItem(m_relatedDropDownListOwner);
        }

        public bool IsDisposed { get; private set; }
        /// <summary>
        /// Shifts the drop-down from its default place just below the search box.
        /// </summary>
        internal Point Offset { get; set; }
        /// <summary>
        /// Extra width added to the search box width when the drop-down is first opened.
        /// </summary>
        internal int AdditionalWidth { get; set; }

        /// <summary>
        /// The text box is preferred over the call-button box; with neither set the result is
        /// empty.
        /// </summary>
        private string GetSearchBoxString()
        {
            if (m_searchBoxControl != null)
            {
                return m_searchBoxControl.Text;
            }

            if (m_callButtonSearchBox != null)
            {
                return m_callButtonSearchBox.Text;
            }

            return string.Empty;
        }

        private void SetSearchBoxString(string text)
        {
            // Writes to both boxes when both are set.
            if (m_searchBoxControl != null)
            {
                m_searchBoxControl.Text = text;
            }

            if (m_callButtonSearchBox != null)
            {
                m_callButtonSearchBox.Text = text;
            }
        }

        /// <summary>
        /// Runs on each edit. The timer is stopped first, so a search only starts one second after
        /// the last keystroke.
        /// </summary>
        private void OnSearchBoxControl_EditValueChanged(object sender, EventArgs e)
        {
            StopTimer();
            var input = GetSearchBoxString();
            // Empty input cancels and restores the call-menu items saved before results were
            // shown.
            if (string.IsNullOrEmpty(input))
            {
                CancelSearch(true);
                return;
            }

            // Input that fails UccUtils.NotDigitBracketPlusDotOrWhitespace cancels without
            // restoring the saved items and starts no timer.
            if (!UccUtils.NotDigitBracketPlusDotOrWhitespace.IsMatch(input))
            {
                CancelSearch(false);
                return;
            }

            StartTimer();
        }

        /// <summary>
        /// Leaving the text box cancels the search and closes or clears the result list.
        /// </summary>
        private void OnSearchBoxControl_Leave(object sender, EventArgs e)
        {
            CancelSearch(false);
        }

        /// <summary>
        /// Terminates the displayed function-key search first. In the call menu the drop-down stays
        /// open and only the result items are removed; other use cases close the list. Errors are
        /// cleared either way.
        /// </summary>
        private void CancelSearch(bool showCachedListItems)
        {
            TerminateDisplayedSearchRequest();
            switch (m_useCase)
            {
                case ContactSearchUseCase.ContactSearchCallMenu:
                    if (m_isShowingSearchResult)
                    {
                        m_mainForm.RemoveScrollingListItemsFromDropDownList(m_relatedDropDownListOwner);
                        m_isShowingSearchResult = false;
                    }

                    if (showCachedListItems && m_cachedListItemsScrolling != null)
                    {
                        m_mainForm.AddScrollingListItemsToDropDownList(m_relatedDropDownListOwner, m_cachedListItemsScrolling, false);
                        // The cache is dropped after it is restored, so the next search saves the
                        // list afresh.
                        m_cachedListItemsScrolling = null;
                    }

                    break;
                default:
                    m_mainForm.CloseDropDownList(m_relatedDropDownListOwner);
                    break;
            }

            ClearErrors();
        }

        /// <summary>
        /// Runs on a thread-pool thread. BeginInvoke moves the work to the UI thread because the
        /// handler reads controls and shows the list.
        /// </summary>
        private void OnTimerTriggerSearch(object state)
        {
            m_mainForm.BeginInvoke(new Action(HandleOnTimerTriggerSearch));
        }

        private void HandleOnTimerTriggerSearch()
        {
            // The input is checked again because it may have changed between the timer firing and
            // the invoke running.
            var input = GetSearchBoxString();
            if (string.IsNullOrEmpty(input))
            {
                ClearErrors();
                return;
            }

            if (!UccUtils.NotDigitBracketPlusDotOrWhitespace.IsMatch(input))
            {
                ClearErrors();
                return;
            }

            // Input whose trimmed length is under 2 characters only shows a warning. For example,
            // " S " trims to "S", length 1, so no search starts.
            if (input.Trim().Length < 2)
            {
                ShowErrorMinimumInput();
                return;
            }

            ClearErrors();

            // The new id is registered before any request goes out, so results for it are accepted
            // when they arrive.
            var searchId = Guid.NewGuid().ToString();
            lock (m_searchIds)
            {
                m_searchIds.Add(searchId);
            }

            // Called after the new id is added. It terminates only the previously displayed
            // search, so the new id stays live.
            CancelSearch(false);
            m_isFirstSearchResult = true;
            // Merging starts from an empty index for each search.
            ResetDummyFunctionKeyCache();

            m_logger.Debug($"Search for {input} in behalf of {m_parentControl}");
            // The function-key search depends on the "quickdial" permission and reports through
            // the event queue. The name search always runs. The address-book search depends on
            // "addressbook". All three run at the same time, and their results arrive in any
            // order.
            if (m_serverConnection.IsPermissionGranted("quickdial"))
            {
                m_serverConnection.SearchFunctionKeysAsync(input, searchId, true);
            }

            m_serverConnection.FindContactsByNameAsync(input, OnFindContactsByNameCallback);
            if (m_serverConnection.IsPermissionGranted("addressbook"))
            {
                m_serverConnection.RestApiWrapper.SearchContactsAsync(string.Empty, input, 0, 40, "familyname",
                    true, OnAddressBookResults);
            }
        }

        /// <summary>
        /// The short-input warning is attached only to the text box; with just a call-button box
        /// nothing is shown.
        /// </summary>
        private void ShowErrorMinimumInput()
        {
            if (m_dxErrorProvider == null)
            {
                return;
            }

            if (m_searchBoxControl == null)
            {
                return;
            }

            m_dxErrorProvider.SetError(m_searchBoxControl, UccUtils.GetString("MessageWarningSearchStringTooShort"));
            m_dxErrorProvider.SetErrorType(m_searchBoxControl, ErrorType.Warning);
        }

        private void ClearErrors()
        {
            // Clears every error on the provider, not only the one on the search box.
            m_dxErrorProvider?.ClearErrors();
        }

        private void TerminateDisplayedSearchRequest()
        {
            // The field is copied and set to null before terminating, so a repeated call finds
            // nothing to terminate.
            var lastSearchResult = m_lastSearchResult;
            if (lastSearchResult == null)
            {
                return;
            }

            m_lastSearchResult = null;
            TerminateSearchRequest(lastSearchResult.SearchId);
        }

        /// <summary>
        /// Removing the id first makes OnSearchResult ignore any results still coming for it; then
        /// the server is told to stop.
        /// </summary>
        private void TerminateSearchRequest(string searchId)
        {
            if (string.IsNullOrEmpty(searchId))
            {
                return;
            }

            lock (m_searchIds)
            {
                m_searchIds.Remove(searchId);
            }

            m_serverConnection.TerminateSearchRequest(searchId);
        }

        /// <summary>
        /// The REST callback is marshalled to the UI thread before any controls are touched.
        /// </summary>
        private void OnAddressBookResults(RestApiResult result)
        {
            m_mainForm.BeginInvoke(new Action(() => { HandleOnAddressBookResults(result); }));
        }

        private void ResetDummyFunctionKeyCache()
        {
            m_dummyFunctionKeysByPhoneNumber.Clear();
            m_dummyFunctionKeysByEMailAddress.Clear();
        }

        /// <summary>
        /// Returns true when the new key was merged into a key already shown for this search, so
        /// the caller creates no widget. A phone match also needs equal Name and Email; an e-mail
        /// match needs only equal Name. For example, if "A B" with phone 100 came from the
        /// function-key search, an address-book "A B" with phone 100 and the same e-mail is merged.
        /// </summary>
        private bool UpdateExistingDummyFunctionKey(UccFunctionKey newFunctionKey)
        {
            UccFunctionKey dummyFunctionKeyEntry = null;
            foreach (var phoneNumber in newFunctionKey.PhoneNumbers)
            {
                if (m_dummyFunctionKeysByPhoneNumber.TryGetValue(phoneNumber.Number, out var functionKey) &&
                    newFunctionKey.Name == functionKey.Name &&
                    newFunctionKey.Email == functionKey.Email)
                {
                    dummyFunctionKeyEntry = functionKey;
                    break;
                }
            }

            if (dummyFunctionKeyEntry == null)
            {
                foreach (var eMailAddress in newFunctionKey.EMailAddresses)
                {
                    if (m_dummyFunctionKeysByEMailAddress.TryGetValue(eMailAddress, out var functionKey) &&
                        newFunctionKey.Name == functionKey.Name)
                    {
                        dummyFunctionKeyEntry = functionKey;
                        break;
                    }
                }

                // With no match, the new key is indexed so later results can merge into it, and
                // false tells the caller to create a widget.
                if (dummyFunctionKeyEntry == null)
                {
                    AddToDummyFunctionKeyCache(newFunctionKey);
                    return false;
                }
            }

            UpdateFunctionKey(dummyFunctionKeyEntry, newFunctionKey);
            // Re-indexes the merged key so any numbers or addresses it just gained also point to
            // it.
            AddToDummyFunctionKeyCache(dummyFunctionKeyEntry);
            // A synthetic state event is routed by the existing key's id, so its widgets redraw
            // with the merged data.
            var functionKeyStateEvent = new UccFunctionKeyStateEvent(dummyFunctionKeyEntry);
            ForwardUccEventToFunctionKeys(functionKeyStateEvent);
            return true;
        }

        private void AddToDummyFunctionKeyCache(UccFunctionKey functionKey)
        {
            // A later key replaces an earlier one under the same number or address.
            foreach (var phoneNumber in functionKey.PhoneNumbers)
            {
                m_dummyFunctionKeysByPhoneNumber[phoneNumber.Number] = functionKey;
            }

            foreach (var eMailAddress in functionKey.EMailAddresses)
            {
                m_dummyFunctionKeysByEMailAddress[eMailAddress] = functionKey;
            }
        }

        /// <summary>
        /// Adds to the existing key the phone numbers, fax numbers and e-mail addresses it lacks,
        /// comparing number strings and address strings. Empty Phone, Fax or Email fields are then
        /// filled from the first list entry. The avatar is copied only when the existing key has
        /// none.
        /// </summary>
        private void UpdateFunctionKey(UccFunctionKey existingFunctionKey, UccFunctionKey newFunctionKey)
        {
            foreach (var phoneNumber in newFunctionKey.PhoneNumbers)
            {
                if (existingFunctionKey.PhoneNumbers.Find(entry => string.Equals(entry.Number, phoneNumber.Number)) == null)
                {
                    existingFunctionKey.PhoneNumbers.Add(phoneNumber);
                }
            }

            foreach (var phoneNumber in newFunctionKey.FaxNumbers)
            {
                if (existingFunctionKey.FaxNumbers.Find(entry => string.Equals(entry.Number, phoneNumber.Number)) == null)
                {
                    existingFunctionKey.FaxNumbers.Add(phoneNumber);
                }
            }

            foreach (var eMailAddress in newFunctionKey.EMailAddresses)
            {
                if (!existingFunctionKey.EMailAddresses.Contains(eMailAddress))
                {
                    existingFunctionKey.EMailAddresses.Add(eMailAddress);
                }
            }

            if (string.IsNullOrEmpty(existingFunctionKey.Phone))
            {
                var candidate = existingFunctionKey.PhoneNumbers.FirstOrDefault();
                existingFunctionKey.Phone = candidate?.Number;
            }

            if (string.IsNullOrEmpty(existingFunctionKey.Fax))
            {
                var candidate = existingFunctionKey.FaxNumbers.FirstOrDefault();
                existingFunctionKey.Fax = candidate?.Number;
            }

            if (string.IsNullOrEmpty(existingFunctionKey.Email))
            {
                existingFunctionKey.Email = existingFunctionKey.EMailAddresses.FirstOrDefault();
            }

            if (existingFunctionKey.Avatar == null && newFunctionKey.Avatar != null)
            {
                existingFunctionKey.Avatar = newFunctionKey.Avatar;
            }
        }

        private void HandleOnAddressBookResults(RestApiResult result)
        {
            // Results of any other type are ignored.
            if (!(result is RestApiResultUccResolvedContact typedResult))
            {
                return;
            }

            // Write search result debug log
            m_logger.Trace($"Received addresbook search results: '{typedResult.SearchTerm}' -> count: {typedResult.ResolvedContacts.Count}");
            foreach (var uccResolvedContact in typedResult.ResolvedContacts)
            {
                m_logger.Trace("Addresbook result: " + uccResolvedContact.FirstName + ", " + uccResolvedContact.LastName + ", " +
                               uccResolvedContact.Company + ", ");
            }

            // Joins the name-search path; this method already runs on the UI thread.
            HandleOnFindContactsByNameCallback(typedResult.SearchTerm, typedResult.ResolvedContacts);
        }

        private void OnFindContactsByNameCallback(string searchString, List<UccResolvedContact> resolvedContacts)
        {
            // Empty result lists are dropped before any marshalling to the UI thread.
            if (resolvedContacts.Count == 0)
            {
                return;
            }

            // Write search result debug log
            m_logger.Trace($"Received Outlook search results: '{searchString}' -> count: {resolvedContacts.Count}");
            foreach (var uccResolvedContact in resolvedContacts)
            {
                m_logger.Trace("Outlook result: " + uccResolvedContact.FirstName + ", " + uccResolvedContact.LastName + ", " +
                               uccResolvedContact.Company);
            }

            // The list is passed to the UI thread as is; the handler there checks whether the
            // search text is still current.
            m_mainForm.BeginInvoke(new Action(() => { HandleOnFindContactsByNameCallback(searchString, resolvedContacts); }));
        }

        /// <summary>
        /// Turns contacts into quick-dial keys and shows each key that was not merged into an
        /// existing one. Results are discarded if the box text no longer equals the term they were
        /// searched for.
        /// </summary>
        private void HandleOnFindContactsByNameCallback(string searchString, List<UccResolvedContact> resolvedContacts)
        {
            if (searchString != GetSearchBoxString())
            {
                return;
            }

            var listItemsScrolling = new List<Control>();
            var minWidth = 0;
            foreach (var contact in resolvedContacts)
            {
                // Contacts without phone numbers are skipped in the default, call-menu and
                // choose-phone cases; contacts without fax numbers are skipped when choosing a
                // fax. Other use cases skip none.
                switch (m_useCase)
                {
                    case ContactSearchUseCase.ContactSearchDefault:
                    case ContactSearchUseCase.ContactSearchCallMenu:
                    case ContactSearchUseCase.ContactSearchChoosePhoneNumber:
                        if (contact.PhoneNumbers.Count == 0)
                        {
                            continue;
                        }

                        break;
                    case ContactSearchUseCase.ContactSearchChooseFaxNumber:
                        if (contact.FaxNumbers.Count == 0)
                        {
                            continue;
                        }

                        break;
                }

                // Each contact gets a fresh random id, which is the key its widget is registered
                // under. The number and address lists are assigned by reference from the contact.
                var functionKey = new UccFunctionKey
                {
                    Id = Guid.NewGuid().ToString(), KeyType = UccFunctionKeyType.TypeQuickDial,
                    Name = UccUtils.MakeDisplayName(contact.FirstName, contact.LastName, contact.Name, contact.Company),
                    PhoneNumbers = contact.PhoneNumbers, FaxNumbers = contact.FaxNumbers, EMailAddresses = contact.EMailAddresses
                };

                // The first number of each type fills its slot: office fills Phone, other fills
                // InternalPhone, mobile and home fill their fields, and a fax-typed entry fills
                // Phone2.
                foreach (var numberEntry in contact.PhoneNumbers)
                {
                    switch (numberEntry.NumberType)
                    {
                        case UccPhoneNumberType.PhoneNumberOther:
                            if (string.IsNullOrEmpty(functionKey.InternalPhone))
                            {
                                functionKey.InternalPhone = numberEntry.Number;
                            }

                            break;
                        case UccPhoneNumberType.PhoneNumberMobile:
                            if (string.IsNullOrEmpty(functionKey.MobilePhone))
                            {
                                functionKey.MobilePhone = numberEntry.Number;
                            }

                            break;
                        case UccPhoneNumberType.PhoneNumberHome:
                            if (string.IsNullOrEmpty(functionKey.HomePhone))
                            {
                                functionKey.HomePhone = numberEntry.Number;
                            }

                            break;
                        case UccPhoneNumberType.PhoneNumberOffice:
                            if (string.IsNullOrEmpty(functionKey.Phone))
                            {
                                functionKey.Phone = numberEntry.Number;
                            }

                            break;
                        case UccPhoneNumberType.PhoneNumberFax:
                            if (string.IsNullOrEmpty(functionKey.Phone2))
                            {
                                functionKey.Phone2 = numberEntry.Number;
                            }

                            break;
                            break;
                        case UccPhoneNumberType.PhoneNumberFaxHome:
                            break;
                        case UccPhoneNumberType.PhoneNumberFaxOther:
                            break;
                    }
                }

                // The fax list fills Fax, HomeFax and OtherFax with the first entry of each type;
                // phone-typed entries there are ignored.
                foreach (var faxEntry in contact.FaxNumbers)
                {
                    switch (faxEntry.NumberType)
                    {
                        case UccPhoneNumberType.PhoneNumberFax:
                            if (string.IsNullOrEmpty(functionKey.Fax))
                            {
                                functionKey.Fax = faxEntry.Number;
                            }

                            break;
                        case UccPhoneNumberType.PhoneNumberFaxHome:
                            if (string.IsNullOrEmpty(functionKey.HomeFax))
                            {
                                functionKey.HomeFax = faxEntry.Number;
                            }

                            break;
                        case UccPhoneNumberType.PhoneNumberFaxOther:
                            if (string.IsNullOrEmpty(functionKey.OtherFax))
                            {
                                functionKey.OtherFax = faxEntry.Number;
                            }

                            break;
                        case UccPhoneNumberType.PhoneNumberOther:
                            break;
                        case UccPhoneNumberType.PhoneNumberOffice:
                            break;
                        case UccPhoneNumberType.PhoneNumberHome:
                            break;
                        case UccPhoneNumberType.PhoneNumberMobile:
                            break;
                            break;
                            break;
                    }
                }

                // Null when the contact has no e-mail address.
                functionKey.Email = contact.EMailAddresses.FirstOrDefault();

                // These keys have no server-side state, so they start inactive with presence and
                // telephony unavailable.
                functionKey.State = UccFunctionKeyState.FunctionKeyStateInactive;
                if (!string.IsNullOrEmpty(contact.PicturePath))
                {
                    try
                    {
                        // A picture that cannot be loaded is logged, and the key stays without an
                        // avatar.
                        functionKey.Avatar = Image.FromFile(contact.PicturePath);
                    }
                    catch (Exception error)
                    {
                        m_logger.ErrorException("Bitmap.FromFile", error);
                    }
                }

                functionKey.UserState = new UccUserState
                {
                    ChatPresence = UccXmppPresenceState.Unavailable, ChatPresenceMessage = string.Empty,
                    TelephonyState = UccTelephonyUserState.Unavailable
                };
                // A widget is created only when the key was not merged. IsDummyBlf marks it as
                // built from contact data.
                if (UpdateExistingDummyFunctionKey(functionKey) == false)
                {
                    var ctrl = new WidgetBusyLampField(functionKey, m_serverConnection, m_mainForm,
                        m_barManager, BlfVisualization)
                    {
                        Anchor = AnchorStyles.Left | AnchorStyles.Right, SuppressDoubleClick = true,
                        SuppressDefaultKeyPressAction = true,
                        IsPhoneNumberSelectionBlf = (m_useCase == ContactSearchUseCase.ContactSearchChoosePhoneNumber),
                        IsFaxNumberSelectionBlf = (m_useCase == ContactSearchUseCase.ContactSearchChooseFaxNumber),
                        IsDummyBlf = true
                    };
                    ctrl.FunctionKeyPressed += ctrl_FunctionKeyPressed;
                    ctrl.MenuItemClicked += ctrl_MenuItemClicked;

                    // Holds the minimum width of the last widget created; it feeds the drop-down
                    // width.
                    minWidth = ctrl.MinimumSize.Width;

                    listItemsScrolling.Add(ctrl);

                    m_functionKeyWidgets.Add(functionKey.Id, ctrl);
                }
            }

            // Nothing is shown if every contact was skipped or merged.
            if (listItemsScrolling.Count == 0)
            {
                return;
            }

            // Contact results are appended at the end, while function-key results go to the front.
            ShowSearchResult(listItemsScrolling, minWidth, false);
        }

        /// <summary>
        /// May be called from a server thread. Only function-key events are queued, and a drain is
        /// scheduled on the UI thread only if none is pending.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
            if (uccEvent.EventFilter != UccEventTypeFilter.UccFunctionKeyEvents)
            {
                return;
            }

            lock (m_uccEventQueueHandlerLock)
            {
                m_uccEventQueue.Enqueue(uccEvent);
                if (m_isAsyncEventHandlerRunning)
                {
                    return;
                }

                m_isAsyncEventHandlerRunning = true;
                m_mainForm.BeginInvoke(new MethodInvoker(HandleUccEventsAsyncOnMainThread));
            }
        }

        /// <summary>
        /// Drains the queue on the UI thread. When the queue looks empty, it is checked again under
        /// the lock before the flag is cleared. Without that check, an event queued while
        /// OnUccEvent still saw the flag as true would wait until the next event arrived.
        /// </summary>
        private void HandleUccEventsAsyncOnMainThread()
        {
            while (true)
            {
                if (m_uccEventQueue.TryDequeue(out var uccEvent))
                {
                    HandleUccEvent(uccEvent);
                    continue;
                }

                lock (m_uccEventQueueHandlerLock)
                {
                    if (!m_uccEventQueue.IsEmpty)
                    {
                        continue;
                    }

                    m_isAsyncEventHandlerRunning = false;
                    return;
                }
            }
        }

        private void HandleUccEvent(UccEventBase uccEvent)
        {
            // Search results go to the search-id check; every other event is routed to widgets by
            // function key id.
            switch (uccEvent.EventType)
            {
                case UccEventType.UccSearchFunctionKeyAsyncEvent:
                    var searchResultEvent = uccEvent as UccSearchFunctionKeyAsyncEvent;
                    if (searchResultEvent == null)
                    {
                        return;
                    }

                    OnSearchResult(searchResultEvent.SearchResult);
                    return;
                default:
                    ForwardUccEventToFunctionKeys(uccEvent);
                    return;
            }
        }

        /// <summary>
        /// Decides under the lock what to do with a result, then shows or terminates it after
        /// releasing the lock. Unknown ids are ignored. Zero results are terminated on the server,
        /// but the id stays in the set. A term that no longer matches the box text is removed and
        /// terminated. Only a matching term is shown.
        /// </summary>
        internal void OnSearchResult(UccFunctionKeySearchResult searchResult)
        {
            var showResult = false;
            var sendTermination = false;
            lock (m_searchIds)
            {
                if (m_searchIds.Contains(searchResult.SearchId) == false)
                {
                    sendTermination = false;
                }
                else
                {
                    // Write search result debug log
                    m_logger.Trace($"Received function key search results: '{searchResult.SearchTerm}' -> count: {searchResult.FunctionKeys.Count}");
                    foreach (var functionKey in searchResult.FunctionKeys)
                    {
                        m_logger.Trace("Function key result: " + functionKey.Name);
                    }

                    if (searchResult.FunctionKeys.Count == 0)
                    {
                        // Avoid zero result searches to remain uninterrupted
                        sendTermination = true;
                    }
                    else
                    {
                        if (searchResult.SearchTerm != GetSearchBoxString())
                        {
                            m_searchIds.Remove(searchResult.SearchId);
                            sendTermination = true;
                        }
                        else
                        {
                            showResult = true;
                        }
                    }
                }
            }

            if (showResult)
            {
                ShowSearchResult(searchResult);
            }

            if (sendTermination)
            {
                m_serverConnection.TerminateSearchRequest(searchResult.SearchId);
            }
        }

        /// <summary>
        /// Builds widgets for quick-dial keys only. When choosing a fax, keys without a fax, home
        /// fax or other fax number are skipped. Each key shown is indexed, so name and address-book
        /// results for the same person merge into it. The result is recorded as displayed, and its
        /// items are inserted at the top of the list.
        /// </summary>
        private void ShowSearchResult(UccFunctionKeySearchResult searchResult)
        {
            var listItemsScrolling = new List<Control>();
            var minWidth = 0;

            foreach (var functionKey in searchResult.FunctionKeys)
            {
                if (functionKey.KeyType != UccFunctionKeyType.TypeQuickDial)
                {
                    continue;
                }

                switch (m_useCase)
                {
                    case ContactSearchUseCase.ContactSearchChooseFaxNumber:
                        if (string.IsNullOrEmpty(functionKey.Fax) &&
                            string.IsNullOrEmpty(functionKey.HomeFax) &&
                            string.IsNullOrEmpty(functionKey.OtherFax))
                        {
                            continue;
                        }

                        break;
                    default:
                        break;
                }

                var ctrl = new WidgetBusyLampField(functionKey, m_serverConnection, m_mainForm,
                    m_barManager, BlfVisualization)
                {
                    Anchor = AnchorStyles.Left | AnchorStyles.Right,
                    SuppressDoubleClick = true,
                    SuppressDefaultKeyPressAction = true,
                    IsPhoneNumberSelectionBlf = (m_useCase == ContactSearchUseCase.ContactSearchChoosePhoneNumber),
                    IsFaxNumberSelectionBlf = (m_useCase == ContactSearchUseCase.ContactSearchChooseFaxNumber)
                };

                ctrl.FunctionKeyPressed += ctrl_FunctionKeyPressed;
                ctrl.MenuItemClicked += ctrl_MenuItemClicked;

                minWidth = ctrl.MinimumSize.Width;

                listItemsScrolling.Add(ctrl);

                m_functionKeyWidgets.Add(functionKey.Id, ctrl);
                AddToDummyFunctionKeyCache(functionKey);
            }

            m_lastSearchResult = searchResult;
            ShowSearchResult(listItemsScrolling, minWidth, true);
        }

        /// <summary>
        /// Registers a widget created elsewhere so it receives events routed by that key id.
        /// </summary>
        internal void AddDefaultCallMenuBlfWidget(string functionKeyId, InterfaceWidget widget)
        {
            m_functionKeyWidgets.Add(functionKeyId, widget);
        }

        /// <summary>
        /// In the call menu, the existing items are saved once, and results are added to the list
        /// that is already open. In other cases, the first batch opens a new drop-down below the
        /// search box and later batches are appended; an empty batch or a missing search box shows
        /// nothing.
        /// </summary>
        private void ShowSearchResult(List<Control> listItemsScrolling, int minWidth, bool insertAtFirstPosition)
        {
            if (m_useCase == ContactSearchUseCase.ContactSearchCallMenu)
            {
                if (!m_isShowingSearchResult && m_cachedListItemsScrolling == null)
                {
                    m_cachedListItemsScrolling = m_mainForm.RevokeScrollingListItemsFromDropDownList(m_relatedDropDownListOwner);
                }

                m_isShowingSearchResult = true;
                m_isFirstSearchResult = false;
                m_mainForm.AddScrollingListItemsToDropDownList(m_relatedDropDownListOwner, listItemsScrolling, insertAtFirstPosition);
                return;
            }

            if (m_searchBoxControl == null)
            {
                return;
            }

            if (listItemsScrolling.Count == 0)
            {
                return;
            }

            m_isShowingSearchResult = true;
            if (!m_isFirstSearchResult)
            {
                m_mainForm.AddScrollingListItemsToDropDownList(m_relatedDropDownListOwner, listItemsScrolling, insertAtFirstPosition);
                return;
            }

            m_isFirstSearchResult = false;
            // Computed in the parent control's coordinates from the box's bottom-left corner plus
            // Offset, then converted to screen coordinates.
            var parentPoint = new Point(m_searchBoxControl.Location.X + Offset.X, m_searchBoxControl.Location.Y + m_searchBoxControl.Height + Offset.Y);
            var defaultListItems = new List<Control>();
            var width = m_searchBoxControl.Width + AdditionalWidth;
            // The list is at least 20 pixels wider than the widget minimum. For example, a
            // 200-pixel box with AdditionalWidth 0 and minWidth 250 gives width 270.
            if (width < minWidth + 20)
            {
                width = minWidth + 20;
            }

            var parentForm = m_parentControl.FindForm();
            m_mainForm.ShowDropDownList(parentForm, m_parentControl.PointToScreen(parentPoint), width,
                m_relatedDropDownListOwner, defaultListItems, listItemsScrolling, true, m_searchBoxControl, true);
        }

        /// <summary>
        /// A custom handler takes precedence. The call menu leaves the list open; other use cases
        /// close it, and only the default use case also clears the box.
        /// </summary>
        private void ctrl_MenuItemClicked(object sender, EventArgs e)
        {
            if (MenuItemClickEventHandler != null)
            {
                MenuItemClickEventHandler(sender, e);
                return;
            }

            if (m_useCase == ContactSearchUseCase.ContactSearchCallMenu)
            {
                return;
            }

            m_mainForm.CloseDropDownList(m_relatedDropDownListOwner);
            if (m_useCase == ContactSearchUseCase.ContactSearchDefault)
            {
                SetSearchBoxString(string.Empty);
            }
        }

        /// <summary>
        /// Without a custom handler, a key press places a call. Dial-out URI keys dial their id and
        /// other keys dial their primary number; with no number nothing happens. After the call the
        /// list is closed and the box cleared.
        /// </summary>
        private void ctrl_FunctionKeyPressed(object sender, EventArgs e)
        {
            if (FunctionKeyPressEventHandler != null)
            {
                FunctionKeyPressEventHandler(sender, e);
                return;
            }

            var widget = sender as WidgetBusyLampField;
            var functionKey = widget?.FunctionKey;
            if (functionKey == null)
            {
                return;
            }

            var phoneNumber = functionKey.KeyType == UccFunctionKeyType.UccDialoutUri
                ? functionKey.Id
                : functionKey.GetPrimaryPhoneNumber();

            if (string.IsNullOrEmpty(phoneNumber))
            {
                return;
            }

            m_logger.Info("Place call to: {0}", phoneNumber);
            m_serverConnection.PlaceCallWithPhoneEx(phoneNumber, string.Empty, UccPhoneNumberSource.IsFromAddressbook, true);
            m_mainForm.CloseDropDownList(m_relatedDropDownListOwner);
            SetSearchBoxString(string.Empty);
        }

        /// <summary>
        /// State updates reach every widget registered for the key. Each widget's exception is
        /// logged so one failing widget does not stop the others.
        /// </summary>
        public void UpdateFunctionKeyState(UccFunctionKeyStateEvent functionKeyEvent)
        {
            if (!m_functionKeyWidgets.TryGetValue(functionKeyEvent.FunctionKey.Id, out var listOfFunctionKeyWidgets))
            {
                return;
            }

            foreach (var ctrl in listOfFunctionKeyWidgets)
            {
                try
                {
                    ctrl.OnUccEvent(functionKeyEvent);
                }
                catch (Exception error)
                {
                    m_logger.ErrorException("", error);
                }
            }
        }

        public void ForwardUccEventToFunctionKeys(UccEventBase uccEvent)
        {
            var functionKeyId = string.Empty;
            // Only state, redirection and call-info events carry an id; for other event types the
            // id stays empty before the lookup.
            switch (uccEvent.EventType)
            {
                case UccEventType.UccFunctionKeyStateEvent:
                    functionKeyId = ((UccFunctionKeyStateEvent)uccEvent).FunctionKey.Id;
                    break;
                case UccEventType.UccGetRedirectionsForKeyAsyncEvent:
                    functionKeyId = ((UccGetRedirectionsForKeyAsyncEvent)uccEvent).FunctionKeyId;
                    break;
                case UccEventType.UccGetCallInfoForKeyAsyncEvent:
                    functionKeyId = ((UccGetCallInfoForKeyAsyncEvent)uccEvent).FunctionKeyId;
                    break;
            }

            if (!m_functionKeyWidgets.TryGetValue(functionKeyId, out var listOfFunctionKeyWidgets))
            {
                return;
            }

            foreach (var ctrl in listOfFunctionKeyWidgets)
            {
                try
                {
                    ctrl.OnUccEvent(uccEvent);
                }
                catch (Exception error)
                {
                    m_logger.ErrorException("", error);
                }
            }
        }

        /// <summary>
        /// Terminates the displayed search and disposes and forgets every busy-lamp widget. When
        /// saved call-menu items exist, they are disposed and the custom handlers are cleared.
        /// Errors are logged rather than thrown.
        /// </summary>
        public void DropDownListClosed()
        {
            try
            {
                TerminateDisplayedSearchRequest();
                foreach (var listOfWidgets in m_functionKeyWidgets.Values)
                {
                    foreach (var widget in listOfWidgets)
                    {
                        (widget as WidgetBusyLampField)?.Dispose();
                    }
                }

                m_functionKeyWidgets.Clear();
                if (m_cachedListItemsScrolling == null)
                {
                    return;
                }

                foreach (var item in m_cachedListItemsScrolling)
                {
                    item.Dispose();
                }

                m_cachedListItemsScrolling.Clear();
                m_cachedListItemsScrolling = null;
                FunctionKeyPressEventHandler = null;
                MenuItemClickEventHandler = null;
            }
            catch (Exception error)
            {
                m_logger.ErrorException("Caught exception on terminating search request", error);
            }
        }

        /// <summary>
        /// Change reschedules the one-shot timer to 1000 ms, so each call pushes the search back.
        /// The disposed check avoids touching a disposed timer.
        /// </summary>
        private void StartTimer()
        {
            if (IsDisposed)
            {
                return;
            }

            m_triggerSearchTimer.Change(1000, Timeout.Infinite);
        }

        /// <summary>
        /// An infinite due time and period stop the timer without disposing it.
        /// </summary>
        private void StopTimer()
        {
            if (IsDisposed)
            {
                return;
            }

            m_triggerSearchTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }
    }
}
