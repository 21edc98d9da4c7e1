/*
 * Mirrors the server's FMC phone entries for one UCI proxy in a locked in-memory list, and
 * forwards save and delete requests to the server. ConnectToUci swaps in a proxy, subscribes this
 * object to its FMC phone events and fetches the request object; DisconnectFromUci undoes that and
 * empties the list. GetInitialDataAsync queues a full fetch. Both that fetch and the server's
 * change event rebuild the list through OnFmcPhonesChanged, which posts a copy of it to the
 * connection's event queue. SaveFmcPhone and DeleteFmcPhone convert a UccFmcPhone and its
 * schedules into a UCI FmcPhone, and report failures through an error message.
 */
using System;
using System.Collections.Generic;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.v30.client;
using NLog;
using java.util;
using FmcPhone = de.cyteren.integration.uci.java.v30.types.FmcPhone;
using FmcScheduleEntry = de.cyteren.integration.uci.java.v30.types.FmcScheduleEntry;
using UciFmcPhoneRequests = de.cyteren.integration.uci.java.v30.messages.requests.UciFmcPhoneRequests;


// ReSharper disable once CheckNamespace
namespace UccAPI
{
    public class UccFmcPhoneRequests : UccSequentialActionProcessor, UciFmcPhoneEvents
    {
        #region fields and properties

        /// <summary>
        /// Headless clients log under the connection's logger name and others under this class's
        /// logger; the choice is made once, in the constructor.
        /// </summary>
        readonly Logger m_logger;

        readonly UccServerConnection m_serverConnection;

        UciProxy m_proxy;

        /// <summary>
        /// Holds the last received phone list. Every read and rewrite holds a lock on this list,
        /// and callers only ever get copies of it.
        /// </summary>
        readonly List<UccFmcPhone> m_fmcPhones = new List<UccFmcPhone>();

        /// <summary>
        /// Null until ConnectToUci finds that the proxy offers FMC phone requests, and null again
        /// after DisconnectFromUci. While it is null, a fetch leaves the cache empty, and
        /// SaveFmcPhone or DeleteFmcPhone end in their catch and return false.
        /// </summary>
        UciFmcPhoneRequests m_fmcPhoneRequests;

        /// <summary>
        /// Set once ConnectToUci has taken over a proxy, even one that offers no FMC phone
        /// requests, so a repeated call with the same proxy returns early.
        /// </summary>
        bool m_allRequestsInitialized;

        internal UccServerConnection ServerConnection { get; }
        internal bool IsHeadlessClient { get; }


        #endregion

        internal UccFmcPhoneRequests(UccServerConnection serverConnection)
        {
            ServerConnection = serverConnection;

            IsHeadlessClient = ServerConnection.IsHeadlessClient;

            m_logger = IsHeadlessClient ? LogManager.GetLogger(ServerConnection.LoggerName) : LogManager.GetCurrentClassLogger();

            m_serverConnection = serverConnection;
        }

        #region IDisposable

        public void Dispose()
        {
            base.Dispose();
        }

        #endregion

        #region connect to UCI

        /// <summary>
        /// Returns false for a null proxy, or when subscribing or fetching the request object
        /// throws. Returns true when the proxy is already in use or has just been taken over. Any
        /// previous proxy is released first, so after a switch the cache stays empty until the next
        /// fetch.
        /// </summary>
        internal bool ConnectToUci(UciProxy proxy)
        {
            if (proxy == null)
            {
                return false;
            }

            if (proxy.Equals(m_proxy) && m_allRequestsInitialized)
            {
                m_logger.Trace("Already connected to proxy -> ignore");
                return true;
            }

            // unsubscribe from events of the old proxy and clear the old data

            DisconnectFromUci(false);

            // assign new proxy

            m_proxy = proxy;

            /*
             * Subscribe to new events. The new proxy object is used by the UCI library to send the events.
             * 
             * Initialize all requests objects of the new proxy object.
             */
            try
            {
                // A proxy without FMC phone requests is still accepted; nothing is subscribed and
                // the request object stays null.
                if (m_proxy.providesRequests(typeof(UciFmcPhoneRequests)))
                {
                    m_proxy.subscribeEventsAsync(this, typeof(UciFmcPhoneEvents));

                    m_fmcPhoneRequests = (UciFmcPhoneRequests)m_proxy.getRequests(typeof(UciFmcPhoneRequests));
                }

                m_allRequestsInitialized = true;

                return true;
            }
            catch (Exception e)
            {
                m_logger.ErrorException("ConnectToUci failed", e);
            }

            return false;
        }

