/*
 * Turns call-list and CDR notifications from the UCI server into client events on
 * ServerConnection.EventQueue, keeps the redial list in a UTF-8 XML file in the "App" settings
 * directory, and runs call-control requests such as dialling, accepting, hanging up, holding,
 * resuming and parking. Most internal entry points only queue their Do* counterpart with
 * EnqueueSequentialAction, so the work runs later, one action after another, and any result the
 * Do* method returns is dropped. The Do* methods copy m_callRequests into a local, clean the dial
 * string, usually clear the way with HoldOrDisconnectPrimaryCall, and then call the UCI or SIP
 * client, logging exceptions instead of throwing them. The active UCI call list, the call-id
 * dictionaries and the longest-ringing SIP call fields are read and changed inside
 * m_activeCallsLock, while the redial list is locked on the list object itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using de.cyteren.integration.uci.java.v30.messages;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using NLog;
using UccNlog;
using UccSettingsUtils;
using UccSipPhone;

namespace UccAPI
{
    public partial class UccPhoneClient : UccSequentialActionProcessor, UciCallEvents, UciVoicemailListEvents, UciConferenceCallEvents,
        UciCallListEvents, UciCdrDataEvents, UciGroupEvents, UciFaxListEvents, UciFaxEvents, UciPhoneEvents,
        UciCcbsCallEvents, UciMonitorListEvents
    {
        #region Public

        #region UciCdrDataEvents

        /// <summary>
        /// Copies every id that is neither null nor empty into a java.util.LinkedList for the UCI
        /// API. For example, ["a", "", null, "b"] becomes a two-entry list. Server errors are
        /// logged and not rethrown, so the caller cannot tell whether the delete worked.
        /// </summary>
        private void DoDeleteCallListEntries(List<string> cdrIds)
        {
            if (cdrIds == null) return;

            // With no call-list request object there is nothing to send the delete to, so the
            // method returns quietly.
            if (m_callListRequests == null) return;

            // Build list
            var listCdrIds = new java.util.LinkedList();
            foreach (var id in cdrIds)
            {
                if (string.IsNullOrEmpty(id)) continue;
                listCdrIds.add(id);
            }
            // If every id was null or empty, the server is not called at all.
            if (listCdrIds.size() == 0) return;

            // Call API
            try
            {
                m_callListRequests.deleteCallListEntries(listCdrIds);
            }
            catch (Exception e)
            {
                m_logger.ErrorException("DeleteCdr", e);
            }
        }

        /// <summary>
        /// Wraps the UCI entry with the group-name dictionary and the number converter, then queues
        /// a change event whose flag is false. updatedCallListEntry below does the same with true,
        /// so the flag is the only thing that tells a new entry from an updated one.
        /// </summary>
        public void newCallListEntry(CallListEntry cle)
        {
            var newCallListEntry = new UccCallListEntry(cle, m_groupNameDictionary, PhoneNumberConverter);
            m_logger.Info($"New call list entry: {newCallListEntry}");
            ServerConnection.EventQueue.Enqueue(new UccCdrListChangedEvent(newCallListEntry, false));
        }

        public void updatedCallListEntry(CallListEntry cle)
        {
            var updatedCallListEntry = new UccCallListEntry(cle, m_groupNameDictionary, PhoneNumberConverter);
            m_logger.Info($"Updated call list entry: {updatedCallListEntry}");
            ServerConnection.EventQueue.Enqueue(new UccCdrListChangedEvent(updatedCallListEntry, true));
        }

        /// <summary>
        /// Receives the ids of deleted entries as a Java list and casts each element to string.
        /// Null and empty ids are dropped.
        /// </summary>
        public void deletedCallListEntries(java.util.List deletedCallListEntries)
        {
            if (deletedCallListEntries == null) return;

            var cdrIds = new List<string>();
            for (var i = 0; i < deletedCallListEntries.size(); i++)
            {
                var id = (string) deletedCallListEntries.get(i);
                if (string.IsNullOrEmpty(id)) continue;
                cdrIds.Add(id);
            }

            // The event is queued even when every id was filtered out, so consumers can receive an
            // empty id list.
            ServerConnection.EventQueue.Enqueue(new UccCdrListChangedEvent(cdrIds));
        }

        /// <summary>
        /// Fax CDRs are ignored completely. For every other CDR, the fields are read only so they
        /// can be traced when m_logCdr is set. A UccCdrListChangedEvent with no arguments is
        /// queued, plus a monitor-list event when the CDR says monitor data is available.
        /// </summary>
        public void callCdrEvent(CdrDataInfo cdi)
        {
            try
            {
                // booleanValue() unboxes a Java Boolean. Any exception here or in the field reads
                // below jumps to the catch, so no event is queued for that CDR.
                if (cdi.isFaxAvailable().booleanValue()) return;
                var id = cdi.getId().ToString();
                var cdrCallResult = cdi.getCdrCallResult();
                var callbackNumber = cdi.getCallbackNumber();
                var callerCallerId = cdi.getCallerCallerId();
                var calledCallerId = cdi.getCalledCallerId();
                // The start time arrives as epoch milliseconds. It is wrapped in a java.util.Date
                // before UccUtils applies its conversion, and it is used only in the trace line.
                var startTime = UccUtils.ConvertUciTimestampWithAdjustment(new java.util.Date(cdi.getStartTime().longValue()));
                if (m_logCdr)
                {
                    m_logger.Trace("New CDR with ID {0}, result {1}, startTime {2}, callback number: {3}, caller: {4}, called: {5}",
                        id, cdrCallResult, startTime, callbackNumber, callerCallerId, calledCallerId);
                }
                // The event carries no entry data, so listeners get only the signal that the CDR
                // list changed.
                ServerConnection.EventQueue.Enqueue(new UccCdrListChangedEvent());
                // Monitor list
                if (cdi.isMonitorAvailable().booleanValue())
                {
                    ServerConnection.EventQueue.Enqueue(new UccMonitorListChangedEvent());
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        public void callCdrUpdatedEvent(CdrUpdateType cut, CdrDataInfo cdi)
        {
        }

        #endregion

        #region Redial

        /// <summary>
        /// Writes the in-memory redial list to redialList.xml. Any failure, such as a missing
        /// directory or an IO error, is logged, and the old file may be left in place or partly
        /// written.
        /// </summary>
        public void SaveRedialList()
        {
            try
            {
                var path = Path.Combine(UccSettingsLoader.GetSettingsDirectory("App"), "redialList.xml");
                var redialListStore = new RedialListStore();
                redialListStore.RedialListEntries = new List<RedialListStoreEntry>();

                XmlSerializer xmlSerializer;
                // The lock is held only while each entry is copied into a RedialListStoreEntry.
                // Serializing and writing the file happen after it is released, so the disk write
                // does not block other users of m_redialList.
                lock (m_redialList)
                {
                    foreach (var redialListEntry in m_redialList)
                    {
                        redialListStore.RedialListEntries.Add(new RedialListStoreEntry(redialListEntry));
                    }
                }

                xmlSerializer = new XmlSerializer(typeof(RedialListStore));

                // The append argument is false, so the file is truncated and fully rewritten each
                // time.
                using (TextWriter tw = new StreamWriter(path, false, Encoding.UTF8))
                {
                    xmlSerializer.Serialize(tw, redialListStore);
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("Save redial list", e);
            }
        }

        /// <summary>
        /// Replaces the in-memory redial list with the contents of redialList.xml. A missing file,
        /// a null store or a null entry list leaves the current list untouched.
        /// </summary>
        public void LoadRedialList()
        {
            try
            {
                var path = Path.Combine(UccSettingsLoader.GetSettingsDirectory("App"), "redialList.xml");
                if (m_logCdr)
                {
                    m_logger.Info("Load redial list file {0}", path);
                }

                if (!File.Exists(path))
                {
                    if (m_logCdr)
                    {
                        m_logger.Info("No redial list file {0}", path);
                    }

                    return;
                }

                // Deserialize
                RedialListStore redialListStore = null;
                var xmlSerializer = new XmlSerializer(typeof(RedialListStore));
                using (TextReader tr = new StreamReader(path, Encoding.UTF8))
                {
                    // Malformed XML makes Deserialize throw, and the catch below logs it. Clearing
                    // the list only happens after a successful read, so a bad file does not empty
                    // the existing list.
                    redialListStore = (RedialListStore) xmlSerializer.Deserialize(tr);
                }
                
                if (redialListStore == null) return;
                if (redialListStore.RedialListEntries == null) return;
                // The list and m_redialNumbersMap are cleared and refilled under one lock, so
                // other threads never see a half-rebuilt list. Each entry goes through
                // AddRedialListEntry so the list and the map are rebuilt together.
                lock (m_redialList)
                {
                    m_redialList.Clear();
                    m_redialNumbersMap.Clear();

                    foreach (var redialListEntry in redialListStore.RedialListEntries)
                    {
                        AddRedialListEntry(redialListEntry.PhoneNumber, redialListEntry.Name, false, false);
                    }
                }

            }
            catch (Exception e)
            {
                m_logger.ErrorException("Load redial list", e);
            }
        }

        #endregion Redial

        #endregion

        #region Call records internal helpers

        /// <summary>
        /// Asks the server for the ids of its current calls and fetches the state of each one
        /// separately. Each state obtained is fed to HandleReceiveCallState under
        /// m_activeCallsLock.
        /// </summary>
        private void GetRunningCalls()
        {
            m_logger.Trace("");
            // Copying the field into a local means the null check and every later call use the
            // same request object, even if the field is replaced meanwhile.
            UciCallRequests callRequests = m_callRequests;
            if (callRequests == null) return;

            try
            {
                var callIds = callRequests.getCallIds();
                if (callIds == null) return;
                for (var i = 0; i < callIds.size(); i++)
                {
                    var callId = (string) callIds.get(i);
                    if (callId == null) continue;

                    de.cyteren.integration.uci.java.v30.types.Call call = null;
                    // A failure for a single call id is logged and only that id is skipped. A
                    // failure in getCallIds reaches the outer catch and ends the whole scan.
                    try
                    {
                        call = callRequests.getCallState(callId);
                    }
                    catch (Exception eCallState)
                    {
                        m_logger.ErrorException("getCallState", eCallState);
                    }

                    if (call == null) continue;
                    lock (m_activeCallsLock)
                    {
                        m_logger.LogWithUciCallId(LogLevel.Info, callId, $"Add existing call {call}");
                        HandleReceiveCallState(call);
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("GetRunningCalls", e);
            }
        }

        /// <summary>
        /// Builds a new UccCall for each active call inside the lock, so the caller can use the
        /// returned list without holding m_activeCallsLock.
        /// </summary>
        internal List<UccCall> GetActiveCalls()
        {
            var calls = new List<UccCall>();
            lock (m_activeCallsLock)
            {
                foreach (var call in m_activeUciCalls)
                {
                    calls.Add(new UccCall(call));
                }
            }

            return calls;
        }

        internal UccCall GetCallState(string uciCallId)
        {
            UccCallInternal call;
            // An unknown id yields an empty UccCall rather than null, so callers need no null
            // check.
            if (!m_uciCallIdDictionary.TryGetValue(uciCallId, out call)) return new UccCall();
            return new UccCall(call);
        }

        /// <summary>
        /// Returns a snapshot of the active call ids taken under the lock. Later changes to the
        /// active calls do not affect the returned list.
        /// </summary>
        internal List<string> GetCallIds()
        {
            var callIds = new List<string>();
            lock (m_activeCallsLock)
            {
                foreach (var uciCall in m_activeUciCalls)
                {
                    callIds.Add(uciCall.UciCallId);
                }
            }

            return callIds;
        }

        #endregion

        #region API Call calls DoCall_XXX() which in turn call API functions

        #region Calling - initiating a new call

        /// <summary>
        /// When async is true, the call is only queued and requestedUciCallId is returned at once,
        /// before dialling; that value can be null or empty and can differ from the id the server
        /// later assigns. When async is false, DoPlaceCallEx runs on the caller's thread and the
        /// server's id is returned.
        /// </summary>
        internal string PlaceCallEx(string phoneNumber, string phoneId, UccPhoneNumberSource phoneNumberSource, bool async, string requestedUciCallId)
        {
            if (async)
            {
                EnqueueSequentialAction(() =>
                {
                    DoPlaceCallEx(phoneNumber, phoneId, phoneNumberSource, requestedUciCallId);
                }, "PlaceCallEx");
            }
            else
            {
                return DoPlaceCallEx(phoneNumber, phoneId, phoneNumberSource, requestedUciCallId);
            }

            return requestedUciCallId;
        }

        /// <summary>
        /// Returns an empty string when there is no request object, when the destination cleans to
        /// empty, or when HoldOrDisconnectPrimaryCall fails. Otherwise it returns whatever
        /// placeCallWithPhone returns, which stays empty if that call throws.
        /// </summary>
        private string DoPlaceCallEx(string phoneNumber, string phoneId, UccPhoneNumberSource phoneNumberSource, string requestedUciCallId)
        {
            m_logger.Trace("phone number: {0}, phone: {1}, source: {2}", phoneNumber, phoneId, phoneNumberSource);

            var destination = m_phoneNumberConverter.CleanAndFixDialstring(phoneNumber, phoneNumberSource);
            var result = string.Empty;

            var callRequests = m_callRequests;
            if (callRequests == null) return result;
            if (string.IsNullOrEmpty(destination))
            {
                return result;
            }

            if (!HoldOrDisconnectPrimaryCall(string.Empty))
            {
                return result;
            }

            // The cleaned destination is added to the redial list before dialling, so it is
            // recorded even if placeCallWithPhone then throws.
            AddRedialListEntry(destination, string.Empty, true, false);

            try
            {
                // "Default" is used only in the log text. The possibly empty phoneId is passed to
                // the server unchanged.
                var newPhoneText = string.IsNullOrEmpty(phoneId) ? "Default" : phoneId;
                m_logger.Info("PlaceCallWithPhone(" + phoneNumber + " converted to -> " + destination + " using phone " + newPhoneText + ")");
                NotifyUiWhenPlacingCallUsingIPhone(phoneId);
                result = callRequests.placeCallWithPhone(destination, phoneId, requestedUciCallId);
                // A different id from the server is only logged as a warning. The caller still
                // receives the server's id.
                if (!string.IsNullOrEmpty(requestedUciCallId) && result != requestedUciCallId)
                {
                    m_logger.Warn("Requested call id: " + requestedUciCallId + ", result: " + result);
                }
                else
                {
                    m_logger.Trace("Requested call id: " + requestedUciCallId + ", result: " + result);
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("PlaceCallWithPhone", e);
            }

            return result;
        }

        /// <summary>
        /// When no phone is given, this falls back to PrimaryPhoneId. The id is lower-cased before
        /// the substring test, so the match ignores case. On a match, a warning event is queued for
        /// the UI and dialling still goes ahead.
        /// </summary>
        internal void NotifyUiWhenPlacingCallUsingIPhone(string phoneId)
        {
            var realPhoneId = !string.IsNullOrEmpty(phoneId) ? phoneId : PrimaryPhoneId;
            if (string.IsNullOrEmpty(realPhoneId)) return;
            if (!realPhoneId.ToLower().Contains(".sfipho")) return;

            m_logger.Trace("Triggering call, primary phone is iPhone");
            ServerConnection.EventQueue.Enqueue(new UccGenericErrorEvent(
                UccServerConnection.UccWarningClick2DialUsingIPhone, 
                string.Empty, 
                "MessageWarningClick2DialForIPhone"));
        }

        /// <summary>
        /// Always returns an empty string, because the consultation call is only queued and its
        /// result is dropped.
        /// </summary>
        internal string PlaceConsultationCallEx(string destination, string uciCallId, UccPhoneNumberSource phoneNumberSource)
        {
            EnqueueSequentialAction(() =>
            {
                DoPlaceConsultationCallEx(destination, uciCallId, phoneNumberSource);
            }, "PlaceConsultationCallEx");

            return string.Empty;
        }

        /// <summary>
        /// Unlike the plain dial paths, this neither calls HoldOrDisconnectPrimaryCall nor adds a
        /// redial entry. The cleaned destination is passed on with two empty strings and the
        /// existing call's id.
        /// </summary>
        private string DoPlaceConsultationCallEx(string destination, string uciCallId, UccPhoneNumberSource phoneNumberSource)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, $"Phone number: {destination}, uci call id: {uciCallId}, source: {phoneNumberSource}");

            var destinationToUse = m_phoneNumberConverter.CleanAndFixDialstring(destination, phoneNumberSource);
            var result = string.Empty;

            var callRequests = m_callRequests;
            if (callRequests == null) return result;
            if (string.IsNullOrEmpty(destinationToUse))
            {
                return result;
            }

            m_logger.Info("DoPlaceConsultationCallWithPhone(" + destination + " converted to -> " + destinationToUse + " for UCI call " + uciCallId + ")");
            result = DoPlaceConsultationCallWithPhone(destinationToUse, string.Empty, string.Empty, uciCallId);
            return result;
        }

        /// <summary>
        /// Creates a GUID when no call id is given, so the caller gets an id before the queued dial
        /// runs. That id is returned whether or not dialling later succeeds.
        /// </summary>
        internal string PlaceCallWithPhone(string calledAddress, string phoneId, string callId)
        {
            if (string.IsNullOrEmpty(callId))
            {
                callId = Guid.NewGuid().ToString();
            }

            EnqueueSequentialAction(() =>
            {
                DoPlaceCallWithPhone(calledAddress, phoneId, callId);
            }, "PlaceCallWithPhone");

            return callId;
        }

        /// <summary>
        /// Follows the same guard order as DoPlaceCallEx: request object, then a non-empty cleaned
        /// destination, then HoldOrDisconnectPrimaryCall. Here the number source is always unknown,
        /// no redial entry is added and the returned id is not compared.
        /// </summary>
        private string DoPlaceCallWithPhone(string calledAddress, string phoneId, string callId)
        {
            m_logger.Info("{0}, phone {1}", calledAddress, phoneId);

            var destination = m_phoneNumberConverter.CleanAndFixDialstring(calledAddress, UccPhoneNumberSource.IsFromUnknownSource);
            var result = string.Empty;

            var callRequests = m_callRequests;
            if (callRequests == null) return result;
            if (string.IsNullOrEmpty(destination))
            {
                return result;
            }


            if (!HoldOrDisconnectPrimaryCall(string.Empty))
            {
                return result;
            }

            try
            {
                var phoneText = string.IsNullOrEmpty(phoneId) ? "Default" : phoneId;
                m_logger.Info("PlaceCallWithPhone(" + calledAddress + " converted to -> " + destination + " phone using phone  " + phoneText + ")");
                NotifyUiWhenPlacingCallUsingIPhone(phoneId);
                result = callRequests.placeCallWithPhone(destination, phoneId, callId);
            }
            catch (Exception e)
            {
                m_logger.ErrorException("PlaceCallWithPhone", e);
            }

            return result;
        }

        /// <summary>
        /// Like PlaceCallWithPhone, this supplies a GUID when uciCallId is empty and returns it
        /// immediately.
        /// </summary>
        internal string PlaceCallWithNumber(string calledAddress, string originatingNumber, string uciCallId)
        {
            if (string.IsNullOrEmpty(uciCallId))
            {
                uciCallId = Guid.NewGuid().ToString();
            }

            EnqueueSequentialAction(() =>
            {
                DoPlaceCallWithNumber(calledAddress, originatingNumber, uciCallId);
            }, "PlaceCallWithNumber");

            return uciCallId;
        }

        /// <summary>
        /// Dials using an own originating number instead of a phone device. An empty originating
        /// number aborts the call, and that check comes only after the destination has been
        /// cleaned.
        /// </summary>
        private string DoPlaceCallWithNumber(string calledAddress, string originatingNumber, string uciCallId)
        {
            m_logger.Info("{0}, own number {1}", calledAddress, originatingNumber);

            var destination = m_phoneNumberConverter.CleanAndFixDialstring(calledAddress, UccPhoneNumberSource.IsFromUnknownSource);
            var result = string.Empty;

            var callRequests = m_callRequests;
            if (callRequests == null) return result;
            if (string.IsNullOrEmpty(destination))
            {
                return result;
            }
            if (string.IsNullOrEmpty(originatingNumber))
            {
                return result;
            }

            if (!HoldOrDisconnectPrimaryCall(string.Empty))
            {
                return result;
            }

            try
            {
                m_logger.Info("PlaceCallWithNumber(" + calledAddress + " -> converted to " + destination + " using own number " + originatingNumber + ")");
                result = callRequests.placeCallWithNumber(destination, originatingNumber, uciCallId);
            }
            catch (Exception e)
            {
                m_logger.ErrorException(@"placeCallWithNumber", e);
            }

            return result;
        }

        #endregion

        #region SIP Call Handling

        /// <summary>
        /// Queues DoAcceptLongestRingingSipCall so the accept runs in order with the other call
        /// actions.
        /// </summary>
        internal void AcceptLongestRingingSipCall()
        {
            EnqueueSequentialAction(() =>
            {
                DoAcceptLongestRingingSipCall();
            }, "DoAcceptLongestRingingSipCall");
        }

        /// <summary>
        /// A pjsua call id of -1 or an empty SIP call id means no call is ringing. The call must be
        /// found in m_sipCallId2SipCallInfoDictionary and not yet accepted. Ringing stops before
        /// the accept, and the call is marked Accepted so a repeated request is ignored. Unlike
        /// DoAcceptCall, the primary call is not put on hold first.
        /// </summary>
        private void DoAcceptLongestRingingSipCall()
        {
            m_logger.Info("");

            lock (m_activeCallsLock)
            {
                // We accept the SIP call with the longest ringing time
                if (m_longestRingingPjSuaCallId == -1) return;
                if (string.IsNullOrEmpty(m_longestRingingSipCallId)) return;

                UccSipCallInfo sipCallInfo;
                if (!m_sipCallId2SipCallInfoDictionary.TryGetValue(m_longestRingingSipCallId, out sipCallInfo))
                    return;
                if (sipCallInfo.Accepted)
                {
                    m_logger.Trace("Call " + m_longestRingingSipCallId + " has already been accepted.");
                    return;
                }

                StopRinging();
                m_logger.Info($"Accept oldest SIP Call {m_longestRingingSipCallId}, pjsua call id {m_longestRingingPjSuaCallId}, pjsua account id {m_longestRingingAccountId}");
                m_sipClient.AcceptCall(m_longestRingingAccountId, m_longestRingingPjSuaCallId);
                sipCallInfo.Accepted = true;
                DetermineRequiredAudioAndRingingState(false);
            }
        }

        /// <summary>
        /// Only the pjsua call id is checked before rejecting. The call is hung up with SIP status
        /// 486, and nothing in this method stops the local ringing.
        /// </summary>
        private void DoRejectLongestRingingSipCall()
        {
            m_logger.Info("");

            lock (m_activeCallsLock)
            {
                // We reject the SIP call with the longest ringing time
                if (m_longestRingingPjSuaCallId == -1) return;

                m_logger.Info($"Reject oldest SIP Call {m_longestRingingSipCallId}, pjsua call id {m_longestRingingPjSuaCallId}, pjsua account id {m_longestRingingAccountId}");
                m_sipClient.HangupCall(m_longestRingingAccountId, m_longestRingingPjSuaCallId, 486); // 486 Busy here
            }
        }

        #endregion // SIP Call Handling

        internal void AcceptCall(string uciCallId)
        {
            EnqueueSequentialAction(() =>
            {
                DoAcceptCall(uciCallId);
            }, "AcceptCall");
        }

        /// <summary>
        /// Accepts the local SIP leg that belongs to a UCI call. The UCI call and its SIP info are
        /// looked up under the lock, while the hold, the accept and the audio update run outside
        /// it. A call with no local SIP leg is only warned about, and the method then returns when
        /// no SIP info is found.
        /// </summary>
        private void DoAcceptCall(string uciCallId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, uciCallId ?? "");
            if (m_sipClient == null) return;

            try
            {
                // The soft phone is switched to primary only when both settings are on and it is
                // not already the primary phone.
                if (m_connectionSettings.SelectSoftPhoneOnAcceptingCall && m_connectionSettings.UseSoftPhone && m_primaryPhone != SipDeviceNameWithPrefix)
                {
                    // Important - set the phone, otherwise "resume" or "partnerHangUp" will cause "hangup+makeCall" because phone is not yet selected(!)
                    SetPrimaryPhoneId(SipDeviceNameWithPrefix);
                }

                UccSipCallInfo info = null;
                lock (m_activeCallsLock)
                {
                    UccCallInternal call;
                    if (!m_uciCallIdDictionary.TryGetValue(uciCallId, out call))
                    {
                        m_logger.LogWithUciCallId(LogLevel.Warn, uciCallId, " Unknown UCI call ID -> AcceptCall not possible");
                        return;
                    }

                    if (!call.HasLocalSipPhoneCall)
                    {
                        m_logger.LogWithUciCallId(LogLevel.Warn, uciCallId, "UCI call is not ringing on local SIP device -> AcceptCall not possible");
                    }

                    m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Related SIP call " + call.LocalSipCallId);
                    m_sipCallId2SipCallInfoDictionary.TryGetValue(call.LocalSipCallId, out info);
                }

                if (info == null)
                {
                    m_logger.LogWithUciCallId(LogLevel.Warn, uciCallId, "SIP call not found -> cannot accept call");
                    return;
                }
                if (info.Accepted)
                {
                    m_logger.LogWithUciCallId(LogLevel.Warn, uciCallId, $"The call with UCI Call Id {uciCallId}, SIP Call ID {info.SipCallId}, PjSuaCallId {info.PjSuaCallId} has already been accepted.");
                    return;
                }

                // The id of the call being accepted is passed in, and any failure here cancels the
                // accept.
                if (!HoldOrDisconnectPrimaryCall(uciCallId))
                {
                    m_logger.LogWithUciCallId(LogLevel.Error, uciCallId, "HoldOrDisconnectPrimaryCall not successful -> AcceptCall not possible");
                    return;
                }

                try
                {
                    StopRinging();
                    m_logger.Info($"Accept SIP call {info.SipCallId}, PjSuaCallId {info.PjSuaCallId}");
                    m_sipClient.AcceptCall(info.PjSuaAccId, info.PjSuaCallId);
                    // Marking the call Accepted makes a second accept request for the same call
                    // return early.
                    info.Accepted = true;

                    DetermineRequiredAudioAndRingingState(false);
                }
                catch (Exception e)
                {
                    m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "AcceptCall", e);
                }
            }
            catch (Exception)
            {
                // Don't trace this, thread might just be closed
            }
        }

        /// <summary>
        /// Queues DoHangupPrimaryCall with the extra true argument of EnqueueSequentialAction.
        /// </summary>
        internal void HangupPrimaryCall()
        {
            EnqueueSequentialAction(() =>
            {
                DoHangupPrimaryCall();
            }, "DoHangupPrimaryCall", true);
        }

        /// <summary>
        /// A confirmed SIP call takes priority: if one exists, it is hung up and the UCI calls are
        /// left alone. Otherwise the active UCI calls are scanned for the listed states, and the
        /// call is hung up only if exactly one matches. For example, one Connected call plus one
        /// Consult call is ambiguous, so nothing is hung up. Calls in other states are ignored.
        /// </summary>
        private void DoHangupPrimaryCall()
        {
            m_logger.Info("");
            lock (m_activeCallsLock)
            {
                // SIP calls are hung up up first
                if (DoHangupConnectedSipCall())
                {
                    return;
                }

                var uciCallId = string.Empty;
                foreach (var uciCall in m_activeUciCalls)
                {
                    switch (uciCall.UciCallState)
                    {
                        case UccCallState.CallStateOutgoing:
                        case UccCallState.CallStateRingback:
                        case UccCallState.CallStateConnected:
                        case UccCallState.CallStateConferenceActive:
                        case UccCallState.CallStateLoginLogout:
                        case UccCallState.CallStateVoicemailMain:
                        case UccCallState.CallStateConsult:
                        case UccCallState.CallStateConferenceConsult:
                            if (!string.IsNullOrEmpty(uciCallId))
                            {
                                m_logger.Info("Ambiguous: more than one connected call.");
                                return; // Ambiguous: more than one connected call
                            }
                            uciCallId = uciCall.UciCallId;
                            break;
                    }
                }
                if (string.IsNullOrEmpty(uciCallId))
                {
                    return;
                }

                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, $"-> hang up call {uciCallId}");
                // DoHangupCall takes m_activeCallsLock again. A C# lock can be re-entered by the
                // thread that already holds it, so this nested lock does not block.
                DoHangupCall(uciCallId);
            }
        }

        /// <returns>False, if no Sip call exist, otherwise true</returns>
        private bool DoHangupConnectedSipCall()
        {
            // Counts the SIP calls in the confirmed state and keeps the first one found. With two
            // or more, only the first is hung up and a warning is logged. The method returns false
            // only when no call is confirmed, even if other SIP calls exist.
            lock (m_activeCallsLock)
            {
                var accountId = -1;
                var pjSuaCallId = -1;
                string sipCallId = string.Empty;

                var cctr = 0;
                foreach (var info in m_activeSipCalls)
                {
                    if (info.PjSuaCallState == (int)UccSipCallState.PJSIP_INV_STATE_CONFIRMED)
                    {
                        cctr++;
                        if (cctr <= 1)
                        {
                            accountId = info.PjSuaAccId;
                            pjSuaCallId = info.PjSuaCallId;
                            sipCallId = info.SipCallId;
                        }
                    }
                }

                if (cctr == 0) return false;
                if (cctr > 1)
                {
                    m_logger.Warn("Unexpected: More than one connected SIP call ({0}) - ambiguous hookon", cctr);
                }

                m_logger.Info($"Hangup SIP Call {sipCallId}, pjsua call id {pjSuaCallId}, pjsua account id {accountId}");
                m_sipClient.HangupCall(accountId, pjSuaCallId, 0);
            }

            return true;
        }

        internal void HangupCall(string uciCallId)
        {
            EnqueueSequentialAction(() =>
            {
                DoHangupCall(uciCallId);
            }, "HangupCall", true);
        }

        /// <summary>
        /// When the call has a local SIP leg, its pjsua ids and ringing flag are recorded first. A
        /// second hangup for the same call takes the early path: it fakes the hangup and hangs up
        /// that leg with 486 if it is ringing, or 0 otherwise. Otherwise the video is removed and
        /// the method picks one of four branches: drop an available CCBS, cancel an active CCBS,
        /// fake the hangup locally, or ask the server to hang up and set HangupCalled.
        /// </summary>
        private void DoHangupCall(string uciCallId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, uciCallId ?? "");
            if (string.IsNullOrEmpty(uciCallId))
                return;

            var requests = m_callRequests;

            var sipCallId = -1;
            var pjSalAccountId = -1;
            var isOutgoing = false;
            var isRinging = false;

            try
            {
                UccCallInternal call = null;
                lock (m_activeCallsLock)
                {
                    if (m_uciCallIdDictionary.TryGetValue(uciCallId, out call))
                    {
                        UccSipCallInfo info;
                        if (call.HasLocalSipPhoneCall && m_uciCallId2SipCallInfoDictionary.TryGetValue(uciCallId, out info))
                        {
                            sipCallId = info.PjSuaCallId;
                            pjSalAccountId = info.PjSuaAccId;
                            isOutgoing = true;
                            isRinging = info.Ringing;
                        }

                        if (call.HangupCalled)
                        {
                            m_logger.LogWithUciCallId(LogLevel.Warn, uciCallId, "Hangup has already been called for this call.");
                            // Just to be sure, fake hangup
                            FakeReceivedHangup(uciCallId);

                            if (isOutgoing)
                            {
                                // Hang-up any PjSauCalls associated with this UCI Call ID to release the UCI Call ID
                                m_sipClient.HangupCall(pjSalAccountId, sipCallId, isRinging ? 486 : 0);
                            }
                            return;
                        }
                    }
                    else
                    {
                        m_logger.LogWithUciCallId(LogLevel.Warn, uciCallId, "HangupCall for unknown call id");
                    }
                }

                RemoveVideoIfRequired(uciCallId, true);

                if (call != null && call.CcbsCallState == UccCcbsCallState.CCBS_AVAILABLE)
                {
                    m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "removeAvailableCcbs(" + uciCallId + ") -> remove availble ccbs (busy condition, user could request CCBBS)");
                    if (m_ccbsCallRequests != null) m_ccbsCallRequests.removeAvailableCcbs(call.UciCallId);
                }
                else if (call != null && call.CcbsCallState == UccCcbsCallState.CCBS_ACTIVE)
                {
                    m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "ccbs(" + uciCallId + ") -> remove active ccbs (CCBS call is waiting for next re-try)");
                    m_ccbsCallRequests.ccbs(uciCallId);
                }
                else if (requests == null || call == null || call?.UciCallState == UccCallState.CallStateHangup || call?.HangupCalled == true)
                {
                    m_logger.LogWithUciCallId(LogLevel.Warn, uciCallId, "FakeReceivedHangup(" + uciCallId + ")");
                    FakeReceivedHangup(uciCallId);
                }
                else
                {
                    m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "hangupCall(" + uciCallId + ")");
                    if (requests != null) requests.hangupCall(uciCallId);
                    // Setting HangupCalled makes a repeated request for this call take the early
                    // path above instead of calling hangupCall again.
                    call.HangupCalled = true;
                }

            }
            catch (Exception e)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "HangupCall", e);
                // If the hangup fails, a fake hangup is still delivered locally.
                FakeReceivedHangup(uciCallId);
            }
        }

        internal void Hold(string uciCallId)
        {
            EnqueueSequentialAction(() =>
            {
                DoHold(uciCallId);
            }, "Hold");
        }

        /// <summary>
        /// Video is removed before the server is asked to hold the call. Unlike resume, hold does
        /// not check the call id or touch other calls first.
        /// </summary>
        private void DoHold(string uciCallId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, uciCallId ?? "");

            var requests = m_callRequests;
            if (requests == null) return;

            try
            {
                RemoveVideoIfRequired(uciCallId, false);

                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Hold(" + uciCallId + ")");
                requests.hold(uciCallId);
            }
            catch (Exception e)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "Hold", e);
            }
        }

        internal void Resume(string uciCallId, string phoneId)
        {
            EnqueueSequentialAction(() =>
            {
                DoResume(uciCallId, phoneId);
            }, "Resume");
        }

        /// <summary>
        /// Clears the way with HoldOrDisconnectPrimaryCall, passing the id of the call being
        /// resumed, before asking the server to resume it on phoneId. If resume throws, the call is
        /// ended locally with a fake hangup.
        /// </summary>
        private void DoResume(string uciCallId, string phoneId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Resume " + uciCallId + ", phone " + phoneId);

            var requests = m_callRequests;
            if (requests == null) return;

            if (string.IsNullOrEmpty(uciCallId))
                return;

            if (!HoldOrDisconnectPrimaryCall(uciCallId))
            {
                return;
            }

            try
            {
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Resume(" + uciCallId + ", " + phoneId + ")");
                requests.resume(uciCallId, phoneId);
            }
            catch (Exception e)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "Resume", e);
                FakeReceivedHangup(uciCallId);
            }
        }

        internal void ParkAndOrbit(string uciCallId, string parkAndOrbitNumber, string phoneId)
        {
            EnqueueSequentialAction(() =>
            {
                DoParkAndOrbit(uciCallId, parkAndOrbitNumber, phoneId);
            }, "ParkAndOrbit");
        }
        /// <summary>
        /// Both the call id and the park number must be non-empty, while phoneId is passed through
        /// even when it is empty. Video is removed before parking, and errors are only logged.
        /// </summary>
        private void DoParkAndOrbit(string uciCallId, string parkAndOrbitNumber, string phoneId)
        {
            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "ParkAndOrbit " + uciCallId + " with number " + parkAndOrbitNumber + " on phone " + phoneId);

            var requests = m_callRequests;
            if (requests == null) return;

            if (string.IsNullOrEmpty(uciCallId))
                return;

            if (string.IsNullOrEmpty(parkAndOrbitNumber))
                return;

            try
            {
                RemoveVideoIfRequired(uciCallId, false);

                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "ParkAndOrbit(" + uciCallId + ", " + parkAndOrbitNumber + ", " + phoneId + ")");
                requests.parkAndOrbit(uciCallId, parkAndOrbitNumber, phoneId);
            }
            catch (Exception e)
            {
                m_logger.LogExceptionWithUciCallId(LogLevel.Error, uciCallId, "ParkAndOrbit", e);
            }
        }

        /// <summary>
        /// Queues the digits so they are played through DoPlayDtmfIntoActiveCall, in order with the
        /// other call actions.
        /// </summary>
        internal void PlayDtmfIntoActiveCall(string dtmfDigits)
        {
            EnqueueSequentialAction(() =>
            {
                DoPlayDtmfIntoActiveCall(dtmfDigits);
            }, "PlayDtmfIntoActiveCall");
        }

        #endregion
    }
}
