/*
 * Defines the event payloads of the UccAPI as data-contract classes, each deriving from
 * UccEventBase and pairing its data with a fixed event type and a filter category. All
 * constructors are internal except the function key state event's, so instances are built inside
 * the assembly and then carried through DataContract serialization under the names set in each
 * attribute. Most constructors only store their arguments. The TLS event decodes a bit mask into a
 * flag list and a message list. The list-change events fill different optional members depending
 * on which overload is called, and members the chosen overload skips keep their default of null or
 * false.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// Carries a TLS state report for the server connection: the certificate text, the host text
    /// and the raw mask, plus two lists the constructor derives from the mask.
    /// </summary>
    [DataContract(Name = "UccTlsStateChangedEvent")]
    public class UccTlsStateChangedEvent : UccEventBase
    {
        /// <summary>
        /// Decodes tlsState one bit at a time, lowest bit first, so TlsStateFlags and
        /// TlsErrorMessages come out in ascending flag order. Both lists are created before the
        /// loop, so an instance made by this constructor never has them null.
        /// </summary>
        internal UccTlsStateChangedEvent(
            string certInfo,
            string hostInfo,
            uint tlsState)
        {
            CertificateInfo = certInfo;
            HostInfo = hostInfo;
            TlsState = tlsState;

            TlsStateFlags = new List<UccTlsState>();
            TlsErrorMessages = new List<string>();

            // The bound allows 16 bits, but the break below ends the loop right after the 1024 bit
            // (bit 10) is handled, so only bits 0 through 10 are read. Example: tlsState 2048 has
            // only bit 11 set, so nothing is added and the result is the single success flag.
            for (int bitShift = 0; bitShift < 16; bitShift++)
            {
                // Single-bit mask for this pass; bitShift 3 gives 8.
                uint flag = ((uint)1 << bitShift);

                // Example: tlsState 5 passes this test only for flags 1 and 4, which puts two
                // entries in each list, in that order.
                if ((tlsState & flag) != 0u)
                {
                    try
                    {
                        // The bit value is cast straight to the enum, so each entry in
                        // TlsStateFlags carries the bit's numeric value. A bit with no named
                        // member still produces an enum value and reaches the default case below.
                        UccTlsState tlsStateFlag = (UccTlsState)((int)flag);
                        // The flag is added before its message is looked up. If the lookup throws,
                        // the empty catch keeps the flag but drops its message, and indexes in the
                        // two lists then stop corresponding.
                        TlsStateFlags.Add(tlsStateFlag);

                        // Each named flag maps to a text fetched from UccUtils.GetString, using a
                        // key spelled like the member's name, so the message list holds one text
                        // per matched bit.
                        switch (tlsStateFlag)
                        {
                            case UccTlsState.PJ_SSL_CERT_EISSUER_NOT_FOUND:
                            TlsErrorMessages.Add(UccUtils.GetString("PJ_SSL_CERT_EISSUER_NOT_FOUND"));
                                break;
                            case UccTlsState.PJ_SSL_CERT_EUNTRUSTED:
                            TlsErrorMessages.Add(UccUtils.GetString("PJ_SSL_CERT_EUNTRUSTED"));
                                break;
                            case UccTlsState.PJ_SSL_CERT_EVALIDITY_PERIOD:
                            TlsErrorMessages.Add(UccUtils.GetString("PJ_SSL_CERT_EVALIDITY_PERIOD"));
                                break;
                            case UccTlsState.PJ_SSL_CERT_EINVALID_FORMAT:
                            TlsErrorMessages.Add(UccUtils.GetString("PJ_SSL_CERT_EINVALID_FORMAT"));
                                break;
                            case UccTlsState.PJ_SSL_CERT_EINVALID_PURPOSE:
                            TlsErrorMessages.Add(UccUtils.GetString("PJ_SSL_CERT_EINVALID_PURPOSE"));
                                break;
                            case UccTlsState.PJ_SSL_CERT_EISSUER_MISMATCH:
                            TlsErrorMessages.Add(UccUtils.GetString("PJ_SSL_CERT_EISSUER_MISMATCH"));
                                break;
                            case UccTlsState.PJ_SSL_CERT_ECRL_FAILURE:
                            TlsErrorMessages.Add(UccUtils.GetString("PJ_SSL_CERT_ECRL_FAILURE"));
                                break;
                            case UccTlsState.PJ_SSL_CERT_EREVOKED:
                            TlsErrorMessages.Add(UccUtils.GetString("PJ_SSL_CERT_EREVOKED"));
                                break;
                            case UccTlsState.PJ_SSL_CERT_ECHAIN_TOO_LONG:
                            TlsErrorMessages.Add(UccUtils.GetString("PJ_SSL_CERT_ECHAIN_TOO_LONG"));
                                break;
                            case UccTlsState.PJ_SSL_CERT_EIDENTITY_NOT_MATCH:
                            TlsErrorMessages.Add(UccUtils.GetString("PJ_SSL_CERT_EIDENTITY_NOT_MATCH"));
                                break;
                            // Any value without its own case, including the explicit unknown
                            // member, gets the generic unknown-error text.
                            case UccTlsState.PJ_SSL_CERT_EUNKNOWN:
                            default:
                                TlsErrorMessages.Add(UccUtils.GetString("PJ_SSL_CERT_EUNKNOWN"));
                                break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // This check sits after the bit test, so the 1024 bit itself is still decoded
                // before the loop stops.
                if (flag == 1024u)
                {
                    break;
                }
            }

            // no flag found means no error
            if (TlsStateFlags.Count == 0)
            {
                // Only the flag list receives the success marker; TlsErrorMessages stays empty.
                // Example: tlsState 0 yields flags [success] and no messages.
                TlsStateFlags.Add(UccTlsState.PJ_SSL_CERT_ESUCCESS);
            }
        }

        /// <summary>
        /// The certificate and host text are stored exactly as passed and never parsed.
        /// </summary>
        [DataMember()]
        public string CertificateInfo { get; set; }
        [DataMember()]
        public string HostInfo { get; set; }
        /// <summary>
        /// The undecoded mask is kept next to the lists, so bits above 1024 that the loop skips can
        /// still be read here.
        /// </summary>
        [DataMember()]
        public uint TlsState { get; set; }

        /// <summary>
        /// This list is filled only by the constructor's loop. Setting it later does not change
        /// TlsState or the message list, and setting those does not change it either.
        /// </summary>
        [DataMember()]
        public List<UccTlsState> TlsStateFlags { get; set; }
        [DataMember()]
        public List<string> TlsErrorMessages { get; set; }

        /// <summary>
        /// The getter returns a constant and the setter does nothing, so each class serializes a
        /// fixed type. Any value assigned to it, from code or from deserialization, is discarded.
        /// EventType and EventFilter follow this same pattern in every class here.
        /// </summary>
        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccTlsStateChangedEvent; } set { } }
        /// <summary>
        /// TLS reports fall under the server connection filter, not a TLS-specific one.
        /// </summary>
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccServerConnectionEvents; } set { } }
    }



    /// <summary>
    /// Announces a new call by carrying its UccCall as passed, under the call events filter.
    /// </summary>
    [DataContract(Name = "UccNewCallEvent")]
    public class UccNewCallEvent : UccEventBase
    {
        internal UccNewCallEvent(UccCall callEventParams)
        {
            CallEventParams = callEventParams;
        }

        [DataMember()]
        public UccCall CallEventParams { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccNewCallEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccCallEvents; } set { } }
    }

    /// <summary>
    /// Has the same payload type as the new-call event. A receiver can tell a first appearance from
    /// a later state change only through EventType.
    /// </summary>
    [DataContract(Name = "UccCallStateChangedEvent")]
    public class UccCallStateChangedEvent : UccEventBase
    {
        internal UccCallStateChangedEvent(UccCall callEventParams)
        {
            CallEventParams = callEventParams;
        }

        [DataMember()]
        public UccCall CallEventParams { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccCallStateChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccCallEvents; } set { } }
    }

    /// <summary>
    /// Reports a mouse button action in a call's video window. Apart from the call, its data are
    /// public fields rather than properties, and DataMember serializes them the same way.
    /// </summary>
    [DataContract(Name = "UccCallVideoWindowMouseButtonEvent")]
    public class UccCallVideoWindowMouseButtonEvent : UccEventBase
    {
        /// <summary>
        /// The button number is stored as supplied, and no range is checked.
        /// </summary>
        [DataMember()] public int ButtonIndex;
        [DataMember()] public bool ButtonDown;
        /// <summary>
        /// The local pair (MouseX, MouseY) and the remote pair are kept separately and are never
        /// converted into each other here.
        /// </summary>
        [DataMember()] public int MouseX;
        [DataMember()] public int MouseY;
        [DataMember()] public int RemoteX;
        [DataMember()] public int RemoteY;

        /// <summary>
        /// Parameter order differs from assignment order, since buttonDown comes second but is
        /// assigned last. Callers must follow the signature: call, button, down, x, y, remote x,
        /// remote y.
        /// </summary>
        internal UccCallVideoWindowMouseButtonEvent(UccCall callEventParams, int buttonIndex, bool buttonDown, int x, int y, int remoteX, int remoteY)
        {
            CallEventParams = callEventParams;
            ButtonIndex = buttonIndex;
            MouseX = x;
            MouseY = y;
            RemoteX = remoteX;
            RemoteY = remoteY;
            ButtonDown = buttonDown;
        }

        [DataMember()]
        public UccCall CallEventParams { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccCallVideoWindowMouseButtonEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccCallEvents; } set { } }
    }

    /// <summary>
    /// Identifies the removed call only by its id string, without the call object.
    /// </summary>
    [DataContract(Name = "UccCallRemovedEvent")]
    public class UccCallRemovedEvent : UccEventBase
    {
        internal UccCallRemovedEvent(string callId)
        {
            CallId = callId;
        }

        [DataMember()]
        public string CallId { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccCallRemovedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccCallEvents; } set { } }
    }

    /// <summary>
    /// Carries both the previous id and the current id for one call; nothing here checks that they
    /// differ.
    /// </summary>
    [DataContract(Name = "UccCallIdChangedEvent")]
    public class UccCallIdChangedEvent : UccEventBase
    {
        internal UccCallIdChangedEvent(string oldCallId, string newCallId)
        {
            OldCallId = oldCallId;
            NewCallId = newCallId;
        }

        [DataMember()]
        public string OldCallId { get; set; }

        [DataMember()]
        public string NewCallId { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccCallIdChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccCallEvents; } set { } }
    }

    /// <summary>
    /// This event and the three conference-call events below all carry a UccConferenceCall under
    /// the conference filter, so only EventType tells them apart.
    /// </summary>
    [DataContract(Name = "UccNewConferenceEvent")]
    public class UccNewConferenceEvent : UccEventBase
    {
        internal UccNewConferenceEvent(UccConferenceCall conferenceEventParams)
        {
            ConferenceEventParams = conferenceEventParams;
        }

        [DataMember()]
        public UccConferenceCall ConferenceEventParams { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccNewConferenceEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccConferenceEvents; } set { } }
    }

    /// <summary>
    /// A removed conference is reported by room id alone, while the conference-call removal below
    /// carries both a call id and a room id.
    /// </summary>
    [DataContract(Name = "UccConferenceRemovedEvent")]
    public class UccConferenceRemovedEvent : UccEventBase
    {
        internal UccConferenceRemovedEvent(string roomId)
        {
            RoomId = roomId;
        }

        [DataMember()]
        public string RoomId { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccConferenceRemovedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccConferenceEvents; } set { } }
    }

    [DataContract(Name = "UccNewConferenceCallEvent")]
    public class UccNewConferenceCallEvent : UccEventBase
    {
        internal UccNewConferenceCallEvent(UccConferenceCall conferenceEventParams)
        {
            ConferenceEventParams = conferenceEventParams;
        }

        [DataMember()]
        public UccConferenceCall ConferenceEventParams { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccNewConferenceCallEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccConferenceEvents; } set { } }
    }

    [DataContract(Name = "UccConferenceCallStateChangedEvent")]
    public class UccConferenceCallStateChangedEvent : UccEventBase
    {
        internal UccConferenceCallStateChangedEvent(UccConferenceCall conferenceEventParams)
        {
            ConferenceEventParams = conferenceEventParams;
        }

        [DataMember()]
        public UccConferenceCall ConferenceEventParams { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccConferenceCallStateChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccConferenceEvents; } set { } }
    }

    [DataContract(Name = "UccConferenceCallRemovedEvent")]
    public class UccConferenceCallRemovedEvent : UccEventBase
    {
        /// <summary>
        /// Takes the call id first and the room id second. Both are plain strings, so swapped
        /// arguments would still compile.
        /// </summary>
        internal UccConferenceCallRemovedEvent(string callId, string roomId)
        {
            CallId = callId;
            RoomId = roomId;
        }

        [DataMember()]
        public string CallId { get; set; }

        [DataMember()]
        public string RoomId { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccConferenceCallRemovedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccConferenceEvents; } set { } }
    }

    /// <summary>
    /// Carries a batch of redial entries together with a request id and a more-data flag. All three
    /// are stored as passed, and the list reference is kept without copying or a null check.
    /// </summary>
    [DataContract(Name = "UccRedialListChangedEvent")]
    public class UccRedialListChangedEvent : UccEventBase
    {
        internal UccRedialListChangedEvent(List<UccCallListEntry> callListEntries, string requestId, bool moreDataAvailable)
        {
            CallListEntries = callListEntries;
            RequestId = requestId;
            MoreDataAvailable = moreDataAvailable;
        }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccRedialListChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccListEvents; } set { } }

        [DataMember()]
        public string RequestId { get; set; }
        [DataMember()]
        public bool MoreDataAvailable { get; set; }
        [DataMember()]
        public List<UccCallListEntry> CallListEntries { get; set; }
    }

    /// <summary>
    /// Describes one change to the Cdr list, and the constructor overload decides which kind: a new
    /// entry, an updated entry, or deleted ids. Members the chosen overload does not set stay null,
    /// so the non-null member shows the kind.
    /// </summary>
    [DataContract(Name = "UccCdrListChangedEvent")]
    public class UccCdrListChangedEvent : UccEventBase
    {
        /// <summary>
        /// Leaves all three payload members null.
        /// </summary>
        internal UccCdrListChangedEvent()
        {
        }

        /// <summary>
        /// isUpdate defaults to false, so passing only an entry reports it in NewEntry. Passing
        /// true puts the same entry in UpdatedEntry instead, and exactly one of the two is set.
        /// </summary>
        internal UccCdrListChangedEvent(UccCallListEntry callListEntry, bool isUpdate = false)
        {
            if (isUpdate)
            {
                UpdatedEntry = callListEntry;
            }
            else
            {
                NewEntry = callListEntry;
            }
        }

        /// <summary>
        /// Deletions carry ids only, so NewEntry and UpdatedEntry stay null.
        /// </summary>
        internal UccCdrListChangedEvent(List<String> deletedCallListEntryIds)
        {
            DeletedEntryIds = deletedCallListEntryIds;
        }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccCdrListChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccListEvents; } set { } }

        [DataMember()]
        public UccCallListEntry NewEntry { get; set; }
        [DataMember()]
        public UccCallListEntry UpdatedEntry { get; set; }
        [DataMember()]
        public List<String> DeletedEntryIds { get; set; }

    }

    /// <summary>
    /// Follows the same pattern for the voicemail list, with no update case. Moved entries only
    /// come in the two-argument overload, together with a deleted-id list.
    /// </summary>
    [DataContract(Name = "UccVoicemailListChangedEvent")]
    public class UccVoicemailListChangedEvent : UccEventBase
    {

        /// <summary>
        /// Leaves every payload member null.
        /// </summary>
        internal UccVoicemailListChangedEvent()
        {
        }

        internal UccVoicemailListChangedEvent(UccVoicemailListEntry voicemailListEntry)
        {
            NewEntry = voicemailListEntry;
        }

        internal UccVoicemailListChangedEvent(List<String> deletedVoicemailListEntryIds)
        {
            DeletedEntryIds = deletedVoicemailListEntryIds;
        }

        /// <summary>
        /// Sets deletions and moves in one event. Neither list is checked, so a null argument is
        /// stored as null.
        /// </summary>
        internal UccVoicemailListChangedEvent(List<String> deletedVoicemailListEntryIds, List<UccVoicemailListEntry> movedUccVoicemailListEntries)
        {
            DeletedEntryIds = deletedVoicemailListEntryIds;
            MovedEntries = movedUccVoicemailListEntries;
        }


        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccVoicemailListChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccListEvents; } set { } }

        [DataMember()]
        public UccVoicemailListEntry NewEntry { get; set; }
        [DataMember()]
        public List<String> DeletedEntryIds { get; set; }
        [DataMember()]
        public List<UccVoicemailListEntry> MovedEntries { get; set; }

    }

    /// <summary>
    /// Monitor list changes support only additions and deletions; this class has no update or move
    /// member.
    /// </summary>
    [DataContract(Name = "UccMonitorListChangedEvent")]
    public class UccMonitorListChangedEvent : UccEventBase
    {

        internal UccMonitorListChangedEvent()
        {
        }

        internal UccMonitorListChangedEvent(UccMonitorListEntry monitorListEntry)
        {
            NewEntry = monitorListEntry;
        }

        internal UccMonitorListChangedEvent(List<String> deletedMonitorListEntryIds)
        {
            DeletedEntryIds = deletedMonitorListEntryIds;
        }


        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccMonitorListChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccListEvents; } set { } }

        [DataMember()]
        public UccMonitorListEntry NewEntry { get; set; }
        [DataMember()]
        public List<String> DeletedEntryIds { get; set; }

    }

    /// <summary>
    /// Every overload sets HasNewFax. It is true for the single-entry overload, or when true is
    /// passed to the bool overload, and false otherwise.
    /// </summary>
    [DataContract(Name = "UccFaxListChangedEvent")]
    public class UccFaxListChangedEvent : UccEventBase
    {
        /// <summary>
        /// With no argument, HasNewFax is false and no payload member is set.
        /// </summary>
        internal UccFaxListChangedEvent(bool hasNewFax = false)
        {
            HasNewFax = hasNewFax;
        }

        internal UccFaxListChangedEvent(UccFaxListEntry faxListEntry)
        {
            HasNewFax = true;
            NewEntry = faxListEntry;
        }

        internal UccFaxListChangedEvent(List<String> deletedFaxListEntryIds)
        {
            HasNewFax = false;
            DeletedEntryIds = deletedFaxListEntryIds;
        }

        /// <summary>
        /// Moves leave HasNewFax false even though entries are supplied.
        /// </summary>
        internal UccFaxListChangedEvent(List<UccFaxListEntry> movedFaxListEntries)
        {
            HasNewFax = false;
            MovedEntries = movedFaxListEntries;
        }

        [DataMember()]
        public bool HasNewFax { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccFaxListChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccListEvents; } set { } }

        [DataMember()]
        public UccFaxListEntry NewEntry { get; set; }
        [DataMember()]
        public List<String> DeletedEntryIds { get; set; }
        [DataMember()]
        public List<UccFaxListEntry> MovedEntries { get; set; }
    }

    /// <summary>
    /// Reports the outcome of a file transfer, with the path, peer, direction flag and result all
    /// stored as passed.
    /// </summary>
    [DataContract(Name = "UccFileTransmitEvent")]
    public class UccFileTransmitEvent : UccEventBase
    {
        /// <summary>
        /// The argument order (path, peer, outbound, result) differs from the assignment order.
        /// Each argument still goes to its own property, so the order of the assignments has no
        /// effect.
        /// </summary>
        internal UccFileTransmitEvent(
            string filePath,
            string peer,
            bool outbound,
            UccFileTransferResult result)
        {
            FilePath = filePath;
            Peer = peer;
            Result = result;
            Outbound = outbound;
        }

        [DataMember()]
        public string FilePath { get; set; }
        [DataMember()]
        public string Peer { get; set; }
        [DataMember()]
        public UccFileTransferResult Result { get; set; }
        [DataMember()]
        public bool Outbound { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccFileTransmitEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccFileTransferEvents; } set { } }
    }

    /// <summary>
    /// Carries an incoming file offer. The fileName argument is stored in FilePath, so that
    /// property holds whatever name string the caller passed.
    /// </summary>
    [DataContract(Name = "UccFileReceiveRequestEvent")]
    public class UccFileReceiveRequestEvent : UccEventBase
    {
        /// <summary>
        /// Parameters come as name, description, stream id, sender, which differs from the order
        /// the properties are declared in. All four are strings, so swapped arguments would
        /// compile.
        /// </summary>
        internal UccFileReceiveRequestEvent(
            string fileName,
            string description,
            string streamID,
            string sender)
        {
            FilePath = fileName;
            Sender = sender;
            StreamID = streamID;
            Description = description;
        }

        [DataMember()]
        public string FilePath { get; set; }
        [DataMember()]
        public string Sender { get; set; }
        [DataMember()]
        public string Description { get; set; }
        [DataMember()]
        public string StreamID { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccFileReceiveRequestEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccFileTransferEvents; } set { } }
    }

    /// <summary>
    /// Fax events use the fax filter, unlike the fax list event above, which uses the list filter.
    /// </summary>
    [DataContract(Name = "UccNewFaxEvent")]
    public class UccNewFaxEvent : UccEventBase
    {
        internal UccNewFaxEvent(UccFax fax)
        {
            Fax = fax;
        }

        [DataMember()]
        public UccFax Fax { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccNewFaxEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccFaxEvents; } set { } }
    }

    [DataContract(Name = "UccFaxStateChangedEvent")]
    public class UccFaxStateChangedEvent : UccEventBase
    {
        internal UccFaxStateChangedEvent(UccFax fax)
        {
            Fax = fax;
        }

        [DataMember()]
        public UccFax Fax { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccFaxStateChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccFaxEvents; } set { } }
    }

    /// <summary>
    /// A removed fax is reported by its id string, without the UccFax object.
    /// </summary>
    [DataContract(Name = "UccFaxRemovedEvent")]
    public class UccFaxRemovedEvent : UccEventBase
    {
        internal UccFaxRemovedEvent(string faxId)
        {
            FaxId = faxId;
        }

        [DataMember()]
        public string FaxId { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccFaxRemovedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccFaxEvents; } set { } }
    }

    /// <summary>
    /// Carries the redirect settings list with an IsUpdate flag; both are stored as passed.
    /// </summary>
    [DataContract(Name = "UccRedirectionsChangedEvent")]
    public class UccRedirectionsChangedEvent : UccEventBase
    {
        internal UccRedirectionsChangedEvent(List<UccRedirectSetting> redirections, bool isUpdate)
        {
            Redirections = redirections;
            IsUpdate = isUpdate;
        }

        [DataMember()]
        public List<UccRedirectSetting> Redirections { get; set; }

        [DataMember()]
        public bool IsUpdate { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccRedirectionsChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccOwnStateAndSettingsEvents; } set { } }
    }

    /// <summary>
    /// Has the same layout as the redirections event, but for the UccFmcPhone list, and uses the
    /// same own-state-and-settings filter.
    /// </summary>
    [DataContract(Name = "UccFmcPhonesChangedEvent")]
    public class UccFmcPhonesChangedEvent : UccEventBase
    {
        internal UccFmcPhonesChangedEvent(List<UccFmcPhone> fmcPhones, bool isUpdate)
        {
            FmcPhones = fmcPhones;
            IsUpdate = isUpdate;
        }

        [DataMember()]
        public List<UccFmcPhone> FmcPhones { get; set; }

        [DataMember()]
        public bool IsUpdate { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccFmcPhonesChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccOwnStateAndSettingsEvents; } set { } }

    }

    /// <summary>
    /// The indication text and mailbox fields are stored unparsed. NewMessagesCount is a plain int
    /// with no range check, so any value the caller passes, including a negative one, is kept.
    /// </summary>
    [DataContract(Name = "UccMessageWaitingIndicationInfoEvent")]
    public class UccMessageWaitingIndicationInfoEvent : UccEventBase
    {
        internal UccMessageWaitingIndicationInfoEvent(
            string messageWaitingIndication,
            int newMessagesCount,
            string voiceMailboxId,
            string voiceMailboxName)
        {
            MessageWaitingIndication = messageWaitingIndication;
            NewMessagesCount = newMessagesCount;
            VoiceMailboxId = voiceMailboxId;
            VoiceMailboxName = voiceMailboxName;
        }

        [DataMember()]
        public string MessageWaitingIndication { get; set; }
        [DataMember()]
        public int NewMessagesCount { get; set; }
        [DataMember()]
        public string VoiceMailboxId { get; set; }
        [DataMember()]
        public string VoiceMailboxName { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccMessageWaitingIndicationInfoEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccOwnStateAndSettingsEvents; } set { } }
    }

    /// <summary>
    /// Its constructor is public, unlike every other constructor here, so code outside the assembly
    /// can also build this event.
    /// </summary>
    [DataContract(Name = "UccFunctionKeyStateEvent")]
    public class UccFunctionKeyStateEvent : UccEventBase
    {
        public UccFunctionKeyStateEvent(UccFunctionKey functionKey)
        {
            FunctionKey = functionKey;
        }

        [DataMember()]
        public UccFunctionKey FunctionKey { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccFunctionKeyStateEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccFunctionKeyEvents; } set { } }
    }

    /// <summary>
    /// Carries a whole list of function keys, while the state event above carries a single key;
    /// both use the function key filter.
    /// </summary>
    [DataContract(Name = "UccFunctionKeysChangedEvent")]
    public class UccFunctionKeysChangedEvent : UccEventBase
    {
        internal UccFunctionKeysChangedEvent(List<UccFunctionKey> functionKeys)
        {
            FunctionKeys = functionKeys;
        }

        [DataMember()]
        public List<UccFunctionKey> FunctionKeys { get; set; }

        [DataMember()]
        public override UccEventType EventType { get { return UccEventType.UccFunctionKeysChangedEvent; } set { } }
        [DataMember()]
        public override UccEventTypeFilter EventFilter { get { return UccEventTypeFilter.UccFunctionKeyEvents; } set { } }
    }
}
