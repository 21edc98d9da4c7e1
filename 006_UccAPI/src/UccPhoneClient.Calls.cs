/*
 * Call-control requests for the phone client: DTMF, call recording, voicemail, transfer, forward,
 * consultation, switching phones, CCBS and a simulated hangup, plus callbacks from the SIP client.
 * Most public or internal entry points only wrap a private Do* method in EnqueueSequentialAction,
 * so requests run one at a time in the order they were queued rather than on the caller's thread.
 * Each Do* method first checks that the UCI request object (m_callRequests or m_ccbsCallRequests)
 * exists and that its arguments are usable, then logs, forwards to that object and logs any
 * exception instead of throwing. The call lists m_activeSipCalls and m_activeUciCalls, and
 * m_uciCallIdDictionary, are read only while m_activeCallsLock is held.
 * HoldOrDisconnectPrimaryCall runs synchronously inside queued actions to clear other calls before
 * a new voicemail call is placed or grabbed.
 */
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.types;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Threading;
using UccNlog;
using UccSipPhone;

namespace UccAPI
{
    public partial class UccPhoneClient : UccSequentialActionProcessor, UciCallEvents, UciVoicemailListEvents, UciConferenceCallEvents, UciCallListEvents, UciCdrDataEvents, UciGroupEvents, UciFaxListEvents, UciFaxEvents, UciPhoneEvents, UciCcbsCallEvents, UciMonitorListEvents
    {
        #region DTMF (SIP client / SIP phone / UCI API)
        /// <summary>
        /// Plays digits into one call, preferring a local SIP call over a UCI call. The first SIP
        /// call in CONNECTING or CONFIRMED state receives the digits at once through the SIP stack.
        /// Otherwise the first UCI call in one of the listed states gets them through the queued
        /// PlayDtmf. If nothing matches, the digits are dropped without a log entry.
        /// </summary>
        private void DoPlayDtmfIntoActiveCall(string dtmfDigits)
        {
            m_logger.Info("{0}", dtmfDigits);

            // Null or empty digits end here, before the lock is taken.
            if (String.IsNullOrEmpty(dtmfDigits)) return;
            try
            {
                // The lock is held over both lists, as the other readers in this file do, so a
                // call cannot be added or removed during the scan.
                lock (m_activeCallsLock)
                {
                    // looking for an active SIP call to play the DTMF digits into.
                    foreach (var sipCall in m_activeSipCalls)
                    {
                        m_logger.Trace("SIP Call {0}, ID: {1}, state: {2}, reason: {3}", sipCall.PjSuaCallId, sipCall.SipCallId, sipCall.PjSuaCallState, sipCall.PjSuaCallReason);

                        // The state is a nullable int, so a SIP call whose state is still null
                        // matches no case and is skipped.
                        switch (sipCall.PjSuaCallState)
                        {
                            case (int?)UccSipCallState.PJSIP_INV_STATE_CONNECTING:
                            case (int?)UccSipCallState.PJSIP_INV_STATE_CONFIRMED:
                                {
                                    m_logger.Info("PlayDtmf via SIP stack: (" + dtmfDigits + ")");
                                    // Returning after the first match means the digits reach only
                                    // one call, even when several SIP calls are connected.
                                    m_sipClient.PlayDtmf(sipCall.PjSuaCallId, dtmfDigits);
                                    return;
                                }
                        }
                    }

                    // looking for an active UCI connected call, to call the remote to receive the N9.
                    foreach (var uciCall in m_activeUciCalls)
                    {
                        // Unlike the SIP scan, this also accepts outgoing, conference,
                        // login/logout and voicemail-menu calls, because their digits go to the
                        // server-side call.
                        switch (uciCall.UciCallState)
                        {
                            case UccCallState.CallStateOutgoing:
                            case UccCallState.CallStateConnected:
                            case UccCallState.CallStateConferenceActive:
                            case UccCallState.CallStateLoginLogout:
                            case UccCallState.CallStateVoicemailMain:
                                {
                                    // PlayDtmf only enqueues, so the UCI request is sent later by
                                    // the sequential processor, after this lock is released.
                                    PlayDtmf(uciCall.UciCallId, dtmfDigits);
                                    return;
                                }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Exceptions from either scan or from the SIP stack are logged and swallowed, so
                // the caller gets no error.
                m_logger.ErrorException("PlayDtmf", exc);
            }
        }
        /// <summary>
        /// Queues the DTMF request for a UCI call; the digits are passed on unchanged.
        /// </summary>
        internal void PlayDtmf(string uciCallId, string dtmfDigits)
        {
            EnqueueSequentialAction(() => DoPlayDtmf(uciCallId, dtmfDigits), nameof(PlayDtmf));
        }
        /// <summary>
        /// Sends digits for a UCI call through the UCI request object; this runs as a queued
        /// action.
        /// </summary>
        private void DoPlayDtmf(string uciCallId, string dtmfDigits)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, $"{uciCallId}, DTMF: {dtmfDigits}");

            // No request object, an empty call id or empty digits make this a silent no-op, except
            // for the entry log above.
            if (m_callRequests == null) return;
            if (String.IsNullOrEmpty(uciCallId)) return;
            if (String.IsNullOrEmpty(dtmfDigits)) return;

            try
            {
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "PlayDtmf(" + uciCallId + ", " + dtmfDigits + ")");
                m_callRequests.playDtmf(uciCallId, dtmfDigits);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "playDtmf", exc);
            }
        }
        #endregion

