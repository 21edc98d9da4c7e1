/*
 * Names ten fax progress and outcome states, 0 to 9, each sent by member name.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccFaxState")]
    public enum UccFaxState : int
    {
        /// <summary>
        /// FaxWating is 0, so default(UccFaxState) and any state never assigned yield this member.
        /// </summary>
        [EnumMember]
        FaxWating = 0,
        [EnumMember]
        FaxNoFile = 1,
        [EnumMember]
        FaxProceeding = 2,
        [EnumMember]
        FaxNoAnswer = 3,
        [EnumMember]
        FaxBusy = 4,
        [EnumMember]
        FaxSending = 5,
        [EnumMember]
        FaxNoFaxDevice = 6,
        [EnumMember]
        FaxSent = 7,
        [EnumMember]
        FaxFailed = 8,
        [EnumMember]
        FaxQueued = 9
    }
}
