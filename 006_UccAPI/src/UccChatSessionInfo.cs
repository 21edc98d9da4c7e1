/*
 * Names the notices a chat session can raise, numbered 0 to 10 and sent by member name. The
 * existing comments group them into one-to-one, shared and group chat kinds.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccChatSessionInfo")]
    public enum UccChatSessionInfo : int
    {
        // Partner: 1on1 chat
        [EnumMember]
        SessionCreated = 0,
        [EnumMember]
        SessionClosed = 1,
        [EnumMember]
        PeerStartedTyping = 2,
        [EnumMember]
        PeerStoppedTyping = 3,
        [EnumMember]
        PeerWentOffline = 4,

        // Partner: 1on1 chat or group chat
        [EnumMember]
        SessionReOpened = 5,

        // Partner: group chat
        [EnumMember]
        PeerJoinedMultiUserChat = 6,
        [EnumMember]
        PeerLeftMultiUserChat = 7,
        [EnumMember]
        ModeratorClosedMultiUserChat = 8,
        [EnumMember]
        SubjectChanged = 9,
        /// <summary>
        /// MultiUserChatParticipants is the highest value, 10. A member appended after it keeps
        /// every existing number unchanged.
        /// </summary>
        [EnumMember]
        MultiUserChatParticipants = 10
    };
}
