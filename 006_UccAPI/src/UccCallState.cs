/*
 * Names the phases and kinds of a call as the client sees them, and sends each by member name
 * through the data contract.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccCallState")]
    public enum UccCallState : int
    {
        /// <summary>
        /// CallStateNone is -1 rather than 0, so default(UccCallState) and any unassigned field
        /// read as CallStateIncoming, not as no state.
        /// </summary>
        [EnumMember]
        CallStateNone = -1,
        [EnumMember]
        CallStateIncoming = 0,
        [EnumMember]
        CallStateOutgoing = 1,
        [EnumMember]
        CallStateRinging = 2,
        [EnumMember]
        CallStateRingback = 3,
        [EnumMember]
        CallStateConnected = 4,
        [EnumMember]
        CallStateParked = 5,
        [EnumMember]
        CallStateConferenceActive = 6,
        [EnumMember]
        CallStateLoginLogout = 7,
        [EnumMember]
        CallStateMusicOnHoldTest = 8,
        [EnumMember]
        CallStateVoicemailLinked = 9,
        [EnumMember]
        CallStateVoicemailMain = 10,
        [EnumMember]
        CallStateConsult = 11,
        [EnumMember]
        CallStateConferenceConsult = 12,
        [EnumMember]
        CallStateConferenceInactive = 13,
        [EnumMember]
        CallStateCCBS = 14,
        [EnumMember]
        CallStateHangup = 15,
    }
}
