using NLog;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using java.io;
using java.util;
using org.jivesoftware.smack;
using org.jivesoftware.smack.filter;
using org.jivesoftware.smack.packet;
using org.jivesoftware.smack.provider;
using org.jivesoftware.smackx;
using org.jivesoftware.smackx.filetransfer;
using org.jivesoftware.smackx.forward;
using org.jivesoftware.smackx.muc;
using org.jivesoftware.smackx.pubsub;
using org.jivesoftware.smackx.receipts;
using System.IO;
using System.Net.NetworkInformation;
using UcClient;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Linq;


namespace UccAPI
{
    /// <summary>
    /// Inherits the sequential action queue used by every ...Async method and implements the Smack
    /// listener interfaces itself. Because of this one instance is both the filter and the handler
    /// for the packets it registers for in Login.
    /// </summary>
    public class UccChatClient : UccSequentialActionProcessor, ConnectionListener, PacketListener, PacketFilter, ChatManagerListener, ReceiptReceivedListener, InvitationListener, FileTransferListener
    {
        /// <summary>
        /// Per-instance logger; a headless client logs under the server connection's logger name,
        /// as chosen in the constructor.
        /// </summary>
        private readonly Logger m_logger;
        #region member variables

	    /// <summary>
	    /// Settings of the current login, assigned in Login before connecting and reset to null by
	    /// Logout. Login compares new settings against them to decide whether the running
	    /// connection can be kept.
	    /// </summary>
	    private UccConnectionSettings m_connectionSettings;
        private bool                  m_isServerUsingActiveDirectoryAuthentication;
        /// <summary>
        /// Held by Login and Logout for their whole run, so building and tearing down a connection
        /// never interleave.
        /// </summary>
        private readonly object       m_xmppConnectionLock = new object();
        private XMPPConnection        m_xmppConnection;
        private ChatManager           m_chatManager;
        private ChatStateManager      m_chatStateManager;
        private FileTransferManager   m_fileTransferManager;
        private DeliveryReceiptManager m_deliveryReceiptManager;
        /// <summary>
        /// Sessions keyed by bare JID for single chats or by room JID for multi-user chats. Its
        /// monitor also guards m_sessionIdToChatSessions, so code updates both maps together under
        /// lock(_jabberIdToChatSession).
        /// </summary>
        private readonly Dictionary<string, UccChatSession> _jabberIdToChatSession;
        /// <summary>
        /// The same session objects as _jabberIdToChatSession, keyed by SessionId, which is the key
        /// the session-facing methods receive.
        /// </summary>
        private readonly Dictionary<string, UccChatSession> m_sessionIdToChatSessions;

        /// <summary>
        /// Last requested own state; it is kept while logged out, but OwnPresenceState reports
        /// Unavailable then.
        /// </summary>
        private UccXmppPresenceState m_ownPresenceState;

        /// <summary>
        /// Periodic trigger for UpdateChatHistoryFromServerNow. Both timers are created together in
        /// StartAutomaticChatHistorySynchronization and disposed together in
        /// StopAutomaticChatHistorySynchronization.
        /// </summary>
        private System.Threading.Timer m_syncChatHistoryTimer;
        private System.Threading.Timer m_syncChatHistoryWaitForResponsesTimer;
        private const string ChatRoomServiceName = "chatrooms";
        /// <summary>
        /// Peers already sent a remote-control subscribe; used to skip duplicate subscribes and
        /// unsubscribes for peers never subscribed.
        /// </summary>
        private readonly HashSet<string> m_remoteControlItemSubscriptions = new HashSet<string>();
        internal UccChatHistoryManager ChatHistoryManager;
        public UccRosterManager RosterManager;
        /// <summary>
        /// Outstanding archive list requests keyed by packet id; a reply is handled only while its
        /// id is still here. Locking this dictionary also guards
        /// m_syncRunningCollectionRetrieveRequests and both sync timers.
        /// </summary>
        private readonly ConcurrentDictionary<string, IqCollectionListRequest>  m_syncRunningCollectionListRequests = new ConcurrentDictionary<string, IqCollectionListRequest>();
        /// <summary>
        /// Outstanding archive retrieve requests keyed by packet id, one per conversation page
        /// being downloaded.
        /// </summary>
        private readonly ConcurrentDictionary<string, IqCollectionRetrieveRequest>  m_syncRunningCollectionRetrieveRequests = new ConcurrentDictionary<string, IqCollectionRetrieveRequest>();
        /// <summary>
        /// Files waiting for DoSendFile; each SendFile call enqueues one item and starts one task
        /// that dequeues one item.
        /// </summary>
        private readonly Queue<UccFileTransmitInfo>  m_fileTransmitQueue = new Queue<UccFileTransmitInfo>();
        /// <summary>
        /// Incoming transfer offers keyed by stream id, held until AcceptFile, RejectFile or Logout
        /// removes them.
        /// </summary>
        private readonly Dictionary<string, FileTransferRequest> m_pendingFiletransferRequestes = new Dictionary<string, FileTransferRequest>();
        private bool                  m_isLoggegdIn;
        /// <summary>
        /// Set once the create-node request is sent in Login. The remote-control send, subscribe
        /// and publish methods return early while it is false.
        /// </summary>
        private bool m_registeredRemoteControlNode;

        /// <summary>
        /// Class-wide logger, needed because LogPacket is static.
        /// </summary>
        private static readonly Logger m_staticLogger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static switches read by LogPacket. When LogXmppMessages is false no packet is serialized
        /// at all; LogChatMessageBody decides whether message bodies are stripped from the trace.
        /// </summary>
        internal static bool LogXmppMessages = false;
        internal static bool LogChatMessageBody = false;

        #endregion

        #region event definition

        public event OnFileTransferProgressChangedHandler  FileTransferProgressChanged;
        public event OnChatClientLoginEventHandler         ChatClientLoggedInEvent;
        public event OnChatClientPresenceUpdatedEventHandler ChatClientPresenceUpdatedEvent;
        public event NewChatHistoryBuddyHandler NewChatHistoryBuddyEvent;
        public event NewChatHistorySessionHandler NewChatHistorySessionEvent;
        public event NewChatHistoryMessageHandler NewChatHistoryMessageEvent;
        public event ChatHistoryLoadedHandler ChatHistoryLoadedEvent;
        public event ChatHistoryImportedHandler ChatHistoryImportedEvent;
        public event RemoteControlRequestFromPeer ReceivedRemoteControlRequestFromPeer;
        internal event MouseMovedEventFromRemoteHandler RemoteControlMouseMovedEvent;
        internal event MouseButtonEventFromRemoteHandler RemoteControlMouseButtonEvent;
        internal event MouseWheelEventFromRemoteHandler RemoteControlMouseWheelEvent;
        internal event KeypressEventFromRemoteHandler RemoteControlKeypressEvent;
        public event CommandEventFromRemoteHandler RemoteControlCommandEvent;

        #endregion

        #region properties

        internal      string          OwnDisplayName                  { get; private set; }   
        internal      string          OwnXmppDomain                   { get; private set; }   
        internal      string          OwnMultiUserChatNickName        { get; private set; }
        /// <summary>
        /// Holds the cleaned form of the last requested message, whereas the presence packets sent
        /// to the server carry the uncleaned text.
        /// </summary>
        public        string          OwnPresenceMessage              { get; private set; } = string.Empty;
        /// <summary>
        /// Own presence priority. A negative value both disables chat through IsChatAllowed and
        /// makes BuildPresencePacket send available/xa.
        /// </summary>
        internal      int             OwnPresencePriority             { get; private set; }

        /// <summary>
        /// Gate checked before sending messages, creating or finding sessions, inviting and
        /// answering invitations. Chat needs a non-negative priority and any state other than
        /// Unavailable. Example: priority 0 with Away allows chat, while priority -1 blocks it
        /// whatever the state.
        /// </summary>
        internal      bool            IsChatAllowed                   { get { return ((OwnPresencePriority >= 0) && (m_ownPresenceState != UccXmppPresenceState.Unavailable)); } }            

        /// <summary>
        /// When set, Login reopens the sessions listed in SavedJabberIdsToUserFromOpenChatsAsXml
        /// after presence has been recorded.
        /// </summary>
        public        bool            OpenChatsFromLastSession        { get; set; }
        public        string          SavedJabberIdsToUserFromOpenChatsAsXml { get; set; }


        /// <summary>
        /// Display names per JID, filled by GetDisplayNameForJabberId and emptied only by Logout;
        /// an entry is not refreshed while logged in.
        /// </summary>
        private Dictionary<string, string> _cachedDisplayNames = new Dictionary<string, string>();
        /// <summary>
        /// Bare JID login@domain. After login the domain is the server's service name, which need
        /// not equal the host used to connect.
        /// </summary>
        public string       OwnJabberId                     { get; private set; }        
        /// <summary>
        /// Bare JID plus the resource string passed to login; used as sender of the pubsub and
        /// carbon requests.
        /// </summary>
        public string       OwnFullJabberId                 { get; private set; }        
        /// <summary>
        /// Status text sent with the Unavailable presence in Logout's disconnect and in the
        /// logged-out event raised there.
        /// </summary>
        public string       OwnOfflineMessage               { get; set; }
        public UccXmppPresenceState OwnPresenceState
        {
            get
            {
                // Reports Unavailable whenever the client is not logged in, regardless of the
                // recorded state.
                return IsLoggedIn ? m_ownPresenceState : UccXmppPresenceState.Unavailable;
            }
        }

        /// <summary>
        /// Set by connectionClosedOnError; cleared by Login, Logout, a successful reconnect, or
        /// just before a stream conflict triggers a new login.
        /// </summary>
        public bool         IsConnectionClosedOnError      { get; private set; }

        /// <summary>
        /// Copied from the server connection at construction and used to choose the logger.
        /// </summary>
        internal bool                       IsHeadlessClient          { get; }
        internal UccServerConnection        ServerConnection          { get; }
        /// <summary>
        /// Raw Smack connection; it is null whenever logged out, so callers must check it.
        /// </summary>
        internal XMPPConnection             OpenFireConnection        { get { return m_xmppConnection; } }

        /// <summary>
        /// Every assignment, even of an unchanged value, raises ChatClientLoggedInEvent. A failed
        /// login followed by Logout therefore reports the logged-out state more than once.
        /// </summary>
        public bool IsLoggedIn
        {
            get
            {
                return m_isLoggegdIn;
            }
            set
            {
                m_isLoggegdIn = value;
                // The event reads OwnPresenceState, which already reflects the new value because
                // it depends on m_isLoggegdIn assigned above.
                SendOnChatClientLoggedInEvent(OwnPresenceState, OwnPresenceMessage);
            }
        }

        /// <summary>
        /// Toggles the history store and ignores unchanged values. Enabling opens the database only
        /// once own JID and display name are known; otherwise only the flag changes and Login opens
        /// the database later. Disabling closes it asynchronously.
        /// </summary>
        public bool ChatHistoryEnabled
        {
            get
            {
                return ChatHistoryManager.UseChatHistory;
            }
            set
            {
                if (ChatHistoryManager.UseChatHistory == value)
                {
                    return;
                }

                ChatHistoryManager.UseChatHistory = value;

                if (value)
                {
                    // Before the first Login there is no identity to name the database by, so only
                    // the flag is changed.
                    if (string.IsNullOrEmpty(OwnJabberId))
                    {
                        return;
                    }

                    if (string.IsNullOrEmpty(OwnDisplayName))
                    {
                        return;
                    }

                    // open database                     
                    ChatHistoryManager.OpenDatabaseAsync(OwnJabberId, OwnDisplayName);
                }
                else
                {
                    // close database
                    ChatHistoryManager.CloseDatabaseAsync();
                }
            }
        }

        #endregion

        #region ctor
        /// <summary>
        /// Identity strings start empty, never null. The history and roster managers receive this
        /// instance and are disposed with it.
        /// </summary>
        internal UccChatClient(UccServerConnection serverConnection)
        {            
            ServerConnection = serverConnection;
            IsHeadlessClient = serverConnection.IsHeadlessClient;
            // A headless client writes into the logger named by its server connection; otherwise
            // the class logger is used.
            m_logger = IsHeadlessClient ? LogManager.GetLogger(serverConnection.LoggerName) : LogManager.GetCurrentClassLogger();

            _jabberIdToChatSession   = new Dictionary<string, UccChatSession>();
            m_sessionIdToChatSessions = new Dictionary<string, UccChatSession>();

            OwnMultiUserChatNickName = string.Empty;
            OwnDisplayName = string.Empty;
            OwnXmppDomain = string.Empty;
            OwnJabberId = string.Empty;
            OwnFullJabberId = string.Empty;

            ChatHistoryManager = new UccChatHistoryManager(this);
            RosterManager = new UccRosterManager(this);
        }
        #endregion

        #region IDisposable/IUccClientPart implementation
        /// <summary>
        /// Logs out only while a connection object exists, then disposes both managers before the
        /// base sequential processor.
        /// </summary>
        public void Dispose()
        {
            if (m_xmppConnection != null)
            {
                Logout();
            }
            ChatHistoryManager.Dispose();
            RosterManager.Dispose();
            base.Dispose();
        }
        #endregion

        #region public functions

        /// <summary>
        /// Asynchronously login to XMPP server
        /// </summary>
        internal void LoginAsync(UccConnectionSettings settings, UccXmppPresenceState ownPresenceState, int priority, string ownPresenceMessage, string ownUserName, bool serverIsUsingActiveDirectoryAuthentication)
        {
            // Queues the login on the sequential processor, so it runs after earlier queued chat
            // actions and not on the caller's thread.
            EnqueueSequentialAction(() =>
            {
                Login(settings, ownPresenceState, priority, ownPresenceMessage, ownUserName, serverIsUsingActiveDirectoryAuthentication);
            }, "Chat Login");
        }

