/*
 * Chooses answered or missed calls, or both through the separate value 2, since 0 OR 1 would give
 * only 1.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccCdrCallResult")]
    public enum UccCdrCallResult : int
    {
        [EnumMember]
        CdrAnswered = 0,
        [EnumMember]
        CdrMissed = 1,
        [EnumMember]
        CdrResultBoth = 2,
    };
}
