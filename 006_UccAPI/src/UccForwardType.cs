/*
 * Names nine forwarding and transfer kinds, 0 to 8, sent by member name. NONE is 0 and therefore
 * the value of an unset field.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccForwardType")]
    public enum UccForwardType : int
    {
        [EnumMember]
        NONE = 0,
        [EnumMember]
        CFI = 1,
        [EnumMember]
        CFU = 2,
        [EnumMember]
        CFB = 3,
        [EnumMember]
        CFNR = 4,
        [EnumMember]
        PICKUP = 5,
        [EnumMember]
        BLINDTRANSFER = 6,
        [EnumMember]
        TRANSFER = 7,
        [EnumMember]
        BL_BACK = 8,
    }
}
