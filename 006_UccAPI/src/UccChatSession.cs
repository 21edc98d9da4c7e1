namespace UccAPI
{
  using System;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;


  using org.jivesoftware.smack;
  using org.jivesoftware.smack.packet;
  using org.jivesoftware.smackx;
  using org.jivesoftware.smackx.muc;
  using org.jivesoftware.smackx.receipts;

  using Newtonsoft.Json;


  /// <summary>
  /// Class handles chat session
  /// event handler
  /// </summary>
  public class UccChatSession : ChatStateListener, MessageListener, InvitationRejectionListener, ParticipantStatusListener, PacketListener, SubjectUpdatedListener, System.IDisposable
  {
#if ! __MonoCS__
    private UccChatClient m_chatClient;
#pragma warning disable CS0028
    public string LastReceivedJabberId;
    private Chat m_chatOfLastReceivedMessage;
    private Chat m_chat;
    private MultiUserChat m_multiUserChat;
    private readonly bool m_isMultiUserChatClosed;
    private readonly string m_ownMultiUserChatNickName;
    private readonly string m_ownDomain;
    private System.Threading.Timer m_delayedMultiUserChatParticipantListingTimer;
    private readonly NLog.Logger m_logger;
#pragma warning restore CS0028

    public long SessionKey;
    public string JabberId;
    public string PeerName;
    public const int MaxChatHistoryDaysLoad = 3;
    public const int MaxChatHistoryMessageLoad = 150;

    internal bool IsHeadlessClient { get; }
    internal UccServerConnection ServerConnection { get; }

    private readonly List<UccChatMessage> m_chatMessages = new List<UccChatMessage>();

    private readonly HashSet<string> m_packetIds = new HashSet<string>();
    private readonly HashSet<long> m_historymessageKeys = new HashSet<long>();
    private readonly HashSet<string> m_chatMessageKeys = new HashSet<string>();

    private readonly List<string> m_multiUserChatParticipants = new List<string>();
    private readonly List<string> m_multiUserChatParticipantsClean = new List<string>();
    private readonly List<string> m_multiUserChatParticipantsLoginIds = new List<string>();
    private readonly Dictionary<string, UccRosterEntry> m_groupChatBuddies = new Dictionary<string, UccRosterEntry>();
    public System.DateTime Timestamp { get; } = System.DateTime.Now;
    public string SessionId = System.Guid.NewGuid().ToString();

    /// <summary>
    /// Create a new instance of UccChatSession.
    /// </summary>
    /// <param name="chatClient">UccChatClient instance</param>
    /// <param name="jabberId">contact's jabber ID</param>
    /// <param name="peerName">contact's display name</param>
    internal UccChatSession(UccChatClient chatClient, string jabberId, string peerName)
    {
      ServerConnection = chatClient.ServerConnection;
      IsHeadlessClient = ServerConnection.IsHeadlessClient;
      m_logger = this.IsHeadlessClient ? NLog.LogManager.GetLogger(ServerConnection.LoggerName) : NLog.LogManager.GetCurrentClassLogger();

      SessionKey = -1;
      try
      {
        m_chatClient = chatClient;
        JabberId = jabberId;
        PeerName = peerName;

        // create jabber chat object
        m_chat = m_chatClient.CreateChat(jabberId, this);

        // multi user chat not in use
        m_multiUserChat = null;
        IsMultiUserChat = false;
        IsPersistentMultiUserChat = false;
        m_isMultiUserChatClosed = false;
        IsOwnMultiUserChat = IsMultiUserChat && IsOwnMultiUserChat;
        m_ownMultiUserChatNickName = string.Empty;
        m_ownDomain = m_chatClient.OwnXmppDomain;

        LoadLastChatMessagesFromHistory(false);
      }
      catch (System.Exception e)
      {
        m_logger.ErrorException(string.Empty, e);
      }
    }

    /// <summary>
    /// Create a new instance of UccChatSession.
    /// </summary>
    /// <param name="chatClient">UccChatClient instance</param>
    /// <param name="jabberId">contact's jabber ID</param>
    /// <param name="peerName">contact's display name</param>
    internal UccChatSession(UccChatClient chatClient, string jabberId, string peerName, Chat chat)
    {
      ServerConnection = chatClient.ServerConnection;
      IsHeadlessClient = ServerConnection.IsHeadlessClient;
      m_logger = this.IsHeadlessClient ? NLog.LogManager.GetLogger(ServerConnection.LoggerName) : NLog.LogManager.GetCurrentClassLogger();

      SessionKey = -1;
      try
      {
        m_chatClient = chatClient;
        JabberId = jabberId;
        PeerName = peerName;

        // use existing jabber chat object
        m_chat = chat;
        m_chat.addMessageListener(this);

        // multi user chat not in use
        m_multiUserChat = null;
        IsMultiUserChat = false;
        IsPersistentMultiUserChat = false;
        m_isMultiUserChatClosed = false;
        IsOwnMultiUserChat = IsMultiUserChat && IsOwnMultiUserChat;
        m_ownMultiUserChatNickName = string.Empty;
        m_ownDomain = m_chatClient.OwnXmppDomain;

        LoadLastChatMessagesFromHistory(false);
      }
      catch (System.Exception e)
      {
        m_logger.ErrorException(string.Empty, e);
      }
    }

    /// <summary>
    /// Create a new instance of UccChatSession.
    /// </summary>
    /// <param name="chatClient">UccChatClient instance</param>
    /// <param name="jabberId">contact's jabber ID</param>
    /// <param name="peerName">contact's display name</param>
    /// <param name="multiUserChat">Name of multi user chat room</param>
    /// <param name="isOwnMultiUserChat">Don't use the multi user chat of the other person. Can not join a room with same room name if the other one is still active.</param>
    /// <param name="isPersistentMultiUserChat">Save the multi user chat room on the server.</param>
    /// <param name="ownNickName">Own nick name in chat room</param>
    internal UccChatSession(UccChatClient chatClient, string jabberId, string peerName, MultiUserChat multiUserChat, bool isOwnMultiUserChat, bool isPersistentMultiUserChat, string ownNickName)
    {
      ServerConnection = chatClient.ServerConnection;
      IsHeadlessClient = ServerConnection.IsHeadlessClient;
      m_logger = this.IsHeadlessClient ? NLog.LogManager.GetLogger(ServerConnection.LoggerName) : NLog.LogManager.GetCurrentClassLogger();

      SessionKey = -1;
      try
      {
        m_chatClient = chatClient;
        JabberId = jabberId;
        PeerName = peerName;

        // private chat not in use
        m_chat = null;

        // use existing multi user chat object
        m_multiUserChat = multiUserChat;
        IsMultiUserChat = (m_multiUserChat != null);
        IsPersistentMultiUserChat = isPersistentMultiUserChat;
        m_isMultiUserChatClosed = false;
        IsOwnMultiUserChat = IsMultiUserChat && isOwnMultiUserChat;
        m_ownMultiUserChatNickName = ownNickName;
        m_ownDomain = m_chatClient.OwnXmppDomain;

        if (m_multiUserChat == null)
          return;

        m_logger.Trace("Register callbacks");
        m_multiUserChat.addInvitationRejectionListener(this);
        m_multiUserChat.addMessageListener(this);
        m_multiUserChat.addParticipantStatusListener(this);
        m_multiUserChat.addSubjectUpdatedListener(this);

        m_delayedMultiUserChatParticipantListingTimer = new System.Threading.Timer(OnDelayedMultiUserChatParticipantListingTimer_Elapsed, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
      }
      catch (System.Exception e)
      {
        m_logger.ErrorException(string.Empty, e);
      }
    }

    /// <summary>
    /// Assign a new jabber chat object to the chat session.
    /// </summary>
    /// <param name="newChat"></param>
    internal void AssignToNewChat(Chat newChat)
    {
      m_chat = newChat;
      m_chat.addMessageListener(this);
    }

    /// <summary>
    /// True if the chat session is a multi user chat otherwise false. If IsMultiUserChat
    /// is true, the IsOwnMultiUserChat parameter indicated that a new multi user chat
    /// has been create by the local user.
    /// </summary>
    public bool IsMultiUserChat { get; }

    /// <summary>
    /// Tha chat session is permanent, even after all users have left the multi user chat.
    /// </summary>
    public bool IsPersistentMultiUserChat { get; }

    /// <summary>
    /// True if the IsMultiUserChat indicates a multi user chat and if and only if the
    /// multi user chat was created by the local user. If the local user joins the multi
    /// user chat the IsOwnMultiUserChat is false. The special property results from the
    /// requirement that the JabberID of a multi user chat depends on the local user, and
    /// a new multi user chat for a user deletes an old multi user chat.
    /// </summary>
    public bool IsOwnMultiUserChat { get; }

    /// <summary>
    /// Subject of a multi user chat.
    /// </summary>
    public string Subject { get; set; }

    /// <summary>
    /// Get chat message list.
    /// </summary>
    /// <returns>chat message list</returns>
    public List<UccChatMessage> GetChatMessages()
    {
      lock (m_chatMessages)
        return new List<UccChatMessage>(m_chatMessages);
    }

    internal void LoadLastChatMessagesFromHistory(bool withEvent)
    {
      m_logger.Trace(string.Empty);

      UccChatHistoryBuddy chatBuddy = m_chatClient.ChatHistoryManager.GetChatHistoryBuddyByJabberId(JabberId);
      if (chatBuddy == null)
        return;

      List<UccChatHistorySession> chatSessions = m_chatClient.ChatHistoryManager.GetChatHistorySessionsForBuddy(chatBuddy.BuddyKey, System.DateTime.MinValue, System.DateTime.MaxValue, string.Empty);
      if (chatSessions == null)
        return;

      if (chatSessions.Count == 0)
        return;

      chatSessions.Reverse();

      List<UccChatHistorySession> chatSessionsFiltered = new List<UccChatHistorySession>();
      var dates = new HashSet<System.DateTime>() {
        System.DateTime.Now.Date,
      };
      foreach (UccChatHistorySession chatSession in chatSessions)
      {
        if (chatSession.IsGroupChat)
          continue;
        if (dates.Contains(chatSession.Timestamp.Date))
        {
          chatSessionsFiltered.Add(chatSession);
          continue;
        }
        if (dates.Count == MaxChatHistoryDaysLoad)
          break;
        dates.Add(chatSession.Timestamp.Date);
        chatSessionsFiltered.Add(chatSession);
      }
      chatSessionsFiltered.Reverse(); // back to old order

      List<UccChatHistoryMessage> chatMessages = new List<UccChatHistoryMessage>();
      Dictionary<long, UccChatHistoryBuddy> chatParticipats = new Dictionary<long, UccChatHistoryBuddy>();
      HashSet<long> groupChatSessions = new HashSet<long>();
      foreach (UccChatHistorySession cs in chatSessionsFiltered)
      {
        var chatMessagesOfSession = m_chatClient.ChatHistoryManager.GetChatHistoryMessagesForSession(cs.SessionKey);
        if (chatMessagesOfSession != null)
        {
          if (cs.IsGroupChat)
            groupChatSessions.Add(cs.SessionKey);
          foreach (UccChatHistoryBuddy p in cs.Participants)
            chatParticipats[p.BuddyKey] = p;
          chatMessages.AddRange(chatMessagesOfSession);
        }
      }

      if (chatMessages.Count > MaxChatHistoryMessageLoad)
        chatMessages.RemoveRange(0, chatMessages.Count - MaxChatHistoryMessageLoad);

      var sender = string.Empty;
      var displayName = string.Empty;

      foreach (UccChatHistoryMessage chatHistoryMessage in chatMessages)
      {
        if (chatHistoryMessage.Outbound && groupChatSessions.Contains(chatHistoryMessage.SessionKey))
        {
          sender = m_chatClient.OwnJabberId;
          displayName = m_chatClient.OwnDisplayName;
        }
        else
        {
          if (chatParticipats.TryGetValue(chatHistoryMessage.BuddyKey, out UccChatHistoryBuddy cb))
          {
            sender = cb.JabberId;
            displayName = cb.Name;
          }
        }
        if (string.IsNullOrEmpty(sender))
          continue;
        if (string.IsNullOrEmpty(displayName))
          displayName = sender;
        UccChatMessage chatMessage = new UccChatMessage(sender, string.Empty, SessionId, chatHistoryMessage.MessageText, chatHistoryMessage.Outbound, chatHistoryMessage.Timestamp, displayName, false);
        if (AddChatMessageIfNoDuplicate(chatMessage, chatHistoryMessage.MessageKey))
        {
          if (withEvent)
            ServerConnection.EventQueue.Enqueue(new UccChatMessageEvent(chatMessage, string.Empty, string.Empty, false, false, 0, false, false));
        }
      }
    }

    internal void AddFileTransferProgressChatMessage(string jabberIdSender, string packetId, string fileName, string transferId, System.DateTime timestamp, string displayName, bool showPopUp, bool outbound)
    {
      var peerId = this.JabberId;
      if (!string.IsNullOrEmpty(jabberIdSender))
        peerId = UccUtils.RemoveResourceFromJabberId(jabberIdSender);

      var chatMessage = new UccChatMessage(peerId, packetId, SessionId, fileName, outbound, timestamp, displayName, showPopUp);
      ServerConnection.EventQueue.Enqueue(new UccChatMessageEvent(chatMessage, fileName, transferId, true, false, 0, IsMultiUserChat, false));
    }

    internal UccChatMessage AddReceivedChatMessage(string jabberIdSender, string packetId, string messageText, System.DateTime timestamp, string displayName, bool isRealJabberId, bool showPopUp, bool wasCarbonCopy)
    {
      LastReceivedJabberId = jabberIdSender;
      string jabberIdSenderTrimmed = UccUtils.RemoveResourceFromJabberId(jabberIdSender);
      bool receivedPacketIdIsNotEmpty = !string.IsNullOrEmpty(packetId);
      if (!receivedPacketIdIsNotEmpty)
        packetId = System.Guid.NewGuid().ToString();
      displayName = m_chatClient.GetDisplayNameForJabberId(jabberIdSender);
      UccChatMessage chatMessage = new UccChatMessage(jabberIdSenderTrimmed, packetId, SessionId, messageText, false, timestamp, displayName, showPopUp);
      AddChatMessageIfNoDuplicate(chatMessage, -1);
      ServerConnection.EventQueue.Enqueue(new UccChatMessageEvent(chatMessage, string.Empty, string.Empty, true, false, 0, IsMultiUserChat, wasCarbonCopy));
      if (receivedPacketIdIsNotEmpty)
        ReceiveComposingNotification(jabberIdSenderTrimmed, packetId, false);
      m_chatClient.ChatHistoryManager.AddChatMessageToHistoryAsync(chatMessage, this, isRealJabberId);
      return chatMessage;
    }

    internal void OnConnectionClosedOnError(java.lang.Exception e)
    {
      var dateThreshholdForWarning = System.DateTime.Now.Subtract(new System.TimeSpan(0, 1, 0));
      UccChatMessage chatMessage = null;
      lock (m_chatMessages)
      {
        int index = m_chatMessages.FindLastIndex(msg => msg.Outbound && msg.Timestamp >= dateThreshholdForWarning);
        if (index == -1)
          return;
        chatMessage = m_chatMessages[index];
      }
      ServerConnection.EventQueue.Enqueue(new UccChatMessageEvent(chatMessage, string.Empty, string.Empty, true, true, 503, IsMultiUserChat, false));
    }

    internal void AddReceivedChatMessageError(string jabberIdSender, string packetId, string messageText, System.DateTime timestamp, int errorCode)
    {
      if (LastReceivedJabberId == jabberIdSender)
        LastReceivedJabberId = "";
      string jabberIdSenderTrimmed = UccUtils.RemoveResourceFromJabberId(jabberIdSender);
      string resourceSender = UccUtils.GetResourceFromJabberId(jabberIdSender);
      string displayName = m_chatClient.GetDisplayNameForJabberId(jabberIdSender);
      UccChatMessage chatMessage = new UccChatMessage(jabberIdSenderTrimmed, packetId, SessionId, messageText, true, timestamp, displayName, false);
      ServerConnection.EventQueue.Enqueue(new UccChatMessageEvent(chatMessage, string.Empty, string.Empty, true, true, errorCode, IsMultiUserChat, false));
      ReceiveComposingNotification(jabberIdSenderTrimmed, packetId, false);
    }

    internal UccChatMessage AddSentChatMessage(string packetId, string messageText, System.DateTime timestamp, bool showChatTab, bool wasCarbonCopy)
    {
      UccChatMessage chatMessage = new UccChatMessage(JabberId, packetId, SessionId, messageText, true, timestamp, "", false);
      AddChatMessageIfNoDuplicate(chatMessage, -1);
      ServerConnection.EventQueue.Enqueue(new UccChatMessageEvent(chatMessage, string.Empty, string.Empty, showChatTab, false, 0, IsMultiUserChat, wasCarbonCopy));
      m_chatClient.ChatHistoryManager.AddChatMessageToHistoryAsync(chatMessage, this, !IsMultiUserChat);
      return chatMessage;
    }

    private bool AddChatMessageIfNoDuplicate(UccChatMessage newChatMessage, long chatHistoryMessageKey)
    {
      lock (m_chatMessages)
      {
        if (!string.IsNullOrEmpty(newChatMessage.PacketId))
        {
          if (m_packetIds.Contains(newChatMessage.PacketId))
            return false;
          m_logger.Trace("Add chat message {0}", newChatMessage.PacketId);
          m_packetIds.Add(newChatMessage.PacketId);
        }
        if (chatHistoryMessageKey != -1)
        {
          if (m_historymessageKeys.Contains(chatHistoryMessageKey))
            return false;
          m_historymessageKeys.Add(chatHistoryMessageKey);
        }
        if (m_chatMessageKeys.Contains(newChatMessage.ChatMessageKey))
          return false;
        m_chatMessageKeys.Add(newChatMessage.ChatMessageKey);
        m_chatMessages.Add(newChatMessage);
        m_chatMessages.Sort();
        return true;
      }
    }

    internal void ReceiveComposingNotification(string jabberIdSender, string packetId, bool composing)
    {
      ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(SessionId, (composing ? UccChatSessionInfo.PeerStartedTyping : UccChatSessionInfo.PeerStoppedTyping), false, false, IsMultiUserChat, jabberIdSender, string.Empty, string.Empty, false));
    }

    internal void TriggerDelayedListingOfMultiUserChatParticipants()
    {
      m_logger.Trace(string.Empty);
      m_delayedMultiUserChatParticipantListingTimer.Change(1000, System.Threading.Timeout.Infinite);
    }

    private void OnDelayedMultiUserChatParticipantListingTimer_Elapsed(object sender)
    {
      m_logger.Trace(string.Empty);
      ListMultiUserChatParticipants();
    }

    internal void ListMultiUserChatParticipants()
    {
      m_logger.Trace(string.Empty);
      if (m_multiUserChat == null)
        return;
      try
      {
        var occupants = m_multiUserChat.getOccupants();
        var participants = new List<UccMultiuserChatParticipant>();
        while (occupants.hasNext())
        {
          try
          {
            var jabberId = (string)occupants.next();
            var occupant = m_multiUserChat.getOccupant(jabberId);
            if (occupant == null)
              continue;
            var longJabberId = occupant.getJid();
            var shortJabberId = UccUtils.RemoveResourceFromJabberId(longJabberId);
            if (shortJabberId == m_chatClient.OwnJabberId)
              continue;
            string displayName = occupant.getNick();
            UccRosterEntry rosterEntry = m_chatClient.RosterManager.GetRosterEntryForJabberId(shortJabberId, true, out displayName);
            if (rosterEntry != null)
            {
              if (string.IsNullOrEmpty(displayName))
                displayName = rosterEntry.DisplayName;
              m_groupChatBuddies[longJabberId] = rosterEntry;
            }
            else if (string.IsNullOrEmpty(displayName))
              displayName = shortJabberId;
            m_logger.Trace("{0}", shortJabberId, displayName);
            if (!m_multiUserChatParticipants.Contains(longJabberId))
              MultiUserChatPeerJoined(longJabberId, displayName, false);
            participants.Add(new UccMultiuserChatParticipant(longJabberId, displayName));
          }
          catch (System.Exception)
          {
          }
        }
        ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(SessionId, UccChatSessionInfo.MultiUserChatParticipants, participants));
      }
      catch (System.Exception e)
      {
        m_logger.ErrorException(string.Empty, e);
      }
    }

    internal void MultiUserChatPeerJoined(string jabberId, string displayName, bool withEvent)
    {
      m_logger.Trace("{0}, {1}, send event: {2}", jabberId, displayName, withEvent);
      m_multiUserChatParticipants.Add(jabberId);
      string jabberleanId = UccUtils.RemoveResourceFromJabberId(jabberId);
      if (jabberleanId != jabberId)
      {
        m_multiUserChatParticipantsClean.Add(jabberleanId);
        string loginId = UccUtils.GetUserIdFromJabberId(jabberleanId);
        m_multiUserChatParticipantsLoginIds.Add(loginId);
      }
      if (!withEvent)
        return;
      ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(SessionId, UccChatSessionInfo.PeerJoinedMultiUserChat, false, false, IsMultiUserChat, jabberId, displayName, Subject, false));
    }

    internal void MultiUserChatPeerLeft(string jabberId, string displayName)
    {
      m_multiUserChatParticipants.Remove(jabberId);
      string jabberleanId = UccUtils.RemoveResourceFromJabberId(jabberId);
      if (jabberleanId != jabberId)
      {
        m_multiUserChatParticipantsClean.Remove(jabberleanId);
        string loginId = UccUtils.GetUserIdFromJabberId(jabberleanId);
        m_multiUserChatParticipantsLoginIds.Remove(loginId);
      }
      ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(SessionId, UccChatSessionInfo.PeerLeftMultiUserChat, false, false, IsMultiUserChat, jabberId, displayName, Subject, false));
    }

    #region These functions are communicating with the multi user chat object.

    public void invitationDeclined(string invitee, string reason)
    {
    }

    public void adminGranted(string str)
    {
    }

    public void adminRevoked(string str)
    {
    }

    public void banned(string str1, string str2, string str3)
    {
    }

    public void joined(string jabberIdJoined)
    {
      m_logger.Trace("Multi user chat joined: {0}", jabberIdJoined);

      string displayName = string.Empty;
      string realJabberId = string.Empty;
      bool isSelf = false;
      GetJabberIdAndDisplayNameForChatRoomParticipant(jabberIdJoined, out realJabberId, out displayName, out isSelf);

      if (isSelf)
        return;

      MultiUserChatPeerJoined(realJabberId, displayName, true);
    }

    public void kicked(string str1, string str2, string str3)
    {
    }

    public void left(string jabberIdLeft)
    {
      m_logger.Trace("Multi user chat left: {0}", jabberIdLeft);

      string displayName = string.Empty;
      string realJabberId = string.Empty;
      bool isSelf = false;
      GetJabberIdAndDisplayNameForChatRoomParticipant(jabberIdLeft, out realJabberId, out displayName, out isSelf);

      if (isSelf)
        return;

      MultiUserChatPeerLeft(realJabberId, displayName);
    }

    public void membershipGranted(string str)
    {
    }

    public void membershipRevoked(string str)
    {
    }

    public void moderatorGranted(string str)
    {
    }

    public void moderatorRevoked(string str)
    {
    }

    public void nicknameChanged(string str1, string str2)
    {
    }

    public void ownershipGranted(string str)
    {
    }

    public void ownershipRevoked(string str)
    {
    }

    public void voiceGranted(string str)
    {
    }

    public void voiceRevoked(string str)
    {
    }

    #endregion

    internal void OnCarbonCopyReceived(Message message, bool outbound)
    {
      if (outbound)
      {
        var messageText = message.getBody();
        messageText = messageText.Replace("\n", "\r\n");
        AddSentChatMessage(message.getPacketID(), messageText, System.DateTime.Now, false, true);
      }
      else
        processMessage(m_chat, message, true);
    }

    /// <summary>
    /// Process a received chat message.
    /// </summary>
    /// <param name="chat"></param>
    /// <param name="message"></param>
    public void processMessage(Chat chat, Message message)
    {
      processMessage(chat, message, false);
    }

    /// <summary>
    /// Process a received chat message.
    /// </summary>
    /// <param name="chat"></param>
    /// <param name="message"></param>
    public void processMessage(Chat chat, Message message, bool wasCarbonCopy)
    {
      if (message == null)
        return;

      bool wasError = false;
      int errorCode = 0;

#pragma warning disable 0219
      UccChatClient.LogPacket(false, message, "UccChatSession.processMessage");
#pragma warning restore 0219

      XMPPError error = message.getError();
      if (error != null && error.getCode() != 0)
      {
        wasError = true;
        errorCode = error.getCode();
        m_logger.Trace("received chat error: {0}", error.getCode());
      }

      m_chatOfLastReceivedMessage = chat;

      string sender = message.getFrom();
      string messageText = message.getBody();

      if (string.IsNullOrEmpty(messageText))
        return;

      if (!m_chatClient.IsChatAllowed)
      {
        m_logger.Warn("Own chat prio is set to {0}, do not use chat.", m_chatClient.OwnPresencePriority);
        return;
      }

      messageText = messageText.Replace("\n", "\r\n");

      if (wasError)
      {
        AddReceivedChatMessageError(sender, message.getPacketID(), messageText, System.DateTime.Now, errorCode);
        return;
      }

      var timestamp = System.DateTime.Now;
      var delayExtension = message.getExtension("x", "jabber:x:delay") as DelayExtension;
      if (delayExtension != null)
      {
        var delayTimestamp = delayExtension.GetDate();
        if (delayTimestamp != System.DateTime.MinValue)
        {
          timestamp = delayTimestamp;
          m_logger.Trace("Is delayed message. Timestamp: {0}", timestamp);
        }
      }

      AddReceivedChatMessage(sender, message.getPacketID(), messageText, timestamp, string.Empty, true, true, wasCarbonCopy);
    }

    /// <summary>
    /// Send a chat message via the Internet (client to server).
    /// </summary>
    /// <param name="messageText">Chat message text</param>
    internal string SendChatMessageInternal(string messageText, bool addNoficicationRequests, string threadId, ref bool wasError, ref int errorCode)
    {
      var packetId = string.Empty;
      wasError = false;
      errorCode = 0;
      try
      {
        var sendJabberId = LastReceivedJabberId;
        if (string.IsNullOrEmpty(sendJabberId))
          sendJabberId = JabberId;

        m_logger.Trace("Send chat message to " + sendJabberId);

        Message message = new Message(sendJabberId, Message.Type.chat);
        message.setBody(messageText);
        DeliveryReceiptManager.addDeliveryReceiptRequest(message);

        if (!string.IsNullOrEmpty(threadId))
          message.setThread(threadId);

        if (addNoficicationRequests)
          MessageEventManager.addNotificationsRequests(message, true, true, false, true);

        packetId = message.getPacketID();

        if (m_chatOfLastReceivedMessage != null)
        {
          try
          {
            UccChatClient.LogPacket(true, message, "UccChatSession.SendChatMessageInternal");
            m_chatOfLastReceivedMessage.sendMessage(message);
            return packetId;
          }
          catch (System.Exception)
          {
            m_chatOfLastReceivedMessage = null;
          }
        }
        if (m_chat != null)
        {
          try
          {
            UccChatClient.LogPacket(true, message, "UccChatSession.SendChatMessageInternal");
            m_chat.sendMessage(message);
            return packetId;
          }
          catch (System.Exception)
          {
            m_chat = null;
          }
        }
        var connection = m_chatClient.OpenFireConnection;
        if (connection != null)
        {
          UccChatClient.LogPacket(true, message, "UccChatSession.SendChatMessageInternal");
          connection.sendPacket(message);
          return packetId;
        }
      }
      catch (System.Exception ex)
      {
        m_logger.ErrorException("Could not send chat message.", ex);
      }
      wasError = true;
      errorCode = 503;
      return packetId;
    }

    /// <summary>
    /// Send a notification of typing status.
    /// </summary>
    /// <param name="isTyping">True, if own text is typed, false otherwise.</param>
    internal void SendTypingNotification(bool isTyping)
    {
      m_chatClient.SetChatState(isTyping ? ChatState.composing : ChatState.active, m_chat);
    }

    /// <summary>
    /// Process notification of the remote contact's typing state.
    /// </summary>
    /// <param name="c"></param>
    /// <param name="cs"></param>
    public void stateChanged(Chat c, ChatState cs)
    {
      ReceiveComposingNotification(JabberId, string.Empty, cs == ChatState.composing);
    }

    /// <summary>
    /// Process a packet for chat message in multi user chat (read by convenience function).
    /// The message is processed it it is from another chat participant.
    /// </summary>
    /// <param name="receivedPacket">The received packet</param>
    public void processPacket(Packet receivedPacket)
    {
      if (receivedPacket == null)
        return;

      try
      {
        Message message = receivedPacket as Message;

        if (message == null)
          return;

        bool wasError = false;
        bool isSelf = false;
        int errorCode = 0;

#pragma warning disable 0219
        UccChatClient.LogPacket(false, message, "UccChatSession.processPacket");
#pragma warning restore 0219

        XMPPError error = receivedPacket.getError();
        if (error != null && error.getCode() != 0)
        {
          wasError = true;
          errorCode = error.getCode();
          m_logger.Trace("received chat error: {0}", error.getCode());
        }

        string messageText = message.getBody();

        if (string.IsNullOrEmpty(messageText))
          return;

        string sender = receivedPacket.getFrom();
        string displayName = string.Empty;
        string realJabberId = string.Empty;
        bool isRealJabberId = false;
        isRealJabberId = GetJabberIdAndDisplayNameForChatRoomParticipant(sender, out realJabberId, out displayName, out isSelf);
        m_logger.Trace("receivedPacket {0}", sender);

        messageText = messageText.Replace("\n", "\r\n");

        if (wasError)
        {
          AddReceivedChatMessageError(realJabberId, message.getPacketID(), messageText, System.DateTime.Now, errorCode);
        }
        else
        {
          var timestamp = System.DateTime.Now;
          var isDelayedPacket = false;
          var extension = message.getExtension("x", "jabber:x:delay");
          if (extension != null)
          {
            var delayExtension = extension as DelayExtension;
            if (delayExtension != null)
            {
              var delayTimestamp = delayExtension.GetDate();
              if (delayTimestamp != System.DateTime.MinValue)
              {
                this.TriggerDelayedListingOfMultiUserChatParticipants();
                isDelayedPacket = true;
                timestamp = delayTimestamp;
              }
            }
          }

          if (isSelf)
          {
            if (isDelayedPacket) // Ignore own normal packets in chat rooms, the chat message was already processed when it was sent.
              AddSentChatMessage(message.getPacketID(), messageText, timestamp, false, false);
            return;
          }

          AddReceivedChatMessage(realJabberId, message.getPacketID(), messageText, timestamp, displayName, isRealJabberId, true, false);
        }
      }
      catch (System.Exception)
      {
      }
    }

    private bool GetJabberIdAndDisplayNameForChatRoomParticipant(string jabberIdSender, out string realJabberId, out string displayName, out bool isSelf)
    {
      realJabberId = string.Empty;
      displayName = string.Empty;
      isSelf = false;
      try
      {
        string resourceSender = UccUtils.GetResourceFromJabberId(jabberIdSender);
        if (resourceSender == m_ownMultiUserChatNickName)
        {
          realJabberId = m_chatClient.OwnJabberId;
          displayName = m_chatClient.OwnDisplayName;
          isSelf = true;
          return true;
        }

        // Use cached entries from occupant lists if possible
        UccRosterEntry rosterEntry = null;
        if (m_groupChatBuddies.TryGetValue(jabberIdSender, out rosterEntry))
        {
          realJabberId = rosterEntry.JabberId;
          displayName = rosterEntry.DisplayName;
          return true;
        }

        // Prefer the real jabber ID of the occupant as reported by the chat server
        var occupant = m_multiUserChat.getOccupant(jabberIdSender);
        if (occupant != null && !string.IsNullOrEmpty(occupant.getJid()))
        {
          realJabberId = UccUtils.RemoveResourceFromJabberId(occupant.getJid());
          rosterEntry = m_chatClient.RosterManager.GetRosterEntryForJabberId(realJabberId, true, out displayName);
          if (rosterEntry != null)
          {
            if (string.IsNullOrEmpty(displayName))
              displayName = rosterEntry.DisplayName;
            // Memorize for next time, display names won't change that often for a single chat session
            m_groupChatBuddies[jabberIdSender] = rosterEntry;
          }
          else
            displayName = realJabberId;
          return true;
        }

        // Try to parse senders format like "peer name <peer@domain.of.chat.server>"
        if (resourceSender.Contains("<") && resourceSender.EndsWith(">"))
        {
          int bi = resourceSender.IndexOf("<");
          displayName = resourceSender.Substring(0, bi).Trim();
          realJabberId = resourceSender.Substring(bi + 1, resourceSender.Length - bi - 2).Trim();
          return true;
        }
        // Try to parse senders format like "peer name (peer@domain.of.server)"
        if (resourceSender.Contains("(") && resourceSender.EndsWith(")"))
        {
          int bi = resourceSender.IndexOf("(");
          displayName = resourceSender.Substring(0, bi).Trim();
          realJabberId = resourceSender.Substring(bi + 1, resourceSender.Length - bi - 2).Trim();
          return true;
        }

        realJabberId = m_chatClient.RosterManager.GetJabberIdForDisplayName(resourceSender);
        if (!string.IsNullOrEmpty(realJabberId))
        {
          displayName = m_chatClient.GetDisplayNameForJabberId(realJabberId);
          return true;
        }

        if (resourceSender.Contains("@"))
        {
          realJabberId = resourceSender;
          displayName = resourceSender;
          return true;
        }

        if (m_chatClient.RosterManager.IsKnownJabberId(resourceSender + "@" + m_ownDomain))
        {
          realJabberId = resourceSender + "@" + m_ownDomain;
          displayName = m_chatClient.GetDisplayNameForJabberId(realJabberId);
          if (string.IsNullOrEmpty(displayName))
          {
            displayName = resourceSender;
            return false;
          }
          return true;
        }

        realJabberId = resourceSender;
        displayName = resourceSender;

        return false;
      }
      catch (System.Exception e)
      {
        m_logger.ErrorException(string.Empty, e);
      }

      return false;
    }

    internal void InviteToMultiUserChatSessionAsync(string jabberId, bool ignoreWhenAlreadyParticipant)
    {
      m_chatClient.EnqueueAsyncChatSessionAction(() => InviteToMultiUserChatSession(jabberId, ignoreWhenAlreadyParticipant), "InviteToMultiUserChatSessionAsync", false);
    }

    internal void InviteToMultiUserChatSession(string jabberId, bool ignoreWhenAlreadyParticipant)
    {
      if (m_multiUserChat == null)
        return;
      try
      {
        if (ignoreWhenAlreadyParticipant)
        {
          string jabberIdClean = UccUtils.RemoveResourceFromJabberId(jabberId);
          string jabberIdLogin = UccUtils.GetUserIdFromJabberId(jabberId);
          if (m_multiUserChatParticipants.Contains(jabberId))
            return;
          if (m_multiUserChatParticipants.Contains(jabberIdClean))
            return;
          if (m_multiUserChatParticipants.Contains(jabberIdLogin))
            return;
          if (m_multiUserChatParticipantsClean.Contains(jabberIdClean))
            return;
          if (m_multiUserChatParticipantsLoginIds.Contains(jabberIdLogin))
            return;
        }
        m_logger.Info("Invite {0} to multi user chat.", jabberId);
        m_multiUserChat.invite(jabberId, UccUtils.GetString("ChatJoinChatRoomMessage"));
      }
      catch (System.Exception e)
      {
        m_logger.ErrorException("Could not send invitation to multi user chat.", e);
      }
    }

    /// <summary>
    /// Destroy multi use chat session if possible.
    /// </summary>
    internal void DestroyMultiUserChat()
    {
      if (!IsOwnMultiUserChat)
        return;
      if (m_multiUserChat == null)
        return;
      try
      {
        m_multiUserChat.removeInvitationRejectionListener(this);
        m_multiUserChat.removeMessageListener(this);
        m_multiUserChat.removeParticipantStatusListener(this);
        m_multiUserChat.destroy(UccUtils.GetString("ChatChatRoomClosing"), "");
      }
      catch (System.Exception e)
      {
        m_logger.ErrorException("Could not destroy multi user chat.", e);
      }
      m_multiUserChat = null;
    }
    internal void LeaveMultiUserChat()
    {
      try
      {
        if (!IsMultiUserChat)
          return;
        if (m_multiUserChat == null)
          return;
        try
        {
          m_multiUserChat.removeInvitationRejectionListener(this);
          m_multiUserChat.removeMessageListener(this);
          m_multiUserChat.removeParticipantStatusListener(this);
          m_multiUserChat.leave();
        }
        catch (System.Exception e)
        {
          m_logger.ErrorException("Could not leave multi user chat.", e);
        }
      }
      catch (System.Exception)
      {
      }
    }

    internal string SendMultiUserChatMessageInternal(string messageText, ref bool wasError, ref int errorCode)
    {
      wasError = false;
      errorCode = 0;
      try
      {
        if (m_isMultiUserChatClosed)
          m_logger.Warn("Do not send multi user chat message, session has been closed already. {0}", JabberId);
        else
        {
          m_logger.Trace("Send multi user chat message to {0}", JabberId);
          if (m_multiUserChat != null)
          {
            var message = new Message(JabberId, Message.Type.groupchat);
            message.setBody(messageText);
            UccChatClient.LogPacket(true, message, "UccChatSession.SendMultiUserChatMessageInternal");
            m_multiUserChat.sendMessage(message);
            return message.getPacketID();
          }
        }
      }
      catch (System.Exception e)
      {
        m_logger.ErrorException("Could not sent multi user chat message", e);
      }
      wasError = true;
      errorCode = 503;
      return string.Empty;
    }

    /// <summary>
    /// Subject of the multi user chat has changed.
    /// </summary>
    /// <param name="subject">New subject</param>
    /// <param name="jabberIdRoomWithResource">Jabber ID of chat room</param>
    public void subjectUpdated(string subject, string jabberIdRoomWithResource)
    {
      m_logger.Trace("{0} / {1}", subject, jabberIdRoomWithResource);

      Subject = subject;
      ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(SessionId, UccChatSessionInfo.SubjectChanged, false, false, IsMultiUserChat, JabberId, string.Empty, Subject, false));
    }

    /// <summary>
    /// IDisposable implementation, unregister event handlers.
    /// </summary>
    public void Dispose()
    {
      if (m_multiUserChat != null)
      {
        m_multiUserChat.removeInvitationRejectionListener(this);
        m_multiUserChat.removeMessageListener(this);
        m_multiUserChat.removeParticipantStatusListener(this);
        m_multiUserChat.removeSubjectUpdatedListener(this);
        
        if (m_delayedMultiUserChatParticipantListingTimer != null)
        {
          m_delayedMultiUserChatParticipantListingTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
          m_delayedMultiUserChatParticipantListingTimer.Dispose();
          m_delayedMultiUserChatParticipantListingTimer = null;
        }
      }
      m_chat?.removeMessageListener(this);
      m_chatClient = null;
    }
#endif
  }
}