        /// <summary>
        /// UCI session is terminating - release resources
        /// </summary>
        internal void DisconnectFromUci(bool bruteForce)
        {
            // unsubscribe from events

            if (!bruteForce && m_proxy != null)
            {
                // Unsubscribing is skipped when bruteForce is set or no proxy exists, and is only
                // tried when a request object was obtained, because events are only subscribed in
                // that case. The cache and both proxy references are reset in every case.
                try
                {
                    if (m_proxy != null && m_fmcPhoneRequests != null)
                    {
                        m_proxy.unsubscibeEvents(this, typeof(UciFmcPhoneEvents));
                    }
                }
                catch (Exception e)
                {
                    m_logger.ErrorException(nameof(DisconnectFromUci), e);
                }
            }

            // clear all stored data

            ClearData();

            // clear all requests

            m_allRequestsInitialized = false;

            m_fmcPhoneRequests = null;

            m_proxy = null;
        }

        /// <summary>
        /// Empties the cache under its lock without posting a change event.
        /// </summary>
        internal void ClearData()
        {
            lock (m_fmcPhones)
            {
                m_fmcPhones.Clear();
            }
        }


        #endregion

        #region Initial Data

        /// <summary>
        /// get initial data from server
        /// </summary>
        internal void GetInitialDataAsync()
        {
            // Without the "ifmc" permission nothing is fetched, and the cache stays as it is.
            if (!m_serverConnection.IsPermissionGranted("ifmc"))
            {
                return;
            }

            // The fetch is passed to the base class's EnqueueSequentialAction instead of running
            // on the caller's thread.
            EnqueueSequentialAction(GetAllIFmcSettingsFromServer, nameof(GetAllIFmcSettingsFromServer), false);
        }

        void GetAllIFmcSettingsFromServer()
        {
            m_logger.Trace("");

            // The lock is held across the server call. OnFmcPhonesChanged locks the same list
            // again, which a C# lock allows on the same thread.
            lock (m_fmcPhones)
            {
                // Cleared before the null check, so a missing request object still leaves an empty
                // cache.
                m_fmcPhones.Clear();

                if (m_fmcPhoneRequests == null)
                {
                    return;
                }

                var fmcPhones = m_fmcPhoneRequests.getFmcPhones();

                OnFmcPhonesChanged(fmcPhones);
            }

        }


        /// <summary>
        /// Rebuilds the cache from a Java list and skips entries that are not FmcPhone; for
        /// example, a list of three with one null entry gives two cached phones. If a conversion
        /// throws midway, the phones converted so far stay cached and the event is still posted.
        /// </summary>
        void OnFmcPhonesChanged(List fmcPhonesList)
        {
            m_logger.Trace("");

            try
            {
                lock (m_fmcPhones)
                {
                    m_fmcPhones.Clear();

                    for (var i = 0; i < fmcPhonesList.size(); i++)
                    {
                        var fmcPhone = fmcPhonesList.get(i) as FmcPhone;
                        if (fmcPhone == null)
                        {
                            continue;
                        }

                        var uccFmcPhone = new UccFmcPhone(fmcPhone);

                        TraceFmcPhone(uccFmcPhone);

                        m_fmcPhones.Add(uccFmcPhone);
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }

            // Listeners get a new list, so later rebuilds of the cache do not change the list they
            // hold.
            ServerConnection.EventQueue.Enqueue(new UccFmcPhonesChangedEvent(new List<UccFmcPhone>(m_fmcPhones), false));
        }

        /// <summary>
        /// Returns a snapshot; changing it does not touch the cache.
        /// </summary>
        public List<UccFmcPhone> GetCachedFmcPhones()
        {
            lock (m_fmcPhones)
            {
                return new List<UccFmcPhone>(m_fmcPhones);
            }
        }

        #endregion

        #region commands, actions

        /// <summary>
        /// Sends the entry and all its schedules to the server; the cache is not updated here.
        /// Returns true when the request returns without throwing. Otherwise it returns false with
        /// the exception's message in errorMessage, which is empty on success.
        /// </summary>
        public bool SaveFmcPhone(UccFmcPhone uccFmcPhone, out string errorMessage)
        {
            errorMessage = string.Empty;

            m_logger.Trace("");

            TraceFmcPhone(uccFmcPhone);

            try
            {
                var fmcPhone = new FmcPhone();
                fmcPhone.setFmcId(uccFmcPhone.FmcId);
                fmcPhone.setTelephoneId(uccFmcPhone.TelephoneId);
                fmcPhone.setActive(uccFmcPhone.Active);
                fmcPhone.setNumber(uccFmcPhone.Number);
                fmcPhone.setDelay(uccFmcPhone.Delay);
                fmcPhone.setConfirm(uccFmcPhone.ConfirmByDtmf);

                // Each schedule becomes an FmcScheduleEntry with seven day flags and a begin and
                // end time, in the order of uccFmcPhone.Schedules.
                var schedulesEntries = new java.util.ArrayList();
                foreach (var uccFmcPhoneScheduleEntry in uccFmcPhone.Schedules)
                {
                    var scheduleEntry = new FmcScheduleEntry();
                    scheduleEntry.setMonday(uccFmcPhoneScheduleEntry.Monday);
                    scheduleEntry.setTuesday(uccFmcPhoneScheduleEntry.Tuesday);
                    scheduleEntry.setWednesday(uccFmcPhoneScheduleEntry.Wednesday);
                    scheduleEntry.setThursday(uccFmcPhoneScheduleEntry.Thursday);
                    scheduleEntry.setFriday(uccFmcPhoneScheduleEntry.Friday);
                    scheduleEntry.setSaturday(uccFmcPhoneScheduleEntry.Saturday);
                    scheduleEntry.setSunday(uccFmcPhoneScheduleEntry.Sunday);
                    scheduleEntry.setTimeBegin(uccFmcPhoneScheduleEntry.TimeBegin);
                    scheduleEntry.setTimeEnd(uccFmcPhoneScheduleEntry.TimeEnd);

                    schedulesEntries.add(scheduleEntry);
                }

                fmcPhone.setSchedules(schedulesEntries);

                m_fmcPhoneRequests.saveFmcPhone(fmcPhone);

                return true;
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);

                errorMessage = e.Message;
            }

            return false;
        }


        /// <summary>
        /// Builds the same full FmcPhone as SaveFmcPhone and passes it to the delete request, with
        /// the same rules for the result and the error message.
        /// </summary>
        public bool DeleteFmcPhone(UccFmcPhone uccFmcPhone, out string errorMessage)
        {
            errorMessage = string.Empty;

            m_logger.Trace("");

            TraceFmcPhone(uccFmcPhone);

            try
            {
                var fmcPhone = new FmcPhone();
                fmcPhone.setFmcId(uccFmcPhone.FmcId);
                fmcPhone.setTelephoneId(uccFmcPhone.TelephoneId);
                fmcPhone.setActive(uccFmcPhone.Active);
                fmcPhone.setNumber(uccFmcPhone.Number);
                fmcPhone.setDelay(uccFmcPhone.Delay);
                fmcPhone.setConfirm(uccFmcPhone.ConfirmByDtmf);

                var schedulesEntries = new java.util.ArrayList();
                foreach (var uccFmcPhoneScheduleEntry in uccFmcPhone.Schedules)
                {
                    var scheduleEntry = new FmcScheduleEntry();
                    scheduleEntry.setMonday(uccFmcPhoneScheduleEntry.Monday);
                    scheduleEntry.setTuesday(uccFmcPhoneScheduleEntry.Tuesday);
                    scheduleEntry.setWednesday(uccFmcPhoneScheduleEntry.Wednesday);
                    scheduleEntry.setThursday(uccFmcPhoneScheduleEntry.Thursday);
                    scheduleEntry.setFriday(uccFmcPhoneScheduleEntry.Friday);
                    scheduleEntry.setSaturday(uccFmcPhoneScheduleEntry.Saturday);
                    scheduleEntry.setSunday(uccFmcPhoneScheduleEntry.Sunday);
                    scheduleEntry.setTimeBegin(uccFmcPhoneScheduleEntry.TimeBegin);
                    scheduleEntry.setTimeEnd(uccFmcPhoneScheduleEntry.TimeEnd);

                    schedulesEntries.add(scheduleEntry);
                }

                fmcPhone.setSchedules(schedulesEntries);
                m_fmcPhoneRequests.deleteFmcPhone(fmcPhone);

                return true;
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);

                errorMessage = e.Message;
            }

            return false;
        }

