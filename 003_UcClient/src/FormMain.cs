/*
 * Main window of a unified-communications client. The constructor builds the server connection
 * first, then hands it to the controllers for video meetings, automatic presence, faxing, screen
 * sharing, peer video, Office COM integration and updates, and wires their events back into the
 * form. Controller events that touch the UI or presence are marshalled onto the GUI thread with
 * BeginInvoke or Invoke. Most configuration comes from application settings: logging, DPI and
 * zoom, busy light, echo cancellation, video quality and chat history. Certificate errors on web
 * requests are decided by a callback that checks the REST server path and a per-URL table, and
 * asks the user when the table says so.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using AudioDeviceUtil;

using Microsoft.Office.Uc;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

using Newtonsoft.Json.Linq;

using NLog;

using UccAPI;


using UccWrapper;

namespace UcClient
{
    public partial class FormMain : DevExpress.XtraEditors.XtraForm, INotifyPropertyChanged
    {
        /// <summary>
        /// Base URL for starting video meetings. The constructor falls back to it when
        /// NeonStagingStartMeeting is empty, and GetNeonUpdateInfo falls back to it when
        /// NeonStagingUpdateInfo is empty.
        /// </summary>
        public const string DefaultNeonHostStartMeeting = "https://start.video-meeting.example/";
        public const string DefaultNeonHostJoinMeeting = "https://meeting.video-meeting.example/";
        /// <summary>
        /// Central connection object created at the start of the constructor. Nearly every
        /// controller built afterwards takes it as an argument, so it must exist before any of
        /// them.
        /// </summary>
        private UccServerConnection _serverConnection;
        internal NeonController m_neonController;
        private UccTelephonyUserState m_ownTelephonyState;
        private bool m_uciConnected;
        private bool m_sipConnected;
        private bool m_restConnected;
        private bool m_isPreventingPowerSafe;
        private int _countMissedCalls;
        private AutoPresenceController m_autoPresenceController;
        private bool m_askedUserForDefaultImProviderConfiguration;
        private UccWebLinks m_webLinks;
        internal UccWebLinks m_callActionUrls;
        private string m_lastStatusMessage = string.Empty;
        private Dictionary<string, int> m_newMessagesCounter = new Dictionary<string, int>();
        private HashSet<string> m_triggeredCallActionsRinging = new HashSet<string>();
        private HashSet<string> m_triggeredCallActionsConnected = new HashSet<string>();
        private HashSet<string> m_triggeredCallActionsHangup = new HashSet<string>();
        private HashSet<string> m_callsSeenInConnectedState = new HashSet<string>();
        private Dictionary<VisualCallEgg, global::DevExpress.XtraEditors.XtraUserControl> m_callResponsePanelsToBeClosedAfterCall =
            new Dictionary<VisualCallEgg, global::DevExpress.XtraEditors.XtraUserControl>();
        private VisualDropDownList m_dropDownList;
        private IVisualDropDownListOwner m_dropDownListOwner;
        private object m_dropDownListLock = new object();
        private bool m_quitAppRequested;
        /// <summary>
        /// Window message identifiers, filled in the constructor by
        /// InteropUtils.RegisterWindowMessage from fixed names rather than hard-coded numbers.
        /// </summary>
        private uint m_terminationRequest;
        private uint m_popUpRequest;
        private bool m_isResizing;
        private bool m_wasMaximized;
        private FormScreensharingSidebar m_screensharingSidebar;
        private FormPeerVideo m_peerVideoForm;
        private ConcurrentQueue<IntPtr> m_setForegroundWindowQueue =
            new ConcurrentQueue<IntPtr>();
        /// <summary>
        /// Custom message number passed to StartMouseHook together with the window handle. 1026 is
        /// 0x0402, which is WM_USER (0x0400) plus 2, inside the range Windows reserves for private
        /// window messages.
        /// </summary>
        private const int MY_WM_MOUSEUP = 1026;

        public static event MouseUpEventHandler MouseUpEvent;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler ConnectionStateChanged;

        public event EventHandler ClientShuttingDown;

        private object m_uccEventQueueHandlerLock = new object();
        private ConcurrentQueue<UccEventBase> m_uccEventQueue = new ConcurrentQueue<UccEventBase>();
        private UccHotkeySettings m_hotkeySettings = new UccHotkeySettings();
        /// <summary>
        /// Hotkey identifiers. Each value must stay distinct, because the id is what tells one
        /// registered hotkey from another.
        /// </summary>
        internal const int HOTKEYID_DIAL_SELECTED_STRING = 42;
        internal const int HOTKEYID_DIAL_CLIPBOARD_STRING = 43;
        internal const int HOTKEYID_CALL_ACCEPT = 44;
        internal const int HOTKEYID_CALL_DISCONNECT = 45;
        internal const int HOTKEYID_SEARCH_BLF = 46;
        internal const int HOTKEYID_SETFOREGROUNDWINDOW = 99;
        private Keys m_fakeHotkeySetForegroundWindow;

        private string m_installedSendToLinkFilename = string.Empty;

        private bool m_isAsyncEventHandlerRunning;
        private bool m_consoleConnected = true;
        private bool m_needLoginAfterConsoleReconnect;

        private bool m_newChatMessagesIconDisplayed;
        private bool m_notifyIconIsShowingErrorMessage;
        private bool m_hideNotifyIconMessageOnNewCall;
        private Icon m_currentTrayIcon;
        private Icon m_calculatedTrayIconWithChatPresenceOverlay;
        private Icon m_brandingIcon;
        private Icon m_brandingIconGrey;
        private Icon m_brandingIconNewChatMessage;

        private bool m_imUpAndRunning;

        /// <summary>
        /// Maps a full request URL string to a flag. True makes CertificateValidationCallback
        /// accept certificate errors for that URL at once; false makes it ask the user. A
        /// concurrent dictionary is used because the callback reaches the GUI only through Invoke,
        /// so it runs off the GUI thread.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> m_addressesForSslCertificateValidation =
            new ConcurrentDictionary<string, bool>();

        private string _neonUpdateId;
        private List<UccGroupSetting> _groupSettings = new List<UccGroupSetting>();
        internal List<UccGroupSetting> _associatedQueueSettings = new List<UccGroupSetting>();
        private readonly List<DevExpress.XtraBars.BarCheckItem> _iQueueBarCheckItems = new List<DevExpress.XtraBars.BarCheckItem>();

        private MyUCOfficeIntegration m_officeIntegrationSingleton;
        private int m_cookieSimpleObj;
        internal bool m_hasPremiumLicense;

        /// <summary>
        /// Added to the certificate table with false in the constructor, so a certificate error on
        /// this URL leads to a prompt instead of a silent rejection.
        /// </summary>
        private const string updateInfoUrl =
            "https://downloads.example/clients/UccClientWindowsUpdateInfo.xml";

        private const string whatsNewInfoUrl =
            "https://downloads.example/clients/UccClientWindowsWhatsNewInfo.xml";

        private readonly UpdateChecker m_updateChecker;
        private bool _whatsNewChecked;

        private AudioDeviceManager m_audioDeviceManager;
        private bool m_isChromiumInitialized;
        private bool _isChatSessionSaveAllowed = true;
        public FormMain()
        {
            // access the handle to ensure control and therefore main form are
            // created on the main GUI thread, so we can use invoke methods
            // on GUI controls from another thread, e.g. on SystemEvents_DisplaySettingsChanged
            _ = Handle;

            // Runs after the handle is forced above, so the designer controls belong to the thread
            // that owns the window.
            InitializeComponent();

            // The working directory becomes the application folder, so any relative file path used
            // later resolves against it.
            Directory.SetCurrentDirectory(UccUtils.ApplicationPath());

            // A non-empty staging setting overrides the default start-meeting host. The chosen
            // value is passed to the connection as its last argument.
            string basePath = string.IsNullOrEmpty(Properties.Settings.Default.NeonStagingStartMeeting)
            ? DefaultNeonHostStartMeeting
            : Properties.Settings.Default.NeonStagingStartMeeting;

            // use an empty sip DNS domain
            try
            {
                // Any failure here is logged and rethrown, so the form is never constructed
                // without a connection; the code below assumes _serverConnection is set.
                _serverConnection = new UccServerConnection(Properties.Settings.Default.LogLevel, Properties.Settings.Default.LogLevelSip, Properties.Settings.Default.LogSipMessages, Properties.Settings.Default.MaxCountArchiveFiles, Properties.Settings.Default.LanguageCodeUI, Properties.Settings.Default.LanguageCodeTimeAndDate, false, string.Empty, Properties.Settings.Default.LogXmpp, Properties.Settings.Default.LogXmppMessageBody, Properties.Settings.Default.UseDirectXVideo, Properties.Settings.Default.LogRestContent, basePath);

            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
                throw;
            }
            // Comes after the connection because the controller needs it. It must exist before
            // EnableNeon and AutoPresenceController use it further down.
            m_neonController = new NeonController(_serverConnection, this);

            ApplyLoggingConfiguration();
            // The DPI factor and then the zoom factor are stored in UccSkinManager before the
            // sidebar, video and other forms below are created.
            ApplyDpiFactor();
            ApplyZoomFactor();
            ConfigureFormBorder(this);

            m_brandingIcon = Properties.Resources.brandingIcon;
            m_brandingIconGrey = Properties.Resources.CYTEREN_Icon_grey;
            m_brandingIconNewChatMessage = Properties.Resources.CYTEREN_Icon_Chat;
            m_screensharingSidebar = new FormScreensharingSidebar(_serverConnection, this);
            m_peerVideoForm = new FormPeerVideo(_serverConnection, this);
            // The result of the launcher check decides whether the start-video-meeting menu item
            // is shown two lines below.
            EnableNeon = m_neonController.IsNeonLauncherInstalledWithClient();
            m_neonController.StatusChanged += OnNeonController_StatusChanged;
            barButtonItemStartVideoMeeting.Visibility = EnableNeon ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;

            _serverConnection.ContactResolver.IsClientInterestedInCalendarState = Properties.Settings.Default.AutoPresenceAwayOnOfficeCalendarBusy;

            // Uses the window handle forced at the start of the constructor, together with
            // MY_WM_MOUSEUP as the message to send.
            _serverConnection.StartMouseHook(Handle.ToInt32(), MY_WM_MOUSEUP);
            // A failure to enable the busy light is swallowed, so the volume and sound settings
            // below are still applied.
            try
            {
                _serverConnection.PhoneClient.UseBusyLight = Properties.Settings.Default.KuandoBusyLightEnabled;
            }
            catch (Exception ex)
            {
                // ignore exception
            }
            _serverConnection.PhoneClient.BusyLightRingingVolume = Properties.Settings.Default.KuandoBusyLightRingingVolume;
            // Keeps the setting and the phone client in step both ways: a stored sound is pushed
            // to the client, while an empty setting takes the client's current sound, so it is
            // filled from then on.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.KuandoBusyLightRingingSound))
            {
                _serverConnection.PhoneClient.BusyLightRingingSound = Properties.Settings.Default.KuandoBusyLightRingingSound;
            }
            else
            {
                Properties.Settings.Default.KuandoBusyLightRingingSound = _serverConnection.PhoneClient.BusyLightRingingSound;
            }
            _serverConnection.PhoneClient.PhoneNumberConverter.HideOwnCountryCode = Properties.Settings.Default.HideOwnCountryCode;
            // Every event from the connection's event queue is routed to OnUccEvent.
            _serverConnection.EventQueue.AddEventHandler(OnUccEvent);
            _serverConnection.PrintToFaxDialogEvent += OnPrintToFaxDialogAsync;
            _serverConnection.SendSerialFaxEvent += OnSendSerialFaxAsync;
            _serverConnection.LaunchNeonAppEvent += OnLaunchNeonApp;
            widgetQuickAccessBar.ServerConnection = _serverConnection;
            widgetQuickAccessBar.BarManager = barManager;
            widgetQuickAccessBar.MainForm = this;
            dockPanelArea.BarManager = barManager;
            FaxQueue = new UccFaxQueue(this, barManager, _serverConnection);
            UccDragDropControl.SetApplicationMainForm(this);

            notifyIconMain.Text = UccUtils.GetString("ApplicationName");
            notifyIconMain.Visible = true;
            // Both names are fixed strings. Registering the same name in another process yields
            // the same message id, so processes can exchange these messages.
            m_terminationRequest = InteropUtils.RegisterWindowMessage("TermSfUcClientReq");
            m_popUpRequest = InteropUtils.RegisterWindowMessage("PopUpSfUcClientReq");

            // SystemEvents events are static, so these subscriptions keep the form referenced
            // until they are removed.
            SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;
            SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;

            // Takes both the connection and the video-meeting controller. Its three events are
            // handled by methods below that marshal their work onto the GUI thread.
            m_autoPresenceController = new AutoPresenceController(_serverConnection, m_neonController);
            m_autoPresenceController.AutoStatusChanged += OnAutoPresenceController_AutoStatusChanged;
            m_autoPresenceController.ScreenSaverTerminated += OnAutoPresenceController_ScreenSaverTerminated;
            m_autoPresenceController.DndEnabledForVideoMeeting += OnAutoPresenceController_DndEnabledForVideoMeeting;

            _serverConnection.ChatClient.ChatHistoryEnabled = Properties.Settings.Default.UseLocalChatHistory;
            _serverConnection.ChatClient.OwnOfflineMessage = Properties.Settings.Default.AutoPresenceOfflineMessage;
            _serverConnection.ChatClient.OpenChatsFromLastSession = Properties.Settings.Default.OpenChatsFromLastSession;
            _serverConnection.ChatClient.SavedJabberIdsToUserFromOpenChatsAsXml = Properties.Settings.Default.SavedJabberIdsToUserFromOpenChats;

            _serverConnection.PhoneClient.SetAec(Properties.Settings.Default.UseSpeexAec, Properties.Settings.Default.UseSpeexAgc, Properties.Settings.Default.UseSpeexDenoise, Properties.Settings.Default.UseWebRtcAec, Properties.Settings.Default.UseAutomaticGainControl, Properties.Settings.Default.LogAutomaticGainControl);

            // Clamps VideoQuality to the range 0..4 before UpdateDefaultVideoQualityAndSize reads
            // it. For example, -1 becomes 0 and 7 becomes 4.
            if (Properties.Settings.Default.VideoQuality < 0)
            {
                Properties.Settings.Default.VideoQuality = 0;
            }
            if (Properties.Settings.Default.VideoQuality > 4)
            {
                Properties.Settings.Default.VideoQuality = 4;
            }

            UpdateDefaultVideoQualityAndSize();

            m_officeIntegrationSingleton = new MyUCOfficeIntegration(this, _serverConnection);
            _serverConnection.PhoneClient.SupportJabraFlash = Properties.Settings.Default.SupportParkingCallsViaJabraHeadsetButton;
            // The COM class id under which the Office integration object is offered to other
            // processes.
            System.Guid myCLSID = new System.Guid("42ADB043-9002-4F88-9A22-6B069870C494");
            m_cookieSimpleObj = 0;
            try
            {
                // Registers a class factory as a local server that can serve many clients. With
                // REGCLS.SUSPENDED it stays invisible to clients until CoResumeClassObjects is
                // called below. The returned cookie in m_cookieSimpleObj identifies the
                // registration for later revocation.
                int hResult = COMNative.CoRegisterClassObject(ref myCLSID, new SimpleObjectClassFactory(m_officeIntegrationSingleton), CLSCTX.LOCAL_SERVER, REGCLS.MULTIPLEUSE | REGCLS.SUSPENDED, out m_cookieSimpleObj);
                if (hResult != 0)
                {
                    m_logger.Error("CoRegisterClassObject failed with error 0x" + hResult.ToString("X"));
                }
                hResult = COMNative.CoResumeClassObjects();
            }
            catch (DllNotFoundException ex)
            {
                // No COM runtime (not Windows): the Office integration stays unregistered.
                m_logger.ErrorException("CoRegisterClassObject", ex);
            }

            // Both update URLs go into the certificate table before the UpdateChecker is created,
            // so certificate errors on them prompt the user.
            AddAddressToSSLCertificateCheckList(updateInfoUrl, false);
            AddAddressToSSLCertificateCheckList(whatsNewInfoUrl, false);
            m_updateChecker = new UpdateChecker(updateInfoUrl, whatsNewInfoUrl, "7.3.1.181", this);
            m_updateChecker.UpdateAvailable += OnUpdateAvailable;

            m_updateChecker.DownloadAvailable += OnAutoUpdateDownloadAvailable;
            m_updateChecker.DownloadFailed += OnAutoUpdateDownloadFailed;
            // Started without awaiting, because a constructor cannot await; construction goes on
            // while old downloads are cleaned.
            m_updateChecker.CleanUpdateDownloadsAsync();

            // Adds custom tab paint styles to the global DevExpress collection, which affects tab
            // controls created after this point.
            DevExpress.XtraTab.Registrator.PaintStyleCollection.DefaultPaintStyles.Add(new MySkinViewInfoRegistrator());
            DevExpress.XtraTab.Registrator.PaintStyleCollection.DefaultPaintStyles.Add(new MyHiddenTabPageViewInfoRegistrator());

            // An empty reason gives a caption made of the edition title only.
            SetWindowCaption(string.Empty);
            ConfigureProtocols();
            InstallSendToLink();
            RegisterImOfficeIntegration(true);
        }

        internal void InitializeChromium()
        {
            // The flag is set before Cef.Initialize. If initialization throws, later calls still
            // return early instead of trying again.
            try
            {
                // CEF requires a Window handle, so we can't initialize CEF earlier than
                // as soon as possible after our Window was created.
                if (m_isChromiumInitialized)
                {
                    return;
                }
                m_isChromiumInitialized = true;

                // The cache folder lives in the temp directory with backslashes turned into
                // forward slashes and any trailing slash removed, for example
                // C:\Temp\CefSharpBrowserCache becomes C:/Temp/CefSharpBrowserCache.
                var cachePath = Path.Combine(Path.GetTempPath(), "CefSharpBrowserCache").Replace("\\", "/").TrimEnd('/');
                var logFile = Path.Combine(cachePath, "cefsharp.log");

                // Only de, fr and nl are mapped to a specific locale; any other UI language code
                // keeps en-US.
                string locale = "en-US";
                switch (Properties.Settings.Default.LanguageCodeUI)
                {
                    case "de":
                        locale = "de-DE";
                        break;
                    case "fr":
                        locale = "fr-FR";
                        break;
                    case "nl":
                        locale = "nl-NL";
                        break;
                }
                CefSharp.LogSeverity cefLogLevel = CefSharp.LogSeverity.Default;
                // Maps the numeric log level onto CEF severities: 0 is Fatal, 1 is Error, 2 is
                // Warning, 3 and 4 are both Info, and 5 is Verbose. Any other value keeps Default.
                switch (Properties.Settings.Default.LogLevel)
                {
                    case 0:
                        cefLogLevel = CefSharp.LogSeverity.Fatal;
                        break;
                    case 1:
                        cefLogLevel = CefSharp.LogSeverity.Error;
                        break;
                    case 2:
                        cefLogLevel = CefSharp.LogSeverity.Warning;
                        break;
                    case 3:
                    case 4:
                        cefLogLevel = CefSharp.LogSeverity.Info;
                        break;
                    case 5:
                        cefLogLevel = CefSharp.LogSeverity.Verbose;
                        break;
                }

                var settings = new CefSharp.WinForms.CefSettings()
                {
                    CachePath = cachePath,
                    LogFile = logFile,
                    LogSeverity = cefLogLevel,
                    Locale = locale,
                };
                // These switches let pages in the embedded browser use media streams and screen
                // capture.
                settings.CefCommandLineArgs.Add("enable-media-stream", "1");
                settings.CefCommandLineArgs.Add("enable-usermedia-screen-capturing", "1");

                CefSharp.Cef.Initialize(settings);
            }
            catch (Exception exCef)
            {
                // CefSharp is optional, don't crash just because it won't initialize
            }
        }

        /// <summary>
        /// Static, so the same glow border can be applied to other XtraForm instances as well as
        /// the main form.
        /// </summary>
        internal static void ConfigureFormBorder(DevExpress.XtraEditors.XtraForm form)
        {
            form.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Glow;
        }

        /// <summary>
        /// Indexer assignment adds or overwrites, so for a repeated address the last call's flag
        /// wins.
        /// </summary>
        internal void AddAddressToSSLCertificateCheckList(string address, bool whiteList)
        {
            m_addressesForSslCertificateValidation[address] = whiteList;
        }

        // even when the host value is different, the WebRequest.GetResponse call
        // may return true by which the invalid hostname is accepted
        // see https://stackoverflow.com/questions/2371085/webrequest-with-ssl-blindly-trusts-certificates
        // so we add our own CertificateValidationCallback to the ServicePointManager
        private bool CertificateValidationCallback(Object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // A certificate with no policy errors is accepted without any further check.
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }
            // Only WebRequest senders carry a request URI to check, so any other sender is
            // rejected.
            var webRequest = sender as WebRequest;
            if (webRequest == null)
            {
                // nothing more to check, must be a WebRequest...
                return false;
            }

            try
            {
                var restServerPath = _serverConnection.RestApiWrapper.RestInterfacePath;
                var connectedRestAuthority = string.Format("https://{0}:{1}{2}", webRequest.RequestUri.Host, webRequest.RequestUri.Port, webRequest.RequestUri.AbsolutePath);
                if (connectedRestAuthority.StartsWith(restServerPath))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                // ignore and continue checking the complete URL for whitelist/blacklist entry
            }

            bool whiteList;
            // The lookup uses the exact OriginalString of the request, so a URL that differs in
            // any character is not listed and gets rejected.
            if (!m_addressesForSslCertificateValidation.TryGetValue(webRequest.RequestUri.OriginalString, out whiteList))
            {
                return false;
            }
            if (whiteList)
            {
                return true;
            }

            // Chooses the explanation from the first error flag that is set, checked in this
            // order: certificate not available, chain errors, name mismatch. Any other combination
            // falls back to the chain-error text.
            var appendix = string.Empty;
            if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateNotAvailable) != 0)
            {
                appendix = UccUtils.GetString("ErrorSSLRemoteCertificateNotAvailable");
            }
            else if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) != 0)
            {
                appendix = UccUtils.GetString("ErrorSSLRemoteCertificateChainErrors");
            }
            else if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch) != 0)
            {
                appendix = UccUtils.GetString("ErrorSSLRemoteCertificateNameMismatch");
            }
            else
            {
                appendix = UccUtils.GetString("ErrorSSLRemoteCertificateChainErrors");
            }
            // Literal \n sequences in the resource text are turned into real line breaks. The URL
            // and the explanation are passed as the two format arguments.
            var message = string.Format(UccUtils.GetString("ErrorSSLAllowAccess").Replace("\\n", Environment.NewLine), webRequest.RequestUri.OriginalString, appendix);
            bool acceptedUrl = false;
            try
            {
                // Invoke blocks the calling networking thread until the user answers on the GUI
                // thread. acceptedUrl is captured by the lambda and set only on Yes.
                Invoke(new Action(() =>
                {
                    // the caption is determined by MessageBoxPrivateButtonHandler
                    var result = DevExpress.XtraEditors.XtraMessageBox.Show(this, message, UccUtils.GetString("ApplicationName"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        acceptedUrl = true;
                    }
                }));
            }
            catch (Exception)
            {
                // ignore most probably "no disposed object" exception
            }
            // False when the user declines or when Invoke throws, so the request fails in both
            // cases.
            return acceptedUrl;
        }

        // if ShowWithoutActivation is true, clicking the form's close button will not set the foreground window!
        // (even if ShowWithoutActivation is only overriden, but returns false during the form's construction; it will
        //  only be evaluated after the constructor is called)
        protected override bool ShowWithoutActivation => true;

        /// <summary>
        /// The window menu is refreshed on every transition. The wait cursor is turned on when
        /// launching starts and off when the status leaves NeonLaunching for any other state.
        /// </summary>
        private void OnNeonController_StatusChanged(NeonStatus oldStatus, NeonStatus newStatus)
        {
            UpdateWindowMenuCheckState();
            if (newStatus == NeonStatus.NeonLaunching)
            {
                ShowWaitCursor(true);
                ShowStatusMessageOnTrayIcon(UccUtils.GetString("MessageInfoLaunchingNeonApp"), ToolTipIcon.Info, true, false);
            }
            else if (oldStatus == NeonStatus.NeonLaunching)
            {
                ShowWaitCursor(false);
            }
        }

        /// <summary>
        /// The controller raises this off the GUI thread, so the presence change and the caption
        /// update are posted with BeginInvoke and run after the handler returns.
        /// </summary>
        private void OnAutoPresenceController_AutoStatusChanged(bool isAutoStatus, UccXmppPresenceState autoStatus, string autoStatusMessage, string autoStatusReasonMessageForMainWindowTitle)
        {
            BeginInvoke(new Action(() =>
            {
                SetOwnPresence(autoStatus, autoStatusMessage, false);
                SetWindowCaption(autoStatusReasonMessageForMainWindowTitle);
            }));
        }

        private void OnAutoPresenceController_ScreenSaverTerminated(object sender, EventArgs e)
        {
            BeginInvoke(new Action(ShowAndFlashWindowWhenUnseenChatMessagesAreAvailable));
        }

        /// <summary>
        /// Posted to the GUI thread. The tray balloon text depends on whether DND was turned on or
        /// off.
        /// </summary>
        private void OnAutoPresenceController_DndEnabledForVideoMeeting(bool dndEnabled)
        {
            BeginInvoke(new Action(() =>
            {
                ShowStatusMessageOnTrayIcon(dndEnabled ? UccUtils.GetString("MessageAutomaticDndForVideoMeetingEnabled") : UccUtils.GetString("MessageAutomaticDndForVideoMeetingDisabled"), ToolTipIcon.Info, true, false);
            }));
        }

        /// <summary>
        /// The caption is the premium or basic edition title, followed by ten spaces and the reason
        /// when one is given. For example, a reason of "Away" gives the title, ten spaces, then
        /// "Away".
        /// </summary>
        private void SetWindowCaption(string autoStatusReasonMessage)
        {
            var caption = UccUtils.GetString(m_hasPremiumLicense ? "TitleUccClientPremiumEdition" : "TitleUccClientBasicEdition");
            if (!string.IsNullOrEmpty(autoStatusReasonMessage))
            {
                caption += ("          " + autoStatusReasonMessage);
            }
            Text = caption;
        }

        internal UccFaxQueue FaxQueue { get; }

        internal UccServerConnection ServerConnection
        {
            get
            {
                return _serverConnection;
            }
        }

        /// <summary>
        /// The timer is stopped first so it fires only once; the minimize is then posted onto the
        /// GUI thread.
        /// </summary>
        private void OnLaunchMinimizedTimer_Elapsed(object sender, EventArgs e)
        {
            launchMinimizedTimer.Stop();
            BeginInvoke(new Action(() => WindowState = FormWindowState.Minimized));
        }

        /// <summary>
        /// Ignored while the console session is disconnected or the computer is locked. Otherwise a
        /// warning is logged if this runs off the thread named MainGUI, and the device-change timer
        /// is started.
        /// </summary>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            if (!m_consoleConnected)
            {
                return;
            }

            if (m_autoPresenceController.IsComputerLocked)
            {   // ignore messages from display
                return;
            }

            m_logger.Trace("");
            if (Thread.CurrentThread.Name != "MainGUI")
            {
                m_logger.Warn("DisplaySettingsChanged not received on the main GUI thread");
            }

            StartDeviceChangedTimerWhenNotRunningOnTerminalServer();
        }

        /// <summary>
        /// True only when a news item has a non-empty id, has not yet ended, and its id differs
        /// from LastNeonUpdateId. The id is kept in _neonUpdateId as a side effect. For example, an
        /// item whose End is earlier than now gives false.
        /// </summary>
        private async Task<bool> IsNeonUpdated()
        {
            var neonUpdateInfo = await GetNeonUpdateInfo();
            if (string.IsNullOrEmpty(neonUpdateInfo.Id)) return false;
            if (neonUpdateInfo.End < DateTime.Now) return false;

            _neonUpdateId = neonUpdateInfo.Id;
            return !Properties.Settings.Default.LastNeonUpdateId.Equals(_neonUpdateId);
        }

        /// <summary>
        /// Asks the news API for the single newest active item on the sf-app channel, sorted by
        /// start time descending. On an HTTP error, an empty list or any exception, it returns
        /// default(NeonUpdateInfo); exceptions are logged.
        /// </summary>
        private async Task<NeonUpdateInfo> GetNeonUpdateInfo()
        {
            string basePath = string.IsNullOrEmpty(Properties.Settings.Default.NeonStagingUpdateInfo)
            ? DefaultNeonHostStartMeeting
            : Properties.Settings.Default.NeonStagingUpdateInfo;

            using (var httpClient = new HttpClient())
            {
                try
                {
                    httpClient.BaseAddress = new Uri(basePath);
                    httpClient.DefaultRequestHeaders.Accept.Clear();
                    // Replaces any default Accept headers with JSON only.
                    httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                    var query = "api/news?active=true&channel=sf-app&sort=startTimestamp,desc&limit=1";
                    var response = await httpClient.GetAsync(query);

                    if (response.IsSuccessStatusCode)
                    {
                        var responseAsJObject = JObject.Parse(await response.Content.ReadAsStringAsync());
                        // Takes the first element of the items array. It is null when the array is
                        // empty, and that case falls through to the default return.
                        var newsObject = responseAsJObject["items"].FirstOrDefault();

                        if (newsObject != null)
                        {
                            var id = (string)newsObject["id"];
                            var start = (long)newsObject["startTimestamp"];
                            var end = (long)newsObject["endTimestamp"];
                            return new NeonUpdateInfo(id, start, end);
                        }
                    }
                }
                catch (Exception exception)
                {
                    m_logger.Error(exception);
                }
            }
            return default(NeonUpdateInfo);
        }

        private void AddNeonUpdateInfo()
        {
            // Puts a "!" marker on the quick-access widget.
            widgetQuickAccessBar.WindowsWidget.NeonUpdateInfo = "!";
        }
        /// <summary>
        /// Stores the form's DPI relative to the 96-DPI baseline, for example 144 DPI gives 1.5 and
        /// 120 DPI gives 1.25. If the DPI query throws, the previous factor is kept.
        /// </summary>
        private void ApplyDpiFactor()
        {
            try
            {
                var dpiAwareness = DevExpress.Utils.DPI.DpiAwarenessHelper.Default.DpiAwareness;
                var perMonitor = DevExpress.Utils.DPI.DpiAwarenessHelper.Default.IsPerMonitor();
                var dpi = DeviceDpi;
                UccSkinManager.DpiFactor = dpi / 96.0f;
                m_logger.Debug($"DPI: {dpi} -> DPI factor: {UccSkinManager.DpiFactor}, DPI Awareness: {dpiAwareness}, per Monitor: {perMonitor}");
            }
            catch (Exception)
            {
                // some OS require Windows 10 or later
            }
        }

        private void ApplyZoomFactor()
        {
            try
            {
                // Converts the percentage setting to a factor, for example 125 becomes 1.25.
                UccSkinManager.ZoomFactor = (Properties.Settings.Default.SkinZoomPercent / 100.0f);
                m_logger.Debug($"Zoom factor: {UccSkinManager.ZoomFactor}");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The user32 function that suspends drawing in the given window; passing IntPtr.Zero lifts
        /// the lock.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool LockWindowUpdate(IntPtr hWndLock);
        private bool isLocked = false;
        private bool m_loggedHeader;

        /// <summary>
        /// Components and bar items created by InitializeComponent; components holds the non-visual
        /// parts such as the timers so they are disposed together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar barToolbar;
        private DevExpress.XtraBars.Bar barMainMenu;
        private DevExpress.XtraBars.Bar barStatusbar;
        private DevExpress.XtraBars.BarSubItem barSubItemCyteren;
        private DevExpress.XtraBars.BarButtonItem barButtonItemQuit;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSettings;
        /// <summary>
        /// The constructor sets its text to the application name and makes it visible. Tray
        /// balloons are shown through ShowStatusMessageOnTrayIcon.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIconMain;
        private DevExpress.XtraBars.BarButtonItem barButtonItemTrayQuit;
        private DevExpress.XtraBars.BarButtonItem barButtonItemTrayShow;
        private DevExpress.XtraBars.PopupMenu popupMenuTrayIcon;
        private DevExpress.XtraBars.BarSubItem barSubItemFunctions;
        private DevExpress.XtraBars.BarSubItem barSubItemView;
        private DevExpress.XtraBars.BarSubItem barSubItemHelp;
        private WidgetQuickAccessBar widgetQuickAccessBar;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private ControlDockPanelArea dockPanelArea;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCallManager;
        private DevExpress.XtraBars.BarCheckItem barCheckItemFunctionKeys;
        private DevExpress.XtraBars.BarCheckItem barCheckItemCallList;
        private DevExpress.XtraBars.BarCheckItem barCheckItemVoicemails;
        private DevExpress.XtraBars.BarCheckItem barCheckItemFaxList;
        private DevExpress.XtraBars.BarCheckItem barCheckItemChatPanel;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAbout;
        private DevExpress.XtraBars.BarButtonItem barButtonItemShowWebConfig;
        private DevExpress.XtraBars.BarButtonItem barButtonItemShowDoorline;
        private DevExpress.XtraBars.BarSubItem barSubItemFavorites;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLogin;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLogout;
        private System.Windows.Forms.Timer timerDeviceChangedHandler;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAdvancedView;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRequestSoftPhoneLicense;
        private System.Windows.Forms.Timer timerSignalNewChatMessages;
        private DevExpress.XtraBars.BarCheckItem barCheckItemAddressbook;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSendLogFiles;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCheckForUpdate;
        private DevExpress.XtraBars.BarCheckItem barCheckItemChatHistory;
        private System.Windows.Forms.Timer timerGarbageCollector;
        private System.Windows.Forms.Timer selfDestructTimer;
        /// <summary>
        /// Stopped by OnLaunchMinimizedTimer_Elapsed on its first tick.
        /// </summary>
        private System.Windows.Forms.Timer launchMinimizedTimer;
        private DevExpress.XtraBars.BarCheckItem barCheckItemRedirections;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDownloadDocu;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSoundTest;
        private DevExpress.XtraBars.BarButtonItem barButtonItemChatRooms;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.XtraBars.BarCheckItem barCheckItemIFmc;
        private DevExpress.XtraBars.BarCheckItem barCheckItemConferences;
        private DevExpress.XtraBars.BarSubItem barSubItemLogging;
        private DevExpress.XtraBars.BarCheckItem barCheckItemStandardLogging;
        private DevExpress.XtraBars.BarCheckItem barCheckItemDebugLogging;
        private DevExpress.XtraBars.BarSubItem barSubItemSetChatState;
        /// <summary>
        /// Its visibility is set once in the constructor from EnableNeon.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItemStartVideoMeeting;
        private DevExpress.XtraBars.BarCheckItem barButtonItemErrorLogging;
        private DevExpress.XtraBars.BarCheckItem barCheckItemIQueue;
        private DevExpress.XtraBars.BarSubItem barSubItemIQueue;
    }
}
