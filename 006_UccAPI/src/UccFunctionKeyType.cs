using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Values are fixed by the contract; add new types after 21. Some values, such as Separator and
    /// AddNewFunctionKey, look like entries for arranging the layout rather than phone functions.
    /// </summary>
    [DataContract(Name = "UccFunctionKeyType")]
    public enum UccFunctionKeyType : int
    {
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
        [EnumMember]
        TypeForwardCallUnconditional = 8,
        [EnumMember]
        TypeForwardCallBusy = 9,
        [EnumMember]
        TypeForwardCallNoResponse = 10,
        [EnumMember]
        TypeForwardNumberUnconditional = 11,
        /// <summary>
        /// A separator appears to carry no number or target.
        /// </summary>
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
        TypeCommandExecution = 22
    }
}
