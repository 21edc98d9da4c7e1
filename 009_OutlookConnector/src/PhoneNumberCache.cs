/*
 * Reads the contacts of the chosen folders and address lists on a background task, then builds an
 * index from each canonical number to its contact. InitializePhoneNumberCache cancels any running
 * read and starts Load. Load replaces the contact list and the index together under m_lock, arms a
 * one-shot timer for the next read and raises the events from the background thread. Lookups and
 * searches read the same data under m_lock and answer nothing until a first read has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Outlook;
using NLog;
using UccAPI;

namespace OutlookConnector
{
    /// <summary>
    /// The phone numbers of the contacts in the chosen folders and address lists, read in the
    /// background, keyed by their canonical form so a number matches however it is written. The
    /// client asks it to resolve callers; the search box and the call list use it too.
    /// </summary>
    public class PhoneNumberCache
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>Re-read intervals for Settings.SyncInterval 1..3; 0 reads only on request.</summary>
        private static readonly TimeSpan[] SyncIntervals = { TimeSpan.Zero, TimeSpan.FromHours(1), TimeSpan.FromHours(4), TimeSpan.FromDays(1) };

        private readonly _Application m_outlookApp;
        /// <summary>
        /// Guards m_contacts, m_contactsByNumber and IsInitialized, so lookups never see a
        /// half-built index.
        /// </summary>
        private readonly object m_lock = new object();
        /// <summary>
        /// The timer is created without a due time, so it does not fire until Load arms it with
        /// Change.
        /// </summary>
        private readonly Timer m_syncTimer;
        private List<Contact> m_contacts = new List<Contact>();
        private Dictionary<string, Contact> m_contactsByNumber = new Dictionary<string, Contact>();
        private CancellationTokenSource m_cancellation;
        private Task m_loadTask;
        /// <summary>
        /// Kept so the timer can read the same sources again.
        /// </summary>
        private MapiFolderCache m_folderCache;

        /// <summary>initialized, synchronized, status text, tooltip.</summary>
        public event Action<bool, bool, string, string> PhoneNumberCacheInitialized;
        /// <summary>Progress while reading: status text, tooltip.</summary>
        public event Action<string, string> PhoneNumberCacheStatusMessage;

        public PhoneNumberCache(_Application outlookApp)
        {
            m_outlookApp = outlookApp;
            // The callback passes isStartup false, so the manual-synchronization check is skipped
            // on timed reads.
            m_syncTimer = new Timer(_ => { if (m_folderCache != null) InitializePhoneNumberCache(m_folderCache, false, false); });
        }

        public bool IsInitialized { get; private set; }

        public bool IsSynchronizing { get; private set; }

        /// <summary>
        /// Starts reading the contacts in the background. At start-up nothing is read when the
        /// settings say manual synchronization.
        /// </summary>
        public void InitializePhoneNumberCache(MapiFolderCache folderCache, bool isStartup, bool isUserRequest)
        {
            // Settings are read once, so the whole read uses one set of search fields and one
            // interval.
            var settings = AddinModule.CurrentInstance.Settings;
            m_folderCache = folderCache;
            if (isStartup && settings.SyncInterval == 0)
            {
                logger.Info("Manual synchronization: contacts are read when the user asks for it");
                return;
            }
            logger.Info("Read contacts (user request: {0})", isUserRequest);
            // Waiting for the previous read means that only one Load writes the results.
            CancelInitialization(true);
            // The token source is kept in a local variable, so Load keeps its own token even after
            // a later call replaces m_cancellation.
            var cancellation = new CancellationTokenSource();
            m_cancellation = cancellation;
            IsSynchronizing = true;
            m_loadTask = Task.Factory.StartNew(() => Load(folderCache, settings, cancellation.Token));
        }

        private void Load(MapiFolderCache folderCache, Settings settings, CancellationToken cancellation)
        {
            try
            {
                var contacts = new List<Contact>();
                var session = m_outlookApp.Session;
                foreach (var folder in folderCache.GetFolders(session))
                {
                    foreach (var contactItem in folder.Items.OfType<ContactItem>())
                    {
                        // Cancellation is checked before each contact, so a cancel stops the read
                        // within one item.
                        cancellation.ThrowIfCancellationRequested();
                        contacts.Add(contactItem.MapToContact(settings.SearchFields, folder.StoreID, folder.EntryID, false, false));
                    }
                    // Progress is reported once per folder, with the running total of contacts.
                    PhoneNumberCacheStatusMessage?.Invoke(contacts.Count + " contacts", folder.Name);
                }
                foreach (var addressList in folderCache.GetAddressLists(session))
                {
                    foreach (AddressEntry entry in addressList.AddressEntries)
                    {
                        cancellation.ThrowIfCancellationRequested();
                        var contactItem = entry.GetContact();
                        // Address entries that have no contact item are skipped.
                        if (contactItem == null)
                            continue;
                        var contact = contactItem.MapToContact(settings.SearchFields, string.Empty, string.Empty, false, false);
                        // Address list contacts are identified by their address book entry id, not
                        // by a MAPI id.
                        contact.MapiEntryId = null;
                        contact.AddressbookEntryId = entry.ID;
                        contacts.Add(contact);
                    }
                    PhoneNumberCacheStatusMessage?.Invoke(contacts.Count + " contacts", addressList.Name);
                }

                int count;
                lock (m_lock)
                {
                    // Swapping in the new list and index together means readers see either the old
                    // set or the new set, never a mix.
                    m_contacts = contacts;
                    count = IndexNumbers();
                    IsInitialized = true;
                    IsSynchronizing = false;
                }
                logger.Info("Phone number cache holds {0} numbers of {1} contacts", count, contacts.Count);
                // The setting is clamped to 0..3. For example, 2 gives four hours, 7 becomes 3 and
                // gives one day, and -1 becomes 0, which arms no timer.
                var interval = SyncIntervals[Math.Max(0, Math.Min(settings.SyncInterval, 3))];
                if (interval > TimeSpan.Zero)
                    m_syncTimer.Change(interval, Timeout.InfiniteTimeSpan);
                PhoneNumberCacheInitialized?.Invoke(true, true, count + " phone numbers", contacts.Count + " contacts, " + DateTime.Now.ToString("g"));
            }
            catch (OperationCanceledException)
            {
                // IsInitialized keeps its previous value, so an earlier cache stays in use.
                IsSynchronizing = false;
                logger.Info("Reading contacts cancelled");
                PhoneNumberCacheInitialized?.Invoke(IsInitialized, false, "Synchronization cancelled", string.Empty);
            }
            catch (Exception ex)
            {
                IsSynchronizing = false;
                logger.ErrorException("Reading contacts failed", ex);
                PhoneNumberCacheInitialized?.Invoke(IsInitialized, false, "Synchronization failed", ex.Message);
            }
        }

        /// <summary>Builds the number index; the first contact with a number keeps it. Call under m_lock.</summary>
        private int IndexNumbers()
        {
            // A new dictionary is built and only then assigned, so a lookup never sees it half
            // full.
            var index = new Dictionary<string, Contact>();
            foreach (var contact in m_contacts)
            {
                foreach (var number in contact.Numbers)
                {
                    var key = Normalize(number.NumberValue);
                    // Empty keys are skipped. When two contacts share a number, the one read first
                    // keeps it: folders come before address lists, and otherwise the order is the
                    // read order.
                    if (!string.IsNullOrEmpty(key) && !index.ContainsKey(key))
                        index.Add(key, contact);
                }
            }
            m_contactsByNumber = index;
            return index.Count;
        }

        /// <summary>
        /// Uses the add-in's converter, so keys change when the line configuration changes.
        /// </summary>
        private static string Normalize(string number)
        {
            AddinModule.CurrentInstance.PhoneNumberConverter.ConvertPhoneNumber(number, UccPhoneNumberSource.IsFromOffice, out _, out _, out var canonical);
            return canonical;
        }

        /// <summary>Stops a running read; with waitForCompletion, returns only when it has ended.</summary>
        public void CancelInitialization(bool waitForCompletion)
        {
            // Cancellation only takes effect at Load's next check.
            m_cancellation?.Cancel();
            if (!waitForCompletion)
                return;
            try
            {
                // Wait throws AggregateException for a faulted or cancelled task. Here that only
                // means the read has ended.
                m_loadTask?.Wait();
            }
            catch (AggregateException)
            {
            }
        }

        public void ResetPhoneNumberCache()
        {
            // The running read is stopped first, so it cannot restore the cleared data afterwards.
            CancelInitialization(true);
            lock (m_lock)
            {
                m_contacts = new List<Contact>();
                m_contactsByNumber = new Dictionary<string, Contact>();
                IsInitialized = false;
            }
            PhoneNumberCacheInitialized?.Invoke(false, false, "Contacts cleared", string.Empty);
        }

        /// <summary>Country, area code or internal numbers changed: the canonical keys are built again.</summary>
        public void OnLineConfigurationChanged()
        {
            // The same contacts are indexed again with the converter's new settings. Nothing is
            // read from Outlook.
            lock (m_lock)
                IndexNumbers();
        }

        /// <summary>
        /// Finds the contact with the number. onContactFound is called with it; the name and the
        /// contact in the client's form are handed out.
        /// </summary>
        public bool GetContactForNumber(string number, Action<Contact> onContactFound, out string resolvedName, out UccResolvedContact resolvedContact, bool logResult)
        {
            resolvedName = null;
            resolvedContact = null;
            if (!IsInitialized || string.IsNullOrWhiteSpace(number))
                return false;
            Contact contact;
            lock (m_lock)
            {
                // The caller's number is normalized the same way, so any written form that the
                // converter maps to the same canonical string finds the contact.
                if (!m_contactsByNumber.TryGetValue(Normalize(number), out contact))
                    return false;
            }
            if (logResult)
                logger.Info("Resolved {0} -> {1}", number, contact.FullName);
            resolvedName = contact.FullName;
            resolvedContact = ToResolvedContact(contact, number);
            // The callback runs outside the lock.
            onContactFound?.Invoke(contact);
            return true;
        }

        /// <summary>Contacts whose name or company contains the search string, or whose number contains it.</summary>
        public bool GetContactsForSearchString(out Contact[] contacts, string searchString)
        {
            contacts = new Contact[0];
            if (!IsInitialized || string.IsNullOrWhiteSpace(searchString))
                return false;
            var term = searchString.Trim();
            lock (m_lock)
            {
                // Names and companies are matched ignoring case. Numbers are matched as a plain
                // substring of the stored text, so "555" finds "+1 555 0100", but "5550" does not,
                // because the space is kept.
                contacts = m_contacts.Where(c =>
                        (c.FullName?.IndexOf(term, StringComparison.CurrentCultureIgnoreCase) ?? -1) >= 0
                        || (c.CompanyName?.IndexOf(term, StringComparison.CurrentCultureIgnoreCase) ?? -1) >= 0
                        || c.Numbers.Any(n => n.NumberValue != null && n.NumberValue.Contains(term)))
                    .ToArray();
            }
            return contacts.Length != 0;
        }

        public bool GetContactsForSearchString(out UccResolvedContact[] resolvedContacts, string searchString)
        {
            var found = GetContactsForSearchString(out Contact[] contacts, searchString);
            // Each contact is given with its first number, or null when it has none.
            resolvedContacts = contacts.Select(c => ToResolvedContact(c, c.Numbers.FirstOrDefault()?.NumberValue)).ToArray();
            return found;
        }

        private static UccResolvedContact ToResolvedContact(Contact contact, string number)
        {
            return new UccResolvedContact
            {
                Name = contact.FullName,
                FirstName = contact.FirstName,
                LastName = contact.LastName,
                Company = contact.CompanyName,
                PhoneNumber = number,
                PicturePath = contact.PicturePath
            };
        }
    }
}
