using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// These values carry the EnumMember attribute, so the data contract serializer accepts
    /// them on the wire.
    /// </summary>
    [DataContract(Name = "UccCdrTimespanFilter")]
    public enum UccCdrTimespanFilter : int
    {
        [EnumMember]
        CdrToday = 0,
        [EnumMember]
        CdrLast7Days = 1,
        [EnumMember]
        CdrLast30Days = 2,
        [EnumMember]
        CdrOlderEntries = 3,
        [EnumMember]
        All = 4
    };
}
