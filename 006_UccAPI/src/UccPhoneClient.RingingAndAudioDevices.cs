/*
 * Turns UCI phone and softphone-registration events, together with the states of the active SIP
 * calls, into what the local audio devices should do: ring, connect, knock or go idle.
 * DetermineRequiredAudioAndRingingState is the hub. Under the active-calls lock it sorts every SIP
 * call into connected or ringing. It then starts or stops the ringing sound and the microphone
 * level monitor, and drives each supported vendor headset handler with the same flags. Ringing can
 * play a tone named in an alert-info header: it is taken from the temp folder if cached there,
 * otherwise downloaded on a background task. A lock on the ringing player keeps that task in step
 * with StopRinging, and the m_isRinging flag it guards is what the task checks. While a call is
 * connected, a timer samples the transmit level once a second into a dB histogram, estimates a
 * noise floor and nudges the microphone mixer volume up or down with rate limits.
 */
using de.cyteren.integration.uci.java.v30;
using Newtonsoft.Json;
using NLog;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace UccAPI
{
    public partial class UccPhoneClient : UccSequentialActionProcessor,
        de.cyteren.integration.uci.java.v30.messages.events.UciCallEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciVoicemailListEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciConferenceCallEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciCallListEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciCdrDataEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciGroupEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciFaxListEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciFaxEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciPhoneEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciCcbsCallEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciMonitorListEvents
    {
        #region uci.UciDeviceEvents

        /// <summary>
        /// Called when some softphone registers on the server. A registration under a different SIP
        /// user id is ignored. One under this client's own SIP user id means the own SIP phone has
        /// been taken over, so the client logs out and reports a failed connection with the
        /// dedicated soft-phone-registered-elsewhere error code.
        /// </summary>
        public void newSoftPhoneRegisteredEvent(de.cyteren.integration.uci.java.v30.types.SoftPhoneRegistrationInfo spri)
        {
            m_logger.Trace("SIP user id: {0}", spri.getSipUserId());
            if (m_sipClient.SipUserId != spri.getSipUserId())
            {
                m_logger.Trace($"Don't care, device is different from own SIP phone user id {m_sipClient.SipUserId}");
                return;
            }

            m_logger.Info("SIP Phone device has been kicked out by 2nd client instance");
            // Logout runs before the state change is raised, so listeners of the failed state see
            // a client that is already logged out.
            m_serverConnection.Logout(false);
            m_serverConnection.OnConnectionStateChanged(UccServerConnectionState.ConnectionStateUciConnectionFailed, UccUtils.GetString("ConnectionErrorKickedOffByOtherClient"), UccServerConnection.UccConnectionErrorSoftPhoneRegisteredElseWhere);
        }

        #endregion

        #region uci.UciPhoneEvents

        /// <summary>
        /// Replaces the known phone id list with the ids in the Java list, skipping null entries,
        /// then re-sorts it against the current primary phone and publishes a selection-changed
        /// event.
        /// </summary>
        public void phonesChangedEvent(java.util.List idList)
        {
            m_logger.Trace("");

            List<string> phones = new List<string>();
            // If reading the Java list throws part-way, the ids gathered so far are still stored;
            // a null list yields an empty phone list.
            try
            {
                if (idList != null)
                {
                    for (int i = 0; i < idList.size(); i++)
                    {
                        String elem = (String)idList.get(i);
                        if (elem != null)
                        {
                            phones.Add(elem);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("", exc);
            }

            m_phoneIds = phones;
            UccUtils.SortPhoneIds(m_phoneIds, m_primaryPhone);
            // The event gets its own copy because m_phoneIds is sorted in place again by
            // primaryPhoneChangedEvent.
            ServerConnection.EventQueue.Enqueue(new UccPhoneSelectionChangedEvent(m_primaryPhone, new List<string>(m_phoneIds)));
        }

        /// <summary>
        /// Stores the new primary phone and re-sorts the existing id list against it, without
        /// fetching the ids again, before publishing the same kind of event as phonesChangedEvent.
        /// </summary>
        public void primaryPhoneChangedEvent(string str)
        {
            m_logger.Trace("New primary phone: {0}", str);
            m_primaryPhone = str;

            UccUtils.SortPhoneIds(m_phoneIds, m_primaryPhone);
            ServerConnection.EventQueue.Enqueue(new UccPhoneSelectionChangedEvent(m_primaryPhone, new List<string>(m_phoneIds)));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Recomputes the whole local audio state from scratch on every call, so it can be invoked
        /// after any call-state change. hasNewRingingCall only matters when a call is already
        /// connected: it decides whether a second-call knock tone is played. Headless clients skip
        /// everything, including the busy light update at the end.
        /// </summary>
        internal void DetermineRequiredAudioAndRingingState(bool hasNewRingingCall)
        {
            if (IsHeadlessClient) return;

            // The active call list and the UCI call dictionary are read under the calls lock; the
            // busy light update below runs only after the lock is released.
            lock (m_activeCallsLock)
            {
                bool shouldConnectDevices = false;
                bool shouldRing = false;
                bool isKnocking = false;
                bool isVoicemailPlayback = false;

                int pjSuaCallIdConnected = -1;
                int pjSuaAccIdConnected = -1;

                if (m_voicemailRecordingsPlayer.IsPlaying() || m_voicemailRecordingsPlayer.IsPaused())
                {
                    isVoicemailPlayback = true;
                }

                int countRingingAndOnHold = 0;
                int countConnected = 0;
                int pjSuaCallIdRinging = -1;
                int pjSuaAccIdRinging = -1;
                string sipCallIdRinging = string.Empty;
                string alertInfoHeaderValueRinging = string.Empty;
                string nameRinging = string.Empty;
                string numberRinging = string.Empty;
                string nameConnected = string.Empty;
                string numberConnected = string.Empty;
                string name = string.Empty;
                string number = string.Empty;
                bool isInternalNumber = false;
                DateTime timeRingingSipCallCreated = DateTime.MaxValue;
                // With several connected calls, the ids, name and number of the last one in list
                // order win. With several ringing calls, the one with the oldest creation
                // timestamp wins.
                foreach (var sipCall in m_activeSipCalls)
                {
                    switch (sipCall.PjSuaCallState)
                    {
                        // An outgoing call still in CALLING counts as connected but leaves the
                        // connected ids at -1, so audio monitoring and knocking are not started
                        // for it.
                        case (int)UccSipPhone.UccSipCallState.PJSIP_INV_STATE_CALLING:
                            countConnected++;
                            break;

                        case (int)UccSipPhone.UccSipCallState.PJSIP_INV_STATE_EARLY:
                            // An early call that has already been accepted locally is treated like
                            // a connected call, so devices switch to in-call before the call is
                            // confirmed.
                            if (sipCall.Accepted)
                            {
                                countConnected++;
                                pjSuaAccIdConnected = sipCall.PjSuaAccId;
                                pjSuaCallIdConnected = sipCall.PjSuaCallId;
                            }
                            else if (sipCall.PjSuaCallReason == 180 && sipCall.ReceivedIncomingSipCallEvent)
                            {
                                countRingingAndOnHold++;
                                // Starting at DateTime.MaxValue ensures the first qualifying call
                                // is always taken. Later ones replace it only if created earlier,
                                // so the selected call is the one that has been ringing longest.
                                if (sipCall.TimestampCreated < timeRingingSipCallCreated)
                                {
                                    timeRingingSipCallCreated = sipCall.TimestampCreated;
                                    pjSuaAccIdRinging = sipCall.PjSuaAccId;
                                    pjSuaCallIdRinging = sipCall.PjSuaCallId;
                                    sipCallIdRinging = sipCall.SipCallId;
                                    alertInfoHeaderValueRinging = sipCall.AlertInfoHeaderValue;
                                    if (m_uciCallIdDictionary.TryGetValue(sipCall.UciCallId, out UccCallInternal ccu))
                                    {
                                        nameRinging = ccu.PeerName;
                                        numberRinging = ccu.PeerNumber;
                                    }

                                    // Takes the number between "sip:" and "@" in the
                                    // asserted-identity header. For example, a header containing
                                    // "<sip:+4930123@host>" gives "+4930123". The
                                    // internal/external flag is set only when exactly one match is
                                    // found, and the number only fills in when the UCI call
                                    // supplied none.
                                    MatchCollection mc = Regex.Matches(sipCall.AssertedIdentityHeaderValue, @".+sip:(?<phonenumber>\+?\d+)@.+", RegexOptions.IgnoreCase);
                                    if (mc.Count == 1)
                                    {
                                        string phoneNumber = mc[0].Groups["phonenumber"].Value;

                                        isInternalNumber = PhoneNumberConverter.IsInternalNumber(phoneNumber);
                                        if (string.IsNullOrEmpty(numberRinging))
                                        {
                                            numberRinging = phoneNumber;
                                        }
                                    }
                                }
                            }
                            break;

                        case (int)UccSipPhone.UccSipCallState.PJSIP_INV_STATE_CONNECTING:
                        case (int)UccSipPhone.UccSipCallState.PJSIP_INV_STATE_CONFIRMED:
                            countConnected++;
                            pjSuaAccIdConnected = sipCall.PjSuaAccId;
                            pjSuaCallIdConnected = sipCall.PjSuaCallId;
                            if (m_uciCallIdDictionary.TryGetValue(sipCall.UciCallId, out var cc))
                            {
                                nameConnected = cc.PeerName;
                                numberConnected = cc.PeerNumber;
                            }
                            break;

                        case (int)UccSipPhone.UccSipCallState.PJSIP_INV_STATE_NULL:
                            break;

                        case (int)UccSipPhone.UccSipCallState.PJSIP_INV_STATE_DISCONNECTED:
                            break;
                    }
                }

                // Precedence: any connected call wins over ringing. Next comes the
                // keep-headset-active flag, which keeps devices connected without ringing and with
                // empty name and number, even if calls are ringing. Then ringing, then idle.
                if (countConnected > 0)
                {
                    shouldConnectDevices = true;
                    shouldRing = false;
                    // Knocking needs both a freshly arrived ringing call and an existing one.
                    // Re-evaluations without a new call do not repeat the knock tone.
                    if (hasNewRingingCall && countRingingAndOnHold > 0)
                    {
                        isKnocking = true;
                    }

                    name = nameConnected;
                    number = numberConnected;
                }
                else if (m_keepHeadsetActiveWhileSwitchingToAnotherCall)
                {
                    shouldConnectDevices = true;
                }
                else if (countRingingAndOnHold > 0)
                {
                    shouldConnectDevices = false;
                    shouldRing = true;
                    isKnocking = false;

                    name = nameRinging;
                    number = numberRinging;
                }
                else
                {
                    shouldConnectDevices = false;
                    shouldRing = false;
                    isKnocking = false;
                }
                m_logger.Trace($"Count connected / answered: {countConnected}, count ringing: {countRingingAndOnHold}, in a Call: {shouldConnectDevices}, ringing: {shouldRing}, knocking: {isKnocking}");

                // StartMonitorAudioLevel ignores a repeat of the call id already being monitored,
                // so calling this method often does not reset the gain statistics.
                if (shouldConnectDevices)
                {
                    StartMonitorAudioLevel(pjSuaCallIdConnected);
                }
                else
                {
                    StopMonitorAudioLevel();
                }

                if (shouldRing)
                {
                    // The longest-ringing call details are kept in fields only while ringing is
                    // wanted and reset to -1 or empty otherwise.
                    m_longestRingingPjSuaCallId = pjSuaCallIdRinging;
                    m_longestRingingAccountId = pjSuaAccIdRinging;
                    m_longestRingingSipCallId = sipCallIdRinging;
                    m_longestRingingAlertInfoHeaderValue = alertInfoHeaderValueRinging;
                }
                else
                {
                    m_longestRingingPjSuaCallId = -1;
                    m_longestRingingAccountId = -1;
                    m_longestRingingSipCallId = string.Empty;
                    m_longestRingingAlertInfoHeaderValue = string.Empty;
                }

                // Ringing is only started on the transition from not ringing to ringing. A
                // different call becoming the longest-ringing one does not restart the sound with
                // its alert-info tone.
                if (shouldRing && !m_isRinging)
                {
                    m_logger.Info("Start ringing");

                    StartRinging(alertInfoHeaderValueRinging, isInternalNumber);
                }

                if (!shouldRing && m_isRinging)
                {
                    m_logger.Info("Stop ringing");

                    StopRinging();
                }

                // The knock tone is played into the connected call's media, so it needs a known
                // connected call id.
                if (isKnocking && pjSuaCallIdConnected != -1)
                {
                    Play2ndCallNotification(pjSuaAccIdConnected, pjSuaCallIdConnected);
                }

                // Device handling runs on every evaluation, even when nothing changed, so each
                // vendor handler gets the full current state each time.
                HandleSupportedHeadsetDevices(isVoicemailPlayback, shouldConnectDevices, shouldRing, name, number);
            }

            DetermineRequiredBusyLightState();
        }

        /// <summary>
        /// Fans the same state out to every supported device family; each handler returns at once
        /// when its devices are absent, so all of them can be called unconditionally.
        /// </summary>
        private void HandleSupportedHeadsetDevices(bool isVoicemailPlayback, bool inACall, bool isRinging, string name, string number)
        {
            HandleSupportedHidHandsetDevices(inACall, isRinging);
            HandleJabraDevices(isVoicemailPlayback, inACall, isRinging);
            HandleYealinkDevices(isVoicemailPlayback, inACall, isRinging, name, number);
            HandleSennheiserDevices(inACall, isRinging);
            HandlePlantronicsDevices(inACall, isRinging);
        }

        /// <summary>
        /// Puts every cached HID handset off-hook during a call, sets the ringer while ringing, and
        /// on-hook otherwise. Voicemail playback is not considered here.
        /// </summary>
        private void HandleSupportedHidHandsetDevices(bool inACall, bool isRinging)
        {
            if (!_cachedHandsetDevices.Any()) return;

            if (inACall)
            {
                foreach (var handsetDevice in _cachedHandsetDevices)
                {
                    handsetDevice.SetHookOffAsync();
                }
            }
            else if (isRinging)
            {
                foreach (var handsetDevice in _cachedHandsetDevices)
                {
                    handsetDevice.SetRingerAsync();
                }
            }
            else
            {
                foreach (var handsetDevice in _cachedHandsetDevices)
                {
                    handsetDevice.SetHookOnAsync();
                }
            }
        }

        /// <summary>
        /// Precedence is voicemail playback, then call, then ringing, then idle. Voicemail playback
        /// opens the audio link like a call so the recording is heard on the headset.
        /// </summary>
        private void HandleJabraDevices(bool isVoicemailPlayback, bool inACall, bool isRinging) 
        {
            if (m_jabraDeviceServiceWrapper == null || !m_jabraDeviceServiceWrapper.AnyDeviceConnected) return;

            if (isVoicemailPlayback)
            {
                // Playing voicemail
                m_logger.Trace("Playing voicemail -> Jabra device required");
                m_jabraDeviceServiceWrapper.SetHookStateAsync(true);
                m_jabraDeviceServiceWrapper.SetRingerAsync(false);
                return;
            }

            if (inACall)
            {
                // In a call
                m_logger.Trace("In a call -> Jabra device required");
                m_jabraDeviceServiceWrapper.SetHookStateAsync(true);
                m_jabraDeviceServiceWrapper.SetRingerAsync(false);
                return;
            }

            if (isRinging)
            {
                m_logger.Trace("Ringing -> Jabra device should be ringing");
                m_jabraDeviceServiceWrapper.SetHookStateAsync(false);
                m_jabraDeviceServiceWrapper.SetRingerAsync(true);
                return;
            }

            // Only in the idle state is the headset busylight driven. It is lit when telephony
            // do-not-disturb is on or the chat presence is DoNotDisturb, and it is left untouched
            // while audio is in use.
            m_logger.Trace("Audio not required -> Jabra device not required");
            m_jabraDeviceServiceWrapper.SetHookStateAsync(false);
            m_jabraDeviceServiceWrapper.SetRingerAsync(false);
            var hasActiveSituation = m_serverConnection.IsTelephonyDnd || m_serverConnection.ChatClient.OwnPresenceState == UccXmppPresenceState.DoNotDisturb;
            m_jabraDeviceServiceWrapper.SetHeadsetBusylightAsync(hasActiveSituation);
        }

        /// <summary>
        /// Same decision order as HandleJabraDevices, but each command also carries the peer name
        /// and number chosen by DetermineRequiredAudioAndRingingState, which are empty in the
        /// keep-headset-active and idle cases.
        /// </summary>
        private void HandleYealinkDevices(bool isVoicemailPlayback, bool inACall, bool isRinging, string name, string number)
        {
            if (m_yealinkDeviceServiceWrapper == null || !m_yealinkDeviceServiceWrapper.AnyDeviceConnected) return;

            if (isVoicemailPlayback)
            {
                // Playing voicemail
                m_logger.Trace("Playing voicemail -> Yealink device required");
                m_yealinkDeviceServiceWrapper.SetHookStateAsync(true, name, number);
                m_yealinkDeviceServiceWrapper.SetRingerAsync(false, name, number);
                return;
            }

            if (inACall)
            {
                // In a call
                m_logger.Trace("In a call -> Yealink device required");
                m_yealinkDeviceServiceWrapper.SetHookStateAsync(true, name, number);
                m_yealinkDeviceServiceWrapper.SetRingerAsync(false, name, number);
                return;
            }

            if (isRinging)
            {
                m_logger.Trace("Ringing -> Yealink device should be ringing");
                m_yealinkDeviceServiceWrapper.SetHookStateAsync(false, name, number);
                m_yealinkDeviceServiceWrapper.SetRingerAsync(true, name, number);
                return;
            }

            m_logger.Trace("Audio not required -> Yealink device not required");
            m_yealinkDeviceServiceWrapper.SetHookStateAsync(false, name, number);
            m_yealinkDeviceServiceWrapper.SetRingerAsync(false, name, number);
            var hasActiveSituation = m_serverConnection.IsTelephonyDnd || m_serverConnection.ChatClient.OwnPresenceState == UccXmppPresenceState.DoNotDisturb;
            m_yealinkDeviceServiceWrapper.SetHeadsetBusylightAsync(hasActiveSituation);
        }

        /// <summary>
        /// Sennheiser headsets get one of three states, connected, ringing or inactive; voicemail
        /// playback leaves them inactive unless a call or ringing is also active.
        /// </summary>
        private void HandleSennheiserDevices(bool inACall, bool isRinging)
        {
            if (m_sennheiserDeviceWrapper == null || !m_sennheiserDeviceWrapper.IsHeadsetConnected) return;

            if (inACall)
            {
                // In a call
                m_logger.Trace("In a call -> Sennheiser device required");
                m_sennheiserDeviceWrapper.SetHeadsetConnected(string.Empty);
                return;
            }

            if (isRinging)
            {
                m_logger.Trace("Ringing -> Sennheiser device should be ringing");
                m_sennheiserDeviceWrapper.SetHeadsetRinging(string.Empty);
                return;
            }

            m_logger.Trace("Audio not required -> Sennheiser device not required");
            m_sennheiserDeviceWrapper.SetHeadsetInactive();
        }

        /// <summary>
        /// Mirrors HandleSennheiserDevices for Plantronics headsets: connected during a call,
        /// ringing while ringing, inactive otherwise.
        /// </summary>
        private void HandlePlantronicsDevices(bool inACall, bool isRinging)
        {
            if (m_plantronicsWrapper == null || !m_plantronicsWrapper.IsHeadsetConnected) return;

            if (inACall)
            {
                // In a call
                m_logger.Trace("In a call -> Plantronics device required");
                m_plantronicsWrapper.SetHeadsetConnectedAsync();
                return;
            }

            if (isRinging)
            {
                m_logger.Trace("Ringing -> Plantronics device should be ringing");
                m_plantronicsWrapper.SetHeadsetRingingAsync();
                return;
            }

            m_logger.Trace("Audio not required -> Plantronics device not required");
            m_plantronicsWrapper.SetHeadsetInactiveAsync();
        }

        /// <summary>
        /// Plays the alert-info tone when the header yields a download link. Otherwise, or when
        /// that path throws, it plays the internal or external fallback file in a loop. m_isRinging
        /// becomes true only when a sound was actually started or queued for download. A missing or
        /// empty fallback leaves it false, so the next evaluation that still wants ringing will try
        /// again.
        /// </summary>
        private void StartRinging(string alertInfoHeaderValue, bool isInternalCall)
        {
            m_logger.Trace("alert-info: {0}", alertInfoHeaderValue);

            if (IsHeadlessClient) return;

            string fallbackSound = isInternalCall ? m_ringingSoundInternal : m_ringingSoundExternal;

            try
            {
                // Exceptions from parsing the link or from
                // PlayCachedRingingSoundOrDownloadAndPlay, such as a rejected file name, are
                // logged and fall through to the fallback sound.
                if (!string.IsNullOrEmpty(alertInfoHeaderValue))
                {
                    string downloadLinkFromAlertInfoHeaderValue = UccUtils.ParseDownloadLinkFromAlertInfoHeaderValue(alertInfoHeaderValue);
                    if (!string.IsNullOrEmpty(downloadLinkFromAlertInfoHeaderValue))
                    {
                        PlayCachedRingingSoundOrDownloadAndPlay(downloadLinkFromAlertInfoHeaderValue, fallbackSound);
                        return;
                    }
                }
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("Retreiving ringing file failed.", exc);
            }

            if (string.IsNullOrEmpty(fallbackSound))
            {
                return;
            }

            if (!File.Exists(fallbackSound))
            {
                m_logger.Info("Ringing sound missing: " + fallbackSound);
                return;
            }

            // Starting the player and setting m_isRinging together under the player lock keeps
            // them consistent with StopRinging and the download task.
            lock (m_ringingSoundPlayer)
            {
                try
                {
                    m_logger.Info("Play ringing sound: " + fallbackSound);
                    m_ringingSoundPlayer.Start(fallbackSound, m_ringingDeviceId, shouldLoop: true);
                    m_isRinging = true;
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Resolves the alert-info link to a file name inside the temp folder, plays it if already
        /// cached, and otherwise starts a background download. Invalid names throw back to
        /// StartRinging, which then plays the fallback.
        /// </summary>
        private void PlayCachedRingingSoundOrDownloadAndPlay(string downloadLinkFromAlertInfoHeaderValue, string fallbackSound)
        {
            string localFilename = UccUtils.BuildLocalFilenameFromAlertInfoHeaderDownloadLink(downloadLinkFromAlertInfoHeaderValue);
            if (string.IsNullOrEmpty(localFilename) || localFilename.Length <= 4)
            {
                throw new Exception("Filename " + downloadLinkFromAlertInfoHeaderValue + " from download link " + localFilename + " too short.");
            }

            // The trailing separator makes the prefix check below match whole folder names, so a
            // sibling folder whose name merely starts with the temp folder's name does not pass.
            string tempPath = Path.GetFullPath(Path.GetTempPath());
            if (!tempPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                tempPath += Path.DirectorySeparatorChar;
            }
            // GetFullPath resolves ".." segments before the check. A name such as "..\x.wav" ends
            // up outside the temp folder and is rejected, and a name resolving to the temp folder
            // itself fails the length test.
            string localFullPath = Path.GetFullPath(Path.Combine(tempPath, localFilename));
            if (!localFullPath.StartsWith(tempPath, StringComparison.OrdinalIgnoreCase) || localFullPath.Length <= tempPath.Length)
            {
                throw new Exception("Filename " + localFilename + " from download link " + downloadLinkFromAlertInfoHeaderValue + " is outside of the temp folder.");
            }

            lock (m_ringingSoundPlayer)
            {
                try
                {
                    if (File.Exists(localFullPath))
                    {
                        m_logger.Info("Play ringing sound from cache: " + localFullPath);
                        m_ringingSoundPlayer.Start(localFullPath, m_ringingDeviceId, shouldLoop: true);
                    }
                    else
                    {
                        // The download runs on a thread-pool task so the caller, which holds the
                        // calls lock, is not blocked. Nothing plays until the download finishes or
                        // fails.
                        System.Threading.Tasks.Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                DownloadRingingSoundAndPlayAsync(downloadLinkFromAlertInfoHeaderValue, localFullPath, fallbackSound);
                            }
                            catch (Exception exc)
                            {
                                m_logger.ErrorException("DownloadRingingSoundAndPlayAsync", exc);
                            }
                        }
                        );
                    }
                    // Marked as ringing even before the download completes, so the download task's
                    // check sees an active ring. A StopRinging in the meantime clears the flag and
                    // the late file is not played.
                    m_isRinging = true;
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Runs on a background task despite having no async signature. It downloads the tone to
        /// the temp path and, if ringing is still wanted, loops it; on a download failure it loops
        /// the fallback sound instead. Each check of m_isRinging and start of the player happen
        /// inside the player lock, so a concurrent StopRinging cannot slip between them.
        /// </summary>
        private void DownloadRingingSoundAndPlayAsync(string downloadLinkFromAlertInfoHeaderValue, string localFullPath, string fallbackSound)
        {
            try
            {
                WebClient webClient = new UccWebClient();
                m_logger.Info("Download: {0} -> {1}", downloadLinkFromAlertInfoHeaderValue, localFullPath);

                try
                {
                    webClient.DownloadFile(downloadLinkFromAlertInfoHeaderValue, localFullPath);
                }
                catch (Exception exc)
                {
                    // Errors while starting the fallback sound are swallowed; the outer return
                    // ends the task either way, and the failed link is not added to the downloaded
                    // list.
                    try
                    {
                        m_logger.ErrorException("Could not download file " + downloadLinkFromAlertInfoHeaderValue, exc);
                        lock (m_ringingSoundPlayer)
                        {
                            // Check if still ringing!
                            if (!m_isRinging)
                            {
                                return;
                            }

                            m_logger.Info("Play default ringing sound " + fallbackSound);
                            m_ringingSoundPlayer.Start(fallbackSound, m_ringingDeviceId, shouldLoop: true);
                        }
                    }
                    catch (Exception)
                    {

                    }
                    return;
                }
                // Successful downloads are recorded so the files can be tracked later; the next
                // ring for the same link finds the file in the temp folder and plays it without
                // downloading.
                m_dowloadedRingingSounds.Add(localFullPath);
                m_logger.Info("Downloaded: {0} -> {1}", downloadLinkFromAlertInfoHeaderValue, localFullPath);

                lock (m_ringingSoundPlayer)
                {
                    // Check if still ringing!
                    if (!m_isRinging)
                    {
                        return;
                    }

                    m_logger.Info("Play ringing sound from cache: " + localFullPath);
                    m_ringingSoundPlayer.Start(localFullPath, m_ringingDeviceId, shouldLoop: true);
                }
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("", exc);
            }
        }

        /// <summary>
        /// Clearing the flag and stopping the player inside the same lock as the download task
        /// ensures a download that finishes afterwards sees m_isRinging false and stays silent.
        /// </summary>
        private void StopRinging()
        {
            if (IsHeadlessClient) return;

            lock (m_ringingSoundPlayer)
            {
                m_isRinging = false;
                m_ringingSoundPlayer.Stop();
            }
        }

        /// <summary>
        /// Starts the one-second level sampling for a newly connected call when automatic gain
        /// control is on. The call id is recorded before the mixer volume control is looked up, so
        /// if the lookup fails the timer stays off and later calls for the same id do not retry. A
        /// -1 id returns at once while nothing is being monitored.
        /// </summary>
        private void StartMonitorAudioLevel(int connectedPjSuaCallId)
        {
            if (connectedPjSuaCallId == m_connectedPjSuaCallId) return;
            if (!m_useAutomaticGainControl) return;
            if (IsHeadlessClient) return;

            m_logger.Info(string.Format("Start monitoring audio level of call {0}", connectedPjSuaCallId));
            m_connectedPjSuaCallId = connectedPjSuaCallId;

            if (!GetVolumeControlAndClearStatistics())
            {
                return;
            }
            // First tick after one second, then every second, each handled by
            // OnMonitorAudioLevelTimer_Elapsed.
            m_monitorAudioLevelTimer.Change(1000, 1000);
        }

        /// <summary>
        /// Stops sampling and, when gain logging is on, writes the histogram to the trace log. Bin
        /// i is labelled from -(i*DbFilterWidth) down to -((i+1)*DbFilterWidth) dB.
        /// </summary>
        private void StopMonitorAudioLevel()
        {
            if (m_connectedPjSuaCallId == -1) return;

            m_logger.Info(string.Format("Stop monitoring audio level of call {0}", m_connectedPjSuaCallId));
            m_connectedPjSuaCallId = -1;
            // A period of -1 disables the timer; resetting m_connectedPjSuaCallId first makes any
            // tick already running return early.
            m_monitorAudioLevelTimer.Change(-1, -1);

            if (m_logAutomaticGainControl)
            {
                for (int i = 0; i < DbFilterRangesCount; i++)
                {
                    int dbFrom = -(i * DbFilterWidth);
                    int dbTo = -((i + 1) * DbFilterWidth);

                    m_logger.Trace(string.Format("{0} .. {1}: {2}", dbFrom, dbTo, m_dBHistogram[i]));
                }
            }
        }

        /// <summary>
        /// Each tick reads the call's transmit levels, adds the current level to the histogram,
        /// re-estimates the noise floor and may change the microphone volume. A failed level read
        /// skips the whole tick, leaving statistics and volume unchanged.
        /// </summary>
        private void OnMonitorAudioLevelTimer_Elapsed(object sender)
        {
            if (m_connectedPjSuaCallId == -1) return;

            double txLevelCurrentDb = 0;
            double rxLevelCurrentDb = 0;
            double txLevelPeakDb = 0;
            double rxLevelPeakDb = 0;
            uint txLevelPeak = 0;
            uint rxLevelPeak = 0;

            if (!m_sipClient.SipUserAgent.GetSignalLevel(m_connectedPjSuaCallId,
                                             ref txLevelCurrentDb,
                                             ref rxLevelCurrentDb,
                                             ref txLevelPeakDb,
                                             ref rxLevelPeakDb,
                                             ref txLevelPeak,
                                             ref rxLevelPeak))
            {
                // Failed.
                return;
            }

            // 0..84 dB
            int dbFilterIndex = (int)Math.Floor(-txLevelCurrentDb / DbFilterWidth);

            // Levels quieter than the last bin covers are counted in the last bin, so the
            // histogram index never runs past its end on the low side.
            if (dbFilterIndex < DbFilterRangesCount)
            {
                m_dBHistogram[dbFilterIndex]++;
            }
            else
            {
                m_dBHistogram[DbFilterRangesCount - 1]++;
            }

            // Walks the bins from quietest to loudest. It climbs while counts do not fall, then
            // follows the falling slope while counts stay non-zero and do not rise, and stops at a
            // zero or a rise. Example with four bins, counts by index 0..3 of 4, 1, 3, 5: i=3 sets
            // the floor to -3W, i=2 and i=1 keep falling (-2W, -W), and i=0 rises to 4 and breaks,
            // leaving the floor at -W, where W is DbFilterWidth.
            double currentNoiseFloor = -84;
            int previousCount = 0;
            bool noiseLevelStarted = true;
            for (int i = DbFilterRangesCount - 1; i >= 0; i--)
            {
                int currentCount = m_dBHistogram[i];
                if (noiseLevelStarted)
                {
                    if (currentCount >= previousCount)
                    {
                        currentNoiseFloor = -i * DbFilterWidth;
                    }
                    else
                    {
                        noiseLevelStarted = false;
                    }
                }
                if (!noiseLevelStarted)
                {
                    if (currentCount == 0 || currentCount > previousCount)
                    {
                        // Interference level ended.
                        break;
                    }
                    currentNoiseFloor = -i * DbFilterWidth;
                }

                previousCount = currentCount;
            }

            if (!currentNoiseFloor.Equals(m_levelDbNoiseFloor))
            {
                m_levelDbNoiseFloor = currentNoiseFloor;
                if (m_logAutomaticGainControl)
                {
                    m_logger.Trace(string.Format("Noise floor: {0} db", m_levelDbNoiseFloor));
                }
            }

            // The transmit peak picks one band; each band sets a step and a minimum number of
            // seconds between changes. Clipping gives -7.5, red -5 and orange -2 percentage
            // points. Yellow, noise floor and light-green give no change. Green gives +10, and
            // dark-green +25. Once the level has been lowered, green drops to +2 and dark-green to
            // +10, and both then wait 45 s instead of 20.
            const int DefaultAdjustmentIntervalSecods = 10;
            double adjust = 0;
            int minimumTimeDiffSeconds = DefaultAdjustmentIntervalSecods;
            const double DefaultAdjustmentValue = 10;
            DateTime now = DateTime.Now;
            // 32767 is the largest signed 16-bit sample value, so a peak at that value is treated
            // as clipping, ahead of any dB comparison.
            if (txLevelPeak >= 32767)
            {
                if (m_logAutomaticGainControl)
                {
                    m_logger.Info(string.Format("{0} {1} / {2:F1} db / {3:F1} db", "TX peak/current:", txLevelPeak, txLevelPeakDb, txLevelCurrentDb) + " - clipping");
                }

                adjust = -DefaultAdjustmentValue + 2.5;

                minimumTimeDiffSeconds = 6;
                m_lastReceivedYellowOrHigherDb = now;
            }
            else if (txLevelPeakDb > LevelDbRed)
            {
                if (m_logAutomaticGainControl)
                {
                    m_logger.Info(string.Format("{0} {1} / {2:F1} db / {3:F1} db", "TX peak/current:", txLevelPeak, txLevelPeakDb, txLevelCurrentDb) + " - red");
                }

                adjust = -DefaultAdjustmentValue + 5;

                minimumTimeDiffSeconds = 6;
                m_lastReceivedYellowOrHigherDb = now;
            }
            else if (txLevelPeakDb > LevelDbOrange)
            {
                if (m_logAutomaticGainControl)
                {
                    m_logger.Info(string.Format("{0} {1} / {2:F1} db / {3:F1} db", "TX peak/current:", txLevelPeak, txLevelPeakDb, txLevelCurrentDb) + " - orange");
                }

                adjust = -DefaultAdjustmentValue + 8;

                minimumTimeDiffSeconds = 20;
                m_lastReceivedYellowOrHigherDb = now;
            }
            else if (txLevelPeakDb > LevelDbYellow)
            {
                if (m_logAutomaticGainControl)
                {
                    m_logger.Info(string.Format("{0} {1} / {2:F1} db / {3:F1} db", "TX peak/current:", txLevelPeak, txLevelPeakDb, txLevelCurrentDb) + " - yellow");
                }

                // Yellow and louder bands stamp the time; increases are held back until the level
                // has stayed below yellow for the band's minimum interval.
                m_lastReceivedYellowOrHigherDb = now;
            }
            else if (txLevelPeakDb < m_levelDbNoiseFloor)
            {
                if (m_logAutomaticGainControl)
                {
                    m_logger.Info(string.Format("{0} {1} / {2:F1} db / {3:F1} db", "TX peak/current:", txLevelPeak, txLevelPeakDb, txLevelCurrentDb) + " - noise floor");
                }
            }
            else if (txLevelPeakDb > LevelDbLightGreen)
            {
                if (m_logAutomaticGainControl)
                {
                    m_logger.Info(string.Format("{0} {1} / {2:F1} db / {3:F1} db", "TX peak/current:", txLevelPeak, txLevelPeakDb, txLevelCurrentDb) + " - light-green");
                }
            }
            else if (txLevelPeakDb > LevelDbGreen)
            {
                if (m_logAutomaticGainControl)
                {
                    m_logger.Info(string.Format("{0} {1} / {2:F1} db / {3:F1} db", "TX peak/current:", txLevelPeak, txLevelPeakDb, txLevelCurrentDb) + " - green");
                }
                adjust = m_decreasedMicrophoneLevel
                             ? DefaultAdjustmentValue - 8
                             : DefaultAdjustmentValue;

                minimumTimeDiffSeconds = m_decreasedMicrophoneLevel ? 45 : 20;
            }
            else
            {
                if (m_logAutomaticGainControl)
                {
                    m_logger.Info(string.Format("{0} {1} / {2:F1} db / {3:F1} db", "TX peak/current:", txLevelPeak, txLevelPeakDb, txLevelCurrentDb) + " - dark-green");
                }

                adjust = m_decreasedMicrophoneLevel
                             ? DefaultAdjustmentValue + 0
                             : DefaultAdjustmentValue + 15;

                minimumTimeDiffSeconds = m_decreasedMicrophoneLevel ? 45 : 20;
            }

            // Bands with no step, such as yellow, noise floor and light-green, end the tick here
            // without touching the rate-limit timestamps.
            if (Math.Abs(adjust) <= 0.1) return;

            TimeSpan diff = now - m_lastMicrophoneLevelAdjustment;
            if (diff.TotalSeconds < minimumTimeDiffSeconds) return;

            // Increases must wait both since the last adjustment and since the last loud peak.
            // Decreases only need the time since the last adjustment, which is 6 s for red and
            // clipping.
            if (adjust > 0)
            {
                TimeSpan yellowDiff = now - m_lastReceivedYellowOrHigherDb;
                if (yellowDiff.TotalSeconds < minimumTimeDiffSeconds)
                {
                    return;
                }
            }

            m_lastMicrophoneLevelAdjustment = now;
            // After the first decrease, increases stay in their smaller, slower form for the rest
            // of the program; GetVolumeControlAndClearStatistics does not reset this flag.
            if (adjust < 0)
            {
                m_decreasedMicrophoneLevel = true;
            }

            try
            {
                // Works in percent and clamps to 0..100. For example, 60% with a red peak becomes
                // 55%, and 95% with a dark-green step of +25 becomes 100%. The raw mixer values
                // before and after are read only for logging.
                double current = m_currentMicrophoneVolControl.Percent;
                double adjusted = current + adjust;
                if (adjusted < 0)
                {
                    adjusted = 0;
                }
                if (adjusted > 100)
                {
                    adjusted = 100;
                }
                if (m_logAutomaticGainControl)
                {
                    m_logger.Info(string.Format("Adjust microphone level {0}% -> {1}%", current, adjusted));
                }

                uint raw1 = m_currentMicrophoneVolControl.Value;
                m_currentMicrophoneVolControl.Percent = adjusted;
                uint raw2 = m_currentMicrophoneVolControl.Value;
                if (m_logAutomaticGainControl)
                {
                    m_logger.Info(string.Format("Adjusted microphone level {0} -> {1}", raw1, raw2));
                }
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("", exc);
            }
        }

        /// <summary>
        /// Resets the histogram, the noise floor and the last-adjustment time for a new call.
        /// DateTime.MinValue makes the first decrease possible at once. It then fetches the
        /// microphone volume control and returns false only when no volume control is found. An
        /// exception is logged and reported as success, so monitoring still starts.
        /// </summary>
        private bool GetVolumeControlAndClearStatistics()
        {
            try
            {
                for (int i = 0; i < DbFilterRangesCount; i++)
                {
                    m_dBHistogram[i] = 0;
                }
                m_currentMicrophoneVolControl = null;

                m_lastMicrophoneLevelAdjustment = DateTime.MinValue;
                m_levelDbNoiseFloor = MinDb;

                return GetVolumeControlForCurrentMicrophone(out m_currentMicrophoneVolControl);
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("", exc);
            }
            return true;  // NOT failed.
        }

        /// <summary>
        /// Opens the wave-in mixer line of the current microphone mixer id and takes the first
        /// control of type Volume. Returns false when there is none or it is not an unsigned
        /// control, and also on any mixer error.
        /// </summary>
        private bool GetVolumeControlForCurrentMicrophone(out NAudio.Mixer.UnsignedMixerControl volControl)
        {
            volControl = null;
            try
            {
                var line = new NAudio.Mixer.MixerLine((IntPtr)m_currentMicrophoneMixerId, 0, NAudio.Mixer.MixerFlags.WaveIn);
                foreach (var control in line.Controls)
                {
                    if (control.ControlType == NAudio.Mixer.MixerControlType.Volume)
                    {
                        volControl = control as NAudio.Mixer.UnsignedMixerControl;
                        break;
                    }
                }

                return volControl != null;
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("", exc);
            }

            return false;
        }

        /// <summary>
        /// Maps the PJSUA microphone id to its WMME mixer id. If no plugged-in device has that id,
        /// it falls back to the device whose friendly name equals the default communication
        /// recording device. The field is only updated when a match is found and differs from the
        /// current value; a null list or no match leaves the previous mixer id in place.
        /// </summary>
        private void GetMixerIdForCurrentMicrophone(List<UccSipPhone.UccSipAudioDevice> pluggedInAudioDevices, int pjSuaMicrophoneId)
        {
            try
            {
                int tempDeviceId = -1;
                if (pluggedInAudioDevices == null) return;
                {
                    foreach (var dev in pluggedInAudioDevices)
                    {
                        if (dev.PjSuaDeviceId == pjSuaMicrophoneId)
                        {
                            tempDeviceId = dev.WmmeDeviceId;
                            break;
                        }
                    }

                    if (tempDeviceId == -1)
                    {
                        // Search for default device
                        string defaultDeviceName = AudioDeviceUtil.AudioDeviceManager.DefaultCommunicationRecordingDeviceName;
                        foreach (var dev in pluggedInAudioDevices)
                        {
                            if (dev.FriendlyName != defaultDeviceName) continue;

                            tempDeviceId = dev.WmmeDeviceId;
                            break;
                        }
                    }
                }

                if (tempDeviceId == -1) return;
                if (m_currentMicrophoneMixerId == tempDeviceId) return;

                m_logger.Info(string.Format("Mixer for current microphone PjSua ID: {0}, mixer ID: {1}", pjSuaMicrophoneId, tempDeviceId));
                m_currentMicrophoneMixerId = tempDeviceId;
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("", exc);
            }
        }

        /// <summary>
        /// Fills the list through GetAvailableDevices using the saved microphone order setting; an
        /// exception is logged and the list is left in whatever state GetAvailableDevices reached.
        /// </summary>
        public void GetAvailableMicrophoneDevices(ref List<UccSipPhone.UccSipAudioDevice> audioDevices)
        {
            try
            {
                GetAvailableDevices(ref audioDevices, UccAPI.Properties.Settings.Default.MicrophoneDeviceOrder, true, false);
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("GetAvailableMicrophoneDevices", exc);
            }
        }

        /// <summary>
        /// Same as GetAvailableMicrophoneDevices but with the saved speakers order and the flags
        /// swapped.
        /// </summary>
        public void GetAvailableSpeakersDevices(ref List<UccSipPhone.UccSipAudioDevice> audioDevices)
        {
            try
            {
                GetAvailableDevices(ref audioDevices, UccAPI.Properties.Settings.Default.SpeakersDeviceOrder, false, true);
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("GetAvailableSpeakersDevices", exc);
            }
        }

        /// <summary>
        /// Uses the same flags as the speakers query and differs only in reading the saved
        /// ringing-device order.
        /// </summary>
        public void GetAvailableRingingDevices(ref List<UccSipPhone.UccSipAudioDevice> audioDevices)
        {
            try
            {
                GetAvailableDevices(ref audioDevices, UccAPI.Properties.Settings.Default.RingingDeviceOrder, false, true);
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("GetAvailableRinginglDevices", exc);
            }
        }

        /// <summary>
        /// Stores the three device orders as lists of device names; PJSUA ids are only logged, so
        /// the order is kept by name. A null list throws when it is enumerated.
        /// </summary>
        public void SetVoiceDeviceOrder(List<UccSipPhone.UccSipAudioDevice> microphoneDevices, List<UccSipPhone.UccSipAudioDevice> speakersDevices, List<UccSipPhone.UccSipAudioDevice> ringingDevices)
        {
            m_logger.Trace("");

            List<string> microphoneList = new List<string>();
            List<string> speakersList = new List<string>();

            foreach (var dev in microphoneDevices)
            {
                m_logger.Trace("Microphone: {0}, PjSua ID: {1}", dev.Name, dev.PjSuaDeviceId);
                microphoneList.Add(dev.Name);
            }
            UccAPI.Properties.Settings.Default.MicrophoneDeviceOrder = UccUtils.StringListToString(microphoneList);

            foreach (var dev in speakersDevices)
            {
                m_logger.Trace("Speakers: {0}, PjSua ID: {1}", dev.Name, dev.PjSuaDeviceId);
                speakersList.Add(dev.Name);
            }
            UccAPI.Properties.Settings.Default.SpeakersDeviceOrder = UccUtils.StringListToString(speakersList);

            List<string> ringingList = new List<string>();

            foreach (var dev in ringingDevices)
            {
                m_logger.Trace("Ringing: {0}, PjSua ID: {1}", dev.Name, dev.PjSuaDeviceId);
                ringingList.Add(dev.Name);
            }
            UccAPI.Properties.Settings.Default.RingingDeviceOrder = UccUtils.StringListToString(ringingList);

            // Headless clients keep the new order only in the in-memory settings. Other clients
            // write it to the audio settings file and then reapply the voice device settings so
            // the new order takes effect at once.
            if (!IsHeadlessClient)
            {
                UccSettingsUtils.UccSettingsLoader.SaveSettings(UccAPI.Properties.Settings.Default, "App", "audio.config");

                ReadAndApplyVoiceDeviceSettings();
            }
        }

        #endregion
    }
}
