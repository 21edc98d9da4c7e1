/*
 * Keeps a local cache of the server's function keys and turns key presses, searches and per-key
 * lookups into UCI function key requests. ConnectToUci binds a proxy and its request interface,
 * GetInitialData loads the key list with retries, and server callbacks (whole key lists, single
 * key states, search terminations) go through EnqueueSequentialAction to handlers that rebuild or
 * update the cache and put events on ServerConnection.EventQueue. The cache list and its id
 * dictionary are cleared and filled together under the lock on m_cachedFunctionKeys, while open
 * search ids live in a separately locked set. DisconnectFromUci nulls the proxy and request
 * interface, which also ends the initial-load retry loop. A timer started after a successful load
 * periodically compares busy lamp field presence with roster presence.
 */
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.v30.client;
using java.util;
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using Image = System.Drawing.Image;
using System.Threading;
using System.Threading.Tasks;

namespace UccAPI
{
    public class UccFunctionKeys : UccSequentialActionProcessor, UciFunctionKeyEvents
    {
        /// <summary>
        /// Ids of searches that returned a result and have not yet been terminated, guarded by
        /// locking the set itself; ids are added in SearchFunctionKeys and removed by
        /// DoTerminateSearchRequest, DoTerminateAllSearchRequests or the server's termination
        /// callback.
        /// </summary>
        private HashSet<string> m_functionKeySearchRequestIds = new HashSet<string>();
        /// <summary>
        /// Function keys in the order the server listed them; this list object is also the lock for
        /// m_cachedFunctionKeysDictionary, so both collections are changed together.
        /// </summary>
        private List<UccFunctionKey> m_cachedFunctionKeys = new List<UccFunctionKey>();
        /// <summary>
        /// Maps key id to the same UccFunctionKey objects held in the list; when the server lists
        /// an id twice, only the first key with that id is stored here.
        /// </summary>
        private Dictionary<string, UccFunctionKey> m_cachedFunctionKeysDictionary = new Dictionary<string, UccFunctionKey>();

        #region Private members

        /// <summary>
        /// Bound by ConnectToUci and cleared by DisconnectFromUci; null means disconnected, and the
        /// retry loop in GetInitialData stops when it sees null.
        /// </summary>
        private UciProxy m_proxy;
        /// <summary>
        /// Every request method copies this field to a local first and returns early when it is
        /// null, so a disconnect during a call cannot null the reference in the middle of use.
        /// </summary>
        private UciFunctionKeyRequests _functionKeyRequests;

        private UccServerConnection m_serverConnection;
        private UccPhoneClient m_phoneClient;

        internal bool IsHeadlessClient { get; }

        /// <summary>
        /// Created only for non-headless clients; its KeyPressed events drive
        /// m_snomD7Wrapper_KeyPressed.
        /// </summary>
        internal UccSnomD7Wrapper m_snomD7Wrapper;

        /// <summary>
        /// True while GetInitialData is reading the key list; DisconnectFromUci polls it to wait
        /// for that read to finish.
        /// </summary>
        private bool m_readingInitialData = false;

        private readonly Logger m_logger;
        /// <summary>
        /// Static, so the setting from ConfigureLogging applies to every instance; it gates most of
        /// the trace and info logging in this class.
        /// </summary>
        internal static bool m_logPresence = false;
        /// <summary>
        /// Constructed with only a callback, so it stays idle until GetInitialData sets a due time
        /// and period after a successful read.
        /// </summary>
        private System.Threading.Timer m_verifyStatusTimer;

        #endregion

        internal UccServerConnection ServerConnection { get; private set; }

        internal UccFunctionKeys(UccServerConnection serverConnection, UccPhoneClient phoneClient)
        {
            ServerConnection = serverConnection;
            IsHeadlessClient = ServerConnection.IsHeadlessClient;
            // Headless clients log to the logger named by the connection, others to the logger of
            // this class.
            m_logger = IsHeadlessClient ? LogManager.GetLogger(ServerConnection.LoggerName) : LogManager.GetCurrentClassLogger();

            // ServerConnection and m_serverConnection hold the same connection object and are used
            // interchangeably below.
            m_serverConnection = serverConnection;
            m_phoneClient = phoneClient;
            m_proxy = null;
            _functionKeyRequests = null;

            if (!m_serverConnection.IsHeadlessClient)
            {
                // No wrapper exists for headless clients, so Dispose and key handling must
                // tolerate a null m_snomD7Wrapper.
                m_snomD7Wrapper = new UccSnomD7Wrapper(this);
                m_snomD7Wrapper.KeyPressed += m_snomD7Wrapper_KeyPressed;
            }

            // Timer for watching the function key states from BLF.
            m_verifyStatusTimer = new System.Threading.Timer(OnVerifyFunctionKeyStatusTimer_Elapsed);
        }

