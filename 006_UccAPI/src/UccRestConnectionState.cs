/*
 * Names four connection states, 0 to 3, each sent by member name.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name= "UccRestConnectionState")]
    public enum UccRestConnectionState : int
    {
        /// <summary>
        /// RestConnectionStateLoggedOut is 0, so a state never assigned reads as logged out.
        /// </summary>
        [EnumMember]
        RestConnectionStateLoggedOut = 0,
        [EnumMember]
        RestConnectionStateConnecting = 1,
        [EnumMember]
        RestConnectionStateFailed = 2,
        [EnumMember]
        RestConnectionStateLoggedIn = 3 // server logged in
    }
}
