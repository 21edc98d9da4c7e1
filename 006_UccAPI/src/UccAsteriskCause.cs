/*
 * Serializable enum of call hangup causes. The numbers follow Asterisk's cause codes, which are
 * the ITU-T Q.850 cause values, so an integer cause converts by a direct cast; for example, 17
 * becomes AST_CAUSE_USER_BUSY. Every member is marked EnumMember, so WCF sends each one by its
 * name.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccAsteriskCause")]
    public enum UccAsteriskCause
    {
        /// <summary>
        /// Zero is also the default for an unset field of this type, so a cause that was never
        /// assigned reads as unknown.
        /// </summary>
        [EnumMember]
        AST_CAUSE_UNKNOWN = 0,
        [EnumMember]
        AST_CAUSE_UNALLOCATED = 1,
        [EnumMember]
        AST_CAUSE_NO_ROUTE_TRANSIT_NET = 2,
        [EnumMember]
        AST_CAUSE_NO_ROUTE_DESTINATION = 3,
        /// <summary>
        /// The numbering skips 4 and 9 through 13, among others. Casting such a number gives an
        /// enum value with no name, and the DataContractSerializer fails on any enum value not
        /// declared as an EnumMember.
        /// </summary>
        [EnumMember]
        AST_CAUSE_MISDIALLED_TRUNK_PREFIX = 5,
        [EnumMember]
        AST_CAUSE_CHANNEL_UNACCEPTABLE = 6,
        [EnumMember]
        AST_CAUSE_CALL_AWARDED_DELIVERED = 7,
        [EnumMember]
        AST_CAUSE_PRE_EMPTED = 8,
        [EnumMember]
        AST_CAUSE_NUMBER_PORTED_NOT_HERE = 14,
        /// <summary>
        /// 16 is the Q.850 cause for an ordinary hang-up by either party, as opposed to the failure
        /// causes.
        /// </summary>
        [EnumMember]
        AST_CAUSE_NORMAL_CLEARING = 16,
        [EnumMember]
        AST_CAUSE_USER_BUSY = 17,
        [EnumMember]
        AST_CAUSE_NO_USER_RESPONSE = 18,
        [EnumMember]
        AST_CAUSE_NO_ANSWER = 19,
        [EnumMember]
        AST_CAUSE_SUBSCRIBER_ABSENT = 20,
        [EnumMember]
        AST_CAUSE_CALL_REJECTED = 21,
        [EnumMember]
        AST_CAUSE_NUMBER_CHANGED = 22,
        [EnumMember]
        AST_CAUSE_REDIRECTED_TO_NEW_DESTINATION = 23,
        [EnumMember]
        AST_CAUSE_ANSWERED_ELSEWHERE = 26,
        [EnumMember]
        AST_CAUSE_DESTINATION_OUT_OF_ORDER = 27,
        [EnumMember]
        AST_CAUSE_INVALID_NUMBER_FORMAT = 28,
        [EnumMember]
        AST_CAUSE_FACILITY_REJECTED = 29,
        [EnumMember]
        AST_CAUSE_RESPONSE_TO_STATUS_ENQUIRY = 30,
        [EnumMember]
        AST_CAUSE_NORMAL_UNSPECIFIED = 31,
        [EnumMember]
        AST_CAUSE_NORMAL_CIRCUIT_CONGESTION = 34,
        [EnumMember]
        AST_CAUSE_NETWORK_OUT_OF_ORDER = 38,
        [EnumMember]
        AST_CAUSE_NORMAL_TEMPORARY_FAILURE = 41,
        [EnumMember]
        AST_CAUSE_SWITCH_CONGESTION = 42,
        [EnumMember]
        AST_CAUSE_ACCESS_INFO_DISCARDED = 43,
        [EnumMember]
        AST_CAUSE_REQUESTED_CHAN_UNAVAIL = 44,
        /// <summary>
        /// Value 45 has its own member name, separate from AST_CAUSE_PRE_EMPTED, which is 8, so the
        /// two stay distinct after a cast.
        /// </summary>
        [EnumMember]
        AST_CAUSE_PRE_EMPTED2 = 45,
        [EnumMember]
        AST_CAUSE_FACILITY_NOT_SUBSCRIBED = 50,
        [EnumMember]
        AST_CAUSE_OUTGOING_CALL_BARRED = 52,
        [EnumMember]
        AST_CAUSE_INCOMING_CALL_BARRED = 54,
        [EnumMember]
        AST_CAUSE_BEARERCAPABILITY_NOTAUTH = 57,
        [EnumMember]
        AST_CAUSE_BEARERCAPABILITY_NOTAVAIL = 58,
        [EnumMember]
        AST_CAUSE_BEARERCAPABILITY_NOTIMPL = 65,
        [EnumMember]
        AST_CAUSE_CHAN_NOT_IMPLEMENTED = 66,
        [EnumMember]
        AST_CAUSE_FACILITY_NOT_IMPLEMENTED = 69,
        [EnumMember]
        AST_CAUSE_INVALID_CALL_REFERENCE = 81,
        [EnumMember]
        AST_CAUSE_INCOMPATIBLE_DESTINATION = 88,
        [EnumMember]
        AST_CAUSE_INVALID_MSG_UNSPECIFIED = 95,
        [EnumMember]
        AST_CAUSE_MANDATORY_IE_MISSING = 96,
        [EnumMember]
        AST_CAUSE_MESSAGE_TYPE_NONEXIST = 97,
        [EnumMember]
        AST_CAUSE_WRONG_MESSAGE = 98,
        [EnumMember]
        AST_CAUSE_IE_NONEXIST = 99,
        [EnumMember]
        AST_CAUSE_INVALID_IE_CONTENTS = 100,
        [EnumMember]
        AST_CAUSE_WRONG_CALL_STATE = 101,
        [EnumMember]
        AST_CAUSE_RECOVERY_ON_TIMER_EXPIRE = 102,
        [EnumMember]
        AST_CAUSE_MANDATORY_IE_LENGTH_ERROR = 103,
        [EnumMember]
        AST_CAUSE_PROTOCOL_ERROR = 111,
        /// <summary>
        /// 127 is the highest value here, so every cause fits in seven bits.
        /// </summary>
        [EnumMember]
        AST_CAUSE_INTERWORKING = 127
    }
}