        /// <summary>
        /// Only presses are handled, releases are ignored. A busy lamp field key in the flashy
        /// state dials "*8" followed by the key id; in any other state it dials the key's internal
        /// phone, or does nothing when that is empty. A quick dial key goes through
        /// PressQuickDialKey, and any other type, or an id not in the cache, falls through to
        /// PressKey with an empty parameter. The cache lock is held while these calls are made.
        /// </summary>
        void m_snomD7Wrapper_KeyPressed(string functionKeyId, bool pressed)
        {
            if (!pressed)
            {
                return;
            }

            lock (m_cachedFunctionKeys)
            {
                UccFunctionKey fk = null;
                if (m_cachedFunctionKeysDictionary.TryGetValue(functionKeyId, out fk))
                {
                    switch (fk.KeyType)
                    {
                        case UccFunctionKeyType.TypeBusyLampField:
                            if (fk.State == UccFunctionKeyState.FunctionKeyStateFlashy)
                            {
                                m_logger.Info("Place call to: {0}", "*8" + functionKeyId);
                                m_serverConnection.PlaceCallWithPhoneEx("*8" + functionKeyId, string.Empty, UccPhoneNumberSource.IsUserInput, true);
                            }
                            else
                            {
                                string phone = fk.InternalPhone;
                                if (string.IsNullOrEmpty(phone))
                                {
                                    return;
                                }

                                m_logger.Info("Place call to: {0}", phone);
                                m_serverConnection.PlaceCallWithPhoneEx(phone, string.Empty, UccPhoneNumberSource.IsFromAddressbook, true);
                            }
                            return;

                        case UccFunctionKeyType.TypeQuickDial:
                            PressQuickDialKey(functionKeyId);
                            return;
                    }
                }
            }

            PressKey(functionKeyId, string.Empty);
        }

        /// <summary>
        /// Static, so it changes presence logging for all instances at once.
        /// </summary>
        internal static void ConfigureLogging(bool logPresence)
        {
            m_logPresence = logPresence;
        }

        /// <summary>
        /// Dispose this class.
        /// </summary>
        public new void Dispose()
        {
            // The wrapper is only created for non-headless clients, hence the null check before
            // closing its devices and disposing the base.
            if (m_snomD7Wrapper != null)
            {
                m_snomD7Wrapper.CloseDevices(true);
            }

            base.Dispose();
        }

        #region UCI API

        #region API Infrastructure