        /// <summary>
        /// Writes the phone, then one line per schedule, at Trace level. It is called for both
        /// outgoing and incoming entries.
        /// </summary>
        void TraceFmcPhone(UccFmcPhone uccFmcPhone)
        {
            m_logger.Trace
            (
                "FMC ID: {0}, phone id: {1}, active: {2}, number: {3}, delay: {4}, confirm: {5}",
                uccFmcPhone.FmcId, uccFmcPhone.TelephoneId, uccFmcPhone.Active, uccFmcPhone.Number, uccFmcPhone.Delay, uccFmcPhone.ConfirmByDtmf
            );

            foreach (var uccFmcPhoneScheduleEntry in uccFmcPhone.Schedules)
            {
                m_logger.Trace
                (
                    "Mo: {0} Tu: {1} We: {2} Th: {3} Fr: {4} Sa: {5} Su: {6} {7} - {8}",
                    uccFmcPhoneScheduleEntry.Monday,
                    uccFmcPhoneScheduleEntry.Tuesday,
                    uccFmcPhoneScheduleEntry.Wednesday,
                    uccFmcPhoneScheduleEntry.Thursday,
                    uccFmcPhoneScheduleEntry.Friday,
                    uccFmcPhoneScheduleEntry.Saturday,
                    uccFmcPhoneScheduleEntry.Sunday,
                    uccFmcPhoneScheduleEntry.TimeBegin,
                    uccFmcPhoneScheduleEntry.TimeEnd
                );
            }
        }

        #endregion

        #region UCI events

        /// <summary>
        /// Server push of the full FMC phone list. It is handled directly in this call, not through
        /// EnqueueSequentialAction.
        /// </summary>
        public void fmcPhonesChangedEvent(List fmcPhonesList)
        {
            m_logger.Trace("");

            OnFmcPhonesChanged(fmcPhonesList);
        }

        #endregion

    }

}
