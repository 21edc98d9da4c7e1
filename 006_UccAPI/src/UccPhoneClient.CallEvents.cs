/*
 * Keeps the client's view of calls in step with two sources: SIP events from the local softphone
 * and call events pushed by the UCI server. Most entry points only queue their work through
 * EnqueueSequentialEvent, and the matching Handle method then runs in order with the other queued
 * events. Every handler reads and changes the shared SIP and UCI call maps under
 * m_activeCallsLock, linking a SIP call to its UCI call by ID in either direction. Each resulting
 * change goes to ServerConnection.EventQueue and, when one exists, to the TAPI link. Hung-up calls
 * are removed later by a one-shot timer, and peer names are looked up on a background task.
 */
namespace UccAPI
{
    using de.cyteren.integration.uci.java.v30.types;
    using Newtonsoft.Json;
    using NLog;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using de.cyteren.integration.uci.java.v30;
    using UccNlog;
    using UccSipPhone;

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
        #region SIP app event handler

        /// <summary>
        /// Merges an incoming SIP call into the stored SIP calls, links it to a UCI call if one can
        /// be found, and republishes that UCI call's state. The SIP info may already be stored by
        /// HandleOnSipCallStateChanged, so this method either fills in the stored object or stores
        /// the new one.
        /// </summary>
        private void HandleOnIncomingSipCall(UccSipCallInfo incomingSipCallInfo)
        {
            // A null call info is ignored: no map changes, and the audio and ringing state is not
            // re-evaluated.
            if (incomingSipCallInfo == null)
            {
                return;
            }

            m_logger.Trace("SIP Call ID: {0}, UCI Call ID: {1}, PjSuaCallId: {2}, Auto answer: {3}",
                incomingSipCallInfo.SipCallId, incomingSipCallInfo.UciCallId, incomingSipCallInfo.PjSuaCallId, incomingSipCallInfo.AutoAnswer);

            // A null m_callRequests counts as having no UCI connection. The call is rejected with
            // SIP status 486 (Busy Here) before any call map is touched.
            if (m_callRequests == null)
            {
                m_logger.Error("Incoming SIP call while not connected to UCI -> reject SIP Call");
                m_sipClient.HangupCall(incomingSipCallInfo.PjSuaAccId, incomingSipCallInfo.PjSuaCallId, 486);
                return;
            }

            // workaround: always allow tx (mic) so that outgoing call to voice mail works
            this.SetTxMute(incomingSipCallInfo.PjSuaCallId, false);

            // All SIP and UCI call maps share this one lock, so the lookup, merge and linking
            // below happen as a single step and the other handlers never see a half-built
            // relation.
            lock (m_activeCallsLock)
            {
                // If no UCI call lists this SIP Call ID in its SipCallIds, the UCI ID stays empty
                // and the SIP call is stored without a link. Because of the break, the first
                // matching UCI call wins.
                if (string.IsNullOrEmpty(incomingSipCallInfo.UciCallId))
                {
                    // Older server versions don't provide UciCallId -> try to find the UCI call
                    foreach (var uciCall in m_activeUciCalls)
                    {
                        if (uciCall.SipCallIds.Contains(incomingSipCallInfo.SipCallId))
                        {
                            incomingSipCallInfo.UciCallId = uciCall.UciCallId;
                            m_logger.Trace("SIP Call ID: " + incomingSipCallInfo.SipCallId + " is related to UCI Call ID: " + incomingSipCallInfo.UciCallId);
                            break;
                        }
                    }
                }

                // m_changedUciCallIds holds old-to-new pairs written by HandleCallChangesIdEvent.
                // If "A" was changed to "B", a SIP call still naming "A" drops the stale "A" entry
                // and continues as "B". Only one step of the mapping is applied.
                if (!string.IsNullOrEmpty(incomingSipCallInfo.UciCallId) &&
                        m_changedUciCallIds.ContainsKey(incomingSipCallInfo.UciCallId))
                {
                    var previous = incomingSipCallInfo.UciCallId;
                    var current = m_changedUciCallIds[previous];
                    this.m_logger.LogWithUciCallId(LogLevel.Warn, current, $"Incoming SIP Call {incomingSipCallInfo.SipCallId} refers to UCI Call ID {previous}, that already has changed to {current}.");
                    m_uciCallId2SipCallInfoDictionary.Remove(previous);
                    incomingSipCallInfo.UciCallId = current;
                }

                // When the SIP call is already stored, the stored object is kept and updated. The
                // UCI ID and asserted identity are only overwritten when non-empty.
                // UciCallIdSwitchPhone and AlertInfoHeaderValue are always copied, even when
                // empty.
                if (m_sipCallId2SipCallInfoDictionary.TryGetValue(incomingSipCallInfo.SipCallId, out var prevSipCallInfo))
                {
                    // update info about call
                    if (!string.IsNullOrEmpty(incomingSipCallInfo.UciCallId))
                    {
                        this.m_logger.LogWithUciCallId(LogLevel.Info, incomingSipCallInfo.UciCallId, "Update SIP call with UCI Call ID");
                        prevSipCallInfo.UciCallId = incomingSipCallInfo.UciCallId;
                    }
                    prevSipCallInfo.UciCallIdSwitchPhone = incomingSipCallInfo.UciCallIdSwitchPhone;
                    prevSipCallInfo.AlertInfoHeaderValue = incomingSipCallInfo.AlertInfoHeaderValue;
                    if (!string.IsNullOrEmpty(incomingSipCallInfo.AssertedIdentityHeaderValue))
                    {
                        prevSipCallInfo.AssertedIdentityHeaderValue = incomingSipCallInfo.AssertedIdentityHeaderValue;
                    }
                    // This flag is set on both paths, so it records that the incoming-call event
                    // was seen, whichever handler first stored the call.
                    prevSipCallInfo.ReceivedIncomingSipCallEvent = true;
                }
                else
                {
                    // store new call
                    this.m_logger.Trace($"Store new SIP call: {incomingSipCallInfo}");
                    // The incoming object itself becomes the stored instance. It is added to both
                    // the ID dictionary and the active list, which later removal code keeps in
                    // step.
                    prevSipCallInfo = incomingSipCallInfo;
                    prevSipCallInfo.ReceivedIncomingSipCallEvent = true;
                    m_sipCallId2SipCallInfoDictionary[prevSipCallInfo.SipCallId] = prevSipCallInfo;
                    m_activeSipCalls.Add(prevSipCallInfo);
                }

                {
                    // Both the UCI ID and the switch-phone ID point to the same SIP info. The
                    // switch-phone ID is assigned last, so it decides which UCI call gets updated.
                    // With UciCallId "X" and UciCallIdSwitchPhone "Y", both keys are stored and
                    // call "Y" is updated.
                    var uciCallId = string.Empty;
                    if (!string.IsNullOrEmpty(prevSipCallInfo.UciCallId))
                    {
                        m_uciCallId2SipCallInfoDictionary[prevSipCallInfo.UciCallId] = prevSipCallInfo;
                        uciCallId = prevSipCallInfo.UciCallId;
                    }

                    // Reading the incoming object here is the same as reading prevSipCallInfo,
                    // because the update branch copied UciCallIdSwitchPhone across and the
                    // new-call branch uses the same object.
                    if (!string.IsNullOrEmpty(incomingSipCallInfo.UciCallIdSwitchPhone))
                    {
                        this.m_logger.LogWithUciCallId(LogLevel.Info, incomingSipCallInfo.UciCallIdSwitchPhone, "SIP Call is incoming Call2Go for UCI Call {0}", incomingSipCallInfo.UciCallIdSwitchPhone);
                        m_uciCallId2SipCallInfoDictionary[prevSipCallInfo.UciCallIdSwitchPhone] = prevSipCallInfo;
                        uciCallId = prevSipCallInfo.UciCallIdSwitchPhone;
                    }

                    if (!string.IsNullOrEmpty(uciCallId))
                    {
                        // If the UCI call does not exist yet, nothing is published here.
                        // HandleReceiveCallState later finds the SIP info through
                        // m_uciCallId2SipCallInfoDictionary when it creates the call.
                        if (m_uciCallIdDictionary.TryGetValue(uciCallId, out var uciCallInfo))
                        {
                            // update call info
                            uciCallInfo.SetLocalSipCallId(incomingSipCallInfo.SipCallId, incomingSipCallInfo.AutoAnswer);
                            uciCallInfo.Update(prevSipCallInfo);
                            // The same event parameters go to the client event queue and to the
                            // TAPI link. The null-conditional call skips TAPI when there is no
                            // link.
                            var eventParams = uciCallInfo.GetCallEventParams();
                            this.ServerConnection.EventQueue.Enqueue(new UccCallStateChangedEvent(eventParams));
                            var tapiLink = this.m_serverConnection.m_uccTapiLink;
                            tapiLink?.SendCallStateEvent(eventParams);
                        }
                    }
                }
            }

            // Runs after the lock is released. It passes true unless the SIP call is
            // auto-answered, whereas the state-change handler always passes false.
            this.DetermineRequiredAudioAndRingingState(!incomingSipCallInfo.AutoAnswer);
        }

