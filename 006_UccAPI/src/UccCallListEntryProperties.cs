/*
 * Serializable call record properties with fixed values zero through nine. The explicit numbers
 * keep each member's integer value independent of declaration order. Because WCF sends
 * data-contract enums by member name, renaming a member changes what goes over the wire.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccCallListEntryProperties")]
    public enum UccCallListEntryProperties
    {
        [EnumMember]
        CdrId = 0,
        [EnumMember]
        CdrCalledNumber = 1,
        [EnumMember]
        CdrCallerNumber = 2,
        [EnumMember]
        CdrCallDescription = 3,
        [EnumMember]
        CdrStartTime = 4,
        [EnumMember]
        CdrDuration = 5,
        [EnumMember]
        CdrDirection = 6,
        [EnumMember]
        CdrResult = 7,
        [EnumMember]
        CdrVoicemailId = 8,
        [EnumMember]
        CdrGroupId = 9
    }
}
