using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// These values have no EnumMember attribute, so the data contract serializer will not accept
    /// them on the wire.
    /// </summary>
    [DataContract(Name = "UccCdrTimespanFilter")]
    public enum UccCdrTimespanFilter : int
    {
        CdrToday = 0,
        CdrLast7Days = 1,
        CdrLast30Days = 2,
        CdrOlderEntries = 3,
        All = 4
    };
}
