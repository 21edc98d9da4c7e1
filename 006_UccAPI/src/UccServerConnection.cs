/*
 * Acts as the single hub through which one client session reaches its UCI proxy, SIP soft phone,
 * XMPP chat client and REST wrapper. It starts and stops all of them and answers in-process and
 * WCF callers. Login, logout and proxy callbacks run one at a time in submission order on the
 * inherited sequential action processor. ReceivedConnectionState does the real setup once UCI
 * reports connected. UCI, SIP and REST state changes leave through the shared EventQueue, each as
 * one event that carries all three states. Nearly every public request first passes
 * IsUserAuthenticated, then forwards to a sub component or returns an empty default.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using Image = System.Drawing.Image;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using de.cyteren.com.rpc;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.v30.client;
using de.cyteren.integration.uci.v30.client.transport;
using de.cyteren.integration.uci.v30.client.transport.xmpp;
using java.lang;
using java.util;
using NLog;
using System.ServiceModel;
using System.Security.Principal;
using Newtonsoft.Json.Linq;
using org.jivesoftware.smack;
using UccAPI.Properties;
using UccNlog;
using UccSipPhone;
using UccSettingsUtils;
using UccUtils = UccAPI.UccUtils;
using WebServerConfiguration = de.cyteren.integration.uci.java.v30.types.WebServerConfiguration;
using System.Windows.Forms;

namespace UccAPI
{
    /// <summary>
    /// A single instance serves every WCF session, and calls are not marshalled to a UI
    /// synchronization context, so any member reached through the service host may run on several
    /// pool threads at once. The class implements the UCI connection, user-state and system event
    /// interfaces itself. The proxy therefore delivers those callbacks straight to this object, and
    /// CleanUpUciConnection must unsubscribe it again.
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.Single, UseSynchronizationContext = false)]
    public class UccServerConnection :
        UccSequentialActionProcessor,
        UciConnectionEvents,
        UciUserStateEvents,
        IUccServerConnection,
        IUccCallRequests,
        IUccSoftPhone,
        IUccFaxRequests,
        IUccRedirectRequests,
        IUccFunctionKeyRequests,
        IUccChatClient,
        IUccCcbsCallRequests,
        IUccTestRequests,
        IUccConcerenceCallRequests,
        IUccCallListRequests,
        IUccVoicemailListRequests,
        IUccMonitorListRequests,
        IUccFaxListRequests,
        IUccContactResolver,
        UciSystemEvents,
        IUccAddressbookRequests,
        INeonController
    {
        /// <summary>
        /// Headless instances log under the name the caller supplies, and all others use the class
        /// logger. The chosen logger's Name is also handed to the EventQueue in the constructor, so
        /// both write under the same label.
        /// </summary>
        private readonly Logger m_logger;
        /// <summary>
        /// Raw UCI link flag, set only in ReceivedConnectionState and cleared in
        /// CleanUpUciConnection. It drops repeated connection callbacks that carry the same value
        /// and gates HandleRestClientConnectError. It differs from ServerConnectionState, which
        /// also has connecting and failed values.
        /// </summary>
        private bool m_uciConnected;
        /// <summary>
        /// Mirrors the last SIP registration callback and is reset by DoLogout. Every state event
        /// carries it next to SipConnectionState, so it is updated before those events are built.
        /// </summary>
        private bool m_sipConnected;
        /// <summary>
        /// True only from a successful REST connect result until the next failed result, logout or
        /// UCI disconnect handling.
        /// </summary>
        private bool m_restConnected;
        /// <summary>
        /// The WCF service host and the TAPI link exist only for non-headless clients. Headless
        /// instances leave both null, which is why every use below goes through a null-conditional
        /// call.
        /// </summary>
        private readonly UccServiceHost m_uccServiceHost;
        internal readonly UccTapiLink m_uccTapiLink;
        private bool m_isDisposed;

        /// <summary>
        /// UCI proxy of the current session. ConnectToUci replaces it and CleanUpUciConnection sets
        /// it to null, so code that can run after cleanup must check it for null first.
        /// </summary>
        private UciProxy m_proxy;
        /// <summary>
        /// Forwards proxy connection events back to this object. It is added before connectAsync
        /// and is removed and detached in CleanUpUciConnection.
        /// </summary>
        private UccConnectionEventListener m_connectionEventEventListener;
        /// <summary>
        /// Request handles obtained from the proxy after a connect. They stay null while no proxy
        /// is connected, and ReceivedConnectionState fetches each one only while it is still null.
        /// </summary>
        private UciUserStateRequests m_userStateRequests;
        private UciSystemRequests m_systemRequests;
        /// <summary>
        /// Presence priority handed to ChatClient.LoginAsync once UCI is connected, and stored
        /// again on every login.
        /// </summary>
        private int m_ownPresencePriority;
        /// <summary>
        /// Line configuration received from the server. The internal number length is not sent
        /// directly; receiveGlobalLineConfigChange derives it from the number blocks.
        /// </summary>
        private int m_globalLineConfigInternalNumberLength;
        /// <summary>
        /// Set by SetDialParameters. When true, the server line configuration and the REST
        /// primary-number codes replace local dial parameters through ApplyGlobalLineConfig.
        /// </summary>
        private bool m_useGlobalLineConfig;
        /// <summary>
        /// Web-server flags filled in by ReadHttpConfig. m_isHttpsActive chooses both the scheme
        /// and the port of the REST base path built in ReceivedConnectionState.
        /// </summary>
        private bool m_isHttpsActive;
        private bool m_isRedirectionActive;
        /// <summary>
        /// Cache for the terminal-server detection. Once it is set, the detection is never repeated
        /// for this instance, even if the first attempt threw.
        /// </summary>
        private bool m_checkedTerminalServerCondition;
        private bool m_isRunningOnTerminalServer;
        /// <summary>
        /// Windows id of the client time zone applied last. SystemEvents_TimeChanged compares
        /// against it and returns early while the zone is unchanged. It stays null when the
        /// constructor finds no match.
        /// </summary>
        private string m_currentClientTimeZoneWindowsId;
        /// <summary>
        /// Base address for ad-hoc meeting requests. GetNeonAdHocMeetingResponse appends the
        /// endpoint path to it by plain string concatenation.
        /// </summary>
        private readonly string _neonHost;

        /// <summary>
        /// Permission names exactly as the server lists them in getPermissions. The lookup uses a
        /// HashSet&lt;string&gt; with the default comparer, so the match is ordinal and
        /// case-sensitive.
        /// </summary>
        public const string UccPermissionUciAutoprovisioning = "uci_autoprovisioning";
        public const string UccPermissionTerminalServer = "winclient_terminal_server";
        public const string UccPermissionInstantMessaging = "instant_messaging";
        public const string UccPermissionInstantMessagingSendFile = "instant_messaging_send_file";
        public const string UccPermissionVoicemail = "voicemail";
        public const string UccPermissionRedirection = "redirection";
        public const string UccPermissionGroupRedirection = "group_redirection";
        public const string UccPermissionAddressbook = "addressbook";
        public const string UccPermissionSettings = "settings";
        public const string UccPermissionIFmc = "ifmc";
        public const string UccPermissionIFmcEdit = "ifmc_edit";
        public const string UccPermissionFax = "fax";
        public const string UccPermissionFunctionKeys = "quickdial";
        public const string UccPermissionModuleKey = "fkey_module_key";
        public const string UccPermissionConference = "conference";
        public const string UccPermissionAdministration = "administration";
        public const string UccPermissionCallList = "calllist";
        public const string UccPermissionShowBlfRedirectionDetails = "fkey_show_forward_always_detail";
        public const string UccPermissionNeonVideoConference = "neon_video_meetings";
        public const string UccPermissionCallRecording = "call_recording";

        /// <summary>
        /// Client-side error codes sent with ConnectionStateUciConnectionFailed.
        /// ReceivedConnectionError forces server-derived codes into 0..999, so these values of
        /// 10000 and above can never collide with a code that came from the server.
        /// </summary>
        public const int UccConnectionErrorTerminalServerLicense = 10000;
        public const int UccConnectionErrorSoftPhoneLicense = 10001;
        public const int UccConnectionErrorSoftPhoneRegisteredElseWhere = 10002;
        public const int UccConnectionErrorEncryptedPasswordStorageNotWorking = 10003;
        public const int UccConnectionErrorUciFailed = 10004;
        public const int UccConnectionErrorDemoClientActivationFailed = 10005;
        public const int UccConnectionErrorPasswordChangeRequired = 10006;
        public const int UccConnectionErrorRestAuthentication = 10007;
        public const int UccWarningClick2DialUsingIPhone = 10008;

        /// <summary>
        /// Name supplied by the caller; the constructor also passes it to the REST wrapper and the
        /// contact resolver.
        /// </summary>
        internal string LoggerName { get; }

        // Events
        public event PrintToFaxDialogEventHandler PrintToFaxDialogEvent;
        public event SendSerialFaxEventHandler SendSerialFaxEvent;
        public event LaunchNeonAppEventHandler LaunchNeonAppEvent;
        public event OfficeCalendarStateChangedHandler CumulatedOfficeCalendarStateChangedEvent;

        // Sub components
        internal bool IsHeadlessClient { get; }
        /// <summary>
        /// The sub components are built once in the constructor and live as long as this instance.
        /// Logins and logouts only connect them to, or disconnect them from, the current proxy;
        /// they are never replaced.
        /// </summary>
        public UccPhoneClient PhoneClient { get; }
        public UccRedirections Redirections { get; }
        public UccFmcPhoneRequests FmcPhones { get; }
        public UccChatClient ChatClient { get; }
        public UccFunctionKeys FunctionKeys { get; }
        public UccIQueue IQueue { get; }
        public UccContactResolver ContactResolver { get; }
        public UccRestApiWrapper RestApiWrapper { get; }
        public UccRemoteControlAdapter RemoteControlAdapter { get; }

        // State
        public string LoginId => m_connectionSettings.LoginId;
        public string NetworkHost => m_connectionSettings.NetworkHost;
        /// <summary>
        /// The own user-state values are refreshed by userStateChanged. CleanUpUciConnection leaves
        /// them untouched, so after a logout they still show the last values reported by the
        /// server.
        /// </summary>
        public bool IsTelephonyDnd { get; private set; }
        public UccTelephonyUserState OwnTelephonyUserState { get; private set; }
        /// <summary>
        /// Reads Unavailable while ChatClient is null, which is only the case during construction
        /// before ChatClient is assigned.
        /// </summary>
        public UccXmppPresenceState OwnPresenceState => ChatClient?.OwnPresenceState ?? UccXmppPresenceState.Unavailable;
        /// <summary>
        /// DoLogin sets this for alphanumeric login ids. It is then passed into the XMPP secret
        /// creation in ConnectToUci and into the chat login.
        /// </summary>
        public bool IsUsingActiveDirectoryLogin { get; private set; }
        public string GlobalLinePublicAccessPrefix => m_globalLineConfigPublicAccessPrefix;
        public string GlobalLineCountry => m_globalLineConfigCountry;
        public string GlobalLineAreaCode => m_globalLineConfigAreaCode;
        public int GlobalLineInternalNumberLength => m_globalLineConfigInternalNumberLength;
        /// <summary>
        /// These three states change only through OnConnectionStateChanged,
        /// OnSipConnectionStateChanged and OnRestConnectionStateChanged. The one exception is
        /// DoLogout, which writes the SIP and REST states directly without raising an event.
        /// </summary>
        public UccServerConnectionState ServerConnectionState { get; private set; }
        public UccSipConnectionState SipConnectionState { get; private set; }
        public UccRestConnectionState RestConnectionState { get; private set; }
        /// <summary>
        /// Flags derived from permissions. ReadPermissions recomputes them on every connect and
        /// after every permission request; DoLogout clears only IsSoftPhoneLicensed at once.
        /// </summary>
        public bool IsSoftPhoneLicensed { get; private set; }
        public bool IsInstantMessagingAllowed { get; private set; }
        public bool IsVoicemailAllowed { get; internal set; }
        public bool IsCallRecordingAllowed { get; internal set; }
        /// <summary>
        /// The single queue for all outgoing state, presence and line-config events. It is created
        /// early in the constructor so that every handler below can enqueue into it.
        /// </summary>
        public UccEventQueue EventQueue { get; }

        // Settings
        private UccConnectionSettings m_connectionSettings = new UccConnectionSettings();
        private int m_maxCountArchiveFiles = 5;
        private List<IUccServerConnectionCallback> m_serverConnectionCallbacks = new List<IUccServerConnectionCallback>();

        /// <summary>
        /// Serialises CleanUpUciConnection and Dispose. Because both hold this lock, cleanup cannot
        /// interleave with disposal and never runs after disposal has finished.
        /// </summary>
        private readonly object m_lock = new object();
        /// <summary>
        /// Permissions granted for the current login. m_warnedPermissions records which missing
        /// permissions have already been logged, so each is warned about once per permission read.
        /// </summary>
        private readonly HashSet<string> m_permissions = new HashSet<string>();
        private readonly HashSet<string> m_warnedPermissions = new HashSet<string>();
        /// <summary>
        /// Presence and message requested in Login. They are held until UCI is connected and
        /// ReceivedConnectionState hands them to ChatClient.LoginAsync.
        /// </summary>
        private UccXmppPresenceState m_requestedInitialOwnPresenceStateAfterLogin = UccXmppPresenceState.Available;
        private string m_requestedInitialOwnPresenceMessageAfterLogin = string.Empty;
        private string m_globalLineConfigAreaCode = string.Empty;
        private string m_globalLineConfigCountryCode = string.Empty;
        private string m_globalLineConfigCountry = string.Empty;
        private string m_globalLineConfigPublicAccessPrefix = string.Empty;
        /// <summary>
        /// Number ranges sent with every line-config event. receiveGlobalLineConfigChange clears
        /// and refills this list on each call.
        /// </summary>
        private readonly List<UccLineConfigNumberRange> m_globalLineConfigNumberRanges = new List<UccLineConfigNumberRange>();

        // Infos/Statistics
        public string OwnName { get; private set; } = "";
        /// <summary>
        /// Own display name and avatar hash from the server, both included in own-presence events.
        /// The name is read once per connect, and the hash changes with every userStateChanged.
        /// </summary>
        public string OwnAvatarhash { get; private set; } = "";

        public Version ServerVersion { get; private set; } = new Version();
        /// <summary>
        /// Windows account names captured once at construction. They are used only to build the
        /// lowercase comparison names that IsUserAuthenticated checks WCF callers against.
        /// </summary>
        private readonly string m_windowsUserName = Environment.UserName;
        private readonly string m_windowsDomainName = Environment.UserDomainName;
        private readonly string m_machineName = Environment.MachineName;
        private string m_machineLoginName = "";

        // As strings needs to be compared case insenitively, lowercase applied at construction.
        private string m_domainLoginNameLowerCase = "";
        private string m_machineLoginNameLowerCase = "";

        /// <summary>
        /// Web ports reported by the server. They start at 80 and 443 and are restored to those
        /// values when ReadHttpConfig fails.
        /// </summary>
        private int m_httpPort = 80;
        private int m_httpsPort = 443;

        // http is active by default. http becomes deactivated after successful
        // negotiation of this information with the server.
        private bool m_isHttpActive = true;
        /// <summary>
        /// Created eagerly and never reassigned in this class; StartMouseHook and StopMouseHook
        /// forward to it.
        /// </summary>
        private UccMouseHook m_mouseHook = new UccMouseHook();

        // WCF session control
        //
        private readonly HashSet<string> m_wcfSessionWhitelist = new HashSet<string>();
        private readonly HashSet<string> m_wcfSessionBlacklist = new HashSet<string>();

        /// <summary>
        /// Order matters here. Logging and the event queue come first, then settings, time zone,
        /// localization and resources. The sub components follow, and FunctionKeys and
        /// RemoteControlAdapter need PhoneClient and ChatClient to exist already. Event hooks are
        /// wired last, and the WCF host is created only for UI clients. A culture name that
        /// CultureInfo does not know throws from SetLocalization and aborts construction.
        /// </summary>
        public UccServerConnection(
            int logLevel,
            int pjLogLevel,
            bool logSipMessages,
            int maxCountArchiveFiles,
            string languageCodeUi,
            string languageCodeDateAndTime,
            bool isHeadlessClient,
            string loggerName,
            bool logXmpp,
            bool logChatMessageBody,
            bool useDirectXVideo,
            bool logRestContent,
            string neonHost)
        {
            IsHeadlessClient = isHeadlessClient;
            LoggerName = loggerName;
            m_logger = IsHeadlessClient ? LogManager.GetLogger(loggerName) : LogManager.GetCurrentClassLogger();
            _neonHost = neonHost;

            // These are static properties, so the setting applies to every chat client in the
            // process, not only to this instance.
            UccChatClient.LogXmppMessages = logXmpp;
            UccChatClient.LogChatMessageBody = logChatMessageBody;

            // Created before any step that can raise a state event.
            EventQueue = new UccEventQueue(IsHeadlessClient, m_logger.Name);

            // Support log
            NLogConfigurator.Configure("UccAPI", true, maxCountArchiveFiles);
            NLogConfigurator.SetLogLevel(logLevel);

            // Non-short-circuit & on two bools gives the same result as &&. The warning appears
            // only when both XMPP logging and message-body logging are on.
            if (logXmpp & logChatMessageBody)
            {
                m_logger.Info("Attention: XMPP logging with body content is enabled. The log file might contain " +
                              "sensitive or private data.");
            }

            // Audio
            UccSettingsLoader.LoadSettings(Settings.Default, "App", "audio.config");

            // Timezone
            var tzi = UccUtils.FindTimeZoneInfoByWindowsStandardName(TimeZone.CurrentTimeZone.StandardName);
            // The current zone's Windows standard name is matched against the known TimeZoneInfo
            // entries. If nothing matches, no client zone is set here and
            // m_currentClientTimeZoneWindowsId stays null, so the first TimeChanged that does find
            // a match applies it.
            if (tzi != null)
            {
                m_currentClientTimeZoneWindowsId = tzi.Id;
                UccUtils.SetClientTimezoneByWindowsTimezoneId(m_currentClientTimeZoneWindowsId);
            }

            // Language
            SetLocalization(languageCodeUi, languageCodeDateAndTime);
            
            //Upgrade settings from legacy app.config to new settings file
            if (!IsHeadlessClient && !UccSettingsLoader.ExistsSettingsFile("App", "audio.config"))
            {
                // Runs only for UI clients that have no settings file yet. Each later source
                // overwrites the one before: the loaded defaults, then the legacy upgrade, then
                // CustomDefaultAudio, and finally, on every start, CustomForcedAudio.
                try
                {
                    if (Settings.Default.UpgradeSettingsRequired)
                    {
                        m_logger.Trace("Upgrade settings");
                        Settings.Default.Upgrade();
                        // Clearing the flag in the same settings object that is saved next keeps
                        // the legacy upgrade from running again on later starts.
                        Settings.Default.UpgradeSettingsRequired = false;
                    }
                    m_logger.Trace("Move settings to new settings file");
                    UccSettingsLoader.SaveSettings(Settings.Default, "App", "audio.config");
                }
                catch (System.Exception ex)
                {
                    m_logger.ErrorException("Could not upgrade existing configuration.", ex);
                }

                //import custom settings, overwrites the upgraded settings
                try
                {
                    // CustomDefaultAudio.config next to the application is imported only during
                    // this first migration, because the enclosing block runs only while no
                    // settings file exists.
                    var settingsXml = UccUtils.ApplicationPath() + "CustomDefaultAudio.config";
                    if (File.Exists(settingsXml))
                    {
                        m_logger.Info("Import custom default settings from file {0}", settingsXml);
                        UccSettingsLoader.ImportSettings(Settings.Default, settingsXml);
                        UccSettingsLoader.SaveSettings(Settings.Default, "App", "audio.config");
                    }

                }
                catch (System.Exception ex)
                {
                    m_logger.ErrorException("Could not import custom default settings", ex);
                }
            }

            // load forced settings => overwrite existing settings
            try
            {
                // The forced file is imported on every start, headless clients included, and saved
                // straight away, so its values override anything the user stored earlier.
                string settingsXml = UccUtils.ApplicationPath() + "CustomForcedAudio.config";

                if (File.Exists(settingsXml))
                {
                    m_logger.Info("Import custom forced settings from file {0}", settingsXml);
                    UccSettingsLoader.ImportSettings(Settings.Default, settingsXml);
                    UccSettingsLoader.SaveSettings(Settings.Default, "App", "audio.config");
                }
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("Could not import custom forced settings", ex);
            }

            UccUtils.LoadResources();
            
            var version = Assembly.GetExecutingAssembly().GetName().Version;
                     
            RestApiWrapper = new UccRestApiWrapper(isHeadlessClient, loggerName, logRestContent);
            ContactResolver = new UccContactResolver(isHeadlessClient, loggerName);
            ChatClient = new UccChatClient(this);
            PhoneClient = new UccPhoneClient(this, pjLogLevel, logSipMessages,
                UccUtils.GetString("ApplicationName"), version, useDirectXVideo);
            Redirections = new UccRedirections(this);
            FmcPhones = new UccFmcPhoneRequests(this);
            FunctionKeys = new UccFunctionKeys(this, PhoneClient);
            IQueue = new UccIQueue(this);
            
            RemoteControlAdapter = new UccRemoteControlAdapter(ChatClient, PhoneClient.SipClient.SipUserAgent);

            m_maxCountArchiveFiles = maxCountArchiveFiles;

            m_uciConnected = false;
            m_sipConnected = false;
            m_restConnected = false;
            // Dispose unhooks only the SIP registration handler and SystemEvents.TimeChanged.
            // SystemEvents is static, so leaving that handler attached would keep this instance
            // reachable.
            PhoneClient.SipClient.SipRegistrationChanged += OnSipRegistrationStateChanged;
            ContactResolver.CumulatedOfficeCalendarStateChanged += OnCumulatedOfficeCalendarStateChanged;
            SystemEvents.TimeChanged += SystemEvents_TimeChanged;

            RestApiWrapper.RestClientConnectResult += RestApiWrapper_RestClientConnectResult;

            if (!IsHeadlessClient)
            {
                m_uccTapiLink = new UccTapiLink(this);
                m_uccServiceHost = new UccServiceHost();
                // The host is given this instance and the TAPI link, so requests from WCF clients
                // reach the public methods of this class and pass through IsUserAuthenticated.
                m_uccServiceHost.CreateWcfServiceHost(this, m_uccTapiLink);
            }

            // Used for check whether Microsoft Windows login is used
            if (!string.IsNullOrEmpty(m_windowsDomainName))
            {
                var loginNameWithDomain = m_windowsDomainName + "\\" + m_windowsUserName;
                m_domainLoginNameLowerCase = loginNameWithDomain.ToLower();
            }

            m_machineLoginName = m_machineName + "\\" + m_windowsUserName;
            m_machineLoginNameLowerCase = m_machineLoginName.ToLower();

            // Static Smack setting for the keep-alive interval. It is set before any XMPP
            // connection is created by ConnectToUci or by the chat client.
            SmackConfiguration.setKeepAliveInterval(15000);
        }

        // Methods (public)

        public void Login(UccConnectionSettings settings, UccXmppPresenceState ownPresenceState,
            int ownPresencePriority, string ownPresenceMessage)
        {
            // Queued, so a login never overlaps a logout or a connection callback. The call
            // returns before anything is attempted, and the outcome is reported only through
            // connection-state events.
            EnqueueSequentialAction(() =>
            {
                DoLogin(settings, ownPresenceState, ownPresencePriority, ownPresenceMessage, false);
            }, "Login");
        }

        /// <summary>
        /// Always logs out first, so a second Login tears down the old proxy, SIP, REST and chat
        /// before the new settings are stored. If ConnectToUci throws, the inner and outer messages
        /// are joined as "inner, outer" and reported as ConnectionStateUciConnectionFailed with
        /// code 0. On success the method returns early, because the result comes later through
        /// ReceivedConnectionState.
        /// </summary>
        private void DoLogin(UccConnectionSettings settings, UccXmppPresenceState ownPresenceState, int ownPresencePriority, string ownPresenceMessage, bool isReconnect)
        {
            m_logger.Info(string.Format("Login {0} @ {1}:{2}", settings.LoginId, settings.NetworkHost, settings.UciPort));

            // Close all existing connections
            DoLogout();

            m_requestedInitialOwnPresenceStateAfterLogin = ownPresenceState;
            m_requestedInitialOwnPresenceMessageAfterLogin = ownPresenceMessage;
            m_ownPresencePriority = ownPresencePriority;

            m_connectionSettings = settings;
            m_ownPresencePriority = ownPresencePriority;

            string errorMessage = "";
            int errorCode = 0;

            IsUsingActiveDirectoryLogin = false;
            if (UccUtils.IsAlphaNumericalLoginId(m_connectionSettings.LoginId))
            {
                // login id starting with a letter might indicate an Active Directory user name
                IsUsingActiveDirectoryLogin = true;

                string cleanedUpLoginId = UccUtils.ExtractActiveDirectoryUserName(m_connectionSettings.LoginId);

                // The id is logged and written back only when the cleanup actually changed it; the
                // cleaned id is the one the proxy, REST and chat logins use.
                if (cleanedUpLoginId != m_connectionSettings.LoginId)
                {
                    m_logger.Info("Clean up Active Directory login id {0} - > {1}", m_connectionSettings.LoginId, cleanedUpLoginId);
                    m_connectionSettings.LoginId = cleanedUpLoginId;
                }
            }

            try
            {
                // Connect to UCI
                ConnectToUci();
                return;
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("Login failed:", ex);

                System.Exception innerException = ex.InnerException;
                if (innerException != null)
                {
                    m_logger.ErrorException("Inner exception:.", innerException);
                    errorMessage = innerException.Message + ", ";
                }

                errorMessage += ex.Message;
            }

            // Wrapped so that an exception thrown while reporting the failure cannot escape the
            // queued action.
            try
            {
                OnConnectionStateChanged(UccServerConnectionState.ConnectionStateUciConnectionFailed, errorMessage,
                    errorCode);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Builds a new XMPP-based UCI proxy from the current settings and starts an asynchronous
        /// connect. The state is read once right after connectAsync. Because
        /// ReceivedConnectionState ignores a value equal to m_uciConnected, this read and the
        /// listener's later callback cannot both run the login sequence.
        /// </summary>
        private void ConnectToUci()
        {
            string host = m_connectionSettings.NetworkHost;
            int port = m_connectionSettings.UciPort;
            string loginId = m_connectionSettings.LoginId;

            // Reported before the proxy exists, so observers see Connecting even when proxy
            // creation throws; DoLogin then turns that exception into a failure state.
            OnConnectionStateChanged(UccServerConnectionState.ConnectionStateConnectingUci, string.Empty, 0);

            // The first section is used for the Client version (displayed in the admin GUI)
            var apiVersion = Assembly.GetExecutingAssembly().GetName().Version;
            var sessionIdentifier = Guid.NewGuid().ToString();
            var identifier = "CyterenWindows_v" + apiVersion.Major + "." +
                             apiVersion.Minor + "." + apiVersion.Build + "." + apiVersion.Revision + "-" + sessionIdentifier;

            m_logger.Trace("Create XMPP Transport for {0}. Host: {1} on port {2}.", identifier, host, port);

            var proxyFactory =
                UciProxyFactory.createWithTransportFactory(new XmppUcpTransportFactory(identifier, host, port, true));

            m_logger.Trace("Create proxy for login id {0}", loginId);
            m_proxy = proxyFactory.createUciProxy(loginId, UcClient.PasswordEncryption.GetXmppSecret(loginId, m_connectionSettings.SecurePassword, IsUsingActiveDirectoryLogin));

            m_logger.Info(string.Format("UCI login to server: {0}, port: {1}, login id: {2}", host, port, loginId));

            // The listener is registered before connectAsync, so no connection event from the new
            // proxy arrives before there is a listener.
            m_connectionEventEventListener = new UccConnectionEventListener(this);
            m_proxy.addConnectionEventListener(m_connectionEventEventListener);
            m_proxy.connectAsync();

            try
            {
                bool connectionState = m_proxy.getConnectionState();
                ReceivedConnectionState(connectionState);
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("getConnectionState", ex);
            }
        }

        /// <summary>
        /// Queued like Login. Passing true also clears the redial list, chat sessions, redirection
        /// data and FMC data before disconnecting.
        /// </summary>
        public void Logout(bool closeChatTabsAndHistory = false)
        {
            EnqueueSequentialAction(() =>
            {
                DoLogout(closeChatTabsAndHistory);
            }, "Logout", true);
        }

        /// <summary>
        /// Tears down in a fixed order: the optional local data, then chat, SIP and REST, then the
        /// proxy and sub components through CleanUpUciConnection, and finally the LoggedOut report.
        /// SIP and REST states are written without events. The server state event is enqueued only
        /// if the state was not already LoggedOut.
        /// </summary>
        private void DoLogout(bool closeChatTabsAndHistory = false)
        {
            m_logger.Info("");
            // The soft-phone licence is dropped at once; ReadPermissions restores it on the next
            // connect if it is still granted.
            IsSoftPhoneLicensed = false;

            // If we are logging out from a closed UI (e.g. only telephony is running)
            // => clear the redial list to prevent errors
            if (closeChatTabsAndHistory)
            {
                PhoneClient.ClearRedialList(true);
                PhoneClient.SaveRedialList();

                ChatClient.ClearChatSessionsWithEvent();

                Redirections.ClearData();
                FmcPhones.ClearData();
            }

            ChatClient.Logout();

            PhoneClient.SipLogout();

            m_sipConnected = false;
            SipConnectionState = UccSipConnectionState.SipConnectionStateLoggedOut;

            m_restConnected = false;
            RestConnectionState = UccRestConnectionState.RestConnectionStateLoggedOut;

            // The offline message is sent while m_userStateRequests still exists. The cleanup
            // below sets that handle to null, so this must come before CleanUpUciConnection.
            if (!string.IsNullOrEmpty(ChatClient.OwnOfflineMessage))
            {
                m_userStateRequests?.setChatPresenceMessage(ChatClient.OwnOfflineMessage);
            }

            if (RestApiWrapper.IsLoggedIn)
            {
                RestApiWrapper.DisconnectAsync();
            }

            try
            {
                // A graceful disconnect is attempted only while the proxy reports connected, and
                // open function-key searches are ended first. CleanUpUciConnection below calls
                // disconnect again whatever the state.
                if (m_proxy != null && m_proxy.getConnectionState())
                {
                    FunctionKeys.DoTerminateAllSearchRequests();
                    m_logger.Info("UCI logout");
                    m_proxy.disconnect();
                }
            }
            catch (System.Exception)
            {
            }

            CleanUpUciConnection(false);

            // A fresh settings object ensures nothing from the old account is reused;
            // UseChatClient, LoginId and NetworkHost read their default values until the next
            // login.
            m_connectionSettings = new UccConnectionSettings();
            OnConnectionStateChanged(UccServerConnectionState.ConnectionStateLoggedOut, string.Empty, 0);
        }

        /// <summary>
        /// Cleanup runs while the instance is still undisposed, because CleanUpUciConnection
        /// returns early once m_isDisposed is true. The instance is then marked disposed, so later
        /// Dispose or cleanup calls do nothing. Errors from disposing the components are swallowed.
        /// </summary>
        public void Dispose()
        {
            lock (m_lock)
            {
                if (m_isDisposed)
                {
                    return;
                }

                CleanUpUciConnection(true);

                m_isDisposed = true;

                try
                {
                    m_uccServiceHost?.CloseWcfServiceHost();

                    m_uccTapiLink?.DisposeLinkPort();

                    SystemEvents.TimeChanged -= SystemEvents_TimeChanged;

                    PhoneClient.SipClient.SipRegistrationChanged -= OnSipRegistrationStateChanged;

                    UccBitmapCache.Dispose();

                    PhoneClient.Dispose();
                    ChatClient.Dispose();
                    Redirections.Dispose();
                    FmcPhones.Dispose();
                    EventQueue.UnInitialize();
                }
                catch (System.Exception)
                {
                }
            }

            // Runs outside the lock. Because of the early return above, it runs only on the first
            // Dispose.
            base.Dispose();
        }

        // Methods (UciConnectionEvents)

        public void receiveConnectionError(UcpConnectionFailedException ucfe)
        {
            // Proxy callback. The handling is queued so it runs after any queued login or logout.
            EnqueueSequentialAction(() =>
            {
                ReceivedConnectionError(ucfe);
            }, "receiveConnectionError");
        }

        /// <summary>
        /// Turns a connection failure into a localized message and an error code by walking the
        /// cause chain. Known RPC texts map to fixed messages. Otherwise the next inner exception
        /// is checked for an authentication failure, a lost connection or an XMPP error code.
        /// Example: an XMPPException with code 401 gives the authentication message and 401; codes
        /// 502 and 504 give the no-server message and keep their code.
        /// </summary>
        private void ReceivedConnectionError(UcpConnectionFailedException ucfe)
        {
            try
            {
                m_logger.WarnException("Connection error:", ucfe);
                int errorCode = ucfe.getCode();
                string errorMessage = ucfe.getMessage();
                System.Exception innerException = ucfe.getCause();

                if (innerException != null)
                {
                    // Once a cause exists, its message replaces the outer one. The outer code is
                    // kept unless the cause is an RpcException, which brings its own code.
                    errorMessage = innerException.Message;
                    bool isKnownRpcMessage = false;
                    if (innerException is RpcException rpcException)
                    {
                        errorCode = rpcException.getCode();

                        string rpcMessage = rpcException.getMessage();
                        switch (rpcMessage)
                        {
                            case "No response from XML-RPC server.":
                                errorMessage = UccUtils.GetString("XmppErrorConnectionLost");
                                isKnownRpcMessage = true;
                                break;
                            case "XMPP error while sending XMl-RPC call: service-unavailable(503)":
                                errorMessage = UccUtils.GetString("XmppErrorConnectionLost");
                                isKnownRpcMessage = true;
                                break;
                            case "No processor found for the identifier ucp.v30.requests.connection.login":
                                errorMessage = UccUtils.GetString("XmppErrorIncompatibleServer");
                                isKnownRpcMessage = true;
                                break;
                        }
                    }

                    // For unknown RPC texts the deeper message is appended, as in "cause text,
                    // inner text", unless one of the cases below replaces the whole message.
                    if (!isKnownRpcMessage && innerException.InnerException != null)
                    {
                        errorMessage += ", " + innerException.InnerException.Message;
                        if (innerException.InnerException.Message ==
                            "SASL authentication PLAIN failed: not-authorized")
                        {
                            errorMessage = UccUtils.GetString("XmppErrorAuthenticationFailed");
                            errorCode = 401;
                        }
                        else if (innerException.InnerException.Message == "Not connected to server.")
                        {
                            errorMessage = UccUtils.GetString("XmppErrorConnectionLost");
                        }
                        else if (innerException.InnerException is XMPPException xmppException)
                        {
                            // With an XMPP error object, its code wins, and codes not listed keep
                            // the appended text. Without one, authentication failures are
                            // recognised by substrings of the message and forced to 401.
                            if (xmppException.getXMPPError() != null)
                            {
                                errorCode = xmppException.getXMPPError().getCode();

                                m_logger.Trace($"org.jivesoftware.smack.XMPPException code {errorCode}");

                                switch (errorCode)
                                {
                                    // No error:
                                    case 0:
                                        break;

                                    // Authentication failed:
                                    case 401:
                                        errorMessage = UccUtils.GetString("XmppErrorAuthenticationFailed");
                                        break;

                                    // HTTP error:
                                    case 502:
                                    case 504:
                                        errorMessage = UccUtils.GetString("XmppErrorNoServer");
                                        break;
                                }
                            }
                            else if (xmppException.Message.Contains("Authentication failed") ||
                                     xmppException.Message.Contains("MD5 failed") ||
                                     xmppException.Message.Contains("not-authorized"))
                            {
                                errorCode = 401;
                                errorMessage = UccUtils.GetString("XmppErrorAuthenticationFailed");
                            }
                        }
                    }
                }

                // Ensure no negative or big error codes:
                if (errorCode < 0)
                {
                    errorCode = 0;
                }

                // Example: 1234 and -1 both become 0, so every code that leaves this method lies
                // in 0..999.
                if (errorCode >= 1000)
                {
                    errorCode = 0;
                }

                // Check authentication failed:
                if (errorCode == 401 || errorCode == 5)
                {
                    // Cleanup removes the listener and drops the proxy, so no further callbacks
                    // arrive and the rejected credentials are not tried again. Any other error
                    // leaves the proxy and listener in place.
                    m_logger.Info("Authentication error. Disconnect from server, prevent retries.");
                    CleanUpUciConnection(false);
                }

                m_logger.Info(string.Format("UCI connection error: {0}, error code: {1}", errorMessage, errorCode));
                OnConnectionStateChanged(UccServerConnectionState.ConnectionStateUciConnectionFailed, errorMessage,
                    errorCode);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Runs on whatever thread the REST wrapper raises it on. State changes happen immediately,
        /// and only the error handling is queued. A successful connect calls ApplyGlobalLineConfig
        /// again, because the primary external number's country and area codes are known only after
        /// the REST login.
        /// </summary>
        private void RestApiWrapper_RestClientConnectResult(bool connected, System.Exception ex, int errorCode, string errorMessage)
        {
            if (connected)
            {
                m_logger.Info("REST connected");
                m_restConnected = true;
                OnRestConnectionStateChanged(UccRestConnectionState.RestConnectionStateLoggedIn, string.Empty, 0);
                ApplyGlobalLineConfig();
                return;
            }

            m_restConnected = false;
            OnRestConnectionStateChanged(UccRestConnectionState.RestConnectionStateFailed, string.Empty, 0);

            // A failure with code 0 only updates the REST state; no logout follows.
            if (errorCode == 0)
            {
                return;
            }

            // ReSharper disable once UseStringInterpolation
            m_logger.ErrorException(string.Format("REST connect failed. Error: {0}, {1}", errorCode, errorMessage), ex);

            EnqueueSequentialAction(() =>
            {
                HandleRestClientConnectError(ex, errorCode, errorMessage);
            }, "RestApiWrapper_RestClientConnectResult");
        }

        /// <summary>
        /// Only code 400 from the REST connect, and only while UCI is up, logs the whole session
        /// out and reports UccConnectionErrorRestAuthentication. Example: codes 401 or 500 return
        /// here and leave UCI connected with REST marked failed.
        /// </summary>
        private void HandleRestClientConnectError(System.Exception ex, int errorCode, string errorMessage)
        {
            if (errorCode != 400)
            {
                return;
            }

            // Error can only occur, if UCI connect successful, we might therefore logout.
            if (!m_uciConnected)
            {
                return;
            }

            DoLogout();
            OnConnectionStateChanged(UccServerConnectionState.ConnectionStateUciConnectionFailed, errorMessage, UccConnectionErrorRestAuthentication);
        }

        // Methods (UciClientRequests)

        public void receiveConnectionState(bool newConnectionState)
        {
            // Proxy callback for the link going up or down, queued like every other connection
            // event.
            EnqueueSequentialAction(() =>
            {
                ReceivedConnectionState(newConnectionState);
            }, "receiveConnectionState");
        }

        /// <summary>
        /// Does nothing when the value equals m_uciConnected. On connect it runs this order: server
        /// version, web config, permissions, line config, REST path, password check, REST connect,
        /// server time zone, phone client, other components, event subscriptions, licence checks,
        /// initial data, own user state, LoggedIn, then SIP and chat. On disconnect it marks
        /// telephony unavailable, stops REST, reports LoggedOut and disconnects every component
        /// with true.
        /// </summary>
        private void ReceivedConnectionState(bool newConnectionState)
        {
            try
            {
                m_logger.Info("ServerConnectionState: {0}", newConnectionState);

                if (m_uciConnected == newConnectionState)
                {
                    m_logger.Trace("receiveConnectionState: {0} handled, no change", newConnectionState);
                    return;
                }

                // Stored before any of the work below. An early return or failure later still
                // leaves the flag true, and a repeated true callback is then ignored.
                m_uciConnected = newConnectionState;

                if (newConnectionState)
                {
                    m_logger.Info("UCI connected");

                    try
                    {
                        // Tells the SIP client that the UCI side is back; the disconnect branch
                        // sets the same flag to true.
                        PhoneClient.SipClient.SetTemporarilyUnavailable(false);

                        if (m_systemRequests == null)
                        {
                            if (m_proxy.providesRequests(typeof(UciSystemRequests)))
                                m_systemRequests =
                                    (UciSystemRequests) m_proxy.getRequests(typeof(UciSystemRequests));
                            if (m_systemRequests != null)
                            {
                                try
                                {
                                    var serverVersion = m_systemRequests.getServerVersion();
                                    m_logger.Info("Server: " + serverVersion);

                                    // Fallback used when the version string does not parse. If
                                    // getServerVersion itself throws, ServerVersion keeps its
                                    // previous value.
                                    ServerVersion = new Version(6, 0, 0, 0);

                                    try
                                    {
                                        if (serverVersion.Contains("_"))
                                        {
                                            int idx = serverVersion.LastIndexOf(".");
                                            if (idx != -1)
                                            {
                                                string build = serverVersion.Substring(idx + 1);
                                                serverVersion = serverVersion.Substring(0, idx);
                                                m_logger.Info("Nightly build: {0}", build);
                                            }
                                        }
                                    }
                                    catch (System.Exception)
                                    {
                                    }

                                    if (!Version.TryParse(serverVersion, out var v))
                                    {
                                        m_logger.Warn("Could not parse server version string: {0}", serverVersion);
                                    }
                                    else
                                    {
                                        m_logger.Info(string.Format("Parsed: {0}.{1}.{2}.{3}", v.Major, v.Minor,
                                                                    v.Build, v.Revision));

                                        ServerVersion = v;
                                    }
                                }
                                catch (System.Exception)
                                {
                                    m_logger.Info("Cannot read server version -> is legacy server");
                                }
                            }
                        }

                        // These three reads need m_systemRequests and return quietly without it.
                        // Permissions must be read before the terminal-server and soft-phone
                        // checks below.
                        ReadHttpConfig();

                        ReadPermissions();

                        ReadGlobalLineConfig();

                        string restInterfacePath;
                        string httpSchema = m_isHttpsActive ? "https:" : "http:";
                        int httpPort = m_isHttpsActive ? m_httpsPort : m_httpPort;
                        string connectionSettingsPort = m_connectionSettings.ManualWebPortOverride;
                        if (!string.IsNullOrEmpty(connectionSettingsPort) &&
                            int.TryParse(connectionSettingsPort, out int parsedPort))
                        {
                            httpPort = parsedPort;
                        }

                        restInterfacePath = $"{httpSchema}//{m_connectionSettings.NetworkHost}:{httpPort}/rest/";
                        RestApiWrapper.RestInterfacePath = restInterfacePath;

                        try
                        {
                            if (m_proxy.providesRequests(typeof(UciAccountRequests)))
                            {
                                var accountRequest = (UciAccountRequests) m_proxy.getRequests(typeof(UciAccountRequests));
                                // A required password change stops the sequence before REST, phone
                                // and chat start. UCI stays connected and m_uciConnected stays
                                // true, while observers see ConnectionStateUciConnectionFailed
                                // with UccConnectionErrorPasswordChangeRequired.
                                if (accountRequest != null && accountRequest.getPasswordChangeRequired())
                                {
                                    m_logger.Info("Password change required!");

                                    var errorMessage = UccUtils.GetString("ErrorPasswordChangeRequired");
                                    OnConnectionStateChanged(UccServerConnectionState.ConnectionStateUciConnectionFailed, errorMessage, UccConnectionErrorPasswordChangeRequired);

                                    return;
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }

                        // Started asynchronously. The result arrives in
                        // RestApiWrapper_RestClientConnectResult, possibly while the steps below
                        // are still running.
                        RestApiWrapper.ConnectAsync(restInterfacePath,
                            m_connectionSettings.LoginId, m_connectionSettings.SecurePassword);

                        // Server timezone
                        try
                        {
                            // Any failure here is only logged; the server time zone used by
                            // UccUtils then stays as it was before.
                            var timezoneId = m_systemRequests.getTimeZoneId();
                            m_logger.Info("Server timezone: {0}", timezoneId);
                            UccUtils.SetServerTimezoneByIanaId(timezoneId);
                        }
                        catch (System.Exception ex)
                        {
                            m_logger.ErrorException("getTimeZoneId() failed", ex);
                        }

                        // Only the phone connection is mandatory. If it fails, everything is
                        // logged out and the failure is reported with UccConnectionErrorUciFailed.
                        // The other components connect without any result check.
                        if (!PhoneClient.ConnectToUci(m_proxy))
                        {
                            DoLogout();

                            OnConnectionStateChanged(UccServerConnectionState.ConnectionStateUciConnectionFailed, UccUtils.GetString("UciErrorConnectionFailed"),
                                UccConnectionErrorUciFailed);

                            return;
                        }

                        FunctionKeys.ConnectToUci(m_proxy);
                        Redirections.ConnectToUci(m_proxy);
                        FmcPhones.ConnectToUci(m_proxy);
                        IQueue.ConnectToUci(m_proxy);

                        // Subscribe for user state events:
                        try
                        {
                            // Subscribes once per proxy. The null check works because
                            // CleanUpUciConnection clears m_userStateRequests, and the
                            // subscription delivers userStateChanged to this object.
                            if (m_userStateRequests == null)
                            {
                                if (m_proxy.providesRequests(typeof(UciUserStateRequests)))
                                {
                                    m_logger.Trace("Subscribe UciUserStateEvents");
                                    m_proxy.subscribeEventsAsync(this, typeof(UciUserStateEvents));

                                    m_userStateRequests =
                                        (UciUserStateRequests)m_proxy.getRequests(typeof(UciUserStateRequests));
                                }

                            }
                        }
                        catch (System.Exception ex)
                        {
                            m_logger.ErrorException("UciUserStateRequests initialization", ex);
                        }

                        // Subscribe for system events:
                        try
                        {
                            // System events are checked with providesEvents rather than
                            // providesRequests. A failure is logged and the sequence continues
                            // without system events.
                            if (m_proxy.providesEvents(typeof(UciSystemEvents)))
                            {
                                m_proxy.subscribeEventsAsync(this, typeof(UciSystemEvents));
                            }
                        }
                        catch (System.Exception ex)
                        {
                            m_logger.ErrorException("", ex);
                        }

                        // Ask for permissions:
                        if (IsRunningOnTerminalServer())
                        {
                            // On a terminal server the session needs the terminal-server
                            // permission and asks the server for it if it is not already held.
                            // Without it the user is logged out with
                            // UccConnectionErrorTerminalServerLicense.
                            m_logger.Info("Client is running on Terminal Server");
                            m_logger.Trace("Checking terminal server license");
                            if (!RequestPermissionIfRequired(UccPermissionTerminalServer))
                            {
                                m_logger.Warn("Terminal server not licensed");

                                DoLogout();
                                OnConnectionStateChanged(UccServerConnectionState.ConnectionStateUciConnectionFailed,
                                    UccUtils.GetString("ErrorTerminalServerNotLicensed"),
                                    UccConnectionErrorTerminalServerLicense);

                                return;
                            }
                        }

                        // A missing soft-phone permission does not fail the login. UseSoftPhone is
                        // switched off in the current settings, so the SIP login below is skipped.
                        if (m_connectionSettings.UseSoftPhone)
                        {
                            if (!RequestPermissionIfRequired(UccPermissionUciAutoprovisioning))
                            {
                                m_logger.Warn("No permission for SoftPhone");
                                m_connectionSettings.UseSoftPhone = false;
                            }
                        }

                        // Uci initial requests
                        PhoneClient.GetInitialData();
                        FunctionKeys.GetInitialDataAsync();
                        Redirections.GetInitialDataAsync();
                        FmcPhones.GetInitialDataAsync();
                        IQueue.GetInitialDataAsync();

                        try
                        {
                            // The name and user state are read once here. userStateChanged is
                            // called directly so that the telephony state and an own-presence
                            // event exist before the first pushed change.
                            OwnName = m_userStateRequests.getUserName();

                            UserState userState = m_userStateRequests.getUserState();
                            userStateChanged(userState);
                        }
                        catch (System.Exception ex)
                        {
                            m_logger.ErrorException("getUserName", ex);
                        }

                        // LoggedIn is reported before SIP and chat start, so their states follow
                        // in separate events.
                        OnConnectionStateChanged(UccServerConnectionState.ConnectionStateLoggedIn, string.Empty, 0);
                        PhoneClient.GetCurrentMessageWaitingState();

                        // SIP
                        if (m_connectionSettings.UseSoftPhone)
                        {
                            OnSipConnectionStateChanged(UccSipConnectionState.SipConnectionStateConnecting, string.Empty,
                                0);

                            // SipLogin may already have changed the SIP state through the
                            // registration callback. Failed is forced only while the state is
                            // still Connecting.
                            if (!PhoneClient.SipLogin(m_connectionSettings) &&
                                SipConnectionState == UccSipConnectionState.SipConnectionStateConnecting)
                            {
                                OnSipConnectionStateChanged(UccSipConnectionState.SipConnectionStateFailed, string.Empty,
                                    0);
                            }
                        }

                        try
                        {
                            // XMPP
                            if (m_connectionSettings.UseChatClient)
                            {
                                // The chat login uses the presence, priority and message stored by
                                // DoLogin, together with OwnName read above.
                                ChatClient.LoginAsync(m_connectionSettings, m_requestedInitialOwnPresenceStateAfterLogin,
                                                      m_ownPresencePriority, m_requestedInitialOwnPresenceMessageAfterLogin,
                                                      OwnName, IsUsingActiveDirectoryLogin);
                            }
                            else
                            {
                                m_logger.Info("Chat Client is disabled via configuration");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            m_logger.ErrorException("Chat client login", ex);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        m_logger.ErrorException("UCI initialization", ex);
                    }
                }
                else
                {
                    // UCI is down. Telephony becomes Unavailable and the busy light is
                    // recalculated before the events go out, then every component drops its UCI
                    // state. Unlike CleanUpUciConnection, this keeps the proxy and listener, so a
                    // later true callback from the same proxy runs the login sequence again.
                    m_logger.Info("UCI disconnected");

                    PhoneClient.SipClient.SetTemporarilyUnavailable(true);

                    OwnTelephonyUserState = UccTelephonyUserState.Unavailable;
                    PhoneClient.DetermineRequiredBusyLightState();

                    if (RestApiWrapper.IsLoggedIn)
                    {
                        RestApiWrapper.DisconnectAsync();
                    }

                    OnConnectionStateChanged(UccServerConnectionState.ConnectionStateLoggedOut, string.Empty, 0);

                    PhoneClient.ClearCalls();
                    PhoneClient.DisconnectFromUci(true);
                    FunctionKeys.DisconnectFromUci(true);
                    FmcPhones.DisconnectFromUci(true);
                    Redirections.DisconnectFromUci(true);
                    IQueue.DisconnectFromUci(true);
                    OnSipConnectionStateChanged(UccSipConnectionState.SipConnectionStateLoggedOut, string.Empty, 0);
                    OnRestConnectionStateChanged(UccRestConnectionState.RestConnectionStateLoggedOut, string.Empty, 0);
                }

                m_logger.Info("receiveConnectionState: {0} handled", newConnectionState);
            }
            catch (System.Exception)
            {
            }
        }

        public UccServerConnectionState ConnectionState()
        {
            return ServerConnectionState;
        }

        /// <summary>
        /// Stores the new server state and enqueues one combined event only when the state differs
        /// from the previous one. The event captures the SIP and REST states, the three raw link
        /// flags and the chat login status as they are at this moment. Example: two LoggedOut
        /// reports in a row produce one event.
        /// </summary>
        internal void OnConnectionStateChanged(UccServerConnectionState connectionState, string message,
            int errorCode)
        {
            bool changed = ServerConnectionState != connectionState;

            ServerConnectionState = connectionState;

            if (!changed)
            {
                return;
            }

            // Enqueue event
            EventQueue.Enqueue(new UccServerConnectionStateEvent(connectionState, SipConnectionState, RestConnectionState, message,
                m_uciConnected, m_sipConnected, m_restConnected, errorCode, ChatClient.IsLoggedIn));

            m_uccTapiLink?.SendConnectionStateEvent();
        }

        /// <summary>
        /// Turns a registration callback into a SIP state. Registered with no change does nothing.
        /// Status 700 gives Failed with the retry-other-address text. Any other status except 200
        /// gives Failed with a formatted message; for example, 403 "Forbidden" fills the
        /// ErrorSipRegistration format. Status 200 reports LoggedOut only on a change.
        /// m_sipConnected is set first, so the event already carries the new value.
        /// </summary>
        private void OnSipRegistrationStateChanged(bool registered, int statusCode, string statusMessage, string serverAddress)
        {
            bool changed = registered != m_sipConnected;

            if (changed)
            {
                m_logger.Info("OnSipRegistrationStateChanged: {0}, statusCode={1}, {2}, server address: {3}", registered, statusCode, statusMessage, serverAddress);
            }

            m_sipConnected = registered;

            if (registered)
            {
                if (!changed)
                {
                    return;
                }

                m_logger.Info("SIP logged in");

                OnSipConnectionStateChanged(UccSipConnectionState.SipConnectionStateLoggedIn, string.Empty, 0);

                // The address of a successful registration is kept in Settings.Default. Only UI
                // clients write it to the settings file; headless clients keep it in memory.
                Settings.Default.LastSuccessfulSipHostAddress = serverAddress;
                if (!IsHeadlessClient)
                {
                    UccSettingsLoader.SaveSettings(Settings.Default, "App", "audio.config");
                }

                // Makes the soft phone the primary phone right after it registers.
                if (m_connectionSettings.SelectSoftPhoneOnLogin)
                {
                    var phoneIdName = PhoneClient.SipDeviceNameWithPrefix;
                    PhoneClient.SetPrimaryPhoneId(phoneIdName);
                }

                // Reloads the phone list from the server once the soft phone is registered, after
                // the optional primary-phone switch above.
                PhoneClient.GetPhoneIdsFromServerAsync();
            }
            else if (statusCode == 700)
            {
                var errorMessage = UccUtils.GetString("ErrorSipRegistrationRetryOtherAddress");
                OnSipConnectionStateChanged(UccSipConnectionState.SipConnectionStateFailed, errorMessage, statusCode);
            }
            else if (statusCode != 200)
            {
                var errorMessage = string.Format(UccUtils.GetString("ErrorSipRegistration"), statusCode, statusMessage);
                OnSipConnectionStateChanged(UccSipConnectionState.SipConnectionStateFailed, errorMessage, statusCode);
            }
            else if (changed)
            {
                m_logger.Info("SIP logged out");

                OnSipConnectionStateChanged(UccSipConnectionState.SipConnectionStateLoggedOut, statusMessage, 0);
            }
        }


        /// <summary>
        /// Unlike the server-state variant, Failed is reported every time, even twice in a row, so
        /// each failed registration reaches the queue with its own message and code.
        /// </summary>
        internal void OnSipConnectionStateChanged(UccSipConnectionState sipConnectionState, string message,
            int errorCode)
        {
            bool changed = SipConnectionState != sipConnectionState ||
                           sipConnectionState == UccSipConnectionState.SipConnectionStateFailed;

            SipConnectionState = sipConnectionState;

            if (!changed)
            {
                return;
            }

            // Enqueue event
            EventQueue.Enqueue(new UccServerConnectionStateEvent(ServerConnectionState, sipConnectionState,
                RestConnectionState, message, m_uciConnected, m_sipConnected, m_restConnected,
                errorCode, ChatClient.IsLoggedIn));

            m_uccTapiLink?.SendConnectionStateEvent();
        }

        /// <summary>
        /// Same rule as for SIP: a Failed state always produces an event, and other states produce
        /// one only on a change.
        /// </summary>
        internal void OnRestConnectionStateChanged(UccRestConnectionState restConnectionState, string message,
            int errorCode)
        {
            bool changed = RestConnectionState != restConnectionState ||
                           restConnectionState == UccRestConnectionState.RestConnectionStateFailed;

            RestConnectionState = restConnectionState;

            if (!changed)
            {
                return;
            }

            // Enqueue event
            EventQueue.Enqueue(new UccServerConnectionStateEvent(ServerConnectionState, SipConnectionState, restConnectionState, message,
                m_uciConnected, m_sipConnected, m_restConnected, errorCode, ChatClient.IsLoggedIn));

            m_uccTapiLink?.SendConnectionStateEvent();
        }

        /// <summary>
        /// Disconnects the server connection, but keep the last status info to allow quick reconnect without authentication.
        /// </summary>
        private void CleanUpUciConnection(bool bruteForce)
        {
            // The lock is held for the whole cleanup, and the call is ignored after disposal.
            // Components are disconnected first, passing bruteForce through. Then the listener and
            // both event subscriptions are removed and the proxy is disconnected, each step in its
            // own try so that one failure does not skip the rest.
            lock (m_lock)
            {
                if (m_isDisposed)
                {
                    m_logger.Trace("Already disposed -> ignore");
                    return;
                }

                m_logger.Info("");

                FunctionKeys.DisconnectFromUci(bruteForce);
                PhoneClient.DisconnectFromUci(bruteForce);
                PhoneClient.ClearCalls();
                Redirections.DisconnectFromUci(bruteForce);
                FmcPhones.DisconnectFromUci(bruteForce);
                IQueue.DisconnectFromUci(bruteForce);

                if (m_proxy != null)
                {
                    // Disconnect event listener:
                    try
                    {
                        m_logger.Trace("Remove connection listener");
                        m_proxy.removeConnectionEventListener(m_connectionEventEventListener);
                        m_logger.Trace("Removed connection listener");
                    }
                    catch (System.Exception)
                    {
                    }

                    try
                    {
                        m_proxy.unsubscibeEvents(this, typeof(UciUserStateEvents));
                    }
                    catch (System.Exception)
                    {
                    }

                    try
                    {
                        m_proxy.unsubscibeEvents(this, typeof(UciSystemEvents));
                    }
                    catch (System.Exception)
                    {
                    }

                    // Disconnect from server:
                    try
                    {
                        m_logger.Info("Disconnect from server");
                        m_proxy.disconnect();
                    }
                    catch (System.Exception)
                    {
                    }
                }

                m_connectionEventEventListener?.DisconnectEventSink();
                m_connectionEventEventListener = null;

                m_uciConnected = false;

                // Do not reset the avatar hash or the ownUserState after logout!
                // This is needed to quickly reestablish the avatars without re-dumping it from the server

                // Reset proxy, available. requests are removed automatic from the proxy configuration
                m_proxy = null;
                // Clearing the request handles makes the next ReceivedConnectionState fetch them
                // from the new proxy and subscribe to user-state events again.
                m_userStateRequests = null;
                m_systemRequests = null;
            }
        }

        /// <summary>
        /// Presence changes go straight to the chat client. When chat is disabled in the current
        /// settings, which after logout are defaults, the change is dropped with only a log line.
        /// </summary>
        public void SetOwnPresence(UccXmppPresenceState presenceState, int priority, string presenceMessage)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return;
            }

            ChatClient.SetOwnPresence(presenceState, priority, presenceMessage);
        }

        public void SetOwnPresenceMessage(string presenceMessage)
        {
            m_logger.Info("Message: {0}", presenceMessage);
           
            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return;
            }

            ChatClient.SetOwnPresenceMessage(presenceMessage);
        }

        public void SetOwnPresencePrio(int priority)
        {
            m_logger.Info("SetOwnPresencePrio {0}", priority);

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return;
            }

            ChatClient.SetOwnPresencePrio(priority);
        }


        /// <summary>
        /// Sent only while a user-state handle exists. IsTelephonyDnd changes later, when
        /// userStateChanged reports the server's value.
        /// </summary>
        public void SetTelephonyDnd(bool dnd)
        {
            m_userStateRequests?.setDoNotDisturbSetting(dnd);
        }

        /// <summary>
        /// Separate sound files for internal and external calls are passed unchanged to
        /// PhoneClient.
        /// </summary>
        public void SetRingingSound(bool playRingingSound, string soundFileInternal, string soundFileExternal)
        {
            PhoneClient.SetRingingSound(playRingingSound, soundFileInternal, soundFileExternal);
        }

        /// <summary>
        /// With global line config, every local argument except the TAPI caller-id format is
        /// ignored and ApplyGlobalLineConfig is tried. That call does nothing until the server
        /// country is known; receiveGlobalLineConfigChange or the REST connect applies it later.
        /// Otherwise the local values go to the phone client, and an event reports the converter's
        /// resulting values with the global flag false.
        /// </summary>
        public void SetDialParameters(string publicAccessPrefix, string areaCode, string languageCode, int internalNumberLength, UccPhoneNumberFormat tapiCallerIdFormat, bool useGlobaLineConfig)
        {
            m_useGlobalLineConfig = useGlobaLineConfig;
            if (m_useGlobalLineConfig)
            {
                // This settings will be (re)set and applied after getting the
                // global line config from server.

                ApplyGlobalLineConfig();
                PhoneClient.TapiCallerIdFormat = tapiCallerIdFormat;
                return;
            }

            m_logger.Info("Use local settings: Public access prefix: {0}, area code: {1}, country code: {2}, " +
                          "internal number length: {3}, tapi caller id format: {4}",
                          publicAccessPrefix, areaCode, languageCode, internalNumberLength, tapiCallerIdFormat.ToString());

            PhoneClient.SetDialParameters(publicAccessPrefix, areaCode, languageCode, internalNumberLength);

            // try to adapt phone number display for Tapi
            PhoneClient.TapiCallerIdFormat = tapiCallerIdFormat;

            EventQueue.Enqueue(new UccLineConfigChangedEvent(PhoneClient.PhoneNumberConverter.PublicAccessPrefix,
                                                             PhoneClient.PhoneNumberConverter.CountryCode,
                                                             PhoneClient.PhoneNumberConverter.LanguageCode,
                                                             PhoneClient.PhoneNumberConverter.AreaCode,
                                                             PhoneClient.PhoneNumberConverter.InternalNumberLength,
                                                             m_useGlobalLineConfig,
                                                             m_globalLineConfigNumberRanges));
        }

        /// <summary>
        /// Applies the server line configuration to the number converter, then lets the REST
        /// primary external number override the country and area codes. The override runs only when
        /// that country code is non-empty, and it then copies the area code even if it is empty.
        /// Example: a converter country code of 11 against a REST code of 22 becomes 22.
        /// </summary>
        private void ApplyGlobalLineConfig()
        {
            if (!m_useGlobalLineConfig)
            {
                return;
            }

            // No server configuration yet -> ignore
            if (string.IsNullOrEmpty(m_globalLineConfigCountry))
            {
                return;
            }

            m_logger.Info("Global line configuration. Area code: " + m_globalLineConfigAreaCode +
                ". Country code: " + m_globalLineConfigCountryCode +
                ". Country: " + m_globalLineConfigCountry + ", public access prefix: " +
                m_globalLineConfigPublicAccessPrefix);

            PhoneClient.SetDialParameters(m_globalLineConfigPublicAccessPrefix, m_globalLineConfigAreaCode,
                m_globalLineConfigCountry, m_globalLineConfigInternalNumberLength);

            if (!string.IsNullOrEmpty(RestApiWrapper.PrimaryExternalNumberCountryCode))
            {
                if (PhoneClient.PhoneNumberConverter.CountryCode != RestApiWrapper.PrimaryExternalNumberCountryCode)
                {
                    m_logger.Info("Overruled by primary external number's country code: " +
                                  RestApiWrapper.PrimaryExternalNumberCountryCode);
                    PhoneClient.PhoneNumberConverter.CountryCode = RestApiWrapper.PrimaryExternalNumberCountryCode;
                }
                if (PhoneClient.PhoneNumberConverter.AreaCode != RestApiWrapper.PrimaryExternalNumberAreaCode)
                {
                    m_logger.Info("Overruled by primary external number's area code: " +
                                  RestApiWrapper.PrimaryExternalNumberAreaCode);
                    PhoneClient.PhoneNumberConverter.AreaCode = RestApiWrapper.PrimaryExternalNumberAreaCode;
                }
            }

            // Always reports the global flag as true and includes the current number ranges.
            EventQueue.Enqueue(new UccLineConfigChangedEvent(PhoneClient.PhoneNumberConverter.PublicAccessPrefix,
                                                             PhoneClient.PhoneNumberConverter.CountryCode,
                                                             PhoneClient.PhoneNumberConverter.LanguageCode,
                                                             PhoneClient.PhoneNumberConverter.AreaCode,
                                                             PhoneClient.PhoneNumberConverter.InternalNumberLength,
                                                             true,
                                                             m_globalLineConfigNumberRanges));
        }

        public void ConvertPhoneNumber(string phoneNumber, UccPhoneNumberSource phoneNumberSource, out string numberWithoutPublicAccessPrefix, out string numberWithoutOwnCountryCode, out string canonicalNumber)
        {
            PhoneClient.ConvertPhoneNumber(phoneNumber, phoneNumberSource, out numberWithoutPublicAccessPrefix, out numberWithoutOwnCountryCode, out canonicalNumber);
        }

        /// <summary>
        /// Takes effect process-wide, because the chat flags and function-key logging are static.
        /// The archive count is stored for GetMaxCountArchiveFiles. The queued
        /// UccClientSettingsChangedEvent announces the change.
        /// </summary>
        public void ConfigureLogging(int logLevel, int pjLogLevel, bool logSipMessages, int maxCountArchiveFiles, bool logCdr,
                                     bool logPresence, bool logXmpp, bool logChatMessageBody, bool logRestContent)
        {
            m_maxCountArchiveFiles = maxCountArchiveFiles;
            UccFunctionKeys.ConfigureLogging(logPresence);
            PhoneClient.ConfigureLogging(pjLogLevel, logSipMessages, logCdr, logPresence);
            NLogConfigurator.SetLogLevel(logLevel);

            UccChatClient.LogXmppMessages = logXmpp;
            UccChatClient.LogChatMessageBody = logChatMessageBody;
            RestApiWrapper.LogRestContent = logRestContent;

            if (logXmpp & logChatMessageBody)
            {
                m_logger.Info("Attention: XMPP logging with body content is enabled. The log file might contain " +
                              "sensitive or private data.");
            }

            // Enqueue event
            EventQueue.Enqueue(new UccClientSettingsChangedEvent());
        }

        /// <summary>
        /// A request to record is turned into false when call recording is not permitted. This lets
        /// ReadPermissions call the method with false to stop recording once the permission is
        /// gone.
        /// </summary>
        public void ConfigureLocalRecording(bool recordAudio)
        {
            if (recordAudio && !IsCallRecordingAllowed)
            {
                m_logger.Warn("Do not allow 'TraceLocalAudio' due to missing permission.");
                recordAudio = false;
            }

            PhoneClient.SipClient.SipUserAgent.ConfigureLocalRecording(recordAudio);
        }

        /// <summary>
        /// Sets the cultures on the calling thread only; other threads keep their own. UiCulture
        /// keeps the code so that GetUiCulture returns it on any thread.
        /// </summary>
        public void SetLocalization(string languageCodeUi, string languageCodeDateAndTime)
        {
            UccUtils.SetLocalization(languageCodeUi);
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(languageCodeUi);
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(languageCodeDateAndTime);
            UiCulture = languageCodeUi;
        }

        /// <summary>
        /// Replaces the permission set with the server's list, read with an empty filter string,
        /// and resets the once-per-permission warnings. If there are no system requests or the call
        /// fails, the set stays empty and every derived flag becomes false. Null entries are
        /// skipped.
        /// </summary>
        private void ReadPermissions()
        {
            try
            {
                m_permissions.Clear();
                m_warnedPermissions.Clear();

                if (m_systemRequests != null)
                {
                    @List permissions = m_systemRequests.getPermissions("");

                    for (int i = 0; i < permissions.size(); i++)
                    {
                        var perm = (string) permissions.get(i);

                        if (perm != null)
                        {
                            m_permissions.Add(perm);
                            m_logger.Trace(perm ?? "");
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            // The derived flags are recomputed from the fresh set. These IsPermissionGranted calls
            // also log one warning for each permission that is not granted.
            IsSoftPhoneLicensed = IsPermissionGranted(UccPermissionUciAutoprovisioning);
            m_logger.Info("CYTEREN Premium App license: {0}", IsSoftPhoneLicensed);

            IsInstantMessagingAllowed = IsPermissionGranted(UccPermissionInstantMessaging);
            IsVoicemailAllowed = IsPermissionGranted(UccPermissionVoicemail);

            IsCallRecordingAllowed = IsPermissionGranted(UccPermissionCallRecording);
            m_logger.Trace($"Call recording allowed: {IsCallRecordingAllowed}");
            if (!IsCallRecordingAllowed)
            {
                ConfigureLocalRecording(false);
            }
        }

        /// <summary>
        /// A plain lookup in the last permission set read; it makes no server call. A permission
        /// that is not granted is logged once, until ReadPermissions clears the warned set.
        /// </summary>
        public bool IsPermissionGranted(string permission)
        {
            if (m_permissions.Contains(permission))
            {
                return true;
            }

            if (!m_warnedPermissions.Contains(permission))
            {
                m_warnedPermissions.Add(permission);
                m_logger.Warn("Permission not granted: " + permission);
            }

            return false;
        }

        /// <summary>
        /// Asks the server only when the permission is not already held. A refused request returns
        /// false without re-reading. A request that throws is logged and is still followed by
        /// ReadPermissions, so the final answer always comes from a fresh list. Every re-read also
        /// recomputes the licence flags and may switch local recording off.
        /// </summary>
        public bool RequestPermissionIfRequired(string requestedPermission)
        {
            if (IsPermissionGranted(requestedPermission))
            {
                m_logger.Trace("Permission granted: {0}", requestedPermission);
                return true;
            }

            if (m_systemRequests == null)
            {
                return false;
            }

            m_logger.Trace("Request permission: {0}", requestedPermission);

            try
            {
                if (!m_systemRequests.requestPermission(requestedPermission))
                {
                    m_logger.Warn("Permission not granted: {0}", requestedPermission);
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("", ex);
            }


            ReadPermissions();

            if (IsPermissionGranted(requestedPermission))
            {
                m_logger.Trace("Permission granted: {0}", requestedPermission);
                return true;
            }

            m_logger.Warn("Permission not granted: {0}", requestedPermission);
            return false;
        }

        /// <summary>
        /// Without system requests the previous values are kept. If the read fails, the defaults
        /// are restored: HTTP active on 80, HTTPS inactive on 443, so the REST path falls back to
        /// plain HTTP.
        /// </summary>
        private void ReadHttpConfig()
        {
            try
            {
                if (m_systemRequests == null)
                {
                    return;
                }

                WebServerConfiguration webConfig = m_systemRequests.getWebServerConfiguration();
                m_httpPort = webConfig.getHttpPort();
                m_httpsPort = webConfig.getHttpsPort();

                m_isHttpActive = webConfig.isHttpActive();
                m_isHttpsActive = webConfig.isHttpsActive();
                m_isRedirectionActive = webConfig.isRedirectHttpToHttpsActive();
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("-> fallback to default", ex);
                m_httpPort = 80;
                m_httpsPort = 443;
                m_isHttpActive = true;
                m_isHttpsActive = false;
                m_isRedirectionActive = false;
            }

            m_logger.Info("http: {0} on port {1}, https: {2} on port {3}, redirection: {4}", m_isHttpActive,
                m_httpPort, m_isHttpsActive, m_httpsPort, m_isRedirectionActive);
        }

        /// <summary>
        /// Fetches the line configuration and hands it to receiveGlobalLineConfigChange. If the
        /// server has no handler for that request, a fixed configuration is stored instead (country
        /// DE, internal length 3, empty prefix and area code) and applied when global config is in
        /// use. The exception is logged in every case.
        /// </summary>
        private void ReadGlobalLineConfig()
        {
            try
            {
                if (m_systemRequests == null)
                {
                    return;
                }

                GlobalLineConfiguration glc = m_systemRequests.getGlobalLineConfiguration();

                receiveGlobalLineConfigChange(glc);
            }
            catch (System.Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException.Message.Contains("No processor found for the identifier ucp.v30.requests.system.getGlobalLineConfiguration"))
                {
                    m_logger.Info("Assume that we are connected to 6.0.0.x server -> do not dial canonical numbers");
                    m_globalLineConfigAreaCode = string.Empty;
                    m_globalLineConfigCountryCode = string.Empty;
                    m_globalLineConfigCountry = "DE";
                    m_globalLineConfigPublicAccessPrefix = string.Empty;
                    m_globalLineConfigInternalNumberLength = 3;

                    if (m_useGlobalLineConfig)
                    {
                        m_logger.Info("Apply dummy line configuration: Public access prefix: {0}. Area code: {1}. Country: {2}. Internal number length: {3}",
                            m_globalLineConfigPublicAccessPrefix, m_globalLineConfigAreaCode,
                            m_globalLineConfigCountry, m_globalLineConfigInternalNumberLength);

                        ApplyGlobalLineConfig();
                    }
                }

                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Rebuilds the line configuration from scratch. The codes and prefix are copied, the
        /// converter's ranges and m_globalLineConfigNumberRanges are refilled from the local and
        /// federation blocks, and the service numbers are replaced. The internal number length is
        /// the longest prefix-plus-range-end length. Example: local 100-199 with no prefix gives 3,
        /// and federation 2000-2999 with prefix 9 gives 5, so the length is 5.
        /// </summary>
        public void receiveGlobalLineConfigChange(GlobalLineConfiguration glc)
        {
            try
            {
                m_globalLineConfigAreaCode = glc.getAreaCode();
                m_globalLineConfigCountryCode = glc.getCountryCode();
                m_globalLineConfigCountry = glc.getCountry();
                m_globalLineConfigPublicAccessPrefix = glc.getExternalPrefix();

                PhoneClient.PhoneNumberConverter.ClearInternalNumberRanges();
                m_globalLineConfigNumberRanges.Clear();

                // Determine internal number length from internal number blocks.
                // Account prefix is required.
                try
                {
                    List blocks = glc.getLocalInternalNumberBlocks();
                    int maxInternalNumberBlockLength = 0;
                    string dumpString = "\n";

                    if (blocks != null)
                    {
                        for (int i = 0; i < blocks.size(); i++)
                        {
                            var block = (InternalNumberBlock) blocks.get(i);
                            if (block != null)
                            {
                                string blockBegin = block.getInternalNumberRangeStart();
                                string blockEnd = block.getInternalNumberRangeEnd();
                                string prefix = block.getPrefix();
                                dumpString += "Number block: " + blockBegin + " - " + blockEnd + ", prefix " + prefix +
                                              "\n";
                                PhoneClient.PhoneNumberConverter.AddInternalNumberRange(prefix, blockBegin, blockEnd);
                                m_globalLineConfigNumberRanges.Add(new UccLineConfigNumberRange(prefix, blockBegin, blockEnd));

                                // Only the lengths of the range end and the prefix count. A null
                                // prefix or range end throws here, and the catch below then sets
                                // the length to 3.
                                int totalBlockLength = blockEnd.Length + prefix.Length;
                                if (totalBlockLength > maxInternalNumberBlockLength)
                                {
                                    maxInternalNumberBlockLength = totalBlockLength;
                                }
                            }
                        }
                    }

                    blocks = glc.getFederationInternalNumberBlocks();
                    if (blocks != null)
                    {
                        for (int i = 0; i < blocks.size(); i++)
                        {
                            var block = (InternalNumberBlock) blocks.get(i);
                            if (block != null)
                            {
                                string blockBegin = block.getInternalNumberRangeStart();
                                string blockEnd = block.getInternalNumberRangeEnd();
                                string prefix = block.getPrefix();
                                dumpString += "Number block from federation: " + blockBegin + " - " + blockEnd +
                                              ", prefix " + prefix + "\n";
                                PhoneClient.PhoneNumberConverter.AddInternalNumberRange(prefix, blockBegin, blockEnd, true);
                                m_globalLineConfigNumberRanges.Add(new UccLineConfigNumberRange(prefix, blockBegin, blockEnd, true));

                                int totalBlockLength = blockEnd.Length + prefix.Length;
                                if (totalBlockLength > maxInternalNumberBlockLength)
                                {
                                    maxInternalNumberBlockLength = totalBlockLength;
                                }
                            }
                        }
                    }

                    m_globalLineConfigInternalNumberLength = maxInternalNumberBlockLength;
                    // With no ranges at all, because both lists are null or empty, the length is
                    // the default 3 rather than 0.
                    if (m_globalLineConfigNumberRanges.Count == 0)
                    {
                        m_globalLineConfigInternalNumberLength = 3;
                    }

                    m_logger.Info("Internal numbers: " + dumpString);
                }
                catch (System.Exception ex)
                {
                    m_logger.ErrorException("Get number blocks failed.", ex);
                    m_globalLineConfigInternalNumberLength = 3;
                }

                // Either way, listeners normally get a line-config event. ApplyGlobalLineConfig
                // sends one once it passes its checks, and the else branch sends the unchanged
                // local values together with the new ranges.
                if (m_useGlobalLineConfig)
                {
                    ApplyGlobalLineConfig();
                }
                else
                {
                    m_logger.Info("Ignore global line configuration, use local settings");

                    EventQueue.Enqueue(new UccLineConfigChangedEvent(PhoneClient.PhoneNumberConverter.PublicAccessPrefix,
                                                                     PhoneClient.PhoneNumberConverter.CountryCode,
                                                                     PhoneClient.PhoneNumberConverter.LanguageCode,
                                                                     PhoneClient.PhoneNumberConverter.AreaCode,
                                                                     PhoneClient.PhoneNumberConverter.InternalNumberLength,
                                                                     false,
                                                                     m_globalLineConfigNumberRanges));

                }

                // The service numbers are replaced even when the server sends none; after the
                // warning, an empty list is passed on and clears the old numbers.
                List<string> serviceNumbers = new List<string>();
                List serviceNumbersFromServer = null;
                try
                {
                    serviceNumbersFromServer = glc.getServiceNumbers();
                }
                catch (System.Exception ex)
                {
                    m_logger.ErrorException("Could not read service numbers.", ex);
                }

                string dumpStringServiceNumber = "\n";
                if (serviceNumbersFromServer != null && serviceNumbersFromServer.size() != 0)
                {
                    for (int i = 0; i < serviceNumbersFromServer.size(); i++)
                    {
                        var scsn = (string) serviceNumbersFromServer.get(i);
                        if (scsn != null)
                        {
                            serviceNumbers.Add(scsn);
                            dumpStringServiceNumber += scsn + "\n";
                        }
                    }
                }
                else
                {
                    m_logger.Warn("Got empty list of service numbers");
                }

                m_logger.Info("Service numbers: " + dumpStringServiceNumber);

                PhoneClient.SetServiceNumbers(serviceNumbers);
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// True for a Windows Server session that UccUtils reports as not running locally. The
        /// result is computed once and cached. If detection throws, the check is still marked done,
        /// and false is returned for the rest of this instance's life.
        /// </summary>
        public bool IsRunningOnTerminalServer()
        {
            try
            {
                if (m_checkedTerminalServerCondition)
                {
                    return m_isRunningOnTerminalServer;
                }

                m_isRunningOnTerminalServer = UccUtils.IsWindowsServer() && !UccUtils.IsRunningLocally();
                m_checkedTerminalServerCondition = true;
            }
            catch (System.Exception ex)
            {
                m_checkedTerminalServerCondition = true;
                m_logger.ErrorException("", ex);
            }

            return m_isRunningOnTerminalServer;
        }

        /// <summary>
        /// Uses the same cache and test as IsRunningOnTerminalServer, so both methods always return
        /// the same value.
        /// </summary>
        public bool IsRunningInRdpSession()
        {
            try
            {
                if (m_checkedTerminalServerCondition)
                {
                    return m_isRunningOnTerminalServer;
                }

                m_isRunningOnTerminalServer = UccUtils.IsWindowsServer() && !UccUtils.IsRunningLocally();
                m_checkedTerminalServerCondition = true;
            }
            catch (System.Exception ex)
            {
                m_checkedTerminalServerCondition = true;
                m_logger.ErrorException("", ex);
            }

            return m_isRunningOnTerminalServer;
        }

        // Methods (WM_DEVICECHANGE)
        public void OnWmDeviceChanged()
        {
            // Device-change notifications are ignored on a terminal server. Otherwise they go to
            // the phone client and to the device wrapper held by the function keys.
            if (IsRunningOnTerminalServer())
            {
                return;
            }

            PhoneClient.OnWmDeviceChanged();
            FunctionKeys.m_snomD7Wrapper.OnWmDeviceChanged();
        }

        //Methods (UciUserRealEvents)
        public void userStateChanged(UserState userState)
        {
            // Called by the user-state subscription and directly from ReceivedConnectionState
            // after connect. Updates the own telephony state, avatar hash and DND flag, and checks
            // chat presence against the server's view. It then enqueues an own-presence event and
            // re-evaluates the audio and ringing state.
            m_logger.Trace("");

            try
            {
                OwnTelephonyUserState = UccUtils.ConvertTelephonyState(userState.getTelephonyState());
                OwnAvatarhash = userState.getAvatarHash();
                IsTelephonyDnd = userState.isDoNotDisturbSetting();
                bool isRedirectedActive = userState.isRedirectAlwaysActive();

                UccXmppPresenceState ownPresenceState = UccUtils.ConvertPresence(userState.getChatPresence());
                string ownPresenceMessage = userState.getChatPresenceMessage();

                m_logger.Info($"Own user state changed. Phone: {OwnTelephonyUserState}, phone DND: {IsTelephonyDnd}, " +
                    $"redirect always: {isRedirectedActive}, presence: {ownPresenceState} / {ownPresenceMessage}");

                m_logger.Trace($"Avatar={OwnAvatarhash}");

                // Presence monitoring:
                if (ChatClient.IsLoggedIn)
                {
                    var presenceByChatClient = ChatClient.OwnPresenceState;

                    // Only one mismatch triggers a presence resend: the server sees Unavailable
                    // while the logged-in chat client believes otherwise. Other mismatches are
                    // ignored.
                    if (ownPresenceState != presenceByChatClient &&
                        ownPresenceState == UccXmppPresenceState.Unavailable)
                    {
                        // We have detected that our presence got unavailable!
                        // We are already connected => log it and resend our presence
                        m_logger.Warn($"Presence monitoring: Chat client set {presenceByChatClient}, UCI reported: {ownPresenceState}");
                        ChatClient.RefreshOwnPresence();
                    }
                }

                EventQueue.Enqueue(new UccOwnPresenceEvent(OwnTelephonyUserState, OwnAvatarhash, OwnName,
                    IsTelephonyDnd, isRedirectedActive));

                PhoneClient.DetermineRequiredAudioAndRingingState(false);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The call-control methods from here on share one shape. IsUserAuthenticated, which
        /// returns true for in-process calls, refuses WCF callers quietly; otherwise the arguments
        /// are forwarded unchanged to PhoneClient.
        /// </summary>
        public void AcceptCall(string uciCallId)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.AcceptCall(uciCallId);
        }

        public void AcceptLongestRingingSipCall()
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.AcceptLongestRingingSipCall();
        }

        public void HangupPrimaryCall()
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.HangupPrimaryCall();
        }

        public void MuteSipCall(string uciCallId, bool mute)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.SetTxMute(uciCallId, mute);
        }

        /// <summary>
        /// Refused callers get false, whatever the phone's real state is.
        /// </summary>
        public bool CanAcceptCalls()
        {
            if (!IsUserAuthenticated())
            {
                return false;
            }

            return PhoneClient.CanAcceptCalls;
        }

        /// <summary>
        /// May contact the server through RequestPermissionIfRequired, which refreshes all
        /// permission-derived flags when it does.
        /// </summary>
        public bool RequestSoftPhoneLicense()
        {
            if (!IsUserAuthenticated())
            {
                return false;
            }

            return RequestPermissionIfRequired(UccPermissionUciAutoprovisioning);
        }

        /// <summary>
        /// These getters read the number converter directly. They show whichever dial parameters
        /// were applied last, local or global, including any REST overrides.
        /// </summary>
        public string GetPublicAccessPrefix()
        {
            return PhoneClient.PhoneNumberConverter.PublicAccessPrefix;
        }

        public string GetCountryCode()
        {
            return PhoneClient.PhoneNumberConverter.CountryCode;
        }

        public string GetAreaCode()
        {
            return PhoneClient.PhoneNumberConverter.AreaCode;
        }

        public int GetInternalNumberLength()
        {
            return PhoneClient.PhoneNumberConverter.InternalNumberLength;
        }

        public string UiCulture { get; set; }

        /// <summary>
        /// Returns the code stored by SetLocalization. Before one is set, it falls back to the
        /// current thread's two-letter UI language, for example en for en-US.
        /// </summary>
        public string GetUiCulture()
        {
            return string.IsNullOrEmpty(UiCulture)
                ? System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName
                : UiCulture;
        }

        public void PlayTestSound(string filename, int deviceId, bool loop)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.PlayTestSound(filename);
        }

        public void StopTestSound()
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.StopTestSound();
        }

        public void AddVideo(string uciCallId, UccSipVideoDevice uccSipVideoDevice)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.AddVideo(uciCallId, uccSipVideoDevice);
        }

        public void ChangeVideoCaptureDevice(string uciCallId, UccSipVideoDevice uccSipVideoDevice)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.ChangeVideoCaptureDevice(uciCallId, uccSipVideoDevice);
        }

        public void ChangeVideoFormat(string uciCallId, UccVideoQuality uccVideoQuality,
            UccSipVideoDevice uccSipVideoDevice, UccSipVideoFormat uccSipVideoFormat)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.ChangeVideoFormat(uciCallId, uccVideoQuality, uccSipVideoDevice, uccSipVideoFormat);
        }

        public void SetDefaultVideoFormat(UccVideoQuality uccVideoQuality)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.SetDefaultVideoFormat(uccVideoQuality);
        }

        /// <summary>
        /// RemoveVideo and ShowStillImageAndPauseVideo call the same PhoneClient method; the only
        /// difference is the last argument, false here and true there.
        /// </summary>
        public void RemoveVideo(string uciCallId)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.RemoveVideo(uciCallId, string.Empty, true, false);
        }

        public void ShowStillImageAndPauseVideo(string uciCallId)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.RemoveVideo(uciCallId, string.Empty, true, true);
        }

        /// <summary>
        /// Refused callers get 0, and width and height are left unchanged.
        /// </summary>
        public int ShowPreviewWindow(int captureDeviceId, ref int width, ref int height)
        {
            if (!IsUserAuthenticated())
            {
                return 0;
            }

            return PhoneClient.ShowPreviewWindow(captureDeviceId, ref width, ref height);
        }

        public void ClosePreviewWindow(int captureDeviceId)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.ClosePreviewWindow(captureDeviceId);
        }

        public void CloseAnyPreviewWindow()
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.ClosePreviewWindow();
        }

        /// <summary>
        /// Refused callers get a new empty list rather than the phone client's list.
        /// </summary>
        public List<UccCall> GetActiveCalls()
        {
            if (!IsUserAuthenticated())
            {
                return new List<UccCall>();
            }

            return PhoneClient.GetActiveCalls();
        }

        public List<string> GetPhoneIds()
        {
            if (!IsUserAuthenticated())
            {
                return new List<string>();
            }

            return PhoneClient.GetPhoneIds();
        }

        public void PlayDtmfIntoActiveCall(string dtmfDigits)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.PlayDtmfIntoActiveCall(dtmfDigits);
        }

        /// <summary>
        /// An empty string means refusal. PlaceCallEx passes an empty phone id where
        /// PlaceCallWithPhoneEx passes the caller's.
        /// </summary>
        public string PlaceCallEx(string phoneNumber, UccPhoneNumberSource phoneNumberSource, bool async)
        {
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            return PhoneClient.PlaceCallEx(phoneNumber, string.Empty, phoneNumberSource, async, string.Empty);
        }

        public string PlaceCallWithPhoneEx(string phoneNumber, string phoneId, UccPhoneNumberSource phoneNumberSource,
            bool async)
        {
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            return PhoneClient.PlaceCallEx(phoneNumber, phoneId, phoneNumberSource, async, string.Empty);
        }

        public string PlaceConsultationCallEx(string destination, string uciCallId,
            UccPhoneNumberSource phoneNumberSource)
        {
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            return PhoneClient.PlaceConsultationCallEx(destination, uciCallId, phoneNumberSource);
        }

        public int GetLogLevel()
        {
            if (!IsUserAuthenticated())
            {
                return 0;
            }

            return NLogConfigurator.GetLogLevel();
        }

        /// <summary>
        /// Returns the value last stored by the constructor or by ConfigureLogging.
        /// </summary>
        public int GetMaxCountArchiveFiles()
        {
            if (!IsUserAuthenticated())
            {
                return 0;
            }

            return m_maxCountArchiveFiles;
        }

        public List<UccRedialInfo> GetRedialList()
        {
            if (!IsUserAuthenticated())
            {
                return new List<UccRedialInfo>();
            }

            return PhoneClient.RedialList;
        }

        public void ShowFax(string faxId)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.ShowFaxAsync(faxId);
        }

        /// <summary>
        /// Copies the collection, so callers get a snapshot they can iterate or change without
        /// touching PhoneClient's own list.
        /// </summary>
        public List<UccGroupSetting> GetCachedGroupSettings()
        {
            if (!IsUserAuthenticated())
            {
                return new List<UccGroupSetting>();
            }

            return new List<UccGroupSetting>(PhoneClient.GroupSettings);
        }

        /// <summary>
        /// The filter is passed unchanged to EventQueue, which owns the registered callback.
        /// </summary>
        public void RegisterCallback(int filter)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            EventQueue.RegisterCallback(filter);
        }

        public void UnRegisterCallback()
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            EventQueue.UnRegisterCallback();
        }

        public bool IsCallbackRegistered()
        {
            return EventQueue.IsCallbackRegistered();
        }

        public void PauseEventQueue(bool pause)
        {
            EventQueue.PauseEventQueue(pause);
        }

        // Private utils

        private bool IsUserAuthenticated()
        {
            var ctx = OperationContext.Current;

            if (ctx == null)
            {
                return true;
            }

            var x = ctx.SessionId;
            if (string.IsNullOrEmpty(x))
            {
                return false;
            }

            // The blacklist is checked before the whitelist. Each path below adds a session id to
            // exactly one of the two sets.
            if (m_wcfSessionBlacklist.Contains(x))
            {
                // Already blacklisted
                m_logger.Warn("Blacklisted WCF session -> disallow.");
                return false;
            }

            if (m_wcfSessionWhitelist.Contains(x))
            {
                // Already whitelisted
                return true;
            }

            var sec = ctx.IncomingMessageProperties?.Security?.ServiceSecurityContext; // as ctx.ServiceSecurityContext, which throws under Mono without transport security
            if (sec != null && !sec.IsAnonymous)
            {
                var windowsIdentity = sec.WindowsIdentity;
                if (windowsIdentity != null)
                {
                    if (windowsIdentity.User != null)
                    {
                        if (windowsIdentity.IsSystem)
                        {
                            m_logger.Trace("System account");
                            m_logger.Trace("Authenticated access to WCF service -> allow.");
                            m_wcfSessionWhitelist.Add(x);
                            return true;
                        }

                        if (windowsIdentity.User.IsWellKnown(WellKnownSidType.NetworkServiceSid))
                        {
                            m_logger.Trace("Well known network service user");
                            m_logger.Trace("Authenticated access to WCF service -> allow.");
                            m_wcfSessionWhitelist.Add(x);
                            return true;
                        }

                        if (windowsIdentity.User.IsWellKnown(WellKnownSidType.LocalSystemSid))
                        {
                            m_logger.Trace("Well known local system user");
                            m_logger.Trace("Authenticated access to WCF service -> allow.");
                            m_wcfSessionWhitelist.Add(x);
                            return true;
                        }
                    }

                    var callerIdentityName = windowsIdentity.Name.ToLower();
                    if (!string.IsNullOrEmpty(callerIdentityName))
                    {
                        m_logger.Trace("UCC API access requested: {0}", windowsIdentity.Name);

                        if (callerIdentityName == m_domainLoginNameLowerCase ||
                            callerIdentityName == m_machineLoginNameLowerCase)
                        {
                            // Authenticated client
                            m_logger.Trace("Authenticated access to WCF service -> allow.");
                            m_wcfSessionWhitelist.Add(x);
                            return true;
                        }
                    }
                }
            }

            // Deny and blacklist
            m_wcfSessionBlacklist.Add(x);

            m_logger.Warn("Unauthenticated access to WCF service -> disallow.");

            return false;
        }

        /// <summary>
        /// Sends nothing itself. It raises PrintToFaxDialogEvent with the single PDF wrapped in a
        /// list and leaves the dialog and sending to the subscriber; with no subscriber the request
        /// is only logged.
        /// </summary>
        public void SendFaxShowDialog(string calledAddress, string faxId, string textFile, string pdfFile,
            bool deletePdfAfterSent)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PrintToFaxDialogEventHandler handler = PrintToFaxDialogEvent;

            List<string> attachmentFiles = new List<string>();
            attachmentFiles.Add(pdfFile);
            m_logger.Info("Send fax request from fax printer: " + pdfFile);

            handler?.Invoke(calledAddress, faxId, textFile, attachmentFiles, deletePdfAfterSent);
        }

        /// <summary>
        /// Raises the same event with an empty fax id and an empty text file, passing the caller's
        /// PDF list as it is.
        /// </summary>
        public void SendFaxesShowDialog(string calledAddress, List<string> pdfFiles,
            bool deletePdfAfterSent)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PrintToFaxDialogEvent?.Invoke(calledAddress, string.Empty, string.Empty, pdfFiles, deletePdfAfterSent);
        }

        /// <summary>
        /// Serial faxes, including the concurrency count, are handed unchanged to the
        /// SendSerialFaxEvent subscribers.
        /// </summary>
        public void SendSerialFaxes(string serialFaxInputFile, string serialFaxOutputFile, bool deletePdfAfterSent, int countOfConcurrentSerialFaxes)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            SendSerialFaxEvent?.Invoke(serialFaxInputFile, serialFaxOutputFile, deletePdfAfterSent, countOfConcurrentSerialFaxes);
        }

        public List<UccRedirectSetting> GetRedirectSettings(UccRedirectSettingType redirType, string groupId,
            UccRedirectSettingsProperties sortBy, bool sortAscending)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return new List<UccRedirectSetting>();
            }

            return Redirections.GetRedirectSettings(redirType, groupId, sortBy, sortAscending);
        }

        public void SetRedirectSetting(UccRedirectSetting newRedirSetting)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            Redirections.SetRedirectSetting(newRedirSetting);
        }

        public void SetRedirectSettings(List<UccRedirectSetting> redirSettings)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            Redirections.SetRedirectSettings(redirSettings);
        }

        /// <summary>
        /// An error thrown while the search is being started is logged and is not passed to the
        /// callback.
        /// </summary>
        public void FindContactsByNameAsync(string searchStsring, FindContactsByNameCallback callback)
        {
            try
            {
                ContactResolver.FindContactsByNameAsync(searchStsring, callback);
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Only raises LaunchNeonAppEvent with the meeting id; starting the application is left to
        /// the subscriber.
        /// </summary>
        public void LaunchNeonApp(string neonMeetingId)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            LaunchNeonAppEvent?.Invoke(neonMeetingId);
        }

        /// <summary>
        /// Gets a bearer token from the REST wrapper, then asks the meeting host for a meeting. A
        /// failed token fetch is only traced, and the request still goes out with a null or empty
        /// token. The result is null whenever the request, the parsing or the validation fails.
        /// </summary>
        public async Task<NeonAdHocMeeting> CreateNeonAdHocMeeting()
        {
            string pbxToken = string.Empty;
            try
            {
                var restApiResultNeonAuthentication = await RestApiWrapper.GetNeonAuthenticationAsync();
                pbxToken = restApiResultNeonAuthentication?.NeonToken;
            }
            catch (System.Exception ex)
            {
                m_logger.TraceException("", ex);
            }

            return await CreateNeonAdHocMeeting(pbxToken);
        }

        /// <summary>
        /// Null from either step means no meeting. Otherwise the three join URLs are wrapped in a
        /// new result object.
        /// </summary>
        private async Task<NeonAdHocMeeting> CreateNeonAdHocMeeting(string pbxToken)
        {
            JObject neonAdHocMeetingResponse = await GetNeonAdHocMeetingResponse(pbxToken);
        
            if (neonAdHocMeetingResponse == null)
            {
                return null;
            }

            if (!ValidateNeonAdHocMeetingResponse(neonAdHocMeetingResponse, out var moderatorUrl, out var coModeratorUrl, out var displayUrl))
            {
                return null;
            }

            return new NeonAdHocMeeting(moderatorUrl, coModeratorUrl, displayUrl);
        }

        /// <summary>
        /// Posts with no body and the token as Bearer authorization. The target is _neonHost
        /// followed directly by the relative path, so the host value must end with a slash. A
        /// non-success status yields null without logging; transport and JSON errors are logged and
        /// also yield null.
        /// </summary>
        private async Task<JObject> GetNeonAdHocMeetingResponse(string pbxToken)
        {
            JObject neonAdHocMeetingResponse = null;
            string adHocMeetingUri = "api/integration/actions/instant-meeting-access";

            using (var httpClient = new HttpClient())
            {
                try
                {
                    var httpRequestMessage = new HttpRequestMessage
                    {
                        RequestUri = new Uri(_neonHost + adHocMeetingUri),
                        Method = HttpMethod.Post,
                        Headers =
                        {
                            Authorization = new AuthenticationHeaderValue("Bearer", pbxToken)
                        }
                    };

                    var httpResponseMessage = await httpClient.SendAsync(httpRequestMessage);

                    if (httpResponseMessage.IsSuccessStatusCode)
                    {
                        neonAdHocMeetingResponse = JObject.Parse(await httpResponseMessage.Content.ReadAsStringAsync());
                    }
                }
                catch (System.Exception ex)
                {
                    m_logger.Error(ex);
                }
            }
            

            return neonAdHocMeetingResponse;
        }

        /// <summary>
        /// All three join URLs must be present and non-empty. A missing key leaves its value null,
        /// so any absent field rejects the whole response.
        /// </summary>
        private bool ValidateNeonAdHocMeetingResponse(JObject neonAdHocMeetingResponse, out string moderatorUrl,
            out string coModeratorUrl,
            out string displayUrl)
        {
            neonAdHocMeetingResponse.TryGetValue("moderatorJoinUrl", out var moderatorJoinUrl);
            neonAdHocMeetingResponse.TryGetValue("coModeratorJoinUrl", out var coModeratorJoinUrl);
            neonAdHocMeetingResponse.TryGetValue("participantJoinUrl", out var participantJoinUrl);

            moderatorUrl = moderatorJoinUrl?.ToString();
            coModeratorUrl = coModeratorJoinUrl?.ToString();
            displayUrl = participantJoinUrl?.ToString();

            if (string.IsNullOrEmpty(moderatorUrl) || string.IsNullOrEmpty(coModeratorUrl) ||
                string.IsNullOrEmpty(displayUrl))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Delegates to a new UccSupportUtils with an empty string as the third argument. The zip
        /// location comes back through zipFileParentPath, and the per-file callback is passed
        /// through.
        /// </summary>
        public string CreateSupportPackage(string supportCaseId,
            string comment, out string zipFileParentPath, UccSupportUtils.OnCopyFile callback)
        {
            m_logger.Info("");
            UccSupportUtils uccSupportUtils = new UccSupportUtils();
            var result = uccSupportUtils.CreateSupportPackage(supportCaseId, comment, string.Empty, out zipFileParentPath, callback);
            m_logger.Info("Done");
            return result;
        }

        /// <summary>
        /// Maps video quality to a rate limit that rises with quality. UccVideoLowest and any value
        /// not listed fall through to the smallest default.
        /// </summary>
        public static uint GetMaxBpsFromVideoQuaility(UccVideoQuality uccVideoQuality)
        {
            switch (uccVideoQuality)
            {
                case UccVideoQuality.UccVideoLow:
                    return 1048576;
                case UccVideoQuality.UccVideoMedium:
                    return 1572864;
                case UccVideoQuality.UccVideoHigh:
                    return 2097152;
                case UccVideoQuality.UccVideoHighest:
                    return 4194304;
                default:
                    return 524288;
            }
        }

        /// <summary>
        /// Lowest and Low give 15, Medium gives 25, and High, Highest or any other value give 30.
        /// </summary>
        public static int GeFpsNumFromVideoQuaility(UccVideoQuality uccVideoQuality)
        {
            switch (uccVideoQuality)
            {
                case UccVideoQuality.UccVideoLowest:
                case UccVideoQuality.UccVideoLow:
                    return 15;
                case UccVideoQuality.UccVideoMedium:
                    return 25;
                default:
                    return 30;
            }
        }

        /// <summary>
        /// Finds the client time zone again in the registry when Windows reports a time change.
        /// TimeZoneKeyName names a key under the Time Zones list, and that key's Std value is
        /// matched to a TimeZoneInfo. An unchanged zone returns before ClearCachedData. A new zone
        /// is applied and clears the culture cache, and so does a name that matches nothing.
        /// Missing keys end the handler quietly.
        /// </summary>
        private void SystemEvents_TimeChanged(object sender, EventArgs e)
        {
            try
            {
                var key1 = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\TimeZoneInformation");
                if (key1 == null)
                {
                    return;
                }

                var timeZoneKeyName = key1.GetValue("TimeZoneKeyName") as string;
                timeZoneKeyName = UccUtils.StripInvalidCharsFromRegistryStr(timeZoneKeyName);
                var key2Path = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones\" + timeZoneKeyName;
                var key2 = Registry.LocalMachine.OpenSubKey(key2Path);
                if (key2 == null)
                {
                    return;
                }

                var stdStr = key2.GetValue("Std") as string;
                m_logger.Trace("Standard timezone name: {0}", stdStr);

                var tzi = UccUtils.FindTimeZoneInfoByWindowsStandardName(stdStr);
                if (tzi != null)
                {
                    m_logger.Trace("Found timezone with ID {0}", tzi.Id);
                    if (tzi.Id == m_currentClientTimeZoneWindowsId)
                    {
                        m_logger.Trace("No change");
                        return;
                    }

                    m_currentClientTimeZoneWindowsId = tzi.Id;
                    UccUtils.SetClientTimezoneByWindowsTimezoneId(m_currentClientTimeZoneWindowsId);
                }

                System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Relays the resolver's combined calendar state to this class's own event subscribers.
        /// </summary>
        private void OnCumulatedOfficeCalendarStateChanged(UccOfficeCalendarState oldState, UccOfficeCalendarState newState)
        {
            CumulatedOfficeCalendarStateChangedEvent?.Invoke(oldState, newState);
        }

        /// <summary>
        /// Both arguments go unchanged to UccMouseHook.StartHook.
        /// </summary>
        public void StartMouseHook(int parentHandle, int msgUp)
        {
            if (m_mouseHook == null)
            {
                return;
            }

            m_mouseHook.StartHook(parentHandle, msgUp);
        }

        public void StopMouseHook()
        {
            if (m_mouseHook == null)
            {
                return;
            }

            m_mouseHook.StopHook();
        }

        // Interface method calls (IUccSoftPhone)

        public List<string> GetCallIds()
        {
            // Refused callers get an empty list here, and GetCallState returns a blank UccCall
            // instead of null.
            if (!IsUserAuthenticated())
            {
                return new List<string>();
            }

            return PhoneClient.GetCallIds();
        }

        public UccCall GetCallState(string uciCallId)
        {
            if (!IsUserAuthenticated())
            {
                return new UccCall();
            }

            return PhoneClient.GetCallState(uciCallId);
        }

        // Interface method calls (IUccCallRequests)


        public string PlaceCallWithPhone(string calledAddress, string phoneId, string callId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return "";
            }

            // Returns an empty string on refusal, otherwise whatever call id PhoneClient returns.
            return PhoneClient.PlaceCallWithPhone(calledAddress, phoneId, callId);
        }

        public string PlaceCallWithNumber(string calledAddress, string originatingNumber, string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            return PhoneClient.PlaceCallWithNumber(calledAddress, originatingNumber, uciCallId);
        }

        public void HangupCall(string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.HangupCall(uciCallId);
        }

        public void HangupAllCalls()
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.HangupAllCalls();
        }

        public void Hold(string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.Hold(uciCallId);
        }

        public void Resume(string uciCallId, string phoneId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.Resume(uciCallId, phoneId);
        }

        public void Conference(List<string> uciCallIds, string phoneId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.Conference(uciCallIds, phoneId);
        }

        public void Forward(string uciCallId, string destination)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.Forward(uciCallId, destination);
        }

        public void ForwardEx(string uciCallId, string destination, UccPhoneNumberSource phoneNumberSource)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.ForwardEx(uciCallId, destination, phoneNumberSource);
        }

        /// <summary>
        /// The active call comes first and the held call second, in the same order PhoneClient
        /// expects.
        /// </summary>
        public void Transfer(string uciCallIdActive, string uciCallIdOnHold)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.Transfer(uciCallIdActive, uciCallIdOnHold);
        }

        public void SwitchPhone(string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.SwitchPhone(uciCallId);
        }

        public void Monitor(string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.Monitor(uciCallId);
        }

        public void ParkAndOrbit(string uciCallId, string parkAndOrbitNumber, string phoneId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.ParkAndOrbit(uciCallId, parkAndOrbitNumber, phoneId);
        }

        // VOICEMAIL
        public void CallVoicemailBox(string phoneId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.CallVoicemailBox(phoneId);
        }

        public void GrabVoicemailBoxCallerWithPhone(string uciCallId, string phoneId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.GrabVoicemailBoxCaller(uciCallId, phoneId);
        }

        public void TransferToVoicemailBox(string uciCallId, string mailboxId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.TransferToVoicemailBox(uciCallId, mailboxId);
        }

        public void GetCurrentMessageWaitingState()
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.GetCurrentMessageWaitingState();
        }

        public void PlayDtmf(string uciCallId, string dtmfDigits)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.PlayDtmf(uciCallId, dtmfDigits);
        }

        /// <summary>
        /// Returns null for refused callers. Otherwise the avatar image from GetImageOfHash is
        /// turned into a stream by UccUtils.GetStreamFromImage.
        /// </summary>
        public Stream GetImageStreamOfHash(string avatarHash)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return null;
            }

            return UccUtils.GetStreamFromImage(GetImageOfHash(avatarHash));
        }

        /// <summary>
        /// Returns the Image object itself from the phone client's avatar lookup.
        /// </summary>
        public Image GetImageOfHash(string avatarHash)
        {
            return PhoneClient.GetImageOfHash(avatarHash);
        }

        // Interface method calls (IUccCcbsCallRequests)

        public string PlaceConsultationCallWithPhone(string destination, string phoneId, string requestedCallId,
            string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return "";
            }

            return PhoneClient.PlaceConsultationCallWithPhone(destination, phoneId, requestedCallId, uciCallId);
        }

        public void TransferConsultationCall(string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.TransferConsultationCall(uciCallId);
        }

        public void TransferToConferenceConsultationCall(string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.TransferToConferenceConsultationCall(uciCallId);
        }

        /// <summary>
        /// Returns false both for refused callers and when PhoneClient returns false.
        /// </summary>
        public bool CCBS(string callId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return false;
            }

            return PhoneClient.CCBS(callId);
        }

        public void RemoveAvailableCcbs(string callId)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.RemoveAvailableCcbs(callId);
        }

        // Interface method calls (IUccConcerenceCallRequests)

        public void TransferToConference(string uciRoomId, string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.TransferToConference(uciRoomId, uciCallId);
        }

        public void JoinToConference(string uciRoomId, string phoneId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.JoinToConference(uciRoomId, phoneId);
        }

        public void MuteToConference(string uciCallId, bool mute)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.MuteToConference(uciCallId, mute);
        }

        public void ListenToConference(string uciCallId, bool listen)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.ListenToConference(uciCallId, listen);
        }

        public void WantToTalkToConference(string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.WantToTalkToConference(uciCallId);
        }

        public void CallNumberToConference(string uciRoomId, string number)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.CallNumberToConference(uciRoomId, number);
        }

        public void HangupConferenceCall(string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.HangupConferenceCall(uciCallId);
        }

        public void LeaveConference(string uciRoomId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.LeaveConference(uciRoomId);
        }

        public void QuitConference(string uciRoomId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.QuitConference(uciRoomId);
        }

        /// <summary>
        /// Refused callers get empty lists from the conference getters, not null.
        /// </summary>
        public List<string> GetAllConferences()
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return new List<string>();
            }

            return PhoneClient.GetAllConferences();
        }

        public List<UccConferenceCall> GetAllConferenceCallsInRoom(string uciRoomId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return new List<UccConferenceCall>();
            }

            return PhoneClient.GetAllConferenceCallsInRoom(uciRoomId);
        }

        public void AllHearInRoom(string uciRoomId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.AllHearInRoom(uciRoomId);
        }

        public void AllCanSpeakInRoom(string uciRoomId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.AllCanSpeakInRoom(uciRoomId);
        }

        public void OnlyOneCanSpeakInRoom(string uciCallId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.OnlyOneCanSpeakInRoom(uciCallId);
        }

        public void StartManagedConferenceById(string uciRoomId, string phoneId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.StartManagedConferenceById(uciRoomId, phoneId);
        }

        // Interface method calls (IUccCallListRequests)

        public List<UccCallListEntry> GetCallList(DateTime endDate, DateTime startDate, UccCdrCallDirection direction,
            UccCdrCallResult callResult, string groupId, UccCallListEntryProperties orderBy,
            UccOrderDirection orderDirection, int startOffset, int requestCount)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return new List<UccCallListEntry>();
            }

            // The end date comes before the start date in the parameter list, and that order is
            // kept when the values are passed to PhoneClient together with the paging arguments.
            return PhoneClient.GetCallList(endDate, startDate, direction, callResult, groupId, orderBy, orderDirection,
                startOffset,
                requestCount);
        }

        public void SetCallListEntryCalledBack(string callListEntryId, bool isCalledBack)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.SetCallListEntryCalledBack(callListEntryId, isCalledBack);
        }

        public void AddCallListEntryComment(string callListEntryId, string comment)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.AddCallListEntryComment(callListEntryId, comment);
        }

        public void ClearCallListEntryComment(string callListEntryId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.ClearCallListEntryComment(callListEntryId);
        }

        public void DeleteCallListEntry(string entryId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.DeleteCallListEntry(entryId);
        }

        public void DeleteCallListEntries(List<string> entryIds)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.DeleteCallListEntries(entryIds);
        }

        public string PlaceCallbackCallWithPhone(string callListEntryId, string phoneId, string callId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            return PhoneClient.PlaceCallbackCallWithPhone(callListEntryId, phoneId, callId);
        }

        // CALL PROTOCOL REQUESTS

        public void RequestCallProtocolAsync(int maxCount, bool showGroupCalls, bool suppressDuplicates,
            string requestId, bool isManualRequest)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            // Runs asynchronously; requestId and the other flags are passed to PhoneClient
            // unchanged.
            PhoneClient.RequestCallProtocolAsync(maxCount, showGroupCalls, suppressDuplicates, requestId,
                isManualRequest);
        }

        // Interface method calls (IUccVoicemailListRequests)

        public List<UccVoicemailListEntry> GetVoicemailList(DateTime endDate, DateTime startDate, string mailboxFilter,
            UccVoicemailFolder folder, UccVoicemailListEntryProperties orderBy, UccOrderDirection orderDirection,
            int startOffset, int requestCount)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return new List<UccVoicemailListEntry>();
            }

            // Uses the same end-date-before-start-date order as GetCallList.
            return PhoneClient.GetVoicemailList(endDate, startDate, mailboxFilter, folder, orderBy, orderDirection,
                startOffset,
                requestCount);
        }

        public void DeleteVoicemailListEntry(string entryId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.DeleteVoicemailListEntry(entryId);
        }

        public void DeleteVoicemailListEntries(List<string> entryIds)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.DeleteVoicemailEntries(entryIds);
        }

        public void MoveVoicemailListEntries(List<string> entryIds, UccVoicemailFolder folder)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.MoveVoicemailListEntries(entryIds, folder);
        }

        public void MoveVoicemailListEntry(string entryId, UccVoicemailFolder folder)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.MoveVoicemailListEntry(entryId, folder);
        }

        public string GetVoicemailFileUrl(string entryId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            return PhoneClient.GetVoicemailFileUrl(entryId);
        }

        public Stream GetVoicemailFile(string voicemailId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return null;
            }

            return PhoneClient.GetVoicemailFile(voicemailId);
        }

        public void CallMailboxWithNumber(string mailboxId, string originatingNumber)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.CallMailboxWithNumber(mailboxId, originatingNumber);
        }

        public void CallMailboxWithPhone(string mailboxId, string phoneId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.CallMailboxWithPhone(mailboxId, phoneId);
        }

        public void CallVoicemailWithNumber(string voicemailId, string originatingNumber)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.CallVoicemailWithNumber(voicemailId, originatingNumber);
        }

        public void CallVoicemailWithPhone(string voicemailId, string phoneId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.CallVoicemailWithPhone(voicemailId, phoneId);
        }

        public List<UccMailbox> GetMailboxes()
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return new List<UccMailbox>();
            }

            return PhoneClient.GetMailboxes();
        }

        public List<UccMonitorListEntry> GetMonitorList(DateTime endDate, DateTime startDate,
            UccMonitorListEntryProperties orderBy, UccOrderDirection orderDirection, int startOffset, int requestCount)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return new List<UccMonitorListEntry>();
            }

            return PhoneClient.GetMonitorList(endDate, startDate, orderBy, orderDirection, startOffset, requestCount);
        }

        public void DeleteMonitorListEntry(string entryId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.DeleteMonitorListEntry(entryId);
        }

        public void DeleteMonitorListEntries(List<string> entryIds)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.DeleteMonitorListEntries(entryIds);
        }

        public string GetMonitorFileUrl(string entryId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            return PhoneClient.GetMonitorFileUrl(entryId);
        }

        public Stream GetMonitorFile(string entryId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return null;
            }

            return PhoneClient.GetMonitorFile(entryId);
        }

        // FAX

        public string SendFaxEx(string calledAddress, string faxId, string textFile, string pdfFile,
            bool deletePdfAfterSent)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return "";
            }

            // SendFax and SendFaxAsync pass false for deletePdfAfterSent; only SendFaxEx lets the
            // caller choose.
            return PhoneClient.SendFax(calledAddress, faxId, textFile, pdfFile, deletePdfAfterSent);
        }

        public string SendFax(string calledAddress, string faxId, string textFile, string pdfFile)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return "";
            }

            return PhoneClient.SendFax(calledAddress, faxId, textFile, pdfFile, false);
        }

        public void SendFaxAsync(string calledAddress, string faxId, string textFile, string pdfFile)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.SendFaxAsync(calledAddress, faxId, textFile, pdfFile, false);
        }

        public List<string> GetFaxIds()
        {
            if (!IsUserAuthenticated())
            {
                return new List<string>();
            }

            return PhoneClient.GetFaxIds();
        }

        public UccFax GetFaxState(string faxId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return null;
            }

            return PhoneClient.GetFaxState(faxId);
        }

        public List<UccFaxListEntry> GetFaxList(DateTime endDate, DateTime startDate, UccFaxFolder folder, string groupRestriction, UccFaxListEntryProperties orderBy,
            UccOrderDirection orderDirection, int startOffset, int requestCount)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return null;
            }

            return PhoneClient.GetFaxList(endDate, startDate, folder, groupRestriction, orderBy, orderDirection, startOffset, requestCount);
        }

        public void DeleteFaxListEntry(string entryId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.DeleteFaxListEntry(entryId);
        }

        public void DeleteFaxListEntries(List<string> entryIds)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.DeleteFaxListEntries(entryIds);
        }

        public void MoveFaxListEntries(List<string> entryIds, UccFaxFolder folder)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.MoveFaxListEntries(entryIds, folder);
        }

        public void MoveFaxListEntry(string entryId, UccFaxFolder folder)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            PhoneClient.MoveFaxListEntry(entryId, folder);
        }

        public string GetFaxFileUrl(string entryId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            return PhoneClient.GetFaxFileUrl(entryId);
        }

        public Stream GetFaxFile(string faxId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return null;
            }

            return PhoneClient.GetFaxFile(faxId);
        }

        // Interface method calls (IUccFunctionKeyRequests)

        public List<UccFunctionKey> GetFunctionKeys()
        {
            if (!IsUserAuthenticated())
            {
                return new List<UccFunctionKey>();
            }

            return FunctionKeys.GetFunctionKeys();
        }

        /// <summary>
        /// The synchronous search variants differ only in the search type. Refused callers get an
        /// empty result object tied to the same term and search id rather than null.
        /// </summary>
        public UccFunctionKeySearchResult SearchFunctionKeys(string searchTerm, string searchId, bool includeAvatar)
        {
            if (!IsUserAuthenticated())
            {
                return new UccFunctionKeySearchResult(searchTerm, searchId, PhoneClient);
            }

            return FunctionKeys.SearchFunctionKeys(searchTerm, searchId, UccFunctionKeySearchType.SearchByName, includeAvatar);
        }

        public UccFunctionKeySearchResult SearchFunctionKeysByJabberId(string searchTerm, string searchId, bool includeAvatar)
        {
            if (!IsUserAuthenticated())
            {
                return new UccFunctionKeySearchResult(searchTerm, searchId, PhoneClient);
            }

            return FunctionKeys.SearchFunctionKeys(searchTerm, searchId, UccFunctionKeySearchType.SearchByJabberId, includeAvatar);
        }

        public UccFunctionKeySearchResult SearchFunctionKeysByAccountId(string searchTerm, string searchId, bool includeAvatar)
        {
            if (!IsUserAuthenticated())
            {
                return new UccFunctionKeySearchResult(searchTerm, searchId, PhoneClient);
            }

            return FunctionKeys.SearchFunctionKeys(searchTerm, searchId, UccFunctionKeySearchType.SearchByAccountId, includeAvatar);
        }

        public UccFunctionKeySearchResult SearchFunctionKeysByEmail(string searchTerm, string searchId, bool includeAvatar)
        {
            if (!IsUserAuthenticated())
            {
                return new UccFunctionKeySearchResult(searchTerm, searchId, PhoneClient);
            }

            return FunctionKeys.SearchFunctionKeys(searchTerm, searchId, UccFunctionKeySearchType.SearchByEMail, includeAvatar);
        }

        /// <summary>
        /// The asynchronous variants only start a search and return nothing; refused callers get no
        /// search at all.
        /// </summary>
        public void SearchFunctionKeysAsync(string searchTerm, string searchId, bool includeAvatar)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            FunctionKeys.SearchFunctionKeysAsync(searchTerm, searchId, UccFunctionKeySearchType.SearchByName, includeAvatar);
        }

        public void SearchFunctionKeysByJabberIdAsync(string searchTerm, string searchId, bool includeAvatar)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            FunctionKeys.SearchFunctionKeysAsync(searchTerm, searchId, UccFunctionKeySearchType.SearchByJabberId,
                includeAvatar);
        }

        public void SearchFunctionKeysByEmailAsync(string searchTerm, string searchId, bool includeAvatar)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            FunctionKeys.SearchFunctionKeysAsync(searchTerm, searchId, UccFunctionKeySearchType.SearchByEMail, includeAvatar);
        }

        /// <summary>
        /// Ends one search by id. DoLogout ends every search through DoTerminateAllSearchRequests
        /// before it disconnects.
        /// </summary>
        public void TerminateSearchRequest(string searchId)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            FunctionKeys.TerminateSearchRequest(searchId);
        }

        public void PressKey(string functionKeyId, string param)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            FunctionKeys.PressKey(functionKeyId, param);
        }

        public void GetRedirectionSettingsForKeyAsync(string functionKeyId)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            FunctionKeys.GetRedirectionSettingsForKeyAsync(functionKeyId);
        }

        public List<UccRedirectSetting> GetRedirectionSettingsForKey(string functionKeyId)
        {
            if (!IsUserAuthenticated())
            {
                return new List<UccRedirectSetting>();
            }

            return FunctionKeys.GetRedirectionSettingsForKey(functionKeyId);
        }

        public List<UccCallInfo> GetCallInfoForKey(string functionKeyId)
        {
            if (!IsUserAuthenticated())
            {
                return new List<UccCallInfo>();
            }

            return FunctionKeys.GetCallInfoForKey(functionKeyId);
        }

        public void GetCallInfoForKeyAsync(string functionKeyId)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            FunctionKeys.GetCallInfoForKeyAsync(functionKeyId);
        }

        public Stream GetImageStreamForKey(string functionKeyId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return null;
            }

            return UccUtils.GetStreamFromImage(GetImageForKey(functionKeyId));
        }

        public Image GetImageForKey(string functionKeyId)
        {
            return FunctionKeys.GetImageForKey(functionKeyId);
        }


        // Interface method calls (IUccAddressbookRequests)

        public List<UccAddressbookTag> GetTags(string languageId)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return null;
            }

            // The address-book calls go to the REST wrapper and depend on its login, which starts
            // only after UCI connects. Refused callers get null here.
            return RestApiWrapper.GetTags(false, null, languageId);
        }

        /// <summary>
        /// The outputs start as null and stay null on refusal or when the result is not an
        /// address-book summary. The queued action's own out values are discarded; the summary
        /// comes back through the WaitableRestApiResult. .Result blocks the calling thread until
        /// that task completes.
        /// </summary>
        public void GetSummaryTable(string tagId, string searchTerm, int page, int pageSize, string sortBy,
            bool ascending,
            out List<UccAddressbookAttribute> summaryAttributes,
            out List<UccAddressbookAttribute> phoneNumberAttributes,
            out List<UccAddressbookEntrySummary> contactSummaries)
        {
            summaryAttributes = null;
            phoneNumberAttributes = null;
            contactSummaries = null;

            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            var t = new WaitableRestApiResult();

            Action asyncAction = () =>
            {
                RestApiWrapper.GetSummaryTable(tagId, searchTerm, page, pageSize, sortBy, ascending,
                    out var summaryAttrsFromAsyncCall, out var phoneNumberAttrsFromAsyncCall, out var contactSumsFromAsyncCall,
                    t.HandleAsyncRestApiResult);
            };

            if (RestApiWrapper.GetRestApiResultAsync(tagId, searchTerm, page, pageSize, sortBy, ascending, t,
                    asyncAction).Result is RestApiResultAddressBookSummary result)
            {
                summaryAttributes = result.SummaryAttributes;
                phoneNumberAttributes = result.PhoneNumberAttributes;
                contactSummaries = result.ContactSummaries;
            }
        }

        /// <summary>
        /// The entry comes back through the out parameter. It is null on refusal, otherwise
        /// whatever the REST wrapper assigns.
        /// </summary>
        public void GetContactDetails(string contactId, out UccAddressbookEntry addressbookEntry)
        {
            addressbookEntry = null;

            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            RestApiWrapper.GetContactDetails(contactId, out addressbookEntry, null);
        }

        public void PutContactDetails(UccAddressbookEntry addressbookEntry, bool createNewContact)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            RestApiWrapper.PutContactDetails(addressbookEntry, createNewContact, null);
        }

        /// <summary>
        /// The search flag, tag id and language id are passed straight to the REST wrapper, with
        /// languageId last there as well.
        /// </summary>
        public void CreateContact(string contactId, string firstName, string lastName, string phoneNumber,
            bool searchForExistingContact, string tagId, out UccAddressbookEntry addressbookEntry,
            string languageId)
        {
            addressbookEntry = null;

            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            RestApiWrapper.CreateContact(contactId, firstName, lastName, phoneNumber, searchForExistingContact, tagId,
                out addressbookEntry, null, languageId);
        }

        public void DeleteContacts(List<string> ids)
        {
            // Only allow for authenticated users
            if (!IsUserAuthenticated())
            {
                return;
            }

            RestApiWrapper.DeleteContacts(ids, null);
        }

        // Interface method calls (IUccChatClient)

        public string CreateChatSession(string jabberId, bool showChatTab)
        {
            // The chat requests check the session first and the chat-enabled setting second. Both
            // refusals return the same empty value.
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return string.Empty;
            }

            return ChatClient.CreateOrFindChatSession(jabberId, showChatTab, true);
        }

        public string CreateMultiUserChatSession(string subject)
        {
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return string.Empty;
            }

            return ChatClient.CreateTemporaryMultiUserChat(subject);
        }

        public string CreateOrJoinPersistentMultiUserChatForRosterGroup(string rosterGroupName)
        {
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return string.Empty;
            }

            // Only groups the roster already knows may get a persistent room here. UccUtils
            // derives the room name from the group name, and the group name becomes the room
            // description.
            if (!ChatClient.RosterManager.IsKnownRosterGroupName(rosterGroupName))
            {
                m_logger.Warn("Chat room name {0} does not match existing group. Missing priveleges for creating chat room.", rosterGroupName);
                return string.Empty;
            }

            return ChatClient.CreateOrJoinPersistentMultiUserChat(UccUtils.GetChatRoomNameFromPbxRosterGroupName(rosterGroupName), rosterGroupName, true);
        }

        public string CreatePersistentMultiUserChat(string chatRoomName, string description)
        {
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return string.Empty;
            }

            // Holders of the administration permission may create rooms with any name; other users
            // only rooms named like a known roster group.
            if (!IsPermissionGranted(UccPermissionAdministration) && !ChatClient.RosterManager.IsKnownRosterGroupName(chatRoomName))
            {
                m_logger.Warn("User is not admin, chat room name {0} does not match existing group. Missing priveleges for creating chat room.", chatRoomName);
                return string.Empty;
            }

            return ChatClient.CreateOrJoinPersistentMultiUserChat(chatRoomName, description, true);
        }

        public string JoinPersistentMultiUserChat(string chatRoomName)
        {
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return string.Empty;
            }

            // Joining uses the same call with an empty description and false, the flag the
            // creation paths set to true.
            return ChatClient.CreateOrJoinPersistentMultiUserChat(chatRoomName, string.Empty, false);
        }

        public bool DestroyPersistentMultiUserChat(string chatRoomJid)
        {
            if (!IsUserAuthenticated())
            {
                return false;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return false;
            }

            // Destroying a room needs the administration permission as ReadPermissions last read
            // it; no server request is made to obtain it.
            if (!IsPermissionGranted(UccPermissionAdministration))
            {
                m_logger.Warn("User is not admin. Missing priveleges for destroying chat room.");
                return false;
            }

            return ChatClient.DestroyPersistentMultiUserChat(chatRoomJid);
        }

        public List<UccChatRoomInfo> GetPersistentMultiUserChats()
        {
            if (!IsUserAuthenticated())
            {
                return new List<UccChatRoomInfo>();
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return new List<UccChatRoomInfo>();
            }

            return ChatClient.GetPersistentMultiUserChatRooms();
        }

        public void LeaveChatSession(string sessionId)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            ChatClient.LeaveChatSessionAsync(sessionId);
        }

        public void InviteToMultiUserChat(string sessionId, string jabberId, bool ignoreWhenAlreadyParticipant)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return;
            }

            ChatClient.InviteToMultiUserChatSessionAsync(sessionId, jabberId, ignoreWhenAlreadyParticipant);
        }

        public void SendTypingNotification(string sessionId, bool typing)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return;
            }

            ChatClient.SendTypingNotificationToSession(sessionId, typing);
        }

        public void SendAdHocNeonMeeting(string sessionId, NeonAdHocMeeting neonAdHocMeeting, bool showChatTab)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return;
            }

            // The meeting is sent as an ordinary chat message using its ToString text.
            ChatClient.SendChatMessageToSession(sessionId, neonAdHocMeeting.ToString(), showChatTab);
        }

        public string SendMessage(string sessionId, string messageText, bool showChatTab)
        {
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return string.Empty;
            }

            return ChatClient.SendChatMessageToSession(sessionId, messageText, showChatTab);
        }

        public List<UccChatMessage> GetMessages(string sessionId)
        {
            if (!IsUserAuthenticated())
            {
                return new List<UccChatMessage>();
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return new List<UccChatMessage>();
            }

            return ChatClient.GetMessagesForSession(sessionId);
        }

        public string GetSessionName(string sessionId)
        {
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return string.Empty;
            }

            return ChatClient.GetDisplayNameForSession(sessionId);
        }

        public string GetJabberIdForSession(string sessionId)
        {
            if (!IsUserAuthenticated())
            {
                return string.Empty;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return string.Empty;
            }

            return ChatClient.GetJabberIdForSession(sessionId);
        }

        public void SendFile(string jabberId, string localFileFullPath, string fileTransferDescription,
            bool deleteTempFile)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return;
            }

            // Send in one turn. If file size was an output, negotiation is required first.
            ChatClient.SendFileAsync(jabberId, localFileFullPath, fileTransferDescription, deleteTempFile);
        }

        public void AcceptFile(string streamID, string destinationFolder)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return;
            }

            ChatClient.AcceptFile(streamID, destinationFolder);
        }

        public void RejectFile(string streamID)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            if (!m_connectionSettings.UseChatClient)
            {
                m_logger.Info("Chat Client is disabled via configuration");
                return;
            }

            ChatClient.RejectFile(streamID);
        }

        public List<UccChatHistoryBuddy> GetChatHistoryBuddies()
        {
            if (!IsUserAuthenticated())
            {
                return new List<UccChatHistoryBuddy>();
            }

            // The chat history calls go to the local history manager and do not look at
            // UseChatClient.
            return ChatClient.ChatHistoryManager.GetChatHistoryBuddies();
        }

        public bool HasChatHistory(string jabberId)
        {
            if (!IsUserAuthenticated())
            {
                return false;
            }

            return ChatClient.ChatHistoryManager.HasChatHistory(jabberId);
        }

        public List<UccChatHistorySession> GetChatHistorySessionsForBuddy(long buddyKey, DateTime from,
            DateTime till, string searchString)
        {
            if (!IsUserAuthenticated())
            {
                return new List<UccChatHistorySession>();
            }

            return ChatClient.ChatHistoryManager.GetChatHistorySessionsForBuddy(buddyKey, from, till, searchString);
        }

        public bool ImportChatHistoryMessagesAsync(string path, UccChatHistoryImportType importType)
        {
            if (!IsUserAuthenticated())
            {
                return false;
            }

            return ChatClient.ChatHistoryManager.ImportChatHistoryMessagesAsync(path, importType);
        }

        public List<UccChatHistoryMessage> GetChatHistoryMessagesForSession(long sessionKey)
        {
            if (!IsUserAuthenticated())
            {
                return new List<UccChatHistoryMessage>();
            }

            return ChatClient.ChatHistoryManager.GetChatHistoryMessagesForSession(sessionKey);
        }

        // Interface method calls (IUccContactResolver)

        public void RegisterResolverCallback(string resolverName)
        {
            // The resolver requests forward to ContactResolver. A refused registration is dropped
            // silently, and the query methods answer false.
            if (!IsUserAuthenticated())
            {
                return;
            }

            ContactResolver.RegisterResolverCallback(resolverName);
        }

        public void ResolverReady(bool isReady)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            ContactResolver.ResolverReady(isReady);
        }

        /// <summary>
        /// Calendar state reported by a resolver goes into ContactResolver. Its
        /// CumulatedOfficeCalendarStateChanged event comes back through
        /// OnCumulatedOfficeCalendarStateChanged to this class's subscribers.
        /// </summary>
        public void OfficeCalendarStateChanged(UccOfficeCalendarState oldFfficeCalendarState,
            UccOfficeCalendarState newOfficeCalendarState, string calendarSourceName)
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            ContactResolver.OfficeCalendarStateChanged(oldFfficeCalendarState, newOfficeCalendarState, calendarSourceName);
        }

        public bool IsClientInterestedInCalendarState()
        {
            if (!IsUserAuthenticated())
            {
                return false;
            }

            return ContactResolver.IsClientInterestedInCalendarState;
        }

        public void UnRegisterResolverCallback()
        {
            if (!IsUserAuthenticated())
            {
                return;
            }

            ContactResolver.UnRegisterResolverCallback();
        }

        public bool IsResolverCallbackRegistered()
        {
            if (!IsUserAuthenticated())
            {
                return false;
            }

            return ContactResolver.IsResolverCallbackRegistered();
        }

        #region IUccQueueRequests
        /// <summary>
        /// The queue requests forward straight to IQueue. ReceivedConnectionState connects IQueue
        /// and CleanUpUciConnection disconnects it, together with the other components.
        /// </summary>
        public void GetQueues()
        {
            IQueue.GetQueues();
        }

        public void GetQueueAgents()
        {
            IQueue.GetQueueAgents();
        }

        public void GetQueueCalls()
        {
            IQueue.GetQueueCalls();
        }

        /// <summary>
        /// The group id, phone and call id go unchanged to IQueue.GrabQueueCall.
        /// </summary>
        public void GrabQueueCall(int groupId, string phone, string callId)
        {
            IQueue.GrabQueueCall(groupId, phone, callId);
        }
        #endregion
    }
}