        /// <summary>
        /// A null proxy is ignored, and the same proxy with a live request interface is a no-op.
        /// Otherwise the old connection is torn down with bruteForce set, so no unsubscribe is
        /// sent, and the new proxy is stored. Events are subscribed and the request interface
        /// fetched only when the proxy provides UciFunctionKeyRequests; if it does not, m_proxy is
        /// set but the interface stays null and every request method returns early. Errors are
        /// logged, not thrown.
        /// </summary>
        internal void ConnectToUci(UciProxy proxy)
        {
            try
            {
                if (proxy == null)
                {
                    return;
                }

                if (proxy.Equals(m_proxy) && _functionKeyRequests != null)
                {
                    if (m_logPresence) { m_logger.Trace("Already connected to UCI -> ignore"); }
                    return;
                }

                DisconnectFromUci(true);

                m_proxy = proxy;
                if (m_proxy.providesRequests(typeof(UciFunctionKeyRequests)))
                {
                    // Listen for events from the server.
                    m_proxy.subscribeEvents(this, typeof(UciFunctionKeyEvents));

                    // Track the status of function keys.
                    _functionKeyRequests = (UciFunctionKeyRequests)m_proxy.getRequests(typeof(UciFunctionKeyRequests));
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Initialize function key requests", ex);
            }
        }

        /// <summary>
        /// Runs GetInitialData on a task so the caller is not blocked by its retry waits, which add
        /// up to about eleven minutes in the worst case; exceptions are logged.
        /// </summary>
        internal void GetInitialDataAsync()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    GetInitialData();
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException(nameof(GetInitialDataAsync), ex);
                }
            });
        }

        /// <summary>
        /// Requires the "quickdial" permission and a bound request interface, otherwise it returns
        /// without touching the cache. On success it passes the key list to functionKeysChanged and
        /// starts the verify timer. It keeps retrying until it succeeds, gets a
        /// UciIllegalAccessException, fails for the thirtieth time or sees a disconnect; in the
        /// last three cases functionKeysChanged(null) follows so listeners receive an empty key
        /// list.
        /// </summary>
        private void GetInitialData()
        {
            if (m_serverConnection.IsPermissionGranted("quickdial") == false)
            {
                m_logger.Trace("No permission for function keys");
                return;
            }

            // Every attempt uses the interface captured here, even though the loop condition and
            // the wait slices check the fields.
            var keyRequests = _functionKeyRequests;
            if (keyRequests == null)
            {
                return;
            }

            var retryCount = 0;
            var retryDelayInSec = 1;

            // Set before the first attempt and cleared on success or after the loop, so
            // DisconnectFromUci can tell whether a read is still in progress.
            m_readingInitialData = true;

            do
            {
                try
                {
                    if (m_logPresence) { m_logger.Info("Read function keys"); }
                    List functionKeys = keyRequests.getFunctionKeys();
                    if (m_logPresence) { m_logger.Trace("Got function keys"); }

                    functionKeysChanged(functionKeys);
                    m_readingInitialData = false;

                    // 300000 ms is five minutes, used as both the first due time and the period of
                    // the presence check.
                    m_verifyStatusTimer.Change(300000, 300000);
                    return;
                }
                catch (Exception ex)
                {
                    // This is an exact type comparison, so a subclass of this exception would be
                    // logged and retried instead of stopping the loop.
                    if (ex.GetType() == typeof(de.cyteren.integration.uci.java.v30.exceptions.UciIllegalAccessException))
                    {
                        m_logger.InfoException("Missing privileges.", ex);
                        break;
                    }

                    m_logger.ErrorException("GetFunctionKeys", ex);
                }

                // Backoff trace: failures 1 to 4 wait 1 s, failures 5 to 19 wait 5 s, failures 20
                // to 29 wait 60 s, and the thirtieth failure gives up without waiting, giving 4 +
                // 75 + 600 = 679 s of waiting at most.
                retryCount++;
                if (retryCount == 5)
                {
                    retryDelayInSec = 5;
                }
                else if (retryCount == 20)
                {
                    retryDelayInSec = 60;
                }
                else if (retryCount == 30)
                {
                    m_logger.Error("Give up: We will not get function keys");
                    break;
                }

                m_logger.Warn("Could not read function keys. Retry in {0} seconds.", retryDelayInSec);

                // The wait is split into 200 ms slices (1 s is 5 slices, 60 s is 300) and checked
                // after each slice, so a disconnect ends the wait within about 200 ms.
                var delayCycles = retryDelayInSec * 1000 / 200;
                for (var delayCycle = 0; delayCycle < delayCycles; delayCycle++)
                {
                    Thread.Sleep(200);
                    if (m_proxy == null || _functionKeyRequests == null)
                    {
                        break;
                    }
                }
            }
            while (m_proxy != null && _functionKeyRequests != null);

            // Initialization failed.
            m_readingInitialData = false;
            // HandleFunctionKeysChanged treats null as an empty list: it clears the cache and
            // publishes an empty UccFunctionKeysChangedEvent.
            functionKeysChanged(null);
        }

        internal void ResetFunctionKeyStates()
        {
            // No need to implement: The next getFunctionKeys will be done at startup.
        }

        /// <summary>
        /// Stops the timer and clears the cache first; the unsubscribe is sent only when bruteForce
        /// is false, and any exception is swallowed. Nulling the interface and proxy afterwards
        /// makes GetInitialData leave its loop, and if a read is still running this method waits up
        /// to 10 × 500 ms = 5 s for it, then returns either way.
        /// </summary>
        internal void DisconnectFromUci(bool bruteForce)
        {
            if (m_proxy == null)
            {
                return;
            }

            try
            {
                // Stop watching the function key states.
                m_verifyStatusTimer.Change(Timeout.Infinite, Timeout.Infinite);
                lock (m_cachedFunctionKeys)
                {
                    m_cachedFunctionKeys.Clear();
                    m_cachedFunctionKeysDictionary.Clear();
                }

                // Do not call unsubscribeEvents if we are forced to reset the complete layer because of a long
                // blocking function call.
                if (!bruteForce)
                {
                    // Stop listening to server events.
                    m_proxy.unsubscibeEvents(this, typeof(UciFunctionKeyEvents));
                }
            }
            catch (Exception)
            {
                // Do NOT log this error, it always occurs during Uciproxy.terminate().
            }

            // Methods that already copied the interface to a local keep using their copy; new
            // calls see null and return early.
            _functionKeyRequests = null;
            m_proxy = null;

            if (!m_readingInitialData)
            {
                return;
            }

            m_logger.Warn("Initialization thread still running, wait.");

            // Ten checks of 500 ms each give the initial read up to five seconds to finish.
            for (var i = 0; i < 10; i++)
            {
                Thread.Sleep(500);
                if (!m_readingInitialData)
                {
                    break;
                }
            }

            if (m_readingInitialData)
            {
                m_logger.Warn("Initialization thread still running, ignore.");
            }
            else
            {
                m_logger.Warn("Initialization done, proceed.");
            }
        }

        /// <summary>
        /// Request to dial the given quick dial key. This will hang up all calls and overload
        /// the current phone id being set in the server settings.
        /// </summary>
        /// <param name="functionKeyId">function key to be dialed</param>
        public void PressQuickDialKey(string functionKeyId)
        {
            // The press itself runs later in DoPressQuickDialKey, through EnqueueSequentialAction.
            EnqueueSequentialAction(() =>
            {
                DoPressQuickDialKey(functionKeyId);
            }, nameof(PressQuickDialKey), false);
        }

        /// <summary>
        /// Does nothing without a request interface or with an empty id. The primary call is held
        /// or disconnected first, and when that reports false the key is not pressed. Otherwise the
        /// phone client is told to notify the UI for a call on the primary phone, and the key is
        /// pressed with the primary phone id as the second argument, which takes the place of the
        /// phone id configured on the server.
        /// </summary>
        private void DoPressQuickDialKey(string functionKeyId)
        {
            var keyRequests = _functionKeyRequests;
            if (keyRequests == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(functionKeyId))
            {
                return;
            }

            m_logger.Trace("({0})", functionKeyId);

            try
            {
                // Quick dial function key is no longer supported for the dial type "everywhere",
                // but it is hard to identify this dial type in UccClient::PlaceCall.
                // => Tell UccPhoneClient to hold all calls
                if (!m_serverConnection.PhoneClient.HoldOrDisconnectPrimaryCall(string.Empty))
                {
                    return;
                }

                m_logger.Trace("pressKey {0} on phone {1}", functionKeyId, m_serverConnection.PhoneClient.PrimaryPhoneId);

                // Register library to handle outgoing call.
                m_serverConnection.PhoneClient.NotifyUiWhenPlacingCallUsingIPhone(m_serverConnection.PhoneClient.PrimaryPhoneId);

                // Set the phone id to be overloaded. The value is temporarly.
                keyRequests.pressKey(functionKeyId, m_serverConnection.PhoneClient.PrimaryPhoneId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("pressKey", ex);
            }
        }

        /// <summary>
        /// Returns a new list holding the same UccFunctionKey objects, so callers can iterate
        /// without the lock; those objects can still be updated in place by
        /// HandleReceiveFunctionKeyState.
        /// </summary>
        internal List<UccFunctionKey> GetFunctionKeys()
        {
            lock (m_cachedFunctionKeys)
            {
                return new List<UccFunctionKey>(m_cachedFunctionKeys);
            }
        }

        internal void PressKey(string functionKeyId, string param)
        {
            EnqueueSequentialAction(() =>
            {
                DoPressKey(functionKeyId, param);
            }, nameof(PressKey), false);
        }

        /// <summary>
        /// Does nothing without a request interface or with an empty id; an empty param sends the
        /// single-argument pressKey, otherwise param is passed along. Errors are logged.
        /// </summary>
        private void DoPressKey(string functionKeyId, string param)
        {
            var keyRequests = _functionKeyRequests;
            if (keyRequests == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(functionKeyId))
            {
                return;
            }

            m_logger.Trace("({0}, {1})", functionKeyId, param);

            try
            {
                if (string.IsNullOrEmpty(param))
                {
                    keyRequests.pressKey(functionKeyId);
                }
                else
                {
                    keyRequests.pressKey(functionKeyId, param);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("pressKey", ex);
            }
        }

        /// <summary>
        /// Without a request interface the avatar is left untouched; with an empty image hash it is
        /// cleared. Otherwise the bitmap cache is checked by hash first and the server is asked by
        /// key id only on a miss; if the server returns null the previous avatar stays.
        /// </summary>
        private void GetAvatarFromCacheOrServer(UccFunctionKey functionKey)
        {
            if (m_logPresence) { m_logger.Trace("({0})", functionKey); }

            var keyRequests = _functionKeyRequests;
            if (keyRequests == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(functionKey.ImageHash))
            {
                functionKey.Avatar = null;
                return;
            }

            try
            {
                Image avatar = UccBitmapCache.GetCachedBitmapFromHash(functionKey.ImageHash);
                if (avatar != null)
                {
                    functionKey.Avatar = avatar;
                    return;
                }

                avatar = GetImageForKey(functionKey.Id);
                if (avatar != null)
                {
                    functionKey.Avatar = avatar;
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetAvatarFromCacheOrServer", ex);
            }
        }

        /// <summary>
        /// Returns null when there is no request interface or the request fails; otherwise the
        /// server image is converted through UccBitmapCache.
        /// </summary>
        internal Image GetImageForKey(string functionKeyId)
        {
            if (m_logPresence) { m_logger.Trace("({0})", functionKeyId); }

            var keyRequests = _functionKeyRequests;
            if (keyRequests == null)
            {
                return null;
            }

            try
            {
                var img = keyRequests.getImageForKey(functionKeyId);
                return UccBitmapCache.GetCachedBitmapFromUciImage(img);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetImageForKey", ex);
            }
            return null;
        }

        /// <summary>
        /// Get the redirection settings for a function key asynchronously. This function key is a BLF.
        /// </summary>
        /// <param name="functionKey">id of the function key</param>
        internal void GetRedirectionSettingsForKeyAsync(string functionKey)
        {
            if (m_logPresence) { m_logger.Trace("({0})", functionKey); }

            // The result is delivered as a UccGetRedirectionsForKeyAsyncEvent on the event queue;
            // if something throws, the error is logged and no event is queued.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var settings = GetRedirectionSettingsForKey(functionKey);
                    ServerConnection.EventQueue.Enqueue(new UccGetRedirectionsForKeyAsyncEvent(functionKey, settings));
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("GetRedirectionsForKeyAsync", ex);
                }
            });
        }

        /// <summary>
        /// Get the redirection settings for a function key synchronously. This function key is a BLF.
        /// </summary>
        /// <param name="functionKey">id of the function key</param>
        /// <returns>list of redirections for the function key</returns>
        internal List<UccRedirectSetting> GetRedirectionSettingsForKey(string functionKey)
        {
            if (m_logPresence) { m_logger.Trace("({0})", functionKey); }

            // An empty list comes back when there is no request interface, the id is empty, the
            // "fkey_show_forward_always_detail" permission is missing or the server returns null;
            // if an exception occurs partway through, the settings converted so far are still
            // returned.
            var settings = new List<UccRedirectSetting>();

            var keyRequests = _functionKeyRequests;
            if (keyRequests == null)
            {
                return settings;
            }

            if (string.IsNullOrEmpty(functionKey))
            {
                return settings;
            }

            if (!m_serverConnection.IsPermissionGranted("fkey_show_forward_always_detail"))
            {
                return settings;
            }

            try
            {
                var redirectionSettings = keyRequests.getRedirectSettingsForKey(functionKey);
                if (redirectionSettings == null)
                {
                    return settings;
                }

                // The server returns a Java list, read through size and get, and each element is
                // cast to RedirectSetting before it is wrapped.
                for (int i = 0; i < redirectionSettings.size(); ++i)
                {
                    var uccRedirectionSetting = new UccRedirectSetting((RedirectSetting)redirectionSettings.get(i));
                    if (m_logPresence)
                    {
                        m_logger.Trace("Redirection for number / group: {0}, {1}, {2}. Destination: {3}, {4}, Type: {5}, Enabled: {6}",
                            uccRedirectionSetting.CalledNumberId,
                            uccRedirectionSetting.CalledNumber,
                            uccRedirectionSetting.GroupId,
                            uccRedirectionSetting.DestinationType,
                            uccRedirectionSetting.Destination,
                            uccRedirectionSetting.RedirectType,
                            uccRedirectionSetting.IsEnabled);
                    }

                    settings.Add(uccRedirectionSetting);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("getRedirectSettingsForKey", ex);
            }
            return settings;
        }

        /// <summary>
        /// Get the call info for a function key asynchronously.
        /// This function key must point to an individual user and not a group!
        /// </summary>
        /// <param name="functionKey">id of the function key</param>
        internal void GetCallInfoForKeyAsync(string functionKey)
        {
            if (m_logPresence) { m_logger.Trace("({0})", functionKey); }

            // The result is delivered as a UccGetCallInfoForKeyAsyncEvent on the event queue; if
            // something throws, nothing is queued.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    var infoList = GetCallInfoForKey(functionKey);
                    ServerConnection.EventQueue.Enqueue(new UccGetCallInfoForKeyAsyncEvent(functionKey, infoList));
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("GetCallInfoForKeyAsync", ex);
                }
            });
        }

        /// <summary>
        /// Get the call info for a function key synchronously.
        /// This function key must point to an individual user and not a group!
        /// </summary>
        /// <param name="functionKey">id of the function key</param>
        /// <returns>list of call info items for the function key</returns>
        internal List<UccCallInfo> GetCallInfoForKey(string functionKey)
        {
            if (m_logPresence) { m_logger.Trace("({0})", functionKey); }

            // An empty list comes back when there is no request interface, the id is empty or the
            // server returns null; unlike redirections, no permission is checked here. On an
            // exception partway, entries converted so far are kept.
            var infoList = new List<UccCallInfo>();

            var keyRequests = _functionKeyRequests;
            if (keyRequests == null)
            {
                return infoList;
            }

            if (string.IsNullOrEmpty(functionKey))
            {
                return infoList;
            }

            try
            {
                var callInfoList = keyRequests.getCallInfoForKey(functionKey);
                if (callInfoList == null)
                {
                    return infoList;
                }

                for (int i = 0; i < callInfoList.size(); ++i)
                {
                    var info = (CallInfo)callInfoList.get(i);
                    UccCallInfo uccInfo = new UccCallInfo(info);
                    infoList.Add(uccInfo);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("getCallInfoForKey", ex);
            }

            return infoList;
        }

        /// <summary>
        /// SearchFunctionKeys catches request errors and falls back to an empty result, so a
        /// UccSearchFunctionKeyAsyncEvent is queued even when the search itself fails.
        /// </summary>
        internal void SearchFunctionKeysAsync(string searchTerm, string searchId, UccFunctionKeySearchType searchType, bool includeAvatar)
        {
            m_logger.Trace("Search for {0}, id={1}, type={2}", searchTerm, searchId, searchType);

            Task.Factory.StartNew(() =>
            {
                try
                {
                    UccFunctionKeySearchResult searchResult = SearchFunctionKeys(searchTerm, searchId, searchType, includeAvatar);
                    ServerConnection.EventQueue.Enqueue(new UccSearchFunctionKeyAsyncEvent(searchResult));
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("SearchFunctionKeysAsync", ex);
                }
            });
        }

        /// <summary>
        /// Searches only with a request interface and a non-empty term, using the trimmed term and
        /// the method matching searchType. A non-null result is wrapped, its search id is
        /// registered for later termination, and busy lamp field keys get avatars when
        /// includeAvatar is set. In every other case, including errors, an empty result carrying
        /// the term and id is returned.
        /// </summary>
        internal UccFunctionKeySearchResult SearchFunctionKeys(string searchTerm, string searchId, UccFunctionKeySearchType searchType, bool includeAvatar)
        {
            m_logger.Trace("Search for {0}, id={1}, type={2}", searchTerm, searchId, searchType);

            UccFunctionKeySearchResult result = null;

            var keyRequests = _functionKeyRequests;
            if (keyRequests != null && !string.IsNullOrEmpty(searchTerm))
            {
                // A new GUID is created only on this path; the fallback for an empty term or
                // missing interface keeps the caller's searchId, even if it is empty.
                if (string.IsNullOrEmpty(searchId))
                {
                    searchId = Guid.NewGuid().ToString();
                }

                try
                {
                    FunctionKeySearchResult uciResult = null;
                    var trimmedTerm = searchTerm.Trim();
                    switch (searchType)
                    {
                        case UccFunctionKeySearchType.SearchByEMail:
                            uciResult = keyRequests.searchFunctionKeysByEmail(trimmedTerm, searchId);
                            break;
                        case UccFunctionKeySearchType.SearchByJabberId:
                            uciResult = keyRequests.searchFunctionKeysByJabberId(trimmedTerm, searchId);
                            break;
                        case UccFunctionKeySearchType.SearchByAccountId:
                            // Integer.valueOf throws on a non-numeric term; the catch below logs
                            // it and an empty result is returned.
                            uciResult = keyRequests.searchFunctionKeysByAccountId(java.lang.Integer.valueOf(trimmedTerm), searchId);
                            break;
                        // Unknown search types are treated as a search by name.
                        default:
                        case UccFunctionKeySearchType.SearchByName:
                            uciResult = keyRequests.searchFunctionKeys(trimmedTerm, searchId);
                            break;
                    }

                    if (uciResult != null)
                    {
                        result = new UccFunctionKeySearchResult(uciResult, m_phoneClient);
                        // The term given by the caller is stored, not the trimmed one sent to the
                        // server.
                        result.SearchTerm = searchTerm;
                        lock (m_functionKeySearchRequestIds)
                        {
                            // The id registered is the one in the wrapped result, which is the id
                            // TerminateSearchRequest and the termination callback are later given.
                            m_functionKeySearchRequestIds.Add(result.SearchId);
                        }

                        if (includeAvatar)
                        {
                            foreach (var uccFunctionKey in result.FunctionKeys)
                            {
                                if (uccFunctionKey.KeyType == UccFunctionKeyType.TypeBusyLampField)
                                {
                                    GetAvatarFromCacheOrServer(uccFunctionKey);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("SearchFunctionKeys", ex);
                }
            }

            if (result == null)
            {
                result = new UccFunctionKeySearchResult(searchTerm, searchId, m_phoneClient);
            }

            return result;
        }

        /// <summary>
        /// Terminate the given search request
        /// </summary>
        /// <param name="searchId">search id which got returned on search or searchAsync</param>
        internal void TerminateSearchRequest(string searchId)
        {
            // The terminate itself runs later in DoTerminateSearchRequest, through
            // EnqueueSequentialAction.
            EnqueueSequentialAction(() =>
            {
                DoTerminateSearchRequest(searchId);
            }, nameof(TerminateSearchRequest), false);
        }

        /// <summary>
        /// Only ids still in the set are sent. The id is removed before the request goes out, so a
        /// second call, or a terminate the server already reported, sends nothing.
        /// </summary>
        private void DoTerminateSearchRequest(string searchId)
        {
            if (m_logPresence) { m_logger.Trace("({0})", searchId); }

            if (string.IsNullOrEmpty(searchId))
            {
                return;
            }

            var keyRequests = _functionKeyRequests;
            if (keyRequests == null)
            {
                return;
            }

            try
            {
                lock (m_functionKeySearchRequestIds)
                {
                    if (!m_functionKeySearchRequestIds.Contains(searchId))
                    {
                        return;
                    }
                    m_functionKeySearchRequestIds.Remove(searchId);
                }

                // Send terminate. The server will finally send a functionKeySearchTerminates
                keyRequests.terminateSearchRequest(searchId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("terminateSearchRequest", ex);
            }
        }

        internal void TerminateAllSearchRequests()
        {
            EnqueueSequentialAction(() =>
            {
                DoTerminateAllSearchRequests();
            }, nameof(TerminateAllSearchRequests), false);
        }

        /// <summary>
        /// The ids are copied and the set cleared under the lock, then the terminates are sent
        /// outside it. An exception from one terminate skips the remaining ids, which are already
        /// gone from the set.
        /// </summary>
        internal void DoTerminateAllSearchRequests()
        {
            if (m_logPresence) { m_logger.Trace(""); }

            var keyRequests = _functionKeyRequests;
            if (keyRequests == null)
            {
                return;
            }

            try
            {
                HashSet<string> copyOfIds = null;
                lock (m_functionKeySearchRequestIds)
                {
                    copyOfIds = new HashSet<string>(m_functionKeySearchRequestIds);
                    m_functionKeySearchRequestIds.Clear();
                }

                // Terminate search requests
                foreach (var searchId in copyOfIds)
                {
                    keyRequests.terminateSearchRequest(searchId);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("terminateSearchRequest", ex);
            }
        }

        #endregion

        #region Callback methods

        /// <summary>
        /// Server callback: it only queues the work, which is done in
        /// HandleReceiveFunctionKeyState.
        /// </summary>
        public void receiveFunctionKeyState(FunctionKey functionKey)
        {
            EnqueueSequentialAction(() =>
            {
                HandleReceiveFunctionKeyState(functionKey);
            }, nameof(receiveFunctionKeyState), false);
        }

        /// <summary>
        /// A key already in the cache is updated in place, and its avatar is reloaded only when it
        /// is a busy lamp field key whose image hash changed. An unknown key is wrapped as a new
        /// object, given an avatar if it is a busy lamp field key, but not added to the cache. A
        /// UccFunctionKeyStateEvent is queued in both cases.
        /// </summary>
        private void HandleReceiveFunctionKeyState(FunctionKey functionKey)
        {
            if (functionKey == null)
            {
                return;
            }

            try
            {
                var fkId = functionKey.getId();
                if (m_logPresence) { m_logger.Trace("{0}", fkId); }

                UccFunctionKey uccFunctionKey = null;

                lock (m_cachedFunctionKeys)
                {
                    // Only the lookup holds the lock; the update below changes the shared cached
                    // object without it.
                    m_cachedFunctionKeysDictionary.TryGetValue(fkId, out uccFunctionKey);
                }

                if (uccFunctionKey != null)
                {
                    var oldHash = uccFunctionKey.ImageHash;
                    uccFunctionKey.UpdateUccFunctionKey(functionKey);
                    if (uccFunctionKey.KeyType == UccFunctionKeyType.TypeBusyLampField &&
                        oldHash != uccFunctionKey.ImageHash)
                    {
                        GetAvatarFromCacheOrServer(uccFunctionKey);
                    }
                }
                else
                {
                    uccFunctionKey = new UccFunctionKey(functionKey);
                    if (uccFunctionKey.KeyType == UccFunctionKeyType.TypeBusyLampField)
                    {
                        GetAvatarFromCacheOrServer(uccFunctionKey);
                    }
                }

                ServerConnection.EventQueue.Enqueue(new UccFunctionKeyStateEvent(uccFunctionKey));
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("receiveFunctionKeyState", ex);
            }
        }

        /// <summary>
        /// Called by the server and also directly by GetInitialData with the initial list, or with
        /// null after a failed load.
        /// </summary>
        public void functionKeysChanged(List functionKeys)
        {
            EnqueueSequentialAction(() =>
            {
                HandleFunctionKeysChanged(functionKeys);
            }, nameof(functionKeysChanged), false);
        }

        /// <summary>
        /// Rebuilds the cache from scratch: it clears both collections, then adds each non-null
        /// key, logging and skipping any entry that throws. With ids [1, 2, 1] the list ends up
        /// with three keys, and the dictionary holds two, with "1" mapped to the first key. A null
        /// input leaves the cache empty.
        /// </summary>
        private void HandleFunctionKeysChanged(List functionKeys)
        {
            if (m_logPresence) { m_logger.Trace(""); }

            lock (m_cachedFunctionKeys)
            {
                m_cachedFunctionKeys.Clear();
                m_cachedFunctionKeysDictionary.Clear();
            }

            if (functionKeys != null)
            {
                for (int i = 0; i < functionKeys.size(); ++i)
                {
                    try
                    {
                        var fk = (FunctionKey)functionKeys.get(i);
                        if (fk == null)
                        {
                            continue;
                        }

                        // Avatars are loaded before the key enters the cache, outside the lock, so
                        // the server request does not block other cache readers.
                        UccFunctionKey uccFunctionKey = new UccFunctionKey(fk);
                        if (uccFunctionKey.KeyType == UccFunctionKeyType.TypeBusyLampField)
                        {
                            GetAvatarFromCacheOrServer(uccFunctionKey);
                        }

                        lock (m_cachedFunctionKeys)
                        {
                            m_cachedFunctionKeys.Add(uccFunctionKey);
                            if (!m_cachedFunctionKeysDictionary.ContainsKey(uccFunctionKey.Id))
                            {
                                m_cachedFunctionKeysDictionary[uccFunctionKey.Id] = uccFunctionKey;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("functionKeysChanged", ex);
                    }
                }
            }

            lock (m_cachedFunctionKeys)
            {
                // The event carries a copy made under the lock, so later rebuilds do not change
                // the list listeners receive.
                ServerConnection.EventQueue.Enqueue(new UccFunctionKeysChangedEvent(new List<UccFunctionKey>(m_cachedFunctionKeys)));
            }
        }

        public void functionKeySearchTerminates(string searchId)
        {
            EnqueueSequentialAction(() =>
            {
                HandleFunctionKeySearchTerminates(searchId);
            }, nameof(functionKeySearchTerminates), false);
        }

        /// <summary>
        /// The server reported the search as finished, so its id is dropped and no further
        /// terminate is sent for it; unknown ids are ignored.
        /// </summary>
        private void HandleFunctionKeySearchTerminates(string searchId)
        {
            if (m_logPresence) { m_logger.Trace("({0})", searchId); }

            lock (m_functionKeySearchRequestIds)
            {
                if (!m_functionKeySearchRequestIds.Contains(searchId))
                {
                    return;
                }
                m_functionKeySearchRequestIds.Remove(searchId);
            }
        }

        /// <summary>
        /// Only logs; no key or presence state is changed. A warning is written for a busy lamp
        /// field key with a user state and a jabber id when both its own timestamp and the roster
        /// timestamp are at least 10 s old and the chat presences differ. For example, a key
        /// updated 12 s ago and a roster entry from 30 s ago with different states produce a
        /// warning, while either one updated 5 s ago is skipped. The cache lock is held while the
        /// roster is queried.
        /// </summary>
        private void OnVerifyFunctionKeyStatusTimer_Elapsed(object sender)
        {
            m_logger.Trace("");

            lock (m_cachedFunctionKeys)
            {
                DateTime now = DateTime.Now;
                TimeSpan tooLongTimeSpan = new TimeSpan(0, 0, 10);

                foreach (var uccFunctionKey in m_cachedFunctionKeys)
                {
                    if ((uccFunctionKey.KeyType != UccFunctionKeyType.TypeBusyLampField) ||
                        (uccFunctionKey.UserState == null) ||
                        string.IsNullOrEmpty(uccFunctionKey.JabberId) ||
                        ((now - uccFunctionKey.TimeStamp) < tooLongTimeSpan))
                    {
                        continue;
                    }

                    UccRosterPresence rosterPresence = m_serverConnection.ChatClient.RosterManager.GetHighestRosterPresence(uccFunctionKey.JabberId);
                    if (rosterPresence == null)
                    {
                        continue;
                    }
                    // A roster presence whose timestamp is DateTime.MinValue is skipped rather
                    // than compared.
                    if (rosterPresence.Timestamp == DateTime.MinValue)
                    {
                        continue;
                    }
                    if (now - rosterPresence.Timestamp < tooLongTimeSpan)
                    {
                        continue;
                    }
                    if (uccFunctionKey.UserState.ChatPresence == rosterPresence.State)
                    {
                        continue;
                    }

                    m_logger.Warn("Chat presence from BLF differs from roster presence: ID {0}, name: {1}, blf jabber id: {2}, blf state: {3}, roster state: {4}, jabber id: {5}", uccFunctionKey.Id, uccFunctionKey.Name, uccFunctionKey.JabberId, uccFunctionKey.UserState.ChatPresence, rosterPresence.State, rosterPresence.JabberId);
                }
            }
        }

        #endregion

        #endregion
    }
}