        /// <summary>
        /// Synchronous login.
        /// </summary>
        /// <param name="settings"> settings </param>
        /// <param name="ownPresenceState"> availability state </param>
        private void Login(UccConnectionSettings settings, UccXmppPresenceState ownPresenceState, int priority, string ownPresenceMessage, string ownUserName, bool serverIsUsingActiveDirectoryAuthentication)
        {
            // The whole login runs under the connection lock. If a connection object exists with
            // the same host, login id and password, only presence is refreshed; any other previous
            // settings are logged out first. On any exception the client is marked logged out and
            // Logout tears down whatever was built.
            lock(m_xmppConnectionLock)
            {
                m_logger.Trace("");

                IsConnectionClosedOnError = false;

                try
                {
                    if ((m_xmppConnection != null) && (m_connectionSettings != null))
                    {
                        // Reuse check: host, login id and password must all match the current
                        // settings for the existing connection to be kept.
                        if ((settings.NetworkHost == m_connectionSettings.NetworkHost) &&
                            (settings.LoginId     == m_connectionSettings.LoginId)     &&
                            (settings.SecurePassword.AreSeucreStringsEqual(m_connectionSettings.SecurePassword)))
                        {
                            m_logger.Debug("Keep chat session running, just update own presence");
                            SetOwnPresence(ownPresenceState, priority, ownPresenceMessage);
                            return;
                        }
                    }

                    // Different settings replace the old connection, so the old one is fully
                    // logged out before the new state is assigned.
                    if (m_connectionSettings != null)
                    {
                        Logout();
                    }

                    if (settings == null)
                    {
                        m_logger.Error("No connection settings available, cannot login chat client.");
                        return;
                    }

                    m_connectionSettings = settings;
                    m_isServerUsingActiveDirectoryAuthentication = serverIsUsingActiveDirectoryAuthentication;
                    OwnPresencePriority = priority;
                    string host          = m_connectionSettings.NetworkHost;
                    int    port          = m_connectionSettings.UciPort;
                    string loginId       = m_connectionSettings.LoginId;

                    // Provisional identity based on the configured host, rebuilt after login from
                    // the server's service name. Example: login id u1 on host h gives OwnJabberId
                    // u1@h and nickname "Name <u1@h>".
                    OwnDisplayName = ownUserName;
                    OwnXmppDomain = host;
                    OwnMultiUserChatNickName = OwnDisplayName + " <" + loginId + "@" + OwnXmppDomain + ">";
                    OwnJabberId = loginId + "@" + OwnXmppDomain;
                    OwnFullJabberId = OwnJabberId;

                    // open chat history database already here for  listening onpresence changes for received sent messages
                    ChatHistoryManager.OpenDatabase(OwnJabberId, OwnDisplayName);

                    m_logger.Info("Login as chat client. Host: {0}:{1}, loginID: {2}", host, port, loginId);

                    // Create the configuration for this new connection
                    ConnectionConfiguration connectionConfiguration = new ConnectionConfiguration(host, port);
                    connectionConfiguration.setSecurityMode(ConnectionConfiguration.SecurityMode.enabled);
                    connectionConfiguration.setSelfSignedCertificateEnabled(true);
                    connectionConfiguration.setVerifyChainEnabled(false);
                    connectionConfiguration.setVerifyRootCAEnabled(false);
                    connectionConfiguration.setSASLAuthenticationEnabled(false);
                    connectionConfiguration.setNotMatchingDomainCheckEnabled(false);
                    connectionConfiguration.setExpiredCertificatesCheckEnabled(false);
                    m_xmppConnection = new XMPPConnection(connectionConfiguration);

                    if (m_xmppConnection != null)
                    {
                        // BARE_JID matching makes Smack route messages from any resource of a peer
                        // into the same Chat. This matches the resource-free keys of
                        // _jabberIdToChatSession.
                        m_chatManager = m_xmppConnection.getChatManager();
                        m_chatManager.addChatListener(this);
                        m_chatManager.setMatchMode(ChatManager.MatchMode.BARE_JID);
                        m_chatStateManager = ChatStateManager.getInstance(m_xmppConnection);

                        // With auto receipts enabled the library answers incoming delivery-receipt
                        // requests. Receipts for our own messages reach onReceiptReceived, which
                        // only logs them.
                        m_deliveryReceiptManager = DeliveryReceiptManager.getInstanceFor(m_xmppConnection);
                        m_deliveryReceiptManager.addReceiptReceivedListener(this);
                        m_deliveryReceiptManager.setAutoReceiptsEnabled(true);
                        

                        m_logger.Trace("Connect to chat server");
                        // connect must succeed before login; both throw on failure, which lands in
                        // the catch below.
                        m_xmppConnection.connect();
                        // Resource string built from a fixed client tag, the Windows user name and
                        // the machine name; it becomes the resource part of OwnFullJabberId.
                        string clientIdentifier = "CyterenWindows-v7.3.1.181-" + Environment.UserName + "-" + Environment.MachineName;
                        m_xmppConnection.login(loginId, PasswordEncryption.GetXmppSecret(loginId, m_connectionSettings.SecurePassword, serverIsUsingActiveDirectoryAuthentication), clientIdentifier);

                        m_ownPresenceState = UccXmppPresenceState.Available;
                        // Replaces the host-based domain with the service name announced by the
                        // server. The JID and nickname are rebuilt from it, so room JIDs and
                        // self-checks use the server's domain.
                        OwnXmppDomain = m_xmppConnection.getServiceName();
                        m_logger.Debug("Domain: {0}", OwnXmppDomain);
                        OwnMultiUserChatNickName = OwnDisplayName + " <" + loginId + "@" + OwnXmppDomain + ">";                        
                        OwnJabberId      = loginId + "@" + OwnXmppDomain;
                        OwnFullJabberId  = OwnJabberId + "/" + clientIdentifier;
                        m_logger.Debug("Multi User Chat Nickname: {0}", OwnMultiUserChatNickName);

                        // Listeners are added only after login succeeds. addPacketListener passes
                        // this object as both listener and filter, so accept decides which packets
                        // reach processPacket.
                        m_xmppConnection.addConnectionListener(this);
                        m_xmppConnection.addPacketListener(this, this);
                        MultiUserChat.addInvitationListener(m_xmppConnection, this);

                        // Offers from peers arrive through fileTransferRequest. IBB_ONLY is a
                        // static library switch that restricts negotiation to in-band bytestreams
                        // for every connection in the process.
                        m_fileTransferManager = new FileTransferManager(m_xmppConnection);
                        m_fileTransferManager.addFileTransferListener(this);
                        FileTransferNegotiator.setServiceEnabled(m_xmppConnection, true);
                        FileTransferNegotiator.IBB_ONLY = true;

                        // Registers parsers with the process-wide provider manager for the archive
                        // list and chat results, ping requests, delay stamps, the remote-control
                        // extension and the carbons received/sent elements. As a result these
                        // elements are parsed by the custom providers.
                        ProviderManager.getInstance().addIQProvider("list", "urn:xmpp:archive", new ListIQProvider());
                        ProviderManager.getInstance().addIQProvider("chat", "urn:xmpp:archive", new ChatIQProvider());                        
                        ProviderManager.getInstance().addIQProvider("ping", "urn:xmpp:ping", new PingIQProvider());
                        ProviderManager.getInstance().addExtensionProvider("x", "jabber:x:delay", new DelayExtensionProvider());
                        ProviderManager.getInstance().addExtensionProvider("x-cyteren-remotecontrol", "urn:xmpp:x-cyteren-remotecontrol", new CyterenRemotecontrolExtensionProvider());

                        ProviderManager.getInstance().addExtensionProvider("received", "urn:xmpp:carbons:2", new CarbonExtensionProvider());
                        ProviderManager.getInstance().addExtensionProvider("sent", "urn:xmpp:carbons:2", new CarbonExtensionProvider());

                        // Roster, carbons and presence come after listener setup.
                        // EnableCarbonCopies and AddRemoteControlNode send from OwnFullJabberId,
                        // which is final only from the lines above.
                        RosterManager.Initalize(m_xmppConnection);
                        EnableCarbonCopies();

                        SetOwnPresence(ownPresenceState, priority, ownPresenceMessage);

                        // The remote-control pubsub node is created only when the settings enable
                        // the soft phone; without it every remote-control method returns early.
                        if (m_connectionSettings.UseSoftPhone)
                        {
                            AddRemoteControlNode();
                        }

                        // Raises ChatClientLoggedInEvent with the state and message recorded by
                        // SetOwnPresence just above.
                        IsLoggedIn = true;

                        // Saved sessions are reopened last, after SetOwnPresence has recorded
                        // priority and state, because the session methods check IsChatAllowed.
                        OpenChatsFromSavedJabberIds();

                        m_logger.Trace("done");
                    }
                }
                catch(Exception ex)
                {
                    // A failure can come after listeners and managers were attached; Logout
                    // removes them and clears the connection fields.
                    m_logger.ErrorException("Login as chat client failed.", ex);
                    IsLoggedIn = false;
                    Logout();
                }
            }
        }
        
        /// <summary>
        /// Logout from server
        /// </summary>
        internal void Logout()
        {
            // Tears down in a fixed order under the connection lock. Local state and pending work
            // go first, then room departures and listener removal while the connection can still
            // send, then a disconnect carrying an Unavailable presence. The fields are nulled at
            // the end even when a step throws, so after Logout the connection is always null.
            lock(m_xmppConnectionLock)
            {
                if ((m_xmppConnection != null) || IsLoggedIn)
                    m_logger.Debug("");

                try
                {
                    IsConnectionClosedOnError = false;
                    // Raises ChatClientLoggedInEvent with logged-in false before teardown starts.
                    IsLoggedIn = false;
                    _cachedDisplayNames.Clear();

                    // Sent before disconnect so the delete-node request still has a connection; it
                    // does nothing if no node was registered.
                    RemoveRemoteControlNode();
                    StopAutomaticChatHistorySynchronization();

                    lock (m_fileTransmitQueue)
                    {
                        m_fileTransmitQueue.Clear();
                    }

                    // Offers that were never answered are rejected toward their senders and then
                    // forgotten.
                    lock(m_pendingFiletransferRequestes)
                    {
                        foreach (var fileTransferRequest in m_pendingFiletransferRequestes.Values)
                        {
                            fileTransferRequest.reject();
                        }
                        m_pendingFiletransferRequestes.Clear();
                    }

                    if (m_xmppConnection != null)
                    {
                        // Rooms are left before the invitation and chat listeners are removed,
                        // while the connection can still send.
                        LeaveMultiUserChats();

                        m_fileTransferManager?.removeFileTransferListener(this);
                        FileTransferNegotiator.setServiceEnabled(m_xmppConnection, false);

                        // An exception from removing the invitation listener is ignored, so the
                        // remaining listeners are still removed.
                        try
                        {
                            MultiUserChat.removeInvitationListener(m_xmppConnection, this);
                        }
                        catch (Exception)
                        {
                        }

                        m_chatManager.removeChatListener(this);
                        m_deliveryReceiptManager.removeReceiptReceivedListener(this);
                        m_xmppConnection.removeConnectionListener(this);
                        m_xmppConnection.removePacketListener(this);

                        RosterManager.UnInitialize();

                        // Send availability state
                        Presence presence = BuildPresencePacket(UccXmppPresenceState.Unavailable, OwnPresencePriority, OwnOfflineMessage);
                        // disconnect sends this Unavailable presence, with OwnOfflineMessage as
                        // status, before closing the stream.
                        m_xmppConnection.disconnect(presence);

                        // A second logged-out event, this time carrying the offline message as
                        // presence text.
                        SendOnChatClientLoggedInEvent(UccXmppPresenceState.Unavailable, OwnOfflineMessage);

                        // close database
                        ChatHistoryManager.CloseDatabaseAsync();
                    }
                }
                catch(Exception ex)
                {
                    m_logger.ErrorException("", ex);
                }

                // Cleared outside the try, so a failed teardown still leaves no connection for
                // Login's reuse check.
                m_connectionSettings          = null;
                m_xmppConnection              = null;
                m_fileTransferManager         = null;
                m_chatManager                 = null;
                m_chatStateManager            = null;
            }
        }

        /// <summary>
        /// Takes the login id from the current settings; while they are null, as before the first
        /// Login, the event carries an empty login id.
        /// </summary>
        private void SendOnChatClientLoggedInEvent(UccXmppPresenceState presenceState, string presenceMessage)
        {
            OnChatClientLoginEventHandler handler = ChatClientLoggedInEvent;
            string loginId = string.Empty;
            if (m_connectionSettings != null)
            {
                loginId = m_connectionSettings.LoginId;
            }
            handler?.Invoke(IsLoggedIn, loginId, OwnXmppDomain, presenceState, presenceMessage);
        }

        private void SendOnChatClientPresenceUpdatedEvent(UccXmppPresenceState presenceState, string presenceMessage)
        {
            OnChatClientPresenceUpdatedEventHandler handler = ChatClientPresenceUpdatedEvent;
            handler?.Invoke(presenceState, presenceMessage);
        }

        internal void SendNewChatHistoryBuddy(UccChatHistoryBuddy newBuddy)
        {
            NewChatHistoryBuddyHandler handler = NewChatHistoryBuddyEvent;
            handler?.Invoke(newBuddy);
        }

        internal void SendNewChatHistorySession(long buddyKey)
        {
            NewChatHistorySessionHandler handler = NewChatHistorySessionEvent;
            handler?.Invoke(buddyKey);
        }

        /// <summary>
        /// When asked to, reloads the latest history into the open session with that JID before
        /// raising the event. A JID without an open session only raises the event.
        /// </summary>
        internal void SendNewChatHistoryMessage(long sessionKey, string withJabberId, bool triggerReloadForOpenChatSession)
        {
            if (triggerReloadForOpenChatSession)
            {
                if (_jabberIdToChatSession.TryGetValue(withJabberId, out UccChatSession session))
                {
                    session.LoadLastChatMessagesFromHistory(true);
                }
            }

            NewChatHistoryMessageHandler handler = NewChatHistoryMessageEvent;
            handler?.Invoke(sessionKey);
        }

        /// <summary>
        /// A true flag means the history database is open, which also starts periodic server
        /// synchronization; false only raises the event.
        /// </summary>
        internal void SendChatHistoryLoaded(bool isOpen)
        {
            ChatHistoryLoadedHandler handler = ChatHistoryLoadedEvent;
            handler?.Invoke(isOpen);

            if (isOpen)
            {
                StartAutomaticChatHistorySynchronization();
            }
        }

        internal void SendChatHistoryImported(string path, long importedFileCount, long failedFileCount, long importedMessagesCount)
        {
            ChatHistoryImportedHandler handler = ChatHistoryImportedEvent;
            handler?.Invoke(path, importedFileCount, failedFileCount, importedMessagesCount);
        }

        /// <summary>
        /// Reports SessionClosed for each session and disposes it. A failure on one session skips
        /// only that session, and both maps are emptied in finally even if enumeration fails.
        /// </summary>
        internal void ClearChatSessionsWithEvent()
        {
            lock (_jabberIdToChatSession)
            {
                try
                {
                    foreach (var chatSession in _jabberIdToChatSession.Values)
                    {
                        try
                        {
                            ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(chatSession.SessionId,
                                    UccChatSessionInfo.SessionClosed, false, false, chatSession.IsMultiUserChat,
                                    chatSession.JabberId, string.Empty, string.Empty, false));
                            chatSession.Dispose();
                        }
                        catch (Exception)
                        {
                        }                        
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    m_sessionIdToChatSessions.Clear();
                    _jabberIdToChatSession.Clear();
                }
            }
        }

        public void ClearChatHistory()
        {
            ChatHistoryManager.ClearAllDatabases();
        }

