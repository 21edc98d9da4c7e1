using NLog;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.Office.Uc;
using System.Threading.Tasks;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// COM-visible implementation of the Office messaging client object. It reports a signed-in
    /// state, exposes the user's own contact once the chat client has logged in, and raises
    /// OnStateChanged to Office subscribers. Members that throw NotImplementedException are reached
    /// by Office only through paths this class does not support.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(_ILyncClientEvents))]
    [ComVisible(true)]
    public class UcLyncClient : LyncClient, ILyncClient, _ILyncClientEvents_Event
    {
        /// <summary>
        /// Reference to the self object which represents this user
        /// </summary>
        private UcLyncSelf m_self = null;

        /// <summary>
        /// The contact manager registered in this client
        /// </summary>
        private UcOfficeContactManager m_contactManager = null;

        /// <summary>
        /// Reference to the conversation manager
        /// </summary>
        private UcOfficeConversationManager m_conversationManager = null;

        /// <summary>
        /// Reference to the client settings
        /// </summary>
        private UcOfficeClientSettings m_clientSettings = null;

        /// <summary>
        /// Reference to the hosting FormMain instance. This object is used as access point into the CyterenUCC world
        /// </summary>
        private FormMain m_mainForm = null;

        /// <summary>
        /// Represents the connection to the CyterenUCC server
        /// </summary>
        private UccServerConnection m_serverConnection = null;

        /// <summary>
        /// Whether or not the CyterenUCC client has ever been connected to the server stack
        /// </summary>
        private bool m_isOrWasUciConnected = false;

        /// <summary>
        /// Whether or not the CyterenUCC client is connected to the server stack
        /// </summary>
        private bool m_isUciConnected = false;

        /// <summary>
        /// Cache for own XMPP domain
        /// </summary>
        private string m_ownXmppDomain = string.Empty;

        /// <summary>
        /// Initializes a new instance of the UcLyncClient class
        /// </summary>
        /// <param name="mainForm">The hosting FormMain instance</param>
        /// <param name="serverConnection">The connection to the CyterenUCC server</param>
        public UcLyncClient(FormMain mainForm, UccServerConnection serverConnection)
        {
            // Both connection flags start from the host form's current state, so a client that is
            // already connected at construction never reports a sign-in transition for that first
            // connection.
            m_mainForm = mainForm;
            m_serverConnection = serverConnection;
            m_isUciConnected = m_mainForm.UciConnected;
            m_isOrWasUciConnected = m_mainForm.UciConnected;

            // The contact manager shares the server connection, so contact lookups go through the
            // same session the host form uses.
            m_contactManager = new UcOfficeContactManager(serverConnection);

            m_conversationManager = new UcOfficeConversationManager();
            m_clientSettings = new UcOfficeClientSettings();

            // Two sources can trigger a state check: host connection changes and chat logins. Both
            // lead to HandleOnConnectionStateChanged, which does nothing until the XMPP domain is
            // known.
            m_mainForm.ConnectionStateChanged += this.m_mainForm_ConnectionStateChanged;
            m_serverConnection.ChatClient.ChatClientLoggedInEvent += ChatClientOnChatClientLoggedInEvent;
        }

        /// <summary>
        /// Forwards host shutdown to the contact manager. This is the only teardown this class
        /// performs; the two event subscriptions made in the constructor stay in place.
        /// </summary>
        internal void OnClientShuttindDown()
        {
            m_contactManager.OnClientShuttingDown();
        }

        /// <summary>
        /// Called with each chat client login event
        /// </summary>
        /// <param name="loggedIn"></param>
        /// <param name="ownJabberId"></param>
        /// <param name="ownXmppDomain"></param>
        /// <param name="presenceState"></param>
        /// <param name="presenceMessage"></param>
        private void ChatClientOnChatClientLoggedInEvent(bool loggedIn, string ownJabberId, string ownXmppDomain, UccXmppPresenceState presenceState, string presenceMessage)
        {
            // A login event without a domain is ignored. Without the domain the self Jabber ID
            // cannot be built, so the cached domain must never be overwritten with an empty value.
            if (String.IsNullOrEmpty(ownXmppDomain)) return;
            // Logouts do not clear the cached domain. Later connection changes can therefore still
            // be evaluated after a chat logout.
            if (!loggedIn) return;
            m_ownXmppDomain = ownXmppDomain;
            // The domain arrives only here, so this call releases any state change that was held
            // back while the domain was unknown.
            HandleOnConnectionStateChanged();
        }

        /// <summary>
        /// Runs on the host form's event thread. The comparison work happens synchronously and only
        /// the delivery moves to a task.
        /// </summary>
        private void m_mainForm_ConnectionStateChanged(object sender, EventArgs e)
        {
            HandleOnConnectionStateChanged();
        }

        /// <summary>
        /// Checks if the connection state changed and raises the right events
        /// </summary>
        private void HandleOnConnectionStateChanged()
        {
            // Until a chat login has supplied the domain, every state change is dropped, and the
            // flags are not updated either. The first evaluation after the domain arrives
            // therefore compares against the flags set at construction.
            if (String.IsNullOrEmpty(m_ownXmppDomain)) return;

            // create the events in the local listener thread and move their sending into a task
            ClientState oldState = m_isOrWasUciConnected ? ClientState.GENERAL_STATE_SIGNED_IN : ClientState.GENERAL_STATE_SIGNED_OUT;
            // The "fake" state is sticky: once connected, m_isOrWasUciConnected stays true, so
            // Office sees SIGNED_IN permanently after the first connection. A later disconnect
            // never produces a fake change. For example, with the sequence false, true, false, the
            // fake state changes once, while the real state changes twice.
            bool fakeStateChanged = m_isOrWasUciConnected != m_mainForm.UciConnected;
            // The real state tracks every connect and disconnect. It drives creating or refreshing
            // the self contact and updating the contact manager.
            bool realStateChanged = m_isUciConnected != m_mainForm.UciConnected;
            // The flags are updated before the task starts, so a second event arriving before the
            // task runs compares against the new values and is not reported twice.
            m_isUciConnected = m_mainForm.UciConnected;
            // Only a connected transition sets the sticky flag. Nothing in this class ever resets
            // it to false.
            if (m_mainForm.UciConnected)
                m_isOrWasUciConnected = true;
            // oldState and newState are captured here on the calling thread. The task closure then
            // sees stable values even if the flags change again before it runs.
            ClientState newState = m_isOrWasUciConnected ? ClientState.GENERAL_STATE_SIGNED_IN : ClientState.GENERAL_STATE_SIGNED_OUT;

            // Delivery to Office and the server lookups run off the caller's thread. As a result,
            // callbacks into Office cannot block the host form's event thread. Tasks from rapid
            // successive changes are not ordered relative to each other.
            Task.Factory.StartNew(() =>
            {
                // Every exception is swallowed because an unobserved task exception has nowhere to
                // go. A failed lookup silently leaves m_self unchanged.
                try
                {
                    // does we got logged in / out?
                    if (realStateChanged)
                    {
                        // did we log in?
                        if (m_isUciConnected)
                        {
                            // build jabber id
                            var loginId = UcClient.Properties.Settings.Default.LoginID + "@" + m_ownXmppDomain;

                            // get own contact object
                            var selfContact = m_contactManager.GetContactByJabberIdFromServer(loginId, true) as UcOfficeContact;

                            // create the self object if we don't have one
                            if (m_self == null)
                            {
                                // The self object is created only once, on the first real connect.
                                // Later reconnects keep the same object so references already
                                // handed out to Office stay valid. If the lookup returned null,
                                // m_self wraps a null contact, and the Uri getter would then fail.
                                m_self = new UcLyncSelf(selfContact);
                            }
                            else
                            {
                                // regather all phone numbers
                                var selfOfficeContact = m_self.Contact as UcOfficeContact;
                                // On a reconnect, the existing self contact's search result is
                                // refreshed instead of being replaced.
                                m_contactManager.RefreshContactSearchResult(selfOfficeContact);
                            }
                        }
                    }

                    // send all events that had to be created
                    if (realStateChanged || fakeStateChanged)
                    {
                        // The contact manager update below happens only when OnStateChanged has at
                        // least one subscriber. With no Office subscriber, a real state change is
                        // not propagated to it.
                        try
                        {
                            // send all events to our subscribers
                            if (OnStateChanged != null)
                            {
                                // The sticky flag is passed rather than the real flag. As a
                                // result, the contact manager is told the client is connected even
                                // after a disconnect that follows the first connection.
                                if (realStateChanged)
                                    m_contactManager.SetUccClientConnectedState(m_isOrWasUciConnected);

                                if (fakeStateChanged)
                                {
                                    // The constructor already sets both states. The property
                                    // assignments that follow repeat the same values.
                                    MyClientStateChangedEventData data = new MyClientStateChangedEventData(oldState, newState);
                                    data.OldState = oldState;
                                    data.NewState = newState;

                                    // send the event to all subscribers but they may have vanished in the meantime so be very careful here
                                    foreach (Delegate handler in OnStateChanged.GetInvocationList())
                                    {
                                        // Each subscriber is invoked on its own. A dead Office
                                        // process throws only for its own handler, and the
                                        // remaining subscribers still receive the event.
                                        _ILyncClientEvents_OnStateChangedEventHandler realHandler = handler as _ILyncClientEvents_OnStateChangedEventHandler;
                                        if (realHandler != null)
                                        {
                                            try
                                            {
                                                // The call crosses into Office through COM. It is
                                                // synchronous on the task thread and may throw if
                                                // the caller's process has gone away.
                                                realHandler(this, data);
                                            }
                                            catch (System.Reflection.TargetException)
                                            {
                                                // happens when some function is applied to a non existing object, just log with level debug
                                                m_logger.Debug("Sending ConnectionStateChanged event to Office failed. Maybe the Office application has been terminated already.");
                                            }
                                            catch (Exception ex)
                                            {
                                                // failed to send event, Office seems dead
                                                m_logger.InfoException("Sending ConnectionStateChanged event to Office failed. Maybe the Office application has been terminated already.", ex);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (System.Reflection.TargetException)
                        {
                            // happens when some function is applied to a non existing object, just log with level debug
                            m_logger.Debug("Sending ConnectionStateChanged event to Office failed. Maybe the Office application has been terminated already.");
                        }
                        catch (Exception ex)
                        {
                            // failed to send event, Office seems dead
                            m_logger.InfoException("Sending ConnectionStateChanged event to Office failed. Maybe the Office application has been terminated already.", ex);
                        }


                    }
                }
                catch (Exception)
                {
                    // we are in a Task, so don't allow any errors to get out
                }
            });
        }

        /// <summary>
        /// Called when the CyterenUCC client received a new UCC event
        /// </summary>
        /// <param name="uccEvent">The UCC event received from the CyterenUCC client</param>
        internal void OnUccEvent(UccEventBase uccEvent)
        {
            // leave handling inside CyterenUCC client world so just forward it to the contact manager
            m_contactManager.OnUccEvent(uccEvent);
        }

        #region ILyncClient Members

        /// <summary>
        /// Gets the versions, enabled capabilities, and disabled capabilities of the client.
        /// </summary>
        public LyncClientCapabilityTypes Capabilities
        {
            // Only sign-in, sign-out and the base client capability are advertised. SignIn and
            // SignOut themselves throw NotImplementedException.
            get
            {
                // enable sign in, sign out and the base client capabilities
                return LyncClientCapabilityTypes.LCCT_SIGNIN |
                       LyncClientCapabilityTypes.LCCT_SIGNOUT |
                       LyncClientCapabilityTypes.LCCT_BASE_CLIENT;
            }
        }

        /// <summary>
        /// Retrieves a ConferenceScheduler object.
        /// </summary>
        public ConferenceScheduler ConferenceScheduler
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Retrieves the contact manager.
        /// </summary>
        public ContactManager ContactManager
        {
            get { return m_contactManager; }
        }

        /// <summary>
        /// Retrieves the conversation manager.
        /// </summary>
        public ConversationManager ConversationManager
        {
            get { return m_conversationManager; }
        }

        /// <summary>
        /// Creates an object to implement the IApplicationRegistration (C++) interface.
        /// </summary>
        /// <param name="_appGuid">A GUID unique to your application.</param>
        /// <param name="_appName">A localized name for your application.</param>
        /// <returns>An ApplicationRegistration (C++) object.</returns>
        public ApplicationRegistration CreateApplicationRegistration(string _appGuid, string _appName)
        {
            throw new NotImplementedException();
        }

        //// <summary>
        //// Retrieves the collection of delegator client objects.
        //// </summary>
        public DelegatorClient[] DelegatorClients
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Retrieves the DeviceManager (C++) object.
        /// </summary>
        public DeviceManager DeviceManager
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Indicates whether or not the client is in suppressed mode.
        /// </summary>
        public bool InSuppressedMode
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Initializes the client.
        /// </summary>
        /// <param name="_CommunicatorClientCallback">A pointer to an ICommunicatorClientCallback or ICommunicatorClientCallback2 interface from within a callback procedure.</param>
        /// <param name="_state">Internal state information to be passed to the caller when the asynchronous operation is completed.</param>
        /// <param name="_supportedFeatures">A bitwise combination of SupportedFeatures values that specify which features of the Microsoft Lync 2010 Controls application are supported.</param>
        /// <param name="_clientName">The name of your application.</param>
        /// <param name="_clientNameAbbreviation">An abbreviated name for your application.</param>
        /// <param name="_clientLongName">A long name for your application.</param>
        /// <param name="_version">The version of your application.</param>
        /// <param name="_clientShortName">A short name for your application.</param>
        /// <returns>An asynchronous operation object.</returns>
        public AsynchronousOperation Initialize(string _clientName, string _version = "0", string _clientShortName = "0", string _clientNameAbbreviation = "0", string _clientLongName = "0",
            SupportedFeatures _supportedFeatures = SupportedFeatures.enableAll,
            [MarshalAs(UnmanagedType.IUnknown), IUnknownConstantAttribute] object _CommunicatorClientCallback = null, object _state = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the self object.
        /// </summary>
        public Self Self
        {
            get
            {
                // Null until the first real connect after the domain is known. Office must cope
                // with a missing self object until then.
                if (m_self == null)
                    return null;
                else
                    return m_self;
            }
        }

        /// <summary>
        /// Stops the instantiation process of the client.
        /// </summary>
        /// <param name="_CommunicatorClientCallback">A pointer to an ICommunicatorClientCallback or ICommunicatorClientCallback2 interface from within a callback procedure.</param>
        /// <param name="_state">Internal state information to be passed to the caller when the asynchronous operation is completed.</param>
        /// <returns>An asynchronous operation object.</returns>
        public AsynchronousOperation Shutdown([MarshalAs(UnmanagedType.IUnknown), IUnknownConstantAttribute] object _CommunicatorClientCallback, object _state)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Logs the user in.
        /// </summary>
        /// <param name="_password">The password to use when signing in.</param>
        /// <param name="_domainAndUsername">Domain and Username information, in domain\username format.</param>
        /// <param name="_userUri">The sign-in address.</param>
        /// <param name="_CommunicatorClientCallback">A pointer to an ICommunicatorClientCallback or ICommunicatorClientCallback2 interface from within a callback procedure.</param>
        /// <param name="_state">Internal state information to be passed into the callback procedure.</param>
        /// <returns>An asynchronous operation object.</returns>
        public AsynchronousOperation SignIn(string _userUri = "0", string _domainAndUsername = "0", string _password = "0",
            [MarshalAs(UnmanagedType.IUnknown), IUnknownConstantAttribute] object _CommunicatorClientCallback = null, object _state = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the sign-in configuration object.
        /// </summary>
        public SignInConfiguration SignInConfiguration
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Logs the user out.
        /// </summary>
        /// <param name="_CommunicatorClientCallback">A pointer to an ICommunicatorClientCallback or ICommunicatorClientCallback2 interface from within a callback procedure.</param>
        /// <param name="_state">Internal state information to be passed into the callback procedure.</param>
        /// <returns>An asynchronous operation object.</returns>
        public AsynchronousOperation SignOut([MarshalAs(UnmanagedType.IUnknown), IUnknownConstantAttribute] object _CommunicatorClientCallback, object _state)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the state of the client.
        /// </summary>
        public ClientState State
        {
            get
            {
                // Always reports signed in, regardless of connection. The real signed-in and
                // signed-out transitions are conveyed only through OnStateChanged.
                return ClientState.GENERAL_STATE_SIGNED_IN;
            }
        }

        /// <summary>
        /// Retrieves the client type of the client object.
        /// </summary>
        public ClientType Type
        {
            get { return ClientType.ECT_LYNC_CLIENT; }
        }

        /// <summary>
        /// Retrieves the URI for this user.
        /// </summary>
        public string Uri
        {
            get
            {
                // An empty string is returned rather than null before the self object exists.
                if (m_self == null)
                    return String.Empty;
                else
                    return m_self.Contact.Uri;
            }
        }

        /// <summary>
        /// Retrieves the Utilities (C++) object.
        /// </summary>
        public Utilities Utilities
        {
            get { throw new NotImplementedException(); }
        }

        #region _ILyncClientEvents_Event Members

        /// <summary>
        /// Called when the state of the client changes
        /// </summary>
        public event _ILyncClientEvents_OnStateChangedEventHandler OnStateChanged;

        #region Not Implemented

        /// <summary>
        /// Called when the capabilities of the client change.
        /// </summary>
        public event _ILyncClientEvents_OnCapabilitiesChangedEventHandler OnCapabilitiesChanged;

        //// <summary>
        //// Called when the client requests credential information.
        //// </summary>
        public event _ILyncClientEvents_OnCredentialRequestedEventHandler OnCredentialRequested;

        //// <summary>
        //// Called when a delegator client is added.
        //// </summary>
        public event _ILyncClientEvents_OnDelegatorClientAddedEventHandler OnDelegatorClientAdded;

        //// <summary>
        //// Called when a delegator client is removed.
        //// </summary>
        public event _ILyncClientEvents_OnDelegatorClientRemovedEventHandler OnDelegatorClientRemoved;

        //// <summary>
        //// Called with notifications to applications that implement the 
        //// <see cref="T:Microsoft.Office.Uc.IApplicationRegistration" /> (C++) interface.
        //// </summary>
        public event _ILyncClientEvents_OnNotificationReceivedEventHandler OnNotificationReceived;

        //// <summary>
        //// Called when a sign-in has been delayed.
        //// </summary>
        public event _ILyncClientEvents_OnSignInDelayedEventHandler OnSignInDelayed;

        #endregion

        #endregion

        /// <summary>
        /// Retrieves the ContactManager (C++) object.
        /// </summary>
        public ContactManager PrivateContactManager
        {
            // Returns the same contact manager instance as ContactManager.
            get { return m_contactManager; }
        }

        /// <summary>
        /// Retrieves the RoomManager (C++) object.
        /// </summary>
        public RoomManager RoomManager
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Retrieves the ClientSettings object.
        /// </summary>
        public ClientSettings Settings
        {
            get { return m_clientSettings; }
        }

        #endregion

        /// <summary>
        /// Shared by all instances. The task closure in HandleOnConnectionStateChanged uses it for
        /// delivery failures.
        /// </summary>
        private static Logger m_logger = LogManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// Event payload handed to Office with OnStateChanged. It is COM-visible so Office can read its
    /// properties across process boundaries.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class MyClientStateChangedEventData : ClientStateChangedEventData, IClientStateChangedEventData
    {
        private ClientState m_oldState = ClientState.GENERAL_STATE_UNINITIALIZED;
        private ClientState m_newState = ClientState.GENERAL_STATE_UNINITIALIZED;

        internal MyClientStateChangedEventData(ClientState oldState, ClientState newState)
        {
            m_oldState = oldState;
            m_newState = newState;
        }

        /// <summary>
        /// This overload leaves both states UNINITIALIZED. It is not used by UcLyncClient.
        /// </summary>
        internal MyClientStateChangedEventData()
        {
            m_oldState = ClientState.GENERAL_STATE_UNINITIALIZED;
            m_newState = ClientState.GENERAL_STATE_UNINITIALIZED;
        }

        #region IClientStateChangedEventData Members

        /// <summary>
        /// Retrieves the new state of the client.
        /// </summary>
        public ClientState NewState
        {
            get { return m_newState; } set { m_newState = value; }
        }

        /// <summary>
        /// Retrieves the former state of the client.
        /// </summary>
        public ClientState OldState
        {
            get { return m_oldState; } set { m_oldState = value; }
        }

        /// <summary>
        /// Retrieves the status code for a credentials verification.
        /// </summary>
        public int StatusCode
        {
            // Always reports 200. No credential verification happens in this client.
            get { return 200; }
        }

        #endregion
    }
}
