/*
 * Names the class a parsed number falls into, 0 to 11, each sent by member name.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name= "UccParsedNumberFormat")]
    public enum UccParsedNumberFormat : int
    {
        /// <summary>
        /// IsEmpty is 0, so an unset result reads as empty rather than as IsUnknown, which is 11.
        /// </summary>
        [EnumMember]
        IsEmpty = 0,
        [EnumMember]
        IsAsteriskCode = 1,
        [EnumMember]
        IsFunctionKeyId = 2,
        [EnumMember]
        IsCanonicalNumber = 3,
        [EnumMember]
        IsDtmfCode = 4,
        [EnumMember]
        IsInternalNumber = 5,
        [EnumMember]
        IsInternationalNumber = 6,
        [EnumMember]
        IsNationalNumber = 7,
        [EnumMember]
        IsMsn = 8,
        [EnumMember]
        IsServiceNumber = 9,
        [EnumMember]
        IsInvalidNumber = 10,
        [EnumMember]
        IsUnknown = 11
    }
}