        #region Monitoring / Call recording (UCI API / XMPP server)
        /// <summary>
        /// Queues a request to start recording or monitoring the given UCI call.
        /// </summary>
        internal void Monitor(string uciCallId)
        {
            EnqueueSequentialAction(() => DoMonitor(uciCallId), nameof(Monitor));
        }
        /// <summary>
        /// Forwards the monitor request only when the server connection reports that call recording
        /// is allowed.
        /// </summary>
        private void DoMonitor(string uciCallId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, uciCallId ?? "");

            if (m_callRequests == null) return;
            if (String.IsNullOrEmpty(uciCallId)) return;
            // When recording is not allowed, the request is dropped without a warning, so the
            // caller cannot tell it was refused.
            if (!m_serverConnection.IsCallRecordingAllowed) return;
            try
            {
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Monitor(" + uciCallId + ")");
                m_callRequests.monitor(uciCallId);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, nameof(Monitor), exc);
            }
        }
        #endregion

        #region Voicemail (UCI API)
        /// <summary>
        /// Queues a call to the voicemail box, made with the given phone.
        /// </summary>
        internal void CallVoicemailBox(string phoneId)
        {
            EnqueueSequentialAction(() => DoCallVoicemailBox(phoneId), nameof(CallVoicemailBox));
        }

        /// <summary>
        /// Clears the current calls before dialing the voicemail box with the given phone.
        /// </summary>
        private void DoCallVoicemailBox(string phoneId)
        {
            m_logger.Info("CallVoicemailBox on phone {0}", phoneId);

            if (m_callRequests == null) return;
            // An empty id means no active call is exempt. If a call is still active after the
            // helper's retries, the voicemail call is not placed.
            if (!HoldOrDisconnectPrimaryCall(string.Empty)) return;
            try
            {
                m_logger.Info("CallVoicemailBox(" + phoneId + ")");
                // The UI notification happens before the server request, so it also happens if the
                // request then throws.
                NotifyUiWhenPlacingCallUsingIPhone(phoneId);
                m_callRequests.callVoicemailBox(phoneId);
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("callVoicemailBox", exc);
            }
        }

        /// <summary>
        /// Queues taking over a caller who is currently in the voicemail box, answered on the given
        /// phone.
        /// </summary>
        internal void GrabVoicemailBoxCaller(string uciCallId, string phoneId)
        {
            EnqueueSequentialAction(() => DoGrabVoicemailBoxCaller(uciCallId, phoneId), nameof(GrabVoicemailBoxCaller));
        }

        /// <summary>
        /// Takes the caller over from the voicemail box after clearing other calls.
        /// </summary>
        private void DoGrabVoicemailBoxCaller(string uciCallId, string phoneId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "GrabVoicemailBoxCaller " + uciCallId + " on phone " + phoneId);

            if (m_callRequests == null) return;
            if (string.IsNullOrEmpty(uciCallId)) return;
            // The grabbed call itself is passed as the id to ignore, so it is not put on hold or
            // hung up while the other calls are cleared.
            if (!HoldOrDisconnectPrimaryCall(uciCallId)) return;
            try
            {
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "GrabVoicemailBoxCallerWithPhone(" + uciCallId + ", " + phoneId + ")");
                NotifyUiWhenPlacingCallUsingIPhone(phoneId);
                m_callRequests.grabVoicemailBoxCallerWithPhone(uciCallId, phoneId);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "GrabVoicemailBoxCaller", exc);
                // After a failed grab, a local hangup is simulated, so the call does not stay
                // listed as active when the server never took it over.
                FakeReceivedHangup(uciCallId);
            }
        }

        /// <summary>
        /// Runs directly on the caller's thread, not through the queue, and asks the SIP client to
        /// play the notification tone for a second call.
        /// </summary>
        internal void Play2ndCallNotification(int accountId, int callId)
        {
            m_logger.Info("Play2ndCallNotification {0}, {1}", accountId, callId);
            if (m_sipClient == null) return; // Possible for phones that are not based on SIP (e.g. iPhone/apns based phone API)

            try
            {
                m_logger.Info($"Play2ndCallNotification {accountId}, {callId}");
                m_sipClient.Play2ndCallNotification(accountId, callId);
            }
            catch (Exception exc)
            {
                m_logger.ErrorException(nameof(Play2ndCallNotification), exc);
            }
        }
        #endregion

        #region Hangup (UCI API / XMPP server / UCC API user or XMPP server user)
        /// <summary>
        ///     This mehtod simulates that the server sends a call state hangup event, which will be processed like all other hangup events.
        ///     Known uses case are when trying to play a voicemail to a phone that is now connected to another call. Playing voicemails is not
        ///     supported without a lock welcome overlay.
        /// </summary>
        /// <param name="uciCallId"></param>
        public void FakeReceivedHangup(string uciCallId)
        {
            // Builds a minimal Call event that carries only the id and the HANGUP state, and runs
            // it through HandleReceiveCallState, the handler for server call-state events.
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "FakeReceivedHangup " + uciCallId);
            // An empty id returns before any event is built.
            if (String.IsNullOrEmpty(uciCallId)) return;
            try
            {
                var data = new Call();
                data.setId(uciCallId);
                data.setState(de.cyteren.integration.uci.java.v30.values.CallState.HANGUP);
                HandleReceiveCallState(data);
                // The removal event is queued only after the hangup has been handled, so listeners
                // see the state change before the removal.
                ServerConnection.EventQueue.Enqueue(new UccCallRemovedEvent(uciCallId));
                // The TAPI link is optional; when it is null, only the internal event queue is
                // told.
                m_serverConnection.m_uccTapiLink?.SendCallRemovedEvent(uciCallId);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, nameof(FakeReceivedHangup), exc);
            }
        }
        #endregion

        #region Transfer to voicemail box (UCI API / XMPP server / UCC API user or XMPP server user)
        /// <summary>
        /// Queues handing a call over to a voicemail box identified by mailboxId.
        /// </summary>
        internal void TransferToVoicemailBox(string uciCallId, string mailboxId)
        {
            EnqueueSequentialAction(() => DoTransferToVoicemailBox(uciCallId, mailboxId), nameof(TransferToVoicemailBox));
        }

        /// <summary>
        /// Unlike several other Do* methods, there is no empty-id check here, so an empty id is
        /// sent to the server as it is.
        /// </summary>
        private void DoTransferToVoicemailBox(string uciCallId, string mailboxId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, uciCallId + ", mailboxId " + mailboxId);

            if (m_callRequests == null) return;
            try
            {
                // RemoveVideoIfRequired runs before every handover request in this file
                // (transfers, forward, consultation, switch phone).
                RemoveVideoIfRequired(uciCallId);
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "TransferToVoicemailBox(" + uciCallId + ", " + mailboxId + ")");
                m_callRequests.transferToVoicemailBox(uciCallId, mailboxId);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, nameof(TransferToVoicemailBox), exc);
            }
        }
        #endregion

        #region Transfer (UCI API / XMPP server / UCC API user or XMPP server user)
        /// <summary>
        /// Queues a transfer that connects the active call with the held call; the first argument
        /// is the active call.
        /// </summary>
        internal void Transfer(string uciCallIdActive, string uciCallIdOnHold)
        {
            EnqueueSequentialAction(() => DoTransfer(uciCallIdActive, uciCallIdOnHold), nameof(Transfer));
        }

        /// <summary>
        /// Both ids are passed through without checks; only the active call's id is used for log
        /// correlation.
        /// </summary>
        private void DoTransfer(string uciCallIdActive, string uciCallIdOnHold)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallIdActive, "Transfer active call: " + uciCallIdActive + ", call on hold: " + uciCallIdOnHold);

            if (m_callRequests == null) return;
            try
            {
                RemoveVideoIfRequired(uciCallIdActive);
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallIdActive, "Transfer(" + uciCallIdActive + ", " + uciCallIdOnHold + ")");
                m_callRequests.transfer(uciCallIdActive, uciCallIdOnHold);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallIdActive, "Transfer", exc);
            }
        }
        #endregion

        #region Forward (UCI API / XMPP server / UCC API user or XMPP server user)
        /// <summary>
        /// Queues a forward that records where the destination number came from, so the number
        /// converter can clean it accordingly.
        /// </summary>
        internal void ForwardEx(string uciCallId, string destination, UccPhoneNumberSource phoneNumberSource)
        {
            EnqueueSequentialAction(() => DoForward(uciCallId, destination, phoneNumberSource), nameof(Forward));
        }

        /// <summary>
        /// Implemented by the REST interface.
        /// Forward a call to the destination. Nothing is done with a call that is not ringing.
        /// </summary>
        /// <param name="uciCallId"></param>
        /// <param name="destination"></param>
        internal void Forward(string uciCallId, string destination)
        {
            // Same as ForwardEx with an unknown number source; both are logged under the name
            // Forward.
            EnqueueSequentialAction(() => DoForward(uciCallId, destination, UccPhoneNumberSource.IsFromUnknownSource), nameof(Forward));
        }

        /// <summary>
        /// Normalizes the destination with the phone number converter and asks the server to
        /// forward the call to it.
        /// </summary>
        private void DoForward(string uciCallId, string destination, UccPhoneNumberSource phoneNumberSource)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, uciCallId + ", destination " + destination);

            if (m_callRequests == null) return;
            // The conversion happens outside the try, so an exception from the converter is not
            // caught here.
            string convertedDestination = m_phoneNumberConverter.CleanAndFixDialstring(destination, phoneNumberSource);
            try
            {
                RemoveVideoIfRequired(uciCallId);
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Forward(" + uciCallId + ", " + destination + " -> converted to " + convertedDestination + ")");
                m_callRequests.forward(uciCallId, convertedDestination);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, nameof(Forward), exc);
            }
        }
        #endregion

        #region Consultation & transfer consultation call (UCI API / XMPP server / UCC API user or XMPP server user)
        /// <summary>
        /// The request only runs later in the queue, so callers always get string.Empty, whatever
        /// the server returns for the consultation call.
        /// </summary>
        internal string PlaceConsultationCallWithPhone(string destination, string phoneId, string requestedCallId, string uciCallId)
        {
            EnqueueSequentialAction(() => DoPlaceConsultationCallWithPhone(destination, phoneId, requestedCallId, uciCallId), nameof(PlaceConsultationCallWithPhone));
            return string.Empty;
        }

        /// <summary>
        /// Places a consultation call from an existing UCI call to a converted destination,
        /// optionally on a specific phone.
        /// </summary>
        private string DoPlaceConsultationCallWithPhone(string destination, string phoneId, string requestedCallId, string uciCallId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Consult to destination " + destination + ", phone " + phoneId + ", uci call " + uciCallId);
            // The destination is converted before the null checks. An empty result, e.g. from an
            // input the converter cleans down to nothing, stops the request.
            string converedDestination = m_phoneNumberConverter.CleanAndFixDialstring(destination, UccPhoneNumberSource.IsFromUnknownSource);
            // "REJECTED" (if PBX rejects) or an empty callId (old behaviour).
            string requestResult = string.Empty;
            if (m_callRequests == null) return string.Empty;

            if (String.IsNullOrEmpty(converedDestination)) return requestResult;

            // The lookup only checks that the base call is known locally. An unknown id logs a
            // warning and nothing is sent to the server.
            lock (m_activeCallsLock)
            {
                UccCallInternal uciCall = null;
                if (!m_uciCallIdDictionary.TryGetValue(uciCallId, out uciCall))
                {
                    m_logger.LogWithUciCallId(LogLevel.Warn, uciCallId, "Did not find call with id " + uciCallId);
                    return requestResult;
                }
            }
            try
            {
                RemoveVideoIfRequired(uciCallId);
                // phoneName is used only for the log text; the server receives phoneId as it is,
                // including an empty value.
                string phoneName = string.IsNullOrEmpty(phoneId) ? "Default" : phoneId;
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, $"PlaceConsultationCallWithPhone({destination}" + $" converted to -> {converedDestination}" + $" using phone: {phoneName}" + $" for UCI call: {uciCallId})");
                // requestResult keeps its empty value if the call below throws, so exceptions and
                // the old empty-id behavior look the same to the caller.
                requestResult = m_callRequests.placeConsultationCallWithPhone(converedDestination, phoneId, requestedCallId, uciCallId);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "placeConsultationCallWithPhone", exc);
            }
            return requestResult;
        }

        /// <summary>
        /// Queues transferring the held party to the consultation partner of the given call.
        /// </summary>
        internal void TransferConsultationCall(string uciCallId)
        {
            EnqueueSequentialAction(() => DoTransferConsultationCall(uciCallId), nameof(TransferConsultationCall));
        }
        /// <summary>
        /// Completes a consultation transfer; empty ids are dropped before the server is asked.
        /// </summary>
        private void DoTransferConsultationCall(string uciCallId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Transfer consultation call " + uciCallId);
            if (m_callRequests == null) return;
            if (String.IsNullOrEmpty(uciCallId)) return;
            try
            {
                RemoveVideoIfRequired(uciCallId);
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "TransferConsultationCall(" + uciCallId + ")");
                m_callRequests.transferConsultationCall(uciCallId);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "transferConsultationCall", exc);
            }
        }

        /// <summary>
        /// Queues turning a consultation into a conference.
        /// </summary>
        internal void TransferToConferenceConsultationCall(string uciCallId)
        {
            EnqueueSequentialAction(() => DoTransferToConferenceConsultationCall(uciCallId), nameof(TransferToConferenceConsultationCall));
        }

        /// <summary>
        /// Merges the consultation call into a conference through the UCI request object; empty ids
        /// are ignored.
        /// </summary>
        private void DoTransferToConferenceConsultationCall(string uciCallId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Transfer consultation call to conference " + uciCallId);

            if (m_callRequests == null) return;
            if (String.IsNullOrEmpty(uciCallId)) return;
            try
            {
                RemoveVideoIfRequired(uciCallId);
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "TransferToConferenceConsultationCall(" + uciCallId + ")");
                m_callRequests.transferToConferenceConsultationCall(uciCallId);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "transferToConferenceConsultationCall", exc);
            }
        }
        #endregion

        #region Switch Phone (UCI API / XMPP server / UCC API user or XMPP server user)
        /// <summary>
        /// Queues moving a call to another of the user's phones.
        /// </summary>
        internal void SwitchPhone(string uciCallId)
        {
            EnqueueSequentialAction(() => DoSwitchPhone(uciCallId), nameof(SwitchPhone));
        }

        /// <summary>
        /// Asks the server to switch the call to another phone; no id check is made before the
        /// request.
        /// </summary>
        private void DoSwitchPhone(string uciCallId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "SwitchPhone " + uciCallId);

            if (m_callRequests == null) return;
            try
            {
                RemoveVideoIfRequired(uciCallId);
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "SwitchPhone(" + uciCallId + ")");
                m_callRequests.switchPhone(uciCallId);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, nameof(SwitchPhone), exc);
            }
        }
        #endregion

        #region CCBS (UCI API)
        /// <summary>
        /// The CCBS request only runs later in the queue, so this always returns true, even when no
        /// CCBS request object exists or the server refuses.
        /// </summary>
        internal bool CCBS(string uciCallId)
        {
            EnqueueSequentialAction(() => DoCCBS(uciCallId), nameof(CCBS));
			return true;
		}

		/// <summary>
		/// Returns the server's answer for the CCBS (callback on busy) request. It returns false
		/// when there is no CCBS request object or when the call throws.
		/// </summary>
		private bool DoCCBS(string uciCallId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, uciCallId ?? "");

            if (m_ccbsCallRequests == null) return false;
            try
            {
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "ccbs(" + uciCallId + ")");
                return m_ccbsCallRequests.ccbs(uciCallId);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "", exc);
            }

            return false;
        }

        /// <summary>
        /// Queues removing an offered CCBS option for the call.
        /// </summary>
        internal void RemoveAvailableCcbs(string callId)
        {
            EnqueueSequentialAction(() => DoRemoveAvailableCcbs(callId), nameof(RemoveAvailableCcbs));
        }
        /// <summary>
        /// Withdraws an available CCBS entry; errors are logged with an empty context text.
        /// </summary>
        private void DoRemoveAvailableCcbs(string uciCallId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, uciCallId ?? "");

            if (m_ccbsCallRequests == null) return;
            try
            {
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "RemoveAvailableCcbs(" + uciCallId + ")");
                m_ccbsCallRequests.removeAvailableCcbs(uciCallId);
            }
            catch (Exception exc)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "", exc);
            }
        }
        #endregion

        #region Hold or Disconnect primary call (internal UCC API helper method)

        /// <summary>
        ///     Put all connected calls or hang up busy call on hold or disconnect. 
        ///     Busy calls are all calls with busyAndCcbsPossible status flag.
        ///     Conferences are left.
        /// </summary>
        /// <param name="uciCallIdToIgnore"></param>
        /// <returns>True if any connected call has been put on hold or disconnected.</returns>
        internal bool HoldOrDisconnectPrimaryCall(string uciCallIdToIgnore = "")
        {
            // Loops until no other call with a local SIP phone call is active, sleeping 100 ms
            // between passes. Each pass scans under the lock and acts on at most one newly found
            // UCI call: connected or consult calls are held, outgoing/ringback-like calls and busy
            // calls with CCBS are hung up, and a conference this user administers is left. Calls
            // acted on earlier still count as active but are not acted on again.
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallIdToIgnore, "");

            // This flag is the return value (negated), so it must hold the last pass's result even
            // if the loop exits by timeout.
            bool hasActiveCallOrRestOfActiveCall = false;
            try
            {
                bool callStillConnected = false;
                int counter = 0;
                // callsToCareAbout remembers the calls already acted on across passes, so a call
                // still Connected after DoHold is not held again while the server catches up.
                HashSet<string> callsToCareAbout = new HashSet<string>();
                // hangupSipCallIds makes sure each lingering SIP call is hung up at most once,
                // even though the forced hangup branch is reached on every pass after the
                // twentieth.
                HashSet<string> hangupSipCallIds = new HashSet<string>();
                do
                {
                    hasActiveCallOrRestOfActiveCall = false;
                    callStillConnected = false;
                    string ucicallIdCurrentlyconnected = string.Empty;
                    string uciCallIdCurrentlyConnectedOrRingbackToHangup = string.Empty;
                    string uciConferenceRoomIdToLeave = string.Empty;

                    List<UccSipPhone.UccSipCallInfo> connectedOrRingbackSipCalls = new List<UccSipPhone.UccSipCallInfo>();

                    lock (m_activeCallsLock)
                    {
                        foreach (UccCallInternal uciCall in m_activeUciCalls)
                        {
                            // The ignored call, e.g. the voicemail caller being grabbed, is
                            // skipped in both the UCI and the SIP scans.
                            if (uciCall.UciCallId == uciCallIdToIgnore) continue;
                            switch (uciCall.UciCallState)
                            {
                                case UccCallState.CallStateConnected:
                                case UccCallState.CallStateConsult:
                                    {
                                        // Calls with no local SIP phone call are skipped, so a
                                        // call the user has on another phone is never held or hung
                                        // up here.
                                        if (!uciCall.HasLocalSipPhoneCall)
                                        {
                                            m_logger.LogWithUciCallId(LogLevel.Trace, uciCallIdToIgnore, "Ignore UCI call " + uciCall.UciCallId + ", no local SIP call");
                                            continue;
                                        }
                                        hasActiveCallOrRestOfActiveCall = true;
                                        // This continue also skips the break below. Example: A was
                                        // held on a previous pass and is still Connected, B is
                                        // newly connected, so A sets the flag and B is chosen and
                                        // held in the same pass.
                                        if (callsToCareAbout.Contains(uciCall.UciCallId)) continue;
                                        ucicallIdCurrentlyconnected = uciCall.UciCallId;
                                        callsToCareAbout.Add(uciCall.UciCallId);
                                        m_logger.LogWithUciCallId(LogLevel.Info, uciCallIdToIgnore, "Found connected call " + ucicallIdCurrentlyconnected);
                                    }
                                    break;
                                case UccCallState.CallStateConferenceActive:
                                    {
                                        if (!uciCall.HasLocalSipPhoneCall)
                                        {
                                            m_logger.LogWithUciCallId(LogLevel.Trace, uciCallIdToIgnore, "Ignore UCI call " + uciCall.UciCallId + ", no local SIP call");
                                            continue;
                                        }
                                        hasActiveCallOrRestOfActiveCall = true;
                                        if (callsToCareAbout.Contains(uciCall.UciCallId)) continue;
                                        // Only a conference administrator leaves by room id. For
                                        // any other participant the method returns false at once,
                                        // and callers such as the voicemail methods then stop.
                                        if (uciCall.IsConferenceAdmin)
                                        {
                                            uciConferenceRoomIdToLeave = uciCall.ConferenceRoomId;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                        callsToCareAbout.Add(uciCall.UciCallId);
                                        m_logger.LogWithUciCallId(LogLevel.Info, uciCallIdToIgnore, "Found active conference call " + uciConferenceRoomIdToLeave);
                                    }
                                    break;
                                case UccCallState.CallStateOutgoing:
                                case UccCallState.CallStateRingback:
                                case UccCallState.CallStateLoginLogout:
                                case UccCallState.CallStateVoicemailMain:
                                case UccCallState.CallStateConferenceConsult:
                                    {
                                        if (!uciCall.HasLocalSipPhoneCall)
                                        {
                                            m_logger.LogWithUciCallId(LogLevel.Trace, uciCallIdToIgnore, "Ignore UCI call " + uciCall.UciCallId + ", no local SIP call");
                                            continue;
                                        }
                                        hasActiveCallOrRestOfActiveCall = true;
                                        if (callsToCareAbout.Contains(uciCall.UciCallId)) continue;
                                        uciCallIdCurrentlyConnectedOrRingbackToHangup = uciCall.UciCallId;
                                        callsToCareAbout.Add(uciCall.UciCallId);
                                        m_logger.LogWithUciCallId(LogLevel.Info, uciCallIdToIgnore, "Found outgoing / ringback call " + uciCallIdCurrentlyConnectedOrRingbackToHangup);
                                    }
                                    break;
                                case UccCallState.CallStateHangup:
                                    // A hung-up call counts only when busy with CCBS offered; it
                                    // is hung up again, which clears it.
                                    if (uciCall.IsBusyAndCcbsPossible)
                                    {
                                        hasActiveCallOrRestOfActiveCall = true;
                                        if (callsToCareAbout.Contains(uciCall.UciCallId)) continue;
                                        uciCallIdCurrentlyConnectedOrRingbackToHangup = uciCall.UciCallId;
                                        callsToCareAbout.Add(uciCall.UciCallId);
                                        m_logger.LogWithUciCallId(LogLevel.Info, uciCallIdToIgnore, "Found busy call with CCBS option " + uciCallIdCurrentlyConnectedOrRingbackToHangup);
                                    }
                                    break;
                            } //switch
                            // Breaking once any call counts as active limits each pass to at most
                            // one new action.
                            if (hasActiveCallOrRestOfActiveCall) break;
                        } // foreach calls

                        // The SIP scan runs on every pass and catches local SIP legs that still
                        // exist after their UCI call has been handled or has changed state.
                        foreach (var sipCall in m_activeSipCalls)
                        {
                            m_logger.Trace("SIP Call {0}, ID: {1}, state: {2}, reason: {3}", sipCall.PjSuaCallId, sipCall.SipCallId, sipCall.PjSuaCallState, sipCall.PjSuaCallReason);
                            if (sipCall.UciCallId == uciCallIdToIgnore)
                            {
                                m_logger.LogWithUciCallId(LogLevel.Trace, uciCallIdToIgnore, "Ignore SIP call " + sipCall.SipCallId + ", related to UCI call " + uciCallIdToIgnore);
                                continue;
                            }

                            // Only CALLING, CONNECTING and CONFIRMED keep the loop going; NULL,
                            // DISCONNECTED and every other state are skipped.
                            switch (sipCall.PjSuaCallState)
                            {
                                case (int?)UccSipCallState.PJSIP_INV_STATE_NULL:
                                case (int?)UccSipCallState.PJSIP_INV_STATE_DISCONNECTED:
                                    continue;
                                case (int?)UccSipCallState.PJSIP_INV_STATE_CALLING:
                                case (int?)UccSipCallState.PJSIP_INV_STATE_CONNECTING:
                                case (int?)UccSipCallState.PJSIP_INV_STATE_CONFIRMED:
                                    callStillConnected = true;
                                    connectedOrRingbackSipCalls.Add(sipCall);
                                    continue;
                                default:
                                    continue;
                            }
                        }
                    }
                    if (!String.IsNullOrEmpty(ucicallIdCurrentlyconnected))
                    {
                        m_logger.LogWithUciCallId(LogLevel.Info, uciCallIdToIgnore, "-> put call on hold " + ucicallIdCurrentlyconnected);
                        // The headset flag is set before each action and cleared only in finally,
                        // so it stays set across every pass.
                        m_keepHeadsetActiveWhileSwitchingToAnotherCall = true;
                        // DoHold and DoHangupCall are called directly, not through the queue, so
                        // they run within this same queued action.
                        DoHold(ucicallIdCurrentlyconnected);
                    }

                    if (!String.IsNullOrEmpty(uciCallIdCurrentlyConnectedOrRingbackToHangup))
                    {
                        m_logger.LogWithUciCallId(LogLevel.Info, uciCallIdToIgnore, "-> hang up call " + uciCallIdCurrentlyConnectedOrRingbackToHangup);
                        m_keepHeadsetActiveWhileSwitchingToAnotherCall = true;
                        DoHangupCall(uciCallIdCurrentlyConnectedOrRingbackToHangup);
                    }
                    if (!String.IsNullOrEmpty(uciConferenceRoomIdToLeave))
                    {
                        m_logger.LogWithUciCallId(LogLevel.Info, uciCallIdToIgnore, "-> leave conference " + uciConferenceRoomIdToLeave);
                        m_keepHeadsetActiveWhileSwitchingToAnotherCall = true;
                        // Leaving uses the conference room id, not a UCI call id.
                        this.DoLeaveConference(uciConferenceRoomIdToLeave);
                    }
                    // still something did happen, so wait and try again
                    if (hasActiveCallOrRestOfActiveCall | callStillConnected)
                    {
                        // With 100 ms sleeps, the forced SIP hangups start on pass 21 (about 2 s),
                        // and the loop gives up on pass 41 (about 4 s plus the time the actions
                        // take).
                        counter++;
                        if (counter > 40)
                        {
                            // After the timeout the result still reflects only UCI calls, so a SIP
                            // leg that is still alive with no active UCI call yields true.
                            m_logger.LogWithUciCallId(LogLevel.Warn, uciCallIdToIgnore, "HoldOrDisconnectPrimaryCall: After timeout there are still calls in state connected or ringback.");
                            break;
                        }
                        else if (counter > 20)
                        {
                            // Passes 21 to 40 hang up the collected SIP calls directly in the SIP
                            // client, bypassing the server.
                            foreach (var sipCall in connectedOrRingbackSipCalls)
                            {
                                if (hangupSipCallIds.Contains(sipCall.SipCallId)) continue;

                                hangupSipCallIds.Add(sipCall.SipCallId);
                                m_logger.Info("Hangup SIP Call {0}, pjsua call id {1}, pjsua account id {2}", sipCall.SipCallId, sipCall.PjSuaCallId, sipCall.PjSuaAccId);
                                m_sipClient.HangupCall(sipCall.PjSuaAccId, sipCall.PjSuaCallId);
                            }
                        }
                        // wait a bit
                        Thread.Sleep(100);
                    }
                } while (hasActiveCallOrRestOfActiveCall | callStillConnected);
                // Logs the value that is about to be returned.
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallIdToIgnore, string.Format("HoldOrDisconnectPrimaryCall result: {0}", !hasActiveCallOrRestOfActiveCall));
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every exit, including the early return false for a non-admin conference
                // and swallowed exceptions.
                m_keepHeadsetActiveWhileSwitchingToAnotherCall = false;
            }
            return !hasActiveCallOrRestOfActiveCall;
        }
        #endregion
        #region SIP Client events (Callbacks from SIP Client)
        /// <summary>
        /// Tells the Jabra and Yealink device wrappers whether the softphone is registered; either
        /// wrapper may be absent. The other callback arguments are not used here.
        /// </summary>
        private void OnSipRegistrationStateChanged(int accountId, bool registered, int statusCode, string statusMessage)
        {
            try
            {
                // Failures of the device wrappers are ignored, so a faulty headset integration
                // cannot break SIP registration handling.
                if (m_jabraDeviceServiceWrapper != null)
                    m_jabraDeviceServiceWrapper.SetSoftPhoneReadyAsync(registered);
                if (m_yealinkDeviceServiceWrapper != null)
                    m_yealinkDeviceServiceWrapper.SetSoftPhoneReadyAsync(registered);
            }
            catch (Exception)
            {
                // continue without ready state events.
            }
        }

        /// <summary>
        /// Moves an incoming SIP call from the SIP client's callback thread into the sequential
        /// event queue, where HandleOnIncomingSipCall processes it in order with the other events.
        /// </summary>
        private void OnIncomingSipCall(UccSipPhone.UccSipCallInfo incomingSipCallInfo)
        {
            try
            {
                EnqueueSequentialEvent(() => HandleOnIncomingSipCall(incomingSipCallInfo), nameof(OnIncomingSipCall));

            }
            catch (Exception exc)
            {
                // Only a failure to enqueue is caught here; errors inside HandleOnIncomingSipCall
                // happen later, in the queue.
                m_logger.ErrorException("", exc);
            }
        }
        #endregion
    }
}
