using System.Runtime.Serialization;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccChatSessionEvent event.<br />
    /// This event is triggered, whenever a chat session has been opened. It may mark a new chat session, or - eg. in the case of group chats - additional participants may be invited.
    /// </summary>
    [DataContract(Name = "UccChatSessionEvent")]
    public class UccChatSessionEvent : UccEventBase
    {
        #region UccChatSessionEvent class implementation
        #region Constructors
        /// <summary>
        /// This form is for one-to-one or group sessions where the participants come later.
        /// Participants is always a new empty list here, never null.
        /// </summary>
        internal UccChatSessionEvent(string sessionId, UccChatSessionInfo sessionInfo, bool outbound, bool showChatTab, bool isMultiUserChat, string jabberId, string displayName, string subject, bool wasCarbonCopy)
        {
            SessionId = sessionId;
            SessionInfo = sessionInfo;
            Outbound = outbound;
            ShowChatTab = showChatTab;
            IsMultiUserChat = isMultiUserChat;
            WasCarbonCopy = wasCarbonCopy;
            JabberId = jabberId;
            DisplayName = displayName;
            Subject = subject;
            Participants = new List<UccMultiuserChatParticipant>();
        }
        /// <summary>
        /// This form is only for group updates. IsMultiUserChat is always true, the flags are
        /// false, and the text fields are empty strings rather than null. The participant list is
        /// kept by reference.
        /// </summary>
        internal UccChatSessionEvent(string sessionId, UccChatSessionInfo sessionInfo, List<UccMultiuserChatParticipant> participants)
        {
            SessionId = sessionId;
            SessionInfo = sessionInfo;
            Outbound = false;
            ShowChatTab = false;
            IsMultiUserChat = true;
            WasCarbonCopy = false;
            JabberId = string.Empty;
            DisplayName = string.Empty;
            Subject = string.Empty;
            Participants = participants;
       }
        #endregion

        #region Data Members
        /// <summary>
        /// The session id.
        /// </summary>
        [DataMember]
        public string SessionId
        {
            get;
            set;
        }

        /// <summary>
        /// The chat session info.
        /// </summary>
        [DataMember]
        public UccChatSessionInfo SessionInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Flag, that indicates, whether the message was an outbound message, or not.
        /// </summary>
        [DataMember]
        public bool Outbound
        {
            get;
            set;
        }

        /// <summary>
        /// Flag that signals, whether the client is supposed to show the chat tab, or not.
        /// </summary>
        [DataMember]
        public bool ShowChatTab
        {
            get;
            set;
        }

        /// <summary>
        /// Flag that signals, whether the session is a group chat, or not.
        /// </summary>
        [DataMember]
        public bool IsMultiUserChat
        {
            get;
            set;
        }

        /// <summary>
        /// Flag that signals, whether the message was sent from a different UCC client instance.
        /// </summary>
        [DataMember]
        public bool WasCarbonCopy
        {
            get;
            set;
        }

        /// <summary>
        /// The jabber id.
        /// </summary>
        [DataMember]
        public string JabberId
        {
            get;
            set;
        }

        /// <summary>
        /// The display name.
        /// </summary>
        [DataMember]
        public string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// The subject, if this is a group chat, otherwise empty.
        /// </summary>
        [DataMember]
        public string Subject
        {
            get;
            set;
        }

        /// <summary>
        /// The list of participants, if this is a group chat, otherwise empty.
        /// </summary>
        [DataMember]
        public List<UccMultiuserChatParticipant> Participants
        {
            get;
            set;
        }

        /// <summary>
        /// The event type.
        /// </summary>
        [DataMember]
        public override UccEventType EventType
        {
            get
            {
                return UccEventType.UccChatSessionEvent;
            }
            // The setter ignores its value, so the getter always gives the chat session type.
            set
            {
                // Do nothing...
            }
        }

        /// <summary>
        /// The event type filter.
        /// </summary>
        [DataMember]
        public override UccEventTypeFilter EventFilter
        {
            get
            {
                return UccEventTypeFilter.UccChatEvents;
            }
            // Chat session and chat message events share the chat filter.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
