/*
 * Names nine kinds of phone number, 0 to 8, each sent by member name.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name= "UccPhoneNumberType")]
    public enum UccPhoneNumberType : int
    {
        [EnumMember]
        PhoneNumberInternal = 0,
        [EnumMember]
        PhoneNumberOffice = 1,
        [EnumMember]
        PhoneNumberCompany = 2,
        [EnumMember]
        PhoneNumberMobile = 3,
        [EnumMember]
        PhoneNumberHome = 4,
        [EnumMember]
        PhoneNumberOther = 5,
        /// <summary>
        /// The three fax kinds sit together at 6 to 8, after the voice kinds at 0 to 5.
        /// </summary>
        [EnumMember]
        PhoneNumberFax = 6,
        [EnumMember]
        PhoneNumberFaxHome = 7,
        [EnumMember]
        PhoneNumberFaxOther = 8
    }
}