        /// <summary>
        /// Resends the recorded state, priority and message; does nothing while logged out.
        /// </summary>
        internal void RefreshOwnPresence()
        {
            try
            {
                if (!IsLoggedIn)
                {
                    return;
                }

                SetOwnPresence(m_ownPresenceState, OwnPresencePriority, OwnPresenceMessage);
            }
            catch (Exception ex)
            {
                m_logger.WarnException("", ex);
            }
        }

        internal void SetOwnPresencePrio(int priority)
        {
            SetOwnPresence(m_ownPresenceState, priority, OwnPresenceMessage);
        }

        internal void SetOwnPresenceMessage(string presenceMessage)
        {
            SetOwnPresence(m_ownPresenceState, OwnPresencePriority, presenceMessage);
        }

        /// <summary>
        /// Send new own availability to XMPP server
        /// </summary>
        internal void SetOwnPresence(UccXmppPresenceState presenceState, int priority, string presenceMessage)
        {
            // Derived from the requested state. Going Unavailable while either the previous or the
            // new message is non-empty sends an Available presence with the new message first,
            // then the requested one. Example: Unavailable with message "gone" sends
            // Available/"gone", then Unavailable/"gone".
            bool wasInOfflineState = ((presenceState == UccXmppPresenceState.Unavailable) && (!string.IsNullOrEmpty(OwnPresenceMessage) || !string.IsNullOrEmpty(presenceMessage)));
            
            m_ownPresenceState    = presenceState;
            OwnPresencePriority   = priority;
            // Stored cleaned, while the packets sent below use the uncleaned parameter.
            OwnPresenceMessage    = presenceMessage.CleanChatPresenceStateMessae();

            // Without a connection the values are only recorded.
            if (m_xmppConnection == null)
            {
                return;
            }

            if (wasInOfflineState)
            {
                SetOwnPresenceOnXmppServer(UccXmppPresenceState.Available, priority, presenceMessage, true);
            }

            SetOwnPresenceOnXmppServer(presenceState, priority, presenceMessage, true);
        }

        /// <summary>
        /// Builds and logs the packet at once; when asynchronous, it sends the packet from the
        /// sequential queue. The presence-updated event is raised immediately with the recorded
        /// state and cleaned message, not the parameters, so the preliminary Available send from
        /// SetOwnPresence also reports the final state.
        /// </summary>
        private void SetOwnPresenceOnXmppServer(UccXmppPresenceState presenceState, int priority, string presenceMessage, bool asynchronous)
        {
            if (m_xmppConnection == null)
            {
                return;
            }
            if (!IsLoggedIn)
            {
                return;
            }

            try
            {
                m_logger.Debug("Set own presence state: {0}, {1}", presenceState, presenceMessage);
                Presence presence = BuildPresencePacket(presenceState, priority, presenceMessage);
                LogPacket(true, presence, "SetOwnPresence");

                if (asynchronous)
                {
                    EnqueueSequentialAction(() =>
                    {
                        try
                        {
                            // The connection may already be gone when the queued action runs,
                            // hence the null-conditional and the ignored exception.
                            m_xmppConnection?.sendPacket(presence);
                        }
                        catch (Exception)
                        {
                        }
                    }, "sendPacket Presence", false);
                }
                else
                {
                    m_xmppConnection.sendPacket(presence);
                }

                SendOnChatClientPresenceUpdatedEvent(m_ownPresenceState, OwnPresenceMessage);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Could not set own presence state.", ex);
            }
        }

        /// <summary>
        /// A non-negative priority lets UccUtils.ConvertPresence pick type and mode from the state.
        /// A negative priority always yields type available with mode xa, whatever the state.
        /// Example: priority -1 sends available/xa with priority -1.
        /// </summary>
        private Presence BuildPresencePacket(UccXmppPresenceState presenceState, int priority, string presenceMessage)
        {
            Presence.Type availabilityType = Presence.Type.unavailable;
            Presence.Mode mode = Presence.Mode.away; // does matter when unavailable.

            if (priority >= 0)
            {
                UccUtils.ConvertPresence(presenceState, ref availabilityType, ref mode);
            }
            else
            {
                availabilityType = Presence.Type.available;
                mode = Presence.Mode.xa;
            }
            m_logger.Debug("Set own presence state: {0}, {1}", presenceState, presenceMessage);

            Presence presence = new Presence(availabilityType);
            presence.setStatus(presenceMessage);            
            presence.setMode(mode);
            presence.setPriority(priority);
            return presence;
        }

        /// <summary>
        /// Serializes the packet only when LogXmppMessages is set, and strips chat bodies unless
        /// LogChatMessageBody is set. Any serialization error is swallowed, so logging cannot
        /// interrupt packet handling.
        /// </summary>
        internal static void LogPacket(bool outbound, Packet packet, string location)
        {
            if (!LogXmppMessages)
                return;

            string name = outbound ? "OUT =>" : "IN <=";

            try
            {
                string stringPacket = packet.toXML();
                if (!LogChatMessageBody)
                {
                    stringPacket = UccUtils.StripChatMessageBody(stringPacket);
                }                
                m_staticLogger.Trace(location + "\r\n" + "--- XMPP --- " + name + "\r\n" + stringPacket + "\r\n");
            }
            catch (Exception)
            {                
            }
        }

        /// <summary>
        /// Returns an empty list for an unknown session id; the messages are read after the lock is
        /// released.
        /// </summary>
        internal List<UccChatMessage> GetMessagesForSession(string sessionId)
        {
            // Get chat session
            UccChatSession chatSession = null;
            lock (_jabberIdToChatSession)
            {
                if (!m_sessionIdToChatSessions.TryGetValue(sessionId, out chatSession))
                {
                    return new List<UccChatMessage>();
                }
            }

            return chatSession.GetChatMessages();
        }

        /// <summary>
        /// Returns the id of the sent message, or empty when chat is not allowed, the session is
        /// unknown or sending failed. Rooms and single chats use different send paths. A failure is
        /// recorded in the session as an error entry attributed to own JID with the error code; a
        /// success is recorded as a sent message stamped with local time.
        /// </summary>
        internal string SendChatMessageToSession(string sessionId, string messageText, bool showChatTab)
        {
            if (!IsChatAllowed)
            {
                m_logger.Warn("Own chat prio is set to {0}, do not use chat.", OwnPresencePriority);
                return string.Empty;
            }

            bool isError = false;
            int errorCode = 0;
            string messageId;

            // Get chat session
            UccChatSession chatSession = null;            
            // Only the lookup holds the lock; the send itself runs without it.
            lock (_jabberIdToChatSession)
            {
                if (!m_sessionIdToChatSessions.TryGetValue(sessionId, out chatSession))
                {
                    return string.Empty;
                }
            }

            if (chatSession.IsMultiUserChat)
            {
                messageId = chatSession.SendMultiUserChatMessageInternal(messageText, ref isError, ref errorCode);
            }
            else
            {
                messageId = chatSession.SendChatMessageInternal(messageText, true, sessionId, ref isError, ref errorCode);
            }

            if (isError)
            {
                chatSession.AddReceivedChatMessageError(OwnJabberId, messageText, messageText, DateTime.Now, errorCode);
                return string.Empty;
            }

            chatSession.AddSentChatMessage(messageId, messageText, System.DateTime.Now, showChatTab, false);
            return messageId;
        }

