/*
 * Keeps a local cache of call-redirection settings in step with a UCI proxy and reports changes as
 * events on the server connection's event queue. ConnectToUci subscribes this object to redirect
 * events and gets the request interface, and DisconnectFromUci undoes that and empties the cache.
 * GetInitialDataAsync then loads the ungrouped settings and each group's settings on a background
 * task. Server callbacks and the initial load merge incoming settings into the cache by type,
 * group and called number. The public setters go through the inherited sequential action queue,
 * change cached entries in place and write them back. The cache list also serves as the lock for
 * all access to it, and nested calls take it again on the same thread, which C# monitors allow.
 */
using System;
using System.Collections.Generic;

namespace UccAPI
{
    using de.cyteren.integration.uci.java.v30.messages.events;
    using de.cyteren.integration.uci.java.v30.messages.requests;
    using de.cyteren.integration.uci.java.v30.types;
    using de.cyteren.integration.uci.java.v30.values;
    using de.cyteren.integration.uci.v30.client;
    using NLog;

    /// <summary>
    /// Provides functionalities regarding redirection mode control. Redirect settings that
    /// are sent from the CyteRen server asynchronously as events (e.g. the current redirect state)
    /// are passed on as <see cref="UccRedirectionsChangedEvent"/>s through the server connection's event queue.
    /// </summary>
    /// <seealso cref="UccAPI.UccSequentialActionProcessor" />
    /// <seealso cref="de.cyteren.integration.uci.java.v30.messages.events.UciRedirectEvents" />
    public class UccRedirections : UccSequentialActionProcessor, UciRedirectEvents
    {
        /// <summary>
        /// Named after the connection's logger for headless clients so their output can be told
        /// apart; other clients use the class logger.
        /// </summary>
        private readonly NLog.Logger m_logger;
        /// <summary>
        /// Same object as ServerConnection; supplies the permission check, the cached group list
        /// and the event queue.
        /// </summary>
        private readonly UccServerConnection m_serverConnection;
        /// <summary>
        /// Cached Java RedirectSetting objects, at most one per type, group and called number when
        /// filled through OnRedirectSettingsChanged; every read and write of it locks on this list.
        /// </summary>
        private readonly List<RedirectSetting> m_redirections = new List<RedirectSetting>();
        private UciProxy m_proxy;
        /// <summary>
        /// Null while disconnected or when the proxy does not offer redirect requests; each server
        /// call checks it first and otherwise does nothing or returns an empty result.
        /// </summary>
        private UciRedirectRequests m_redirectRequests;
        /// <summary>
        /// Set only after setup finishes, so a later ConnectToUci with the same proxy can return
        /// early.
        /// </summary>
        private bool m_allRequestsInitialized;

        /// <summary>
        /// Gets a value indicating whether this instance is headless client.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is headless client; otherwise, <c>false</c>.
        /// </value>
        internal bool IsHeadlessClient { get; }

