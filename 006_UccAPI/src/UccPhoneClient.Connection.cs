/*
 * Keeps this client's session with the UCI server proxy and the local SIP softphone. ConnectToUci
 * subscribes this object to each event interface the proxy offers and caches the matching request
 * interfaces, and GetInitialData then loads mailboxes, group settings and, on a background task,
 * running conferences, calls, faxes and phone ids. DisconnectFromUci undoes this: it unsubscribes
 * only what was subscribed, stops all sounds and clears every call, conference and cached
 * collection. SIP login first asks the server to provision the softphone through RegisterSipPhone,
 * then logs the SIP client in with the returned realm, user, password and port. Phone selection,
 * group settings, sounds and mailto launching share this cached state and publish changes through
 * ServerConnection.EventQueue.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Media;

using de.cyteren.integration.uci.java.v30.values;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;

using java.util;
using de.cyteren.integration.uci.v30.client;
using UccSipPhone;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using java.time;
using NAudio.Wave;
using System.Security.Cryptography;

namespace UccAPI
{
    public partial class UccPhoneClient : UccSequentialActionProcessor,
                                  UciCallEvents,
                                  UciVoicemailListEvents,
                                  UciConferenceCallEvents,
                                  UciCallListEvents,
                                  UciCdrDataEvents,
                                  UciGroupEvents,
                                  UciFaxListEvents,
                                  UciFaxEvents,
                                  UciPhoneEvents,
                                  UciCcbsCallEvents,
                                  UciMonitorListEvents
    {
        /// <summary>
        /// The stored password handed to the server when the softphone is registered; the
        /// server answers with the SIP credentials to use. None is stored in this build.
        /// </summary>
        private const string UccFakePassword = "";

        /// <summary>
        /// Returns true without any work when already fully connected to the same proxy. Otherwise
        /// any previous connection is torn down first, so state from an old proxy never mixes with
        /// the new one. Each request interface is fetched only if the proxy provides it, so every
        /// m_*Requests field may stay null afterwards and users must check. An exception anywhere
        /// logs, returns false and leaves m_allRequestsInitialized false, so the next call starts
        /// over from scratch.
        /// </summary>
        internal bool ConnectToUci(UciProxy proxy)
        {
            if (proxy is null)
                return false;

            // Both conditions are needed: an earlier failed attempt on the same proxy leaves the
            // flag false, so that proxy is connected again rather than skipped.
            if (proxy.Equals(m_proxy) && m_allRequestsInitialized)
            {
                m_logger.Trace("Already connected to proxy -> ignore");
                return true;
            }
            // Passing true skips the server-side unsubscribe and only resets local state, which
            // also sets m_proxy to null before the new proxy is stored below.
            DisconnectFromUci(true);

            m_proxy = proxy;

            try
            {
                if (m_proxy.providesRequests(typeof(UciCallRequests)))
                {
                    m_proxy.subscribeEventsAsync(this, typeof(UciCallEvents));
                    m_callRequests = (UciCallRequests)m_proxy.getRequests(typeof(UciCallRequests));
                }

                if (m_proxy.providesRequests(typeof(UciCcbsCallRequests)))
                {
                    m_proxy.subscribeEventsAsync(this, typeof(UciCcbsCallEvents));
                    m_ccbsCallRequests = (UciCcbsCallRequests)m_proxy.getRequests(typeof(UciCcbsCallRequests));
                }

                if (m_proxy.providesRequests(typeof(UciPhoneRequests)))
                {
                    // The phone-event subscription has its own try so that a failure there neither
                    // aborts the connection nor stops the phone requests from being fetched;
                    // m_registeredPhoneEvents records whether it succeeded, so DisconnectFromUci
                    // unsubscribes only then.
                    try
                    {
                        if (m_proxy.providesEvents(typeof(UciPhoneEvents)))
                        {
                            m_proxy.subscribeEventsAsync(this, typeof(UciPhoneEvents));
                            m_registeredPhoneEvents = true;
                        }
                    }
                    catch (Exception e)
                    {
                        m_logger.ErrorException("subscribeEventsAsync UciPhoneEvents", e);
                    }
                    m_phoneRequests = (UciPhoneRequests)m_proxy.getRequests(typeof(UciPhoneRequests));
                }

                if (m_proxy.providesRequests(typeof(UciVoicemailListRequests)))
                {
                    m_proxy.subscribeEventsAsync(this, typeof(UciVoicemailListEvents));
                    m_voicemailListRequests = (UciVoicemailListRequests)m_proxy.getRequests(typeof(UciVoicemailListRequests));
                }

                // Monitor list requests and events are checked independently;
                // m_registeredMonitorListEvents is what DisconnectFromUci later uses to decide on
                // unsubscribing.
                if (m_proxy.providesRequests(typeof(UciMonitorListRequests)))
                    m_monitorListRequests = (UciMonitorListRequests)m_proxy.getRequests(typeof(UciMonitorListRequests));
                if (m_proxy.providesEvents(typeof(UciMonitorListEvents)))
                {
                    m_proxy.subscribeEventsAsync(this, typeof(UciMonitorListEvents));
                    m_registeredMonitorListEvents = true;
                }

                if (m_proxy.providesRequests(typeof(UciFaxListRequests)))
                {
                    m_proxy.subscribeEventsAsync(this, typeof(UciFaxListEvents));
                    m_faxListRequests = (UciFaxListRequests)m_proxy.getRequests(typeof(UciFaxListRequests));
                }

                if (m_proxy.providesRequests(typeof(UciFaxRequests)))
                {
                    m_proxy.subscribeEventsAsync(this, typeof(UciFaxEvents));
                    m_faxRequests = (UciFaxRequests)m_proxy.getRequests(typeof(UciFaxRequests));
                }

                if (m_proxy.providesRequests(typeof(UciCallListRequests)))
                {
                    m_callListRequests = (UciCallListRequests)m_proxy.getRequests(typeof(UciCallListRequests));
                }
                // Call list events are preferred; only when the proxy lacks them is this object
                // subscribed to CDR data events instead, and m_registeredCallListEvents records
                // which one was chosen.
                if (m_proxy.providesEvents(typeof(UciCallListEvents)))
                {
                    m_proxy.subscribeEventsAsync(this, typeof(UciCallListEvents));
                    m_registeredCallListEvents = true;
                }
                else
                {
                    m_proxy.subscribeEventsAsync(this, typeof(UciCdrDataEvents));
                }

                if (m_proxy.providesRequests(typeof(UciGroupRequests)))
                {
                    m_proxy.subscribeEventsAsync(this, typeof(UciGroupEvents));
                    m_groupRequests = (UciGroupRequests)m_proxy.getRequests(typeof(UciGroupRequests));
                }

                if (m_proxy.providesRequests(typeof(UciConferenceCallRequests)))
                {
                    m_proxy.subscribeEventsAsync(this, typeof(UciConferenceCallEvents));
                    m_conferenceCallRequests = (UciConferenceCallRequests)m_proxy.getRequests(typeof(UciConferenceCallRequests));
                }

                // Set only after every step above finished without throwing; ConnectToUci's early
                // return depends on it.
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
        /// Mailboxes are loaded synchronously, and a failure there makes the method return false.
        /// Group settings are read only when the "settings" permission is granted and group
        /// requests exist; a failure there is logged and does not fail the method. The remaining
        /// data is fetched by GetInitialDataAsync, so a true result does not mean calls,
        /// conferences, faxes or phone ids are loaded yet.
        /// </summary>
        internal bool GetInitialData()
        {
            try
            {
                m_logger.Trace("Get mailboxes");
                CacheMailboxesFromServer();

                try
                {
                    if (m_serverConnection.IsPermissionGranted("settings") && !(m_groupRequests is null))
                    {
                        List lGroupSettings = m_groupRequests.getGroupSettings();
                        UpdateGroupSettings(lGroupSettings);
                    }
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("getGroupSettings", e);
                }
                GetInitialDataAsync();
                return true;
            }
            catch (Exception e)
            {
                m_logger.ErrorException("GetInitialData failed", e);
            }
            return false;
        }

        /// <summary>
        /// Starts a task that is not awaited. The steps run in the order shown, and an exception in
        /// one of them skips all the following steps; it is only logged.
        /// </summary>
        private void GetInitialDataAsync()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    GetRunningConferences();
                    GetRunningCalls();
                    RemoveTrashConferences();
                    GetRunningFaxCalls();
                    GetPhoneIdsFromServer();
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("GetInitialDataAsync", e);
                }
            });
        }

        /// <summary>
        /// Empties the mailbox, group and redial caches and deletes downloaded temporary files;
        /// DisconnectFromUci calls it as part of its teardown.
        /// </summary>
        internal void ClearData()
        {
            m_mailboxInfos.Clear();
            m_groupSettings.Clear();
            m_groupIds.Clear();
            m_groupNameDictionary.Clear();
            m_redialList.Clear();
            m_redialNumbersMap.Clear();
            DeleteTempFiles();
        }

        /// <summary>
        /// With bruteForce false and a proxy present, each event interface is unsubscribed only if
        /// its requests field is set or its registration flag shows it was subscribed, and a
        /// failure stops the remaining unsubscribes but is only logged. The local teardown after
        /// that always runs: flags are reset, the timer and all sounds are stopped, calls are
        /// cleared, all maps are emptied and the request references and proxy are set to null.
        /// </summary>
        internal void DisconnectFromUci(bool bruteForce)
        {
            if (!bruteForce && !(m_proxy is null))
            {
                try
                {
                    if (!(m_proxy is null) && !(m_callRequests is null))
                        m_proxy.unsubscibeEvents(this, typeof(UciCallEvents));

                    if (!(m_proxy is null) && !(m_ccbsCallRequests is null))
                        m_proxy.unsubscibeEvents(this, typeof(UciCcbsCallEvents));

                    if (!(m_proxy is null) && !(m_voicemailListRequests is null))
                        m_proxy.unsubscibeEvents(this, typeof(UciVoicemailListEvents));

                    if (!(m_proxy is null) && !(m_phoneRequests is null) && m_registeredPhoneEvents)
                        m_proxy.unsubscibeEvents(this, typeof(UciPhoneEvents));

                    if (!(m_proxy is null) && !(m_faxListRequests is null))
                        m_proxy.unsubscibeEvents(this, typeof(UciFaxListEvents));

                    if (!(m_proxy is null) && !(m_faxRequests is null))
                        m_proxy.unsubscibeEvents(this, typeof(UciFaxEvents));

                    if (!(m_proxy is null) && !(m_callListRequests is null))
                        m_proxy.unsubscibeEvents(this, typeof(UciCdrDataEvents));

                    if (!(m_proxy is null) && !(m_groupRequests is null))
                        m_proxy.unsubscibeEvents(this, typeof(UciGroupEvents));

                    if (!(m_proxy is null) && !(m_conferenceCallRequests is null))
                        m_proxy.unsubscibeEvents(this, typeof(UciConferenceCallEvents));

                    if (!(m_proxy is null) && m_registeredMonitorListEvents)
                        m_proxy.unsubscibeEvents(this, typeof(UciMonitorListEvents));

                    if (!(m_proxy is null) && m_registeredCallListEvents)
                        m_proxy.unsubscibeEvents(this, typeof(UciCallListEvents));
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("DisconnectFromUci", e);
                }
            }

            // Resetting these makes the next ConnectToUci do a full reconnect and keeps a later
            // disconnect from unsubscribing events that were never subscribed again.
            m_allRequestsInitialized = false;
            m_registeredPhoneEvents = false;
            m_registeredMonitorListEvents = false;
            m_registeredCallListEvents = false;

            try
            {
                // Change(-1, -1) disables the timer without disposing it, so it can be started
                // again later.
                m_removeHangupCallsTimer?.Change(-1, -1);

                StopVoicemailPlayback(true);
                StopNotificationSound();
                StopRinging();
                m_voicemailRecordingsPlayer.Stop();
            }
            catch (Exception e)
            {
                m_logger.ErrorException("SoundPlayer", e);
            }

            // ClearCalls must run before the SIP call-info maps below are emptied, because it
            // looks up each call's local SIP leg in m_sipCallId2SipCallInfoDictionary.
            ClearCalls();
            m_uciCallIdDictionary.Clear();
            m_activeSipCalls.Clear();
            m_sipCallId2SipCallInfoDictionary.Clear();
            m_uciCallId2SipCallInfoDictionary.Clear();

            m_conferenceRooms.Clear();
            m_conferenceRoomDictionary.Clear();

            ClearData();

            m_sentFaxes.Clear();
            m_phoneRequests = null;
            m_callRequests = null;
            m_voicemailListRequests = null;
            m_monitorListRequests = null;
            m_faxListRequests = null;
            m_faxRequests = null;
            m_groupRequests = null;
            m_proxy = null;
        }

        /// <summary>
        /// Asks the server to hang up every active call while holding m_activeCallsLock. A failure
        /// on one call is logged and the loop continues with the next; the list is cleared
        /// afterwards whatever the server answered, and any other exception is swallowed.
        /// </summary>
        internal void HangupAllCalls()
        {
            try
            {
                lock (m_activeCallsLock)
                {
                    foreach (UccCallInternal activeUciCall in m_activeUciCalls)
                    {
                        m_logger.Info("Hangup call {0}", activeUciCall.UciCallId);
                        try
                        {
                            m_logger.Info("hangupCall({0})", activeUciCall.UciCallId);
                            m_callRequests.hangupCall(activeUciCall.UciCallId);
                        }
                        catch (Exception e)
                        {
                            m_logger.ErrorException("hangupCall", e);
                        }
                    }
                    m_activeUciCalls.Clear();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The finally block empties all three collections even if deleting throws, so paths of
        /// files already gone are never kept.
        /// </summary>
        private void DeleteTempFiles()
        {
            try
            {
                DeleteTempFileCollection(m_downloadedRecordings.Values);
                DeleteTempFileCollection(m_downloadedFaxes.Values);
                DeleteTempFileCollection(m_dowloadedRingingSounds);
            }
            catch (Exception e)
            {
                m_logger.ErrorException("Deleting files", e);
            }
            finally
            {
                m_downloadedRecordings.Clear();
                m_downloadedFaxes.Clear();
                m_dowloadedRingingSounds.Clear();
            }
        }

        /// <summary>
        /// Files that no longer exist are skipped, and a failure to delete one file is ignored so
        /// that the remaining files are still tried.
        /// </summary>
        private void DeleteTempFileCollection(IEnumerable<string> tempFileCollection)
        {
            foreach (string downloadedRecordingsItem in tempFileCollection)
            {
                try
                {
                    if (!File.Exists(downloadedRecordingsItem))
                        continue;
                    File.Delete(downloadedRecordingsItem);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Fills connectionSettings in place with the server's SIP address list and the provisioned
        /// realm, user id, password and port. Returns false when phone requests are unavailable,
        /// when the server returns no configuration or when provisioning throws.
        /// </summary>
        private bool RegisterSipPhone(ref UccConnectionSettings connectionSettings)
        {
            if (m_phoneRequests is null)
                return false;

            // The decrypted value is sent to the server as the password inside SoftPhoneSetting
            // below.
            string password = UcClient.PasswordEncryption.Decrypt(UccFakePassword);

            SoftPhoneNatType natType = SoftPhoneNatType.DEFAULT;

            // Maps the client's NAT mode onto the server's enum; any unlisted value falls through
            // to DEFAULT.
            switch (connectionSettings.NatMode)
            {
                case UccNatMode.UccNatOff:
                    natType = SoftPhoneNatType.NO;
                    break;
                case UccNatMode.UccNatOn:
                    natType = SoftPhoneNatType.YES;
                    break;
                case UccNatMode.UccNatDefault:
                default:
                    natType = SoftPhoneNatType.DEFAULT;
                    break;
            }

            // A new list replaces the old one, so addresses from an earlier login never pile up.
            connectionSettings.AvailableServerAddresses = new List<string>();
            try
            {
                List availableServerAddresses = m_phoneRequests.getAvailableServerAddresses();
                string text = "\n";
                if (!(availableServerAddresses is null))
                {
                    // The server returns a Java list read through size/get; null or empty entries
                    // are skipped. For example, entries "a", "" and "b" yield
                    // AvailableServerAddresses [a, b] and the log text "\na\nb\n".
                    for (int i = 0; i < availableServerAddresses.size(); i++)
                    {
                        string serverAddress = (string)availableServerAddresses.get(i);
                        if (!string.IsNullOrEmpty(serverAddress))
                        {
                            connectionSettings.AvailableServerAddresses.Add(serverAddress);
                            text = text + serverAddress + "\n";
                        }
                    }
                }
                m_logger.Info("Received server addresses for SIP: " + text);
            }
            catch (Exception)
            {
                // The NetworkHost fallback applies only when the request threw before any address
                // was added; a successful call that returns no addresses leaves the list empty.
                if (connectionSettings.AvailableServerAddresses.Count == 0)
                {
                    connectionSettings.AvailableServerAddresses.Add(connectionSettings.NetworkHost);
                }
            }

            try
            {
                m_logger.Info(String.Format("Create or update SIP phone on server. Codecs: {0}. NAT: {1}", Codecs, connectionSettings.NatMode));
                SoftPhoneSetting softPhoneSetting = new SoftPhoneSetting(password, Codecs, natType);
                // The server creates or updates the softphone from the password, codecs and NAT
                // type and returns its SIP parameters; a null result is treated as failure.
                SoftPhoneConfig softPhoneConfig = m_phoneRequests.registerSipPhone(softPhoneSetting);

                if (softPhoneConfig is null)
                {
                    m_logger.Warn("No result");
                    return false;
                }
                // The provisioned SIP user id becomes PhoneName; SipLogin passes these values on
                // to m_sipClient.Login.
                connectionSettings.SipRealm = softPhoneConfig.getRealm();
                connectionSettings.PhoneName = softPhoneConfig.getSipUserId();
                connectionSettings.PhonePassword = softPhoneConfig.getSipPassword();
                connectionSettings.SipPort = softPhoneConfig.getSipPort();
                m_logger.Info(String.Format("Received SIP phone parameters. Realm: {0} phone: {1} port: {2}", connectionSettings.SipRealm, connectionSettings.PhoneName, connectionSettings.SipPort));
                return true;
            }
            catch (de.cyteren.integration.uci.java.v30.exceptions.UciIllegalAccessException e)
            {
                m_logger.ErrorException("registerSipPhone threw an exception", e);
                string errorMessage = UccUtils.GetString("UciErrorNoSoftPhoneAutoProvisioningPrivilege");
                m_serverConnection.OnSipConnectionStateChanged(UccSipConnectionState.SipConnectionStateFailed, errorMessage, 401);
            }
            catch (Exception e)
            {
                m_logger.ErrorException("registerSipPhone threw an exception", e);
            }
            return false;
        }

        /// <summary>
        /// When the SIP client is logged in with an active call and neither the host (compared
        /// ignoring case) nor the login id (compared with case) has changed, the re-login is
        /// skipped so the running call is not dropped, and the logged-in state is reported again.
        /// Otherwise the softphone is provisioned through RegisterSipPhone and the SIP client logs
        /// in with the result and the last successful host address from the settings.
        /// </summary>
        internal bool SipLogin(UccConnectionSettings connectionSettings)
        {
            m_logger.Trace("");

            if (!(m_connectionSettings is null) && m_sipClient.SipUserAgent.IsLoggedIn() && m_sipClient.SipUserAgent.IsCallActive() && String.Compare(m_connectionSettings.NetworkHost, connectionSettings.NetworkHost, true, System.Globalization.CultureInfo.CurrentCulture) == 0 && String.Compare(m_connectionSettings.LoginId, connectionSettings.LoginId, false, System.Globalization.CultureInfo.CurrentCulture) == 0)
            {
                m_logger.Info("SIP client is registered, we have an active SIP call, host address and login have not changed -> do not re-login in favor to proceed with the running call.");
                m_serverConnection.OnSipConnectionStateChanged(UccSipConnectionState.SipConnectionStateLoggedIn, String.Empty, 0);
                return true;
            }

            // Stored before provisioning; because the settings are a reference type,
            // RegisterSipPhone fills this same object, which the caller also holds, even if the
            // later login fails.
            m_connectionSettings = connectionSettings;

            if (!RegisterSipPhone(ref m_connectionSettings))
            {
                m_logger.Warn("Could not get auto provisioning data for soft phone");
                return false;
            }

            try
            {
                m_sipClient.Login(m_connectionSettings, Properties.Settings.Default.LastSuccessfulSipHostAddress);
                return true;
            }
            catch (Exception e)
            {
                m_logger.ErrorException("SipLogin", e);
            }
            return false;
        }

        /// <summary>
        /// Only queues the TLS state for the event consumer; nothing is handled here.
        /// </summary>
        private void OnTlsStateChanged(string certInfo, string hostInfo, UInt32 tlsState)
        {
            ServerConnection.EventQueue.Enqueue(new UccTlsStateChangedEvent(certInfo, hostInfo, tlsState));
        }

        /// <summary>
        /// Works on a copy of m_activeUciCalls, so changes to the list made while each hangup is
        /// handled cannot break the enumeration. A call with a local SIP leg is first hung up in
        /// the SIP client, with code 486 (Busy Here) while it is still ringing and 0 otherwise.
        /// FakeReceivedHangup then runs the normal hangup handling as if the server had reported
        /// it.
        /// </summary>
        internal bool ClearCalls()
        {
            bool success = false;

            try
            {
                lock (m_activeCallsLock)
                {
                    foreach (UccCallInternal activeUciCall in new List<UccCallInternal>(m_activeUciCalls))
                    {
                        if (activeUciCall.HasLocalSipPhoneCall && m_sipCallId2SipCallInfoDictionary.TryGetValue(activeUciCall.LocalSipCallId, out UccSipCallInfo sipCallInfo))
                        {
                            SipClient.HangupCall(sipCallInfo.PjSuaAccId, sipCallInfo.PjSuaCallId, sipCallInfo.Ringing ? 486 : 0);
                        }
                        FakeReceivedHangup(activeUciCall.UciCallId);
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("clear calls", e);
            }
            return !success;
        }

        internal void SipLogout()
        {
            try
            {
                m_sipClient.Logout();
            }
            catch (Exception e)
            {
                m_logger.ErrorException("SipLogout", e);
            }
        }

        /// <summary>
        /// The change is queued on the sequential action processor, so it runs in order with other
        /// queued actions and not on the caller's thread.
        /// </summary>
        public void SetPrimaryPhoneId(string phoneId)
        {
            EnqueueSequentialAction(() => { DoSetPrimaryPhoneId(phoneId); }, nameof(SetPrimaryPhoneId), false);
        }

        /// <summary>
        /// Null or empty ids are ignored, and an id equal to the current primary phone returns
        /// without a server request or event. Otherwise the local primary id and the sorted list
        /// are updated first, then the server is told and a selection event is queued; if the
        /// server request throws, the exception is swallowed after the local update and no event is
        /// queued.
        /// </summary>
        private void DoSetPrimaryPhoneId(string phoneId)
        {
            if (string.IsNullOrEmpty(phoneId))
                return;

            try
            {
                if (phoneId == m_primaryPhone)
                {
                    m_logger.Trace<string, string>("{0} == priamry phone: {1} -> do not change", phoneId, m_primaryPhone);
                    return;
                }
                m_logger.Info<string, string>("{0} != priamry phone: {1} -> change primary phone", phoneId, m_primaryPhone);
                m_primaryPhone = phoneId;
                UccUtils.SortPhoneIds(m_phoneIds, m_primaryPhone);
                m_phoneRequests.setPrimaryPhoneId(phoneId);
                ServerConnection.EventQueue.Enqueue(new UccPhoneSelectionChangedEvent(phoneId, new List<string>(m_phoneIds)));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs GetPhoneIdsFromServer on a task that is not awaited; exceptions are only logged.
        /// </summary>
        internal void GetPhoneIdsFromServerAsync()
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    GetPhoneIdsFromServer();
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("GetPhoneIdsFromServerAsync", e);
                }
            });
        }

        /// <summary>
        /// m_phoneRequests is read once into a local so that a disconnect nulling the field during
        /// the method cannot cause a null reference. On an exception the ids collected so far,
        /// possibly none, are still stored, sorted and published. m_phoneIds is replaced by a new
        /// list rather than changed in place, so copies already handed out stay unchanged.
        /// </summary>
        internal void GetPhoneIdsFromServer()
        {
            List<string> phoneIds = new List<string>();
            UciPhoneRequests phoneRequests = m_phoneRequests;
            if (phoneRequests is null)
                return;
            try
            {
                m_primaryPhone = phoneRequests.getPrimaryPhoneId();
                List tmpPhoneIds = phoneRequests.getPhoneIds();
                if (!(tmpPhoneIds is null))
                {
                    for (int i = 0; i < tmpPhoneIds.size(); i++)
                    {
                        string phoneId = (string)tmpPhoneIds.get(i);
                        if (phoneId != null)
                        {
                            phoneIds.Add(phoneId);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("GetPhoneIdsFromServer caught exception.", e);
            }

            m_phoneIds = phoneIds;
            UccUtils.SortPhoneIds(m_phoneIds, m_primaryPhone);
            // The event gets its own copy, so later sorts of m_phoneIds do not change what
            // subscribers received.
            ServerConnection.EventQueue.Enqueue(new UccPhoneSelectionChangedEvent(m_primaryPhone, new List<string>(m_phoneIds)));
        }

        public string PrimaryPhoneId { get { return m_primaryPhone; } }

        public string SipDeviceNameWithPrefix { get { return m_sipClient.SipDeviceNameWithPrefix; } }

        /// <summary>
        /// The softphone counts as primary when the primary id equals the SIP device name with its
        /// prefix.
        /// </summary>
        public bool IsSoftPhonePrimaryPhone { get { return m_primaryPhone == m_sipClient.SipDeviceNameWithPrefix; } }

        public bool IsSoftPhoneRegistered { get { return m_sipClient.IsRegistered; } }

        public bool CanAcceptCalls { get { return m_sipClient.IsRegistered; } }

        /// <summary>
        /// Returns a copy so callers cannot change the cached list.
        /// </summary>
        public List<string> GetPhoneIds()
        {
            return new List<string>(m_phoneIds);
        }

        /// <summary>
        /// Accepts ids of the form "a" followed by a number that is one of this user's group ids.
        /// For example, "a12" parses to 12; if 12 is in m_groupIds, groupId becomes "12" and the
        /// result is whether a name is stored for "12". "a" alone or "b12" returns false with both
        /// outputs empty.
        /// </summary>
        internal bool IsOwnGroupBlf(string functionKeyId, out string groupId, out string groupName)
        {
            groupId = string.Empty;
            groupName = string.Empty;
            if (string.IsNullOrEmpty(functionKeyId))
                return false;

            if (!functionKeyId.StartsWith("a"))
                return false;

            int groupIntId = 0;
            if (!int.TryParse(functionKeyId.Substring(1), out groupIntId))
                return false;

            if (!m_groupIds.Contains(groupIntId))
                return false;

            groupId = functionKeyId.Substring(1);

            return m_groupNameDictionary.TryGetValue(groupId, out groupName);
        }

        /// <summary>
        /// All three caches are cleared first, so a null list leaves them empty and queues no
        /// event. Each setting is wrapped and its name stored under its string id, where a later
        /// duplicate overwrites an earlier one; only ids that parse as integers go into m_groupIds.
        /// An exception midway leaves the caches partly filled and queues no event.
        /// </summary>
        private void UpdateGroupSettings(List lGroupSettings)
        {
            m_logger.Trace("");

            m_groupSettings.Clear();
            m_groupIds.Clear();
            m_groupNameDictionary.Clear();

            if (lGroupSettings is null)
                return;

            try
            {
                for (int i = 0; i < lGroupSettings.size(); i++) 
                {
                    UccGroupSetting uccGroupSetting = new UccGroupSetting((GroupSetting)lGroupSettings.get(i));
                    m_groupSettings.Add(uccGroupSetting);

                    m_logger.Info<string, string>("Group id: {0}, name: {1}", uccGroupSetting.GroupId, uccGroupSetting.Name);
                    m_groupNameDictionary[uccGroupSetting.GroupId] = uccGroupSetting.Name;

                    int groupId = 0;
                    if (int.TryParse(uccGroupSetting.GroupId, out groupId))
                        m_groupIds.Add(groupId);
                }
                // The event carries the m_groupSettings list itself, not a copy, so later updates
                // change the same list.
                ServerConnection.EventQueue.Enqueue(new UccGroupSettingsChangedEvent(m_groupSettings));
            }
            catch (Exception e)
            {
                m_logger.ErrorException("GetGroupSettingsFromServer", e);
            }
        }

        internal List<UccGroupSetting> GroupSettings { get { return m_groupSettings; } }

        /// <summary>
        /// Notification sounds are dropped while the ringtone plays, so the two never overlap; they
        /// play on the ringing device.
        /// </summary>
        public void PlayNotificationSound(string soundFile)
        {
            if (string.IsNullOrEmpty(soundFile))
                return;
            if (m_isRinging)
                return;

            m_notificationSoundPlayer.Start(soundFile, m_ringingDeviceId, false);
        }

        public void PlayNotificationSound(string soundFile, OnNotificationSoundPlayed callback)
        {
            if (string.IsNullOrEmpty(soundFile))
                return;
            if (m_isRinging)
                return;

            m_notificationSoundPlayer.Start(soundFile, m_ringingDeviceId, false, callback);
        }
       
        /// <summary>
        /// Same suppression while ringing, but on the given device instead of the ringing device.
        /// </summary>
        public void PlayNotificationSound(string soundFile, int deviceId)
        {
            if (string.IsNullOrEmpty(soundFile))
                return;
            if (m_isRinging)
                return;

            m_notificationSoundPlayer.Start(soundFile, deviceId, false);
        }

        public void StopNotificationSound()
        {
            m_notificationSoundPlayer.Stop();
        }

        public bool IsNotificationSoundPlaying()
        {
            return m_notificationSoundPlayer.IsPlaying();
        }

        /// <summary>
        /// Plays once on device 0.
        /// </summary>
        public void PlayTestSound(string soundFile)
        {
            PlayTestSound(soundFile, 0, false);
        }

        /// <summary>
        /// Uses a separate player from notifications and is not suppressed while ringing.
        /// </summary>
        public void PlayTestSound(string soundFile, int deviceId, bool loop)
        {
            if (string.IsNullOrEmpty(soundFile))
                return;
            m_testWavePlayer.Start(soundFile, deviceId, loop);
        }

        public void StopTestSound()
        {
            m_testWavePlayer.Stop();
        }

        public bool IsTestSoundPlaying()
        {
            return m_testWavePlayer.IsPlaying();
        }

        /// <summary>
        /// Builds a mailto URI and starts it as a process, which opens the system's registered mail
        /// handler. The subject begins the query with "?", and the body is joined with "&amp;"
        /// after a subject or "?" without one; for example, subject "Hi there" with body "x" gives
        /// "mailto:addr?subject=Hi there&amp;body=x". The address itself is not encoded, and
        /// failures are only logged.
        /// </summary>
        public void SendEMail(String eMailAddress, String subject, String body)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "mailto:" + eMailAddress;
                if (!string.IsNullOrEmpty(subject))
                    p.StartInfo.FileName += "?subject=" + EncodeForMailtoLink(subject);
                if (!string.IsNullOrEmpty(body))
                    p.StartInfo.FileName += (string.IsNullOrEmpty(subject) ? "?body=" : "&body=") + EncodeForMailtoLink(body);
                p.Start();
            }
            catch (Exception e)
            {
                m_logger.ErrorException("SendEMail", e);
            }
        }

        /// <summary>
        /// UrlEncode turns spaces into "+", which mail handlers would show literally, so they are
        /// turned back into spaces; a "+" in the input is already encoded as %2B and stays intact,
        /// as in "a+b c" giving "a%2Bb c".
        /// </summary>
        private string EncodeForMailtoLink(string input)
        {
            return System.Net.WebUtility.UrlEncode(input).Replace('+', ' ');
        }

        /// <summary>
        /// Server callback from UciGroupEvents; it rebuilds the group caches and publishes the new
        /// settings through UpdateGroupSettings.
        /// </summary>
        public void groupSettingsChanged(List lGroupSettings)
        {
            m_logger.Trace("");
            UpdateGroupSettings(lGroupSettings);
        }
    }
}
