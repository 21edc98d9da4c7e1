using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// The numbers name the fields in a monitor list entry and have to stay as they are to read
    /// entries correctly.
    /// </summary>
    [DataContract(Name = "UccMonitorListEntryProperties")]
    public enum UccMonitorListEntryProperties : int
    {
        [EnumMember]
        Id = 0,
        [EnumMember]
        Callercallerid = 1,
        [EnumMember]
        Calledcallerid = 2,
        [EnumMember]
        Callbacknumber = 3,
        [EnumMember]
        File = 4,
        [EnumMember]
        Monitortimestart = 5,
        [EnumMember]
        Monitortimeend = 6,
        [EnumMember]
        Duration = 7,
        /// <summary>Flags asking for the entry's own data and the resolved contact data; not sort keys.</summary>
        [EnumMember]
        BaseData = 1024,
        [EnumMember]
        ContactData = 2048,
    }
}