        /// <summary>
        /// Gets the server connection.
        /// </summary>
        /// <value>
        /// The server connection.
        /// </value>
        internal UccServerConnection ServerConnection { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UccRedirections"/> class.
        /// </summary>
        /// <param name="serverConnection">The server connection.</param>
        internal UccRedirections(UccServerConnection serverConnection)
        {
            ServerConnection = serverConnection;
            IsHeadlessClient = ServerConnection.IsHeadlessClient;
            // Headless clients log under the connection's own logger name; interactive clients use
            // this class's logger.
            m_logger = IsHeadlessClient 
                ? LogManager.GetLogger(ServerConnection.LoggerName) 
                : LogManager.GetCurrentClassLogger();
            m_serverConnection = serverConnection;
        }

        /// <inheritdoc />
        public void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Connects to uci.
        /// </summary>
        /// <param name="proxy">The proxy.</param>
        /// <returns></returns>
        internal bool ConnectToUci(UciProxy proxy)
        {
            if (proxy == null) 
                return false;
            // Reconnecting to the same proxy after a completed setup keeps the existing
            // subscription instead of subscribing twice.
            if (proxy.Equals(m_proxy) && m_allRequestsInitialized)
            {
                m_logger.Trace("Already connected to proxy -> ignore");
                return true;
            }
            // Brute force clears local state without calling the old proxy, which may no longer
            // answer.
            DisconnectFromUci(true);
            m_proxy = proxy;

            try
            {
                {
                    m_logger.Trace("UciRedirectRequests");
                    // A proxy without redirect requests still counts as connected;
                    // m_redirectRequests stays null and later calls become no-ops.
                    if (m_proxy.providesRequests(typeof (UciRedirectRequests)))
                    {
                        // Subscribing before fetching the request interface means change callbacks
                        // can arrive as soon as requests are possible.
                        m_proxy.subscribeEventsAsync(this, typeof (UciRedirectEvents));
                        m_redirectRequests = (UciRedirectRequests) m_proxy.getRequests(typeof (UciRedirectRequests));
                    }
                }
                m_allRequestsInitialized = true;

                return true;
            }
            catch (Exception e)
            {
                m_logger.ErrorException("ConnectToUci failed", e);
            }
            // On failure m_allRequestsInitialized stays false while m_proxy stays set, so a retry
            // with the same proxy runs the full setup again.
            return false;
        }

        /// <summary>
        /// Disconnects from uci.
        /// </summary>
        /// <param name="bruteForce">if set to <c>true</c> [brute force].</param>
        internal void DisconnectFromUci(bool bruteForce)
        {
            // Only a graceful disconnect unsubscribes, and only when requests were obtained,
            // because the subscription is made in that same branch of ConnectToUci.
            if (!bruteForce && m_proxy != null)
            {
                try
                {
                    if (m_proxy != null)
                    {
                        if (m_redirectRequests != null)
                        {
                            m_proxy.unsubscibeEvents(this, typeof(UciRedirectEvents));
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and cleanup still runs, so local state is always reset.
                    m_logger.ErrorException("DisconnectFromUci", e);
                }
            }
            // Resetting every field makes the next ConnectToUci do a full setup and leaves the
            // cache empty until settings are loaded again.
            ClearData();
            m_allRequestsInitialized = false;
            m_redirectRequests = null;
            m_proxy = null;
        }

        /// <summary>
        /// Clears the data.
        /// </summary>
        internal void ClearData()
        {
            lock (m_redirections)
            {
                m_redirections.Clear();
            }
        }
        
        /// <summary>
        /// Gets the initial data asynchronous.
        /// </summary>
        internal void GetInitialDataAsync()
        {
            // Without the "redirection" permission no load is started and the cache stays as it
            // is.
            if (!m_serverConnection.IsPermissionGranted("redirection"))
                return;

            // The server calls run on a thread-pool task so the caller is not blocked; exceptions
            // are logged, not rethrown.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    GetAllRedirectSettingsFromServer();
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("GetInitialDataAsync", e);
                }
            });
        }

        /// <summary>
        /// Gets all redirect settings from server.
        /// </summary>
        private void GetAllRedirectSettingsFromServer()
        {
            // The lock is held for the whole load, so GetCachedRedirectSettings waits and never
            // sees a half-filled cache.
            lock (m_redirections)
            {
                // Cleared first so the cache holds only what this load returns; if not connected
                // it is left empty and no event is sent.
                m_redirections.Clear();

                if (m_redirectRequests == null)
                    return;
                
                // Each filter costs three requests (always, busy, timeout); with two cached groups
                // that is (1 + 2) × 3 = 9 requests.
                var groups = m_serverConnection.GetCachedGroupSettings();

                {
                    // non group
                    GetAllRedirectSettingsFromServer("NON_GROUP", false);
                }

                // groups
                foreach (UccGroupSetting g in groups)
                {
                    GetAllRedirectSettingsFromServer(g.GroupId, false);
                }
                // Per-filter events are turned off above, so one event carrying the full merged
                // cache is sent at the end, flagged false.
                var list = new List<UccRedirectSetting>();
                foreach (RedirectSetting redir in m_redirections)
                {
                    list.Add(new UccRedirectSetting(redir));
                }
                m_serverConnection.EventQueue.Enqueue(new UccRedirectionsChangedEvent(list, false) { });
            }
        }

