/*
 * Drives a panel that lists live calls, a call history, phone numbers from the selected email or
 * contact, and autocomplete dial suggestions. InitCallbacks reads the connection state and
 * subscribes to the call controller, phone number cache, email controller and contact controller;
 * Cleanup removes those same handlers, so InitCallbacks must run before any events are expected.
 * Call history events are handled on worker tasks that share m_callListEntries under a lock, and
 * each change is published to CallHistory through the Dispatcher. Live call events update Calls
 * only inside Dispatcher calls. Names come from the phone number cache, with a per-number memo
 * kept for call history entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Windows.Forms;
using NLog;
using OutlookConnector.Properties;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using UccAPI;
using UccWrapper.UccServiceReference;

namespace OutlookConnector.ViewModels {
    public class MainControlViewModel : ViewModelBase {
        private static readonly Logger logger =
            LogManager.GetCurrentClassLogger();

        private readonly PhoneNumberCache m_phoneNumberCache;
        private readonly ContactController m_contactController;
        private readonly EmailController m_emailController;

        /// <summary>
        /// Kept only so the SelectedItem getter can return the last pick; setting it also places a
        /// call.
        /// </summary>
        private AutoCompleteContactItemViewModel m_selectedItem;

        private ObservableCollection<OutlookCallHistoryViewModel> m_callHistory;
        private ObservableCollection<CallViewModel>               m_calls;

        private RelayCommand m_showSettingsCommand;
        private RelayCommand m_syncStartStopCommand;
        /// <summary>
        /// Backing value for IsCyterenClientConnected; the setter compares against it to ignore
        /// repeated reports of the same state.
        /// </summary>
        private bool         m_isCyterenClientConnected;
        private ContactViewModel m_selectedContact;
        private UccPhoneNumberConverter m_phoneNumberConverter;
        private string       m_syncStatusText    = "";
        private string       m_syncStatusTooltip = "";
        private string       m_syncButtonText    = "";
        
        /// <summary>
        /// Master call history list. It is read and written only under lock on itself, because CDR
        /// handlers, name refreshes and ShowCallListAsync all run on worker tasks. Newest entries
        /// sit at index 0.
        /// </summary>
        private readonly List<UccCallListEntry> m_callListEntries = new List<UccCallListEntry>();
        /// <summary>
        /// Memo of resolved contacts keyed by the raw PhoneNumber string of a call history entry.
        /// It is concurrent because name resolution runs on several worker tasks at once.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, UccResolvedContact> m_cachedResolvedContactInfos =
            new System.Collections.Concurrent.ConcurrentDictionary<string, UccResolvedContact>();
        /// <summary>
        /// Set from the last full CDR batch and guarded by the same lock as m_callListEntries. When
        /// true, the published history gets a trailing "load more" item.
        /// </summary>
        private bool m_moreDataAvailable;
        private ObservableCollection<SimplePhoneNumberViewModel> m_emailPhoneNumbers;
        /// <summary>
        /// Starts at 1.0, so the first ApplyDpiScaleFactor call sets the scale directly to the DPI
        /// factor.
        /// </summary>
        private double  m_scaleValue = 1.0;

        public MainControlViewModel(PhoneNumberCache       phoneNumberCache,
                                    CallController    callController,
                                    ContactController contactController, 
                                    EmailController emailController, 
                                    Dispatcher             dispatcher) {
            logger.Trace("()");

            // Any exception here is logged and swallowed, so the instance still exists but may
            // lack some fields, such as the converter or the sync button caption.
            try {
                // A hidden placeholder contact, so bindings to SelectedContact have an object
                // before any contact is selected.
                SelectedContact =
                    new ContactViewModel {
                                             IsVisible = false
                                         };

                m_phoneNumberCache = phoneNumberCache;
                m_contactController = contactController;
                m_emailController = emailController;
                CallController     = callController;
                Dispatcher         = dispatcher;

                Calls = new ObservableCollection<CallViewModel>();
                // Autocomplete reuses the add-in's shared converter to normalise numbers.
                // LineConfigChanged updates that same object, so later searches pick up new
                // country and area codes.
                m_phoneNumberConverter = AddinModule.CurrentInstance.PhoneNumberConverter;

                ContactSyncButtonText = OutlookConnectorStrings.CaptionSyncButtonStart;
            }
            catch (Exception e) {
                logger.ErrorException("", e);
            }

            logger.Trace("Done");
        }

        private Dispatcher Dispatcher { get; set; }

        public CallController CallController {get; set; }

        /// <summary>
        /// Multiplies rather than assigns, so repeated calls compound: starting at 1.0, a factor of
        /// 1.5 gives 1.5, and a second call gives 2.25.
        /// </summary>
        internal void ApplyDpiScaleFactor(float dpiScaleFactor) {
            ScaleValue *= dpiScaleFactor;
        }

        public double ScaleValue {
            get {
                return m_scaleValue;
            }
            set {
                m_scaleValue = value;
                NotifyPropertyChanged(() => ScaleValue);
            }
        }

        public bool HasEmailPhoneNumbers {
            get {
                // False both before InitCallbacks creates the collection (null) and when the
                // current collection is empty.
                return EmailPhoneNumbers != null && EmailPhoneNumbers.Any();
            }
        }

        public ObservableCollection<SimplePhoneNumberViewModel> EmailPhoneNumbers {
            get {
                return m_emailPhoneNumbers;
            }
            // The value must not be null, because a handler is attached to it immediately. Each
            // new collection gets its own CollectionChanged handler, so later adds and removes
            // still refresh HasEmailPhoneNumbers.
            set {
                m_emailPhoneNumbers = value;
                m_emailPhoneNumbers.CollectionChanged += (sender, args) => {
                    NotifyPropertyChanged(() => HasEmailPhoneNumbers);
                };
                // Both properties are raised on replacement, because a new collection can change
                // emptiness without any CollectionChanged event firing.
                NotifyPropertyChanged(() => EmailPhoneNumbers);
                NotifyPropertyChanged(() => HasEmailPhoneNumbers);
            }
        }

        public ContactViewModel SelectedContact {
            get { return m_selectedContact; }
            set {
                m_selectedContact = value;
                NotifyPropertyChanged(() => SelectedContact); 
            }
        }


        public string ContactSyncStatus {
            get { return m_syncStatusText; }
            set {
                m_syncStatusText = value;
                NotifyPropertyChanged(() => ContactSyncStatus);
            }
        }

        public string ContactSyncStatusTooltip {
            get { return m_syncStatusTooltip; }
            set {
                m_syncStatusTooltip = value;
                NotifyPropertyChanged(() => ContactSyncStatusTooltip);
            }
        }

        public string ContactSyncButtonText {
            get { return m_syncButtonText; }
            set {
                m_syncButtonText = value;
                NotifyPropertyChanged(() => ContactSyncButtonText);
            }
        }

        public bool IsCyterenClientConnected {
            get {
                return m_isCyterenClientConnected;
            }
            set {
                // Repeated reports of the same state do nothing, which avoids refetching the call
                // list or clearing calls twice.
                if (value == m_isCyterenClientConnected)
                {
                    return;
                }
                logger.Trace("Set IsCyterenClientConnected: {0}", value);
                m_isCyterenClientConnected = value;
                // The line configuration is applied first, so the converter has the current
                // country, area code and internal ranges before the call list request below.
                if (m_isCyterenClientConnected)
                {
                    CallController_LineConfigChanged();
                }
                NotifyPropertyChanged(() => IsCyterenClientConnected);
                // Connecting requests a fresh call list (not user-initiated). Disconnecting fades
                // out and removes every live call entry; the call history is left untouched.
                if (value)
                {
                    // When we are connected to CYTEREN -> get call protocol                    
                    logger.Trace("Client is connected -> refresh call protocol");
                    RefreshCallProtocol(false);
                }
                else {
                    // When client is disconnected then remove all calls
                    logger.Trace("Client is disconnected");
                    RemoveAllCalls();
                }
            }
        }
        
        public RelayCommand ShowSettingsCommand {
            get {
                if (m_showSettingsCommand != null) return m_showSettingsCommand;

                m_showSettingsCommand = new RelayCommand(param =>
                {
                    // Snapshots the two settings that shape the call list request, so they can be
                    // compared after the modal dialog closes.
                    var showGroupCalls = AddinModule.CurrentInstance.Settings.ShowGroupCallsInProtocol;
                    var maxCallLogEntries = AddinModule.CurrentInstance.Settings.MaxCallLogEntries;

                    var formSettings = new FormSettings(AddinModule.CurrentInstance.Settings, m_phoneNumberCache);
                    formSettings.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                    // ShowDialog blocks until the settings form is closed, so everything below
                    // sees the saved settings.
                    formSettings.ShowDialog();

                    // Always reapplied, because the preview parsing options for emails and
                    // contacts may have been switched in the dialog.
                    ListenForExplorerSelectionChangeEventsIfConfigured();

                    // The call list is refetched only when group call visibility or the maximum
                    // entry count changed. Example: MaxCallLogEntries going from 50 to 60 triggers
                    // a refresh; a change only to popup options does not.
                    if (showGroupCalls == AddinModule.CurrentInstance.Settings.ShowGroupCallsInProtocol && maxCallLogEntries == AddinModule.CurrentInstance.Settings.MaxCallLogEntries)
                    {
                        // Setting was not changed
                        return;
                    }
                    // Runs on every settings save that reaches this point. It does not wait for
                    // the result, which arrives later through the NewCdrEntries event.
                    RefreshCallProtocol(false);
                });
                return m_showSettingsCommand;
            }
        }

        /// <summary>
        /// Starts or stops email and contact selection observing to match the two preview settings.
        /// Returns false if any enabled observer failed to start; a disabled one is just stopped
        /// and never affects the result.
        /// </summary>
        internal bool ListenForExplorerSelectionChangeEventsIfConfigured() {
            bool returnValue = true;
            if (AddinModule.CurrentInstance.Settings.ParseEMailsForPhoneNumbersInPreview) {
                if (!m_emailController.StartObserving()) {
                    returnValue = false;
                }
            }
            else {
                m_emailController.StopObserving();
            }

            if (AddinModule.CurrentInstance.Settings.ParseContactsForPhoneNumbersInPreview) {
                if (!m_contactController.StartObserving()) {
                    returnValue = false;
                }
            }
            else {
                m_contactController.StopObserving();
            }

            return returnValue;
        }

        public RelayCommand SyncStartStopCommand {
            get {
                if (m_syncStartStopCommand != null) return m_syncStartStopCommand;

                // Acts as a toggle: one button both cancels a running synchronisation and starts a
                // new one, depending on the cache's IsSynchronizing state at the moment of the
                // click.
                m_syncStartStopCommand = new RelayCommand(param =>
                {
                    try
                    {
                        if (m_phoneNumberCache.IsSynchronizing)
                        {
                            logger.Info("User pressed sync button. Cancel synchronization.");
                            m_phoneNumberCache.CancelInitialization(false);
                        }
                        else
                        {
                            logger.Info("User pressed sync button. Start synchronization");

                            // A new folder cache is built from the configured search folders and
                            // address lists on each start, so settings changes take effect on the
                            // next sync.
                            var mapiFolderCache = new MapiFolderCache();
                            mapiFolderCache.Initialize(AddinModule.CurrentInstance.Settings.SearchFolders, AddinModule.CurrentInstance.Settings.SearchAddressLists);
                            m_phoneNumberCache.InitializePhoneNumberCache(mapiFolderCache, false, true);
                        }
                    }
                    catch (Exception e)
                    {
                        // ignore
                    }

                });
                return m_syncStartStopCommand;
            }
        }

        public ObservableCollection<CallViewModel> Calls {
            get { return m_calls; }
            set {
                m_calls = value;
                NotifyPropertyChanged(() => Calls);
            }
        }

        /// <summary>
        /// Choosing an autocomplete suggestion dials it at once. No property change is raised, so
        /// the binding source is not echoed back to the view.
        /// </summary>
        public AutoCompleteContactItemViewModel SelectedItem {
            get { return m_selectedItem; }
            set {
                // A null selection, as when the autocomplete box is cleared, is ignored, so the
                // previous pick is kept and no call is placed.
                if (value == null) {
                    return;
                }

                m_selectedItem = value;
                PlaceCall(SelectedItem.Number);
            }
        }

        public ObservableCollection<OutlookCallHistoryViewModel> CallHistory {
            get { return m_callHistory; }
            set {
                m_callHistory = value;
                NotifyPropertyChanged(() => CallHistory);
            }
        }

        /// <summary>
        /// Static, so it is shared by every instance of this class. It maps a call id to the popup
        /// shown for that call, which suppresses duplicate popups for repeated ringing events. Each
        /// access is wrapped in a lock on the dictionary itself.
        /// </summary>
        private static readonly Dictionary<string, CallPopupViewModel> m_callPopUpViewModelsDictionary = new Dictionary<string, CallPopupViewModel>();

        internal void InitCallbacks() {
            logger.Trace("");
            
            try {
                logger.Trace("Assign initial connection state");
                // The initial state is assigned before any handler is registered. When already
                // connected, this immediately runs the setter's line-config and call-list request.
                IsCyterenClientConnected = CallController.IsConnected();

                logger.Trace("Register delegates");
                CallController.ConnectionStateChanged += CallController_ConnectionStateChanged;
                CallController.LineConfigChanged += CallController_LineConfigChanged;
                CallController.NewCall += CallController_NewCall;
                CallController.CallRemoved += CallController_CallRemoved;
                CallController.CallIdChanged += CallController_CallIdChanged;
                CallController.CallStateChanged += CallController_CallStateChanged;
                CallController.NewCdrEntry += CallController_NewCdrEntry;
                CallController.DeletedCdrEntries += CallController_DeletedCdrEntries;
                CallController.NewCdrEntries += CallController_NewCdrEntries;
                m_phoneNumberCache.PhoneNumberCacheInitialized += _phoneNumberCache_PhoneNumberCacheInitialized;
                m_phoneNumberCache.PhoneNumberCacheStatusMessage += _phoneNumberCache_PhoneNumberCacheStatusMessage;

                // Created before EmailsSelected is attached, so HasEmailPhoneNumbers has a
                // collection to check even before the first email is selected.
                EmailPhoneNumbers = new ObservableCollection<SimplePhoneNumberViewModel>();

                m_emailController.EmailsSelected += _emailController_EmailsSelected;
                m_contactController.ContactsSelected += _contactController_ContactsSelected;

                // Observing starts last, after all selection handlers are attached, so the first
                // selection event is not missed.
                ListenForExplorerSelectionChangeEventsIfConfigured();
            }
            catch (Exception e) {
                logger.ErrorException("", e);
            }
        }
        
        /// <summary>
        /// Detaches exactly the handlers that InitCallbacks attached and stops both observers.
        /// Errors are only traced, so cleanup never throws to the caller.
        /// </summary>
        internal void Cleanup() {
            try {
                logger.Trace("Uninitialize");

                // Unregister all delegates
                m_phoneNumberCache.PhoneNumberCacheInitialized -= _phoneNumberCache_PhoneNumberCacheInitialized;
                m_phoneNumberCache.PhoneNumberCacheStatusMessage -= _phoneNumberCache_PhoneNumberCacheStatusMessage;
                m_contactController.ContactsSelected -= _contactController_ContactsSelected;
                m_emailController.EmailsSelected -= _emailController_EmailsSelected;
                CallController.ConnectionStateChanged -= CallController_ConnectionStateChanged;
                CallController.LineConfigChanged -= CallController_LineConfigChanged;
                CallController.NewCall -= CallController_NewCall;
                CallController.CallRemoved -= CallController_CallRemoved;
                CallController.CallIdChanged -= CallController_CallIdChanged;
                CallController.CallStateChanged -= CallController_CallStateChanged;
                CallController.NewCdrEntry -= CallController_NewCdrEntry;
                CallController.DeletedCdrEntries -= CallController_DeletedCdrEntries;
                CallController.NewCdrEntries -= CallController_NewCdrEntries;

                m_emailController.StopObserving();
                m_contactController.StopObserving();
            }
            catch (Exception e) {
                logger.Trace("", e);
            }
        }


        #region Contacts and email parsing
        /// <summary>
        /// A null email clears the list by publishing an empty collection. Otherwise at most the
        /// first 10 numbers found in the body are shown, in the order GetPhoneNumbersFromBody
        /// returns them.
        /// </summary>
        private void _emailController_EmailsSelected(Email email) {
            try {
                List<string> phoneNumbers;
                if (email == null) {
                    phoneNumbers = new List<string>();
                }
                else {
                     phoneNumbers = email.GetPhoneNumbersFromBody();
                }
                // Replacing the whole collection goes through the EmailPhoneNumbers setter, which
                // raises both property changes and hooks the new collection.
                EmailPhoneNumbers = new ObservableCollection<SimplePhoneNumberViewModel>( phoneNumbers.Take(10).Select(x => new SimplePhoneNumberViewModel{MainControlViewModel = this, Number = x}).ToList());
            }
            catch (Exception e) {
                logger.ErrorException("Cannot show phone numbers of email", e);
            }
        }

        /// <summary>
        /// Shows the first selected contact that has at least one number. When there is none, or
        /// the selection is null, a visible card is swapped for a hidden placeholder.
        /// </summary>
        private void _contactController_ContactsSelected(List<Contact> contacts) {
            try {
                if (contacts == null) {
                    if (SelectedContact != null) {
                        // The placeholder is only created when a card is showing, so repeated
                        // empty selections raise no extra property changes.
                        if (SelectedContact.IsVisible) {
                            SelectedContact =
                                new ContactViewModel {
                                                         IsVisible = false
                                                     };
                        }
                    }
                }
                else {
                    // Contacts without numbers are skipped. Example: selecting [A with no numbers,
                    // B with two numbers] shows B with both numbers.
                    var firstValidContactWithNumbers = contacts.FirstOrDefault(c => c.Numbers.Any());
                
                    if (firstValidContactWithNumbers == null) {
                        if (SelectedContact != null)
                        {
                            if (SelectedContact.IsVisible)
                            {
                                SelectedContact =
                                    new ContactViewModel
                                    {
                                        IsVisible = false
                                    };
                            }
                        }

                    }
                    else {
                        SelectedContact = new ContactViewModel {
                                                                   FullName = firstValidContactWithNumbers.FullName,
                                                                   IsVisible = true,
                                                                   MainControlViewModel = this
                                                               };
                        
                        // Assigned after SelectedContact is replaced, so each PhoneNumberViewModel
                        // points back to the new card rather than the old one.
                        SelectedContact.Numbers = new ObservableCollection<PhoneNumberViewModel>(
                                firstValidContactWithNumbers.Numbers.Select(
                                    n =>
                                    new PhoneNumberViewModel {
                                                                 MainControlViewModel = this,
                                                                 ContactViewModel = SelectedContact,
                                                                 Number = n.NumberValue,
                                                                 NumberName = n.NumberType
                                                             })
                                );
                    }
                }
            }
            catch (Exception e) {
                logger.ErrorException("Error showing contact", e);
            }
        }
        #endregion        
        #region Helper for delegates

        /// <summary>
        /// Copies the controller's line configuration into the settings and the shared phone number
        /// converter. Settings are persisted, and the cache is told, only if something actually
        /// changed.
        /// </summary>
        private void CallController_LineConfigChanged() {
            try {
                logger.Trace("LineConfigChanged");

                var settings = AddinModule.CurrentInstance.Settings;
                bool settingsNeedUpdate = false;

                // An empty country code means no configuration has been received yet. In that case
                // nothing is copied, including the area code and number ranges.
                if (string.IsNullOrEmpty(CallController.CountryCode)) {
                    return;
                }

                // Each field is compared separately, so only values that differ are written.
                // Example: a new area code with the same country code updates only the area code,
                // but still triggers the save below.
                if (settings.CountryCode != CallController.CountryCode) {
                    settingsNeedUpdate = true;
                    settings.CountryCode = CallController.CountryCode;
                    AddinModule.CurrentInstance.PhoneNumberConverter.CountryCode = settings.CountryCode;
                }

                if (settings.AreaCode != CallController.AreaCode) {
                    settingsNeedUpdate = true;
                    settings.AreaCode = CallController.AreaCode;
                    AddinModule.CurrentInstance.PhoneNumberConverter.AreaCode = settings.AreaCode;
                }

                if (settings.InternalNumberLength != CallController.InternalNumberLength) {
                    settingsNeedUpdate = true;
                    settings.InternalNumberLength = CallController.InternalNumberLength;
                    AddinModule.CurrentInstance.PhoneNumberConverter.InternalNumberLength = settings.InternalNumberLength;
                }

                var numberRanges = CallController.NumberRanges;
                // Internal ranges are loaded only while the converter has none. After that, range
                // changes from the controller are not applied here, and an empty or null list
                // leaves existing ranges alone.
                if (numberRanges != null && numberRanges.Count != 0 && !AddinModule.CurrentInstance.PhoneNumberConverter.HasInternalNumberRanges) {
                    settingsNeedUpdate = true;
                    AddinModule.CurrentInstance.PhoneNumberConverter.ClearInternalNumberRanges();

                    foreach (var numberRange in numberRanges) {
                        AddinModule.CurrentInstance.PhoneNumberConverter.AddInternalNumberRange(numberRange.Prefix,
                            numberRange.StartRange, numberRange.EndRange, numberRange.IsFederation);
                    }
                }

                // The settings are saved once, after all the comparisons, and the cache is
                // notified so that it can adapt to the changed number format.
                if (settingsNeedUpdate) {
                    AddinModule.CurrentInstance.StoreSettings();
                    m_phoneNumberCache.OnLineConfigurationChanged();
                }
            }
            catch (Exception e) {
                logger.ErrorException("", e);
            }
        }

        private void CallController_ConnectionStateChanged(bool isConnected) {
            try {
                // BeginInvoke queues the update on the UI thread without blocking the controller.
                // The setter then runs there, and it touches Calls and starts the call-list
                // request.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => IsCyterenClientConnected = isConnected));
            }
            catch (Exception e) {
                logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Status updates arrive while a sync is in progress, so the button offers Cancel until the
        /// initialised event resets it.
        /// </summary>
        private void _phoneNumberCache_PhoneNumberCacheStatusMessage(string statusText, string tooltip) {
            ContactSyncStatus = statusText;
            ContactSyncStatusTooltip = tooltip;
            ContactSyncButtonText = OutlookConnectorStrings.CaptionSyncButtonCancel;
        }

        /// <summary>
        /// Fired when a sync ends. The status texts and the Start caption are always updated; a
        /// name refresh of the call history runs only when initialisation succeeded.
        /// </summary>
        private void _phoneNumberCache_PhoneNumberCacheInitialized(
                bool   initialized,
                bool   synchronized,
                string statusText,
                string tooltip) {
            ContactSyncStatus               = statusText;
            ContactSyncStatusTooltip        = tooltip;
            ContactSyncButtonText           = OutlookConnectorStrings.CaptionSyncButtonStart;

            if (!initialized) return;

            logger.Trace("Phone number cache initialized -> refresh call protocol");
            // Runs on a worker task because re-resolving every entry may query the cache for each
            // number.
            Task.Factory.StartNew(() => {
                try {
                    UpdateNameResolutionInCallList();
                }
                catch (Exception e) {
                    logger.ErrorException("", e);
                }
            });
        }
        /// <summary>
        /// Replays the stored call list through the full-batch handler, so entries whose names were
        /// unresolved get another lookup against the freshly built cache.
        /// </summary>
        private void UpdateNameResolutionInCallList() {
            logger.Trace("Fake CDR event -> refresh call protocol");
            List<UccCallListEntry> callListEntriesCopy;
            bool moreDataAvailable = false;

            // Copied under the lock so HandleNewCdrEntries can clear and refill the master list
            // without enumerating the list it is replacing.
            lock (m_callListEntries) {
                callListEntriesCopy = new List<UccCallListEntry>(m_callListEntries);
                moreDataAvailable = m_moreDataAvailable;
            }
            
            HandleNewCdrEntries(callListEntriesCopy, moreDataAvailable);                
        }

        /// <summary>
        /// Hands the single entry to a worker task and returns at once. Exceptions on either side
        /// are only logged.
        /// </summary>
        private void CallController_NewCdrEntry(UccCallListEntry newCallListEntry) {
            try {
                logger.Trace("New CDR entry");
                Task.Factory.StartNew(() => {
                                          try {
                                              HandleNewCdrEntry(newCallListEntry);
                                          }
                                          catch (Exception e) {
                                              logger.ErrorException("", e);
                                          }
                                      });
            }
            catch (Exception e) {
                logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Adds one call history entry at the top. Earlier entries with the same number are removed
        /// first, and the list is then trimmed to the configured size.
        /// </summary>
        private void HandleNewCdrEntry(UccCallListEntry newCallListEntry) {
            try {
                // Group calls are dropped only when the setting hides them; with the setting on
                // they are added like any other entry.
                if (!AddinModule.CurrentInstance.Settings.ShowGroupCallsInProtocol && newCallListEntry.IsGroupCall) {
                    logger.Trace("Ignore group call for call protocol");
                    return;
                }
                logger.Trace("Add new entry to call protocol");
                // Resolved before taking the lock, so a slow contact lookup does not block other
                // list updates.
                ResolveNameInCallListEntry(newCallListEntry);
                lock (m_callListEntries) {
                    var duplicates = new List<UccCallListEntry>();
                    // Duplicates are gathered first and removed afterwards, because removing
                    // inside the foreach would change the list during enumeration. Example: [A, B,
                    // A] plus a new A becomes [A(new), B].
                    foreach (var cdr in m_callListEntries) {
                        // Remove duplicates and move to the top
                        if (newCallListEntry.PhoneNumber == cdr.PhoneNumber) {
                            duplicates.Add(cdr);
                        }
                    }
                    foreach (var duplicateCdr in duplicates) {
                        m_callListEntries.Remove(duplicateCdr);
                    }

                    m_callListEntries.Insert(0, newCallListEntry);

                    int callListCount = m_callListEntries.Count;
                    // The limit is the smaller of the setting and 75. Example: a setting of 100
                    // with 76 entries removes one entry at index 75; a setting of 20 with 21
                    // entries removes the entry at index 20.
                    int maxCallListCountFromSettigs =
                        Math.Min(
                            AddinModule.CurrentInstance.Settings.MaxCallLogEntries,
                            75);
                    if (callListCount > maxCallListCountFromSettigs) {
                        int removeCount = callListCount - maxCallListCountFromSettigs;
                        m_callListEntries.RemoveRange(maxCallListCountFromSettigs, removeCount);
                    }
                }
                // Called after the lock is released; it takes its own snapshot under the lock.
                ShowCallListAsync();
            }
            catch (Exception e) {
                logger.ErrorException("Cannot update call history", e);
            }
        }

        /// <summary>
        /// Moves the deletion onto a worker task, as with the other CDR events, so the caller's
        /// thread is not held by list work.
        /// </summary>
        private void CallController_DeletedCdrEntries(IEnumerable<string> deletedEntryIds) {
            try {
                logger.Trace("Deleted CDR entries");
                Task.Factory.StartNew(() => {
                                          try {
                                              HandleDeletedCdrEntries(deletedEntryIds);
                                          }
                                          catch (Exception e) {
                                              logger.ErrorException("", e);
                                          }
                                      });
            }
            catch (Exception e) {
                logger.ErrorException("", e);
            }
        }
        private void HandleDeletedCdrEntries(IEnumerable<string> deletedEntryIds) {
            try {
                logger.Trace("Remove deleted entries from call protocol");

                // A HashSet gives constant-time lookups by entry Id. Duplicate ids in the input
                // collapse into one.
                var hashDeletedEntries = new HashSet<string>(deletedEntryIds);
                lock (m_callListEntries) {
                    // Matches are collected first and removed afterwards, so the list is not
                    // changed during its own enumeration. Ids that match no entry are ignored.
                    var toRemoveCallListEntries = new List<UccCallListEntry>();
                    foreach (var callListEntry in m_callListEntries) {
                        if (hashDeletedEntries.Contains(callListEntry.Id)) {
                            toRemoveCallListEntries.Add(callListEntry);
                        }
                    }
                    foreach (var toRemoveCallListEntry in toRemoveCallListEntries) {
                        m_callListEntries.Remove(toRemoveCallListEntry);
                    }

                }
                ShowCallListAsync();
            }
            catch (Exception e) {
                logger.ErrorException("Cannot update call history", e);
            }
        }
        
        /// <summary>
        /// Receives a full call list, for example after RefreshCallProtocol, and processes it on a
        /// worker task.
        /// </summary>
        private void CallController_NewCdrEntries(List<UccCallListEntry> callListEntries, bool moreDataAvailable) {
            try {
                logger.Trace("New CDR entries");
                Task.Factory.StartNew(() => {
                                          try {
                                              HandleNewCdrEntries(callListEntries, moreDataAvailable);
                                          }
                                          catch (Exception e) {
                                              logger.ErrorException("", e);
                                          }
                                      });
            }
            catch (Exception e) {
                logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Replaces the whole master list with the given batch, in the batch's order, and records
        /// whether the server has more entries. Unlike HandleNewCdrEntry, this does no
        /// deduplication, trimming or group-call filtering.
        /// </summary>
        private void HandleNewCdrEntries(List<UccCallListEntry> callListEntries, bool moreDataAvailable) {
            try {
                logger.Trace("Refresh call protocol");
                // Names are resolved before the lock, so lookups run without blocking the list.
                // The entries are changed in place, so a batch copied from m_callListEntries
                // updates the same objects.
                foreach (var callListEntry in callListEntries) {
                    ResolveNameInCallListEntry(callListEntry);
                }

                // Clear, AddRange and the flag are done in one locked block, so a snapshot never
                // sees a half-replaced list.
                lock (m_callListEntries) {
                    m_callListEntries.Clear();         
                    m_callListEntries.AddRange(callListEntries);
                    m_moreDataAvailable = moreDataAvailable;
                }
                ShowCallListAsync();
            }
            catch (Exception e) {
                logger.ErrorException("Cannot update call history", e);
            }
        }


        /// <summary>
        /// Fills Name for entries that lack a usable one. It returns without changes when there is
        /// no number, when the name already looks resolved, or when no contact is found.
        /// </summary>
        private void ResolveNameInCallListEntry(UccCallListEntry callListEntry) {

            if (string.IsNullOrEmpty(callListEntry.PhoneNumber)) {
                return;
            }

            // Names that are empty, the literal "---", or equal to the number itself count as
            // unresolved. Any other name is kept.
            if (!string.IsNullOrEmpty(callListEntry.Name) && callListEntry.Name != "---" && callListEntry.Name != callListEntry.PhoneNumber) {
                return;
            }
            UccResolvedContact taggedContact = null;

            // The memo is checked first. A number resolved earlier skips the phone number cache,
            // and this path works even if the cache is not initialised.
            if (m_cachedResolvedContactInfos.TryGetValue(callListEntry.PhoneNumber, out taggedContact)) {
                logger.Info("Resolved from local cache in view");
            }
            else if (m_phoneNumberCache.IsInitialized) {
                string number;
                if (!m_phoneNumberCache.GetContactForNumber(callListEntry.PhoneNumber, null, out number, out taggedContact, false)) {
                    return;
                }
                logger.Info("Resolved from phone number cache");

                // Only successful lookups are memoised, so numbers that failed are looked up again
                // on the next pass. TryAdd leaves an existing entry in place when another task
                // added it first.
                m_cachedResolvedContactInfos.TryAdd(callListEntry.PhoneNumber, taggedContact);

            }

            if (taggedContact == null) {
                return;
            }

            logger.Info("Resolved : " + callListEntry.PhoneNumber + " -> " + taggedContact.Name + " / " + taggedContact.Company);
            // The contact name is preferred; the company name is used when the name is empty.
            // Example: Name "" with Company "X" stores "X".
            callListEntry.Name = !string.IsNullOrEmpty(taggedContact.Name) ? taggedContact.Name : taggedContact.Company;
        }

        /// <summary>
        /// Copies the list and the flag under the lock, then builds view models on a separate task,
        /// so later list edits cannot affect this snapshot.
        /// </summary>
        private void ShowCallListAsync() {
            logger.Info("Show call protocol async");
            bool moreDataAvailable = false;
            List<UccCallListEntry> callListEntries;

            lock (m_callListEntries) {
                callListEntries = new List<UccCallListEntry>(m_callListEntries);
                moreDataAvailable = m_moreDataAvailable;
            }

            Task.Factory.StartNew(() => {
                try {
                    ShowCallListWithResolvedNames(callListEntries, moreDataAvailable);
                }
                catch (Exception e) {
                    logger.ErrorException("", e);
                }
            });
        }

        /// <summary>
        /// Builds a fresh collection off the UI thread from a snapshot, then swaps it into
        /// CallHistory on the dispatcher. Bound views therefore get one replacement rather than
        /// many adds.
        /// </summary>
        private void ShowCallListWithResolvedNames(List<UccCallListEntry> cdrs, bool moreDataAvailable) {
            logger.Info("Show call protocol");

            ObservableCollection<OutlookCallHistoryViewModel> newCallHistory
                = new ObservableCollection<OutlookCallHistoryViewModel>();
           
            foreach (var entry in cdrs) {
                var outlookCallHistoryViewModel = new OutlookCallHistoryViewModel(entry);
                newCallHistory.Add(outlookCallHistoryViewModel);
            }

            // A parameterless view model stands in for the "load more" row at the end.
            // CallLogEntryClicked tells it apart by its IsMoreDataAvailable flag.
            if (moreDataAvailable)
            {
                newCallHistory.Add(new OutlookCallHistoryViewModel());
            }

            // CallHistory must be set on the UI thread because it raises a property change for
            // bound controls.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>    AssignResolvedCallListToView(newCallHistory)));
        }
        
        private void AssignResolvedCallListToView(ObservableCollection<OutlookCallHistoryViewModel> newCallHistory) {
            logger.Info("Assign call protocol to view in UI context");
            CallHistory = newCallHistory;
        }

        /// <summary>
        /// Runs synchronously on the UI thread. It updates the matching live call, opens a popup on
        /// ringing, re-resolves the name when needed, and starts or stops the call timer.
        /// </summary>
        private void CallController_CallStateChanged(UccCall args) {
            Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    //First find the call that has changed or create a new one
                    CallViewModel callVm = Calls.SingleOrDefault(c => c.CallId == args.UciCallId);

                    if (callVm == null)
                    {
                        return;
                    }

                    CallPopupViewModel callPopupVm = null;
                    // Every ringing event asks for a popup, but only the first for a given call id
                    // gets one; later ones return null.
                    if (args.CallState == UccCallState.CallStateRinging) {
                        callPopupVm = CreateCallPopupWhenFirstSeen(callVm.Number, callVm.FullName, callVm.CallId, callVm.IsInternal);
                    }

                    // Reset update name flag if user changed danpater number
                    bool peerNumberChangedOnServer = false;
                    // Compared before Number is overwritten, so a number changed on the server
                    // forces a fresh lookup below.
                    if (args.PeerNumberOutlook != callVm.Number) {
                        peerNumberChangedOnServer = true;
                    }

                    
                    callVm.IsIncoming = !args.IsCaller;
                    callVm.Number = args.PeerNumberOutlook;

                    callVm.FullName = args.PeerName;

                    // A lookup runs on the first update, after a number change, or when a popup
                    // was just created and needs contact details. Otherwise the existing name
                    // stays.
                    if (!callVm.TriedResolve || peerNumberChangedOnServer || callPopupVm != null) {
                        // Resolve Name from Contacts or Addressbook
                        if (!string.IsNullOrEmpty(callVm.Number)) {
                            callVm.TriedResolve = true;

                            string validNumberCache;
                            UccResolvedContact optionalAddressbookResult = null;
                            // The callback updates the call entry on the UI thread.
                            // Server-supplied names are overwritten on the call entry, but kept on
                            // the popup when they already contain a name.
                            m_phoneNumberCache.GetContactForNumber(callVm.Number, contact => {
                                Dispatcher.Invoke(new Action(() => {
                                    logger.Info("Update name from contact. Number: {0}. Name: {1}, Company name: {2}", callVm.Number, contact.FullName, contact.CompanyName);
                                    callVm.FullName = contact.FullName;
                                    callVm.MapiEntryId = contact.MapiEntryId;
                                    callVm.MapiStoreId = contact.MapiStoreId;
                                    callVm.AddressbookEntryId = contact.AddressbookEntryId;
                                    callVm.CompanyName = contact.CompanyName;
                                    if (callPopupVm != null) {
                                        logger.Info("Pop Up: Update name from contact. Number: {0}. Name: {1}, Company name: {2}", callPopupVm.Number, contact.FullName, contact.CompanyName);

                                        // Only combines names when the server name lacks one, so
                                        // the popup does not replace a caller name already
                                        // provided by the server.
                                        if (!callPopupVm.FullName.HasName()) {
                                            callPopupVm.FullName = UccUtils.CombineNameString(callPopupVm.FullName, contact.FullName);
                                        }
                                        else {
                                            logger.Info("Keep name as provided by server: {0}", callPopupVm.FullName);
                                        }
                                        callPopupVm.MapiEntryId = contact.MapiEntryId;
                                        callPopupVm.MapiStoreId = contact.MapiStoreId;
                                        callPopupVm.AddressbookEntryId = contact.AddressbookEntryId;
                                        callPopupVm.CompanyName = contact.CompanyName;

                                        if (contact.PicturePath.IsNotNullOrWhitespace()) {
                                            callPopupVm.PicturePath = contact.PicturePath;
                                            logger.Info("Picture: {0}", contact.PicturePath);
                                        }
                                    }                                                
                                }));
                                }, out validNumberCache, out optionalAddressbookResult, true);
                        }
                    }

                    callVm.State           = args.CallState;
                    callVm.ConnectedTimestamp = args.ConnectedTimestamp;

                    // Conference, connected, parked and outgoing calls count as active and run the
                    // duration timer. Every other state, such as ringing or hangup, stops the
                    // timer.
                    switch (args.CallState) {
                        case UccCallState.CallStateConferenceActive:
                        case UccCallState.CallStateConnected:
                        case UccCallState.CallStateParked:
                        case UccCallState.CallStateOutgoing: {
                            callVm.IsActive  = true;
                            callVm.StartTimer();                                
                            break;
                        }
                        default: {
                            callVm.IsActive = false;
                            callVm.StopTimer();
                            break;
                        }
                    }
                }
                catch (Exception e) {
                    logger.ErrorException("Error updating call", e);
                }
            }));
        }

        /// <summary>
        /// When the controller renames a call id, both the popup entry and the live call follow the
        /// new id. Later state changes and removal can then find them.
        /// </summary>
        private void CallController_CallIdChanged(string oldId, string newId) {
            Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // The popup is moved to the new key even if no live call matches, so the
                    // duplicate suppression and the close-on-hangup lookup stay keyed correctly.
                    lock (m_callPopUpViewModelsDictionary) {
                        CallPopupViewModel callPopupViewModel;
                        if (m_callPopUpViewModelsDictionary.TryGetValue(oldId, out callPopupViewModel)) {
                            m_callPopUpViewModelsDictionary[newId] = callPopupViewModel;
                            m_callPopUpViewModelsDictionary.Remove(oldId);
                        }
                    }
                    //First find the call that has changed
                    CallViewModel callVm = Calls.SingleOrDefault(c => c.CallId == oldId);

                    if (callVm == null)
                    {
                        return;
                    }

                    callVm.CallId = newId;
                }
                catch (Exception e) {
                    logger.ErrorException("Error updating call", e);
                }
            }));
        }

        /// <summary>
        /// Marks the call as hung up and starts its fade-out and removal. Ids with no live call are
        /// ignored.
        /// </summary>
        private void CallController_CallRemoved(string args) {
            Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    //First find the call that has changed
                    CallViewModel callVm = Calls.SingleOrDefault(c => c.CallId == args);

                    if (callVm == null)
                    {
                        return;
                    }

                    callVm.State = UccCallState.CallStateHangup;

                    CallRemoved(callVm);
                }
                catch (Exception e) {
                    logger.ErrorException("Error updating call", e);
                }
            }));
        }

        /// <summary>
        /// Adds a live call entry once per call id and then starts a contact lookup for its number.
        /// A repeated NewCall for an existing id is ignored.
        /// </summary>
        private void CallController_NewCall(UccCall args) {
            Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    CallViewModel vm = Calls.SingleOrDefault(c => c.CallId == args.UciCallId);

                    if (vm != null)
                    {
                        return;
                    }

                    vm = new CallViewModel(args, this);

                    // This already runs on the UI thread, so the nested Invoke executes AddCall
                    // inline before the lookup starts.
                    Dispatcher.Invoke(new Action(() => AddCall(vm)));

                    if (string.IsNullOrEmpty(vm.Number)) {
                        return;
                    }

                    // resolve contact name
                    UccResolvedContact optionalResult = null;
                    string validNumberCache ;

                    // The out values are not used here; the callback does the work, marshalled to
                    // the UI thread. TriedResolve is set only when a contact is found, so a later
                    // state change can retry the lookup.
                    m_phoneNumberCache.GetContactForNumber(vm.Number, contact => {
                        Dispatcher.Invoke(new Action(() => {
                                                         
                            vm.TriedResolve = true;
                            logger.Info("Update name from contact. Number: {0}. Name: {1}, Company name: {2}", vm.Number, contact.FullName, contact.CompanyName);

                            // Server-provided names win. Combining happens only when the current
                            // name has no name part.
                            if (!vm.FullName.HasName()) {
                                vm.FullName = UccUtils.CombineNameString(vm.FullName, contact.FullName);
                            }
                            else {
                                logger.Info("Keep name as provided by server: {0}", vm.FullName);
                            }

                            vm.MapiEntryId = contact.MapiEntryId;
                            vm.MapiStoreId = contact.MapiStoreId;
                            vm.AddressbookEntryId = contact.AddressbookEntryId;
                            vm.CompanyName = contact.CompanyName;

                        }));
                    }, out validNumberCache, out optionalResult, true);
                }
                catch (Exception e) {
                    logger.ErrorException("Error adding new call", e);
                }
            }));
        }

        #endregion

        #region Operations on Calls

        /// <summary>
        /// The call is hidden first so the view can animate it out. It is removed from Calls only
        /// after the wait, and its popup entry is dropped after that.
        /// </summary>
        private void CallRemoved(CallViewModel callVm) {

            //First hide then delete
            callVm.IsVisible = false;
            callVm.StopTimer();

            // The wait runs on a worker task so the UI thread is not blocked, and removal is
            // marshalled back to the dispatcher.
            Task.Factory.StartNew(() => {
                try {
                    //sleep 600ms: the hide animation is about 600ms
                    System.Threading.Thread.Sleep(TimeSpan.FromSeconds(0.6));

                    Dispatcher.Invoke(new Action(() => {
                                                     Calls.Remove(callVm);
                                                 }));
                    // Removed by the current CallId, which CallController_CallIdChanged keeps in
                    // step with the dictionary key.
                    lock (m_callPopUpViewModelsDictionary) {
                        m_callPopUpViewModelsDictionary.Remove(callVm.CallId);
                    }
                }
                catch (Exception e) {
                    logger.ErrorException("Cannot remove call", e);
                }
            });
        }

        /// <summary>
        /// Each call gets the same hide-then-remove path as a single hangup, started from a worker
        /// task. Errors for individual calls are swallowed so the remaining calls are still
        /// processed.
        /// </summary>
        private void RemoveAllCalls() {
            var callsToRemove = Calls;
            Task.Factory.StartNew(() => {
                try {
                    foreach (CallViewModel call in callsToRemove) {
                        try {
                            CallRemoved(call);
                        }
                        catch (Exception e) { }

                    }
                }
                catch (Exception e) { }
                                  });

        }

        /// <summary>
        /// Requests up to min(MaxCallLogEntries, 75) entries, for example 75 when the setting is
        /// 200. The result arrives later through NewCdrEntries; isManualRequest is passed through
        /// unchanged.
        /// </summary>
        private void RefreshCallProtocol(bool isManualRequest) {
            int requestEntries = Math.Min(
                AddinModule.CurrentInstance.Settings.MaxCallLogEntries,
                75);

            CallController.GetCallListAsync(
                requestEntries,
                AddinModule.CurrentInstance.Settings.ShowGroupCallsInProtocol,
                isManualRequest);
        }

        /// <summary>
        /// Shows a popup for an incoming call at most once per call id and returns its view model.
        /// Returns null when popups are disabled for this kind of call, or when a popup already
        /// exists for the id.
        /// </summary>
        private CallPopupViewModel CreateCallPopupWhenFirstSeen(string number, string name, string callId, bool isInternal)
        {
            // Internal and external calls each have their own switch. Example: internal popups off
            // and external on means only non-internal calls get a popup.
            if (!((AddinModule.CurrentInstance.Settings.IsCallPopupEnabledForInternalIncomingCalls && isInternal)
                || (AddinModule.CurrentInstance.Settings.IsCallPopupEnabledForExternalIncomingCalls && !isInternal)))
            {
                return null;
            }

            CallPopupViewModel callPopupVm = null;
            lock (m_callPopUpViewModelsDictionary)
            {
                // The check and the insert happen under one lock, so two ringing events racing for
                // the same id cannot both open a popup.
                if (m_callPopUpViewModelsDictionary.ContainsKey(callId))
                {
                    logger.Trace("Suppress duplicate pop up for call " + callId);
                    return null;
                }
                callPopupVm = new CallPopupViewModel
                {
                    FullName = name,
                    Number = number
                };
                m_callPopUpViewModelsDictionary[callId] = callPopupVm;
            }
            logger.Info("Show pop up for call " + callId + ", number: " + number + ", name: " + name);

            CallPopup popup = null;
            // Called from a handler that already runs on the UI thread, so this Invoke executes
            // inline. The window is topmost but does not take focus from the user's work.
            Dispatcher.Invoke(new Action(() =>
            {
                // Open popup window
                popup = new CallPopup();
                popup.DataContext = callPopupVm;
                popup.Topmost = true;
                popup.ShowActivated = false;
                popup.Show();
            }));

                // Waits for the first hangup or connected state of this call id, then completes.
                // On completion Rx detaches the CallStateChanged handler, and ObserveOn closes the
                // window on the UI thread.
                var observable = Observable.FromEvent<UccCall>(x => CallController.CallStateChanged += x, x => CallController.CallStateChanged -= x)
                    .Where(x => x.UciCallId == callId)
                    .Where(x => x.CallState == UccCallState.CallStateHangup || x.CallState == UccCallState.CallStateConnected)
                    .FirstOrDefaultAsync()
                    .ObserveOn(Dispatcher);
                    
                observable.Subscribe(x => popup.Close());



            return callPopupVm;
        }

        /// <summary>
        /// Inserts an unseen call at the top. A known id gets its fields merged instead, where a
        /// null name or number keeps the existing value.
        /// </summary>
        private void AddCall(CallViewModel callVm) {
            CallViewModel existingCall = Calls.SingleOrDefault(x => x.CallId == callVm.CallId);
            if (existingCall == null)
            {
                // Add the call to calls list
                Calls.Insert(0, callVm);
            }
            else {
                existingCall.FullName = callVm.FullName ?? existingCall.FullName;
                existingCall.IsActive = callVm.IsActive;
                existingCall.IsIncoming = callVm.IsIncoming;
                existingCall.Number = callVm.Number ?? existingCall.Number;
                existingCall.State = callVm.State;
                existingCall.Time = callVm.Time;
                existingCall.ConnectedTimestamp = callVm.ConnectedTimestamp;
            }
        }
        #endregion



        #region Autocomplete

        /// <summary>
        /// Exposed as a delegate so the autocomplete control can call Search with the typed term
        /// and subscribe to the results.
        /// </summary>
        public Func<string, IObservable<AutoCompleteContactItemViewModel>> SearchResultGenerator { 

            get {
                return Search;
            }
        }

        /// <summary>
        /// Adds a single suggestion unless the number or name is empty, a collection is missing, or
        /// the normalised number is already known. Returns whether an item was added.
        /// </summary>
        bool AddNumberIfNoDoublette(string number, string numberName, string name, HashSet<string> foundNumbers, List<AutoCompleteContactItemViewModel> sortedResult) {
            if (string.IsNullOrEmpty(number)) {
                return false;
            }

            if (string.IsNullOrEmpty(name)) {
                return false;
            }

            if (foundNumbers == null) {
                return false;
            }

            if (sortedResult == null) {
                return false;
            }

            // Duplicates are detected on the cleaned dial string, while the item keeps the number
            // as given. Example: two spellings of one number that clean to the same string produce
            // only the first suggestion.
            var normalizedPhoneNumber = m_phoneNumberConverter.CleanAndFixDialstring(number, UccPhoneNumberSource.IsFromUnknownSource);

            if (foundNumbers.Contains(normalizedPhoneNumber)) {
                return false;
            }

            foundNumbers.Add(normalizedPhoneNumber); 
            sortedResult.Add(new AutoCompleteContactItemViewModel{
                                                                     FullName = name,                                                       
                                                                     Number = number,
                                                                     NumberName = numberName});
            return true;
        }

        /// <summary>
        /// Tries the function key's five number fields in a fixed order, each with its own number
        /// type label. Returns how many were added, from 0 to 5.
        /// </summary>
        int AddNumbersIfNoDoublette(UccFunctionKey functionKey, HashSet<string> foundNumbers, List<AutoCompleteContactItemViewModel> sortedResult) {
            if (foundNumbers == null) {
                return 0;
            }

            if (sortedResult == null) {
                return 0;
            }

            int result = 0;
            if (AddNumberIfNoDoublette(functionKey.InternalPhone, "BusinessTelephoneNumber", functionKey.Name, foundNumbers, sortedResult)) {
                result++;
            }
            if (AddNumberIfNoDoublette(functionKey.Phone, "Business2TelephoneNumber", functionKey.Name, foundNumbers, sortedResult)) {
                result++;
            }
            if (AddNumberIfNoDoublette(functionKey.HomePhone, "HomeTelephoneNumber", functionKey.Name, foundNumbers, sortedResult)) {
                result++;
            }
            if (AddNumberIfNoDoublette(functionKey.MobilePhone, "MobileTelephoneNumber", functionKey.Name, foundNumbers, sortedResult)) {
                result++;
            }
            if (AddNumberIfNoDoublette(functionKey.Phone2, "OtherTelephoneNumber", functionKey.Name, foundNumbers, sortedResult)) {
                result++;
            }

            return result;
        }

        /// <summary>
        /// Returns a hot subject at once and fills it on a worker task. It draws from local
        /// contacts, then busy lamp field keys, then the server address book, and deduplicates
        /// across all three, so the earliest source wins for a given number.
        /// </summary>
        public IObservable<AutoCompleteContactItemViewModel> Search(string term) {            

            logger.Info("Searching for " + term);          

            // A plain Subject does not replay values, so anything sent before subscription would
            // be lost; the worker waits for a subscriber first.
            var subject = new Subject<AutoCompleteContactItemViewModel>();            

            var sortedResult = new List<AutoCompleteContactItemViewModel>();

            Task.Factory.StartNew(() => {
                try {
                    // This hash keeps track of all found numbers to ensure that we don't suggest duplicated numbers
                    var foundNumbers = new HashSet<string>();

                    int counter = 0;
                    // Polls every 25 ms. The break comes when the counter reaches 100 after the
                    // sleep, so about 101 sleeps, roughly 2.5 s, pass before the search runs
                    // without a subscriber.
                    while (!subject.HasObservers) {
                        System.Threading.Thread.Sleep(25);
                        if (counter++ == 100) {
                            // Abort waiting for subscribing after 2,5s
                            break;
                        }
                    }
                    logger.Info("Search for {0} in contacts and addressbooks", term);
                    // collect all contanct items
                    Contact[] contacts;
                    // Only numbers that are not blank are considered. The count reported below
                    // covers only numbers new to foundNumbers.
                    if (m_phoneNumberCache.GetContactsForSearchString(out contacts, term)) {
                        int count = 0;
                        foreach (var contact in contacts) {
                            foreach (var phoneNumber in contact.Numbers.Where(x => !string.IsNullOrWhiteSpace(x.NumberValue))) {
                                var normalizedPhoneNumber = m_phoneNumberConverter.CleanAndFixDialstring(phoneNumber.NumberValue, UccPhoneNumberSource.IsFromUnknownSource);

                                if (!foundNumbers.Contains(normalizedPhoneNumber)) {
                                    foundNumbers.Add(normalizedPhoneNumber);
                                    
                                    foundNumbers.Add(normalizedPhoneNumber);
                                    sortedResult.Add(new AutoCompleteContactItemViewModel
                                                     {                                                                 
                                                                 FullName = contact.FullName,
                                                                 Number = phoneNumber.NumberValue,
                                                                 NumberName = phoneNumber.NumberType
                                                             });
                                    count++;
                                }                                    
                    
                            }
                      
                        }        
                        logger.Info("Search for {0} produced {1} results in contacts and addressbooks", term, count);
                    }

                    // Only function keys of busy lamp field type are used. A null result skips
                    // this source entirely.
                    List<UccFunctionKey> blfFunctionKeys = CallController.SearchInBusyLampFieldsFunctionKeys(term);

                    if (blfFunctionKeys != null) {
                        int count = 0;
                        foreach (var functionKey in blfFunctionKeys.Where(x => x.KeyType == UccFunctionKeyType.TypeBusyLampField)) {
                            count += AddNumbersIfNoDoublette(functionKey, foundNumbers, sortedResult);
                        }
                        logger.Info("Search for {0} produced {1} results in BLFs", term, count);
                    }

                    logger.Info("Search for {0} in CYTEREN addressbooks", term);
                    // Server address book results go through the same normalised dedup set, so
                    // numbers already found in local contacts or function keys are not suggested
                    // again.
                    var addResult = CallController.SearchInAddressbook(term);

                    if (addResult != null) {
                        int count = 0;

                        foreach (var contact in addResult) {
                            foreach (var phoneNumber in contact.Numbers.Where(x => !string.IsNullOrWhiteSpace(x.NumberValue))) {
                                var normalizedPhoneNumber = m_phoneNumberConverter.CleanAndFixDialstring(phoneNumber.NumberValue, UccPhoneNumberSource.IsFromUnknownSource);

                                if (!foundNumbers.Contains(normalizedPhoneNumber)) {                                    
                                    foundNumbers.Add(normalizedPhoneNumber);
                                    sortedResult.Add(new AutoCompleteContactItemViewModel
                                                     {                                                                 
                                                                 FullName = contact.FullName,
                                                                 Number = phoneNumber.NumberValue,
                                                                 NumberName = phoneNumber.NumberType
                                                             });
                                    count++;
                                }
                            }
                        }

                        logger.Info("Search for {0} produced {1} results in contacts and addressbooks", term, count);
                    }

                    
                    // The results are ordered with the item type's default comparer before
                    // emission, so the source order does not decide the display order.
                    sortedResult.Sort();

                    foreach (AutoCompleteContactItemViewModel item in sortedResult) {
                        subject.OnNext(item);
                    }

                    // Completion tells the subscriber that all results have been delivered.
                    subject.OnCompleted();
                }
                catch (Exception e) {
                    logger.ErrorException("Searching for: " + term, e);
                }
            });

            return subject;
        }
        #endregion

        /// <summary>
        /// A click on the "load more" row asks for more history entries; a click on any other entry
        /// dials its number.
        /// </summary>
        public void CallLogEntryClicked(OutlookCallHistoryViewModel selectedItem) {

            if (selectedItem == null) return;

            // The request is flagged manual. The new list replaces the whole history, so a new
            // "load more" row appears only if the server still reports more data.
            if (selectedItem.IsMoreDataAvailable) {
                if (selectedItem.RequestedMoreData) {
                    return; // Do not request moredata more that one times, when moredata is requested, the more item will be removed
                }
                selectedItem.RequestedMoreData = true;
                RefreshCallProtocol(true);
            }
            else {
                PlaceCall(selectedItem.CalledNumber);
            }
        }

        #region Method calls in Cyteren

        /// <summary>
        ///     Initiates a call.
        /// </summary>
        public void PlaceCall(string number) {
            // Shared by autocomplete selection, call history clicks and the number lists; the
            // number is passed on as given.
            CallController.PlaceCallAsync(number);
        }
        #endregion

    }
}
