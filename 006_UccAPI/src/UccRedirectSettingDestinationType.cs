/*
 * Chooses whether a redirect goes to voicemail, which is 0 and the default, or to a phone number,
 * which is 1.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name= "UccRedirectSettingDestinationType")]
    public enum UccRedirectSettingDestinationType : int
    {
        [EnumMember]
        Voicemail = 0,
        [EnumMember]
        Phonenumber = 1
    }
}
