/*
 * Names three NAT settings sent by member name. UccNatDefault is 0 and so the value of an unset
 * field.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccNatMode")]
    public enum UccNatMode : int
    {
        [EnumMember]
        UccNatDefault = 0,
        [EnumMember]
        UccNatOn = 1,
        [EnumMember]
        UccNatOff = 2,
    }
}