        /// <summary>
        /// Gets all redirect settings.
        /// </summary>
        /// <param name="groupFilter">The group filter.</param>
        /// <param name="sendEvent">if set to <c>true</c> [send event].</param>
        private void GetAllRedirectSettingsFromServer(string groupFilter, bool sendEvent)
        {
            m_logger.Trace("Filter by group {0}", groupFilter);
            // Read into a local once, so the three requests below use one interface even if a
            // disconnect nulls the field meanwhile.
            var redirectRequests = m_redirectRequests;
            if (redirectRequests == null)
                return;
            // A failure in one request skips the remaining types for this filter only; results
            // already merged stay, and other groups still load.
            try
            {
                // redirect always
                m_logger.Trace("redirect always");
                // Every call sorts by called number ascending; only the type changes between the
                // three requests.
                var list = redirectRequests.getRedirectSettings(RedirectSettingType.ALWAYS, groupFilter, RedirectSettingProperties.calledNumber,
                    OrderDirection.ASCENDING);
                OnRedirectSettingsChanged(list, sendEvent);

                {
                    // redirect on busy
                    m_logger.Trace("redirect on busy");
                    list = redirectRequests.getRedirectSettings(RedirectSettingType.BUSY, groupFilter, RedirectSettingProperties.calledNumber,
                        OrderDirection.ASCENDING);
                    OnRedirectSettingsChanged(list, sendEvent);
                }
                {
                    // redirect after timeout
                    m_logger.Trace("redirect after timeout");
                    list = redirectRequests.getRedirectSettings(RedirectSettingType.TIMEOUT, groupFilter, RedirectSettingProperties.calledNumber,
                        OrderDirection.ASCENDING);
                    OnRedirectSettingsChanged(list, sendEvent);
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("GetAllRedirectSettings", e);
            }
        }

        /// <summary>
        /// Gets the redirect settings.
        /// </summary>
        /// <param name="redirList">The redirection list.</param>
        /// <param name="sendEvent">if set to <c>true</c> [send event].</param>
        private void OnRedirectSettingsChanged(java.util.List redirList, bool sendEvent)
        {
            // Stays null unless an event is requested, so the initial load builds no per-call
            // lists.
            List<UccRedirectSetting> list = null;
            // check newly received list
            if (redirList == null)
                return;
            if (sendEvent)
            {
                list = new List<UccRedirectSetting>();
            }
            try
            {
                lock (m_redirections)
                {
                    // update existing list
                    for (int i = 0; i < redirList.size(); ++i)
                    {
                        // Items that are not RedirectSetting are skipped and neither cached nor
                        // reported.
                        var temp = redirList.get(i) as RedirectSetting;
                        if (temp != null)
                        {
                            if (sendEvent)
                            {
                                // The event reports only the received settings, not the whole
                                // cache.
                                list.Add(new UccRedirectSetting(temp));
                            }
                            bool found = false;
                            // find in old list
                            for (int j = 0; j < m_redirections.Count; ++j)
                            {
                                // Settings are matched by type, group and called number.
                                if (m_redirections[j].getType() == temp.getType()
                                    && Equals(m_redirections[j].getGroupId(), temp.getGroupId())
                                    && m_redirections[j].getCalledNumber() == temp.getCalledNumber())
                                {
                                    // The received object replaces the cached one, so later edits
                                    // in UpdateRedirectSetting change this new instance.
                                    m_redirections[j] = temp;
                                    found = true;
                                    break;
                                }
                            }
                            if (!found) // new entry
                            {
                                m_redirections.Add(temp);
                            }
                        } // cast successful
                    } // for new list
                }
                // send event
                if (sendEvent)
                {
                    // Flagged true, unlike the full list sent after the initial load.
                    m_serverConnection.EventQueue.Enqueue(new UccRedirectionsChangedEvent(list, true) { });
                }
            }
            catch (Exception)
            {
                // ignore
            }
        }

        /// <summary>
        /// Gets the cached redirect settings.
        /// </summary>
        /// <returns></returns>
        public List<UccRedirectSetting> GetCachedRedirectSettings()
        {
            // Returns wrapper copies built under the lock, so callers can iterate without holding
            // it.
            lock (m_redirections)
            {
                var list = new List<UccRedirectSetting>();
                foreach (RedirectSetting redir in m_redirections)
                {
                    list.Add(new UccRedirectSetting(redir));
                }
                return list;
            }
        }

        /// <summary>
        /// Gets the redirect settings.
        /// </summary>
        /// <param name="redirType">Type of the redirect.</param>
        /// <param name="groupId">The group identifier.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortAscending">if set to <c>true</c> [sort ascending].</param>
        /// <returns></returns>
        public List<UccRedirectSetting> GetRedirectSettings(UccRedirectSettingType redirType, string groupId,
            UccRedirectSettingsProperties sortBy, bool sortAscending)
        {
            m_logger.Info("GetRedirectSettings {0}, group filder: \"{1}\", sort by {2}, ascending: {3}", redirType, groupId, sortBy, sortAscending);
            var results = new List<UccRedirectSetting>();
            // Queries the server directly and neither reads nor updates the cache; returns an
            // empty list when not connected or on error.
            if (m_redirectRequests == null)
                return results;
            try
            {
                // Example: sortAscending false sends OrderDirection.DESCENDING; type and sort
                // field pass through UccUtils converters.
                var redirectList = m_redirectRequests.getRedirectSettings(UccUtils.ConvertRedirectSettingType(redirType), groupId,
                    UccUtils.ConvertRedirectSettingProperties(sortBy),
                    sortAscending ? OrderDirection.ASCENDING : OrderDirection.DESCENDING);

                if (redirectList != null)
                {
                    for (int i = 0; i < redirectList.size(); ++i)
                    {
                        var temp = redirectList.get(i) as RedirectSetting;
                        if (temp != null)
                        {
                            results.Add(new UccRedirectSetting(temp));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("GetRedirectSettings", e);
            }
            return results;
        }

        /// <summary>
        /// Sets the redirect setting.
        /// </summary>
        /// <param name="newRedirSetting">The new redirect setting.</param>
        public void SetRedirectSetting(UccRedirectSetting newRedirSetting)
        {
            // The update is handed to the inherited EnqueueSequentialAction with a label instead
            // of running in this method.
            EnqueueSequentialAction(() => DoSetRedirectSetting(newRedirSetting), "SetRedirectSetting");
        }

        private void DoSetRedirectSetting(UccRedirectSetting newRedirSetting)
        {
            lock (m_redirections)
            {
                // Writes just this one matched setting to the server.
                UpdateRedirectSetting(newRedirSetting, true);
            }
        }

        /// <summary>
        /// Sets the redirect settings.
        /// </summary>
        /// <param name="newRedirSettings">The new redirect settings.</param>
        public void SetRedirectSettings(List<UccRedirectSetting> newRedirSettings)
        {
            EnqueueSequentialAction(() => DoSetRedirectSettings(newRedirSettings), "SetRedirectSettings");
        }

        /// <summary>
        /// Updates all cached entries first, then writes the entire cache to the server in one
        /// call.
        /// </summary>
        private void DoSetRedirectSettings(List<UccRedirectSetting> newRedirSettings)
        {
            lock (m_redirections)
            {
                foreach (UccRedirectSetting newRedirSetting in newRedirSettings)
                {
                    // Per-setting server writes are turned off here because the complete list is
                    // sent below.
                    UpdateRedirectSetting(newRedirSetting, false);
                }
                if (m_redirectRequests != null)
                {
                    try
                    {
                        // The Java request takes a java.util list, so the cached settings are
                        // copied into a LinkedList.
                        var linkedList = new java.util.LinkedList();
                        foreach (RedirectSetting redirectSetting in m_redirections)
                        {
                            linkedList.add(redirectSetting);
                        }

                        // Sends every cached setting, including ones not in newRedirSettings;
                        // settings with no cached match were never added and are not sent.
                        m_redirectRequests.setRedirectSettings(linkedList);
                    }
                    catch (Exception e)
                    {
                        m_logger.ErrorException("Could not write redirection list to server.", e);
                    }
                }
            }
        }

        /// <summary>
        /// Changes only an entry already in the cache; a setting with no match leaves the cache
        /// unchanged and sends nothing.
        /// </summary>
        private void UpdateRedirectSetting(UccRedirectSetting newRedirSetting, bool writeToServer)
        {
            lock (m_redirections)
            {
                foreach (RedirectSetting redirectSetting in m_redirections)
                {
                    // The wrapper enum's numeric value must equal the Java enum ordinal for a type
                    // match; group and called number must also be equal.
                    if ((int) newRedirSetting.RedirectType == redirectSetting.getType().ordinal()
                        && newRedirSetting.GroupId == redirectSetting.getGroupId()
                        && newRedirSetting.CalledNumber == redirectSetting.getCalledNumber())
                    {
                        // Any destination type other than Voicemail is stored as a phone number.
                        var destinationType = RedirectSettingDestinationType.PHONENUMBER;
                        if (newRedirSetting.DestinationType == UccRedirectSettingDestinationType.Voicemail)
                        {
                            destinationType = RedirectSettingDestinationType.VOICEMAIL;
                        }
                        // The cached Java object is changed in place, so the cache shows the new
                        // values even if the server write below fails.
                        redirectSetting.setDestinationType(destinationType);
                        redirectSetting.setDestination(newRedirSetting.Destination);
                        redirectSetting.setTimeout(newRedirSetting.Timeout);
                        redirectSetting.setEnabled(newRedirSetting.IsEnabled);
                
                        // A failed write is logged and not retried.
                        if (writeToServer && m_redirectRequests != null)
                        {
                            try
                            {
                                m_redirectRequests.setRedirectSetting(redirectSetting);
                            }
                            catch (Exception e)
                            {
                                m_logger.ErrorException("Could not write redirection to server.", e);
                            }
                        }

                        // At most one cached entry is updated per call.
                        break;
                    } // search

                }
            }
        }

        #region Callbacks

        /// <summary>
        /// Called by the proxy for the UciRedirectEvents subscription; merges the received settings
        /// into the cache and enqueues an event listing them.
        /// </summary>
        public void redirectSettingsChanged(java.util.List l)
        {
            m_logger.Trace("");
            OnRedirectSettingsChanged(l, true);
        }

        #endregion
    }
}
