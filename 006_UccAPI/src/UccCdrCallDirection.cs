/*
 * Chooses the call direction for call detail records. CdrDirectionBoth is its own value 2, not the
 * OR of 0 and 1, which would give only 1.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccCdrCallDirection")]
    public enum UccCdrCallDirection : int
    {
        [EnumMember]
        CdrInbound = 0,
        [EnumMember]
        CdrOutbound = 1,
        [EnumMember]
        CdrDirectionBoth = 2,
    };
}
