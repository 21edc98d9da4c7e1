/*
 * Names when a redirect applies, 0 to 2, with Always as the default 0.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccRedirectSettingType")]
    public enum UccRedirectSettingType : int
    {
        [EnumMember]
        Always = 0,
        [EnumMember]
        Busy = 1,
        [EnumMember]
        Timeout = 2,
    }
}
