/*
 * Session-bound WCF contract for chat. It covers one-to-one and multi-user sessions, persistent
 * chat rooms, messages and typing notices, file transfer, chat history queries and import, and the
 * user's own presence. The Create and Join operations return strings, and seven operations address
 * an open session by a sessionId string. Persistent rooms are addressed by chatRoomName, and
 * incoming files by a stream id. History is walked by type, from buddies through long buddy keys
 * to sessions, then through long session keys to messages.
 */
using UccAPI;

using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Serialization;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccChatClient", SessionMode = SessionMode.Required)]
    public interface IUccChatClient
    {
        [OperationContract]
        String CreateChatSession(
            String jabberId,
            bool showChatTab);

        [OperationContract]
        String CreateMultiUserChatSession(
            String subject);

        [OperationContract]
        String CreatePersistentMultiUserChat(
            String chatRoomName,
            String description);

        [OperationContract]
        String JoinPersistentMultiUserChat(
            String chatRoomName);

        [OperationContract]
        bool DestroyPersistentMultiUserChat(
            String chatRoomName);

        /// <summary>
        /// Returns room info as a list, while the other room operations take a chatRoomName
        /// instead.
        /// </summary>
        [OperationContract]
        List<UccChatRoomInfo> GetPersistentMultiUserChats();

        [OperationContract]
        void LeaveChatSession(
            String sessionId);

        /// <summary>
        /// ignoreWhenAlreadyParticipant decides the case where jabberId is already in the session.
        /// </summary>
        [OperationContract]
        void InviteToMultiUserChat(
            String sessionId,
            String jabberId,
            bool ignoreWhenAlreadyParticipant);

        [OperationContract]
        String SendMessage(
            String sessionId,
            String messageText,
            bool showChatTab);

        [OperationContract]
        void SendTypingNotification(
            String sessionId,
            bool typing);

        [OperationContract]
        List<UccChatMessage> GetMessages(
            String sessionId);

        [OperationContract]
        String GetSessionName(
            String sessionId);

        [OperationContract]
        String GetJabberIdForSession(
            String sessionId);

        [OperationContract]
        void SendFile(
            String jabberId,
            String localFileFullPath,
            String fileTransferDescription,
            bool deleteTempFile);

        [OperationContract]
        void AcceptFile(
            String streamID,
            String destinationFolder);

        [OperationContract]
        void RejectFile(
            String streamID);

        [OperationContract]
        List<UccChatHistoryBuddy> GetChatHistoryBuddies();

        /// <summary>
        /// from and till bound the sessions returned and searchString filters them. The buddy is
        /// identified by a long key here, not by the jabberId string used by the live chat
        /// operations.
        /// </summary>
        [OperationContract]
        List<UccChatHistorySession> GetChatHistorySessionsForBuddy(
            long buddyKey,
            DateTime from,
            DateTime till,
            String searchString);

        [OperationContract]
        List<UccChatHistoryMessage> GetChatHistoryMessagesForSession(
           long sessionKey);

        [OperationContract]
        bool ImportChatHistoryMessagesAsync(
            String path,
            UccChatHistoryImportType importType);

        [OperationContract]
        void SetOwnPresence(
            UccXmppPresenceState presenceState,
            int priority,
            string presenceMessage);
    }
}
