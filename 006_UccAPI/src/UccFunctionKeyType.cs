/*
 * Numbers the kinds of function key from 0 to 41 without gaps and sends each by member name
 * through the data contract. The members use several naming styles, with a Type, Ucc or
 * UccFunctionKeyType prefix or none at all. The wire name is each name exactly as written, so
 * renaming any member changes what is exchanged.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccFunctionKeyType")]
    public enum UccFunctionKeyType : int
    {
        /// <summary>
        /// TypeBusyLampField is 0 and so the value of an unset key type.
        /// </summary>
        [EnumMember]
        TypeBusyLampField = 0,
        [EnumMember]
        TypeQuickDial = 1,
        [EnumMember]
        TypeGroupLogin = 2,
        [EnumMember]
        TypeSignalNumber = 3,
        [EnumMember]
        TypeModuleActivation = 4,
        [EnumMember]
        TypeDoNotDisturb = 5,
        [EnumMember]
        TypeCompletionOfCallsToBusySubscriber = 6,
        [EnumMember]
        TypeParkAndOrbit = 7,
        /// <summary>
        /// The three TypeForwardCall members, 8 to 10, sit next to TypeForwardNumberUnconditional
        /// at 11, while TypeForwardToTarget stands apart at 20.
        /// </summary>
        [EnumMember]
        TypeForwardCallUnconditional = 8,
        [EnumMember]
        TypeForwardCallBusy = 9,
        [EnumMember]
        TypeForwardCallNoResponse = 10,
        [EnumMember]
        TypeForwardNumberUnconditional = 11,
        [EnumMember]
        TypeSeparator = 12,
        [EnumMember]
        TypeContactSearch = 13,
        [EnumMember]
        TypePhoneContactList = 14,
        [EnumMember]
        TypePhoneCallListIncoming = 15,
        [EnumMember]
        TypePhoneCallListMissed = 16,
        [EnumMember]
        TypePhoneCallListOutgoing = 17,
        [EnumMember]
        TypePhoneGenericUrl = 18,
        [EnumMember]
        TypePhoneDtmf = 19,
        [EnumMember]
        TypeForwardToTarget = 20,
        [EnumMember]
        TypeUccClientAddNewFunctionKey = 21,
        [EnumMember]
        TypeCommandExecution = 22,
        [EnumMember]
        BLFModifyfeatureKey = 23,
        [EnumMember]
        UccDialoutUri = 24,
        /// <summary>
        /// The five conference members fill 25 to 29 in a row.
        /// </summary>
        [EnumMember]
        UccFunctionKeyTypeConferenceLocal = 25,
        [EnumMember]
        UccFunctionKeyTypeConferenceRemoteJoin = 26,
        [EnumMember]
        UccFunctionKeyTypeConferenceRemoteKick = 27,
        [EnumMember]
        UccFunctionKeyTypeConferenceRemoteMute = 28,
        [EnumMember]
        UccFunctionKeyTypeConferenceRemoteHold = 29,
        /// <summary>
        /// Outgoing members 30 to 32 and incoming members 33 to 35 follow the same label, toggle
        /// and agent toggle order. Each incoming value is therefore its outgoing counterpart plus
        /// 3, for example 31 + 3 = 34.
        /// </summary>
        [EnumMember]
        OutgoingRedirectionLabel = 30,
        [EnumMember]
        OutgoingRedirectionToggle = 31,
        [EnumMember]
        OutgoingRedirectionAgentToggle = 32,
        [EnumMember]
        IncomingRedirectionLabel = 33,
        [EnumMember]
        IncomingRedirectionToggle = 34,
        [EnumMember]
        IncomingRedirectionAgentToggle = 35,
        [EnumMember]
        Record = 36,
        [EnumMember]
        CalendarManager = 37,
        [EnumMember]
        CallDispatcherStatus = 38,
        [EnumMember]
        CallDispatcherAgentToggle = 39,
        [EnumMember]
        QueueAgent = 40,
        [EnumMember]
        Chat = 41
    }
}
