/*
 * Names three CCBS states, numbered 0 to 2 and sent by member name through the data contract.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccCcbsCallState")]
    public enum UccCcbsCallState : int
    {
        [EnumMember]
        CCBS_AVAILABLE = 0,
        [EnumMember]
        CCBS_ACTIVE = 1,
        [EnumMember]
        CCBS_INACTIVE = 2,
    }
}