        /// <summary>
        /// Queues the state change so it is handled one at a time, in order with the other
        /// sequential events. The info object is captured by the closure. Failures while queueing
        /// are logged and not rethrown to the SIP layer.
        /// </summary>
        private void OnSipCallStateChanged(UccSipCallInfo changedSipCallInfo)
        {
            try
            {
                this.EnqueueSequentialEvent(() =>
                {
                    this.HandleOnSipCallStateChanged(changedSipCallInfo);
                }, nameof(this.OnSipCallStateChanged), false);
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Merges a SIP state change into the stored SIP info and forwards it to the linked UCI
        /// call. A disconnected SIP call is dropped from every SIP map and unlinked. A SIP call not
        /// seen before is stored unless it is already disconnected.
        /// </summary>
        private void HandleOnSipCallStateChanged(UccSipCallInfo changedSipCallInfo)
        {
            if (changedSipCallInfo == null)
            {
                return;
            }

            m_logger.Trace("SIP Call ID: {0}, PjSuaCallId: {1}, PjSuaCallState: {2}, PjSuaCallReason: {3}",
                changedSipCallInfo.SipCallId, changedSipCallInfo.PjSuaCallId, changedSipCallInfo.PjSuaCallState, changedSipCallInfo.PjSuaCallReason);

            // A non-zero Asterisk hangup cause is only logged; it does not affect the handling
            // below.
            if (changedSipCallInfo.AsteriskHangupCauseCode != 0)
            {
                m_logger.Info("Asterisk Hangup Code: {0}", changedSipCallInfo.AsteriskHangupCauseCode);
            }

            // The changed UCI call is picked inside the lock, but its event is published after the
            // lock is released.
            UccCallInternal changedCall = null;
            lock (m_activeCallsLock)
            {
                // For each active UCI call in turn, LocalSipCallId is checked before SipCallIds,
                // and the first hit ends the search. A call already linked locally therefore wins
                // over one that only lists the ID.
                if (string.IsNullOrEmpty(changedSipCallInfo.UciCallId))
                {
                    // Existing connection on older server versions (?) don't provide UciCallId for incoming calls
                    foreach (var uciCall in m_activeUciCalls)
                    {
                        if (uciCall.LocalSipCallId == changedSipCallInfo.SipCallId)
                        {
                            changedSipCallInfo.UciCallId = uciCall.UciCallId;
                            m_logger.Trace("SIP Call ID: " + changedSipCallInfo.SipCallId + " is related to UCI Call ID: " + changedSipCallInfo.UciCallId);
                            break;
                        }
                        if (uciCall.SipCallIds.Contains(changedSipCallInfo.SipCallId))
                        {
                            changedSipCallInfo.UciCallId = uciCall.UciCallId;
                            m_logger.Trace("SIP Call ID: " + changedSipCallInfo.SipCallId + " is related to UCI Call ID: " + changedSipCallInfo.UciCallId);
                            break;
                        }
                    }
                }

                // The stored object is updated in place, so the UCI-side maps that point to it see
                // the new state without being rekeyed.
                if (m_sipCallId2SipCallInfoDictionary.TryGetValue(changedSipCallInfo.SipCallId, out var prevSipCallInfo))
                {
                    // update info about call
                    m_logger.Trace("Update SIP Call {0}", prevSipCallInfo.SipCallId);
                    prevSipCallInfo.Update(changedSipCallInfo);

                    if (prevSipCallInfo.Disconnected)
                    {
                        m_logger.Info("SIP call is disconnected -> remove {0}", prevSipCallInfo.SipCallId);

                        // Collect SIP calls to remove
                        var sipCallsToRemove = new List<UccSipCallInfo>();
                        foreach (var sipInfo in m_activeSipCalls)
                        {
                            if (sipInfo.SipCallId == prevSipCallInfo.SipCallId)
                            {
                                sipCallsToRemove.Add(sipInfo);
                            }
                        }
                        // Actual remove SIP calls
                        foreach (var sipCall in sipCallsToRemove)
                        {
                            m_activeSipCalls.Remove(sipCall);
                        }
                        m_sipCallId2SipCallInfoDictionary.Remove(prevSipCallInfo.SipCallId);

                        // The UCI call loses its local SIP ID but takes the final SIP state, and
                        // it is published after the lock so the client sees the disconnect.
                        if (!string.IsNullOrEmpty(prevSipCallInfo.UciCallId))
                        {
                            this.m_uciCallId2SipCallInfoDictionary.Remove(prevSipCallInfo.UciCallId);

                            if (m_uciCallIdDictionary.TryGetValue(prevSipCallInfo.UciCallId, out var uccCall))
                            {
                                uccCall.SetLocalSipCallId(string.Empty, false);
                                uccCall.Update(prevSipCallInfo);
                                changedCall = uccCall;

                                // This only adds a log line for UCI calls still ringing or without
                                // a state. The UCI call itself is kept.
                                if (uccCall.UciCallState == UccCallState.CallStateRinging || uccCall.UciCallState == UccCallState.CallStateNone)
                                {
                                    this.m_logger.LogWithUciCallId(LogLevel.Info, uccCall.UciCallId, "UCI call " + uccCall.UciCallId + " is no longer related to SIP Call " + prevSipCallInfo.SipCallId);
                                }
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(prevSipCallInfo.UciCallId) &&
                        m_uciCallIdDictionary.TryGetValue(prevSipCallInfo.UciCallId, out var uciCallInfo))
                    {
                        uciCallInfo.Update(prevSipCallInfo);
                        changedCall = uciCallInfo;
                    }
                }
                else
                {
                    // store new call
                    if (changedSipCallInfo.Disconnected)
                    {
                        m_logger.Warn("Ignore SIP call {0} since it is already disconnected", changedSipCallInfo.SipCallId);
                        return;
                    }

                    // The SIP call is stored from its first state event. HandleOnIncomingSipCall
                    // later finds this entry and merges the header values into it.
                    m_logger.Trace("Store new SIP call: " + changedSipCallInfo.SipCallId);
                    m_activeSipCalls.Add(changedSipCallInfo);
                    m_sipCallId2SipCallInfoDictionary[changedSipCallInfo.SipCallId] = changedSipCallInfo;
                    if (!string.IsNullOrEmpty(changedSipCallInfo.UciCallId))
                    {
                        this.m_uciCallId2SipCallInfoDictionary[changedSipCallInfo.UciCallId] = changedSipCallInfo;
                    }
                }
            }

            if (changedCall != null)
            {
                var eventParams = changedCall.GetCallEventParams();
                this.ServerConnection.EventQueue.Enqueue(new UccCallStateChangedEvent(eventParams));
                this.m_serverConnection.m_uccTapiLink?.SendCallStateEvent(eventParams);
            }

            this.DetermineRequiredAudioAndRingingState(false);
        }

        /// <summary>
        /// Queued like SIP call state changes, so audio updates keep their order relative to them.
        /// </summary>
        private void OnSipAudioStateChanged(int accountId, string sipCallId, int audioState, bool isUsingSrtp)
        {
            try
            {
                this.EnqueueSequentialEvent(() =>
                {
                    this.HandleOnSipAudioStateChanged(accountId, sipCallId, audioState, isUsingSrtp);
                }, nameof(this.OnSipAudioStateChanged), false);
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Only updates the stored SIP info; unknown SIP Call IDs are ignored and no event is
        /// published. Once IsUsingSrtp is true it stays true: a later report of false does not
        /// clear it.
        /// </summary>
        private void HandleOnSipAudioStateChanged(int accountId, string sipCallId, int audioState, bool isUsingSrtp)
        {
            m_logger.Info("SIP Call ID: {0}, PjSuaAudioState: {1}, Using SRTP: {2}", sipCallId, audioState, isUsingSrtp);
            lock (m_activeCallsLock)
            {
                UccSipCallInfo changedSipCallInfo = null;
                if (m_sipCallId2SipCallInfoDictionary.TryGetValue(sipCallId, out changedSipCallInfo))
                {
                    changedSipCallInfo.PjSuaAudioState = audioState;
                    if (!changedSipCallInfo.IsUsingSrtp)
                    {
                        changedSipCallInfo.IsUsingSrtp = isUsingSrtp;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the user's overall telephony state to one busy-light mode. Nothing happens when the
        /// busylight is not in use.
        /// </summary>
        internal void DetermineRequiredBusyLightState()
        {
            if (!m_busyLightWrapper.UseBusylight)
            {
                return;
            }

            switch (m_serverConnection.OwnTelephonyUserState)
            {
                case UccTelephonyUserState.Ringing:
                    m_logger.Trace("Over all: Ringing");
                    // m_isRinging selects the normal ringing mode. Otherwise the ringing is
                    // shown as the secondary-call variant.
                    m_busyLightWrapper.BusyLightMode = m_isRinging ? UccBusyLightMode.UccBusyLightRinging : UccBusyLightMode.UccBusyLightRingingSecondaryCall;
                    return;
                case UccTelephonyUserState.Active:
                    m_logger.Trace("Over all: In a call");
                    m_busyLightWrapper.BusyLightMode = UccBusyLightMode.UccBusylightBusy;
                    return;
                case UccTelephonyUserState.QueuePause:
                    m_logger.Trace("Over all: In a call");
                    m_busyLightWrapper.BusyLightMode = UccBusyLightMode.UccBusyLightQueuePause;
                    return;
                case UccTelephonyUserState.Available:
                    // An available user shows the DND mode when telephony DND is set, otherwise
                    // the light is off.
                    m_busyLightWrapper.BusyLightMode = m_serverConnection.IsTelephonyDnd ? UccBusyLightMode.UccBusyLightDnd : UccBusyLightMode.UccBusylightOff;
                    return;
                case UccTelephonyUserState.Unavailable:
                // Unavailable and any state not listed above both switch the light off.
                default:
                    m_busyLightWrapper.BusyLightMode = UccBusyLightMode.UccBusylightOff;
                    return;
            }
        }

        #endregion SIP app event handler

        #region Resolve Name

        /// <summary>
        /// Returns at once when no contact resolver is ready. Otherwise the lookup runs on a
        /// thread-pool task, so a caller holding m_activeCallsLock does not wait for it. Errors on
        /// the task are logged with the UCI Call ID.
        /// </summary>
        private void ResolvePeerNameAsync(string uciCallId, string conferenceRoomId, string peerNumber)
        {
            // resolve peer name from contact list / address book
            if (!this.m_serverConnection.ContactResolver.HasReadyResolvers())
            {
                return;
            }

            this.m_logger.LogWithUciCallId(LogLevel.Trace, uciCallId, uciCallId + ", " + peerNumber);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    this.ResolvePeerName(uciCallId, conferenceRoomId, peerNumber);
                }
                catch (Exception ex)
                {
                    this.m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, nameof(this.ResolvePeerName), ex);
                }
            });
        }

        /// <summary>
        /// Looks up the number and, if found, writes the name and avatar path into the UCI call and
        /// into its conference call entry. By the time this runs, the call may be gone or its ID
        /// changed; TryGetValue then finds nothing and that part is skipped.
        /// </summary>
        private void ResolvePeerName(string uciCallId, string conferenceRoomId, string peerNumber)
        {
            var resolved = this.m_serverConnection.ContactResolver.ResolveNumberToName(peerNumber,
                out var resolvedPeerName, out var resolvedContact);
            if (!resolved)
            {
                return;
            }
            
            this.m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Resolve: " + uciCallId + ", " + peerNumber + " -> " + resolvedPeerName);

            try
            {
                lock (m_activeCallsLock)
                {
                    if (!string.IsNullOrEmpty(uciCallId) && m_uciCallIdDictionary.TryGetValue(uciCallId, out var uciCallInfo))
                    {
                        // The avatar path stays empty when a name was resolved without a contact
                        // object.
                        var picturePath = string.Empty;
                        if (resolvedContact != null)
                        {
                            picturePath = resolvedContact.PicturePath;
                        }

                        this.m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Resolved peer name. Update in call: " + uciCallId + ", " + peerNumber + " -> " + resolvedPeerName + ", avatar " + picturePath);
                        uciCallInfo.SetResolvedPeerName(peerNumber, resolvedPeerName, picturePath);

                        var eventParams = uciCallInfo.GetCallEventParams();
                        this.ServerConnection.EventQueue.Enqueue(new UccCallStateChangedEvent(eventParams));
                        this.m_serverConnection.m_uccTapiLink?.SendCallStateEvent(eventParams);
                    }

                    // Both IDs are needed, because conference calls are found by room first and
                    // then by UCI Call ID. The callers in this file pass an empty room ID, so they
                    // skip this step.
                    if (!string.IsNullOrEmpty(uciCallId) && !string.IsNullOrEmpty(conferenceRoomId))
                    {
                        if (this.m_conferenceRoomDictionary.TryGetValue(conferenceRoomId, out var uccConferenceRoomInfo))
                        {
                            if (uccConferenceRoomInfo.DictionaryConfCalls.TryGetValue(uciCallId, out var uccConferenceCallInfo))
                            {
                                uccConferenceCallInfo.SetResolvedPeerName(peerNumber, resolvedPeerName);
                                this.ServerConnection.EventQueue.Enqueue(new UccConferenceCallStateChangedEvent(new UccConferenceCall(uccConferenceCallInfo)));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "", e);
            }
        }

        /// <summary>
        /// Repairs the link from a UCI call to its local SIP call. It first clears a link whose SIP
        /// call is no longer stored. If the call is then unlinked, it searches the active SIP
        /// calls. It takes the lock itself; C# locks are reentrant, so callers already holding
        /// m_activeCallsLock can call it.
        /// </summary>
        private void ValidateLocalSipPhoneCall(UccCallInternal uccCall)
        {
            // validate existing relation UCI <-> SIP call
            lock (m_activeCallsLock)
            {
                if (uccCall.HasLocalSipPhoneCall && !m_sipCallId2SipCallInfoDictionary.ContainsKey(uccCall.LocalSipCallId))
                {
                    // SIP call with local id is missing -> reset relation
                    m_logger.Trace("Reset relation: UCI Call " + uccCall.UciCallId + " -> SIP Call " + uccCall.LocalSipCallId);
                    m_uciCallId2SipCallInfoDictionary.Remove(uccCall.LocalSipCallId);
                    uccCall.SetLocalSipCallId(string.Empty, false);
                }

                // validate unrelated UCI call
                if (!uccCall.HasLocalSipPhoneCall)
                {
                    // First pass: a SIP call whose ID the UCI call lists in SipCallIds. It returns
                    // on the first match.
                    foreach (var sipCall in m_activeSipCalls)
                    {
                        if (uccCall.SipCallIds.Contains(sipCall.SipCallId))
                        {
                            uccCall.SetLocalSipCallId(sipCall.SipCallId, sipCall.AutoAnswer);
                            uccCall.Update(sipCall);
                            m_uciCallId2SipCallInfoDictionary[uccCall.UciCallId] = sipCall;
                            // Writing the UCI ID back onto the SIP info keeps both directions of
                            // the link in step for later handlers.
                            sipCall.UciCallId = uccCall.UciCallId;
                            m_logger.Trace("Assigned relation: UCI Call " + uccCall.UciCallId + " -> SIP Call " + uccCall.LocalSipCallId);
                            return;
                        }
                    }

                    // Second pass, reached only if the first finds nothing: a SIP call already
                    // tagged with this UCI Call ID.
                    foreach (var sipCall in m_activeSipCalls)
                    {
                        if (sipCall.UciCallId == uccCall.UciCallId)
                        {
                            uccCall.SetLocalSipCallId(sipCall.SipCallId, sipCall.AutoAnswer);
                            uccCall.Update(sipCall);
                            m_uciCallId2SipCallInfoDictionary[uccCall.UciCallId] = sipCall;
                            sipCall.UciCallId = uccCall.UciCallId;
                            m_logger.Trace("Assigned relation: UCI Call " + uccCall.UciCallId + " -> SIP Call " + uccCall.LocalSipCallId);
                            return;
                        }
                    }
                }
            }
        }

        #endregion Resolve Name

        #region UCI event handler

        /// <summary>
        /// Entry point for UCI call state events. The event is queued so it is handled in order
        /// with SIP events, and queueing failures are only logged.
        /// </summary>
        public void receiveCallState(Call uciCall)
        {
            try
            {
                this.EnqueueSequentialEvent(() =>
                {
                    this.HandleReceiveCallState(uciCall);
                }, nameof(this.receiveCallState), false);
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Updates or creates the UCI call for a server state event and publishes the result. A
        /// hangup takes one of three paths: keep, remove now, or remove after a delay. Everything
        /// runs under m_activeCallsLock, and exceptions are logged with the call ID.
        /// </summary>
        public void HandleReceiveCallState(Call uciCall)
        {
            string uciCallId = uciCall.getId();
            this.m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, $"UCI call state: {uciCallId}, {uciCall.getState()}");

            try
            {
                lock (m_activeCallsLock)
                {
                    m_uciCallIdDictionary.TryGetValue(uciCallId, out var uccCall);
                    if (uccCall != null)
                    {
                        // existing call -> update
                        uccCall.Update(uciCall, out var peerChanged);
                        // The link is checked again after every update, because SIP calls may have
                        // appeared or vanished since the last UCI event.
                        this.ValidateLocalSipPhoneCall(uccCall);

                        // The redial entry gets the server-provided name only for outgoing calls
                        // whose peer (number or name) changed in this update.
                        if (uccCall.IsCaller && peerChanged && !string.IsNullOrEmpty(uccCall.PeerName))
                        {
                            UpdateRedialListEntry(UccPhoneNumberSource.IsUciCallerId, uccCall.PeerNumber, uccCall.PeerName);
                        }

                        // A busy call where CCBS is possible, and which is not a consultation
                        // call, stays in the active list: only TAPI gets the state and a removal.
                        // RemoveHangupCalls skips it too while those flags hold. A call where
                        // HangupCalled is set is removed at once. Any other hangup is published
                        // and removed later by the timer.
                        if (uccCall.UciCallState == UccCallState.CallStateHangup)
                        {
                            if (uccCall.IsBusyAndCcbsPossible && !uccCall.IsConsultationCall)
                            {
                                this.m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Keep hangup call - CCBS is possible");
                                var eventParams = uccCall.GetCallEventParams();
                                this.m_serverConnection.m_uccTapiLink?.SendCallStateEvent(eventParams);
                                this.m_serverConnection.m_uccTapiLink?.SendCallRemovedEvent(uciCallId);
                            }
                            else if (uccCall.HangupCalled)
                            {
                                this.RemoveHangupCall(uccCall);
                            }
                            else
                            {
                                var eventParams = uccCall.GetCallEventParams();
                                this.ServerConnection.EventQueue.Enqueue(new UccCallStateChangedEvent(eventParams));
                                this.m_serverConnection.m_uccTapiLink?.SendCallStateEvent(eventParams);
                                this.RemoveHangupCallsDelayed();
                            }
                        }
                        else
                        {
                            // While a local SIP call is muted and the UCI call belongs to a
                            // conference room, the microphone is unmuted on every update.
                            if (uccCall.HasLocalSipPhoneCall && uccCall.IsSipCallMuted && !string.IsNullOrEmpty(uccCall.ConferenceRoomId))
                            {
                                this.SetTxMute(uciCallId, false);
                            }

                            this.m_serverConnection.RemoteControlAdapter.AddVideoCallPeer(uccCall.PeerJabberId);

                            var eventParams = uccCall.GetCallEventParams();
                            this.ServerConnection.EventQueue.Enqueue(new UccCallStateChangedEvent(eventParams));
                            this.m_serverConnection.m_uccTapiLink?.SendCallStateEvent(eventParams);

                            // The name is looked up only when the peer changed and no name is
                            // known. Repeated updates with the same peer start no new lookups.
                            if (peerChanged && !uccCall.HasPeerName && !string.IsNullOrEmpty(uccCall.PeerNumberCanonical))
                            {
                                // peer name has changed -> try to resolve peer name
                                ResolvePeerNameAsync(uciCallId, string.Empty, uccCall.PeerNumberCanonical);
                            }
                        }
                    }
                    else 
                    {
                        // new call
                        if (uciCall.getState() == de.cyteren.integration.uci.java.v30.values.CallState.HANGUP)
                        {
                            // ignore new call creation if call state is already "hangup"
                            this.m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Ignore, call is already in state HANGUP, avoid re-creation of removed call in UI");
                            return;
                        }

                        this.m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "New UCI call: " + uciCallId);
                        uccCall = new UccCallInternal(uciCall, m_phoneNumberConverter, SipDeviceNameWithPrefix, m_tapiCallerIdFormat,
                            this.IsHeadlessClient, m_logger.Name);

                        // If the SIP call arrived first, HandleOnIncomingSipCall stored it under
                        // this UCI Call ID and it is linked directly. Otherwise the wider search
                        // in ValidateLocalSipPhoneCall is used.
                        if (m_uciCallId2SipCallInfoDictionary.TryGetValue(uccCall.UciCallId, out var sipCallInfo))
                        {
                            this.m_logger.LogWithUciCallId(LogLevel.Trace, uciCallId, "Update UCI call " + uccCall.UciCallId + " with SIP call parameters " + sipCallInfo.SipCallId);
                            uccCall.SetLocalSipCallId(sipCallInfo.SipCallId, sipCallInfo.AutoAnswer);
                            uccCall.Update(sipCallInfo);
                        }
                        else
                        {
                            this.ValidateLocalSipPhoneCall(uccCall);
                        }

                        if (uccCall.HasLocalSipPhoneCall && uccCall.IsSipCallMuted && !string.IsNullOrEmpty(uccCall.ConferenceRoomId))
                        {
                            this.SetTxMute(uciCallId, false);
                        }

                        // The call is added to the list and the dictionary only after its SIP link
                        // is settled. New calls raise UccNewCallEvent, not a state change.
                        m_activeUciCalls.Add(uccCall);
                        m_uciCallIdDictionary[uciCallId] = uccCall;

                        var eventParams = uccCall.GetCallEventParams();
                        this.ServerConnection.EventQueue.Enqueue(new UccNewCallEvent(eventParams));
                        this.m_serverConnection.m_uccTapiLink?.SendCallStateEvent(eventParams);

                        if (!uccCall.HasPeerName && !string.IsNullOrEmpty(uccCall.PeerNumberCanonical))
                        {
                            // resolve peer name if not known
                            ResolvePeerNameAsync(uciCallId, string.Empty, uccCall.PeerNumberCanonical);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, nameof(this.receiveCallState), e);
            }
        }

        /// <summary>
        /// The timer callback runs on a timer thread, not through the sequential queue. It relies
        /// only on m_activeCallsLock to keep the maps consistent.
        /// </summary>
        private void OnRemoveHangupCallsTimer_Elapsed(Object sender)
        {
            RemoveHangupCalls();
        }

        /// <summary>
        /// Removes every hangup call whose state changed at least 1000 ms ago and that is not being
        /// kept for CCBS. Consultation calls are removed even when CCBS is possible. Matches are
        /// collected before removal because RemoveHangupCall changes m_activeUciCalls.
        /// </summary>
        private void RemoveHangupCalls()
        {
            try
            {
                // Collect in and then remove hangup calls from dictionary because
                // hangup call may be removed independently from Timer
                lock (m_activeCallsLock)
                {
                    List<UccCallInternal> removeUciCalls = null;
                    foreach (var uciCallInfo in m_activeUciCalls)
                    {
                        if (uciCallInfo.UciCallState == UccCallState.CallStateHangup)
                        {
                            if (!uciCallInfo.IsBusyAndCcbsPossible || uciCallInfo.IsConsultationCall)
                            {
                                // Suppose the timer fires 1100 ms after a hangup. A call that
                                // changed state at that hangup is 1100 ms old and is removed. One
                                // that changed 300 ms before the timer fires is kept, and waits
                                // for the next time the timer is scheduled.
                                if (this.HangupCallTrusted(uciCallInfo))
                                {
                                    if (removeUciCalls == null)
                                    {
                                        removeUciCalls = new List<UccCallInternal>();
                                    }
                                    removeUciCalls.Add(uciCallInfo);
                                }
                            }
                        }
                    }

                    if (removeUciCalls == null)
                    {
                        return;
                    }

                    foreach (var uciCall in removeUciCalls)
                    {
                        this.RemoveHangupCall(uciCall);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Tears down one hung-up call: video, remote control, the microphone mute, both call maps,
        /// then state and removal events to the client and TAPI. It is called from the hangup path
        /// and from the timer.
        /// </summary>
        private void RemoveHangupCall(UccCallInternal uccCall)
        {
            if (uccCall == null)
            {
                return;
            }
            var uciCallId = uccCall.UciCallId;

            try
            {
                lock (m_activeCallsLock)
                {
                    // The state is checked again because the call may have left hangup between
                    // being scheduled for removal and this call.
                    if (uccCall.UciCallState != UccCallState.CallStateHangup)
                    {
                        return;
                    }
                    this.RemoveVideoIfRequired(uciCallId, true);

                    this.m_serverConnection.RemoteControlAdapter.DisableRemoteControlByPeer(uccCall.PeerJabberId);

                    this.m_serverConnection.RemoteControlAdapter.RemoveVideoCallPeer(uccCall.PeerJabberId);

                    if (uccCall.HasLocalSipPhoneCall && uccCall.IsSipCallMuted)
                    {
                        this.SetTxMute(uciCallId, false);
                    }

                    
                    this.m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Remove hangup call: " + uccCall.UciCallId);
                    m_activeUciCalls.Remove(uccCall);
                    m_uciCallIdDictionary.Remove(uccCall.UciCallId);

                    var eventParams = uccCall.GetCallEventParams();
                    this.ServerConnection.EventQueue.Enqueue(new UccCallStateChangedEvent(eventParams));
                    this.ServerConnection.EventQueue.Enqueue(new UccCallRemovedEvent(uccCall.UciCallId));
                    this.m_serverConnection.m_uccTapiLink?.SendCallStateEvent(eventParams);
                    this.m_serverConnection.m_uccTapiLink?.SendCallRemovedEvent(uciCallId);

                    // Only calls that belong to a conference room trigger the conference cleanup.
                    if (string.IsNullOrEmpty(uccCall.ConferenceRoomId)) // non conf call
                    {
                        return;
                    }
                    RemoveTrashConferences();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Queued so an ID change is applied in order with the state events that follow it under
        /// the new ID.
        /// </summary>
        public void callChangesIdEvent(CallIdChanges cic)
        {
            try
            {
                this.EnqueueSequentialEvent(() =>
                {
                    this.HandleCallChangesIdEvent(cic);
                }, nameof(this.callChangesIdEvent), false);
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Moves all state from the old UCI Call ID to the new one. That covers the change record,
        /// SIP links, SIP calls, the UCI call entry and the video call ID, followed by an
        /// ID-changed event.
        /// </summary>
        public void HandleCallChangesIdEvent(CallIdChanges cic)
        {
            if (cic == null)
            {
                return;
            }

            try
            {
                var oldId = cic.getOldId();
                var newId = cic.getNewId();

                this.m_logger.LogWithUciCallId(LogLevel.Info, oldId, "UCI Call ID changed: " + oldId + " -> " + newId);

                lock (m_activeCallsLock)
                {
                    // The pair is recorded first, even when the old call is unknown, so a SIP call
                    // that arrives later naming the old ID is redirected by
                    // HandleOnIncomingSipCall.
                    m_changedUciCallIds[oldId] = newId;

                    UccSipCallInfo oldSipCallInfo = null;
                    // The SIP info is moved to the new key and its own UciCallId is updated, so
                    // lookups from either side agree.
                    if (m_uciCallId2SipCallInfoDictionary.TryGetValue(oldId, out oldSipCallInfo))
                    {
                        oldSipCallInfo.UciCallId = newId;
                        m_uciCallId2SipCallInfoDictionary.Remove(oldId);
                        m_uciCallId2SipCallInfoDictionary[newId] = oldSipCallInfo;
                    }

                    // Switch-phone IDs are rewritten too, so those SIP calls keep pointing at the
                    // renamed call.
                    foreach (var sipCallInfo in m_activeSipCalls)
                    {
                        if (sipCallInfo.UciCallId == oldId)
                        {
                            sipCallInfo.UciCallId = newId;
                        }
                        if (sipCallInfo.UciCallIdSwitchPhone == oldId)
                        {
                            sipCallInfo.UciCallIdSwitchPhone = newId;
                        }
                    }

                    UccCallInternal uccCall = null;
                    UccCallInternal existingNewUccCall = null;
                    // An unknown old call stops here, after the SIP side has already been
                    // rewritten, and no ID-changed event is sent.
                    if (!m_uciCallIdDictionary.TryGetValue(oldId, out uccCall) || (uccCall == null))
                    {
                        this.m_logger.LogWithUciCallId(LogLevel.Warn, oldId, "Call with 'old' ID " + oldId + " is unknown / gone, ignore.");
                        return;
                    }

                    // A call already holding the new ID is dropped at once: it bypasses
                    // RemoveHangupCall and its delay, and no state-changed event is sent for it,
                    // only the removal.
                    if (m_uciCallIdDictionary.TryGetValue(newId, out existingNewUccCall))
                    {
                        // remove existing operation call, is replaced with requested call (e.g. alaska start conference)
                        this.m_logger.LogWithUciCallId(LogLevel.Info, newId, "UCI Call " + newId + " is replaced by call " + oldId + " -> remove obsolete call", oldId, newId);

                        // remove existing call from activeCalls without delay
                        this.ServerConnection.EventQueue.Enqueue(new UccCallRemovedEvent(newId));
                        this.m_serverConnection.m_uccTapiLink?.SendCallRemovedEvent(newId);
                        m_activeUciCalls.Remove(existingNewUccCall);
                        m_uciCallIdDictionary.Remove(newId);
                    }

                    // The same call object is kept and only rekeyed, so references held elsewhere
                    // stay valid.
                    uccCall.UciCallId = newId;
                    m_uciCallIdDictionary[newId] = uccCall;
                    m_uciCallIdDictionary.Remove(oldId);

                    // The current video call follows the rename so later video handling still
                    // matches.
                    if (oldId == m_currentVideoCallUciCallId)
                    {
                        this.m_logger.LogWithUciCallId(LogLevel.Info, oldId, "Changed UCI Call ID of video call");
                        m_currentVideoCallUciCallId = newId;
                    }

                    this.ServerConnection.EventQueue.Enqueue(new UccCallIdChangedEvent(oldId, newId));
                    this.m_serverConnection.m_uccTapiLink?.SendCallIdChangedEvent(oldId, newId);
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("callChangesIdEvent", e);
            }
        }

        /// <summary>
        /// Entry point for CCBS call events, queued like the other UCI events.
        /// </summary>
        public void receiveCcbsCallState(CcbsCall cc)
        {
            try
            {
                this.EnqueueSequentialEvent(() =>
                {
                    this.HandleCcbsCallState(cc);
                }, nameof(this.receiveCcbsCallState), false);
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Applies CCBS data to a known UCI call; unknown IDs are ignored. The delayed removal is
        /// then scheduled, so a hangup call kept for CCBS is checked again once its flags may have
        /// changed. The update goes only to the client event queue, not to TAPI.
        /// </summary>
        public void HandleCcbsCallState(CcbsCall cc)
        {
            string uciCallId = cc.getId();
            this.m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, $"CCBS info for UCI Call ID: {uciCallId}, CCBS call state: {cc.getCcbsCallState()}, duration: {cc.getDuration()}");

            try
            {
                lock (m_activeCallsLock)
                {
                    // find uccCall related to ccbs call
                    m_uciCallIdDictionary.TryGetValue(uciCallId, out var uccCall);
                    if (uccCall == null)
                    {
                        return;
                    }

                    uccCall.Update(cc);

                    this.RemoveHangupCallsDelayed();

                    this.ServerConnection.EventQueue.Enqueue(new UccCallStateChangedEvent(uccCall.GetCallEventParams()));
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Runs directly, without queueing, and only logs the state text.
        /// </summary>
        public void receiveCcbsAccountState(de.cyteren.integration.uci.java.v30.values.CcbsAccountState cas)
        {
            this.m_logger.Trace("CCBS Account state: {0}", ((java.lang.Object)cas).toString());
        }

        /// <summary>
        /// Reschedules the one-shot timer for 1100 ms; Timeout.Infinite means it does not repeat.
        /// Each call pushes the firing time back. The 100 ms margin over the 1000 ms threshold lets
        /// a call whose timestamp was set no later than this scheduling qualify when the timer
        /// fires.
        /// </summary>
        private void RemoveHangupCallsDelayed()
        {
            m_removeHangupCallsTimer.Change(1100, Timeout.Infinite);
        }

        /// <summary>
        /// Measures local time since the call's last state change. For example, a change at t=0
        /// gives true when checked at t=1100 ms and false at t=900 ms.
        /// </summary>
        private Boolean HangupCallTrusted(UccCallInternal uccCall)
        {
            if ((DateTime.Now - uccCall.m_stateChangedTimeStamp).TotalMilliseconds >= 1000)
            {
                return true;
            }
            return false;
        }

        #endregion UCI event handler
    }
}
