using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccChatMessageEvent event.<br />
    /// This event is triggered, whenever a file transfer is updated, or, if it is an instant message.
    /// </summary>
    [DataContract(Name = "UccChatMessageEvent")]
    public class UccChatMessageEvent : UccEventBase
    {
        #region UccChatMessageEvent class implementation
        #region Constructors
        /// <summary>
        /// One event type carries both plain messages and file transfer updates. FileName and
        /// TransferId are only filled for transfers. ErrorCode is stored whatever IsError says, so
        /// read it only when IsError is true.
        /// </summary>
        internal UccChatMessageEvent(UccChatMessage chatMessage, string fileName, string transferId, bool showChatTab, bool isError, int errorCode, bool isMultiUserChat, bool wasCarbonCopy)
        {
            ChatMessage = chatMessage;
            FileName = fileName;
            TransferId = transferId;
            ShowChatTab = showChatTab;
            IsError = isError;
            ErrorCode = errorCode;
            IsMultiUserChat = isMultiUserChat;
            WasCarbonCopy = wasCarbonCopy;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The chat message.
        /// </summary>
        [DataMember]
        public UccChatMessage ChatMessage 
        { 
            get;
            set; 
        }

        /// <summary>
        /// The file name, if the chat message is a file transfer.
        /// </summary>
        [DataMember]
        public string FileName 
        { 
            get;
            set; 
        }

        /// <summary>
        /// The transfer id, if the chat message is a file transfer.
        /// </summary>
        [DataMember]
        public string TransferId 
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
        /// Flag that signals, whether there was an error, or not.
        /// </summary>
        [DataMember]
        public bool IsError 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Flag that signals, whether the chat message is part of a multiuser chat, or not.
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
        /// The transfer error code.
        /// </summary>
        [DataMember]
        public int ErrorCode 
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
                return UccEventType.UccChatMessageEvent;
            }
            // Ignored on set, so this stays a chat message event after deserialization.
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
            // The incoming value is ignored; the chat filter is always reported.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