        /// <summary>
        /// Restarts both timers. The sync timer fires after 10 s and then every 10 min; the cleanup
        /// timer fires after 5 s and then every 5 s. Calling Stop first under the same reentrant
        /// lock keeps only one pair of timers alive.
        /// </summary>
        private void StartAutomaticChatHistorySynchronization()
        {
            lock (m_syncRunningCollectionListRequests)
            {
                try
                {
                    StopAutomaticChatHistorySynchronization();

                    int syncChatHistoryTimerDueTimeMs = 10 * 1000;
                    int syncChatHistoryTimerPeriodMs = 10 * 60 * 1000;
                    m_syncChatHistoryTimer = new System.Threading.Timer(OnSyncChatHistoryTimer_Elapsed, null, syncChatHistoryTimerDueTimeMs, syncChatHistoryTimerPeriodMs);
                    int syncChatHistoryTimerWaitForResponsesDueTimeMs = 5 * 1000;
                    int syncChatHistoryTimerWaitForResponsesPeriodMs = 5 * 1000;
                    m_syncChatHistoryWaitForResponsesTimer = new System.Threading.Timer(OnSyncChatHistoryWaitForResponsesTimer_Elapsed, null, syncChatHistoryTimerWaitForResponsesDueTimeMs, syncChatHistoryTimerWaitForResponsesPeriodMs);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Clears pending requests, then stops and disposes the timers. When no timers exist, as
        /// before history was first opened, it returns right after clearing.
        /// </summary>
        private void StopAutomaticChatHistorySynchronization()
        {
            lock (m_syncRunningCollectionListRequests)
            {
                try
                {                    
                    StopSync();

                    if (m_syncChatHistoryTimer == null)
                    {
                        return;
                    }

                    // Change(Infinite) stops further callbacks before Dispose, though a callback
                    // already running may still finish.
                    m_syncChatHistoryTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    m_syncChatHistoryTimer.Dispose();
                    m_syncChatHistoryTimer = null;
                    m_syncChatHistoryWaitForResponsesTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    m_syncChatHistoryWaitForResponsesTimer.Dispose();
                    m_syncChatHistoryWaitForResponsesTimer = null;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Answers a ping IQ with an empty RESULT that reuses the request's packet id and swaps
        /// from and to, so the reply pairs with the request.
        /// </summary>
        private void OnIqPingRequestReceived(IqPingRequest pingRequest)
        {
            try
            {
                string xmppPacketId = pingRequest.getPacketID();
                m_logger.Trace("Received XMPP Ping Request " + xmppPacketId);

                LogPacket(false, pingRequest, "OnIqPingRequestReceived");

                IqPingRequest pingRequestResult = new IqPingRequest();
                pingRequestResult.setPacketID(xmppPacketId);
                pingRequestResult.setType(IQ.Type.RESULT);
                pingRequestResult.setFrom(pingRequest.getTo());
                pingRequestResult.setTo(pingRequest.getFrom());

                m_logger.Trace("Send XMPP Ping Result " + xmppPacketId);
                LogPacket(true, pingRequestResult, "OnIqPingRequestReceived");
                m_xmppConnection.sendPacket(pingRequestResult);
            }
            catch (Exception ex)
            {
                m_logger.WarnException("", ex);
            }
        }

        private void OnSyncChatHistoryTimer_Elapsed(object sender)
        {
            UpdateChatHistoryFromServerNow();
        }

        /// <summary>
        /// Drops list and retrieve requests with no answer within one minute, which lets
        /// IsSyncInProgress turn false so the next timer-driven pass can start. Ids are collected
        /// first and removed after enumeration.
        /// </summary>
        private void OnSyncChatHistoryWaitForResponsesTimer_Elapsed(object sender)
        {
            // remove requests which have not been answered for more than 1 minute 
            lock (m_syncRunningCollectionListRequests)
            {
                if ((m_syncRunningCollectionListRequests.Count == 0) && (m_syncRunningCollectionRetrieveRequests.Count == 0))
                {
                    return;
                }

                DateTime currentTime = DateTime.Now;
                TimeSpan responseTimeout = new TimeSpan(0, 1, 0);
                {
                    List<string> itemsForDeletion = new List<string>();

                    foreach (var request in m_syncRunningCollectionListRequests.Values)
                    {
                        if ((currentTime - request.Timestamp) >= responseTimeout)
                        {
                            itemsForDeletion.Add(request.getPacketID());
                            m_logger.Warn("IqCollectionListRequest timed out: {0}", request.Timestamp);
                        }
                    }

                    foreach (var item in itemsForDeletion)
                    {
                        m_syncRunningCollectionListRequests.TryRemove(item, out _);
                    }
                }

                {
                    List<string> itemsForDeletion = new List<string>();

                    foreach (var request in m_syncRunningCollectionRetrieveRequests.Values)
                    {
                        if ((currentTime - request.Timestamp) >= responseTimeout)
                        {
                            itemsForDeletion.Add(request.getPacketID());
                            m_logger.Warn("IqCollectionRetrieveRequest timed out: {0}", request.Timestamp);
                        }
                    }

                    foreach (var item in itemsForDeletion)
                    {
                        m_syncRunningCollectionRetrieveRequests.TryRemove(item, out _);
                    }
                }
            }
        }

        /// <summary>
        /// A pass counts as running while any list or retrieve request is pending.
        /// </summary>
        private bool IsSyncInProgress()
        {
            lock (m_syncRunningCollectionListRequests)
            {
                return ((m_syncRunningCollectionListRequests.Count > 0) || (m_syncRunningCollectionRetrieveRequests.Count > 0));
            }
        }

        private void StopSync()
        {
            lock (m_syncRunningCollectionListRequests)
            {
                if (!IsSyncInProgress())
                {
                    return;
                }

                m_logger.Trace("Stop synchronization.");
                m_syncRunningCollectionListRequests.Clear();
                m_syncRunningCollectionRetrieveRequests.Clear();
            }
        }

        /// <summary>
        /// Starts one pass unless history is off, the client is logged out or a pass is still
        /// pending. The window starts 2 h 1 min before the stored sync point, overlapping the
        /// previous pass by that amount; a MinValue point requests the whole archive. Example:
        /// stored 12:00 UTC requests from 09:59 UTC.
        /// </summary>
        public void UpdateChatHistoryFromServerNow()
        {
            if (!ChatHistoryManager.UseChatHistory)
            {
                return;
            }

            if (!IsLoggedIn)
            {
                return;
            }

            m_logger.Trace("");

            lock (m_syncRunningCollectionListRequests)
            {
                if (IsSyncInProgress())
                {
                    return;
                }

                DateTime syncedTill = ChatHistoryManager.GetLastSynchronizationTimestampUtc();

                if (syncedTill != DateTime.MinValue)
                {
                    TimeSpan consistencyCageViewForSync = new TimeSpan(days: 0, hours: 2, minutes: 1, seconds: 0);
                    if (syncedTill > (DateTime.MinValue + consistencyCageViewForSync))  // to ensure no DateTime underrun of subtraction                
                    {
                        syncedTill -= consistencyCageViewForSync;
                    }
                }

                m_logger.Trace("Update since: {0} {1}", syncedTill, syncedTill.Kind);
                // An empty JID means all peers, MaxValue leaves the end open, and paging starts at
                // index 0.
                RequestChatHistoryCollectionList(string.Empty, syncedTill, DateTime.MaxValue, 0);
            }
        }

        /// <summary>
        /// Registers the request under its packet id before sending, so even an immediate reply is
        /// recognized by OnIqCollectionListReceived.
        /// </summary>
        private void RequestChatHistoryCollectionList(string withJabberId, DateTime start, DateTime end, int after)
        {
            if (m_xmppConnection == null)
            {
                return;
            }
            try
            {
                IqCollectionListRequest collectionListRequest = new IqCollectionListRequest(withJabberId, start, end, after);
                lock (m_syncRunningCollectionListRequests)
                {
                    m_syncRunningCollectionListRequests[collectionListRequest.getPacketID()] = collectionListRequest;
                }
                m_logger.Trace("Start time: {0}, after: {1}, request ID: {2}", start, after, collectionListRequest.getPacketID());
                LogPacket(true, collectionListRequest, "RequestChatHistoryCollectionList");
                m_xmppConnection.sendPacket(collectionListRequest);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// One retrieve request per conversation, identified by peer JID and the conversation start
        /// string from the list; after is the paging index into its messages.
        /// </summary>
        private void RequestChatHistoryCollection(string withJabberId, string start, int after)
        {
            if (m_xmppConnection == null)
            {
                return;
            }
            try
            {
                IqCollectionRetrieveRequest collectionListRequest = new IqCollectionRetrieveRequest(withJabberId, start, after);
                lock (m_syncRunningCollectionListRequests)
                {
                    m_syncRunningCollectionRetrieveRequests[collectionListRequest.getPacketID()] = collectionListRequest;
                }
                m_logger.Trace("With: {0}, start time: {1}, start index: {2}, request ID: {3}", withJabberId, start, after, collectionListRequest.getPacketID());
                LogPacket(true, collectionListRequest, "RequestChatHistoryCollection");
                m_xmppConnection.sendPacket(collectionListRequest);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Handles one page of the conversation list. Replies whose id is no longer pending,
        /// because they timed out or were cleared, are ignored. Each listed conversation gets its
        /// own retrieve request, and unless this is the last page the next list page is requested
        /// from the original start.
        /// </summary>
        private void OnIqCollectionListReceived(IqCollectionListPacket packet)
        {
            if (!ChatHistoryManager.UseChatHistory)
            {
                return;
            }

            string requestId = packet.getPacketID();
            m_logger.Trace("{0}", requestId);

            LogPacket(false, packet, "OnIqCollectionListReceived");
            lock (m_syncRunningCollectionListRequests)
            {
                IqCollectionListRequest request = null;
                if (!m_syncRunningCollectionListRequests.TryRemove(requestId, out request))
                {
                    return;
                }

                int itemsInThisPageCount = packet.Chats.Count;

                // An empty page ends the pass for this request without moving the sync point.
                if (itemsInThisPageCount == 0)
                {
                    return;
                }

                foreach (var chatMetadata in packet.Chats)
                {
                    RequestChatHistoryCollection(chatMetadata.With, chatMetadata.Start, after: 0);
                }

                int indexOfFirstInThisPage = packet.Set.IndexAt;
                int totalCountOfAllPages = packet.Set.Count;
                bool isFirstPage = (indexOfFirstInThisPage == 0);
                // Paging example: a page at index 0 with 30 items and total 75 gives next index 30
                // and another request. The page at 60 with 15 items reaches 75, so it is the last.
                int indexAfterLastInThisPage = indexOfFirstInThisPage + itemsInThisPageCount;
                bool isLastPage = (indexAfterLastInThisPage >= totalCountOfAllPages);

                m_logger.Trace("Count received: {0}, count available: {1}, index first received: {2}, is first page: {3}, is last page: {4}", itemsInThisPageCount, totalCountOfAllPages, indexOfFirstInThisPage, isFirstPage, isLastPage);

                if (isLastPage)
                {
                    // On the last page the stored sync point becomes the start of the last listed
                    // conversation, with no seconds offset.
                    string syncedTill = packet.Chats[packet.Chats.Count - 1].Start;
                    ChatHistoryManager.UpdateLastSynchronizationTimestampUtc(syncedTill, seconds: 0);
                    return;
                }

                // Continues from the original request's start with after set to the index
                // following this page.
                RequestChatHistoryCollectionList(string.Empty, request.StartUtc, DateTime.MaxValue, indexAfterLastInThisPage);
            }
        }

        /// <summary>
        /// Handles one page of messages from one conversation. It stores them through the history
        /// manager, then either requests the next page of the same conversation or, on the last
        /// page, advances the sync point.
        /// </summary>
        private void OnIqChatReceived(IqChatPacket packet)
        {
            if (!ChatHistoryManager.UseChatHistory)
            {
                return;
            }

            string requestId = packet.getPacketID();
            m_logger.Trace("{0}", requestId);

            LogPacket(false, packet, "OnIqChatReceived");
            lock (m_syncRunningCollectionListRequests)
            {
                IqCollectionRetrieveRequest request;
                if (!m_syncRunningCollectionRetrieveRequests.TryRemove(requestId, out request))
                {
                    return;
                }

                int itemsInThisPageCount = packet.Messages.Count;
                if (itemsInThisPageCount == 0)
                {
                    //  Nothing to do. If the interval end has been reached is decided by missing the {urn:xmpp:sfx:ccs:0}chat element
                    //  or an empty {urn:xmpp:sfx:ccs:0}messages collection
                    return;
                }

                ChatHistoryManager.SynchronizeMessagesFromServerSideArchive(packet.Messages, request.Start, request.With);

                int indexOfFirstInThisPage = packet.Set.IndexAt;
                int totalCountOfAllPages = packet.Set.Count;
                bool isFirstPage = (indexOfFirstInThisPage == 0);
                int indexAfterLastInThisPage = indexOfFirstInThisPage + packet.Messages.Count;
                bool isLastPage = (indexAfterLastInThisPage >= totalCountOfAllPages);

                m_logger.Trace("Count received: {0}, count available: {1}, index first received: {2}, is first page: {3}, is last page: {4}", itemsInThisPageCount, totalCountOfAllPages, indexOfFirstInThisPage, isFirstPage, isLastPage);

                if (isLastPage)
                {
                    // The sync point is given as the conversation start plus the Seconds value of
                    // the last message on the page.
                    int seconds = packet.Messages[packet.Messages.Count - 1].Seconds;
                    ChatHistoryManager.UpdateLastSynchronizationTimestampUtc(request.Start, seconds);
                    return;
                }

                // Same peer and conversation start, continuing at the index after this page.
                RequestChatHistoryCollection(request.With, request.Start, indexAfterLastInThisPage);
            }
        }

        /// <summary>
        /// Uses only the entry whose key, after dropping one leading underscore, equals the current
        /// login id; the first match opens its sessions and ends the method. Example: key _u1
        /// matches login id u1.
        /// </summary>
        private void OpenChatsFromSavedJabberIds()
        {
            if (!OpenChatsFromLastSession)
            {
                return;
            }
            if (string.IsNullOrEmpty(SavedJabberIdsToUserFromOpenChatsAsXml))
            {
                return;
            }

            Dictionary<string, List<string>> jabberIdsToUserFromOpenChats = UccUtils.ConvertJabberIdsToUserFromOpenChatsToDict(SavedJabberIdsToUserFromOpenChatsAsXml);
            m_logger.Debug(string.Format("Open {0} saved chat sessions.", jabberIdsToUserFromOpenChats.Count));

            foreach (var kv in jabberIdsToUserFromOpenChats)
            {
                var cleanedLoginId = kv.Key;
                if (cleanedLoginId.StartsWith("_"))
                    cleanedLoginId = cleanedLoginId.Substring(1);
                m_logger.Debug("Cleaned login id of saved chat sessions " + cleanedLoginId + ".");
                m_logger.Debug("Current logged in user " + ServerConnection.LoginId + ".");

                if (cleanedLoginId.Equals(ServerConnection.LoginId))
                {
                    foreach (var jabberId in kv.Value)
                    {
                        if ((!string.IsNullOrEmpty(jabberId)))
                        {
                            m_logger.Debug("Open saved chat session for jabber id " + jabberId + ".");

                            // handle multi user chat if jabber id contains @chatrooms
                            if (jabberId.Contains("@" + ChatRoomServiceName))
                            {
                                // Room JIDs are rejoined by their local part without creating
                                // missing rooms; other JIDs open a single chat with its tab shown.
                                var jabberIdLocalPart = jabberId.Split('@')[0];
                                CreateOrJoinPersistentMultiUserChat(jabberIdLocalPart, string.Empty, false);
                            }
                            else
                            {
                                CreateOrFindChatSession(jabberId, true, true);
                            }
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Convenience overload returning the session id, or empty when no session is found or
        /// created.
        /// </summary>
        internal string CreateOrFindChatSession(string jabberId, bool showChatTab, bool createIfNotExists)
        {
            if (!CreateOrFindChatSession(jabberId, showChatTab, createIfNotExists, out var chatSession, false))
            {
                return string.Empty;
            }

            return chatSession?.SessionId;
        }

        /// <summary>
        /// Returns true when a session exists afterwards, and refuses when chat is not allowed or
        /// the JID has no function key match. The resource is stripped first, so u1@d/a and u1@d/b
        /// share one session. An existing session raises SessionReOpened and a new one
        /// SessionCreated; with createIfNotExists false and no session, nothing is raised and false
        /// is returned.
        /// </summary>
        internal bool CreateOrFindChatSession(string jabberId, bool showChatTab, bool createIfNotExists, out UccChatSession chatSession, bool wasCarbonCopy)
        {
            chatSession = null;

            if (!IsChatAllowed)
            {
                m_logger.Warn($"Own chat prio is set to {OwnPresencePriority}, do not use chat.");
                return false;
            }

            m_logger.Trace("(" + jabberId + ")");

            lock (_jabberIdToChatSession)
            {
                try
                {
                    // Remove resource from jabber id, otherwise new chat session is created for different  resources
                    string cleanedJabberId = UccUtils.RemoveResourceFromJabberId(jabberId);

                    if (!IsUserExisting(cleanedJabberId))
                    {
                        return false;
                    }

                    if (!_jabberIdToChatSession.TryGetValue(cleanedJabberId, out chatSession) && createIfNotExists)
                    {
                        // Get display name
                        string displayName = GetDisplayNameForJabberId(cleanedJabberId);

                        chatSession = new UccChatSession(this, cleanedJabberId, displayName);
                        m_logger.Trace("Created new chat session with id " + chatSession.SessionId);
                        _jabberIdToChatSession[cleanedJabberId] = chatSession;
                        m_sessionIdToChatSessions[chatSession.SessionId] = chatSession;

                        ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(chatSession.SessionId,
                            UccChatSessionInfo.SessionCreated, true, showChatTab, chatSession.IsMultiUserChat,
                            cleanedJabberId, string.Empty, string.Empty, wasCarbonCopy));
                    }
                    else if (chatSession != null)
                    {
                        m_logger.Trace("Found existing chat session with id " + chatSession.SessionId);
                        ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(chatSession.SessionId, 
                            UccChatSessionInfo.SessionReOpened, true, showChatTab, chatSession.IsMultiUserChat, 
                            cleanedJabberId, string.Empty, chatSession.Subject, wasCarbonCopy));
                    }
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("", ex);
                }
            }

            return chatSession != null;
        }

        /// <summary>
        /// A user counts as existing when the function key search for the bare JID finds at least
        /// one key.
        /// </summary>
        private bool IsUserExisting(string jabberId)
        {
            UccFunctionKeySearchResult searchResult = ServerConnection.SearchFunctionKeysByJabberId(jabberId, string.Empty, false);
            bool isExisting = searchResult.FunctionKeys.Count > 0;
            if (!isExisting)
            {
                m_logger.Debug("User with jabber id " + jabberId + " is not existing.");
            }

            return isExisting;
        }

        /// <summary>
        /// Returns null when the chat manager is gone or createChat throws.
        /// </summary>
        internal Chat CreateChat(string jabberId, MessageListener messageListener)
        {           
            Chat chat = null;

            try
            {
                chat = m_chatManager?.createChat(jabberId, messageListener);
            }
            catch (Exception)
            {
            }

            return chat;
        }


        /// <summary>
        /// Does nothing when no state manager exists, as after Logout, and ignores errors.
        /// </summary>
        internal void SetChatState(ChatState newChatState, Chat chat)
        {
            try
            {
                m_chatStateManager?.setCurrentState(newChatState, chat);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called by the chat manager for each new Chat; only chats started by a peer are handled,
        /// and chats with oneself or with room JIDs are skipped. The incoming Chat is attached to
        /// the existing session for the bare JID or wrapped in a new one. Unlike
        /// CreateOrFindChatSession, no session event is enqueued here.
        /// </summary>
        public void chatCreated(Chat newChat, bool wasCreatedLocally)
        {
            if (wasCreatedLocally)
            {
                return;
            }

            string jabberId = newChat.getParticipant();
            if (jabberId == OwnJabberId)
            {
                // Do not open chat session with myself
                return;
            }

            // do not handle multi user chat. else stanzas behave like single chats
            if (jabberId.Contains("@" + ChatRoomServiceName))
            {
                return;
            }

            m_logger.Debug("Chat created for: " + jabberId);

            lock (_jabberIdToChatSession)
            {
                try
                {
                    // Remove resource from jabber id, otherwise new chat session is created for different  resources
                    string cleanedJabberId = UccUtils.RemoveResourceFromJabberId(jabberId);

                    string displayName = GetDisplayNameForJabberId(cleanedJabberId);

                    if (_jabberIdToChatSession.TryGetValue(cleanedJabberId, out UccChatSession chatSession))
                    {
                        chatSession.AssignToNewChat(newChat);
                        m_logger.Trace("Assigned to existing chat session with id {0}", chatSession.SessionId);
                    }
                    else
                    {
                        chatSession = new UccChatSession(this, cleanedJabberId, displayName, newChat);
                        m_logger.Trace("Created new chat session with id {0}", chatSession.SessionId);
                        _jabberIdToChatSession[cleanedJabberId] = chatSession;
                        m_sessionIdToChatSessions[chatSession.SessionId] = chatSession;
                    }
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("", ex);
                }
            }
        }

        public void onReceiptReceived(string fromJid, string toJid, string messageId)
        {
            m_logger.Trace("From: " + fromJid + ", message ID: " + messageId);
        }

        /// <summary>
        /// Creates a room with a generated GUID name; the subject also becomes the room
        /// description. The new session is registered under the room JID and announced with
        /// SessionCreated. Returns empty when not connected or when creation throws.
        /// </summary>
        internal string CreateTemporaryMultiUserChat(string subject)
        {
            m_logger.Info("({0})", subject);

            if (m_xmppConnection != null)
            {
                lock (_jabberIdToChatSession)
                {
                    try
                    {
                        // Create the XMPP address (JID) of the MUC.
                        MultiUserChat multiUserChat = CreateAndConfigureMultiUserChat(string.Empty, subject, false);

                        // Create new chat session for the chatroom.                        
                        UccChatSession chatSession = new UccChatSession(this, multiUserChat.getRoom(), string.Empty, multiUserChat, true, false, OwnMultiUserChatNickName);
                        _jabberIdToChatSession[multiUserChat.getRoom()] = chatSession;
                        m_sessionIdToChatSessions[chatSession.SessionId] = chatSession;
                        chatSession.Subject = subject;

                        ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(chatSession.SessionId,
                            UccChatSessionInfo.SessionCreated, true, true, chatSession.IsMultiUserChat,
                            chatSession.JabberId, string.Empty, chatSession.Subject, false));

                        m_logger.Trace("Created new multi user chat session with id {0}", chatSession.SessionId);

                        return chatSession.SessionId;
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("Could not create multi user chat.", ex);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Looks for an open session first. Otherwise it joins the room on the server, or creates
        /// it as persistent when creation is allowed and the cleaned name is valid. The JID uses
        /// the cleaned name, while the session subject keeps the name as given.
        /// </summary>
        internal string CreateOrJoinPersistentMultiUserChat(string chatRoomName, string description, bool createIfNotExists)
        {
            string cleanedChatRoomName = UccUtils.RemoveInvalidCharactersFromChatRoomName(chatRoomName);
            m_logger.Info($"({chatRoomName} / {cleanedChatRoomName} , {description}, {createIfNotExists})");

            if (m_xmppConnection != null)
            {
                lock (_jabberIdToChatSession)
                {
                    try
                    {
                        // Create the XMPP address (JID) of the MUC.
                        string jabberId = cleanedChatRoomName + "@" + ChatRoomServiceName + "." + OwnXmppDomain;

                        m_logger.Trace("JabberId: {0}", jabberId);

                        if (_jabberIdToChatSession.TryGetValue(jabberId, out UccChatSession chatSession))
                        {
                            // An already open room is announced again with SessionCreated and its
                            // existing id is returned.
                            ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(chatSession.SessionId, UccChatSessionInfo.SessionCreated, true, true, chatSession.IsMultiUserChat, chatSession.JabberId, string.Empty, chatSession.Subject, false));
                            m_logger.Debug("Found existing multi user chat session with id {0}", chatSession.SessionId);
                            return chatSession.SessionId;
                        }

                        
                        MultiUserChat multiUserChat = JoinPersistentMultiUserChat(cleanedChatRoomName);
                        if ((multiUserChat == null) && createIfNotExists)
                        {
                            if (!UccUtils.IsChatRoomNameValid(cleanedChatRoomName))
                            {
                                m_logger.Warn($"Chat room name is invalid: {cleanedChatRoomName}");
                                return string.Empty;
                            }
                            multiUserChat = CreateAndConfigureMultiUserChat(cleanedChatRoomName, description, true);
                        }
                        if (multiUserChat == null)
                        {
                            return string.Empty;
                        }

                        // Create new chat session for the chatroom.                        
                        string room = multiUserChat.getRoom();
                        chatSession = new UccChatSession(this, room, string.Empty, multiUserChat, true, true, OwnMultiUserChatNickName);
                        _jabberIdToChatSession[room] = chatSession;
                        m_sessionIdToChatSessions[chatSession.SessionId] = chatSession;
                        chatSession.Subject = chatRoomName;

                        ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(chatSession.SessionId,
                            UccChatSessionInfo.SessionCreated, true, true, chatSession.IsMultiUserChat,
                            chatSession.JabberId, string.Empty, chatSession.Subject, false));

                        m_logger.Debug("Created new multi user chat session with id {0}", chatSession.SessionId);

                        // Participant listing is triggered for rooms opened through this method.
                        chatSession.TriggerDelayedListingOfMultiUserChatParticipants();

                        return chatSession.SessionId;
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("Could not create multi user chat.", ex);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Leaves our own session first, then finds the room on the server, joins it and destroys
        /// it with a localized reason and own JID as alternate address. Returns false when not
        /// connected, when the room is not found or when a step throws.
        /// </summary>
        internal bool DestroyPersistentMultiUserChat(string chatRoomJid)
        {
            m_logger.Info("({0})", chatRoomJid);

            if (m_xmppConnection != null)
            {
                lock (_jabberIdToChatSession)
                {
                    try
                    {
                        if (_jabberIdToChatSession.TryGetValue(chatRoomJid, out UccChatSession chatSession))
                        {
                            m_logger.Trace("Leave chat room before destroying it");
                            LeaveChatSession(chatSession.SessionId);
                        }

                        if (LookupMultiUserChat(chatRoomJid, out MultiUserChat multiUserChat))
                        {
                            m_logger.Info("Destroy room {0}", multiUserChat.getRoom());

                            // History is requested from the next local midnight with zero stanzas,
                            // so joining in order to destroy replays no old messages; the join
                            // waits up to 20000 ms.
                            DiscussionHistory discussionHistory = new DiscussionHistory();
                            DateTime tomorrowMidnight = DateTime.Now.Date;
                            java.util.Date now = UccUtils.ConvertUciTimestampWithAdjustment(tomorrowMidnight.AddDays(1));
                            discussionHistory.setSince(now);
                            discussionHistory.setMaxStanzas(0);
                            multiUserChat.join(OwnMultiUserChatNickName, string.Empty, discussionHistory, 20000);

                            multiUserChat.destroy(UccUtils.GetString("MessageChatRoomDestroyed"), OwnJabberId);
                            return true;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("Could not destroy multi user chat.", ex);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Creates and configures a new room; for persistent rooms it first tries to join an
        /// existing one. Empty names get a GUID local part. Failures are logged and rethrown to the
        /// caller.
        /// </summary>
        private MultiUserChat CreateAndConfigureMultiUserChat(string chatRoomName, string subject, bool makeRoomPersistent)
        {
            try
            {
                m_logger.Info("Create new multi user chat. Name: {0}, subject: {1}, persistent: {2}", chatRoomName, subject, makeRoomPersistent);

                // JID (UUID) for temporary MUC.
                // example: fd134f67-cc4a-4f9e-a792-7172e8ee16d8
                string jidLocalPart = chatRoomName;
                if (string.IsNullOrEmpty(jidLocalPart))
                {
                    jidLocalPart = Guid.NewGuid().ToString();
                }

                string jabberId = jidLocalPart + "@" + ChatRoomServiceName + "." + OwnXmppDomain;
                m_logger.Info("JabberId: {0}", jabberId);

                if (makeRoomPersistent)
                {
                    try
                    {
                        MultiUserChat existingChatroom = JoinPersistentMultiUserChat(chatRoomName);
                        if (existingChatroom != null)
                        {
                            return existingChatroom;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_logger.TraceException("", ex);
                        // probably room cannot be joined because it doesn't exist
                    }
                }

                // This makes the temporary MUC by joining a non existent room.
                m_logger.Debug("Create chat room with own nick name {0}", OwnMultiUserChatNickName);

                // Creating the room with our nickname makes us its owner, which allows the subject
                // change and configuration form below.
                MultiUserChat multiUserChat = new MultiUserChat(m_xmppConnection, jabberId);
                multiUserChat.create(OwnMultiUserChatNickName);

                multiUserChat.changeSubject(subject);

                // debug sample for default configuration
                TraceDefaultMultiuserChatConfigurationFormFields(multiUserChat);

                //  create XML form with instant room configuration 
                // see e.g. http://www.igniterealtime.org/builds/openfire/docs/latest/documentation/raw-user-service.html#roomconfig
                Form configurationForm = new Form("submit");
                // Persistent rooms allow up to 3000 users and are public; temporary rooms allow 50
                // and are not public.
                AddConfigurationFormParameter(configurationForm, "muc" + "#" + "roomconfig_roomdesc", "text-single", subject);
                AddConfigurationFormParameter(configurationForm, "muc" + "#" + "roomconfig_changesubject", "boolean", "1");
                AddConfigurationFormParameter(configurationForm, "muc" + "#" + "roomconfig_persistentroom", "boolean", makeRoomPersistent ? "1" : "0");
                AddConfigurationFormParameter(configurationForm, "muc" + "#" + "roomconfig_allowinvites", "boolean", "1");
                AddConfigurationFormParameter(configurationForm, "muc" + "#" + "roomconfig_maxusers", "list-single", makeRoomPersistent ? "3000" : "50");
                AddConfigurationFormParameter(configurationForm, "muc" + "#" + "roomconfig_publicroom", "boolean", makeRoomPersistent ? "1" : "0");

                multiUserChat.sendConfigurationForm(configurationForm);

                return multiUserChat;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Creating multiUserChat failed", ex);
                throw;
            }
        }

        /// <summary>
        /// Joins a room found by LookupMultiUserChat and returns it, or null when no hosted room
        /// matches or joining throws. The computed jabberId is only logged; the lookup matches by
        /// name or JID.
        /// </summary>
        private MultiUserChat JoinPersistentMultiUserChat(string chatRoomName)
        {
            try
            {
                m_logger.Info("Join multi user chat. Name: {0}", chatRoomName);

                // JID (UUID) for temporary MUC.
                // example: fd134f67-cc4a-4f9e-a792-7172e8ee16d8
                string jidLocalPart = chatRoomName;
                if (string.IsNullOrEmpty(jidLocalPart))
                {
                    jidLocalPart = Guid.NewGuid().ToString();
                }

                string jabberId = jidLocalPart + "@" + ChatRoomServiceName + "." + OwnXmppDomain;
                m_logger.Info("JabberId: {0}", jabberId);

                if (LookupMultiUserChat(chatRoomName, out MultiUserChat multiUserChat))
                {
                    DiscussionHistory discussionHistory = new DiscussionHistory();
                    DateTime tomorrowMidnight = DateTime.Now.Date;
                    int archiveRangeDays = 7;
                    // With archiveRangeDays 7 the history starts at today's local midnight minus 6
                    // days, covering today and the six days before it.
                    java.util.Date archivedChatStartTimestamp = UccUtils.ConvertUciTimestampWithAdjustment(tomorrowMidnight.AddDays(-(archiveRangeDays - 1)));
                    discussionHistory.setSince(archivedChatStartTimestamp); // since allows only to select last x days 
                    // setMaxStanzas changes behaviour from x last days to x last participant entries
                    discussionHistory.setMaxStanzas(42); // chat room size is limited to 3000, participant entries limit can be set to high. 42 is choosen randomly to detect it if setMaxStanzas is used somewhere else.
                    // Joins with our nickname, no password and a 20000 ms reply timeout.
                    multiUserChat.join(OwnMultiUserChatNickName, string.Empty, discussionHistory, 20000);

                    return multiUserChat;
                }

                m_logger.Debug("Multi user chat does not yet exist. Name: {0}", chatRoomName);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Creating multiUserChat failed", ex);
            }

            return null;
        }

        private void TraceDefaultMultiuserChatConfigurationFormFields(org.jivesoftware.smackx.muc.MultiUserChat multiUserChat)
        {
        }

        /// <summary>
        /// Scans the rooms hosted by the chatrooms service and returns a new MultiUserChat for the
        /// first whose name or JID equals the search string. Returns false when none matches or the
        /// query throws.
        /// </summary>
        private bool LookupMultiUserChat(string searchString, out MultiUserChat multiUserChat)
        {
            multiUserChat = null;

            try
            {
                m_logger.Info("Lookup multi user chat {0}", searchString);
                Iterator roomIterator = MultiUserChat.getHostedRooms(m_xmppConnection, ChatRoomServiceName + "." + OwnXmppDomain)?.iterator();

                if (roomIterator != null)
                {
                    while (roomIterator.hasNext())
                    {
                        if (roomIterator.next() is HostedRoom room)
                        {
                            if ((room.getName() == searchString) || (room.getJid() == searchString))
                            {
                                m_logger.Info("Found room {0}", searchString);
                                multiUserChat = new MultiUserChat(m_xmppConnection, room.getJid());
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Looking up multiUserChat failed", ex);
            }

            return false;
        }

        /// <summary>
        /// Lists hosted rooms, skipping those without room info and non-persistent rooms whose
        /// local part parses as a GUID, which is how CreateAndConfigureMultiUserChat names
        /// temporary rooms.
        /// </summary>
        internal List<UccChatRoomInfo> GetPersistentMultiUserChatRooms()
        {
            List<UccChatRoomInfo> chatrooms = new List<UccChatRoomInfo>();

            try
            {
                m_logger.Trace("");
                Iterator roomIterator = MultiUserChat.getHostedRooms(m_xmppConnection, ChatRoomServiceName + "." + OwnXmppDomain)?.iterator();

                if (roomIterator == null)
                {
                    return chatrooms;
                }

                HashSet<string> chatRoomNames = new HashSet<string>();
                while (roomIterator.hasNext())
                {
                    // A failure while reading one room's info skips only that room.
                    try
                    {
                        if (roomIterator.next() is HostedRoom room)
                        {
                            RoomInfo roomInfo = MultiUserChat.getRoomInfo(m_xmppConnection, room.getJid());
                            if (roomInfo == null)
                            {
                                continue;
                            }

                            if (!roomInfo.isPersistent() && (Guid.TryParse(UccUtils.GetUserIdFromJabberId(room.getJid()), out _)))
                            {
                                continue;
                            }

                            m_logger.Info("Found room {0}", room.getName());
                            UccChatRoomInfo c = new UccChatRoomInfo(roomInfo, room.getName());
                            chatrooms.Add(c);
                            chatRoomNames.Add(c.Name);
                        }
                    }
                    catch (Exception ex)
                    {

                        m_logger.ErrorException("", ex);
                    }
                }

                {
                    // As of CYTEREN 7.0, a chatroom will only be announced as hosted room if at least one participant
                    // is joined. So we need to go through the roster and add the chat rooms where no one is currently
                    // participating.
                    var rosterGroups = RosterManager.GetRosterGroupNames();
                    foreach (string groupName in rosterGroups)
                    {
                        // Each roster group maps to a room name; a room not already listed is
                        // added with a JID built on the chatrooms service.
                        var chatRoomName = UccUtils.GetChatRoomNameFromPbxRosterGroupName(groupName);
                        if (!chatRoomNames.Contains(chatRoomName))
                        {
                            UccChatRoomInfo c = new UccChatRoomInfo(chatRoomName + "@" + ChatRoomServiceName + "." + OwnXmppDomain, chatRoomName, groupName);
                            chatrooms.Add(c);
                            chatRoomNames.Add(groupName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Enumerating chat rooms failed", ex);
            }

            return chatrooms;
        }

        /// <summary>
        /// Adds one typed field with one value to the submit form; errors are rethrown so room
        /// creation fails as a whole.
        /// </summary>
        private void AddConfigurationFormParameter(Form configurationForm, string variableName, string variableType, string variableValue)
        {
            try
            {
                FormField fieldShouldPersist = new FormField(variableName);
                fieldShouldPersist.setType(variableType);
                fieldShouldPersist.addValue(variableValue);
                configurationForm.addField(fieldShouldPersist);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Setting value failed", ex);
                throw;
            }
        }

        /// <summary>
        /// Asynchronously destroy chat session and leave multiuserchat if required
        /// </summary>
        internal void LeaveChatSessionAsync(string sessionId)
        {
            // Queued so that leaving a room runs in order with the other queued chat actions.
            EnqueueSequentialAction(() =>
            {
                LeaveChatSession(sessionId);
            }, "LeaveChatSessionAsync", true);
        }

        /// <summary>
        /// Only room sessions are affected; for a single-chat id nothing happens. The room is left,
        /// SessionClosed is enqueued, and the session is removed from both maps and disposed.
        /// </summary>
        private void LeaveChatSession(string sessionId)
        {
            lock (_jabberIdToChatSession)
            {
                try
                {
                    UccChatSession chatSession = null;
                    if (!m_sessionIdToChatSessions.TryGetValue(sessionId, out chatSession))
                    {
                        return;
                    }
                    if (!chatSession.IsMultiUserChat)
                    {
                        return;
                    }

                    chatSession.LeaveMultiUserChat();

                    ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(sessionId, UccChatSessionInfo.SessionClosed, false, false, chatSession.IsMultiUserChat, chatSession.JabberId, string.Empty, string.Empty, false));

                    _jabberIdToChatSession.Remove(chatSession.JabberId);
                    m_sessionIdToChatSessions.Remove(chatSession.SessionId);
                    chatSession.Dispose();
                }
                catch (Exception)
                {
                }
            }
        }

        internal void InviteToMultiUserChatSessionAsync(string sessionId, string jabberId, bool ignoreWhenAlreadyParticipant)
        {
            if (!IsChatAllowed)
            {
                m_logger.Warn("Own chat prio is set to {0}, do not use chat.", OwnPresencePriority);
                return;
            }

            EnqueueSequentialAction(() =>
            {
                InviteToMultiUserChatSession(sessionId, jabberId, ignoreWhenAlreadyParticipant);
            }, "InviteToMultiUserChatSessionAsync");
        }

        /// <summary>
        /// An empty session id first creates a temporary room and invites into it. Only the lookup
        /// is locked; the invitation itself runs without the lock.
        /// </summary>
        private void InviteToMultiUserChatSession(string sessionId, string jabberId, bool ignoreWhenAlreadyParticipant)
        {
            UccChatSession chatSession = null;

            if (string.IsNullOrEmpty(sessionId))
            {
                sessionId = CreateTemporaryMultiUserChat(string.Empty);
            }

            lock (_jabberIdToChatSession)
            {
                try
                {
                    if (!m_sessionIdToChatSessions.TryGetValue(sessionId, out chatSession))
                    {
                        return;
                    }
                }
                catch (Exception)
                {
                }
            }

            try
            {
                chatSession?.InviteToMultiUserChatSession(jabberId, ignoreWhenAlreadyParticipant);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Leaves every room but keeps the sessions; Logout calls this before removing listeners.
        /// </summary>
        private void LeaveMultiUserChats()
        {
            lock (_jabberIdToChatSession)
            {
                try
                {
                    foreach (var chatSession in m_sessionIdToChatSessions.Values)
                    {
                        if (chatSession.IsMultiUserChat)
                        {
                            chatSession.LeaveMultiUserChat();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Queued so recipient resolution and the file check run on the sequential processor.
        /// </summary>
        internal void SendFileAsync(string jabberId, string localFileFullPath, string fileTransferDescription, bool deleteTempFile)
        {
            EnqueueSequentialAction(() =>
            {
                SendFile(jabberId, localFileFullPath, fileTransferDescription, deleteTempFile);
            }, "SendFileAsync");
        }

        /// <summary>
        /// Resolves a full JID with resource before queuing the file. A bare JID becomes the last
        /// JID a message came from in an open session. Failing that it becomes a roster presence
        /// flagged IsCyterenClient, the last one when several are flagged, or else the first other
        /// presence that has a resource; with none, the bare JID is kept. Missing files are
        /// ignored.
        /// </summary>
        private void SendFile(string jabberId, string localFileFullPath, string fileTransferDescription, bool deleteTempFile)
        {
            try
            {
                if (m_xmppConnection == null)
                {
                    return;
                }

                m_logger.Info("Send file to {0}. File path: {1}", jabberId, localFileFullPath);

                if (!UccUtils.JabberIdContainsResource(jabberId))
                {
                    // only cut of ressource if there is a chat session for the peer, else we will not find the chat session for echo events during file transfer.                    
                    if (_jabberIdToChatSession.TryGetValue(jabberId, out UccChatSession chatSession) && !string.IsNullOrEmpty(chatSession.LastReceivedJabberId))
                    {
                        jabberId = chatSession.LastReceivedJabberId;
                    }
                    else
                    {
                        // don't send file to jabberid without ressource
                        var alternativeClientJabberId = "";
                        var presences = RosterManager.GetPresencesForJabberid(jabberId);
                        var cyterenClientFound = false;
                        foreach (var presence in presences)
                        {
                            if (presence.IsCyterenClient)
                            {
                                jabberId = presence.JabberId;
                                m_logger.Info("Found logged in CYTEREN client. Send file to {0}", jabberId);
                                cyterenClientFound = true;
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(alternativeClientJabberId))
                                {
                                    if (UccUtils.JabberIdContainsResource(presence.JabberId))
                                    {
                                        alternativeClientJabberId = presence.JabberId;
                                    }
                                }
                            }
                        }
                        if (!cyterenClientFound)
                        {
                            if (!string.IsNullOrEmpty(alternativeClientJabberId))
                            {
                                jabberId = alternativeClientJabberId;
                            }
                            if (string.IsNullOrEmpty(jabberId))
                            {
                                return;
                            }
                            m_logger.Info("Found other logged in client. Send file to {0}", jabberId);
                        }
                    }
                }

                if (!System.IO.File.Exists(localFileFullPath))
                {
                    m_logger.Info("File not found. Ignore file transfer request.");
                    return;
                }

                // add send file request to transmit queue
                UccFileTransmitInfo fileTransmitInfo = new UccFileTransmitInfo(jabberId, localFileFullPath, fileTransferDescription, deleteTempFile);
                // Enqueued under the queue's own lock; the task started next dequeues one entry,
                // so concurrent sends each transmit one file.
                lock (m_fileTransmitQueue)
                {
                    m_fileTransmitQueue.Enqueue(fileTransmitInfo);
                }

                // start background task to transmit next file from queue
                Task.Factory.StartNew(DoSendFile, CancellationToken.None);                
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("SendFile failed.", ex);
            }
        }

        /// <summary>
        /// Sends one queued file and polls once per second to report progress until the transfer is
        /// done or the processor terminates. The final library status is cast by ordinal to
        /// UccFileTransferResult, so both enumerations must keep the same order. The outcome is
        /// added to the chat session as a sent message containing the file URI, and a temporary
        /// file is deleted afterwards.
        /// </summary>
        private void DoSendFile()
        {
            UccFileTransmitInfo fileTransmitInfo = null;

            try
            {
                lock (m_fileTransmitQueue)
                {
                    if (m_fileTransmitQueue.Count > 0)
                    {
                        fileTransmitInfo = m_fileTransmitQueue.Dequeue();
                    }
                }

                if (fileTransmitInfo == null)
                {
                    m_logger.Warn("DoSendFile: nothing to transmit, ignore request.");
                    return;
                }
                
                m_logger.Trace("Open file {0}", fileTransmitInfo.LocalFileFullPath);
                var fileInfo = new FileInfo(fileTransmitInfo.LocalFileFullPath);
                long fileLength = fileInfo.Length;
                java.io.File file = new java.io.File(fileTransmitInfo.LocalFileFullPath);

                m_logger.Trace("Create file transfer for recipient {0}", fileTransmitInfo.Recipient);
                OutgoingFileTransfer fileTransfer = m_fileTransferManager.createOutgoingFileTransfer(fileTransmitInfo.Recipient);
                string description = fileTransmitInfo.Description;
                if (string.IsNullOrEmpty(description))
                {
                    description = fileInfo.Name;
                }
                m_logger.Info("sendFile {0}, size {1}, {2}", fileTransmitInfo.LocalFileFullPath, fileLength, description);
                fileTransfer.sendFile(file, description);

                // Finding or creating the session can fail, for example when chat is not allowed;
                // the transfer still runs, but nothing is written to the chat.
                bool success = CreateOrFindChatSession(fileTransmitInfo.Recipient, true, true, out UccChatSession chatSession, false);

                if (success && !fileTransfer.isDone())
                {
                    chatSession.AddFileTransferProgressChatMessage(string.Empty, Guid.NewGuid().ToString(), fileTransfer.getFileName(), fileTransfer.getStreamID(), DateTime.Now, string.Empty, true, true);
                }

                while (!fileTransfer.isDone())
                {
                    if (IsTerminating)
                    {                        
                        break;
                    }

                    FileTransfer.Status fileTransmitStatus = fileTransfer.getStatus();
                    double progress = fileTransfer.getProgress();
                    var bytesWritten = fileTransfer.getAmountWritten();
                    m_logger.Trace("Sending file. Status: {0}, progress: {3}, written: {1}/{2}", fileTransmitStatus, bytesWritten, fileLength, progress);
                    // Progress is a fraction; 0.42 is reported as 42, truncated by the int cast.
                    FileTransferProgressChanged?.Invoke(fileTransfer.getStreamID(), (int)(progress * 100.0), false);
                    Thread.Sleep(1000);
                }

                m_logger.Info("File transfer done. Status: {0}", fileTransfer.getStatus());

                UccFileTransferResult result = (UccFileTransferResult)fileTransfer.getStatus().ordinal();
                Uri fileUri = new Uri(fileTransmitInfo.LocalFileFullPath);
                string uriString = fileUri.AbsoluteUri;
                bool fileIsImage = UccUtils.IsImageFilename(fileTransmitInfo.LocalFileFullPath);
                string messageFormat;
                switch (result)
                {
                    case UccFileTransferResult.Complete:
                        messageFormat = UccUtils.GetString(fileIsImage ? "ChatMessageSentImage" : "ChatMessageSentFile");
                        break;

                    case UccFileTransferResult.Refused:
                        messageFormat = UccUtils.GetString("ChatMessageFileTransferRefused");
                        break;

                    case UccFileTransferResult.Cancelled:
                        messageFormat = UccUtils.GetString("ChatMessageFileTransferCancelled");
                        break;

                    case UccFileTransferResult.Error:
                    default:
                        messageFormat = UccUtils.GetString("ChatMessageSentFileError");
                        break;
                }

                // A final 100 with the done flag is raised for every outcome, including refusal
                // and cancellation.
                FileTransferProgressChanged?.Invoke(fileTransfer.getStreamID(), 100, true);

                string messageText = string.Format(messageFormat, uriString);

                if (success)
                {
                    chatSession.AddSentChatMessage(Guid.NewGuid().ToString(), messageText, DateTime.Now, true, false);
                }

                if (fileTransmitInfo.DeleteTempFile)
                {
                    System.IO.File.Delete(fileTransmitInfo.LocalFileFullPath);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Could not send file.", ex);
                if (fileTransmitInfo != null)
                {
                    // An exception is reported as an Error transmit event for the file and
                    // recipient.
                    ServerConnection.EventQueue.Enqueue(new UccFileTransmitEvent(fileTransmitInfo.LocalFileFullPath, fileTransmitInfo.Recipient, true, UccFileTransferResult.Error));
                }
            }
        }

        /// <summary>
        /// Room sessions get no typing notifications; for single chats the notification is sent
        /// from the sequential queue.
        /// </summary>
        internal void SendTypingNotificationToSession(string sessionId, bool typing)
        {
            if (!IsChatAllowed)
            {
                return;
            }

            // Get chat session
            UccChatSession chatSession = null;
            lock (_jabberIdToChatSession)
            {
                if (!m_sessionIdToChatSessions.TryGetValue(sessionId, out chatSession))
                {
                    return;
                }
            }

            if (chatSession.IsMultiUserChat)
            {
                return;
            }

            EnqueueSequentialAction(() =>
            {
                try
                {
                    chatSession.SendTypingNotification(typing);
                }
                catch (Exception)
                {
                }
            }, "SendTypingNotificationToSession");
        }

        #endregion

        #region ConnectionListener implementation

        /// <summary>
        /// An orderly close only marks the client logged out.
        /// </summary>
        public void connectionClosed()
        {
            m_logger.Info("");
            IsLoggedIn = false;
        }

        /// <summary>
        /// Informs each session, then marks the client logged out with IsConnectionClosedOnError
        /// set. A new login happens only for a stream error with code conflict. A message
        /// containing Tag mismatch, any other error, or null settings ends here with the flag still
        /// set.
        /// </summary>
        public void connectionClosedOnError(java.lang.Exception exception)
        {
            m_logger.ErrorException("connectionClosedOnError", exception);

            lock (_jabberIdToChatSession)
            {
                try
                {
                    foreach (UccChatSession chatSession in _jabberIdToChatSession.Values)
                    {
                        try
                        {
                            chatSession.OnConnectionClosedOnError(exception);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch(Exception)
                {                    
                }
            }

            IsLoggedIn = false;
            IsConnectionClosedOnError = true;

            if (m_connectionSettings == null)
            {
                return;
            }

            try
            {
                bool reconnect = false;

                if (exception.getMessage().Contains("Tag mismatch"))
                {
                    m_logger.Info("Retry chat login for solving SSL Exception");
                    return;
                }

                // no response from chat server (e.g. max number clients reached)
                if (exception is XMPPException xmppEx)
                {
                    StreamError streamError = xmppEx.getStreamError();
                    if (streamError != null)
                    {
                        string errorCode = streamError.getCode();
                        if (!string.IsNullOrEmpty(errorCode) && errorCode.Equals("conflict"))
                        {
                            reconnect = true;
                            m_logger.Info("Retry chat login for solving stream conflict");
                        }
                    }
                }

                if (!reconnect)
                {
                    return;
                }
                
                IsConnectionClosedOnError = false;
                // The new login is queued with the saved settings and current presence values; the
                // error flag is cleared just before.
                LoginAsync(m_connectionSettings, m_ownPresenceState, OwnPresencePriority, OwnPresenceMessage, OwnDisplayName, m_isServerUsingActiveDirectoryAuthentication);
            }
            catch (Exception)
            {
            }
        }

        public void reconnectingIn(int i)
        {
            m_logger.Trace($"Try reconnect in {i} sec.");
        }

        /// <summary>
        /// Restores the logged-in state after the library's automatic reconnect and clears the
        /// error flag.
        /// </summary>
        public void reconnectionSuccessful()
        {
            m_logger.Info("");
            IsLoggedIn = true;
            IsConnectionClosedOnError = false;
        }

        public void reconnectionFailed(java.lang.Exception e)
        {
            m_logger.ErrorException("reconnectionFailed", e);
            IsLoggedIn = false;
        }

        #endregion

        #region PacketListener and PacketFilter implementation

        /// <summary>
        /// Filter for packets handed to processPacket. It accepts the three custom IQ classes,
        /// matched by their Java canonical names, and Message stanzas that carry a remote-control,
        /// pubsub event or carbons extension. Every other packet is refused.
        /// </summary>
        public bool accept(Packet receivedPacket)
        {
            if (receivedPacket == null)
            {
                return false;
            }

            LogPacket(false, receivedPacket, "accept");

            try
            {
                string packetClassName = receivedPacket.getClass().getCanonicalName();                
                switch (packetClassName)
                {
                    case "cli.UccAPI.IqCollectionListPacket":
                    case "cli.UccAPI.IqChatPacket":
                    case "cli.UccAPI.IqPingRequest":
                        return true;
                    case "org.jivesoftware.smack.packet.Message":
                        {
                            Message message = receivedPacket as Message;
                            PacketExtension remoteControlExtension = (receivedPacket as Message)?.getExtension("x-cyteren-remotecontrol", "urn:xmpp:x-cyteren-remotecontrol");
                            PacketExtension cyterenPubSubEventExtension = message?.getExtension("event", "http://jabber.org/protocol/pubsub#event");
                            PacketExtension carbonCopyExtension = message?.getExtension("urn:xmpp:carbons:2");

                            if (remoteControlExtension != null)
                            {
                                return true;
                            }

                            if (cyterenPubSubEventExtension != null)
                            {
                                return true;
                            }

                            if (carbonCopyExtension != null)
                            {
                                return true;
                            }                                
                        }

                        return false;
                }
            }
            catch(InvalidCastException )
            {                
            }

            return false;
        }

        /// <summary>
        /// Dispatches by type. A carbon copy is handled on its own and returns, while a message
        /// with both remote-control and pubsub extensions triggers both handlers. Exceptions are
        /// logged so one bad packet does not escape the listener.
        /// </summary>
        public void processPacket(Packet receivedPacket)
        {
            if (receivedPacket == null)
            {
                return;
            }

            LogPacket(false, receivedPacket, "processPacket");

            try
            {
                if (receivedPacket is IqCollectionListPacket collectionListPacket)
                {
                    OnIqCollectionListReceived(collectionListPacket);
                    return;
                }

                if (receivedPacket is IqChatPacket chatPacket)
                {
                    OnIqChatReceived(chatPacket);
                    return;
                }

                if (receivedPacket is IqPingRequest pingRequest)
                {
                    OnIqPingRequestReceived(pingRequest);
                    return;
                }

                if (!(receivedPacket is Message message))
                {
                    return;
                }

                CyterenRemotecontrolExtension remoteControlExtension = message.getExtension("x-cyteren-remotecontrol", "urn:xmpp:x-cyteren-remotecontrol") as CyterenRemotecontrolExtension;
                EventElement cyterenPubSubEventExtension = message.getExtension("event", "http://jabber.org/protocol/pubsub#event") as EventElement;
                CarbonExtension carbonCopyExtension = CarbonExtension.GetFrom(message);
 
                if (carbonCopyExtension != null)
                {
                    OnCarbonCopyReceived(carbonCopyExtension);
                    return;
                }

                if (remoteControlExtension != null)
                {
                    OnCyterenRemotecontrolEventReceived(message.getFrom(), remoteControlExtension);
                }

                if (cyterenPubSubEventExtension != null)
                {
                    OnCyterenPubSubEventReceived(receivedPacket, cyterenPubSubEventExtension);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Routes a copy of a message exchanged by another of our clients: for a sent copy the peer
        /// is the recipient, for a received copy the sender. Copies without a body are dropped. The
        /// session is found or created with wasCarbonCopy true and then given the forwarded
        /// message.
        /// </summary>
        internal void OnCarbonCopyReceived(CarbonExtension carbonCopy)
        {
            Forwarded           forwarded          = carbonCopy.GetForwarded();                      
            CarbonExtension.Direction direction          = carbonCopy.GetDirection();
            Message             forwardedMessage = forwarded.getForwardedPacket() as Message;

            if (string.IsNullOrEmpty(forwardedMessage?.getBody()))
            {
                return;
            }

            string peerJabberid;

            if (direction == CarbonExtension.Direction.Sent)
            {
                peerJabberid = forwardedMessage.getTo();
            }
            else
            {
                peerJabberid = forwardedMessage.getFrom();
            }

            // open chat window if not already open or display chat in background if not fullscreen 
            if (!CreateOrFindChatSession(peerJabberid, true, true, out var chatSession, true))
            {
                return;
            }

            if (chatSession == null)
            {
                return;
            }

            m_logger.Trace($"Recevied carbon copy. Peer: {peerJabberid}, direction: {direction}");
            chatSession.OnCarbonCopyReceived(forwardedMessage, direction == CarbonExtension.Direction.Sent);
        }

        /// <summary>
        /// Ignores invitations to rooms that already have a session. Otherwise the join is queued
        /// with the supplied password, while the session is registered and announced at once,
        /// before the join has run.
        /// </summary>
        public void invitationReceived(org.jivesoftware.smack.Connection connection, string room, string inviter, string reason, string password, Message message)
        {
            if (m_xmppConnection == null)
            {
                return;
            }

            LogPacket(false, message, "invitationReceived");

            if (!IsChatAllowed)
            {
                m_logger.Warn("Own chat prio is set to {0}, do not use chat.", OwnPresencePriority);
                return;
            }

            lock (_jabberIdToChatSession)
            {
                try
                {
                    UccChatSession chatSession = null;

                    if (_jabberIdToChatSession.TryGetValue(room, out chatSession))
                    {
                        m_logger.Trace("Received invitation for chat room where we already participate: {0}", room);
                        return;
                    }

                    MultiUserChat multiUserChat = new MultiUserChat(m_xmppConnection, room);
                    EnqueueSequentialAction(() =>
                    {
                        try
                        {
                            multiUserChat.join(OwnMultiUserChatNickName, password);
                        }
                        catch (Exception)
                        {
                        }
                    }, "join multi user chat");

                    chatSession = new UccChatSession(this, room, string.Empty, multiUserChat, false, false, OwnMultiUserChatNickName);
                    _jabberIdToChatSession[room] = chatSession;
                    m_sessionIdToChatSessions[chatSession.SessionId] = chatSession;

                    string subject = multiUserChat.getSubject();
                    chatSession.Subject = subject;

                    ServerConnection.EventQueue.Enqueue(new UccChatSessionEvent(chatSession.SessionId, UccChatSessionInfo.SessionCreated, false, true, chatSession.IsMultiUserChat, room, string.Empty, chatSession.Subject, false));
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region FileTransferListener implementation

        /// <summary>
        /// Offers without a file name are rejected. Others are kept by stream id and announced with
        /// a receive-request event until AcceptFile or RejectFile decides.
        /// </summary>
        public void fileTransferRequest(FileTransferRequest ftr)
        {
            try
            {
                string fileName = ftr.getFileName();
                m_logger.Info("fileTransferRequest {0}, {1}, {2}", fileName, ftr.getStreamID(), ftr.getRequestor());
                if (string.IsNullOrEmpty(fileName))
                {
                    m_logger.Warn("Reject file transfer request without file name.");
                    ftr.reject();
                    return;
                }

                lock (m_pendingFiletransferRequestes)
                {
                    m_pendingFiletransferRequestes[ftr.getStreamID()] = ftr;
                    ServerConnection.EventQueue.Enqueue(new UccFileReceiveRequestEvent(ftr.getFileName(), ftr.getDescription(), ftr.getStreamID(), ftr.getRequestor()));
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Could not enqueue file transfer request", ex);
            }
        }

        /// <summary>
        /// Removes the offer from the pending map first, so a second accept or reject for the same
        /// stream id does nothing, then receives it on a pool task.
        /// </summary>
        internal void AcceptFile(string streamID, string destinationFolder)
        {
            if (string.IsNullOrEmpty(streamID))
            {
                return;
            }

            FileTransferRequest ftr = null;
            m_logger.Info("AcceptFile {0}", streamID);

            try
            {
                lock (m_pendingFiletransferRequestes)
                {
                    if (!m_pendingFiletransferRequestes.TryGetValue(streamID, out ftr))
                    {
                        return;
                    }

                    m_pendingFiletransferRequestes.Remove(streamID);
                }

                Task.Factory.StartNew(() =>
                {
                    AcceptFileTransferRequest(ftr, destinationFolder);
                });
            }
            catch(Exception ex)
            {
                m_logger.ErrorException("Could not start async file transfer receiver", ex);
            }

        }

        /// <summary>
        /// Same removal as AcceptFile; the reject itself is sent from the sequential queue.
        /// </summary>
        internal void RejectFile(string streamID)
        {
            if (string.IsNullOrEmpty(streamID))
            {
                return;
            }

            FileTransferRequest ftr = null;
            m_logger.Info("RejectFile {0}", streamID);

            try
            {
                lock (m_pendingFiletransferRequestes)
                {
                    if (!m_pendingFiletransferRequestes.TryGetValue(streamID, out ftr))
                    {
                        return;
                    }

                    m_pendingFiletransferRequestes.Remove(streamID);
                }

                EnqueueSequentialAction(() =>
                {
                    try
                    {
                        ftr.reject();
                    }
                    catch (Exception)
                    {
                    }
                }, "reject file transfer");

            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Could not reject file transfer request", ex);
            }
        }

        /// <summary>
        /// Creates the folder if needed and picks a free file name. It then receives the file while
        /// polling once per second and records the result in the chat with the sender.
        /// </summary>
        private void AcceptFileTransferRequest(FileTransferRequest ftr, string destinationFolder)
        {
            m_logger.Info("AcceptFileTransferRequest");
            if (!Directory.Exists(destinationFolder))
            {
                m_logger.Info("Create download directory {0}", destinationFolder);
                Directory.CreateDirectory(destinationFolder);
            }

            if (!Directory.Exists(destinationFolder))
            {
                m_logger.Error("Download directory {0} does not exist. Reject file transfer request.", destinationFolder);
                ftr.reject();
                return;
            }

            string dstFilePath = "";
            string senderJabberId = "";
            
            try
            {
                IncomingFileTransfer fileTransfer = ftr.accept();
                
                // new filename generation is only implemented for byStream, not for byBytestream yet.
                string orgFileName = ftr.getFileName();
                string orgFileBaseName = Path.GetFileNameWithoutExtension(orgFileName);
                string orgFileExtension = Path.GetExtension(orgFileName);
                // Free-name search: report.pdf, then report-1.pdf, report-2.pdf and so on up to
                // report-999.pdf; if every candidate exists the loop ends on the last one.
                for (int i = 0; i < 1000; i++)
                {
                    if (i == 0)
                    {
                        dstFilePath = Path.Combine(destinationFolder, orgFileName);
                    }
                    else
                    {
                        string fileName = $"{orgFileBaseName}-{i}{orgFileExtension}";
                        dstFilePath = Path.Combine(destinationFolder, fileName);
                    }
                    if (!System.IO.File.Exists(dstFilePath))
                    {
                        break;
                    }
                }
                
                senderJabberId = ftr.getRequestor();
                
                m_logger.Trace("Create local file {0}", dstFilePath);
                java.io.File file = new java.io.File(dstFilePath);
                file.createNewFile();
                long fileLength = fileTransfer.getFileSize();

                m_logger.Info("Receive file {0}, size {1}", dstFilePath, fileLength);
                fileTransfer.recieveFile(file);

                TimeSpan busyStateTimestamp = TimeSpan.Zero;
                int maxWaitseconds = 15;
                
                double progressOfLastPendingPoll = 0;

                // The session is found or created with its tab shown; without one the transfer
                // proceeds but no chat entries are added.
                bool sessionFound = CreateOrFindChatSession(senderJabberId, true, true, out var chatSession, false);
                if (sessionFound)
                {
                    chatSession.AddFileTransferProgressChatMessage(senderJabberId, Guid.NewGuid().ToString(), fileTransfer.getFileName(), fileTransfer.getStreamID(), DateTime.Now, string.Empty, true, false);
                }
                while (!fileTransfer.isDone())
                {
                    if (IsTerminating)
                    {
                        break;
                    }

                    // check if transfer is pending, transfer status after transfer aborting is not pending                    
                    double progress = fileTransfer.getProgress();
                    // Stall detection: while progress equals the value at its last change, the
                    // time of day when it stopped moving is kept. Once the Seconds component of
                    // the elapsed time reaches maxWaitseconds, the transfer is cancelled. Progress
                    // that starts at 0 and never moves counts as stalled too.
                    if (progressOfLastPendingPoll.Equals(progress))
                    {
                        if (busyStateTimestamp == TimeSpan.Zero)
                        {
                            busyStateTimestamp = DateTime.Now.TimeOfDay;
                        }
                        else if (((DateTime.Now.TimeOfDay - busyStateTimestamp).Seconds) >= maxWaitseconds)
                        {
                            m_logger.Trace("The file transfer is pending, but the time limit has expired, so the transfer will be canceled. Current state: {0}", fileTransfer.getStatus());
                            fileTransfer.cancel();
                            break;
                        }
                    }
                    else
                    {
                        progressOfLastPendingPoll = progress;
                        busyStateTimestamp = TimeSpan.Zero;
                    }

                    m_logger.Trace("Progress: {0}", progress);
                    FileTransferProgressChanged?.Invoke(fileTransfer.getStreamID(), (int)(progress * 100.0), false);
                    Thread.Sleep(1000);
                }

                // Same ordinal cast as in DoSendFile, relying on the two enumerations keeping the
                // same order.
                UccFileTransferResult result = ((UccFileTransferResult)fileTransfer.getStatus().ordinal());
                m_logger.Info("Receiving file {0} completed with state {1}", dstFilePath, result);
               
                string messageText;
                if (result == UccFileTransferResult.Complete)
                {
                    Uri fileUri = new Uri(dstFilePath);
                    string uriString = fileUri.AbsoluteUri;
                    string messageFormat = UccUtils.GetString(UccUtils.IsImageFilename(dstFilePath) ? "ChatMessageReceivedImage" : "ChatMessageReceivedFile");
                    messageText = string.Format(messageFormat, uriString);
                }
                else
                {
                    messageText = string.Format(UccUtils.GetString("ChatMessageReceivedFileError"), orgFileName);
                }
                
                FileTransferProgressChanged?.Invoke(fileTransfer.getStreamID(), 100, true);

                if (sessionFound)
                {
                    chatSession.AddReceivedChatMessage(senderJabberId, Guid.NewGuid().ToString(), messageText, DateTime.Now, String.Empty, true, true, false);
                }
            }
            catch (Exception ex)
            {
                // The event carries whatever path and sender were set before the failure, which
                // may still be empty strings.
                ServerConnection.EventQueue.Enqueue(new UccFileTransmitEvent(dstFilePath, senderJabberId, false, UccFileTransferResult.Error));
                m_logger.ErrorException("Could not accept file transfer request.", ex);                
            }
        }

        /// <summary>
        /// Returns empty for unknown session ids.
        /// </summary>
        internal string GetJabberIdForSession(string sessionId)
        {
            UccChatSession chatSession = null;
            lock (_jabberIdToChatSession)
            {
                if (!m_sessionIdToChatSessions.TryGetValue(sessionId, out chatSession))
                {
                    return string.Empty;
                }
            }
            return chatSession.JabberId;
        }

        #endregion

        #region remote control

        /// <summary>
        /// Raises the event matching the extension's EventType with the sender's JID; other types
        /// and handler exceptions are ignored.
        /// </summary>
        private void OnCyterenRemotecontrolEventReceived(string fromJabberId, CyterenRemotecontrolExtension cyterenRemotecontrolExtension)
        {
            try
            {
                switch (cyterenRemotecontrolExtension.EventType)
                {
                    case CyterenRemotecontrolEventType.MouseMovedEvent:
                        RemoteControlMouseMovedEvent?.Invoke(fromJabberId, cyterenRemotecontrolExtension.XPos, cyterenRemotecontrolExtension.YPos);
                        break;

                    case CyterenRemotecontrolEventType.MouseButtonEvent:
                        RemoteControlMouseButtonEvent?.Invoke(fromJabberId, cyterenRemotecontrolExtension.XPos, cyterenRemotecontrolExtension.YPos, cyterenRemotecontrolExtension.ButtonIndex, cyterenRemotecontrolExtension.ButtonDown);
                        break;

                    case CyterenRemotecontrolEventType.MouseWheelEvent:
                        RemoteControlMouseWheelEvent?.Invoke(fromJabberId, cyterenRemotecontrolExtension.DeltaX, cyterenRemotecontrolExtension.DeltaY);
                        break;

                    case CyterenRemotecontrolEventType.KeypressEvent:
                        m_logger.Trace(cyterenRemotecontrolExtension.toXML());
                        RemoteControlKeypressEvent?.Invoke(fromJabberId, cyterenRemotecontrolExtension.KeyPressed, cyterenRemotecontrolExtension.KeyPressWparam, cyterenRemotecontrolExtension.KeyPressLparam, cyterenRemotecontrolExtension.Character, cyterenRemotecontrolExtension.ModifierFlags);
                        break;

                    case CyterenRemotecontrolEventType.CommandEvent:
                        m_logger.Trace(cyterenRemotecontrolExtension.toXML());
                        RemoteControlCommandEvent?.Invoke(fromJabberId, cyterenRemotecontrolExtension.Name);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Ignores events from our own bare JID and any packet carrying a delay extension, then
        /// parses the event XML. Exactly one enable element with non-empty text raises a request
        /// for the JID in that text. Exactly one disable element raises a withdrawal for the
        /// sender. Other payloads are ignored.
        /// </summary>
        private void OnCyterenPubSubEventReceived(Packet receivedPacket, EventElement eventExtension)
        {
            if (eventExtension == null)
            {
                return;
            }

            string @from = receivedPacket.getFrom();
            string to = receivedPacket.getTo();

            if (@from == OwnJabberId)
            {
                // ignore messages received by ourself
                return;
            }

            // filter mam messages
            Iterator pi = receivedPacket.getExtensions().iterator();
            while (pi.hasNext())
            {
                if (pi.next() is PacketExtension extension)
                {
                    if (extension.getElementName() == "delay")
                    {
                        // mam message received, ignore this message
                        return;
                    }
                }
            }

            string payload = eventExtension.toXML();
            m_logger.Trace("From: " + from + ", to: " + to + ", event payload: " + payload);

            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(payload);

                var enableRemoteControlElements = xmlDocument.GetElementsByTagName("enable");
                if (enableRemoteControlElements.Count == 1)
                {
                    var peerJabberId = (enableRemoteControlElements[0] as XmlElement)?.InnerText;
                    if (!string.IsNullOrEmpty(peerJabberId))
                    {
                        m_logger.Info("Remote control requested by " + peerJabberId);
                        ReceivedRemoteControlRequestFromPeer?.Invoke(peerJabberId, true);
                        return;
                    }
                }

                if (xmlDocument.GetElementsByTagName("disable").Count == 1)
                {
                    ReceivedRemoteControlRequestFromPeer?.Invoke(@from, false);
                    return;
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Each Send...Event method builds one extension and passes it to
        /// SendCyterenRemoteControlEvent, which drops it unless the remote-control node was
        /// registered.
        /// </summary>
        internal void SendMouseMoveEvent(string jabberId, int xPos, int yPos)
        {
            CyterenRemotecontrolExtension cyterenRemotecontrolExtension = new CyterenRemotecontrolExtension();
            cyterenRemotecontrolExtension.SetMouseMovedEvent(xPos, yPos);
            SendCyterenRemoteControlEvent(jabberId, cyterenRemotecontrolExtension);
        }

        internal void SendMouseButtonEvent(string jabberId, int xPos, int yPos, UccMouseButton buttonIndex, bool buttonDown)
        {
            CyterenRemotecontrolExtension cyterenRemotecontrolExtension = new CyterenRemotecontrolExtension();
            cyterenRemotecontrolExtension.SetMouseButtonEvent(xPos, yPos, buttonIndex, buttonDown);
            SendCyterenRemoteControlEvent(jabberId, cyterenRemotecontrolExtension);
        }

        internal void SendMouseWheelEvent(string jabberId, int deltaX, int deltaY)
        {
            CyterenRemotecontrolExtension cyterenRemotecontrolExtension = new CyterenRemotecontrolExtension();
            cyterenRemotecontrolExtension.SetMouseWheelEvent(deltaX, deltaY);
            SendCyterenRemoteControlEvent(jabberId, cyterenRemotecontrolExtension);
        }

        internal void SendKeypressEvent(string jabberId, bool keyPressed, uint wParam, uint lParam, string unicodeChars)
        {
            CyterenRemotecontrolExtension cyterenRemotecontrolExtension = new CyterenRemotecontrolExtension();
            cyterenRemotecontrolExtension.SetKeypressEvent(keyPressed, wParam, lParam, unicodeChars);
            m_logger.Trace("Send keypress: " + cyterenRemotecontrolExtension.toXML());
            SendCyterenRemoteControlEvent(jabberId, cyterenRemotecontrolExtension);
        }

        internal void SendCommandEvent(string jabberId, string commandName)
        {
            CyterenRemotecontrolExtension cyterenRemotecontrolExtension = new CyterenRemotecontrolExtension();
            cyterenRemotecontrolExtension.SetCommandEvent(commandName);
            m_logger.Trace("Send command: " + cyterenRemotecontrolExtension.toXML());
            SendCyterenRemoteControlEvent(jabberId, cyterenRemotecontrolExtension);
        }

        /// <summary>
        /// Sends the extension inside a plain Message to the given JID; a missing connection and
        /// send errors are ignored.
        /// </summary>
        private void SendCyterenRemoteControlEvent(string jabberId, CyterenRemotecontrolExtension extension)
        {
            try
            {
                if (!m_registeredRemoteControlNode)
                {
                    return;
                }

                Message message = new Message(jabberId);
                message.addExtension(extension);

                LogPacket(true, message, "SendCyterenRemoteControlEvent");
                m_xmppConnection?.sendPacket(message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Requests creation of our remote-control pubsub node; the flag is set as soon as the
        /// request is sent, without waiting for a server reply.
        /// </summary>
        private void AddRemoteControlNode()
        {
            try
            {
                IqCyterenPubSubRequest pubSubCreateNode = new IqCyterenPubSubRequest()
                {
                    PubSubRequestType = CyterenPubSubRequestType.CreateNode
                };
                pubSubCreateNode.setType(IQ.Type.SET);
                pubSubCreateNode.setFrom(OwnFullJabberId);

                LogPacket(true, pubSubCreateNode, "AddRemoteControlNode");
                m_xmppConnection?.sendPacket(pubSubCreateNode);

                m_registeredRemoteControlNode = true;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Asks the server to copy messages exchanged by our other clients to this one; the copies
        /// arrive through accept and OnCarbonCopyReceived.
        /// </summary>
        private void EnableCarbonCopies()
        {
            try
            {
                IqCarbonRequest enableCarbonCopyRequest = new IqCarbonRequest(enable: true);
                enableCarbonCopyRequest.setFrom(OwnFullJabberId);

                LogPacket(true, enableCarbonCopyRequest, nameof(EnableCarbonCopies));
                m_xmppConnection?.sendPacket(enableCarbonCopyRequest);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Clears the flag before sending the delete request, so later remote-control calls stop
        /// even if sending fails.
        /// </summary>
        private void RemoveRemoteControlNode()
        {
            try
            {
                if (!m_registeredRemoteControlNode)
                {
                    return;
                }

                m_registeredRemoteControlNode = false;

                IqCyterenPubSubRequest pubSubDeleteNode = new IqCyterenPubSubRequest()
                {
                    PubSubRequestType = CyterenPubSubRequestType.DeleteNode
                };
                pubSubDeleteNode.setType(IQ.Type.SET);
                pubSubDeleteNode.setFrom(OwnFullJabberId);

                LogPacket(true, pubSubDeleteNode, "RemoveRemoteControlNode");
                m_xmppConnection?.sendPacket(pubSubDeleteNode);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Subscribes once per peer; the JID is recorded before sending, so a failed send still
        /// counts as subscribed.
        /// </summary>
        internal void SubscribeForRemoteControlInvitations(string peerJabberId)
        {
            try
            {
                if (!m_registeredRemoteControlNode)
                {
                    return;
                }

                if (string.IsNullOrEmpty(peerJabberId))
                {
                    return;
                }

                if (m_remoteControlItemSubscriptions.Contains(peerJabberId))
                {
                    // already subscribed
                    return;
                }
                m_remoteControlItemSubscriptions.Add(peerJabberId);

                IqCyterenPubSubRequest pubSubSubscribeNode = new IqCyterenPubSubRequest()
                {
                    PubSubRequestType = CyterenPubSubRequestType.Subsribe
                };                
                pubSubSubscribeNode.setType(IQ.Type.SET);
                pubSubSubscribeNode.Jid = OwnFullJabberId;
                pubSubSubscribeNode.setFrom(OwnFullJabberId);
                pubSubSubscribeNode.setTo(peerJabberId);

                LogPacket(true, pubSubSubscribeNode, "SubscribeForRemoteControlInvitations");
                m_xmppConnection?.sendPacket(pubSubSubscribeNode);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Unsubscribes only peers recorded by SubscribeForRemoteControlInvitations, and forgets
        /// them before sending.
        /// </summary>
        internal void UnSubscribeForRemoteControlInvitations(string peerJabberId)
        {
            try
            {
                if (!m_registeredRemoteControlNode)
                {
                    return;
                }

                if (string.IsNullOrEmpty(peerJabberId))
                {
                    return;
                }

                if (!m_remoteControlItemSubscriptions.Contains(peerJabberId))
                {
                    // not subscribed
                    return;
                }
                m_remoteControlItemSubscriptions.Remove(peerJabberId);

                IqCyterenPubSubRequest pubSubUnsubscribeNode = new IqCyterenPubSubRequest()
                {
                    PubSubRequestType = CyterenPubSubRequestType.Unsubscribe
                };
                pubSubUnsubscribeNode.setType(IQ.Type.SET);
                pubSubUnsubscribeNode.Jid = OwnFullJabberId;
                pubSubUnsubscribeNode.setFrom(OwnFullJabberId);
                pubSubUnsubscribeNode.setTo(peerJabberId);

                LogPacket(true, pubSubUnsubscribeNode, "UnSubscribeForRemoteControlInvitations");
                m_xmppConnection?.sendPacket(pubSubUnsubscribeNode);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Sends a publish request from our JID with EnableRemoteControl set to the flag; does
        /// nothing unless the node was registered.
        /// </summary>
        internal void PublishRemoteControlRequest(bool enable)
        {
            try
            {
                if (!m_registeredRemoteControlNode)
                {
                    return;
                }

                IqCyterenPubSubRequest pubSubUnsubscribeNode = new IqCyterenPubSubRequest()
                {
                    PubSubRequestType = CyterenPubSubRequestType.Publish
                };
                pubSubUnsubscribeNode.setType(IQ.Type.SET);
                pubSubUnsubscribeNode.Jid = OwnFullJabberId;
                pubSubUnsubscribeNode.EnableRemoteControl = enable;

                LogPacket(true, pubSubUnsubscribeNode, "PublishRemoteControlRequest");
                m_xmppConnection?.sendPacket(pubSubUnsubscribeNode);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }
        #endregion

        /// <summary>
        /// Lets chat sessions queue work on this client's sequential processor.
        /// </summary>
        internal void EnqueueAsyncChatSessionAction(Action action, string info, bool isEssential)
        {
            EnqueueSequentialAction(action, info, isEssential);
        }
        
        /// <summary>
        /// Returns empty for unknown session ids; otherwise resolves the name from the session's
        /// JID.
        /// </summary>
        internal string GetDisplayNameForSession(string sessionId)
        {
            UccChatSession chatSession = null;
            string displayName = string.Empty;
            lock (_jabberIdToChatSession)
            {
                if (!m_sessionIdToChatSessions.TryGetValue(sessionId, out chatSession))
                {
                    return displayName;
                }
            }
            return GetDisplayNameForJabberId(chatSession.JabberId);
        }

        /// <summary>
        /// Results are cached per JID. The first function key's name is used when non-empty,
        /// otherwise the roster name, and the search is terminated after reading its first result.
        /// Logout empties the cache.
        /// </summary>
        internal string GetDisplayNameForJabberId(string jabberId)
        {
            if (_cachedDisplayNames.TryGetValue(jabberId, out string displayName))
            {
                return displayName;
            }

            UccFunctionKeySearchResult searchResult = ServerConnection.SearchFunctionKeysByJabberId(jabberId, string.Empty, false);
            var firstFK = searchResult.FunctionKeys.FirstOrDefault();
            ServerConnection.TerminateSearchRequest(searchResult.SearchId);
            displayName = string.IsNullOrEmpty(firstFK?.Name) ? RosterManager.GetDisplayNameForJabberId(jabberId) : firstFK.Name;
            _cachedDisplayNames.Add(jabberId, displayName);
            return displayName;
        }
    }
}
