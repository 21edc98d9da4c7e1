/*
 * Keeps the state of one call as reported by UCI call events and enriched by SIP call information,
 * and exposes it through read-only properties that UccCall is built from. The constructor resets
 * every field in Init and then applies the first Call snapshot through Update(Call). That update
 * copies the caller and called data and maps them to own and peer by direction. It converts
 * numbers through the shared UccPhoneNumberConverter only when they change, and derives a filtered
 * call state for TAPI that lags the raw UCI state until the call becomes trusted.
 * Update(UccSipCallInfo), SetLocalSipCallId, TrustState and the UpdateVideoMediaState overloads
 * add trust, hangup reasons, mute, switch-phone and video data, and several of them end in
 * WriteToLog, which emits a summary only when its text differs from the previous one.
 */
using java.util;
using NLog;
using System;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using System.Text;
using UccSipPhone;
using UccNlog;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// One instance per UCI call; all mutation goes through the Update overloads,
    /// SetLocalSipCallId, TrustState, SetResolvedPeerName and the few property setters.
    /// </summary>
    internal class UccCallInternal
    {
        /// <summary>
        /// UCI may fire call states before the SIP connection was established. Try to work around this here.
        /// </summary>
        private bool m_trustConnectedState;
        private readonly object m_callInfoLock = new object();
        
        private string m_avatarHash;
        /// <summary>
        /// The four caller and called fields hold trimmed UCI values and are refreshed only while
        /// m_isBusyAndCcbsPossible is false, so a busy call with CCBS available keeps its last
        /// caller and called data.
        /// </summary>
        private string m_calledName;
        private string m_calledNumber;
        /// <summary>
        /// Direction flag that decides whether own and peer values are taken from the caller or the
        /// called fields.
        /// </summary>
        private bool m_isCaller;
        private string m_callerName;
        private string m_callerNumber;
        private string m_forwarderName;
        private string m_forwarderNumber;
        /// <summary>
        /// Raw forwarder number passed through StripOwnCountryCodeIfConfigured; cleared to empty
        /// when UCI reports no forwarder number.
        /// </summary>
        private string m_forwarderNumberForDisplay;
        private string m_forwarderNumberWithoutPublicAccessPrefix;
        private string m_forwarderNumberWithoutOwnCountryCode;
        private string m_forwarderNumberCanonical;
        /// <summary>
        /// Copy of whichever converted forwarder form m_tapiPhoneNumberFormat selects.
        /// </summary>
        private string m_forwarderNumberTapi;
        private UccForwardType m_forwardType;
        private string m_ownNumber;
        private string m_ownNumberForDisplay;
        /// <summary>
        /// These own-number forms start empty through their initializers, not Init, and are filled
        /// by ConvertPhoneNumber only when the raw own number changes.
        /// </summary>
        private string m_ownNumberWithoutPublicAccessPrefix = string.Empty;
        private string m_ownNumberWithoutOwnCountryCode = string.Empty;
        private string m_ownNumberCanonical = string.Empty;
        /// <summary>
        /// Copy of the converted own-number form selected by m_tapiPhoneNumberFormat; Init does not
        /// set it, so it stays null until a format case matches.
        /// </summary>
        private string m_ownNumberTapi;
        private string m_ownName = string.Empty;
        /// <summary>
        /// Raw peer number: the called number on outbound calls, the caller number on inbound
        /// calls.
        /// </summary>
        private string m_peerNumber;
        private string m_peerNumberForDisplay;
        private string m_peerNumberWithoutPublicAccessPrefix;
        private string m_peerNumberWithoutOwnCountryCode;
        private string m_peerNumberCanonical;
        /// <summary>
        /// Copy of the converted peer-number form selected by m_tapiPhoneNumberFormat.
        /// </summary>
        private string m_peerNumberTapi;

        /// <summary>
        /// Formatted for Outlook contacts, depending on the converter's HideOwnCountryCode setting
        /// </summary>
        private string m_peerNumberOutlook;

        /// <summary>
        /// Raw peer name from UCI; it is compared with its previous value to decide whether the
        /// peer changed.
        /// </summary>
        private string m_peerName = string.Empty;
        /// <summary>
        /// Keeps the last non-blank asserted identity header from SIP info; the empty default lets
        /// the Contains check in Update(UccSipCallInfo) run before any header arrives.
        /// </summary>
        private string m_assertedIdentity = string.Empty;
        /// <summary>
        /// Result of UccUtils.HasName on the raw peer name; when false, PeerName may fall back to
        /// the resolved name.
        /// </summary>
        private bool m_hasPeerName;
        /// <summary>
        /// Set only by SetResolvedPeerName, and cleared whenever the peer number or peer name
        /// changes so a name found for an earlier peer is not shown.
        /// </summary>
        private string m_resolvedPeerName;
        private string m_resolvedPeerImagePath;
        /// <summary>
        /// Moment the call first reached a connected-like state, back-dated by the duration UCI
        /// reported at that moment.
        /// </summary>
        private DateTime m_connectedTimestamp;

        /// <summary>
        /// Call was in a connected state at least once.
        /// </summary>
        private bool m_wasConnected;
        /// <summary>
        /// Call got a CCBS state at least once.
        /// </summary>
        private bool m_isCcbsCall;
        /// <summary>
        /// True exactly while the CCBS state is CCBS_AVAILABLE; while true, Update(Call) does not
        /// overwrite direction, avatar, Jabber id or caller and called data.
        /// </summary>
        private bool m_isBusyAndCcbsPossible;
        /// <summary>
        /// Converted CCBS state from the last CcbsCall event; Init starts it at CCBS_INACTIVE.
        /// </summary>
        private UccCcbsCallState m_ccbsCallState;
        /// <summary>
        /// Filled from the same PjSuaCallReason value as m_pjSuaCallReason.
        /// </summary>
        private int m_callReason;
        /// <summary>
        /// Hangup cause code taken from SIP call info.
        /// </summary>
        private int m_asteriskCause;
        /// <summary>
        /// Raw pjsua call state from SIP info; a missing value becomes 0.
        /// </summary>
        private int m_pjSuaCallState;
        private int m_pjSuaCallReason;
        private string m_doorlineCamUrl;
        private string m_doorlineDtmfCode;
        /// <summary>
        /// Read from UCI only while a doorline camera URL is present; it keeps its previous value
        /// if that read fails.
        /// </summary>
        private int m_doorlineImageProviderId;
        /// <summary>
        /// Init defaults this to true until the first UCI snapshot sets it.
        /// </summary>
        private bool m_isInternalCall;
        /// <summary>
        /// Overwritten with the UCI id on every Update(Call) and used as the key for call-scoped
        /// log lines.
        /// </summary>
        private string m_uciCallId;
        private string m_referenceCallForConsultation;
        private bool m_isConsultationCall;
        /// <summary>
        /// Overwritten only with non-empty ids, so the last known room id stays after UCI stops
        /// reporting one.
        /// </summary>
        private string m_conferenceRoomId;
        /// <summary>
        /// Contains the conference room ID at least once.
        /// </summary>
        private bool m_isOrWasConferenceCall;
        private bool m_isConferenceAdmin;
        private string m_peerJabberId;
        private bool m_isRecorder;
        /// <summary>
        /// State handed to TAPI; while the call is not trusted it may stay behind the raw state,
        /// for example at Incoming while UCI already says Connected.
        /// </summary>
        private UccCallState m_uciFilteredCallStateForTapi;
        /// <summary>
        /// Converted UCI state exactly as last reported, whether trusted or not.
        /// </summary>
        private UccCallState m_uciCallState;
        /// <summary>
        /// Changes only when the converted UCI state differs from the stored one, not on every
        /// update.
        /// </summary>
        internal DateTime m_stateChangedTimeStamp = DateTime.Now;
        /// <summary>
        /// SIP call IDs reported by UCI for this call
        /// </summary>
        private HashSet<string> m_sipCallIds;
        private string m_localSipDeviceId;
        /// <summary>
        /// Comma-joined, non-empty channel names for the log; left as before when UCI sends no
        /// list.
        /// </summary>
        private string m_channelNamesForTrace;
        /// <summary>
        /// Comma-joined, non-empty peer names for the log; left as before when UCI sends no list.
        /// </summary>
        private string m_phoneNamesForTrace;
        /// <summary>
        /// True when the SIP transmit level is exactly 0.0; can also be set from outside through
        /// IsSipCallMuted.
        /// </summary>
        private bool m_isSipCallMuted;
        /// <summary>
        /// Id of the local SIP call linked to this UCI call; an empty or null value means no local
        /// SIP phone call.
        /// </summary>
        private string m_localSipCallId;
        /// <summary>
        /// Recomputed on each SIP info update rather than kept once set.
        /// </summary>
        private bool m_canAcceptSwitchPhoneCall;
        /// <summary>
        /// Peer video window handle as last reported by SIP info.
        /// </summary>
        private int m_hWndPeerVideo;
        /// <summary>
        /// Peer video width before encoding.
        /// Kept at the last non-zero received value (video may be paused). Zero when no video
        /// state has arrived yet.
        /// </summary>
        private int m_videoWidth;
        /// <summary>
        /// Peer video height before encoding.
        /// Kept at the last non-zero received value (video may be paused). Zero when no video
        /// state has arrived yet.
        /// </summary>
        private int m_videoHeight;
        /// <summary>
        /// True only when SIP info reports both receiving video and received video RTP.
        /// </summary>
        private bool m_receivingVideo;
        /// <summary>
        /// Init sets -1 until a capture device is reported.
        /// </summary>
        private int m_videoCaptureDevice;
        private bool m_transmittingVideo;
        /// <summary>
        /// Changed only by UpdateVideoMediaState(bool), which logs only on transitions.
        /// </summary>
        private bool m_videoNegotiated;
        private List<UccConferenceCallInternal> m_conferenceCalls;
        /// <summary>
        /// Shared converter that produces the display, international, national and canonical forms
        /// of each number.
        /// </summary>
        private UccPhoneNumberConverter m_phoneNumberConverter;
        /// <summary>
        /// Chooses which converted form feeds the TAPI number fields.
        /// </summary>
        private UccPhoneNumberFormat m_tapiPhoneNumberFormat;
        private readonly Logger m_logger;
        /// <summary>
        /// Hash of the last summary text written by WriteToLog; starts at 0.
        /// </summary>
        private int m_lastLogMessageHash;

        /// <summary>
        /// Call active, incoming or pre-call.
        /// </summary>
        /// <param name="uciCall"></param>
        /// <param name="phoneNumberConverter"></param>
        internal UccCallInternal(Call uciCall,
                                 UccPhoneNumberConverter phoneNumberConverter,
                                 string localSipDeviceId,
                                 UccPhoneNumberFormat tapiPhoneNumberFormat,
                                 bool isHeadlessClient,
                                 string loggerName)
        {
            // Must be assigned before the logger because the logger choice depends on it.
            IsHeadlessClient = isHeadlessClient;
            // Headless clients log under the caller-supplied logger name; others log under this
            // class's logger.
            m_logger = IsHeadlessClient ? LogManager.GetLogger(loggerName) : LogManager.GetCurrentClassLogger();
            m_phoneNumberConverter = phoneNumberConverter;
            m_localSipDeviceId = localSipDeviceId;
            m_tapiPhoneNumberFormat = tapiPhoneNumberFormat;

            // Init must run before Update, because Update clears m_sipCallIds and compares numbers
            // with their previous values, which must start empty rather than null.
            Init();

            // The peer-changed flag is not needed for the first snapshot.
            Update(uciCall, out _);
        }

        /// <summary>
        /// Only the CCBS state is taken from this event; the busy flag is true exactly while the
        /// state is CCBS_AVAILABLE.
        /// </summary>
        internal void Update(CcbsCall ccbsCall)
        {
            CcbsCallState callState = ccbsCall.getCcbsCallState();
            // This only changes the CCBS state and busy flag; the next Update(Call) reads the flag
            // to decide whether caller data may be refreshed.
            m_ccbsCallState = UccUtils.ConvertCcbsCallState(callState);
            if (m_ccbsCallState == UccCcbsCallState.CCBS_AVAILABLE)
            {
                m_isBusyAndCcbsPossible = true;
            }
            else
            {
                m_isBusyAndCcbsPossible = false;
            }
        }

        /// <summary>
        /// Applies a full UCI call snapshot. peerChanged is set when the raw peer number or peer
        /// name differs from before the update; any exception is logged and swallowed, and fields
        /// assigned before the exception keep their new values.
        /// </summary>
        internal void Update(Call uciCall, out bool peerChanged)
        {
            peerChanged = false;
            // Taken once at entry so the connected timestamp reflects when this snapshot was
            // processed.
            DateTime ts = DateTime.Now;
            try
            {
                // Previous values snapshot, used both to skip reconverting unchanged numbers and
                // to detect a peer change.
                string prevPeerNumber = m_peerNumber;
                string prevPeerName = m_peerName;
                string prevOwnNumber = m_ownNumber;
                string prevForwarderNumber = m_forwarderNumber;

                // PBX log shows the UCI fires HANGUP before the SIP call was actually established.
                // ==> RINGBACK may no be trusted; use SIP call state to double check it. Assume "connected" when SIP call was established or CallState.CONNECTED is fired later.
                List sipIds = uciCall.getSipCallIds();
                // Example: SIP ids ["a", "", "a", "b"] leave the set as {a, b}; a null list leaves
                // it empty.
                m_sipCallIds.Clear();
                if (sipIds != null)
                {
                    // The list is a Java collection, so it is walked with size and get rather than
                    // foreach.
                    for (int i = 0; i < sipIds.size(); i++)
                    {
                        string sipId = (string)sipIds.get(i);
                        if (!string.IsNullOrEmpty(sipId) && !m_sipCallIds.Contains(sipId))
                        {
                            m_sipCallIds.Add(sipId);
                        }
                    }
                }
                List chNames = uciCall.getChannelNames();
                if (chNames != null)
                {
                    // Reset only when a list arrives. Example: names ["x", "", "y"] become "x, y",
                    // with no leading separator.
                    m_channelNamesForTrace = string.Empty;
                    for (int i = 0; i < chNames.size(); i++)
                    {
                        string chName = (string)chNames.get(i);
                        if (!string.IsNullOrEmpty(chName))
                        {
                            if (string.IsNullOrEmpty(m_channelNamesForTrace))
                            {
                                m_channelNamesForTrace = chName;
                            }
                            else
                            {
                                m_channelNamesForTrace += ", " + chName;
                            }
                        }
                    }
                }
                List phNames = uciCall.getPeerNames();
                if (phNames != null)
                {
                    // Same joining rule as the channel names: empty entries are skipped and the
                    // rest are joined with ", ".
                    m_phoneNamesForTrace = string.Empty;
                    for (int i = 0; i < phNames.size(); i++)
                    {
                        string phName = (string)phNames.get(i);
                        if (!string.IsNullOrEmpty(phName))
                        {
                            if (string.IsNullOrEmpty(m_phoneNamesForTrace))
                            {
                                m_phoneNamesForTrace = phName;
                            }
                            else
                            {
                                m_phoneNamesForTrace += ", " + phName;
                            }
                        }
                    }
                }

                var uciState = UccUtils.ConvertCallState(uciCall.getState());
                // The timestamp and raw state change only on an actual state transition.
                if (uciState != m_uciCallState)
                {
                    m_stateChangedTimeStamp = System.DateTime.Now;
                    m_uciCallState = uciState;
                }

                // Grabbed? The caller does not see "Initiated" and does not hear ringing before grabbing,
                // therefore for called calls we should not trust "Initiated" before "Connected". Same problem in reverse direction for muted lines!
                // The purpose of the filtered state is to make TAPI be quiet (not playing ringing) until
                // the call was actually established for call grabbing, assuming that the call was answered before,
                // and for monitored lines, assuming that the monitored phone was muted before.
                if (!m_trustConnectedState && uciCall.getCalledNumber().Trim().StartsWith("*8"))
                {
                    // Reached when the trimmed called number starts with "*8" and the call is not
                    // yet trusted; from then on the TAPI state follows the raw state.
                    m_logger.Trace("Is grabbed call -> trust states for TAPI");
                    m_trustConnectedState = true;
                }

                // Trusted calls copy the raw state directly; the switch below only applies while
                // trust is still missing.
                if (m_trustConnectedState)
                {
                    m_uciFilteredCallStateForTapi = m_uciCallState;
                }
                else
                {
                    // While untrusted, the states listed first prove a real call, so they grant
                    // trust; Connected needs proof of a SIP leg; all other states pass through
                    // without granting trust.
                    switch (m_uciCallState)
                    {
                        case UccCallState.CallStateParked:
                        case UccCallState.CallStateVoicemailLinked:
                        case UccCallState.CallStateVoicemailMain:
                        case UccCallState.CallStateLoginLogout:
                        case UccCallState.CallStateConsult:
                        case UccCallState.CallStateConferenceConsult:
                        case UccCallState.CallStateConferenceActive:
                        case UccCallState.CallStateConferenceInactive:
                        case UccCallState.CallStateCCBS:
                        case UccCallState.CallStateRinging:
                        case UccCallState.CallStateRingback:
                            m_trustConnectedState = true;
                            m_uciFilteredCallStateForTapi = m_uciCallState;
                            break;

                        case UccCallState.CallStateConnected:
                            // Connected is believed only when a local SIP phone call is linked or
                            // UCI reported at least one SIP call id in this snapshot.
                            if (HasLocalSipPhoneCall || m_sipCallIds.Count > 0)
                            {
                                m_trustConnectedState = true;
                                m_uciFilteredCallStateForTapi = m_uciCallState;
                            }
                            else
                            {
                                m_logger.LogWithUciCallId(LogLevel.Info, UciCallId, "Not linked to SIP calls -> don't trust call state {0}", m_uciCallState);
                                // Seeding happens only from None, so an earlier filtered state
                                // such as Ringing is not replaced.
                                if (m_uciFilteredCallStateForTapi == UccCallState.CallStateNone)
                                {
                                    // To be able to fire a "CONNECTED" event later with Call.Origin = Incoming we need to seed
                                    // the filter-state with "CallStateIncoming" to pretend to TAPI: oldState: "Incoming" -> newState: "Connected"
                                    m_uciFilteredCallStateForTapi = UccCallState.CallStateIncoming;
                                }
                            }
                            break;

                        // Example: Incoming is copied through but trust stays false, so a later
                        // Connected without SIP ids still leaves the TAPI state at Incoming until
                        // SetLocalSipCallId or TrustState is called.
                        default:
                            m_uciFilteredCallStateForTapi = m_uciCallState;
                            break;
                    }
                }

                // While busy with CCBS available, the previous direction and caller and called
                // values are kept instead of being overwritten from this snapshot.
                if (!m_isBusyAndCcbsPossible)
                {
                    m_isCaller = uciCall.isCaller().booleanValue();
                    m_avatarHash = uciCall.getAvatarHash();
                    m_peerJabberId = uciCall.getJabberId();
                    // Names and numbers are trimmed so that comparisons and conversions do not see
                    // stray whitespace.
                    m_calledName = uciCall.getCalledName().Trim();
                    m_calledNumber = uciCall.getCalledNumber().Trim();
                    m_callerName = uciCall.getCallerName().Trim();
                    m_callerNumber = uciCall.getCallerNumber().Trim();
                }

                // The "peer" is always the other end of the call: outbound → called number/name, inbound → caller number/name.
                if (m_isCaller)
                {
                    // Outbound call: our number is the caller, peer is the called one
                    m_ownNumber = m_callerNumber;
                    m_ownName = m_callerName;
                    // Peer is the called party on outbound calls.
                    m_peerNumber = m_calledNumber;
                    m_peerName = m_calledName;
                }
                else
                {
                    // Inbound call: peer is the caller
                    m_ownNumber = m_calledNumber;
                    // On inbound calls the own values come from the called side.
                    m_ownName = m_calledName;
                    m_peerNumber = m_callerNumber;
                    m_peerName = m_callerName;
                }

                // Evaluated on every update, so a peer name that appears later turns off the
                // resolved-name fallback in PeerName.
                m_hasPeerName = UccUtils.HasName(m_peerName);

                // An empty peer number clears every derived form along with the resolved name and
                // image, so no stale lookup survives.
                if (string.IsNullOrEmpty(m_peerNumber))
                {
                    m_peerNumberForDisplay = string.Empty;
                    m_peerNumberWithoutPublicAccessPrefix = string.Empty;
                    m_peerNumberWithoutOwnCountryCode = string.Empty;
                    m_peerNumberCanonical = string.Empty;
                    m_resolvedPeerName = string.Empty;
                    m_resolvedPeerImagePath = string.Empty;
                }
                else if (m_peerNumber != prevPeerNumber)
                {
                    // Conversion runs only when the raw peer number changed from the previous
                    // snapshot, so repeated identical updates reuse the earlier results.
                    m_phoneNumberConverter.ConvertPhoneNumber(m_peerNumber, UccPhoneNumberSource.IsUciCallerId, out m_peerNumberWithoutPublicAccessPrefix, out m_peerNumberWithoutOwnCountryCode, out m_peerNumberCanonical);
                    // The display form is the raw number, with the own country code stripped only
                    // if the converter is configured to do so.
                    m_peerNumberForDisplay = m_phoneNumberConverter.StripOwnCountryCodeIfConfigured(m_peerNumber, UccPhoneNumberSource.IsUciCallerId);

                    // Reset a previously resolved name on new peer number
                    m_resolvedPeerName = string.Empty;
                    m_resolvedPeerImagePath = string.Empty;
                }

                // Recomputed every update from the current forms: the national form when
                // HideOwnCountryCode is set, otherwise the form without the public access prefix.
                m_peerNumberOutlook = m_phoneNumberConverter.HideOwnCountryCode ? m_peerNumberWithoutOwnCountryCode : m_peerNumberWithoutPublicAccessPrefix;

                // Own number follows the same clear-or-convert-on-change rule as the peer number.
                if (string.IsNullOrEmpty(m_ownNumber))
                {
                    m_ownNumberWithoutPublicAccessPrefix = string.Empty;
                    m_ownNumberWithoutOwnCountryCode = string.Empty;
                    m_ownNumberCanonical = string.Empty;
                    m_ownNumberForDisplay = string.Empty;
                }
                else if (m_ownNumber != prevOwnNumber)
                {
                    m_phoneNumberConverter.ConvertPhoneNumber(m_ownNumber, UccPhoneNumberSource.IsUciCallerId, out m_ownNumberWithoutPublicAccessPrefix, out m_ownNumberWithoutOwnCountryCode, out m_ownNumberCanonical);
                    m_ownNumberForDisplay = m_phoneNumberConverter.StripOwnCountryCodeIfConfigured(m_ownNumber, UccPhoneNumberSource.IsUciCallerId);
                }

                // Copies the selected converted forms into the TAPI fields; for a format matching
                // none of the three cases, the TAPI fields keep their prior values.
                switch (m_tapiPhoneNumberFormat)
                {
                    case UccPhoneNumberFormat.PhoneNumberCanonical:
                        m_peerNumberTapi = m_peerNumberCanonical;
                        m_ownNumberTapi = m_ownNumberCanonical;
                        break;

                    case UccPhoneNumberFormat.PhoneNumberInternational:
                        m_peerNumberTapi = m_peerNumberWithoutPublicAccessPrefix;
                        m_ownNumberTapi = m_ownNumberWithoutPublicAccessPrefix;
                        break;

                    case UccPhoneNumberFormat.PhoneNumberNational:
                        m_peerNumberTapi = m_peerNumberWithoutOwnCountryCode;
                        m_ownNumberTapi = m_ownNumberWithoutOwnCountryCode;
                        break;
                }

                // Forwarder data is read on every update, including while busy with CCBS
                // available.
                m_forwarderName = uciCall.getForwarderCallerIdName().Trim();
                m_forwarderNumber = uciCall.getForwarderCallerIdNumber().Trim();
                m_forwardType = UccUtils.ConvertForwardType(uciCall.getForwardType());

                // Forwarder number follows the same clear-or-convert-on-change rule as the peer
                // and own numbers.
                if (string.IsNullOrEmpty(m_forwarderNumber))
                {
                    m_forwarderNumberWithoutPublicAccessPrefix = string.Empty;
                    m_forwarderNumberWithoutOwnCountryCode = string.Empty;
                    m_forwarderNumberCanonical = string.Empty;
                    m_forwarderNumberForDisplay = string.Empty;
                }
                else if (m_forwarderNumber != prevForwarderNumber)
                {
                    m_phoneNumberConverter.ConvertPhoneNumber(m_forwarderNumber, UccPhoneNumberSource.IsUciCallerId, out m_forwarderNumberWithoutPublicAccessPrefix, out m_forwarderNumberWithoutOwnCountryCode, out m_forwarderNumberCanonical);
                    m_forwarderNumberForDisplay = m_phoneNumberConverter.StripOwnCountryCodeIfConfigured(m_forwarderNumber, UccPhoneNumberSource.IsUciCallerId);
                }

                // Same format selection as above, applied to the forwarder number.
                switch (m_tapiPhoneNumberFormat)
                {
                    case UccPhoneNumberFormat.PhoneNumberCanonical:
                        m_forwarderNumberTapi = m_forwarderNumberCanonical;
                        break;

                    case UccPhoneNumberFormat.PhoneNumberInternational:
                        m_forwarderNumberTapi = m_forwarderNumberWithoutPublicAccessPrefix;
                        break;

                    case UccPhoneNumberFormat.PhoneNumberNational:
                        m_forwarderNumberTapi = m_forwarderNumberWithoutOwnCountryCode;
                        break;
                }

                // Doorline URL and DTMF code are replaced on every update, including with whatever
                // empty value UCI sends.
                m_doorlineCamUrl = uciCall.getDoorlineCamUrl();
                m_doorlineDtmfCode = uciCall.getDoorlineDtmfCode();
                if (!string.IsNullOrEmpty(m_doorlineCamUrl))
                {
                    try
                    {
                        // Any exception from the cast or the int conversion is swallowed, leaving
                        // the previous provider id in place.
                        m_doorlineImageProviderId = ((java.lang.Number)uciCall.getDoorlineImageProviderId()).intValue();
                    }
                    catch (Exception) { }
                }

                m_isInternalCall = uciCall.isInternalCall();
                m_uciCallId = uciCall.getId();
                m_referenceCallForConsultation = uciCall.getReferenceOfConsultation();
                m_isConsultationCall = uciCall.isConsultationCall();
                // The room id is read twice: once for the check and once for the assignment.
                if (!string.IsNullOrEmpty(uciCall.getConferenceRoomId()))
                {
                    m_conferenceRoomId = uciCall.getConferenceRoomId();
                }
                // Sticky flag: once a room id has been seen, the call counts as a conference call
                // for its lifetime.
                m_isOrWasConferenceCall = m_isOrWasConferenceCall || !string.IsNullOrEmpty(m_conferenceRoomId);
                m_isConferenceAdmin = uciCall.isConferenceAdmin();
                // Unboxes a Java Boolean.
                m_isRecorder = uciCall.isRecorder().booleanValue();

                // Only the first connected-like state records a timestamp; later transitions never
                // move it.
                if (!m_wasConnected)
                {
                    switch (m_uciCallState)
                    {
                        case UccCallState.CallStateConnected:
                        case UccCallState.CallStateVoicemailMain:
                        case UccCallState.CallStateLoginLogout:
                        case UccCallState.CallStateConferenceActive:
                        case UccCallState.CallStateConsult:
                        case UccCallState.CallStateConferenceConsult:
                        case UccCallState.CallStateConferenceInactive:
                            m_wasConnected = true;
                            m_connectedTimestamp = ts;

                            // When the call has a duration but starts as Connected, we need to calculate when it started
                            // to be able to generate a correct log-entry later.
                            var durationMs = uciCall.getDuration();
                            // Example: if the first snapshot arrives already Connected with a
                            // duration of 30000 ms, the timestamp is moved 30 seconds back to the
                            // real start.
                            if (durationMs > 0L)
                            {
                                var duration = TimeSpan.FromMilliseconds(durationMs);
                                m_connectedTimestamp -= duration;
                            }
                            break;
                    }
                }

                // Sticky: once a CCBS state is seen, IsCcbsCall stays true for the call's
                // lifetime.
                if (uciState == UccCallState.CallStateCCBS)
                {
                    m_isCcbsCall = true;
                }

                // Compares raw values, so a change in either the number or the name counts as a
                // peer change.
                if (prevPeerNumber != m_peerNumber)
                {
                    peerChanged = true;
                }
                if (prevPeerName != m_peerName)
                {
                    peerChanged = true;
                }
                if (peerChanged)
                {
                    // Only the resolved name is cleared here; the resolved image path is cleared
                    // solely by the number checks above.
                    m_resolvedPeerName = string.Empty;
                }

                // Emits the summary, which WriteToLog suppresses if it is identical to the last
                // one.
                WriteToLog();
            }
            catch (Exception e)
            {
                // Logged with an empty message and the exception.
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// We have a link to another SIP session. This could be us calling null when reject is in progress.
        /// </summary>
        /// <param name="sipId"></param>
        internal void SetLocalSipCallId(string sipId, bool autoAnswer)
        {
            // Logged before the check so every link and unlink attempt appears in the trace.
            m_logger.LogWithUciCallId(LogLevel.Info, UciCallId, "UCI Call: {0}, local SIP Call: {1}", m_uciCallId, sipId);

            // Stored even when null or empty, which makes HasLocalSipPhoneCall false again.
            m_localSipCallId = sipId;

            // A non-empty local SIP id proves a real SIP leg, so the filtered state catches up,
            // except for auto-answered calls or calls that are already trusted.
            if (!string.IsNullOrEmpty(sipId) && !m_trustConnectedState && !autoAnswer)
            {
                m_logger.LogWithUciCallId(LogLevel.Info, UciCallId, "Call state {0} -> trust state", m_uciFilteredCallStateForTapi);
                m_uciFilteredCallStateForTapi = m_uciCallState;
                m_trustConnectedState = true;
            }

            WriteToLog();
        }

        internal void Update(UccSipCallInfo sipCallInfo)
        {
            // A null pjsua state is stored as 0.
            m_pjSuaCallState = sipCallInfo.PjSuaCallState.GetValueOrDefault();
            m_pjSuaCallReason = sipCallInfo.PjSuaCallReason;
            m_asteriskCause = sipCallInfo.AsteriskHangupCauseCode;
            // CallReason and PjSuaCallReason hold the same value.
            m_callReason = sipCallInfo.PjSuaCallReason;

            // Blank headers do not erase an identity that was received earlier.
            if (!string.IsNullOrWhiteSpace(sipCallInfo.AssertedIdentityHeaderValue))
            {
                m_assertedIdentity = sipCallInfo.AssertedIdentityHeaderValue;
            }

            // The mute state is taken from the SIP transmit level.
            m_isSipCallMuted = sipCallInfo.TxLevel == 0.0f;

            // Switch-phone accept is possible when SIP info names a switch-phone UCI call, or when
            // the asserted identity contains "call2go: " and the pjsua state and reason equal 3
            // and 180.
            if (!string.IsNullOrEmpty(sipCallInfo.UciCallIdSwitchPhone) ||
                (m_assertedIdentity.Contains("call2go: ") && m_pjSuaCallState == 3 && m_pjSuaCallReason == 180))
            {
                // Recomputed on every SIP info update, so a later update can clear it again.
                m_canAcceptSwitchPhoneCall = true;
            }
            else
            {
                m_canAcceptSwitchPhoneCall = false;
            }
            m_logger.LogWithUciCallId(
                LogLevel.Info,
                UciCallId, 
                "Update UCI call {0} with properties from SIP call {1}. Call reason: {2}, asterisk cause: {3}. Can accept switch phone: {4}",
                UciCallId, 
                sipCallInfo.SipCallId, 
                m_callReason, 
                m_asteriskCause, 
                m_canAcceptSwitchPhoneCall);

            // Receiving counts only when video is both negotiated as received and RTP has actually
            // arrived.
            UpdateVideoMediaState(
                sipCallInfo.PeerVideoWindowHandle,
                sipCallInfo.PeerVideoWidth,
                sipCallInfo.PeerVideoHeight,
                sipCallInfo.ReceivingVideo && sipCallInfo.ReceivedVideoRtp,
                sipCallInfo.VideoCaptureDevice,
                sipCallInfo.TransmittingVideo);

            // The negotiated flag is handled separately so that its log line appears only on
            // change.
            UpdateVideoMediaState(sipCallInfo.VideoNegotiated);

            WriteToLog();
        }

        /// <summary>
        /// Handle, flags and capture device are always overwritten, while width and height are kept
        /// when the new value is 0. Example: 640x480 followed by 0x0 leaves 640x480.
        /// </summary>
        internal void UpdateVideoMediaState(int hWndPeer, int width, int height, bool receivingVideo, int captureDevice, bool transmittingVideo)
        {
            m_hWndPeerVideo = hWndPeer;
            // 0 means "video paused / no media" — keep the last good size.
            if (width != 0) m_videoWidth = width;
            if (height != 0) m_videoHeight = height;
            m_receivingVideo = receivingVideo;
            m_videoCaptureDevice = captureDevice;
            m_transmittingVideo = transmittingVideo;

            // Writes the resulting handle, size, flags and capture device at Info level.
            if (m_receivingVideo || m_transmittingVideo)
            {
                m_logger.LogWithUciCallId(LogLevel.Info, UciCallId,
                    "Peer video window handle: {0}, w: {4}, h: {5}, receiving: {1}, capture device: {2}, transmitting: {3}",
                    m_hWndPeerVideo, m_receivingVideo, m_videoCaptureDevice, m_transmittingVideo, m_videoWidth, m_videoHeight);
            }
            else
            {
                m_logger.LogWithUciCallId(LogLevel.Info, UciCallId, 
                    "Peer video window handle: {0}, w: {4}, h: {5}, receiving: {1}, capture device: {2}, transmitting: {3}", 
                    m_hWndPeerVideo, m_receivingVideo, m_videoCaptureDevice, m_transmittingVideo, m_videoWidth, m_videoHeight);
            }
        }

        internal void UpdateVideoMediaState(bool negotiatedVideoCodec)
        {
            // No-op when unchanged, so repeated SIP info updates do not repeat the log line.
            if (negotiatedVideoCodec == m_videoNegotiated)
            {
                return;
            }
            m_videoNegotiated = negotiatedVideoCodec;
            m_logger.LogWithUciCallId(LogLevel.Info, UciCallId, $"Video negotiated: {m_videoNegotiated}");
        }

        /// <summary>
        /// Write status to log if not written before
        /// </summary>
        private void WriteToLog()
        {
            // Avoids building the summary at all when Info logging is off.
            if (!m_logger.IsInfoEnabled)
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendLine();
            sb.AppendLine("UCI Call ID: " + m_uciCallId);
            // The separate TAPI state is printed only when it is untrusted and differs from the
            // raw state.
            if (m_trustConnectedState || m_uciFilteredCallStateForTapi == m_uciCallState)
            {
                sb.AppendLine($"UCI call state: {m_uciCallState}");
            }
            else
            {
                sb.AppendLine($"UCI call state: {m_uciCallState}, Call state for TAPI: {m_uciFilteredCallStateForTapi}, ");
            }
            sb.AppendLine($"Asterisk cause: {m_asteriskCause}, SIP Call Reason: {m_callReason}");
            sb.AppendLine($"IsCaller: {m_isCaller}, IsInternal: {m_isInternalCall}, Caller number: {m_callerNumber} name: {m_callerName}, Called number: {m_calledNumber} name: {m_calledName}");
            // Forwarding details appear only for forwarded calls.
            if (m_forwardType != UccForwardType.NONE)
            {
                sb.AppendLine($"Forward type: {m_forwardType}, Forwarded by {m_forwarderNumber} / {m_forwarderName}");
            }
            sb.AppendLine("Avatar: " + m_avatarHash);
            sb.AppendLine("JabberId: " + m_peerJabberId);
            sb.AppendLine($"Is monitoring: {m_isRecorder}");
            if (m_isConsultationCall || !string.IsNullOrEmpty(m_referenceCallForConsultation))
            {
                sb.AppendLine($"Is consultation call: {m_isConsultationCall}, Reference: {m_referenceCallForConsultation}");
            }
            if (!string.IsNullOrEmpty(m_conferenceRoomId))
            {
                sb.AppendLine("Conference room: " + m_conferenceRoomId);
            }
            sb.AppendLine("Doorline URL: " + m_doorlineCamUrl + ", Doorline DTMF code: " + m_doorlineDtmfCode);
            sb.AppendLine("Phone names: " + m_phoneNamesForTrace);
            sb.AppendLine("Channels: " + m_channelNamesForTrace);
            sb.AppendLine("Local SIP call: " + m_localSipCallId);
            // The null check guards the set, which Init creates.
            if (m_sipCallIds != null && m_sipCallIds.Count > 0)
            {
                sb.AppendLine("Related SIP Calls:");
                foreach (var sipId in m_sipCallIds)
                {
                    sb.AppendLine("  " + sipId);
                }
            }
            if (m_isSipCallMuted)
            {
                sb.AppendLine("SIP call is muted");
            }

            var m = sb.ToString();
            // Deduplicates by the hash of the whole text. Example: two identical snapshots produce
            // the same text and hash, so only the first is logged.
            var hash = m.GetHashCode();
            if (hash != m_lastLogMessageHash)
            {
                m_lastLogMessageHash = hash;
                m_logger.LogWithUciCallId(LogLevel.Info, UciCallId, m);
            }
        }

        /// <summary>
        /// Resets every field to its initial value; called only from the constructor before the
        /// first Update.
        /// </summary>
        private void Init()
        {
            m_trustConnectedState = false;
            m_conferenceCalls = new List<UccConferenceCallInternal>();
            m_avatarHash = string.Empty;
            m_calledName = string.Empty;
            m_calledNumber = string.Empty;
            m_isCaller = false;
            m_callerName = string.Empty;
            m_callerNumber = string.Empty;
            m_forwarderName = string.Empty;
            m_forwarderNumber = string.Empty;
            m_forwardType = UccForwardType.NONE;
            m_ownNumber = string.Empty;
            m_ownNumberForDisplay = string.Empty;
            m_peerNumber = string.Empty;
            m_peerNumberOutlook = string.Empty;
            m_peerNumberForDisplay = string.Empty;
            m_peerNumberWithoutPublicAccessPrefix = string.Empty;
            m_peerNumberWithoutOwnCountryCode = string.Empty;
            m_peerNumberCanonical = string.Empty;
            m_connectedTimestamp = default(DateTime);
            m_wasConnected = false;
            m_isCcbsCall = false;
            m_isBusyAndCcbsPossible = false;
            m_ccbsCallState = UccCcbsCallState.CCBS_INACTIVE;
            m_callReason = 0;
            m_asteriskCause = 0;
            m_pjSuaCallState = 0;
            m_pjSuaCallReason = 0;
            m_doorlineCamUrl = string.Empty;
            m_doorlineDtmfCode = string.Empty;
            m_doorlineImageProviderId = 0;
            // Calls count as internal until a UCI snapshot says otherwise.
            m_isInternalCall = true;
            m_uciCallId = string.Empty;
            m_conferenceRoomId = string.Empty;
            m_isOrWasConferenceCall = false;
            m_isConferenceAdmin = false;
            m_peerJabberId = string.Empty;
            m_isRecorder = false;
            m_uciFilteredCallStateForTapi = UccCallState.CallStateNone;
            m_uciCallState = UccCallState.CallStateNone;
            m_sipCallIds = new HashSet<string>();
            m_isSipCallMuted = false;
            m_canAcceptSwitchPhoneCall = false;
            m_hWndPeerVideo = 0;
            m_videoWidth = 0;
            m_videoHeight = 0;
            m_receivingVideo = false;
            // -1 marks that no capture device has been reported yet.
            m_videoCaptureDevice = -1;
            m_transmittingVideo = false;
            m_videoNegotiated = false;
            // Cleared here and otherwise changed only through its setter.
            HangupCalled = false;
            m_referenceCallForConsultation = string.Empty;
            m_isConsultationCall = false;
        }
        
        /// <summary>
        /// Localized text for the raw UCI state, not the filtered TAPI state.
        /// </summary>
        internal string FriendlyCallState
        {
            get
            {
                // States without a case, such as CallStateNone, fall through to an empty string.
                switch (m_uciCallState)
                {
                    case UccCallState.CallStateIncoming:
                        return UccUtils.GetString("FriendlyCallStateIncoming");

                    case UccCallState.CallStateRinging:
                        return UccUtils.GetString("FriendlyCallStateRinging");

                    case UccCallState.CallStateOutgoing:
                        return UccUtils.GetString("FriendlyCallStateOutgoing");

                    case UccCallState.CallStateRingback:
                        return UccUtils.GetString("FriendlyCallStateRingback");

                    case UccCallState.CallStateConnected:
                        return UccUtils.GetString("FriendlyCallStateConnected");

                    case UccCallState.CallStateLoginLogout:
                        return UccUtils.GetString("FriendlyCallStateLoginLogout");

                    case UccCallState.CallStateVoicemailMain:
                        return UccUtils.GetString("FriendlyCallStateVoicemailMain");

                    case UccCallState.CallStateVoicemailLinked:
                        return UccUtils.GetString("FriendlyCallStateVoicemailLinked");

                    case UccCallState.CallStateConferenceActive:
                        return UccUtils.GetString("FriendlyCallStateConferenceActive");

                    case UccCallState.CallStateConferenceInactive:
                        return UccUtils.GetString("FriendlyCallStateConferenceInactive");

                    case UccCallState.CallStateParked:
                        return UccUtils.GetString("FriendlyCallStateParked");

                    case UccCallState.CallStateConferenceConsult:
                        return UccUtils.GetString("FriendlyCallStateConferenceConsult");

                    case UccCallState.CallStateConsult:
                        return UccUtils.GetString("FriendlyCallStateConsult");

                    case UccCallState.CallStateCCBS:
                        return UccUtils.GetString("FriendlyCallStateCCBS");

                    case UccCallState.CallStateHangup:
                        return UccUtils.GetString("FriendlyCallStateHangup");
                }

                return string.Empty;
            }
        }

        internal UccCall GetCallEventParams()
        {
            // Builds the event object from this instance.
            var @event = new UccCall(this);
            return @event;
        }

        internal void SetResolvedPeerName(string resolvedPeerNumber, string resolvedPeerName, string resolvedPeerImagePath)
        {
            // The result is ignored unless it was looked up for the current canonical peer number,
            // so a late lookup for a previous peer cannot overwrite the new peer's data.
            if (m_peerNumberCanonical != resolvedPeerNumber)
            {
                return;
            }
            // The resolved name is combined with the raw peer name by UccUtils.CombineNameString.
            m_resolvedPeerName = UccUtils.CombineNameString(m_peerName, resolvedPeerName);
            m_resolvedPeerImagePath = resolvedPeerImagePath;
        }

        /// <summary>
        /// PBX log shows that UCI fires CallState.HANGUP before the SIP connection was actually established.
        /// </summary>
        internal void TrustState()
        {
            // Trust is granted even when the states already match; a log line and state update
            // happen only if the filtered state was behind.
            m_trustConnectedState = true;
            if (m_uciFilteredCallStateForTapi == m_uciCallState)
            {
                return;
            }

            m_logger.LogWithUciCallId(LogLevel.Info, UciCallId, "Old call state {0} -> trust state {1}", m_uciFilteredCallStateForTapi, m_uciCallState);
            m_uciFilteredCallStateForTapi = m_uciCallState;
        }

        /// <summary>
        /// True whenever a non-empty local SIP call id has been set by SetLocalSipCallId.
        /// </summary>
        internal bool HasLocalSipPhoneCall => !string.IsNullOrEmpty(m_localSipCallId);
        internal string LocalSipCallId => m_localSipCallId;
        internal string AvatarHash => m_avatarHash;
        internal bool IsCaller => m_isCaller;
        /// <summary>
        /// Returns the display form of the own number, not the raw UCI value.
        /// </summary>
        internal string OwnNumber => m_ownNumberForDisplay;
        internal string OwnNumberWithoutPublicAccessPrefix => m_ownNumberWithoutPublicAccessPrefix;
        internal string OwnNumberWithoutOwnCountryCode => m_ownNumberWithoutOwnCountryCode;
        internal string OwnNumberCanonical => m_ownNumberCanonical;
        internal string OwnNumberTapi => m_ownNumberTapi;
        internal string OwnName => m_ownName;
        /// <summary>
        /// Returns the display form of the peer number; the raw value is not exposed.
        /// </summary>
        internal string PeerNumber => m_peerNumberForDisplay;
        internal string PeerNumberWithoutPublicAccessPrefix => m_peerNumberWithoutPublicAccessPrefix;
        internal string PeerNumberWithoutOwnCountryCode => m_peerNumberWithoutOwnCountryCode;
        internal string PeerNumberCanonical => m_peerNumberCanonical;
        internal string PeerNumberTapi => m_peerNumberTapi;
        internal string PeerNumberOutlook => m_peerNumberOutlook;
        internal bool HasPeerName => m_hasPeerName;
        /// <summary>
        /// Example: raw name empty, so HasName is false, and resolved name "X" returns "X"; with a
        /// real raw name, the raw name always wins.
        /// </summary>
        internal string PeerName => !m_hasPeerName && !string.IsNullOrEmpty(m_resolvedPeerName) ? m_resolvedPeerName : m_peerName;
        internal string AssertedIdentity => m_assertedIdentity;
        internal string ResolvedPeerImagePath => m_resolvedPeerImagePath;
        internal UccForwardType ForwardType => m_forwardType;
        internal string ForwarderNumber => m_forwarderNumberForDisplay;
        internal string ForwarderNumberTapi => m_forwarderNumberTapi;
        internal string ForwarderNumberWithoutPublicAccessPrefix => m_forwarderNumberWithoutPublicAccessPrefix;
        internal string ForwarderNumberWithoutOwnCountryCode => m_forwarderNumberWithoutOwnCountryCode;
        internal string ForwarderNumberCanonical => m_forwarderNumberCanonical;
        internal string ForwarderName => m_forwarderName;
        internal DateTime ConnectedTimestamp => m_connectedTimestamp;
        internal string DoorlineCamUrl => m_doorlineCamUrl;
        internal string DoorlineDtmfCode => m_doorlineDtmfCode;
        internal int DoorlineImageProviderId => m_doorlineImageProviderId;
        internal bool IsInternalCall => m_isInternalCall;
        /// <summary>
        /// The setter can rename the call, but the next Update(Call) overwrites it with the UCI id.
        /// </summary>
        internal string UciCallId { get { return m_uciCallId; } set { m_uciCallId = value; } }
        internal string ConferenceRoomId => m_conferenceRoomId;
        internal bool IsConferenceAdmin => m_isConferenceAdmin;
        internal bool IsOrWasConferenceCall => m_isOrWasConferenceCall;
        internal string PeerJabberId { get { return m_peerJabberId; } set { m_peerJabberId = value; } }
        internal bool IsRecorder => m_isRecorder;
        internal UccCallState UciFilteredCallStateForTapi => m_uciFilteredCallStateForTapi;
        internal UccCallState UciCallState => m_uciCallState;
        internal bool IsConnectedStateTrusted => m_trustConnectedState;
        /// <summary>
        /// True while UCI says Connected but the call is not yet trusted, which is the case where
        /// the filtered state is held back.
        /// </summary>
        internal bool NeedsReEvaluationOfConnectedState => !m_trustConnectedState && m_uciCallState == UccCallState.CallStateConnected;
        /// <summary>
        /// Returns the live set, which is cleared and refilled on each Update(Call).
        /// </summary>
        internal HashSet<string> SipCallIds => m_sipCallIds;
        internal bool HangupCalled { get; set; }
        internal bool WasConnected => m_wasConnected;
        /// <summary>
        /// Busy -> CCBS
        /// </summary>
        internal bool IsCcbsCall => m_isCcbsCall;
        /// <summary>
        /// call is ccbs but still busy
        /// </summary>
        internal bool IsBusyAndCcbsPossible => m_isBusyAndCcbsPossible;
        internal UccCcbsCallState CcbsCallState => m_ccbsCallState;
        /// <summary>
        /// Gives a hint about the hangup reason.
        /// </summary>
        internal int CallReason => m_callReason;
        /// <summary>
        /// Asterisk "Cause: xx"
        /// </summary>
        internal int AsteriskCause => m_asteriskCause;
        /// <summary>
        /// https://www.pjsip.org/pjsip/docs/html/group__PJSUA__LIB__CALL.htm
        /// </summary>
        internal int PjSuaCallState => m_pjSuaCallState;
        /// <summary>
        /// https://www.pjsip.org/pjsip/docs/html/pjsip_inv_8h.htm#a9d0b33598d4f08af8d49f31117b20f52
        /// </summary>
        internal int PjSuaCallReason => m_pjSuaCallReason;
        internal string ReferenceCallForConsultation => m_referenceCallForConsultation;
        internal bool IsConsultationCall => m_isConsultationCall;
        /// <summary>
        /// A value set here lasts only until the next Update(UccSipCallInfo) recomputes it from the
        /// transmit level.
        /// </summary>
        internal bool IsSipCallMuted { get => m_isSipCallMuted; set => m_isSipCallMuted = value; }
        internal bool CanAcceptSwitchPhone => m_canAcceptSwitchPhoneCall;
        internal bool IsReceivingVideo => m_receivingVideo;
        internal bool IsTransmittingVideo => m_transmittingVideo;
        internal int HWndPeerVideo => m_hWndPeerVideo;
        /// <summary>
        /// Peer video width before encoding. 0 if not known.
        /// </summary>
        internal int PeerVideoWidth => m_videoWidth;
        /// <summary>
        /// Peer video height before encoding. 0 if not known.
        /// </summary>
        internal int PeerVideoHeight => m_videoHeight;
        /// <summary>
        /// A value set here lasts only until the next UpdateVideoMediaState call overwrites it.
        /// </summary>
        internal int VideoCaptureDevice { get => m_videoCaptureDevice; set => m_videoCaptureDevice = value; }
        internal bool VideoNegotiated => m_videoNegotiated;
        /// <summary>
        /// Fixed at construction, where it also picks the logger.
        /// </summary>
        internal bool IsHeadlessClient { get; }
    }
}
