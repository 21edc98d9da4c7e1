using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Zero marks a number taken from caller ID. An unset field therefore reads as caller ID, not
    /// as an unknown source; use IsFromUnknownSource (7) for that.
    /// </summary>
    [DataContract(Name = "UccPhoneNumberSource")]
    public enum UccPhoneNumberSource : int
    {
        [EnumMember]
        IsUciCallerId = 0,

        // This entry was created by UCC, e.g. by selection from call list
        [EnumMember]
        IsUciCallList = 1,

        // The number has been selected from an unknown source, e.g. by copy and paste
        [EnumMember]
        IsUserInput = 2,

        // The caller number has been taken from TAPI
        [EnumMember]
        IsFromTapi = 3,

        // The caller number has been taken from an Outlook item
        [EnumMember]
        IsFromOffice = 4,
        [EnumMember]
        IsFromAddressbook = 5,

        [EnumMember]
        IsFromCRM = 6,

        [EnumMember]
        IsFromUnknownSource = 7,

        // The number has been clicked in another program (click to dial)
        [EnumMember]
        ClickToDial = 8
    }
}
