/*
 * Resolves addresses and jabber IDs into contacts by searching function keys over a server
 * connection, caches them, and serves them through a COM contact-manager interface. Lookup runs on
 * a task: it skips strings in progress, checks the cache indexes and a time-limited blacklist of
 * strings that gave no usable key, then searches the server and indexes a new contact.
 * GetContactByUri reads only the cache and starts a callback-less Lookup on a miss. A timer drops
 * contacts unsubscribed for over two minutes; on reconnect that cleanup runs before the rest
 * re-run their searches. Key state events reach the contacts built from that key.
 */
using Microsoft.Office.Uc;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using UccAPI;
using CefSharp.Handler;
using NLog;
using System.Net.Sockets;

namespace UcClient
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(_IContactManagerEvents))]
    [ComVisible(true)]
    public class UcOfficeContactManager : ContactManager, IContactManager, _IContactManagerEvents_Event
    {
        internal static bool m_isInstanstMessagingEnabled = false;

        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        private UcOfficeGroupCollection m_groups;
        private UccServerConnection m_serverConnection;
        /// <summary>
        /// Every contact the cache owns, including the self contact; the timeout cleanup is the
        /// only place that takes entries out, and it skips the self contact.
        /// </summary>
        private List<UcOfficeContact> m_cachedContacts = new List<UcOfficeContact>();
        /// <summary>
        /// The three index dictionaries map a contact's non-empty SIP URI, email and jabber ID to
        /// it; entries are written by indexer, so a later contact with the same value replaces the
        /// earlier entry instead of throwing.
        /// </summary>
        private Dictionary<string, UcOfficeContact> m_contactsDictionaryBySipUri = new Dictionary<string, UcOfficeContact>();
        private Dictionary<string, UcOfficeContact> m_contactsDictionaryByEMail = new Dictionary<string, UcOfficeContact>();
        private Dictionary<string, UcOfficeContact> m_contactsDictionaryByJabberId = new Dictionary<string, UcOfficeContact>();
        private List<UcOfficeContactSubscription> m_contactSubscriptions = new List<UcOfficeContactSubscription>();
        private UcOfficeContact m_selfContact;
        /// <summary>
        /// Function key id to the contacts built from that key; each contact created from a server
        /// result is added here, and OnUccEvent reads it to route state events.
        /// </summary>
        private MultiValueDictionary<string, UcOfficeContact> m_functionKeyIdToContactDictionary = new MultiValueDictionary<string, UcOfficeContact>();
        /// <summary>
        /// Cleanup timer, created in the constructor and stopped by OnClientShuttingDown.
        /// </summary>
        System.Threading.Timer m_cleanUpTimer;

        // lookup email in blacklist to avoid multiple lookups for the same unknown address or that is not part of the funciton key BLF
        // if it is currently on the blacklist but there seems to be a valid function key now because of canges in the database probably,
        // avoid it beaing blacklisted by checking a fixed amount of time for blacklisted addresses
        private Dictionary<string, DateTime> m_eMailLookupBlackList = new Dictionary<string, DateTime>();
        /// <summary>
        /// Jabber IDs of every contact created here. Lookup uses membership to search by jabber ID
        /// rather than email; IDs stay in the set after their contact is dropped from the cache, so
        /// a later Lookup of the same string still searches by jabber ID.
        /// </summary>
        private readonly HashSet<string> m_knownJabberIds = new HashSet<string>();

        /// <summary>
        /// Keys are lookup strings currently being resolved; a second Lookup for the same string
        /// returns early, passing null to its callback and completing its operation.
        /// </summary>
        ConcurrentDictionary<string, int> m_runningLookUps = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// Guards the contact list, the three indexes, the function-key map, the blacklist and the
        /// self contact assignment; server calls are made outside it except in
        /// RefreshSearchRequests.
        /// </summary>
        private object m_contactCacheLock = new object();

        public UcOfficeContactManager(UccServerConnection serverConnection)
        {
            m_serverConnection = serverConnection;
            m_groups = new UcOfficeGroupCollection();
            // Due time 0 runs the first cleanup straight away on a pool thread, then every 30000
            // ms; the lock and collections it uses are set by field initializers, which run before
            // this constructor body.
            m_cleanUpTimer = new System.Threading.Timer(m_cleanUpTimer_Elapsed, null, 0, 30000);
        }

        internal void OnClientShuttingDown()
        {
            // Setting both times to Infinite stops further cleanup callbacks; a callback already
            // running still finishes.
            m_cleanUpTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }

        internal void SetUccClientConnectedState(bool connected)
        {
            // Only a change to connected does work; a disconnect leaves the cache as it is.
            if (connected)
            {
                // Runs off the caller's thread and swallows every exception. Cleanup comes first
                // so expired contacts are not refreshed; a throw anywhere skips the remaining
                // steps, including both events. Available is sent before Searching.
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        RemoveUnsubsribedContactsAndTerminateSearchRequests();
                        RefreshSearchRequests();
                        SendSearchProviderStateChanged(SearchProviderStatusType.SearchProviderStatusTypeAvailable);
                        SendSearchProviderStateChanged(SearchProviderStatusType.SearchProviderStatusTypeSearching);
                    }
                    catch (Exception){}
                });
            }
        }

        /// <summary>
        /// Reads the event field once, then invokes each handler on its own so a handler that
        /// throws does not keep the rest from running. With no handlers the field is null,
        /// GetInvocationList throws, and the outer catch turns the call into a no-op.
        /// </summary>
        private void SendSearchProviderStateChanged(SearchProviderStatusType statusType)
        {
            try
            {
                var stateChangedEvent = OnSearchProviderStateChanged;
                var searchProviderStateChangedEventData = new UcOfficeSearchProviderStateChangedEventData(statusType);
                foreach (var consumer in stateChangedEvent.GetInvocationList())
                {
                    try
                    {
                        consumer.DynamicInvoke(this, searchProviderStateChangedEventData);
                    }
                    catch (Exception)
                    {}
                }
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Timer callback; the argument is the null state given to the Timer constructor.
        /// </summary>
        private void m_cleanUpTimer_Elapsed(object sender)
        {
            RemoveUnsubsribedContactsAndTerminateSearchRequests();
        }

        /// <summary>
        /// Works in two phases: under the lock it picks every non-self contact that is unsubscribed
        /// with an UnsubscriptionTimestamp over two minutes old and removes it from the list and
        /// from each index it has a non-empty key in; after releasing the lock it ends each picked
        /// contact's server search request.
        /// </summary>
        private void RemoveUnsubsribedContactsAndTerminateSearchRequests()
        {
            List<UcOfficeContact> expiredContacts = new List<UcOfficeContact>();
            var now = DateTime.Now;
            lock (m_contactCacheLock)
            {
                foreach (UcOfficeContact contact in m_cachedContacts)
                {
                    if (contact != m_selfContact)
                    {
                        if (!contact.IsSubscribed)
                        {
                            // Example: unsubscribed 119 seconds ago gives 1.98 minutes and the
                            // contact is kept; 150 seconds ago gives 2.5 and it is picked.
                            if ((now - contact.UnsubscriptionTimestamp).TotalMinutes > 2) // timeout
                            {
                                expiredContacts.Add(contact);
                            }

                        }
                    }
                }

                // Removal happens in this second loop because m_cachedContacts cannot be changed
                // while the loop above enumerates it.
                foreach (UcOfficeContact contact in expiredContacts)
                {
                    m_logger.Trace("Remove timed out search result from cache: " + contact.FunctionKeyName);
                    m_cachedContacts.Remove(contact);
                    if (!string.IsNullOrEmpty(contact.Uri))
                    {
                        m_contactsDictionaryBySipUri.Remove(contact.Uri);
                    }

                    if (!string.IsNullOrEmpty(contact.Email))
                    {
                        m_contactsDictionaryByEMail.Remove(contact.Email);
                    }

                    if (!string.IsNullOrEmpty(contact.JabberId))
                    {
                        m_contactsDictionaryByJabberId.Remove(contact.JabberId);
                    }
                }
            }

            // Server calls run after the lock is released, so lookups are not held up while
            // requests are ended.
            foreach (UcOfficeContact contact in expiredContacts)
            {
                m_serverConnection.TerminateSearchRequest(contact.SearchRequestId);
            }

        }

        /// <summary>
        /// Holds the cache lock for the whole loop, so every other cache reader waits while each
        /// contact's server search runs.
        /// </summary>
        private void RefreshSearchRequests()
        {
            lock (m_contactCacheLock)
            {
                foreach (UcOfficeContact contact in m_cachedContacts)
                {
                    RefreshContactSearchResult(contact);
                }
            }
        }

        /// <summary>
        /// Ends the contact's current search request, then searches again by its jabber ID and, if
        /// any key comes back, hands the first key and the new search id to the contact. With no
        /// keys or a failed search the contact keeps its old data although its old request is
        /// already ended; a throw from TerminateSearchRequest itself is outside the try and reaches
        /// the caller.
        /// </summary>
        internal void RefreshContactSearchResult(UcOfficeContact contact) 
        {
            // remove existing search request, start new one to get fresh status information
            m_serverConnection.TerminateSearchRequest(contact.SearchRequestId);
            try
            {
                var searchResult = m_serverConnection.SearchFunctionKeysByJabberId(contact.JabberId, string.Empty, true);
                if (null != searchResult.FunctionKeys)
                {
                    if (0 < searchResult.FunctionKeys.Count)
                    {
                        var functionKey = searchResult.FunctionKeys[0];
                        contact.UpdateWithNewSearchResult(functionKey, searchResult.SearchId);
                    }
                }
            }
            catch (Exception)
            {
            
            }

        }

        #region IContactManager Members

        public AsynchronousOperation AddCustomGroup(string _customGroupName, [Optional] [MarshalAs(UnmanagedType.IUnknown)][IUnknownConstant] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            throw new NotImplementedException();
        }

        public AsynchronousOperation AddDistributionGroup(DistributionGroup _distributionGroup, [Optional] [MarshalAs(UnmanagedType.IUnknown)][IUnknownConstant] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Each call makes a new subscription and keeps it in m_contactSubscriptions, a list
        /// changed here without taking the cache lock.
        /// </summary>
        public ContactSubscription CreateSubscription()
        {
            UcOfficeContactSubscription subscription = new UcOfficeContactSubscription();
            m_contactSubscriptions.Add(subscription);
            return subscription;
        }

        /// <summary>
        /// Ignores every event that is not a function-key state event, and any whose key id has no
        /// contacts registered.
        /// </summary>
        internal void OnUccEvent(UccEventBase uccEvent)
        {
            UccFunctionKeyStateEvent functionKeyStateEvent = uccEvent as UccFunctionKeyStateEvent;
            if (null == functionKeyStateEvent)
            {
                return;
            }

            HashSet<UcOfficeContact> affectedContacts = null;

            lock (m_contactCacheLock)
            {
                // Event handling for each contact happens outside the lock, on a copy of the
                // set held in the map.
                if (false == m_functionKeyIdToContactDictionary.TryGetValue(functionKeyStateEvent.FunctionKey.Id, out affectedContacts))
                {
                    return;
                }
                affectedContacts = new HashSet<UcOfficeContact>(affectedContacts);
            }

            foreach( var contact in affectedContacts)
            {
                contact.OnUccEvent(functionKeyStateEvent);
            }
        }

        public Contact GetContactByTel(string _telUri)
        {
            throw new NotImplementedException();
        }

        public Contact GetContactByUri(string _contactUri)
        {
            if (string.IsNullOrEmpty(_contactUri))
            {
                return null;
            }

            lock (m_contactCacheLock)
            {
                if (!_contactUri.Contains("@"))
                {
                    return null;
                }

                UcOfficeContact cachedContact = null;

                if (m_eMailLookupBlackList.ContainsKey(_contactUri))
                {
                    return null;
                }

                if (m_contactsDictionaryBySipUri.TryGetValue(_contactUri, out cachedContact))
                {
                    m_logger.Trace($"Return contact {cachedContact.FunctionKeyName}, found by URI {_contactUri}");
                    return cachedContact;
                }

                var lookUpUri = _contactUri.Replace("sip:", string.Empty);

                if (m_contactsDictionaryByJabberId.TryGetValue(lookUpUri, out cachedContact))
                {
                    m_logger.Trace($"Return contact {cachedContact.FunctionKeyName}, found by jabber ID {_contactUri}");
                    return cachedContact;
                }

                if (m_contactsDictionaryByEMail.TryGetValue(lookUpUri, out cachedContact))
                {
                    m_logger.Trace($"Return contact {cachedContact.FunctionKeyName}, found by E-Mail {_contactUri}");
                    return cachedContact;
                }
            }

            m_logger.Trace($"Not found in cache: {_contactUri}, trigger async lookup");
            Lookup(_contactUri, null, null);
            return null;            
        }

        /// <summary>
        /// Returns the cached contact for the jabber ID if there is one; otherwise searches the
        /// server synchronously, outside the lock, and builds a contact from the first key found,
        /// registering it under its key id, adding it to the list and indexes and recording its
        /// jabber ID. No keys gives null, with nothing cached and no blacklist entry.
        /// </summary>
        internal Contact GetContactByJabberIdFromServer(string jabberId, bool isSelfContact)
        {
            m_logger.Trace($"{jabberId}");
            UcOfficeContact structuralContact = null;

            lock (m_contactCacheLock)
            {
                if (m_contactsDictionaryByJabberId.TryGetValue(jabberId, out structuralContact))
                {
                    m_logger.Trace($"Resolved {jabberId} from cache.");
                    return structuralContact;
                }
            }

            var searchResult = m_serverConnection.SearchFunctionKeysByJabberId(jabberId, string.Empty, true);
            if (null == searchResult.FunctionKeys || 0 == searchResult.FunctionKeys.Count)
            {
                m_logger.Trace($"No BLF for {jabberId}");
            }
            else
            {
                m_logger.Trace($"Resolved {jabberId} from BLF, create contact.");
                var functionKey = searchResult.FunctionKeys[0];
                structuralContact = new UcOfficeContact(functionKey, searchResult.SearchId);

                lock (m_contactCacheLock)
                {
                    m_functionKeyIdToContactDictionary.Add(functionKey.Id, structuralContact);
                    m_cachedContacts.Add(structuralContact);
                    if (!string.IsNullOrEmpty(structuralContact.Uri))
                    {
                        m_contactsDictionaryBySipUri[structuralContact.Uri] = structuralContact;
                    }

                    if (!string.IsNullOrEmpty(structuralContact.Email))
                    {
                        m_contactsDictionaryByEMail[structuralContact.Email] = structuralContact;
                    }

                    if (!string.IsNullOrEmpty(structuralContact.JabberId))
                    {
                        m_contactsDictionaryByJabberId[structuralContact.JabberId] = structuralContact;
                    }

                    if (!string.IsNullOrEmpty(structuralContact.JabberId))
                    {
                        m_knownJabberIds.Add(structuralContact.JabberId);
                    }


                    // The self contact is skipped by the timeout cleanup and returned by
                    // GetSelfContact.
                    if (isSelfContact)
                    {
                        m_selfContact = structuralContact;
                    }
                }
            }

            if (structuralContact == null)
            {
                return null;
            }

            return structuralContact;
        }

        public string GetExpertSearchQueryString(string _searchString)
        {
            throw new NotImplementedException();
        }

        public SearchFields GetSearchFields()
        {
            throw new NotImplementedException();
        }

        public string GetSearchProviderID(SearchProviders _provider)
        {
            throw new NotImplementedException();
        }

        public SearchProviderStatusType GetSearchProviderStatus(SearchProviders _provider)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Null until GetContactByJabberIdFromServer has been called with isSelfContact set and
        /// found a key.
        /// </summary>
        public Contact GetSelfContact()
        {
            return m_selfContact;
        }

        public GroupCollection Groups
        {
            get { return m_groups; }
        }

        /// <summary>
        /// Returns the operation at once; the work runs on a task and reports through the callback
        /// and the operation's flags. Outcomes: another lookup of the same string in progress gives
        /// a null contact; a cache hit gives that contact; a string blacklisted less than 60
        /// minutes ago gives null; otherwise the server is searched and either a contact is created
        /// or the string is blacklisted and null reported.
        /// </summary>
        public AsynchronousOperation Lookup(
            string _lookupString, 
            [Optional][MarshalAs(UnmanagedType.IUnknown)][IUnknownConstant] object _contactsAndGroupsCallback, 
            [Optional] object _state)
        {
            m_logger.Trace($"{_lookupString}");

            UcOfficeAsyncOperation asyncOp = new UcOfficeAsyncOperation(_state);
            // Anything that does not implement the callback interface, including null, leaves
            // callbackFunc null, so the result is visible only through the returned operation.
            _IContactsAndGroupsCallback callbackFunc = _contactsAndGroupsCallback as _IContactsAndGroupsCallback;

            Task.Factory.StartNew(
                () =>
                {
                    bool lookupRegistered = false;
                    try
                    {
                        // TryAdd fails when the same string is already being resolved. This call
                        // then reports null and completes with success false; lookupRegistered
                        // stays false so the finally block leaves the other lookup's entry in
                        // place.
                        if (!m_runningLookUps.TryAdd(_lookupString, 0))
                        {
                            callbackFunc?.OnLookup(this, null, asyncOp);
                            asyncOp?.SetCompleted();
                            return;
                        }
                        lookupRegistered = true;

                        UcOfficeContact cachedContact = null;
                        var lookUpString = _lookupString;

                        if (_lookupString.StartsWith("sip:"))
                        {
                            lookUpString = _lookupString.Substring(4);
                        }

                        UccFunctionKeySearchResult searchResult = null;
                        bool searchServer = true;

                        lock (m_contactCacheLock)
                        {
                            if (m_contactsDictionaryByEMail.TryGetValue(lookUpString, out cachedContact))
                            {
                                m_logger.Trace($"Resolved {lookUpString} from cache.");
                                searchServer = false;
                            }
                            else if (m_contactsDictionaryByJabberId.TryGetValue(lookUpString, out cachedContact))
                            {
                                m_logger.Trace($"Resolved {lookUpString} from cache.");
                                searchServer = false;
                            }
                            else if (m_contactsDictionaryBySipUri.TryGetValue(_lookupString, out cachedContact))
                            {
                                m_logger.Trace($"Resolved {_lookupString} from cache.");
                                searchServer = false;
                            }
                            else if (m_eMailLookupBlackList.TryGetValue(lookUpString, out DateTime blockadeUnti))
                            {
                                // The stored time is when the string was blacklisted. Example:
                                // added 30 minutes ago gives 30 < 60, so the server is not asked;
                                // added 65 minutes ago removes the entry and the server is
                                // searched again.
                                if ((DateTime.Now - blockadeUnti).TotalMinutes < 60)
                                {
                                    searchServer = false;
                                }
                                else // block-time was exceeded, remove entry from blacklist and try 
                                {
                                    m_logger.Trace($"Lookup {lookUpString} again, blacklisted entry timed out after {60} minutes.");
                                    m_eMailLookupBlackList.Remove(lookUpString);
                                }
                            }
                        }

                        if (searchServer)
                        {
                            // A string seen before as a contact's jabber ID is searched by jabber
                            // ID, anything else by email; this set is read without the cache lock.
                            bool lookupByJabberId = m_knownJabberIds.Contains(lookUpString);

                            if (lookupByJabberId)
                            {
                                m_logger.Trace($"Lookup {lookUpString} by jabber id");
                                searchResult = m_serverConnection.SearchFunctionKeysByJabberId(lookUpString, string.Empty, true);
                            }
                            else
                            {
                                m_logger.Trace($"Lookup {lookUpString} by email");
                                searchResult = m_serverConnection.SearchFunctionKeysByEmail(lookUpString, string.Empty, true);
                            }

                            lock (m_contactCacheLock)
                            {
                                UccFunctionKey functionKey = null;

                                // No key at all: the string is blacklisted with the current time.
                                if (null == searchResult.FunctionKeys || 0 == searchResult.FunctionKeys.Count)
                                {
                                    m_logger.Trace($"Add to blacklist {lookUpString} for {60} minutes.");
                                    m_eMailLookupBlackList[lookUpString] = DateTime.Now;
                                }
                                else
                                {
                                    // A single key is used even when its jabber ID is empty; the
                                    // jabber ID requirement applies only when several keys come
                                    // back.
                                    if (1 == searchResult.FunctionKeys.Count)
                                    {
                                        m_logger.Trace($"Resolved {lookUpString} from BLF, create contact.");
                                        functionKey = searchResult.FunctionKeys[0];
                                    }
                                    else if (1 < searchResult.FunctionKeys.Count)
                                    {
                                        // more than one functions key found for email adress, this is the fault of the administrator
                                        // proceed with 1st one, which has a jabber ID - otherwise presence subscription for example might fail
                                        foreach (var functinoKeyWithJabberId in searchResult.FunctionKeys)
                                        {
                                            // Takes the first key in result order with a non-empty
                                            // jabber ID; e.g. with three keys where only the
                                            // second has one, the second is used. If none has one,
                                            // functionKey stays null and the string is blacklisted
                                            // below.
                                            if (!string.IsNullOrEmpty(functinoKeyWithJabberId.JabberId))
                                            {
                                                m_logger.Trace($"Resolved {lookUpString} from BLF (multiple results, resolved to 1st entry with jabber id {functinoKeyWithJabberId.JabberId}), create contact.");
                                                functionKey = functinoKeyWithJabberId;
                                                break;
                                            }

                                        }
                                    }

                                    if (null == functionKey)
                                    {
                                        m_logger.Trace($"Got result, but no suitable BLF. Add to blacklist {lookUpString} for {60} minutes.");
                                        m_eMailLookupBlackList[lookUpString] = DateTime.Now;
                                    }
                                    else
                                    {
                                        cachedContact = new UcOfficeContact(functionKey, searchResult.SearchId);
                                        // Registering under the key id lets OnUccEvent route that
                                        // key's state events to the new contact.
                                        m_functionKeyIdToContactDictionary.Add(functionKey.Id, cachedContact);
                                    }
                                }
                            }
                        }

                        // Only a contact newly created from the server is added to the list; the
                        // indexes overwrite their entries.
                        if (null != cachedContact)
                        {
                            lock (m_contactCacheLock)
                            {
                                if (searchServer)
                                {
                                    m_cachedContacts.Add(cachedContact);
                                }
                                if (!string.IsNullOrEmpty(cachedContact.Uri))
                                {
                                    m_contactsDictionaryBySipUri[cachedContact.Uri] = cachedContact;
                                }

                                if (!string.IsNullOrEmpty(cachedContact.Email))
                                {
                                    m_contactsDictionaryByEMail[cachedContact.Email] = cachedContact;
                                }

                                if (!string.IsNullOrEmpty(cachedContact.JabberId))
                                {
                                    m_contactsDictionaryByJabberId[cachedContact.JabberId] = cachedContact;
                                }

                                if (!string.IsNullOrEmpty(cachedContact.JabberId))
                                {
                                    m_knownJabberIds.Add(cachedContact.JabberId);
                                }
                            }

                            // Success is set only when a contact was found; blacklisted or
                            // unresolved lookups complete with success false.
                            asyncOp?.SetSuccess(true);
                        }

                        //Invoke callback, send result
                        callbackFunc?.OnLookup(this, cachedContact, asyncOp);

                        asyncOp?.SetCompleted();
                        return;

                    }
                    catch (Exception ex)
                    {
                        // After an exception the callback is not invoked and the operation is not
                        // marked completed; the finally block still frees the string so it can be
                        // looked up again.
                        m_logger.ErrorException("", ex);
                    }
                    finally
                    {
                        // Runs on every exit path of a lookup that registered its string, so a
                        // failed lookup can be retried.
                        if (lookupRegistered)
                        {
                            m_runningLookUps.TryRemove(_lookupString, out int dummy);
                        }
                    }
                    

                }
                );

            return asyncOp;
        }


        public event _IContactManagerEvents_OnGroupAddedEventHandler OnGroupAdded;

        public event _IContactManagerEvents_OnGroupRemovedEventHandler OnGroupRemoved;

        public event _IContactManagerEvents_OnSearchProviderStateChangedEventHandler OnSearchProviderStateChanged;

        public AsynchronousOperation RemoveContactFromAllGroups(Contact _contact, [Optional] [MarshalAs(UnmanagedType.IUnknown)][IUnknownConstant] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            throw new NotImplementedException();
        }

        public AsynchronousOperation RemoveGroup(Group _group, [Optional] [MarshalAs(UnmanagedType.IUnknown)][IUnknownConstant] object _contactsAndGroupsCallback, [Optional] object _state)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Suspending and resuming do nothing here.
        /// </summary>
        public void ResumeSubscriptions()
        { }

        public AsynchronousOperation Search(string _searchString, SearchProviders _providers = default(SearchProviders), SearchFields _searchFields = SearchFields.SearchFieldAll, SearchOptions _searchOptions = SearchOptions.SearchOptionsAutomatic, uint _maxResults = 30, object _contactsAndGroupsCallback = null, object _state = null)
        {
            throw new NotImplementedException();
        }

        public void SuspendSubscriptions()
        { }
        #endregion
    }
}
