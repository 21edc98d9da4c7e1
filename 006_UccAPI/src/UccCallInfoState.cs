/*
 * Serializable call states, ringing, active and held, numbered zero to two.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccCallInfoState")]
    public enum UccCallInfoState
    {
        [EnumMember]
        Ringing = 0,
        [EnumMember]
        Active = 1,
        [EnumMember]
        OnHold = 2
    }
}
