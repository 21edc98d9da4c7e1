/*
 * Names three number formats, 0 to 2, with PhoneNumberCanonical at 0 and thus the default.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccPhoneNumberFormat")]
    public enum UccPhoneNumberFormat : int
    {
        [EnumMember]
        PhoneNumberCanonical = 0,
        [EnumMember]
        PhoneNumberInternational = 1,
        [EnumMember]
        PhoneNumberNational = 2,
    }
}
