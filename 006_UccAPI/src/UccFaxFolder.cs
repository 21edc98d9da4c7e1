/*
 * Names five fax folders, 0 to 4, with FaxNew as the default. Its FaxSent is 3, which differs from
 * UccFaxState.FaxSent at 7.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccFaxFolder")]
    public enum UccFaxFolder : int
    {
        [EnumMember]
        FaxNew = 0,
        [EnumMember]
        FaxOld = 1,
        [EnumMember]
        FaxPrivate = 2,
        [EnumMember]
        FaxSent = 3,
        [EnumMember]
        FaxOutbox = 4
    }
}
