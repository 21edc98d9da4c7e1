/*
 * Draws a single call as a skinned card and turns clicks on it into commands to the server
 * connection. The card holds an avatar, peer and own texts, one or two hook buttons, conference
 * mute icons, and an optional doorline camera picture or peer video window. UpdateCallState and
 * UpdateConferenceCallState compare each new parameter set with the stored one and recompute only
 * what changed (egg images, hook button visuals, layout rectangles, icons). They then call
 * TriggerRePaint, which renders the whole card into m_cachedDrawing; OnPaint only copies that
 * bitmap, under m_paintBufferLock. Mouse handlers hit-test against rectangles from CalculateLayout
 * and hook circles recorded while drawing, and timers drive tooltips, camera refresh, RTP
 * statistics and a delayed call URL action.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using NLog;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using UccAPI;

namespace UcClient
{
    public partial class VisualCallEgg : XtraUserControl, InterfaceWidget
    {
        static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Service references handed in by the constructor; Dispose sets all four to null, so code
        /// that can run after disposal either checks m_valid first or uses null-conditional access.
        /// </summary>
        UccServerConnection m_serverConnection = null;
        FormMain m_mainForm = null;
        private BarManager m_barManager = null;
        private WidgetCall m_widgetCall = null;

        /// <summary>
        /// Last call parameters received. Every update compares the new set against this one to
        /// find out what changed. Timer callbacks on pool threads also read it.
        /// </summary>
        private UccCall m_lastCallEventParams;
        internal UccCall LastCallEventParams { get { return m_lastCallEventParams; } }
        internal UccConferenceCall LastConferenceCallEventParams { get; private set; }
        /// <summary>
        /// Set on the first conference update and never cleared; the CallState property needs it to
        /// know whether conference state is available at all.
        /// </summary>
        private bool m_receivedConferenceCallState = false;
        internal bool IsOwnConferenceCall { get; private set; }
        internal bool IsConferenceCall { get; private set; }
        /// <summary>
        /// For plain calls UpdateCallState recomputes this from the call parameters on every
        /// update; for conference cards it comes from the constructor argument.
        /// </summary>
        private bool m_iAmTheConferenceAdmin = false;

        /// <summary>
        /// Received video RTP counter from the previous statistics tick; growth since then means
        /// video packets are still arriving.
        /// </summary>
        private uint m_receivedVideoRtpPacketCount = 0;
        /// <summary>
        /// Starts as true so HasPeerVideo can become true before the first statistics tick has
        /// produced a reading.
        /// </summary>
        private bool m_receivingVideoRtpPackets = true;
        /// <summary>
        /// Set by the video statistics timer when arrival of video packets starts or stops;
        /// UpdateCallState treats it as a video change and then clears it.
        /// </summary>
        private bool m_receivingVideoRtpPacketsChanged = false;
        /// <summary>
        /// Keeps Load from subscribing the remote control handler twice and tells Dispose whether
        /// there is anything to unsubscribe.
        /// </summary>
        private bool m_registeredRemoteControlEventHandler = false;

        /// <summary>
        /// Strip shown above the peer video inside the card; CalculateLayout makes it visible only
        /// when it reserves toolbar height.
        /// </summary>
        private System.Windows.Forms.Panel m_videoToolbarPanel = new System.Windows.Forms.Panel();
        private PictBoxButton m_videoDummyButton1 = new PictBoxButton();
        private PictBoxButton m_videoDummyButton2 = new PictBoxButton();
        private PictBoxButton m_videoMaximizeButton = new PictBoxButton();
        private PictBoxButton m_videoCloseButton = new PictBoxButton();
        /// <summary>
        /// Order of this list is the left-to-right order CalculateVideoButtonWidth lays out, and
        /// its last entry absorbs the rounding remainder of the width.
        /// </summary>
        private System.Collections.Generic.List<PictBoxButton> m_videoToolbarButtons = new System.Collections.Generic.List<PictBoxButton>();

        #region +++ Images
        private Bitmap m_callEggBackgroundLeft = null;
        private Bitmap m_callEggBackgroundRight = null;
        private Bitmap m_callEggHead = null;
        private Bitmap m_callEggBody = null;
        private Bitmap m_callEggTail = null;
        private Bitmap m_dummyAvatar = null;
        private Bitmap m_avatarPausedOverlay = null;
        /// <summary>
        /// Raw image obtained by GetAvatarFromServer; CalculateAvatarImage derives the masked
        /// avatar and its overlay variants from it.
        /// </summary>
        private Image m_avatarFromServer = null;
        /// <summary>
        /// Avatar drawn in normal states; the three fields below are variants for parked, speaking
        /// and wanting-to-speak states, all rebuilt together.
        /// </summary>
        private Bitmap m_avatarImage = null;
        private Bitmap m_avatarImageParkedCall = null;
        private Bitmap m_avatarImageSpeaking = null;
        private Bitmap m_avatarImageWantToSpeak = null;
        private Bitmap m_iconCallTransferred = null;
        private Bitmap m_iconCallBlindTransferred = null;
        private Bitmap m_iconCallRedirected = null;

        /// <summary>
        /// Set when a connected doorline call turns the large button into a door opener; it also
        /// makes LargeButtonClickTriggersHookOff return true.
        /// </summary>
        private bool m_largeButtonIsOpenDoor = false;
        /// <summary>
        /// False only for conference calls of another station when we are not the admin; then no
        /// hook button is drawn or hit-tested.
        /// </summary>
        private bool m_hasHookButton = true;
        /// <summary>
        /// True when both buttons are shown: the large green one accepts and the small red one
        /// rejects or hangs up.
        /// </summary>
        private bool m_pairHookButton = false;
        /// <summary>
        /// True when the single large button is green and a click picks up; false when it is red
        /// and a click hangs up.
        /// </summary>
        private bool m_largeButtonIsHookOff = true;
        /// <summary>
        /// Moment the large button last turned into a hang-up button; LargeHookButtonClicked
        /// ignores hang-up clicks within two seconds of it.
        /// </summary>
        private DateTime m_largeBtnBecameHookOnButton = DateTime.MinValue;

        private Bitmap m_hookBackground = null;
        private Bitmap m_largeHookButton = null;
        private Bitmap m_smallHookButton = null;
        private Bitmap m_largeHookOverlay = null;
        private Bitmap m_smallHookOverlay = null;

        /// <summary>
        /// Hit circles of the hook buttons, filled in while DrawIntoCachedBitmap draws them; a
        /// radius of zero means the button is not hit-testable yet or not shown.
        /// </summary>
        private float m_smallHookButtonRadius = 0;
        private float m_largeHookButtonRadius = 0;
        private PointF m_smallHookButtonCenter = new PointF(0, 0);
        private PointF m_largeHookButtonCenter = new PointF(0, 0);
        #endregion

        #region +++ Skin related values
        /// <summary>
        /// Skin formats are read once here at construction and read again in ApplySkin, so a skin
        /// change takes effect without rebuilding the control.
        /// </summary>
        UccSkinFormat m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");
        UccSkinFormat m_formatOwnOrForwarderName = UccSkinManager.GetFormat("CallManager", "OwnName");
        UccSkinFormat m_formatOwnOrForwarderNumber = UccSkinManager.GetFormat("CallManager", "OwnNumber");
        UccSkinFormat m_formatPeerName = UccSkinManager.GetFormat("CallManager", "PeerName");
        UccSkinFormat m_formatPeerNumber = UccSkinManager.GetFormat("CallManager", "PeerNumber");
        UccSkinFormat m_formatCallControl = UccSkinManager.GetFormat("CallManager", "CallControl");
        UccSkinFormat m_formatCallEgg = UccSkinManager.GetFormat("CallManager", "CallEgg");
        UccSkinFormat m_formatCallButtonBar = UccSkinManager.GetFormat("CallManager", "CallButtonBar");

        /// <summary>
        /// Fonts, colors, brushes and pens below are all derived from the formats in ApplySkin; the
        /// Disabled variants are used for parked calls.
        /// </summary>
        private Font m_fontPeerName = null;
        private Font m_fontPeerNumber = null;
        private Font m_fontOwnOrForwarderName = null;
        private Font m_fontOwnOrForwarderNumber = null;
        private Color m_colorPeerName = default(Color);
        private Color m_colorPeerNumber = default(Color);
        private Color m_colorOwnOrForwarderName = default(Color);
        private Color m_colorOwnOrForwarderNumber = default(Color);
        private Color m_colorSeparatorLine = default(Color);

        private Color m_colorPeerNameDisabled = default(Color);
        private Color m_colorPeerNumberDisabled = default(Color);
        private Color m_colorOwnOrForwarderNameDisabled = default(Color);
        private Color m_colorOwnOrForwarderNumberDisabled = default(Color);
        private Color m_colorSeparatorLineDisabled = default(Color);

        private Color m_colorIconSeparatorOwnConfCall = default(Color);
        private Color m_colorIconSeparatorPeerConfCall = default(Color);

        private Color m_colorIconMicroSpeakersMouseOver = default(Color);
        private Color m_mouseOverColorHookOff = default(Color);
        private Color m_mouseOverColorHookOn = default(Color);

        private Brush m_brushPeerName = null;
        private Brush m_brushPeerNumber = null;
        private Brush m_brushOwnOrForwarderName = null;
        private Brush m_brushOwnOrForwarderNumber = null;

        private Brush m_brushPeerNameDisabled = null;
        private Brush m_brushPeerNumberDisabled = null;
        private Brush m_brushOwnOrForwarderNameDisabled = null;
        private Brush m_brushOwnOrForwarderNumberDisabled = null;

        private Pen m_penSeparatorLine = null;
        private Pen m_penSeparatorLineDisabled = null;
        private Pen m_penIconSeparatorOwnConfCall = null;
        private Pen m_penIconSeparatorPeerConfCall = null;

        /// <summary>
        /// Single-line format with ellipsis trimming, so long names are cut with "..." inside their
        /// rectangles instead of wrapping.
        /// </summary>
        private StringFormat m_drawStringFormat = null;
        #endregion

        #region +++ Values and geometry for drawings
        /// <summary>
        /// Start point and length of the horizontal line between peer texts and own texts;
        /// CalculateLayout derives both from the control width.
        /// </summary>
        private Point m_offsetSeparatorLine = new Point();
        private int m_widthSeparatorLine = 0;
        /// <summary>
        /// Set when the paired hook buttons are shown; the wider socket leaves less room, so the
        /// line shrinks from 150 to 123 scaled units.
        /// </summary>
        private bool m_shortSeparatorLine = false;

        /// <summary>
        /// Texts shown on the card may be replaced by localized placeholders, while the Clipboard
        /// copies keep what the copy menu entries should put on the clipboard.
        /// </summary>
        private string m_peerName = string.Empty;
        private string m_peerNumber = string.Empty;
        private string m_peerName4Clipboard = string.Empty;
        private string m_peerNumber4Clipboard = string.Empty;

        /// <summary>
        /// Own line under the separator; when the call was forwarded it shows the forwarder
        /// instead.
        /// </summary>
        private string m_ownOrForwarderName = string.Empty;
        private string m_ownOrForwarderNumber = string.Empty;
        private bool m_showCallForwarder = false;
        private bool m_showSelfMute = false;
        /// <summary>
        /// Height of the doorline picture or video frame above the egg; every vertical position in
        /// the card is shifted down by it.
        /// </summary>
        private int m_verticalOffsetEgg = 0;

        /// <summary>
        /// Drawing rectangles computed in CalculateLayout; the same rectangles serve as hit areas
        /// for the mouse and as regions for partial invalidation.
        /// </summary>
        private RectangleF m_rectPeerName = new RectangleF();
        private RectangleF m_rectPeerNumber = new RectangleF();
        private RectangleF m_rectOwnOrForwarderName = new RectangleF();
        private RectangleF m_rectOwnOrForwarderNumber = new RectangleF();
        private Rectangle m_rectCallForwardedIcon = new Rectangle();
        private Rectangle m_rectIconSelfMute = new Rectangle();

        private Rectangle m_rectConfIconSelf = new Rectangle();
        private Rectangle m_rectConfIconSelfSpeakers = new Rectangle();
        private Rectangle m_rectConfIconSelfMicrophone = new Rectangle();
        private Rectangle m_rectConfIconSelfWantToSpeak = new Rectangle();
        private Rectangle m_rectConfIconAll = new Rectangle();
        private Rectangle m_rectConfIconAllSpeakers = new Rectangle();
        private Rectangle m_rectConfIconAllMicrophone = new Rectangle();
        private Rectangle m_rectConfIconPeerSpeakers = new Rectangle();
        private Rectangle m_rectConfIconPeerMicrophone = new Rectangle();
        private Rectangle m_rectConfIconPeerChat = new Rectangle();

        /// <summary>
        /// Conference icons. The *On and *Off bitmaps are prepared sources; the fields without
        /// suffix hold what is currently drawn, possibly a hover-recolored copy.
        /// </summary>
        private Bitmap m_confIconSelf = null;
        private Bitmap m_confIconAll = null;

        private Bitmap m_confIconSelfSpeakers = null;
        private Bitmap m_confIconAllSpeakers = null;
        private Bitmap m_confIconSelfSpeakersOn = null;
        private Bitmap m_confIconSelfSpeakersOff = null;

        private Bitmap m_confIconSelfMicrophone = null;
        private Bitmap m_confIconAllMicrophone = null;
        private Bitmap m_confIconSelfMicrophoneOn = null;
        private Bitmap m_confIconSelfMicrophoneOff = null;

        private Bitmap m_confIconSelfWantToSpeak = null;
        /// <summary>
        /// Null means the want-to-speak icon is not drawn at all; it is set only for a muted
        /// non-admin in the own conference.
        /// </summary>
        private Bitmap m_confIconSelfWantToSpeakToShow = null;

        private Bitmap m_confIconPeerSpeakers = null;
        private Bitmap m_confIconPeerSpeakersOn = null;
        private Bitmap m_confIconPeerSpeakersOff = null;

        private Bitmap m_confIconPeerMicrophone = null;
        private Bitmap m_confIconPeerMicrophoneOn = null;
        private Bitmap m_confIconPeerMicrophoneOff = null;

        private Bitmap m_confIconPeerChat = null;

        private Bitmap m_iconSelfMute = null;

        /// <summary>
        /// Element under the mouse pointer; CalculateCallStateVisualization and
        /// CalculateMicroAndSpeakerIcons pick hover and pressed images from it.
        /// </summary>
        private VisualCallEgg.CallEggCurrentTooltip m_mouseOverElement = CallEggCurrentTooltip.None;
        private Bitmap m_callbuttonSocketPair = null;
        private Bitmap m_callbuttonGreenBigPressed = null;
        private Bitmap m_callbuttonGreenBigMo = null;
        private Bitmap m_callbuttonGreenBig = null;
        private Bitmap m_callbuttonRedSmallPressed = null;
        private Bitmap m_callbuttonRedSmallMo = null;
        private Bitmap m_callbuttonRedSmall = null;
        private Bitmap m_doorlineOpenDoor = null;
        private Bitmap m_doorlineOpenDoorMouseOver = null;
        private Bitmap m_callbuttonConnectBig = null;
        private Bitmap m_callbuttonConnectBigMouseOver = null;
        private Bitmap m_callbuttonDisconnectSmall = null;
        private Bitmap m_callbuttonDisconnectSmallMouseOver = null;
        private Bitmap m_callbuttonSocketSingle = null;
        private Bitmap m_callbuttonRedBigPressed = null;
        private Bitmap m_callbuttonRedBigMo = null;
        private Bitmap m_callbuttonRedBig = null;
        private Bitmap m_butExitConference = null;
        private Bitmap m_butExitConferenceMouseOver = null;
        private Bitmap m_butAddToConference = null;
        private Bitmap m_butAddToConferenceMouseOver = null;
        private Bitmap m_callbuttonDisconnectBig = null;
        private Bitmap m_callbuttonDisconnectBigMouseOver = null;
        private Bitmap m_iconConferenceChat = null;

        private Bitmap m_callEggIncHead = null;
        private Bitmap m_callEggIncBody = null;
        private Bitmap m_callEggIncTail = null;

        private Bitmap m_callEggActiveHead = null;
        private Bitmap m_callEggActiveBody = null;
        private Bitmap m_callEggActiveTail = null;

        private Bitmap m_callEggPassiveHead = null;
        private Bitmap m_callEggPassiveBody = null;
        private Bitmap m_callEggPassiveTail = null;
        #endregion

        /// <summary>
        /// True between a left button down and the next up or leave; selects the pressed variant of
        /// the large and small button images.
        /// </summary>
        private bool m_mousePressed = false;
        /// <summary>
        /// Derived on every call update: a doorline call has a DTMF code, and a camera picture
        /// exists when the camera URL is set.
        /// </summary>
        private bool m_isDoorlineCall = false;
        private bool m_hasDoorlineImage = false;
        /// <summary>
        /// Pending camera download; timerRefresh_Tick only starts a new one after this one
        /// completes. Guarded by m_locker.
        /// </summary>
        private Task m_downloadTask = null;
        private Bitmap m_doorlineImage = null;
        private Rectangle m_rectDoorlineImageFrame = new Rectangle();
        private Rectangle m_rectDoorlineImage = new Rectangle();
        /// <summary>
        /// First update always runs the call URL action logic, even when the call state seems
        /// unchanged.
        /// </summary>
        private bool m_isFirstUpdate = true;
        /// <summary>
        /// Where the peer video window is placed; kept even while no video exists so the choice
        /// applies once video arrives.
        /// </summary>
        private CallEggPeerVideoMode m_peerVideoMode = CallEggPeerVideoMode.PeerVideoInCallEgg;

        /// <summary>
        /// Complete rendering of the card; replaced as a whole under m_paintBufferLock and only
        /// copied to the screen by OnPaint.
        /// </summary>
        private Bitmap m_cachedDrawing = null;

        #region +++ Statistics for Server
        /// <summary>
        /// Pool-thread timers created without a due time; they stay idle until Change starts them,
        /// and each Running flag records whether one is armed.
        /// </summary>
        private readonly System.Threading.Timer m_rtpStatTimer = null;
        private bool m_rtpStatTimerRunning = false;
        private readonly System.Threading.Timer m_videoRtpStatTimer = null;
        private bool m_videoRtpStatTimerRunning = false;
        #endregion

        #region +++ m_triggerCallUrlActionTimer
        /// <summary>
        /// One-shot timer that postpones the call URL action for connected calls.
        /// </summary>
        private readonly System.Threading.Timer m_triggerCallUrlActionTimer = null;
        private bool m_triggerCallUrlActionTimerRunning = false;
        #endregion

        /// <summary>
        /// Guards the download task of the doorline image
        /// </summary>
        private readonly object m_locker = new object();

        /// <summary>
        /// We are in trouble if we access valid objects from the panel callback methods from UI thread
        /// </summary>
        private bool m_valid = true;

        /// <summary>
        /// Serializes swapping m_cachedDrawing with painting it, because the bitmap can be rebuilt
        /// on a thread other than the painting one.
        /// </summary>
        private object m_paintBufferLock = new object();

        /// <summary>
        /// Builds the card for a normal call. The order matters: InitializeComponent sets the
        /// 304x74 size that the toolbar layout reads, ApplySkin renders the images that
        /// CalculateAvatarImage and the first update need, and the first UpdateCallState computes
        /// the initial visuals.
        /// </summary>
        public VisualCallEgg(UccCall newCallEventParams, UccServerConnection serverConnection, FormMain mainWindow, BarManager barManager, WidgetCall widgetCall)
        {
            // This line avoids that .NET paints the areas which WE paint, with the Windows default background color,
            // before we have the possibility to paint. Doing so leads to flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            m_serverConnection = serverConnection;
            m_mainForm = mainWindow;
            m_barManager = barManager;
            m_widgetCall = widgetCall;
            // Must come before AddVideoToolbarButtons, which sizes the toolbar from Width.
            InitializeComponent();

            AddVideoToolbarButtons();

            // Timers exist from here on so that Dispose can always stop and dispose them, but none
            // runs until Load or a state update arms it.
            m_rtpStatTimer = new System.Threading.Timer(OnTimerGetRtpStats);
            m_videoRtpStatTimer = new System.Threading.Timer(OnTimerGetVideoRtpStats);
            m_triggerCallUrlActionTimer = new System.Threading.Timer(OnTimerTriggerCallUrlActionDelayed);

            // This line avoids that .NET paints the areas which WE paint, with the Windows default background color,
            // before we have the possibility to paint. Doing so leads to flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            ApplySkin();

            // This has to be set after ApplySkin() because the button positions are calculated there
            CalculateAvatarImage();

            // Set initial state
            bool bDontCare = false;
            // Nobody aggregates the change flag here, so a throwaway variable satisfies the ref
            // parameter.
            UpdateCallState(newCallEventParams, ref bDontCare);
        }

        /// <summary>
        /// Builds the card for one participant of a conference. Same order as the other
        /// constructor, but the admin flag is stored first because the first
        /// UpdateConferenceCallState and the visual calculations read it.
        /// </summary>
        public VisualCallEgg(UccConferenceCall conferenceCall, UccServerConnection serverConnection, FormMain mainWindow, BarManager barManager, WidgetCall widgetCall, bool iAmTheConferenceAdmin)
        {
            // This line avoids that .NET paints the areas which WE paint, with the Windows default background color,
            // before we have the possibility to paint. Doing so leads to flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            m_serverConnection = serverConnection;
            m_mainForm = mainWindow;
            m_barManager = barManager;
            m_widgetCall = widgetCall;
            m_iAmTheConferenceAdmin = iAmTheConferenceAdmin;
            InitializeComponent();

            AddVideoToolbarButtons();

            m_rtpStatTimer = new System.Threading.Timer(OnTimerGetRtpStats);
            m_videoRtpStatTimer = new System.Threading.Timer(OnTimerGetVideoRtpStats);
            m_triggerCallUrlActionTimer = new System.Threading.Timer(OnTimerTriggerCallUrlActionDelayed);

            // This line avoids that .NET paints the areas which WE paint, with the Windows default background color,
            // before we have the possibility to paint. Doing so leads to flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            ApplySkin();
            // This has to be set after ApplySkin() because the button positions are calculated there
            CalculateAvatarImage();

            // Set initial state
            bool bDontCare = false;
            // First conference update; it sets IsConferenceCall and, when the main call id
            // matches, IsOwnConferenceCall.
            UpdateConferenceCallState(conferenceCall, ref bDontCare);
        }

        /// <summary>
        /// Creates the hidden toolbar above the peer video with four equally sized buttons: two
        /// empty placeholders, one to move the video into its own window, and one to hide or show
        /// it.
        /// </summary>
        private void AddVideoToolbarButtons()
        {
            // Hidden until CalculateLayout reserves toolbar height for shown or hidden peer video.
            m_videoToolbarPanel.Visible = false;
            m_videoToolbarPanel.BackColor = m_formatCallButtonBar.BackColor;
            m_videoToolbarPanel.Height = UccSkinManager.UpScale(24, true);
            m_videoToolbarPanel.Width = Width;
            m_videoToolbarPanel.Location = new Point(0, 0);
            Controls.Add(m_videoToolbarPanel);

            // Only the height is final; CalculateVideoButtonWidth overwrites the widths from the
            // control width.
            Size buttonSize = UccSkinManager.UpScaleSize(29, 22, true);

            m_videoDummyButton1.Size = buttonSize;
            // One pixel wide background slice tiled across the button so any width fills
            // seamlessly.
            m_videoDummyButton1.BackgroundImage = UccSkinManager.RenderSvg("CallManager", "callm_button_normal.svg", UccSkinManager.UpScaleSize(1, 22, true), false);
            m_videoDummyButton1.BackgroundImageLayout = ImageLayout.Tile;
            m_videoDummyButton1.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));
            m_videoToolbarPanel.Controls.Add(m_videoDummyButton1);
            m_videoToolbarButtons.Add(m_videoDummyButton1);

            m_videoDummyButton2.Size = buttonSize;
            m_videoDummyButton2.BackgroundImage = UccSkinManager.RenderSvg("CallManager", "callm_button_normal.svg", UccSkinManager.UpScaleSize(1, 22, true), false);
            m_videoDummyButton2.BackgroundImageLayout = ImageLayout.Tile;
            m_videoDummyButton2.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));
            m_videoToolbarPanel.Controls.Add(m_videoDummyButton2);
            m_videoToolbarButtons.Add(m_videoDummyButton2);

            m_videoMaximizeButton.Size = buttonSize;
            m_videoMaximizeButton.BackgroundImage = UccSkinManager.RenderSvg("CallManager", "callm_button_normal.svg", UccSkinManager.UpScaleSize(1, 22, true), false);
            m_videoMaximizeButton.BackgroundImageLayout = ImageLayout.Tile;
            m_videoMaximizeButton.RegularImage = UccSkinManager.RenderSvg("CallManager", "callm_windowopen.svg", UccSkinManager.UpScaleSize(16, 16, true), Color.FromArgb(204, 204, 204), false);
            m_videoMaximizeButton.MouseOverImage = UccSkinManager.RenderSvg("CallManager", "callm_windowopen.svg", UccSkinManager.UpScaleSize(16, 16, true), Color.FromArgb(178, 178, 178), false);
            m_videoMaximizeButton.SizeMode = PictureBoxSizeMode.CenterImage;
            m_videoMaximizeButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));
            m_videoMaximizeButton.Click += OnVideoMaximizeButton_Click;
            m_videoMaximizeButton.TooltipText = UccUtils.GetString("TooltipCallManagerShowPeerVideoInOwnWindow");
            m_videoToolbarPanel.Controls.Add(m_videoMaximizeButton);
            m_videoToolbarButtons.Add(m_videoMaximizeButton);

            // Starts active because the default video mode is in the card; active images show
            // collapse, inactive images show expand.
            m_videoCloseButton.ButtonActive = true;
            m_videoCloseButton.Size = buttonSize;
            m_videoCloseButton.BackgroundImage = UccSkinManager.RenderSvg("CallManager", "callm_button_normal.svg", UccSkinManager.UpScaleSize(1, 22, true), false);
            m_videoCloseButton.BackgroundImageLayout = ImageLayout.Tile;
            m_videoCloseButton.RegularImage = UccSkinManager.RenderSvg("CallManager", "callm_expand_PeerVideo.svg", UccSkinManager.UpScaleSize(16, 16, true), Color.FromArgb(204, 204, 204), false);
            m_videoCloseButton.MouseOverImage = UccSkinManager.RenderSvg("CallManager", "callm_expand_PeerVideo.svg", UccSkinManager.UpScaleSize(16, 16, true), Color.FromArgb(178, 178, 178), false);
            m_videoCloseButton.ActiveImage = UccSkinManager.RenderSvg("CallManager", "callm_collapse_PeerVideo.svg", UccSkinManager.UpScaleSize(16, 16, true), Color.FromArgb(204, 204, 204), false);
            m_videoCloseButton.ActiveMouseOverImage = UccSkinManager.RenderSvg("CallManager", "callm_collapse_PeerVideo.svg", UccSkinManager.UpScaleSize(16, 16, true), Color.FromArgb(178, 178, 178), false);
            m_videoCloseButton.SizeMode = PictureBoxSizeMode.CenterImage;
            m_videoCloseButton.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left));
            m_videoCloseButton.Click += OnVideoCloseButton_Click;
            m_videoCloseButton.TooltipText = UccUtils.GetString("TooltipCallManagerHideOrShowPeerVideo");
            m_videoToolbarPanel.Controls.Add(m_videoCloseButton);
            m_videoToolbarButtons.Add(m_videoCloseButton);

            // Button widths depend on Width, so this runs once now and again whenever
            // CalculateLayout changes the size.
            CalculateVideoButtonWidth();
        }

        /// <summary>
        /// Spreads the toolbar buttons over the full width with a 2 unit gap. Each button gets
        /// (Width - 3 gaps) / 4 + 1, and the last takes whatever remains. If UpScale returns its
        /// argument unchanged and Width is 304: (304 - 6) / 4 + 1 = 75, so buttons start at x 0,
        /// 77, 154 and 231, and the last one is 304 - 231 = 73 wide.
        /// </summary>
        private void CalculateVideoButtonWidth()
        {
            m_videoToolbarPanel.Width = Width;

            int buttonWidth = (Width - 3 * UccSkinManager.UpScale(2, true)) / 4 + UccSkinManager.UpScale(1, true);
            Point nextLocation = UccSkinManager.UpScalePoint(0, 2);
            for (int i = 0; i < m_videoToolbarButtons.Count; i++)
            {
                PictBoxButton button = m_videoToolbarButtons[i];
                button.Location = nextLocation;
                if (i == m_videoToolbarButtons.Count - 1)
                {
                    // Last button ends exactly at the right edge, absorbing integer division
                    // rounding.
                    button.Width = Width - nextLocation.X;
                }
                else
                {
                    button.Width = buttonWidth;
                }
                nextLocation = new Point(nextLocation.X + button.Width + UccSkinManager.UpScale(2, true), nextLocation.Y);
            }
        }

        /// <summary>
        /// Moves the video into the main form's video panel unless it is already there.
        /// </summary>
        private void OnVideoMaximizeButton_Click(object sender, EventArgs e)
        {
            if (ShowingPeerVideoInOwnWindow) { return; }
            TearOffPeerVideoWindow(true);
        }

        private void OnVideoCloseButton_Click(object sender, EventArgs e)
        {
            // Toggle: in the card it hides the video; hidden or in its own window it brings it
            // back into the card.
            if (ShowingPeerVideoInCallEgg)
            {
                HidePeerVideoWindow(true);
            }
            else
            {
                MakePeerVideoWindowToChildOfCallEgg(true);
            }
        }

        /// <summary>
        /// Runs each time the control is loaded. It marks the control as usable again, registers
        /// drag and drop, starts video statistics polling and subscribes to remote control
        /// requests. The flags make repeated loads harmless.
        /// </summary>
        private void VisualCallEgg_Load(object sender, EventArgs e)
        {
            // This line avoids that .NET paints the areas which WE paint, with the Windows default background color,
            // before we have the possibility to paint. Doing so leads to flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            m_valid = true;
            m_widgetCall.InitializeDragDropChildControl(this, true);

            // Always getting peer RTP stats solves the following problem:
            // If one of the pair of RTP ports is not functional, e.g. peer is blocking traffic on them,
            // there is no trigger for GetRtpStats that leads to an error message. Calling it periodically solves this,
            // since 'last receive' PJSIP API function is periodically triggered.
            if (!m_videoRtpStatTimerRunning)
            {
                // First tick after 2 seconds, then every second, on a pool thread.
                m_videoRtpStatTimer.Change(2000, 1000);
                m_videoRtpStatTimerRunning = true;
            }

            if (!m_registeredRemoteControlEventHandler)
            {
                m_serverConnection.ChatClient.ReceivedRemoteControlRequestFromPeer += ChatClient_ReceivedRemoteControlRequestFromPeer;
                m_registeredRemoteControlEventHandler = true;
            }
        }

        /// <summary>
        /// Dispose() has not been called from UI thread, yet. This is because FormMain is also
        /// running in a any thread (not UI). 
        /// </summary>
        public new void Dispose()
        {
            // Tears the control down in dependency order. It unsubscribes, hands the video window
            // back, unregisters drag and drop, stops and disposes all pool timers, clears m_valid,
            // drops references, and destroys the handle. Being declared with new, it runs only
            // through a reference typed as VisualCallEgg; a call through a base type goes straight
            // to the base Dispose.
            if (m_registeredRemoteControlEventHandler)
            {
                m_serverConnection.ChatClient.ReceivedRemoteControlRequestFromPeer -= ChatClient_ReceivedRemoteControlRequestFromPeer;
                m_registeredRemoteControlEventHandler = false;
            }

            // When the video sits in the main form's panel, that panel owns it; otherwise the
            // window is still a child of this control and must be detached before our handle is
            // destroyed.
            if (m_peerVideoMode != CallEggPeerVideoMode.PeerVideoInOwnWindow && HasPeerVideo)
            {
                // Do not destroy it
                InteropUtils.SetParent(new IntPtr(m_lastCallEventParams.HWndPeerVideo), IntPtr.Zero);
            }

            // Make sure that our event handlers are not called any more
            m_widgetCall.UnInitializeDragDropChildControl(this, true);

            if (m_rtpStatTimerRunning)
            {
                // Infinite due time and period disarm the timer before it is disposed, so no new
                // tick starts.
                m_rtpStatTimer.Change(Timeout.Infinite, Timeout.Infinite);
                m_rtpStatTimerRunning = false;
            }

            if (m_videoRtpStatTimerRunning)
            {
                m_videoRtpStatTimer.Change(Timeout.Infinite, Timeout.Infinite);
                m_videoRtpStatTimerRunning = false;
            }

            if (m_triggerCallUrlActionTimerRunning)
            {
                m_triggerCallUrlActionTimer.Change(Timeout.Infinite, Timeout.Infinite);
                m_triggerCallUrlActionTimerRunning = false;
            }

            m_rtpStatTimer.Dispose();
            m_videoRtpStatTimer.Dispose();
            m_triggerCallUrlActionTimer.Dispose();

            // Timer callbacks and the image download path check m_valid; clearing it before the
            // references are nulled lets late callbacks bail out instead of touching released
            // objects.
            m_valid = false;
            timerRefresh.Stop();
            m_widgetCall = null;
            m_mainForm = null;
            m_barManager = null;
            m_serverConnection = null;

            // Destroys the native window explicitly before base.Dispose, so child windows that
            // were not detached go with it.
            DestroyHandle();

            base.Dispose();
        }


        // Prevents VisualCallEgg when placed above widget from flickering or having artifacts.
        protected override CreateParams CreateParams
        {
            get
            {
                // Called by WinForms whenever the handle is created; the modified copy only
                // affects this control's window styles.
                CreateParams cp = base.CreateParams;
                cp.Style &= ~0x02000000;  // Turn off WS_CLIPCHILDREN
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        #region +++ InterfaceWidget members

        /// <summary>
        /// Identifies this control as a call egg for the InterfaceWidget contract.
        /// </summary>
        public WidgetTypes WidgetType
        {
            get { return WidgetTypes.WidgetCallEgg; }
        }
        #endregion

        private bool HasPeerVideo
        {
            // All three must hold: a native video window exists, the call reports incoming video,
            // and the statistics timer saw video RTP packets recently. Losing any of them makes
            // the other video properties false as well.
            get { return m_lastCallEventParams.HWndPeerVideo != 0 && m_lastCallEventParams.IsReceivingVideo && m_receivingVideoRtpPackets; }
        }

        private bool ShowingPeerVideoInCallEgg
        {
            get { return HasPeerVideo && m_peerVideoMode == CallEggPeerVideoMode.PeerVideoInCallEgg; }
        }

        private bool ShowingPeerVideoInOwnWindow
        {
            get { return HasPeerVideo && m_peerVideoMode == CallEggPeerVideoMode.PeerVideoInOwnWindow; }
        }

        private bool HidingPeerVideo
        {
            get { return HasPeerVideo && m_peerVideoMode == CallEggPeerVideoMode.PeerVideoHidden; }
        }

        /// <summary>
        /// Called in UpdateCallState() as well as on user request
        /// </summary>
        private void MakePeerVideoWindowToChildOfCallEgg(bool calculateLayout)
        {
            // Records the in-card mode and active button state before checking for video, so the
            // choice sticks even when no video exists yet.
            m_peerVideoMode = CallEggPeerVideoMode.PeerVideoInCallEgg;
            m_videoCloseButton.ButtonActive = true;

            // Tells the remote control adapter that video is embedded; it is told so even when no
            // video window exists at this point.
            m_serverConnection.RemoteControlAdapter.SetVideoWindowMode(true);

            if (!HasPeerVideo)
            {
                return;
            }

            // After Dispose the handle must not be used, so a late call only keeps the mode.
            if (!m_valid)
            {
                return;
            }

            // Reparents the native video window into this control; its position inside the card is
            // set later by PositionAndResizeVideoWindowWithinCallEgg.
            InteropUtils.SetParent(new IntPtr(m_lastCallEventParams.HWndPeerVideo), this.Handle);

            // UpdateCallState passes false because it runs CalculateLayout itself afterwards when
            // video changed.
            if (!calculateLayout)
            {
                return;
            }

            CalculateLayout();
            // Lets the surrounding widget react to the card's changed height.
            m_widgetCall.OnVideoPanelAddedOrRemovedFromCallEgg();
        }

        private void PositionAndResizeVideoWindowWithinCallEgg()
        {
            // Places the native video window over m_rectDoorlineImage, so it must run after
            // CalculateLayout has computed that rectangle; CalculateLayout calls it at the right
            // point.
            m_logger.Trace("");
            if (!ShowingPeerVideoInCallEgg)
            {
                return;
            }

            int x = m_rectDoorlineImage.Location.X;
            int y = m_rectDoorlineImage.Location.Y;
            int w = m_rectDoorlineImage.Width;
            int h = m_rectDoorlineImage.Height;
            InteropUtils.SetWindowPos(new IntPtr(m_lastCallEventParams.HWndPeerVideo), IntPtr.Zero, x, y, w, h, false, false, false, true, false);
        }

        /// <summary>
        /// Hands the video window to the main form's separate panel together with its size and the
        /// peer's jabber id. Does nothing without video, so the mode stays unchanged in that case.
        /// </summary>
        private void TearOffPeerVideoWindow(bool calculateLayout)
        {
            if (!HasPeerVideo)
            {
                return;
            }
            m_videoCloseButton.ButtonActive = true;
            m_peerVideoMode = CallEggPeerVideoMode.PeerVideoInOwnWindow;

            m_serverConnection.RemoteControlAdapter.SetVideoWindowMode(false);

            // From here the main form's video panel owns the window; closing that panel calls
            // OnVideoPanelClosed, which brings the video back into the card.
            m_mainForm.ShowVideoCallPanel(m_lastCallEventParams.HWndPeerVideo, m_lastCallEventParams.PeerVideoWidth, m_lastCallEventParams.PeerVideoHeight, m_lastCallEventParams.PeerJabberId);
            if (!calculateLayout)
            {
                return;
            }

            CalculateLayout();
            m_widgetCall.OnVideoPanelAddedOrRemovedFromCallEgg();
        }

        /// <summary>
        /// Detaches the video window and hides it, while the toolbar stays visible so the user can
        /// bring the video back. The inactive button state switches the close button to its expand
        /// images.
        /// </summary>
        private void HidePeerVideoWindow(bool calculateLayout)
        {
            if (!HasPeerVideo)
            {
                return;
            }

            // In hidden mode CalculateLayout still reserves toolbar height but no media height.
            m_peerVideoMode = CallEggPeerVideoMode.PeerVideoHidden;
            m_videoCloseButton.ButtonActive = false;

            m_serverConnection.RemoteControlAdapter.SetVideoWindowMode(true);

            IntPtr ptrHWndPeerVideo = new IntPtr(m_lastCallEventParams.HWndPeerVideo);
            InteropUtils.SetParent(ptrHWndPeerVideo, IntPtr.Zero);
            InteropUtils.SetWindowPos(ptrHWndPeerVideo, IntPtr.Zero, 0, 0, 0, 0, true, true, true, false, false);  // Hide window

            if (!calculateLayout)
            {
                return;
            }

            CalculateLayout();
            m_widgetCall.OnVideoPanelAddedOrRemovedFromCallEgg();
        }

        /// <summary>
        /// Callback from the main form when its separate video panel closes; the video returns to
        /// the card with a full layout pass.
        /// </summary>
        internal void OnVideoPanelClosed()
        {
            MakePeerVideoWindowToChildOfCallEgg(true);
        }

        public void CalculateLayout()
        {
            // Calculate and set size according to image
            int widthDiff = Width - UccSkinManager.UpScale(304, true);
            // Layout is designed for a 304 wide card; widthDiff spreads any extra width to the
            // separator and the picture frame. At Width 354 it is 50, so the separator becomes 200
            // (or 173 when short) scaled units.
            m_widthSeparatorLine = (m_shortSeparatorLine ? UccSkinManager.UpScale(123, true) : UccSkinManager.UpScale(150, true)) + widthDiff;

            int minimumBorderDistance1 = UccSkinManager.UpScale(3, true);
            int heightDoorVideoPicture = 0;
            int widthDoorVideoPictureFrame = UccSkinManager.UpScale(240, true) + widthDiff;
            int heightDoorVideoPictureFrame = UccSkinManager.UpScale(176, true);
            int heightDoorVideoPicutreMedia = heightDoorVideoPictureFrame - minimumBorderDistance1;
            int widthDoorVideoPicutreMedia = widthDoorVideoPictureFrame - 2 * minimumBorderDistance1;
            if (ShowingPeerVideoInCallEgg)
            {
                // Zero dimensions would divide by zero and give no aspect ratio, so then the
                // default frame height is kept.
                if (m_lastCallEventParams.PeerVideoWidth != 0 && m_lastCallEventParams.PeerVideoHeight != 0)
                {
                    heightDoorVideoPicture = m_videoToolbarPanel.Height;
                    // Keeps the peer's aspect ratio at the available width. For a 304 wide card
                    // the media width is 240 - 6 = 234; a 640x480 video gives 234 * 480 / 640 =
                    // 175 (integer division). The frame is then 175 + 3 border + 24 toolbar = 202
                    // high.
                    heightDoorVideoPicutreMedia = (widthDoorVideoPicutreMedia * m_lastCallEventParams.PeerVideoHeight) / m_lastCallEventParams.PeerVideoWidth;
                    heightDoorVideoPictureFrame = heightDoorVideoPicutreMedia + minimumBorderDistance1 + heightDoorVideoPicture;
                }
            }
            else if (HidingPeerVideo && m_lastCallEventParams.PeerVideoWidth != 0 && m_lastCallEventParams.PeerVideoHeight != 0)
            {
                // Hidden video keeps only the toolbar strip: frame height 0 + 3 + 24 = 27 scaled
                // units.
                heightDoorVideoPicture = m_videoToolbarPanel.Height;
                heightDoorVideoPicutreMedia = 0;
                heightDoorVideoPictureFrame = heightDoorVideoPicutreMedia + minimumBorderDistance1 + heightDoorVideoPicture;
            }
            m_videoToolbarPanel.Visible = heightDoorVideoPicture != 0;

            Size newSize;
            // Doorline picture alone uses the default frame of 176; the 74 unit egg always sits
            // below the frame. With the 202 video frame above, the card becomes 276 high and the
            // egg starts at y 202.
            if (m_hasDoorlineImage || ShowingPeerVideoInCallEgg || HidingPeerVideo)
            {
                newSize = new Size(Width, UccSkinManager.UpScale(74, true) + heightDoorVideoPictureFrame);
                m_verticalOffsetEgg = heightDoorVideoPictureFrame;
            }
            else
            {
                newSize = new Size(Width, UccSkinManager.UpScale(74, true));
                m_verticalOffsetEgg = 0;
            }

            // Resizing only on an actual change avoids needless layout and resize events from the
            // parent.
            if (!newSize.Equals(Size))
            {
                Size = newSize;
                CalculateVideoButtonWidth();
            }

            // Prepare drawing rectangles
            m_rectDoorlineImageFrame = new Rectangle(UccSkinManager.UpScale(32, true), 0, widthDoorVideoPictureFrame, heightDoorVideoPictureFrame);
            // Media area sits 3 units inside the frame on the left, right and top, and below the
            // toolbar when one is shown.
            m_rectDoorlineImage = new Rectangle(UccSkinManager.UpScale(32, true) + minimumBorderDistance1, minimumBorderDistance1 + heightDoorVideoPicture, widthDoorVideoPicutreMedia, heightDoorVideoPicutreMedia);

            if (ShowingPeerVideoInCallEgg)
            {
                // Video window follows the freshly computed media rectangle.
                PositionAndResizeVideoWindowWithinCallEgg();
            }

            // Every text and icon position below adds m_verticalOffsetEgg, so the egg content
            // moves down together with any picture above it.
            m_offsetSeparatorLine = new Point(UccSkinManager.UpScale(79, true), m_verticalOffsetEgg + UccSkinManager.UpScale(50, true));
            // Doorline calls draw no peer number, so the name moves down from 10 to 27 into the
            // free space. Text width is the separator length minus the 2 unit offset between
            // separator start (79) and text start (77).
            m_rectPeerName = new RectangleF(UccSkinManager.UpScale(77, true), m_verticalOffsetEgg + (m_isDoorlineCall ? UccSkinManager.UpScale(27, true) : UccSkinManager.UpScale(10, true)), m_widthSeparatorLine - (m_offsetSeparatorLine.X - UccSkinManager.UpScale(77, true)), UccSkinManager.UpScale(20, true));
            m_rectPeerNumber = new RectangleF(UccSkinManager.UpScale(77, true), m_verticalOffsetEgg + UccSkinManager.UpScale(28, true), m_widthSeparatorLine - (m_offsetSeparatorLine.X - UccSkinManager.UpScale(77, true)), UccSkinManager.UpScale(12, true));
            m_rectCallForwardedIcon = new Rectangle(UccSkinManager.UpScale(77, true), m_verticalOffsetEgg + UccSkinManager.UpScale(53, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));
            m_rectIconSelfMute = new Rectangle(UccSkinManager.UpScale(77, true), m_verticalOffsetEgg + UccSkinManager.UpScale(53, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));

            // Status icons are 16 wide at an 18 unit pitch. With both shown, mute stays at 77, the
            // forward icon moves to 95 and the own texts start at 77 + 36 = 113; with one shown
            // they start at 95.
            int xOffset = 0;
            if (m_showSelfMute && m_showCallForwarder)
            {
                xOffset = UccSkinManager.UpScale(36, true);
                m_rectCallForwardedIcon.Offset(UccSkinManager.UpScale(18, true), 0);
            }
            else if (m_showSelfMute || m_showCallForwarder)
            {
                xOffset = UccSkinManager.UpScale(18, true);
            }
            try
            {
                // Measures the own number so the own name can start right after it; a throwaway
                // DevExpress graphics object is borrowed for measuring and released in finally.
                SizeF sizeNumber = DevExpress.Utils.Drawing.GraphicsInfo.Default.AddGraphics(null).MeasureString(m_ownOrForwarderNumber, m_fontOwnOrForwarderName, m_widthSeparatorLine, m_drawStringFormat);
                m_rectOwnOrForwarderNumber = new RectangleF(UccSkinManager.UpScale(77, true) + xOffset, m_verticalOffsetEgg + UccSkinManager.UpScale(53, true), sizeNumber.Width + UccSkinManager.UpScale(5, true), UccSkinManager.UpScale(12, true));

                // Prevent intersecting rectangles
                PointF xyName = new PointF(m_rectOwnOrForwarderNumber.X + m_rectOwnOrForwarderNumber.Width, m_rectOwnOrForwarderNumber.Y);
                // Name fills from the end of the number to the end of the separator line, so the
                // two rectangles never overlap and ellipsis trimming cuts the name, not the
                // number.
                SizeF sizeName = new SizeF(m_offsetSeparatorLine.X + m_widthSeparatorLine - xyName.X, m_rectOwnOrForwarderNumber.Height);
                m_rectOwnOrForwarderName = new RectangleF(xyName, sizeName);

                // Own conference icons form two rows: y 30 holds self, speakers, microphone and
                // want-to-speak at x 76, 102, 129, 156; y 50 holds the admin "all" icons in the
                // first three columns.
                m_rectConfIconSelf = new Rectangle(UccSkinManager.UpScale(76, true), m_verticalOffsetEgg + UccSkinManager.UpScale(30, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));
                m_rectConfIconSelfSpeakers = new Rectangle(UccSkinManager.UpScale(102, true), m_verticalOffsetEgg + UccSkinManager.UpScale(30, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));
                m_rectConfIconSelfMicrophone = new Rectangle(UccSkinManager.UpScale(129, true), m_verticalOffsetEgg + UccSkinManager.UpScale(30, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));
                m_rectConfIconSelfWantToSpeak = new Rectangle(UccSkinManager.UpScale(156, true), m_verticalOffsetEgg + UccSkinManager.UpScale(30, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));

                m_rectConfIconAll = new Rectangle(UccSkinManager.UpScale(76, true), m_verticalOffsetEgg + UccSkinManager.UpScale(50, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));
                m_rectConfIconAllSpeakers = new Rectangle(UccSkinManager.UpScale(102, true), m_verticalOffsetEgg + UccSkinManager.UpScale(50, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));
                m_rectConfIconAllMicrophone = new Rectangle(UccSkinManager.UpScale(129, true), m_verticalOffsetEgg + UccSkinManager.UpScale(50, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));

                // Participant cards use one row at y 50: speakers, microphone and chat at x 79,
                // 108, 134.
                m_rectConfIconPeerSpeakers = new Rectangle(UccSkinManager.UpScale(79, true), m_verticalOffsetEgg + UccSkinManager.UpScale(50, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));
                m_rectConfIconPeerMicrophone = new Rectangle(UccSkinManager.UpScale(108, true), m_verticalOffsetEgg + UccSkinManager.UpScale(50, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));
                m_rectConfIconPeerChat = new Rectangle(UccSkinManager.UpScale(134, true), m_verticalOffsetEgg + UccSkinManager.UpScale(50, true), UccSkinManager.UpScale(16, true), UccSkinManager.UpScale(16, true));
            }
            catch (System.Exception ex)
            {
                // Measuring failed; the rectangles keep their previous values and the paint still
                // happens below.
                m_logger.ErrorException("", ex);
            }
            finally
            {
                // Must be paired with AddGraphics above, including when measuring threw.
                DevExpress.Utils.Drawing.GraphicsInfo.Default.ReleaseGraphics();
            }

            TriggerRePaint();
        }

        public void ApplySkin()
        {
            // Card paints everything itself from the cached bitmap, so skin backgrounds and images
            // on the control are switched off.
            Appearance.Options.UseBackColor = false;
            BackgroundImage = null;
            BackColor = Color.Transparent;

            #region +++ Get skin related values
            m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");
            m_formatOwnOrForwarderName = UccSkinManager.GetFormat("CallManager", "OwnName");
            m_formatOwnOrForwarderNumber = UccSkinManager.GetFormat("CallManager", "OwnNumber");
            m_formatPeerName = UccSkinManager.GetFormat("CallManager", "PeerName");
            m_formatPeerNumber = UccSkinManager.GetFormat("CallManager", "PeerNumber");
            m_formatCallControl = UccSkinManager.GetFormat("CallManager", "CallControl");
            m_formatCallEgg = UccSkinManager.GetFormat("CallManager", "CallEgg");
            m_formatCallButtonBar = UccSkinManager.GetFormat("CallManager", "CallButtonBar");

            // Fonts are recreated from the current skin on every call; the previous Font objects
            // are just replaced.
            m_fontPeerName = new Font(m_formatPeerName.Font, m_formatPeerName.FontSize, m_formatPeerName.Style, m_formatPeerName.FontUnit);
            m_fontPeerNumber = new Font(m_formatPeerNumber.Font, m_formatPeerNumber.FontSize, m_formatPeerNumber.Style, m_formatPeerNumber.FontUnit);
            m_fontOwnOrForwarderNumber = new Font(m_formatOwnOrForwarderNumber.Font, m_formatOwnOrForwarderNumber.FontSize, m_formatOwnOrForwarderNumber.Style, m_formatOwnOrForwarderNumber.FontUnit);
            m_fontOwnOrForwarderName = new Font(m_formatOwnOrForwarderName.Font, m_formatOwnOrForwarderName.FontSize, m_formatOwnOrForwarderName.Style, m_formatOwnOrForwarderName.FontUnit);
            m_colorPeerName = m_formatPeerName.ForeColor;
            m_colorPeerNumber = m_formatPeerNumber.ForeColor;
            m_colorOwnOrForwarderNumber = m_formatOwnOrForwarderNumber.ForeColor;
            m_colorOwnOrForwarderName = m_formatOwnOrForwarderName.ForeColor;
            m_colorPeerNameDisabled = m_formatPeerName.DisabledColor;
            m_colorPeerNumberDisabled = m_formatPeerNumber.DisabledColor;
            m_colorOwnOrForwarderNumberDisabled = m_formatOwnOrForwarderNumber.DisabledColor;
            m_colorOwnOrForwarderNameDisabled = m_formatOwnOrForwarderName.DisabledColor;

            UccSkinFormat formatSeparatorLine = UccSkinManager.GetFormat("CallManager", "CallEggSeparatorLine");
            m_colorSeparatorLine = formatSeparatorLine.ForeColor;
            m_colorSeparatorLineDisabled = formatSeparatorLine.DisabledColor;

            UccSkinFormat formatIconMouseOverColor = UccSkinManager.GetFormat("CallManager", "MicroSpeakersIconMouseOver");
            m_colorIconMicroSpeakersMouseOver = formatIconMouseOverColor.ForeColor;

            UccSkinFormat formatMouseOverColorHookOff = UccSkinManager.GetFormat("CallManager", "HookOverlayHookOff");
            m_mouseOverColorHookOff = formatMouseOverColorHookOff.HighLightColor;

            UccSkinFormat formatMouseOverColorHookOn = UccSkinManager.GetFormat("CallManager", "HookOverlayHookOn");
            m_mouseOverColorHookOn = formatMouseOverColorHookOn.HighLightColor;

            UccSkinFormat formatIconSeparatorOwnConfCall = UccSkinManager.GetFormat("CallManager", "ConferenceOwnCallIconSeparator");
            m_colorIconSeparatorOwnConfCall = formatIconSeparatorOwnConfCall.ForeColor;

            UccSkinFormat formatIconSeparatorPeerConfCall = UccSkinManager.GetFormat("CallManager", "ConferencePeerCallIconSeparator");
            m_colorIconSeparatorPeerConfCall = formatIconSeparatorPeerConfCall.ForeColor;

            // Brushes and pens come from the skin manager by color.
            m_brushOwnOrForwarderName = UccSkinManager.GetSolidColorBrush(m_colorOwnOrForwarderName);
            m_brushOwnOrForwarderNumber = UccSkinManager.GetSolidColorBrush(m_colorOwnOrForwarderNumber);
            m_brushPeerName = UccSkinManager.GetSolidColorBrush(m_colorPeerName);
            m_brushPeerNumber = UccSkinManager.GetSolidColorBrush(m_colorPeerNumber);

            m_brushOwnOrForwarderNameDisabled = UccSkinManager.GetSolidColorBrush(m_colorOwnOrForwarderNameDisabled);
            m_brushOwnOrForwarderNumberDisabled = UccSkinManager.GetSolidColorBrush(m_colorOwnOrForwarderNumberDisabled);
            m_brushPeerNameDisabled = UccSkinManager.GetSolidColorBrush(m_colorPeerNameDisabled);
            m_brushPeerNumberDisabled = UccSkinManager.GetSolidColorBrush(m_colorPeerNumberDisabled);

            m_penSeparatorLine = UccSkinManager.GetSolidColorPen(m_colorSeparatorLine);
            m_penSeparatorLineDisabled = UccSkinManager.GetSolidColorPen(m_colorSeparatorLineDisabled);
            m_penIconSeparatorOwnConfCall = UccSkinManager.GetSolidColorPen(m_colorIconSeparatorOwnConfCall);
            m_penIconSeparatorPeerConfCall = UccSkinManager.GetSolidColorPen(m_colorIconSeparatorPeerConfCall);

            // NoWrap with ellipsis trimming keeps every text on one line inside its rectangle.
            m_drawStringFormat = new StringFormat(StringFormatFlags.NoWrap);
            m_drawStringFormat.Trimming = StringTrimming.EllipsisCharacter;
            #endregion

            m_callEggBackgroundLeft = UccSkinManager.RenderSvg("CallManager", "callm_egg_bg__left.svg", UccSkinManager.UpScaleSize(37, 74, true), false);
            m_callEggBackgroundRight = UccSkinManager.RenderSvg("CallManager", "callm_egg_bg__right.svg", UccSkinManager.UpScaleSize(37, 74, true), false);
            m_dummyAvatar = UccSkinManager.RenderSvg("CallManager", "call_egg_dummy_avatar.svg", UccSkinManager.UpScaleSize(54, 54, true), false);
            m_avatarPausedOverlay = UccSkinManager.RenderSvg("CallManager", "callm_paused_overlay.svg", UccSkinManager.UpScaleSize(54, 54, true), false);

            Size sizeConfIcon = UccSkinManager.UpScaleSize(16, 16, true);
            UccSkinFormat formatSelfSpeakerAndMicrophone = UccSkinManager.GetFormat("CallManager", "SelfSpeakerAndMicrophone");
            m_confIconSelf = UccSkinManager.RenderSvg("CallManagerConference", "icon_conference_myself.svg", sizeConfIcon, UccColors.UccControlBackgroundColorEditable, false);
            m_confIconAll = UccSkinManager.RenderSvg("CallManagerConference", "icon_conference_all.svg", sizeConfIcon, UccColors.UccControlBackgroundColorEditable, false);

            // Off variants are the on icon with a gray overlay on top, so both share size and
            // coloring.
            Bitmap muteNotificationOverlay = UccSkinManager.RenderSvg("CallManagerConference", "icon_conference_mic_speak_off_overlay.svg", sizeConfIcon, UccColors.Gray, false);
            m_confIconSelfSpeakersOn = UccSkinManager.RenderSvg("CallManagerConference", "icon_conference_speaker.svg", sizeConfIcon, formatSelfSpeakerAndMicrophone.ForeColor, false);
            m_confIconSelfSpeakersOff = ImageUtils.AddOverlay(m_confIconSelfSpeakersOn, muteNotificationOverlay, new Point(0, 0));

            m_confIconSelfMicrophoneOn = UccSkinManager.RenderSvg("CallManagerConference", "icon_conference_microphone.svg", sizeConfIcon, formatSelfSpeakerAndMicrophone.ForeColor, false);
            m_confIconSelfMicrophoneOff = ImageUtils.AddOverlay(m_confIconSelfMicrophoneOn, muteNotificationOverlay, new Point(0, 0));

            m_confIconSelfWantToSpeak = UccSkinManager.RenderSvg("CallManagerConference", "icon_redewunsch.svg", sizeConfIcon, formatSelfSpeakerAndMicrophone.ForeColor, false);
            // Reset here; CalculateMicroAndSpeakerIcons decides whether it is shown.
            m_confIconSelfWantToSpeakToShow = null;

            UccSkinFormat formatPeerSpeakerAndMicrophone = UccSkinManager.GetFormat("CallManager", "PeerSpeakerAndMicrophone");
            Bitmap muteNotificationOverlayPeer = UccSkinManager.RenderSvg("CallManagerConference", "icon_conference_mic_speak_off_overlay.svg", sizeConfIcon, UccColors.Gray, false);
            m_confIconPeerSpeakersOn = UccSkinManager.RenderSvg("CallManagerConference", "icon_conference_speaker.svg", sizeConfIcon, formatPeerSpeakerAndMicrophone.ForeColor, false);
            m_confIconPeerSpeakersOff = ImageUtils.AddOverlay(m_confIconPeerSpeakersOn, muteNotificationOverlayPeer, new Point(0, 0));

            m_confIconPeerMicrophoneOn = UccSkinManager.RenderSvg("CallManagerConference", "icon_conference_microphone.svg", sizeConfIcon, formatPeerSpeakerAndMicrophone.ForeColor, false);
            m_confIconPeerMicrophoneOff = ImageUtils.AddOverlay(m_confIconPeerMicrophoneOn, muteNotificationOverlayPeer, new Point(0, 0));

            m_confIconPeerChat = UccSkinManager.RenderSvg("Common", "icon_chat.svg", sizeConfIcon, formatPeerSpeakerAndMicrophone.ForeColor, false);
            m_iconConferenceChat = UccSkinManager.RenderSvg("Common", "icon_chat.svg", sizeConfIcon, formatPeerSpeakerAndMicrophone.ForeColor, false);

            // Currently drawn icons are reset to their on variants; they reflect the real mute and
            // listen state only once CalculateMicroAndSpeakerIcons runs again.
            m_confIconSelfSpeakers = m_confIconSelfSpeakersOn;
            m_confIconSelfMicrophone = m_confIconSelfMicrophoneOn;
            m_confIconAllSpeakers = m_confIconSelfSpeakersOn;
            m_confIconAllMicrophone = m_confIconSelfMicrophoneOn;
            m_confIconPeerSpeakers = m_confIconPeerSpeakersOn;
            m_confIconPeerMicrophone = m_confIconPeerMicrophoneOn;

            // Plain calls reuse the peer microphone icon as the self-mute indicator.
            m_iconSelfMute = m_confIconPeerMicrophoneOn;

            m_iconCallTransferred = UccSkinManager.RenderSvg("CallManager", "callm_icon_transfer.svg", sizeConfIcon, UccColors.UccFillColorSelected, false);
            m_iconCallBlindTransferred = UccSkinManager.RenderSvg("CallManager", "callm_icon_btransfer.svg", sizeConfIcon, UccColors.UccFillColorSelected, false);
            m_iconCallRedirected = UccSkinManager.RenderSvg("CallManager", "callm_icon_redirect.svg", sizeConfIcon, UccColors.UccFillColorSelected, false);

            m_callbuttonSocketPair = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_socket_pair.svg", UccSkinManager.UpScaleSize(82, 52, true), false);
            m_callbuttonGreenBigPressed = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_green_big_pressed.svg", UccSkinManager.UpScaleSize(48, 48, true), false);
            m_callbuttonGreenBigMo = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_green_big_mo.svg", UccSkinManager.UpScaleSize(48, 48, true), false);
            m_callbuttonGreenBig = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_green_big.svg", UccSkinManager.UpScaleSize(48, 48, true), false);
            m_callbuttonRedSmallPressed = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_red_small_pressed.svg", UccSkinManager.UpScaleSize(26, 26, true), false);
            m_callbuttonRedSmallMo = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_red_small_mo.svg", UccSkinManager.UpScaleSize(26, 26, true), false);
            m_callbuttonRedSmall = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_red_small.svg", UccSkinManager.UpScaleSize(26, 26, true), false);

            m_doorlineOpenDoor = UccSkinManager.RenderSvg("CallManager", "doorline_open_door.svg", UccSkinManager.UpScaleSize(32, 32, true), false);
            // Hover variants are recolored copies of the normal bitmap in the skin's hook
            // highlight color.
            m_doorlineOpenDoorMouseOver = ImageUtils.RecolorBitmap(m_doorlineOpenDoor, m_mouseOverColorHookOff);

            m_callbuttonConnectBig = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_connect_big.svg", UccSkinManager.UpScaleSize(32, 32, true), false);
            m_callbuttonConnectBigMouseOver = ImageUtils.RecolorBitmap(m_callbuttonConnectBig, m_mouseOverColorHookOff);
            // Falls back to the normal image when recoloring returns null, so the hover state
            // never draws a null image.
            if (m_callbuttonConnectBigMouseOver == null) { m_callbuttonConnectBigMouseOver = m_callbuttonConnectBig; }
            m_callbuttonDisconnectSmall = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_disconnect_small.svg", UccSkinManager.UpScaleSize(16, 16, true), false);
            m_callbuttonDisconnectSmallMouseOver = ImageUtils.RecolorBitmap(m_callbuttonDisconnectSmall, m_mouseOverColorHookOn);
            if (m_callbuttonDisconnectSmallMouseOver == null) { m_callbuttonDisconnectSmallMouseOver = m_callbuttonDisconnectSmall; }

            m_callbuttonSocketSingle = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_socket_single.svg", UccSkinManager.UpScaleSize(54, 54, true), false);
            m_callbuttonRedBigPressed = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_red_big_pressed.svg", UccSkinManager.UpScaleSize(48, 48, true), false);
            m_callbuttonRedBigMo = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_red_big_mo.svg", UccSkinManager.UpScaleSize(48, 48, true), false);
            m_callbuttonRedBig = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_red_big.svg", UccSkinManager.UpScaleSize(48, 48, true), false);

            m_butExitConference = UccSkinManager.RenderSvg("CallManagerConference", "but_exit_conference.svg", UccSkinManager.UpScaleSize(32, 32, true), false);
            m_butExitConferenceMouseOver = ImageUtils.RecolorBitmap(m_butExitConference, m_mouseOverColorHookOn);
            if (m_butExitConferenceMouseOver == null) { m_butExitConferenceMouseOver = m_butExitConference; }

            m_butAddToConference = UccSkinManager.RenderSvg("CallManagerConference", "but_add2conference.svg", UccSkinManager.UpScaleSize(32, 32, true), false);
            m_butAddToConferenceMouseOver = ImageUtils.RecolorBitmap(m_butAddToConference, m_mouseOverColorHookOff);
            if (m_butAddToConferenceMouseOver == null) { m_butAddToConferenceMouseOver = m_butAddToConference; }

            m_callbuttonDisconnectBig = UccSkinManager.RenderSvg("CallManager", "callm_callbutton_disconnect_big.svg", UccSkinManager.UpScaleSize(32, 32, true), false);
            m_callbuttonDisconnectBigMouseOver = ImageUtils.RecolorBitmap(m_callbuttonDisconnectBig, m_mouseOverColorHookOn);
            if (m_callbuttonDisconnectBigMouseOver == null) { m_callbuttonDisconnectBigMouseOver = m_callbuttonDisconnectBig; }

            // Egg bubble in three parts per state: 68 unit head and tail, and a 2 unit body slice
            // that DrawIntoCachedBitmap tiles between them.
            m_callEggIncHead = UccSkinManager.RenderSvg("CallManager", "call_egg_inc__head.svg", UccSkinManager.UpScaleSize(68, 68, true), false);
            m_callEggIncBody = UccSkinManager.RenderSvg("CallManager", "call_egg_inc__body.svg", UccSkinManager.UpScaleSize(2, 68, true), false);
            m_callEggIncTail = UccSkinManager.RenderSvg("CallManager", "call_egg_inc__tail.svg", UccSkinManager.UpScaleSize(68, 68, true), false);

            m_callEggActiveHead = UccSkinManager.RenderSvg("CallManager", "call_egg_active__head.svg", UccSkinManager.UpScaleSize(68, 68, true), false);
            m_callEggActiveBody = UccSkinManager.RenderSvg("CallManager", "call_egg_active__body.svg", UccSkinManager.UpScaleSize(2, 68, true), false);
            m_callEggActiveTail = UccSkinManager.RenderSvg("CallManager", "call_egg_active__tail.svg", UccSkinManager.UpScaleSize(68, 68, true), false);

            m_callEggPassiveHead = UccSkinManager.RenderSvg("CallManager", "call_egg_passive__head.svg", UccSkinManager.UpScaleSize(68, 68, true), false);
            m_callEggPassiveBody = UccSkinManager.RenderSvg("CallManager", "call_egg_passive__body.svg", UccSkinManager.UpScaleSize(2, 68, true), false);
            m_callEggPassiveTail = UccSkinManager.RenderSvg("CallManager", "call_egg_passive__tail.svg", UccSkinManager.UpScaleSize(68, 68, true), false);

            m_videoToolbarPanel.BackColor = m_formatCallButtonBar.BackColor;

            TriggerRePaint();
        }

        internal void UpdateCallId(string oldCallId, string newCallId)
        {
            // Only the stored id changes, with no repaint; later server commands, statistics and
            // the conference ownership check use the new id.
            m_lastCallEventParams.UciCallId = newCallId;
        }

        /// <summary>
        /// Called from VisualCallManager at any time, may not originate on UI-thread.
        /// </summary>
        /// <param name="callEventParams"></param>
        public void UpdateCallState(UccCall callEventParams, ref bool combinedCallStateChanged)
        {
            // All change flags are computed against the previous parameters before
            // m_lastCallEventParams is overwritten below. Any later comparison with the old values
            // would see the new ones.
            bool callStateChanged = callEventParams.CallState != m_lastCallEventParams.CallState;
            bool needsRepaint = callStateChanged;
            bool differentMicroSpeakersState = callEventParams.IsSipCallMuted != m_lastCallEventParams.IsSipCallMuted;
            // Local phone state and reason affect the ringing detection in
            // CalculateCallStateVisualization, so a change there needs a repaint.
            bool relatedSipCallStateChanged = callEventParams.PjSuaCallState != m_lastCallEventParams.PjSuaCallState || callEventParams.PjSuaCallReason != m_lastCallEventParams.PjSuaCallReason;

            if (callStateChanged)
            {
                m_logger.Info("New UCI call state: {0}", callEventParams.CallState);
                // Reports the change to the caller, which can aggregate across several cards.
                combinedCallStateChanged = true;
            }

            if (m_lastCallEventParams.HasLocalSipPhoneCall != callEventParams.HasLocalSipPhoneCall)
            {
                m_logger.Info("Ringing on local sip phone changed: {0}", callEventParams.HasLocalSipPhoneCall);
                needsRepaint = true;
            }

            if (relatedSipCallStateChanged)
            {
                m_logger.Info(String.Format("Related SIP call state changed: State {0}, reason {1}", callEventParams.PjSuaCallState, callEventParams.PjSuaCallReason));
                needsRepaint = true;
            }

            if (m_lastCallEventParams.CanAcceptSwitchPhone != callEventParams.CanAcceptSwitchPhone)
            {
                m_logger.Info("Related 'call2go' status changed. Can accept switch phone call: {0}", callEventParams.CanAcceptSwitchPhone);
                needsRepaint = true;
            }

            if (m_lastCallEventParams.HasLocalSipPhoneCall != callEventParams.HasLocalSipPhoneCall)
            {
                m_logger.Info("Has local sip call (changed): {0}", callEventParams.HasLocalSipPhoneCall);
                needsRepaint = true;
            }

            bool differentDoorline = callEventParams.DoorlineDtmfCode != m_lastCallEventParams.DoorlineDtmfCode || callEventParams.DoorlineCamUrl != m_lastCallEventParams.DoorlineCamUrl;
            // Any change of the video window, its direction, capture device or size, or of packet
            // arrival seen by the statistics timer, triggers new video placement and layout.
            bool createOrUpdatePeerVideo = callEventParams.HWndPeerVideo != m_lastCallEventParams.HWndPeerVideo ||
                callEventParams.IsReceivingVideo != m_lastCallEventParams.IsReceivingVideo ||
                callEventParams.IsTransmittingVideo != m_lastCallEventParams.IsTransmittingVideo ||
                callEventParams.VideoCaptureDevice != m_lastCallEventParams.VideoCaptureDevice ||
                callEventParams.PeerVideoWidth != m_lastCallEventParams.PeerVideoWidth ||
                callEventParams.PeerVideoHeight != m_lastCallEventParams.PeerVideoHeight ||
                m_receivingVideoRtpPacketsChanged;

            // Flag has been consumed into createOrUpdatePeerVideo and is reset so it fires only
            // once.
            m_receivingVideoRtpPacketsChanged = false;

            // Old avatar sources are saved because the assignment below replaces them; they decide
            // whether the avatar must be reloaded.
            string lastAvatarHash = m_lastCallEventParams.AvatarHash;
            string lastResolvedPeerImagePath = m_lastCallEventParams.ResolvedPeerImagePath;
            m_lastCallEventParams = callEventParams;

            // URL actions run once per state change: connected calls go through the 1.5 second
            // delay, every other state cancels a pending delayed action and triggers at once.
            if (m_isFirstUpdate || callStateChanged)
            {
                switch (callEventParams.CallState)
                {
                    case UccCallState.CallStateConnected:
                        // The call connected event is sent by CHG before RTP is actually flowing.
                        // Hence we delay URL actions, if any
                        TriggerCallUrlActionDelayed();
                        break;
                    default:
                        if (m_triggerCallUrlActionTimerRunning)
                        {
                            m_triggerCallUrlActionTimer.Change(Timeout.Infinite, Timeout.Infinite);
                            m_triggerCallUrlActionTimerRunning = false;
                        }

                        TriggerCallUrlAction();
                        break;
                }
            }
            m_isFirstUpdate = false;

            // Derived flags used by layout, drawing and hook logic; an empty DTMF code means no
            // doorline call, an empty camera URL means no picture.
            m_isDoorlineCall = !String.IsNullOrEmpty(m_lastCallEventParams.DoorlineDtmfCode);
            m_hasDoorlineImage = !String.IsNullOrEmpty(m_lastCallEventParams.DoorlineCamUrl);

            if (createOrUpdatePeerVideo)
            {
                // Video is placed again in the current mode with layout postponed, because the
                // layout pass below runs anyway when createOrUpdatePeerVideo is set.
                if (HasPeerVideo)
                {
                    if (ShowingPeerVideoInCallEgg)
                    {
                        MakePeerVideoWindowToChildOfCallEgg(false);
                    }
                    else if (ShowingPeerVideoInOwnWindow)
                    {
                        TearOffPeerVideoWindow(false);
                    }
                }
                else if (m_peerVideoMode == CallEggPeerVideoMode.PeerVideoInOwnWindow)
                {
                    // Close video panel (if active)
                    m_mainForm.CloseVideoCallPanel();
                }
            }

            // Decide whether it is a conference call
            if (!String.IsNullOrEmpty(m_lastCallEventParams.ConferenceRoomId))
            {
                // Nonempty conference room id marks the main call as our own conference; the admin
                // flag then comes from the call itself.
                IsConferenceCall = true;
                IsOwnConferenceCall = true;
                m_iAmTheConferenceAdmin = m_lastCallEventParams.IsConferenceAdmin;

                // Own conference cards show our own avatar, so the hash is replaced before the
                // avatar comparison below. GetAvatarFromServer does not suppress it in this case.
                m_lastCallEventParams.AvatarHash = m_serverConnection.OwnAvatarhash;
            }
            else
            {
                IsConferenceCall = false;
                IsOwnConferenceCall = false;
                m_iAmTheConferenceAdmin = false;
            }

            // Upate avatar
            string currentAvatarHash = m_lastCallEventParams.AvatarHash;
            string currentResolvedPeerImagePath = m_lastCallEventParams.ResolvedPeerImagePath;
            // Reload happens only when hash or image path changed; comparing the returned image
            // reference avoids rebuilding overlays when the same object came back.
            bool avatarSourceHasChanged = lastAvatarHash != currentAvatarHash || lastResolvedPeerImagePath != currentResolvedPeerImagePath;
            if (avatarSourceHasChanged)
            {
                m_logger.Trace("New avatar hash: {0}, old hash: {1}", currentAvatarHash, lastAvatarHash);
                m_logger.Trace("New resolved peer image: {0}, old resolved peer image: {1}", currentResolvedPeerImagePath, lastResolvedPeerImagePath);

                Image oldImage = m_avatarFromServer;
                GetAvatarFromServer();
                if (oldImage != m_avatarFromServer)
                {
                    CalculateAvatarImage();
                }
            }

            bool differentVisualization = false;

            // Update name and number only after new avatar has been calculated to prevent showing wrong avatar for 0.5s.
            if (m_lastCallEventParams.CallState == UccCallState.CallStateParked)
            {
                // Parked calls show only the peer and dim the texts; own and forwarder texts and
                // status icons are cleared.
                string peerName = m_lastCallEventParams.PeerName;
                string peerNumber = m_lastCallEventParams.PeerNumber;
                m_peerNumber4Clipboard = peerNumber;
                m_peerName4Clipboard = peerName;

                // Determine texts for connecting party
                if (peerName == "Anonymous" && string.IsNullOrEmpty(peerNumber))
                {
                    // Anonymous caller without number shows the localized suppressed-number text
                    // on the card and on the clipboard.
                    peerName = UccUtils.GetString("CallManagerSuppressedNumber");
                    m_peerName4Clipboard = peerName;
                }
                else if (String.IsNullOrEmpty(peerName))
                {
                    // Missing name: clipboard gets the unknown-name text. With a number, say 200,
                    // the number moves into the name line and the number line shows the
                    // unknown-name text, while the clipboard number stays 200.
                    m_peerName4Clipboard = UccUtils.GetString("CallManagerUnknownName");
                    if (String.IsNullOrEmpty(peerNumber))
                    {
                        peerName = UccUtils.GetString("CallManagerUnknownName");
                    }
                    else
                    {
                        peerName = peerNumber;
                        peerNumber = UccUtils.GetString("CallManagerUnknownName");
                    }
                }

                // Any text change forces layout and repaint below.
                differentVisualization |= m_peerName != peerName;
                differentVisualization |= m_peerNumber != peerNumber;

                m_peerName = peerName;
                m_peerNumber = peerNumber;

                // The call forwarder text is the last thing we show in the call egg text area
                if (m_showCallForwarder)
                {
                    m_showCallForwarder = false;
                    differentVisualization = true;
                }

                if (m_showSelfMute)
                {
                    m_showSelfMute = false;
                    differentVisualization = true;
                }

                // Avoid flickering
                if (!String.IsNullOrEmpty(m_ownOrForwarderName))
                {
                    // Clearing nonempty own texts counts as a visual change, otherwise the old
                    // texts would stay in the cached drawing.
                    differentVisualization = true;
                }
                if (!String.IsNullOrEmpty(m_ownOrForwarderNumber))
                {
                    differentVisualization = true;
                }
                m_ownOrForwarderName = String.Empty;
                m_ownOrForwarderNumber = String.Empty;
            }
            else if (IsOwnConferenceCall)
            {
                // Own conference shows the conference name as the title, taken from OwnName.
                string conferenceName = m_lastCallEventParams.OwnName;

                differentVisualization |= m_ownOrForwarderName != conferenceName;

                if (m_showCallForwarder)
                {
                    m_showCallForwarder = false;
                    differentVisualization = true;
                }

                if (m_showSelfMute)
                {
                    m_showSelfMute = false;
                    differentVisualization = true;
                }

                if (!String.IsNullOrEmpty(m_lastCallEventParams.OwnName))
                {
                    // Only a nonempty conference name replaces the title; otherwise the previous
                    // peer name stays.
                    m_peerName = m_lastCallEventParams.OwnName;
                    differentVisualization = true;
                }
                m_peerNumber = String.Empty;
                m_peerName4Clipboard = m_peerName;
                m_peerNumber4Clipboard = m_peerNumber;

                // Avoid flickering
                m_ownOrForwarderName = String.Empty;
                // Own texts are cleared for conferences, since DrawIntoCachedBitmap draws none of
                // them for conference calls.
                m_ownOrForwarderNumber = String.Empty;
            }
            else
            {
                // Determine texts for own name and number and possibly call forwarder name and number
                string ownOrForwarderName = m_lastCallEventParams.OwnName;
                // Forwarded calls show the forwarder under the separator instead of our own
                // identity, together with the forward type icon.
                string ownOrForwarderNumber = m_lastCallEventParams.OwnNumber;

                if (m_lastCallEventParams.ForwardType != UccForwardType.NONE)
                {
                    ownOrForwarderName = m_lastCallEventParams.ForwarderName;
                    ownOrForwarderNumber = m_lastCallEventParams.ForwarderNumber;

                    if (!m_showCallForwarder)
                    {
                        differentVisualization = true;
                    }
                    m_showCallForwarder = true;
                }
                else
                {
                    if (m_showCallForwarder)
                    {
                        differentVisualization = true;
                    }

                    m_showCallForwarder = false;
                }

                // Self-mute icon is offered only while the call runs on the local phone.
                if (m_lastCallEventParams.HasLocalSipPhoneCall)
                {
                    if (!m_showSelfMute)
                    {
                        differentVisualization = true;
                    }
                    m_showSelfMute = true;
                }
                else
                {
                    if (m_showSelfMute)
                    {
                        differentVisualization = true;
                    }
                    m_showSelfMute = false;
                }

                string peerName = m_lastCallEventParams.PeerName;
                string peerNumber = m_lastCallEventParams.PeerNumber;

                // Adding back the identity.
                // CCM and CSTA have some issue with setting the outgoing number in the blind transfer
                if (String.IsNullOrEmpty(peerNumber) && !String.IsNullOrEmpty(m_lastCallEventParams.AssertedIdentity) && m_lastCallEventParams.AssertedIdentity.Contains("click2dial"))
                {
                    // Recovers a number from the asserted identity. For "click2dial:200" <sip:...>
                    // the part before "<sip" is kept, the "click2dial:" prefix is removed and
                    // quotes and spaces are trimmed, leaving 200.
                    peerNumber = m_lastCallEventParams.AssertedIdentity;

                    int endIndex = peerNumber.IndexOf("<sip");
                    if (endIndex != -1)
                    {
                        peerNumber = peerNumber.Substring(0, endIndex);
                    }

                    peerNumber = peerNumber.Replace("click2dial:", "");
                    peerNumber = peerNumber.Trim(new char[] { '\"', ' ' });
                }

                // Clipboard values are captured before the placeholder substitution below, which
                // may rewrite them.
                m_peerNumber4Clipboard = peerNumber;
                m_peerName4Clipboard = peerName;

                if (peerName == "Anonymous" && string.IsNullOrEmpty(peerNumber))
                {
                    peerName = UccUtils.GetString("CallManagerSuppressedNumber");
                    m_peerName4Clipboard = peerName;
                }
                else if (String.IsNullOrEmpty(peerName))
                {
                    m_peerName4Clipboard = UccUtils.GetString("CallManagerUnknownName");
                    if (String.IsNullOrEmpty(peerNumber))
                    {
                        peerName = UccUtils.GetString("CallManagerUnknownName");
                    }
                    else
                    {
                        peerName = peerNumber;
                        peerNumber = UccUtils.GetString("CallManagerUnknownName");
                    }
                }

                differentVisualization |= m_ownOrForwarderName != ownOrForwarderName;
                differentVisualization |= m_ownOrForwarderNumber != ownOrForwarderNumber;
                differentVisualization |= m_peerName != peerName;
                differentVisualization |= m_peerNumber != peerNumber;

                m_ownOrForwarderName = ownOrForwarderName;
                m_ownOrForwarderNumber = ownOrForwarderNumber;
                m_peerName = peerName;
                m_peerNumber = peerNumber;
            }

            // Update own or peer speakers and microphone states. Might be looked up in CalculateCallStateVisualization()
            if (differentMicroSpeakersState)
            {
                // Mute state changes only swap icon bitmaps; the repaint decision below includes
                // this flag.
                CalculateMicroAndSpeakerIcons();
            }

            // Update which and how many egg pictures to draw
            if (needsRepaint || differentVisualization | differentDoorline | createOrUpdatePeerVideo)
            {
                // CalculateCallStateVisualization must run before CalculateLayout, because it sets
                // m_shortSeparatorLine, which the layout reads for the separator length.
                CalculateCallEggImages();
                CalculateCallStateVisualization();  // set the correct hook button graphics and location
                CalculateLayout();
            }

            if (needsRepaint || avatarSourceHasChanged || differentVisualization || differentDoorline || createOrUpdatePeerVideo || differentMicroSpeakersState)
            {
                TriggerRePaint();
            }

            if (differentDoorline || needsRepaint)
            {
                // Camera picture refresh runs only while the call can still show a live picture:
                // none, incoming and connected. Ringback, parked, hangup and all others stop it.
                if (m_hasDoorlineImage)
                {
                    switch (m_lastCallEventParams.CallState)
                    {
                        case UccCallState.CallStateNone:
                        case UccCallState.CallStateIncoming:
                        case UccCallState.CallStateConnected:
                            timerRefresh.Start();
                            break;
                        case UccCallState.CallStateRingback:
                        case UccCallState.CallStateParked:
                        case UccCallState.CallStateHangup:
                        default:
                            timerRefresh.Stop();
                            break;
                    }
                }
                else
                {
                    timerRefresh.Stop();
                }
            }

            if (callStateChanged)
            {
                // Audio statistics are checked once, 4 seconds after connecting on the local
                // phone, to warn when no RTP arrives; leaving the connected state cancels a
                // pending check.
                if (m_lastCallEventParams.HasLocalSipPhoneCall && m_lastCallEventParams.CallState == UccCallState.CallStateConnected)
                {
                    if (!m_rtpStatTimerRunning)
                    {
                        m_rtpStatTimer.Change(4000, Timeout.Infinite);
                        m_rtpStatTimerRunning = true;
                    }
                }
                else if (m_rtpStatTimerRunning)
                {
                    m_rtpStatTimer.Change(Timeout.Infinite, Timeout.Infinite);
                    m_rtpStatTimerRunning = false;
                }
            }
        }

        void ChatClient_ReceivedRemoteControlRequestFromPeer(string fullJabberIdOfPeer, bool enable)
        {
            // Only enable requests are acted upon.
            if (!enable)
            {
                return;
            }

            m_logger.Trace("Received remote control request from " + fullJabberIdOfPeer + ". Call peer: " + m_lastCallEventParams.PeerJabberId);
            // Request arrives on the chat client's thread; moving the video to its own window
            // touches window handles, so it runs through the main form's message loop. It acts on
            // every enable request, whichever peer sent it.
            m_mainForm.BeginInvoke((Action)(() =>
            {
                TearOffPeerVideoWindow(true);
            }));
        }

        public void OnVideoWindowMouseButton(UccCall callEventParams, int buttonIndex, bool buttonDown, int x, int y)
        {
            // A left button press on the embedded video, reported as index 1, pops the video out;
            // releases, other buttons and other video modes are ignored.
            if (!buttonDown)
            {
                return;
            }

            if (buttonIndex != 1)
            {
                return;
            }

            if (!ShowingPeerVideoInCallEgg)
            {
                return;
            }
            TearOffPeerVideoWindow(true);
        }



        /// <summary>
        /// Called from VisualCallManager at any time, may not originate on UI-thread.
        /// </summary>
        /// <param name="conferenceCall"></param>
        internal void UpdateConferenceCallState(UccConferenceCall conferenceCall, ref bool combinedCallStateChanged)
        {
            // Applies a conference participant update. Changes are computed against
            // LastConferenceCallEventParams before it is overwritten, then texts, avatar, visuals,
            // layout and icons are updated, and repaints are as narrow as the change allows.
            IsConferenceCall = true;
            m_receivedConferenceCallState = true;

            // Talking and want-to-speak only change the avatar overlay, so they get their own flag
            // and a small repaint.
            bool callStateChanged = conferenceCall.CallState != LastConferenceCallEventParams.CallState;
            bool speakAndListenerButtonsChanged = conferenceCall.Talking != LastConferenceCallEventParams.Talking || conferenceCall.WantToSpeak != LastConferenceCallEventParams.WantToSpeak;

            bool differentMicroSpeakersState = false;

            if (callStateChanged)
            {
                combinedCallStateChanged = true;
            }

            // A mute change wins; a listening change is only checked when mute is unchanged, and
            // either one sets the same flag.
            if (conferenceCall.Muted != LastConferenceCallEventParams.Muted)
            {
                differentMicroSpeakersState = true;
            }
            else if (conferenceCall.Listening != LastConferenceCallEventParams.Listening)
            {
                differentMicroSpeakersState = true;
            }

            // Saved before the overwrite, for the avatar comparison further down.
            string lastAvatarHash = LastConferenceCallEventParams.AvatarHash;
            LastConferenceCallEventParams = conferenceCall;

            m_isFirstUpdate = false;

            // The card is our own conference when the conference entry carries the same call id as
            // the main call; once set here it is never cleared in this method.
            if (m_lastCallEventParams.UciCallId == conferenceCall.UciCallId)
            {
                IsOwnConferenceCall = true;
            }

            bool differentVisualization = false;

            // Determine texts for own name and number and possibly call forwarder name and number
            if (m_showCallForwarder)
            {
                // Conference cards never show forwarder or self-mute icons; hiding a visible one
                // counts as a visual change.
                differentVisualization = true;
                m_showCallForwarder = false;
            }

            if (m_showSelfMute)
            {
                differentVisualization = true;
                m_showSelfMute = false;
            }

            // Own conference shows only the conference name; other participants get the same name
            // and number placeholder rules as normal calls.
            if (IsOwnConferenceCall)
            {
                differentVisualization |= m_peerName != LastConferenceCallEventParams.Name;
                m_peerName = LastConferenceCallEventParams.Name;
                m_peerNumber = String.Empty;
                m_peerName4Clipboard = m_peerName;
                m_peerNumber4Clipboard = m_peerNumber;
            }
            else
            {
                string peerName = LastConferenceCallEventParams.Name;
                string peerNumber = LastConferenceCallEventParams.Number;

                m_peerName4Clipboard = peerName;
                m_peerNumber4Clipboard = peerNumber;

                // Determine texts for connecting party
                if (peerName == "Anonymous" && string.IsNullOrEmpty(peerNumber))
                {
                    peerName = UccUtils.GetString("CallManagerSuppressedNumber");
                    m_peerName4Clipboard = peerName;
                }
                else if (String.IsNullOrEmpty(peerName))
                {
                    m_peerName4Clipboard = UccUtils.GetString("CallManagerUnknownName");
                    if (String.IsNullOrEmpty(peerNumber))
                    {
                        peerName = UccUtils.GetString("CallManagerUnknownName");
                    }
                    else
                    {
                        peerName = peerNumber;
                        peerNumber = UccUtils.GetString("CallManagerUnknownName");
                    }
                }

                differentVisualization |= m_peerName != peerName;
                differentVisualization |= m_peerNumber != peerNumber;

                m_peerName = peerName;
                m_peerNumber = peerNumber;
            }

            // Upate avatar
            string currentAvatarHash = LastConferenceCallEventParams.AvatarHash;
            // Unlike UpdateCallState, the avatar overlays are rebuilt on every hash change,
            // without comparing image references.
            bool avatarHashChanged = lastAvatarHash != currentAvatarHash;
            if (avatarHashChanged)
            {
                m_logger.Trace("New avatar hash: {0}, old hash: {1}", currentAvatarHash, lastAvatarHash);

                GetAvatarFromServer();

                CalculateAvatarImage();
            }

            // Update which and how many egg pictures to draw
            if (callStateChanged || differentVisualization)
            {
                // Same order rule as in UpdateCallState: the visualization sets the separator
                // length before the layout reads it.
                CalculateCallEggImages();
                CalculateCallStateVisualization();  // set the correct hook button graphics and location
                CalculateLayout();
            }

            if (differentMicroSpeakersState)
            {
                CalculateMicroAndSpeakerIcons();
            }

            // Structural changes repaint the whole card; otherwise only the affected element
            // rectangles are invalidated to limit flicker.
            if (callStateChanged || differentVisualization)
            {
                TriggerRePaint();
            }
            else
            {
                if (speakAndListenerButtonsChanged || avatarHashChanged)
                {
                    // Talking and want-to-speak overlays live on the avatar, so only the avatar
                    // rectangle is refreshed.
                    TriggerRePaint(CallEggCurrentTooltip.TooltipDoorlineAvatar);
                }

                if (differentMicroSpeakersState)
                {
                    if (IsOwnConferenceCall)
                    {
                        // Admins also see the "all" icons, so those rectangles join the refresh.
                        if (m_iAmTheConferenceAdmin)
                        {
                            TriggerRePaint(CallEggCurrentTooltip.TooltipOwnConfAllMicrophone);
                            TriggerRePaint(CallEggCurrentTooltip.TooltipOwnConfAllSpeakers);
                        }
                        TriggerRePaint(CallEggCurrentTooltip.TooltipOwnConfSelfMicrophone);
                        TriggerRePaint(CallEggCurrentTooltip.TooltipOwnConfSelfSpeakers);
                        TriggerRePaint(CallEggCurrentTooltip.TooltipOwnConfSelfWantToSpeak);
                    }
                    else
                    {
                        TriggerRePaint(CallEggCurrentTooltip.TooltipPeerConfPeerChat);
                        TriggerRePaint(CallEggCurrentTooltip.TooltipPeerConfPeerMicrophone);
                        TriggerRePaint(CallEggCurrentTooltip.TooltipPeerConfPeerSpeakers);
                    }

                    // Mute state also affects the avatar overlay choice; it is refreshed here
                    // unless the branch above already did it.
                    if (!speakAndListenerButtonsChanged)
                    {
                        TriggerRePaint(CallEggCurrentTooltip.TooltipDoorlineAvatar);
                    }
                }
            }
        }

        /// <summary>
        /// Called in UpdateState(). May perform ONE-TIME actions.
        /// </summary>
        private void TriggerCallUrlAction()
        {
            // Lets the main form run the URL action configured for the call's current state,
            // passing this card along.
            m_mainForm.TriggerCallUrlAction(m_lastCallEventParams, this);
        }

        private void TriggerCallUrlActionDelayed()
        {
            // Returns early while m_triggerCallUrlActionTimerRunning is set; otherwise the timer
            // is armed to fire once after 1.5 seconds.
            if (m_triggerCallUrlActionTimerRunning) { return; }
            m_triggerCallUrlActionTimer.Change(1500, Timeout.Infinite);
        }

        private void OnTimerTriggerCallUrlActionDelayed(object state)
        {
            // Runs on a pool thread. The state is checked again because the call may have left the
            // connected state during the delay; the action itself runs through the main form's
            // message loop.
            m_triggerCallUrlActionTimerRunning = false;
            if (m_lastCallEventParams.CallState != UccCallState.CallStateConnected)
            {
                return;
            }

            m_mainForm.BeginInvoke((Action)(() =>
            {
                m_mainForm.TriggerCallUrlAction(m_lastCallEventParams, this);
            }));
        }

        public Image GetPanelIcon()
        {
            // InterfaceWidget members without meaning for a call egg: no icon, empty title, and
            // UCC events are ignored.
            return null;
        }

        public string GetPanelTitle()
        {
            return string.Empty;
        }

        public void OnUccEvent(UccEventBase uccEvent)
        {
            // Do nothing
        }

        internal UccCallState CallState
        {
            get
            {
                // Participant cards read the conference state once one has arrived, so they keep
                // working after the main call they came from has ended.
                if (m_receivedConferenceCallState && !IsOwnConferenceCall)
                {
                    // main call might be already disconnected
                    return LastConferenceCallEventParams.CallState;
                }
                return m_lastCallEventParams.CallState;
            }
        }

        #region +++ Enums and state parameters for mouse over detection etc.
        /// <summary>
        /// Names every element the mouse can be over. Besides choosing the tooltip text, the same
        /// value selects the hover images and the rectangle TriggerRePaint invalidates.
        /// </summary>
        enum CallEggCurrentTooltip
        {
            None,
            TooltipPeerName,
            TooltipPeerNumber,
            TooltipOwnName,
            TooltipOwnNumber,
            TooltipLargeHookButton,
            TooltipSmallHookButton,
            TooltipOwnConfSelfSpeakers,
            TooltipOwnConfSelfMicrophone,
            TooltipOwnConfAllSpeakers,
            TooltipOwnConfAllMicrophone,
            TooltipPeerConfPeerSpeakers,
            TooltipPeerConfPeerMicrophone,
            TooltipPeerConfPeerChat,
            TooltipOwnConfSelfWantToSpeak,
            TooltipDoorlinePicture,
            TooltipDoorlineAvatar,
            TooltipCallForwardType,
            TooltipSelfMute
        };
        #endregion


        internal void CalculateCallStateVisualization()
        {
            // PJSIP early invite state with reason 180 (ringing)
            bool callIsRinging = m_lastCallEventParams.HasLocalSipPhoneCall && m_lastCallEventParams.PjSuaCallState == 3 && m_lastCallEventParams.PjSuaCallReason == 180;

            // Other participants' conference cards offer no hook button to non-admins, and the
            // separator keeps its long form.
            if (IsConferenceCall && !IsOwnConferenceCall && !m_iAmTheConferenceAdmin)
            {
                // Conference call that belongs to another station and we are not a conference admin
                m_hasHookButton = false;
                m_shortSeparatorLine = false;
                return;
            }
            m_hasHookButton = true;

            // Previous role of the large button, to detect the moment it turns into a hang-up
            // button.
            bool largeBtnWasHookOn = LargeButtonClickTriggersHookOn();

            switch (CallState)
            {
                case UccCallState.CallStateNone:
                case UccCallState.CallStateIncoming:
                    // Incoming calls show accept and reject only while the local phone really
                    // rings; otherwise a single red button is shown.
                    m_pairHookButton = callIsRinging;
                    m_largeButtonIsHookOff = callIsRinging;
                    break;

                case UccCallState.CallStateRingback:
                case UccCallState.CallStateRinging:
                    // Ringback also pairs the buttons for a callback-on-busy call running on the
                    // local phone.
                    m_pairHookButton = callIsRinging || (m_lastCallEventParams.HasLocalSipPhoneCall && m_lastCallEventParams.IsCcbsCall);
                    m_largeButtonIsHookOff = m_pairHookButton;
                    break;

                case UccCallState.CallStateConnected:
                    // A call that can be switched to this phone keeps the ringing logic even while
                    // the call is connected elsewhere.
                    if (m_lastCallEventParams.CanAcceptSwitchPhone)
                    {
                        m_pairHookButton = callIsRinging;
                        m_largeButtonIsHookOff = callIsRinging;
                    }
                    else if (m_isDoorlineCall)
                    {
                        // Connected doorline calls pair an open-door button with the hang-up
                        // button.
                        m_pairHookButton = true;
                        m_largeButtonIsOpenDoor = true;
                        m_largeButtonIsHookOff = false;
                    }
                    else
                    {
                        m_pairHookButton = false;
                        m_largeButtonIsHookOff = false;
                    }
                    break;

                case UccCallState.CallStateParked:
                    m_pairHookButton = true;
                    m_largeButtonIsHookOff = true;
                    break;

                case UccCallState.CallStateVoicemailMain:
                    // Voicemail after a connection offers grab plus hang-up; without prior
                    // connection a single green button grabs the caller.
                    if (m_lastCallEventParams.WasConnected)
                    {
                        m_pairHookButton = true;
                        m_largeButtonIsHookOff = false;
                    }
                    else
                    {
                        m_pairHookButton = false;
                        m_largeButtonIsHookOff = true;
                    }
                    break;

                default:
                    m_pairHookButton = false;
                    m_largeButtonIsHookOff = false;
                    break;
            }

            // The user clicked on one of the hook buttons. Depending on the positive and negative button, it it takes
            // a different time until we believe that this really means off hook. Because of this behavior it may appear as
            // if clicking the hook button would have no effect. We allow a blinking button without triggering an off hook state change.
            if (LargeButtonClickTriggersHookOn() && !largeBtnWasHookOn)
            {
                // Starts the two second guard in LargeHookButtonClicked. Example: accepting flips
                // the button to red a moment later, and a second click within two seconds of that
                // flip is ignored instead of hanging up.
                m_largeBtnBecameHookOnButton = DateTime.Now;
            }

            if (m_pairHookButton)
            {
                // Pair layout: large green button accepts, small red button rejects. Hover and
                // press pick the matching image variants.
                m_hookBackground = m_callbuttonSocketPair;

                if (m_mouseOverElement == CallEggCurrentTooltip.TooltipLargeHookButton)
                {
                    m_largeHookButton = !m_mousePressed ? m_callbuttonGreenBigMo : m_callbuttonGreenBigPressed;
                }
                else
                {
                    m_largeHookButton = m_callbuttonGreenBig;
                }

                if (m_mouseOverElement == CallEggCurrentTooltip.TooltipSmallHookButton)
                {
                    m_smallHookButton = !m_mousePressed ? m_callbuttonRedSmallMo : m_callbuttonRedSmallPressed;
                }
                else
                {
                    m_smallHookButton = m_callbuttonRedSmall;
                }

                if (m_mouseOverElement == CallEggCurrentTooltip.TooltipLargeHookButton)
                {
                    // As admin of our own conference with a consultation call the widget can
                    // merge, the large button offers adding that call to the conference.
                    if (IsConferenceCall && IsOwnConferenceCall && m_iAmTheConferenceAdmin &&
                        !String.IsNullOrEmpty(m_lastCallEventParams.ReferenceCallForConsultation) &&
                        m_widgetCall.CanCallBeTransferredToConference(m_lastCallEventParams.ReferenceCallForConsultation))
                    {
                        m_largeHookOverlay = m_butAddToConferenceMouseOver;
                    }
                    else
                    {
                        m_largeHookOverlay = m_largeButtonIsOpenDoor ? m_doorlineOpenDoorMouseOver : m_callbuttonConnectBigMouseOver;
                    }
                }
                else
                {
                    if (IsConferenceCall && IsOwnConferenceCall && m_iAmTheConferenceAdmin &&
                        !String.IsNullOrEmpty(m_lastCallEventParams.ReferenceCallForConsultation) &&
                        m_widgetCall.CanCallBeTransferredToConference(m_lastCallEventParams.ReferenceCallForConsultation))
                    {
                        m_largeHookOverlay = m_butAddToConference;
                    }
                    else
                    {
                        m_largeHookOverlay = m_largeButtonIsOpenDoor ? m_doorlineOpenDoor : m_callbuttonConnectBig;
                    }
                }

                m_smallHookOverlay = m_mouseOverElement != CallEggCurrentTooltip.TooltipSmallHookButton ? m_callbuttonDisconnectSmall : m_callbuttonDisconnectSmallMouseOver;
                // Wider pair socket (82 units against 54 for the single one) leaves less room for
                // the separator line.
                m_shortSeparatorLine = true;
            }
            else
            {
                // Single layout: one large button, red when it hangs up and green when it picks
                // up; no small button exists for drawing or hit tests.
                m_hookBackground = m_callbuttonSocketSingle;

                if (m_mouseOverElement == CallEggCurrentTooltip.TooltipLargeHookButton)
                {
                    if (m_mousePressed)
                    {
                        m_largeHookButton = !m_largeButtonIsHookOff ? m_callbuttonRedBigPressed : m_callbuttonGreenBigPressed;
                    }
                    else
                    {
                        m_largeHookButton = !m_largeButtonIsHookOff ? m_callbuttonRedBigMo : m_callbuttonGreenBigMo;
                    }
                }
                else
                {
                    m_largeHookButton = !m_largeButtonIsHookOff ? m_callbuttonRedBig : m_callbuttonGreenBig;
                }

                m_smallHookButton = null;

                if (m_mouseOverElement == CallEggCurrentTooltip.TooltipLargeHookButton)
                {
                    if (m_largeButtonIsHookOff)
                    {
                        m_largeHookOverlay = m_callbuttonConnectBigMouseOver;
                    }
                    else if (IsConferenceCall && IsOwnConferenceCall && m_iAmTheConferenceAdmin)
                    {
                        // Admins of their own conference get the exit-conference symbol on the red
                        // button.
                        m_largeHookOverlay = m_butExitConferenceMouseOver;
                    }
                    else
                    {
                        m_largeHookOverlay = m_callbuttonDisconnectBigMouseOver;
                    }
                }
                else
                {
                    if (m_largeButtonIsHookOff)
                    {
                        m_largeHookOverlay = m_callbuttonConnectBig;
                    }
                    else if (IsConferenceCall && IsOwnConferenceCall && m_iAmTheConferenceAdmin)
                    {
                        m_largeHookOverlay = m_butExitConference;
                    }
                    else
                    {
                        m_largeHookOverlay = m_callbuttonDisconnectBig;
                    }
                }

                m_smallHookOverlay = null;
                m_shortSeparatorLine = false;
            }
        }

        private void CalculateMicroAndSpeakerIcons()
        {
            // Plain calls only have the self-mute icon: crossed microphone when the SIP call is
            // muted, recolored while hovered.
            if (!IsConferenceCall)
            {
                if (m_mouseOverElement == CallEggCurrentTooltip.TooltipSelfMute)
                {
                    m_iconSelfMute = ImageUtils.RecolorBitmap(m_lastCallEventParams.IsSipCallMuted ? m_confIconPeerMicrophoneOff : m_confIconPeerMicrophoneOn, m_colorIconMicroSpeakersMouseOver);
                }
                else
                {
                    m_iconSelfMute = m_lastCallEventParams.IsSipCallMuted ? m_confIconPeerMicrophoneOff : m_confIconPeerMicrophoneOn;
                }

                return;
            }

            if (IsOwnConferenceCall)
            {
                // Own conference: speakers off when not listening, microphone off when muted.
                m_confIconSelfSpeakers = LastConferenceCallEventParams.Listening ? m_confIconSelfSpeakersOn : m_confIconSelfSpeakersOff;
                m_confIconSelfMicrophone = LastConferenceCallEventParams.Muted ? m_confIconSelfMicrophoneOff : m_confIconSelfMicrophoneOn;
                m_confIconSelfWantToSpeakToShow = null;

                if (m_iAmTheConferenceAdmin)
                {
                    m_confIconAllSpeakers = m_confIconSelfSpeakersOn;
                    m_confIconAllMicrophone = m_confIconSelfMicrophoneOn;
                }
                else
                {
                    // Muted non-admins can ask to speak, so only they get the want-to-speak icon.
                    if (LastConferenceCallEventParams.Muted)
                    {
                        m_confIconSelfWantToSpeakToShow = m_confIconSelfWantToSpeak;
                    }
                }
            }
            else
            {
                m_confIconPeerSpeakers = LastConferenceCallEventParams.Listening ? m_confIconPeerSpeakersOn : m_confIconPeerSpeakersOff;
                m_confIconPeerMicrophone = LastConferenceCallEventParams.Muted ? m_confIconPeerMicrophoneOff : m_confIconPeerMicrophoneOn;
                m_confIconPeerChat = m_iconConferenceChat;
            }

            // Hovered icon gets a recolored copy; the unhovered state comes back from the
            // assignments above on the next call.
            switch (m_mouseOverElement)
            {
                case CallEggCurrentTooltip.TooltipOwnConfSelfSpeakers:
                    m_confIconSelfSpeakers = ImageUtils.RecolorBitmap(m_confIconSelfSpeakers, m_colorIconMicroSpeakersMouseOver);
                    break;

                case CallEggCurrentTooltip.TooltipOwnConfSelfMicrophone:
                    m_confIconSelfMicrophone = ImageUtils.RecolorBitmap(m_confIconSelfMicrophone, m_colorIconMicroSpeakersMouseOver);
                    break;

                case CallEggCurrentTooltip.TooltipOwnConfAllSpeakers:
                    m_confIconAllSpeakers = ImageUtils.RecolorBitmap(m_confIconAllSpeakers, m_colorIconMicroSpeakersMouseOver);
                    break;

                case CallEggCurrentTooltip.TooltipOwnConfAllMicrophone:
                    m_confIconAllMicrophone = ImageUtils.RecolorBitmap(m_confIconAllMicrophone, m_colorIconMicroSpeakersMouseOver);
                    break;

                case CallEggCurrentTooltip.TooltipPeerConfPeerSpeakers:
                    m_confIconPeerSpeakers = ImageUtils.RecolorBitmap(m_confIconPeerSpeakers, m_colorIconMicroSpeakersMouseOver);
                    break;

                case CallEggCurrentTooltip.TooltipPeerConfPeerMicrophone:
                    m_confIconPeerMicrophone = ImageUtils.RecolorBitmap(m_confIconPeerMicrophone, m_colorIconMicroSpeakersMouseOver);
                    break;

                case CallEggCurrentTooltip.TooltipPeerConfPeerChat:
                    m_confIconPeerChat = ImageUtils.RecolorBitmap(m_confIconPeerChat, m_colorIconMicroSpeakersMouseOver);
                    break;

                case CallEggCurrentTooltip.TooltipOwnConfSelfWantToSpeak:
                    if (m_confIconSelfWantToSpeakToShow != null)
                    {
                        m_confIconSelfWantToSpeakToShow = ImageUtils.RecolorBitmap(m_confIconSelfWantToSpeakToShow, m_colorIconMicroSpeakersMouseOver);
                    }
                    break;
            }
        }

        private void CalculateCallEggImages()
        {
            // Chooses the egg look from the state: incoming look for new, incoming and voicemail
            // calls, active look for ringing, connected, outgoing and consult states, passive look
            // for all others.
            switch (CallState)
            {
                case UccCallState.CallStateNone:
                case UccCallState.CallStateIncoming:
                case UccCallState.CallStateVoicemailMain:
                    m_callEggHead = m_callEggIncHead;
                    m_callEggBody = m_callEggIncBody;
                    m_callEggTail = m_callEggIncTail;
                    break;

                case UccCallState.CallStateRingback:
                case UccCallState.CallStateRinging:
                case UccCallState.CallStateConnected:
                case UccCallState.CallStateOutgoing:
                case UccCallState.CallStateConsult:
                    m_callEggHead = m_callEggActiveHead;
                    m_callEggBody = m_callEggActiveBody;
                    m_callEggTail = m_callEggActiveTail;
                    break;

                case UccCallState.CallStateCCBS:
                    // In this state our own conference card uses the incoming look and participant
                    // cards the active look.
                    if (IsOwnConferenceCall)
                    {
                        m_callEggHead = m_callEggIncHead;
                        m_callEggBody = m_callEggIncBody;
                        m_callEggTail = m_callEggIncTail;
                    }
                    else
                    {
                        m_callEggHead = m_callEggActiveHead;
                        m_callEggBody = m_callEggActiveBody;
                        m_callEggTail = m_callEggActiveTail;
                    }
                    break;

                default:
                    m_callEggHead = m_callEggPassiveHead;
                    m_callEggBody = m_callEggPassiveBody;
                    m_callEggTail = m_callEggPassiveTail;
                    break;
            }
        }

        private void GetAvatarFromServer()
        {
            try
            {
                // Hash source order: the main call's hash, then the conference entry's hash.
                string avatarHash = string.Empty;
                if (!string.IsNullOrEmpty(m_lastCallEventParams.AvatarHash))
                {
                    avatarHash = m_lastCallEventParams.AvatarHash;
                }
                else if (!string.IsNullOrEmpty(LastConferenceCallEventParams.AvatarHash))
                {
                    avatarHash = LastConferenceCallEventParams.AvatarHash;
                }

                // A resolved local image file is used only when no hash is known; the image is
                // loaded from that file.
                if (string.IsNullOrEmpty(avatarHash) && !string.IsNullOrEmpty(m_lastCallEventParams.ResolvedPeerImagePath))
                {
                    m_logger.Trace("Load avatar image from file {0}", m_lastCallEventParams.ResolvedPeerImagePath);
                    m_avatarFromServer = Image.FromFile(m_lastCallEventParams.ResolvedPeerImagePath);
                }
                else if (avatarHash == m_serverConnection.OwnAvatarhash && !IsOwnConferenceCall)
                {
                    // Peer with the same avatar as ourselves would be confusing, so the avatar is
                    // suppressed; own conference cards are exempt since UpdateCallState sets our
                    // own hash there on purpose.
                    m_logger.Trace("Suppress avatar for this call, avatar hash is identical with own avatar {0}", m_serverConnection.OwnAvatarhash);
                    m_avatarFromServer = null;
                }
                else
                {
                    m_logger.Trace("Load avatar image for hash {0}", avatarHash);
                    m_avatarFromServer = m_serverConnection.PhoneClient.GetImageOfHash(avatarHash);
                }
            }
            catch (Exception)
            {
                // Do nothing, leave image as it is
            }
        }

        private void CalculateAvatarImage()
        {
            #region +++ Calculate images according to avatar, dummy avatar and transparency
            try
            {
                // Null image clears the avatar, so the fallback section below renders a dummy.
                if (m_avatarFromServer == null)
                {
                    // Force re-painting of avatar
                    m_avatarImage = null;
                }
                else
                {
                    // Get width and height adapted by skin settings (done in ApplySkin())
                    int width = UccSkinManager.UpScale(54, true);
                    // Avatar size follows the dummy avatar rendered in ApplySkin, with 54 scaled
                    // units as default when it is missing.
                    int height = UccSkinManager.UpScale(54, true);
                    if (m_dummyAvatar != null)
                    {
                        width = m_dummyAvatar.Width;
                        height = m_dummyAvatar.Height;
                    }

                    Bitmap calibratedImage = ImageUtils.AdjustSizeAndCenter(m_avatarFromServer, width, height);
                    if (calibratedImage == null)
                    {
                        // Force re-painting of avatar
                        m_avatarImage = null;
                    }
                    else
                    {
                        if (m_dummyAvatar == null)
                        {
                            m_avatarImage = calibratedImage;
                        }
                        else
                        {
                            // Dummy avatar serves as alpha mask, giving the peer picture the
                            // dummy's outline.
                            m_avatarImage = ImageUtils.AddAlphaChannelFromBitmap(calibratedImage, m_dummyAvatar);
                        }

                        // Parked variant is greyscaled with the paused overlay; speaking and
                        // want-to-speak variants add conference overlays in color.
                        m_avatarImageParkedCall = ImageUtils.AddOverlay(ImageUtils.GreyscaleBitmap(m_avatarImage), m_avatarPausedOverlay, new Point(0, 0));

                        m_avatarImageSpeaking = ImageUtils.AddOverlay(m_avatarImage, UccSkinManager.RenderSvg("CallManagerConference", "conference_speaking.svg", UccSkinManager.UpScaleSize(54, 54, true), false), new Point(0, 0));

                        m_avatarImageWantToSpeak = ImageUtils.AddOverlay(m_avatarImage, UccSkinManager.RenderSvg("CallManagerConference", "overlay_redewunsch.svg", UccSkinManager.UpScaleSize(54, 54, true), false), new Point(0, 0));
                    }
                }
            }
            catch (Exception)
            {
                // Do nothing, leave image as it is
            }
            #endregion
            #region +++ In case of any error use a dummy avatar as avatar - system default avatar is needed
            // Here the avatar is still null after a missing image, a failed scaling or an
            // exception above.
            if (m_avatarImage != null)
            {
                return;
            }

            // Doorline calls get a door portrait, other calls the generic dummy; the parked
            // variant here is not greyscaled.
            if (!String.IsNullOrEmpty(m_lastCallEventParams.DoorlineDtmfCode))
            {
                m_avatarImage = UccSkinManager.RenderSvg("CallManager", "doorline_portrait.svg", UccSkinManager.UpScaleSize(54, 54, true), false);
            }
            else
            {
                m_avatarImage = UccSkinManager.RenderSvg("CallManager", "call_egg_dummy_avatar.svg", UccSkinManager.UpScaleSize(54, 54, true), false);
            }

            m_avatarImageParkedCall = ImageUtils.AddOverlay(m_avatarImage, m_avatarPausedOverlay, new Point(0, 0));
            m_avatarImageSpeaking = ImageUtils.AddOverlay(m_avatarImage, UccSkinManager.RenderSvg("CallManagerConference", "conference_speaking.svg", UccSkinManager.UpScaleSize(54, 54, true), false), new Point(0, 0));
            m_avatarImageWantToSpeak = ImageUtils.AddOverlay(m_avatarImage, UccSkinManager.RenderSvg("CallManagerConference", "overlay_redewunsch.svg", UccSkinManager.UpScaleSize(54, 54, true), false), new Point(0, 0));

            #endregion
        }

        /// <summary>
        /// Returns with respect to the point (0, 0) of this. If sender is the call egg itself, mouseEventPoint is returned unchanged.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="mouseEventPoint"></param>
        /// <returns></returns>
        private Point GetMouseOverPoint(object sender, Point mouseEventPoint)
        {
            // Calculate the point we entered in windows relative to this
            Point pointRelToEggControl = mouseEventPoint;
            // Translates a point from a child control's coordinates into this control's by adding
            // the child's location; events from the card itself pass through unchanged.
            Control ctrlSender = (Control)sender;
            if (ctrlSender != this)
            {
                pointRelToEggControl.Offset(ctrlSender.Location);
            }

            return pointRelToEggControl;
        }

        /// <summary>
        /// Given a circle defined by its centre, its radius and an arbitrary point, try to find whether the point
        /// is within the bounding square of the circle.
        /// </summary>
        /// <param name="centreX"></param>
        /// <param name="centreY"></param>
        /// <param name="radius"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private bool IsInRectangle(double centreX, double centreY, double radius, double x, double y)
        {
            // Cheap bounding square test that lets IsPointInCircle skip the multiplications for
            // most points.
            return (x >= centreX - radius && x <= centreX + radius && y >= centreY - radius && y <= centreY + radius);
        }

        /// <summary>
        /// Given a circle defined by its centre, its radius and an arbitrary point, try to find whether the point
        /// is within the circle.
        /// http://rosettacode.org/wiki/Determine_if_a_point_is_within_a_circle
        /// </summary>
        /// <param name="centreX"></param>
        /// <param name="centreY"></param>
        /// <param name="radius"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private bool IsPointInCircle(double centreX, double centreY, double radius, double x, double y)
        {
            // Exact test on squared distances, without a square root. Center (100, 40) with radius
            // 24 and point (120, 55) lie inside the square 76..124 by 16..64, but 20² + 15² = 625
            // > 24² = 576, so the corner point is outside the circle.
            bool isInRectangle = IsInRectangle(centreX, centreY, radius, x, y);
            if (isInRectangle)
            {
                double dx = centreX - x;
                double dy = centreY - y;

                double dx2 = dx * dx;
                double dy2 = dy * dy;

                double dxy2 = dx2 + dy2;

                double radius2 = radius * radius;

                return (dxy2 <= radius2);
            }

            return false;
        }

        private bool IsOnSmallHookButton(Point pt)
        {
            if (!m_hasHookButton)
            {
                return false;
            }

            if (!m_pairHookButton)
            {
                return false;
            }

            // Radius is set only once DrawIntoCachedBitmap has drawn the button; before that
            // nothing can be hit.
            if (m_smallHookButtonRadius == 0)
            {
                return false;
            }

            return IsPointInCircle(m_smallHookButtonCenter.X, m_smallHookButtonCenter.Y, m_smallHookButtonRadius, pt.X, pt.Y);
        }

        private bool IsOnLargeHookButton(Point pt)
        {
            if (!m_hasHookButton)
            {
                return false;
            }

            if (m_largeHookButtonRadius == 0)
            {
                return false;
            }

            return IsPointInCircle(m_largeHookButtonCenter.X, m_largeHookButtonCenter.Y, m_largeHookButtonRadius, pt.X, pt.Y);
        }

        private bool IsOnPeerName(Point pt)
        {
            // Empty texts are not drawn, so they get no tooltip area either.
            if (String.IsNullOrEmpty(m_peerName))
            {
                return false;
            }

            return m_rectPeerName.Contains(pt);
        }

        private bool IsOnPeerNumber(Point pt)
        {
            if (String.IsNullOrEmpty(m_peerNumber))
            {
                return false;
            }

            return m_rectPeerNumber.Contains(pt);
        }

        private bool IsOnOwnName(Point pt)
        {
            if (String.IsNullOrEmpty(m_ownOrForwarderName))
            {
                return false;
            }

            return m_rectOwnOrForwarderName.Contains(pt);
        }

        private bool IsOnOwnNumber(Point pt)
        {
            if (String.IsNullOrEmpty(m_ownOrForwarderNumber))
            {
                return false;
            }

            return m_rectOwnOrForwarderNumber.Contains(pt);
        }

        private bool IsOnSelfSpeakers(Point pt)
        {
            // Conference icon tests mirror the drawing conditions, so invisible icons never react.
            // For example, the want-to-speak slot is never active for admins.
            if (!IsConferenceCall)
            {
                return false;
            }

            if (!IsOwnConferenceCall)
            {
                return false;
            }

            return m_rectConfIconSelfSpeakers.Contains(pt);
        }

        private bool IsOnSelfMicrophone(Point pt)
        {
            if (!IsConferenceCall)
            {
                return false;
            }

            if (!IsOwnConferenceCall)
            {
                return false;
            }

            return m_rectConfIconSelfMicrophone.Contains(pt);
        }

        private bool IsOnSelfWantToSpeak(Point pt)
        {
            if (!IsConferenceCall)
            {
                return false;
            }

            if (!IsOwnConferenceCall)
            {
                return false;
            }

            if (m_iAmTheConferenceAdmin)
            {
                return false;
            }

            return m_rectConfIconSelfWantToSpeak.Contains(pt);
        }

        private bool IsOnAllSpeakers(Point pt)
        {
            if (!IsConferenceCall)
            {
                return false;
            }

            if (!IsOwnConferenceCall)
            {
                return false;
            }

            if (!m_iAmTheConferenceAdmin)
            {
                return false;
            }

            return m_rectConfIconAllSpeakers.Contains(pt);
        }

        private bool IsOnAllMicrophone(Point pt)
        {
            if (!IsConferenceCall)
            {
                return false;
            }

            if (!IsOwnConferenceCall)
            {
                return false;
            }

            if (!m_iAmTheConferenceAdmin)
            {
                return false;
            }

            return m_rectConfIconAllMicrophone.Contains(pt);
        }

        private bool IsOnPeerSpeakers(Point pt)
        {
            if (!IsConferenceCall)
            {
                return false;
            }

            if (IsOwnConferenceCall)
            {
                return false;
            }

            // Participant speaker and microphone icons are drawn for everyone but react to the
            // mouse only for admins.
            if (!m_iAmTheConferenceAdmin)
            {
                return false;
            }

            return m_rectConfIconPeerSpeakers.Contains(pt);
        }

        private bool IsOnPeerMicrophone(Point pt)
        {
            if (!IsConferenceCall)
            {
                return false;
            }

            if (IsOwnConferenceCall)
            {
                return false;
            }

            if (!m_iAmTheConferenceAdmin)
            {
                return false;
            }

            return m_rectConfIconPeerMicrophone.Contains(pt);
        }

        private bool IsOnPeerChat(Point pt)
        {
            if (!IsConferenceCall)
            {
                return false;
            }

            if (IsOwnConferenceCall)
            {
                return false;
            }

            // Chat needs a jabber id and instant messaging being allowed, the same conditions the
            // drawing uses.
            if (string.IsNullOrEmpty(LastConferenceCallEventParams.PeerJabberId))
            {
                return false;
            }

            if (!m_serverConnection.IsInstantMessagingAllowed)
            {
                return false;
            }

            return m_rectConfIconPeerChat.Contains(pt);
        }

        private bool IsOnCallForwardType(Point pt)
        {
            if (!m_showCallForwarder)
            {
                return false;
            }

            return m_rectCallForwardedIcon.Contains(pt);
        }

        private bool IsOnSelfMute(Point pt)
        {
            if (!m_showSelfMute)
            {
                return false;
            }

            return m_rectIconSelfMute.Contains(pt);
        }

        private void VisualCallEgg_MouseUp(object sender, MouseEventArgs mouseEvnt)
        {
            // Right click opens a small context menu, built anew each time, to copy the number or
            // name and number.
            if (mouseEvnt.Button == MouseButtons.Right)
            {
                m_logger.Trace("");

                PopUpMenuEx popUpMenu = new PopUpMenuEx(m_barManager, true);

                BarButtonItem biCopyNumber = new BarButtonItem(m_barManager, UccUtils.GetString("MenuEntryCopyPhoneNumber"));
                biCopyNumber.Tag = this;
                biCopyNumber.ItemClick += this.copyNumber_ItemClick;
                popUpMenu.AddItem(biCopyNumber);

                BarButtonItem biCopy = new BarButtonItem(m_barManager, UccUtils.GetString("MenuEntryCopy"));
                biCopy.Tag = this;
                biCopy.ItemClick += this.copy_ItemClick;
                popUpMenu.AddItem(biCopy);

                Control ctrl = sender as Control;
                // Menu appears at the click position when the sender is a control, otherwise at
                // the card's own location.
                Point locationToShow = Location;
                if (ctrl != null)
                {
                    locationToShow = ctrl.PointToScreen(mouseEvnt.Location);
                }
                popUpMenu.ShowPopup(locationToShow);
            }
            else if (mouseEvnt.Button == MouseButtons.Left)
            {
                // Left release ends the pressed look; only the element under the pointer is
                // repainted, since actions already fired on mouse down.
                m_mousePressed = false;

                CallEggCurrentTooltip elem = GetMouseOverElement();
                TriggerRePaint(elem);
            }
        }

        private void copyNumber_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Copies the raw peer number, even when the card shows a placeholder.
            KeyboardHelper.PutClipboardText(m_peerNumber4Clipboard);
        }

        private void copy_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Joins name and number with ", ", for example "Support, 200"; either part is left out
            // when empty.
            string copyText = String.Empty;
            if (!string.IsNullOrEmpty(m_peerName4Clipboard))
            {
                copyText += m_peerName4Clipboard;
            }

            if (!string.IsNullOrEmpty(m_peerNumber4Clipboard))
            {
                if (!String.IsNullOrEmpty(copyText))
                {
                    copyText += ", ";
                }
                copyText += m_peerNumber4Clipboard;
            }

            KeyboardHelper.PutClipboardText(copyText);
        }

        private void VisualCallEgg_Click(object sender, EventArgs eClickArgs)
        {
        }

        private void LargeHookButtonClicked()
        {
            m_logger.Trace("");

            // Pickup-type clicks act immediately; hang-up clicks are ignored during the two second
            // window started in CalculateCallStateVisualization.
            if (LargeButtonClickTriggersHookOff())
            {
                PressHookOff();
            }
            else
            {
                if ((DateTime.Now - m_largeBtnBecameHookOnButton).TotalSeconds < 2)
                {
                    m_logger.Info("Prevent unintended hangup -> ignore mouse click.");
                }
                else
                {
                    PressHookOn();
                }
            }
        }

        private bool LargeButtonClickTriggersHookOff()
        {
            // Large button picks up, opens the door or belongs to a pair; in all those cases a
            // click is never a hang-up.
            return m_pairHookButton || m_largeButtonIsHookOff || m_largeButtonIsOpenDoor;
        }

        private bool LargeButtonClickTriggersHookOn()
        {
            return !LargeButtonClickTriggersHookOff();
        }

        private void SmallHookButtonClicked()
        {
            m_logger.Trace("");
            PressHookOn();
        }

        internal void PressHookOn()
        {
            m_logger.Trace("");

            // Conference cards: admins close their own conference, others leave it, and on
            // participant cards only the widget's conference admin can hang up that participant.
            // For a participant card and a non-admin nothing happens.
            if (IsConferenceCall)
            {
                if (IsOwnConferenceCall)
                {
                    if (m_iAmTheConferenceAdmin)
                    {
                        // The button is only active when the call actually belongs to the same original call as the widget
                        m_serverConnection.QuitConference(m_widgetCall.ConferenceRoomId);
                    }
                    else
                    {
                        // The button is only active when the call actually belongs to the same original call as the widget
                        m_serverConnection.LeaveConference(m_widgetCall.ConferenceRoomId);
                    }
                }
                else
                {
                    // Admin rights come from the widget here, not from this card's flag.
                    if (m_widgetCall.IsConferenceAdmin)
                    {
                        // The button is only active when the call actually belongs to the same original call as the widget
                        m_serverConnection.HangupConferenceCall(LastConferenceCallEventParams.UciCallId);
                    }
                }
            }
            else
            {
                // Hang up the call
                m_serverConnection.HangupCall(m_lastCallEventParams.UciCallId);
            }
        }

        internal void PressHookOff()
        {
            m_logger.Trace("");

            // Accepts ringing states, grabs a voicemail caller, or resumes a parked call; other
            // states not listed do nothing.
            switch (m_lastCallEventParams.CallState)
            {
                case UccCallState.CallStateNone:
                case UccCallState.CallStateIncoming:
                case UccCallState.CallStateRingback:
                case UccCallState.CallStateRinging:
                    // Accept call
                    m_logger.Trace("Accept call");
                    // New, incoming, ringback and ringing states are all answered the same way, by
                    // accepting the call id.
                    m_serverConnection.AcceptCall(m_lastCallEventParams.UciCallId);
                    break;

                case UccCallState.CallStateVoicemailMain:
                    // Accept call
                    m_logger.Trace("Grab voicemail");
                    m_serverConnection.GrabVoicemailBoxCallerWithPhone(m_lastCallEventParams.UciCallId, String.Empty);
                    break;

                case UccCallState.CallStateParked:
                    m_logger.Trace("Resume call on hold");
                    m_serverConnection.Resume(m_lastCallEventParams.UciCallId, String.Empty);
                    break;

                    if (!String.IsNullOrEmpty(m_lastCallEventParams.ReferenceCallForConsultation) &&
                        m_widgetCall.CanCallBeTransferredToConference(m_lastCallEventParams.ReferenceCallForConsultation))
                    {
                        m_logger.Trace("Transfer consultation call to conference");
                        m_serverConnection.TransferToConferenceConsultationCall(m_lastCallEventParams.ReferenceCallForConsultation);
                    }
                    else
                    {
                        m_logger.Trace("Join inactive conference");
                        m_serverConnection.JoinToConference(m_lastCallEventParams.ConferenceRoomId, String.Empty);
                    }
                    break;

                case UccCallState.CallStateConnected:
                    // Open the door for door lines, only
                    if (m_lastCallEventParams.CanAcceptSwitchPhone)
                    {
                        // This is a Call2Go call in ringing state
                        m_serverConnection.AcceptCall(m_lastCallEventParams.UciCallId);
                    }
                    else
                    {
                        // Connected calls that cannot be switched here only act for doorline
                        // calls, playing the stored DTMF code to open the door.
                        if (!String.IsNullOrEmpty(m_lastCallEventParams.DoorlineDtmfCode))
                        {
                            m_logger.Trace("Open door");
                            m_serverConnection.PlayDtmfIntoActiveCall(m_lastCallEventParams.DoorlineDtmfCode);
                        }
                    }
                    break;
            }
        }

        #region +++ Timer delayed PopUp support
        /// <summary>
        /// In principal we are not allowed to show pop ups from non UI threads. It would blow up. Since
        /// we do not know from which thread our control is called, we need to queue the call to the UI thread.
        /// </summary>
        private void TriggerAsyncPopUp()
        {
            // Called by the delay timer; shows the tooltip of whatever element is hovered at that
            // moment.
            if (m_mouseOverElement != CallEggCurrentTooltip.None)
            {
                ShowTooltip(m_mouseOverElement);
            }
        }

        private CallEggCurrentTooltip GetMouseOverElement()
        {
            // Pointer position is read from the cursor and turned into client coordinates, so this
            // works independent of which event called it.
            Point posInWindow = Cursor.Position;
            Point posInThisControl = PointToScreen(new Point(0, 0));
            Point pointerRelativeToControl = new Point(posInWindow.X - posInThisControl.X, posInWindow.Y - posInThisControl.Y);
            // Checks run in a fixed order and the first match wins, so where rectangles overlap
            // the earlier element takes priority.
            if (IsOnPeerName(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipPeerName;
            }
            if (IsOnPeerNumber(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipPeerNumber;
            }
            if (IsOnOwnName(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipOwnName;
            }
            if (IsOnOwnNumber(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipOwnNumber;
            }
            if (IsOnLargeHookButton(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipLargeHookButton;
            }
            if (IsOnSmallHookButton(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipSmallHookButton;
            }
            if (IsOnSelfSpeakers(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipOwnConfSelfSpeakers;
            }
            if (IsOnSelfMicrophone(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipOwnConfSelfMicrophone;
            }
            if (IsOnAllSpeakers(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipOwnConfAllSpeakers;
            }
            if (IsOnAllMicrophone(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipOwnConfAllMicrophone;
            }
            if (IsOnPeerSpeakers(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipPeerConfPeerSpeakers;
            }
            if (IsOnPeerMicrophone(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipPeerConfPeerMicrophone;
            }
            if (IsOnPeerChat(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipPeerConfPeerChat;
            }
            if (IsOnSelfWantToSpeak(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipOwnConfSelfWantToSpeak;
            }
            if (IsOnCallForwardType(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipCallForwardType;
            }

            if (IsOnSelfMute(pointerRelativeToControl))
            {
                return CallEggCurrentTooltip.TooltipSelfMute;
            }

            return CallEggCurrentTooltip.None;
        }

        /// <summary>
        /// Always called from UI thread by mouse over or timer callback
        /// </summary>
        private void ShowTooltip(CallEggCurrentTooltip element)
        {
            // Builds the tooltip text for the element and shows it at the top right with skin
            // colors. An empty text shows nothing, which hides hover on empty fields.
            if (IsDisposed) { return; }

            ToolTipControllerShowEventArgs ea = new ToolTipControllerShowEventArgs();
            ea.ToolTipLocation = ToolTipLocation.RightTop;
            ea.SelectedControl = this;
            ea.ToolTipType = ToolTipType.Standard;
            ea.ToolTipStyle = ToolTipStyle.Windows7;
            ea.AutoHide = false;
            ea.Rounded = false;

            string tipStr = String.Empty;
            switch (element)
            {
                case CallEggCurrentTooltip.TooltipPeerName:
                    tipStr = m_peerName;
                    break;
                case CallEggCurrentTooltip.TooltipPeerNumber:
                    tipStr = m_peerNumber;
                    break;
                case CallEggCurrentTooltip.TooltipOwnName:
                    tipStr = m_ownOrForwarderName;
                    break;
                case CallEggCurrentTooltip.TooltipOwnNumber:
                    tipStr = m_ownOrForwarderNumber;
                    break;
                case CallEggCurrentTooltip.TooltipLargeHookButton:
                    // Large button text follows its role: join, resume or accept when green, and
                    // open door, quit, leave, hang up the participant or hang up when red.
                    if (m_largeButtonIsHookOff)
                    {
                        if (IsOwnConferenceCall)
                        {
                            tipStr = UccUtils.GetString("TooltipCallEggJoinConference");
                        }
                        else if (m_lastCallEventParams.CallState == UccCallState.CallStateParked)
                        {
                            tipStr = UccUtils.GetString("TooltipCallEggResumeCall");
                        }
                        else
                        {
                            tipStr = UccUtils.GetString("TooltipCallEggAcceptCall");
                        }
                    }
                    else
                    {
                        if (m_largeButtonIsOpenDoor)
                        {
                            tipStr = UccUtils.GetString("TooltipCallEggOpenDoor");
                        }
                        else if (IsOwnConferenceCall && m_iAmTheConferenceAdmin)
                        {
                            tipStr = UccUtils.GetString("TooltipCallEggQuitConference");
                        }
                        else if (IsOwnConferenceCall)
                        {
                            tipStr = UccUtils.GetString("TooltipCallEggLeaveConference");
                        }
                        else if (IsConferenceCall && m_iAmTheConferenceAdmin)
                        {
                            tipStr = UccUtils.GetString("TooltipCallEggHangupConferencePeer");
                        }
                        else
                        {
                            tipStr = UccUtils.GetString("TooltipCallEggHangupCall");
                        }
                    }
                    break;
                case CallEggCurrentTooltip.TooltipSmallHookButton:
                    // Small button quits the own conference, hangs up parked or doorline calls,
                    // and otherwise rejects.
                    if (IsOwnConferenceCall)
                    {
                        tipStr = UccUtils.GetString("TooltipCallEggQuitConference");
                    }
                    else if (m_lastCallEventParams.CallState == UccCallState.CallStateParked)
                    {
                        tipStr = UccUtils.GetString("TooltipCallEggHangupCall");
                    }
                    else if (m_largeButtonIsOpenDoor)
                    {
                        tipStr = UccUtils.GetString("TooltipCallEggHangupCall");
                    }
                    else
                    {
                        tipStr = UccUtils.GetString("TooltipCallEggRejectCall");
                    }
                    break;
                case CallEggCurrentTooltip.TooltipOwnConfSelfSpeakers:
                    tipStr = UccUtils.GetString("TooltipCallEggMuteOwnSpeakers");
                    break;
                case CallEggCurrentTooltip.TooltipOwnConfSelfMicrophone:
                    if (m_iAmTheConferenceAdmin)
                    {
                        tipStr = UccUtils.GetString("TooltipCallEggMuteOwnMicrophoneAdmin");
                    }
                    else
                    {
                        tipStr = UccUtils.GetString("TooltipCallEggMuteOwnMicrophone");
                    }

                    break;
                case CallEggCurrentTooltip.TooltipOwnConfSelfWantToSpeak:
                    tipStr = UccUtils.GetString("TooltipCallEggWantToSpeak");
                    break;
                case CallEggCurrentTooltip.TooltipOwnConfAllSpeakers:
                    tipStr = UccUtils.GetString("TooltipCallEggUnMuteAllSpeakers");
                    break;
                case CallEggCurrentTooltip.TooltipOwnConfAllMicrophone:
                    tipStr = UccUtils.GetString("TooltipCallEggUnMuteAllMicrophones");
                    break;
                case CallEggCurrentTooltip.TooltipPeerConfPeerSpeakers:
                    tipStr = UccUtils.GetString("TooltipCallEggMutePeerSpeakers");
                    break;
                case CallEggCurrentTooltip.TooltipPeerConfPeerMicrophone:
                    tipStr = UccUtils.GetString("TooltipCallEggMutePeerMicrophoneAdmin");
                    break;
                case CallEggCurrentTooltip.TooltipPeerConfPeerChat:
                    tipStr = UccUtils.GetString("TooltipCallEggMutePeerChat");
                    break;
                case CallEggCurrentTooltip.TooltipSelfMute:
                    tipStr = UccUtils.GetString("TooltipCallEggMuteOwnMicrophone");
                    break;
                case CallEggCurrentTooltip.TooltipCallForwardType:
                    // Forward type text is chosen here; types not listed leave the text empty, so
                    // no tooltip appears.
                    switch (m_lastCallEventParams.ForwardType)
                    {
                        case UccForwardType.TRANSFER:
                            tipStr = UccUtils.GetString("TooltipCallEggTransferredCall");
                            break;
                        case UccForwardType.BL_BACK:
                            tipStr = UccUtils.GetString("TooltipCallEggReturnedFromBlindTransfer");
                            break;
                        case UccForwardType.BLINDTRANSFER:
                            tipStr = UccUtils.GetString("TooltipCallEggBlindTransfer");
                            break;
                        case UccForwardType.CFI:
                            tipStr = UccUtils.GetString("TooltipCallEggRedirectOnBusy");
                            break;
                        case UccForwardType.CFU:
                            tipStr = UccUtils.GetString("TooltipCallEggRedirectInteractive");
                            break;
                        case UccForwardType.CFB:
                            tipStr = UccUtils.GetString("TooltipCallEggRedirectTimeout");
                            break;
                            tipStr = UccUtils.GetString("TooltipCallEggRedirectAlways");
                            break;
                        case UccForwardType.NONE:
                            tipStr = UccUtils.GetString("TooltipCallEggPickedUpCall");
                            break;
                    }

                    break;
            }
            if (String.IsNullOrEmpty(tipStr))
            {
                return;
            }
            ea.ToolTip = tipStr;


            //user vars
            ea.Appearance.BackColor = m_formatTooltip.BackColor;
            // Style goes both on the show arguments and on the shared default controller, so the
            // hint looks the same whichever settings the controller applies.
            ea.Appearance.ForeColor = m_formatTooltip.ForeColor;
            ea.Appearance.BorderColor = m_formatTooltip.BorderColor;
            Font tt_font = new Font(m_formatTooltip.Font, m_formatTooltip.FontSize, m_formatTooltip.FontUnit);
            ea.Appearance.Font = tt_font;
            ea.AppearanceTitle.Font = tt_font;
            ea.AppearanceTitle.ForeColor = m_formatTooltip.ForeColor;

            //default controller vars
            defaultToolTipController.DefaultController.ToolTipStyle = ToolTipStyle.Windows7;
            // A new Font is created from the tooltip format each time a tooltip is shown.
            defaultToolTipController.DefaultController.Appearance.BackColor = m_formatTooltip.BackColor;
            defaultToolTipController.DefaultController.Appearance.ForeColor = m_formatTooltip.ForeColor;
            defaultToolTipController.DefaultController.Appearance.BorderColor = m_formatTooltip.BorderColor;
            defaultToolTipController.DefaultController.Appearance.Options.UseBackColor = true;
            defaultToolTipController.DefaultController.Appearance.Font = tt_font;
            defaultToolTipController.DefaultController.AppearanceTitle.Font = tt_font;
            defaultToolTipController.DefaultController.AppearanceTitle.ForeColor = m_formatTooltip.ForeColor;

            // AutoHide was disabled above; the hint stays until HidePopUps hides it.
            defaultToolTipController.DefaultController.ShowHint(ea);
        }

        /// <summary>
        /// Always called from UI thread
        /// </summary>
        private void HidePopUps()
        {
            // Stops a pending delayed tooltip, hides any visible one and forgets the hovered
            // element.
            timerDelayPopUp.Stop();
            defaultToolTipController.DefaultController.HideHint();
            m_mouseOverElement = CallEggCurrentTooltip.None;
        }

        private void VisualCallEgg_MouseEnter(object sender, EventArgs e)
        {
            // Entering starts from a clean state, so the first mouse move detects an element
            // change.
            HidePopUps();
        }

        private bool NeedsRepaintOnMoveOrPress(CallEggCurrentTooltip elem)
        {
            // Elements whose image changes with hover or press; text elements only show tooltips
            // and need no repaint.
            switch (elem)
            {
                case CallEggCurrentTooltip.TooltipLargeHookButton:
                case CallEggCurrentTooltip.TooltipSmallHookButton:
                case CallEggCurrentTooltip.TooltipOwnConfSelfSpeakers:
                case CallEggCurrentTooltip.TooltipOwnConfSelfMicrophone:
                case CallEggCurrentTooltip.TooltipOwnConfSelfWantToSpeak:
                case CallEggCurrentTooltip.TooltipOwnConfAllSpeakers:
                case CallEggCurrentTooltip.TooltipOwnConfAllMicrophone:
                case CallEggCurrentTooltip.TooltipPeerConfPeerSpeakers:
                case CallEggCurrentTooltip.TooltipPeerConfPeerMicrophone:
                case CallEggCurrentTooltip.TooltipPeerConfPeerChat:
                case CallEggCurrentTooltip.TooltipSelfMute:
                    return true;
            }

            return false;
        }

        private void VisualCallEgg_MouseLeave(object sender, EventArgs e)
        {
            HidePopUps();

            // A repaint is needed only if something was hovered or pressed before the state was
            // cleared.
            bool geometryRelevantData = m_mouseOverElement != CallEggCurrentTooltip.None || m_mousePressed;
            CallEggCurrentTooltip oldMouseOver = m_mouseOverElement;
            m_mouseOverElement = CallEggCurrentTooltip.None;
            m_mousePressed = false;

            if (!geometryRelevantData)
            {
                return;
            }

            if (!NeedsRepaintOnMoveOrPress(oldMouseOver))
            {
                return;
            }

            // Update small and large button
            CalculateCallStateVisualization();
            // Recomputes with no hovered element, so the previously highlighted button or icon
            // goes back to its normal image.
            CalculateMicroAndSpeakerIcons();
            TriggerRePaint(oldMouseOver);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Only an element change matters; moving inside one element neither restarts the
            // tooltip delay nor repaints.
            CallEggCurrentTooltip currElem = GetMouseOverElement();
            CallEggCurrentTooltip oldMouseOver = m_mouseOverElement;
            if (currElem != m_mouseOverElement)
            {
                HidePopUps();

                m_mouseOverElement = currElem;

                // Update small and large button
                CalculateCallStateVisualization();
                // Hover images depend on m_mouseOverElement, which must be updated first.
                CalculateMicroAndSpeakerIcons();

                // Start timer
                if (currElem != CallEggCurrentTooltip.None)
                {
                    // Tooltip appears after the one second designer interval unless the pointer
                    // moves to another element first.
                    timerDelayPopUp.Start();
                }

                // Trigger repaint for both, old and current element
                if (oldMouseOver != CallEggCurrentTooltip.None && NeedsRepaintOnMoveOrPress(oldMouseOver))
                {
                    // Both the old and the new element are repainted, so the old highlight
                    // disappears and the new one appears.
                    TriggerRePaint(oldMouseOver);
                }
                if (m_mouseOverElement != CallEggCurrentTooltip.None && NeedsRepaintOnMoveOrPress(m_mouseOverElement))
                {
                    TriggerRePaint(m_mouseOverElement);
                }
            }
        }

        private void VisualCallEgg_MouseDown(object sender, MouseEventArgs mouseEvnt)
        {
            // Commands fire on left press, not on release; right clicks are handled by MouseUp.
            if (mouseEvnt.Button != MouseButtons.Left)
            {
                return;
            }

            m_mousePressed = true;

            // Call state may have timed out.
            CalculateCallStateVisualization();

            // Visual state was refreshed first so this hit test and the hook decisions use the
            // current call state.
            CallEggCurrentTooltip elem = GetMouseOverElement();
            switch (elem)
            {
                case CallEggCurrentTooltip.TooltipSmallHookButton:
                    m_logger.Info("Small hook button clicked");
                    SmallHookButtonClicked();
                    break;
                case CallEggCurrentTooltip.TooltipLargeHookButton:
                    m_logger.Info("Large hook button clicked");
                    LargeHookButtonClicked();
                    break;
                case CallEggCurrentTooltip.TooltipOwnConfSelfSpeakers:
                    // Toggles listening for our own line, based on the last known conference
                    // state.
                    m_serverConnection.ListenToConference(LastConferenceCallEventParams.UciCallId, !LastConferenceCallEventParams.Listening);
                    break;
                case CallEggCurrentTooltip.TooltipOwnConfSelfMicrophone:
                    // Alternative action, mute all but me
                    if (m_iAmTheConferenceAdmin && KeyboardHelper.IsKeyPressed(17))
                    {
                        // Alternative action while the key checked by KeyboardHelper is held: only
                        // this line may speak in the room.
                        m_serverConnection.OnlyOneCanSpeakInRoom(LastConferenceCallEventParams.UciCallId);
                    }
                    else
                    {
                        m_serverConnection.MuteToConference(LastConferenceCallEventParams.UciCallId, !LastConferenceCallEventParams.Muted);
                    }
                    break;
                case CallEggCurrentTooltip.TooltipOwnConfSelfWantToSpeak:
                    m_serverConnection.WantToTalkToConference(LastConferenceCallEventParams.UciCallId);
                    break;
                case CallEggCurrentTooltip.TooltipOwnConfAllSpeakers:
                    if (!m_iAmTheConferenceAdmin)
                    {
                        return;
                    }
                    // All speakers and all microphones act on the room id, not on a single call.
                    m_serverConnection.AllHearInRoom(LastConferenceCallEventParams.RoomId);
                    break;
                case CallEggCurrentTooltip.TooltipOwnConfAllMicrophone:
                    if (!m_iAmTheConferenceAdmin)
                    {
                        return;
                    }
                    m_serverConnection.AllCanSpeakInRoom(LastConferenceCallEventParams.RoomId);
                    break;
                case CallEggCurrentTooltip.TooltipPeerConfPeerSpeakers:
                    if (!m_iAmTheConferenceAdmin)
                    {
                        return;
                    }
                    m_serverConnection.ListenToConference(LastConferenceCallEventParams.UciCallId, !LastConferenceCallEventParams.Listening);
                    break;
                case CallEggCurrentTooltip.TooltipPeerConfPeerMicrophone:
                    if (!m_iAmTheConferenceAdmin)
                    {
                        return;
                    }

                    // Alternative action, mute all but this
                    if (KeyboardHelper.IsKeyPressed(17))
                    {
                        m_serverConnection.OnlyOneCanSpeakInRoom(LastConferenceCallEventParams.UciCallId);
                    }
                    else
                    {
                        m_serverConnection.MuteToConference(LastConferenceCallEventParams.UciCallId, !LastConferenceCallEventParams.Muted);
                    }
                    break;
                case CallEggCurrentTooltip.TooltipSelfMute:
                    // Toggles mute of the SIP call on this client.
                    m_serverConnection.MuteSipCall(m_lastCallEventParams.UciCallId, !m_lastCallEventParams.IsSipCallMuted);
                    break;
                case CallEggCurrentTooltip.TooltipPeerConfPeerChat:
                    if (String.IsNullOrEmpty(LastConferenceCallEventParams.PeerJabberId))
                    {
                        return;
                    }

                    if (!m_serverConnection.IsInstantMessagingAllowed)
                    {
                        return;
                    }
                    m_serverConnection.CreateChatSession(LastConferenceCallEventParams.PeerJabberId, true);
                    break;
            }

            // Element under the pointer is repainted so its pressed image shows; the admin guards
            // above return before this.
            TriggerRePaint(elem);
        }
        #endregion +++ Timer delayed PopUp

        private void TriggerRePaint(CallEggCurrentTooltip elem)
        {
            // Whole card is rendered again, but only the element's rectangle is invalidated, so
            // the screen updates just that area.
            DrawIntoCachedBitmap();

            Rectangle rectTrigger;
            switch (elem)
            {
                case CallEggCurrentTooltip.TooltipDoorlinePicture:
                    rectTrigger = m_rectDoorlineImage;
                    break;

                case CallEggCurrentTooltip.TooltipLargeHookButton:
                case CallEggCurrentTooltip.TooltipSmallHookButton:
                    // Hook area spans both buttons and their socket: with Width 304 and unit scale
                    // it starts at x 209 and is 85 wide and 56 high, below the vertical egg
                    // offset.
                    rectTrigger = new Rectangle(UccSkinManager.UpScale(209, true) + Width - UccSkinManager.UpScale(304, true), m_verticalOffsetEgg + UccSkinManager.UpScale(8, true), UccSkinManager.UpScale(85, true), UccSkinManager.UpScale(56, true));
                    break;

                case CallEggCurrentTooltip.TooltipDoorlineAvatar:
                    // Avatar area (10, 7, 58, 58); it is not shifted by m_verticalOffsetEgg.
                    rectTrigger = new Rectangle(UccSkinManager.UpScale(10, true), UccSkinManager.UpScale(7, true), UccSkinManager.UpScale(58, true), UccSkinManager.UpScale(58, true));
                    break;

                case CallEggCurrentTooltip.TooltipOwnConfAllMicrophone:
                    rectTrigger = m_rectConfIconAllMicrophone;
                    break;

                case CallEggCurrentTooltip.TooltipOwnConfAllSpeakers:
                    rectTrigger = m_rectConfIconAllSpeakers;
                    break;

                case CallEggCurrentTooltip.TooltipOwnConfSelfMicrophone:
                    rectTrigger = m_rectConfIconSelfMicrophone;
                    break;

                case CallEggCurrentTooltip.TooltipOwnConfSelfSpeakers:
                    rectTrigger = m_rectConfIconSelfSpeakers;
                    break;

                case CallEggCurrentTooltip.TooltipOwnConfSelfWantToSpeak:
                    rectTrigger = m_rectConfIconSelfWantToSpeak;
                    break;

                case CallEggCurrentTooltip.TooltipPeerConfPeerChat:
                    rectTrigger = m_rectConfIconPeerChat;
                    break;

                case CallEggCurrentTooltip.TooltipPeerConfPeerMicrophone:
                    rectTrigger = m_rectConfIconPeerMicrophone;
                    break;

                case CallEggCurrentTooltip.TooltipSelfMute:
                    rectTrigger = m_rectIconSelfMute;
                    break;

                case CallEggCurrentTooltip.TooltipPeerConfPeerSpeakers:
                    rectTrigger = m_rectConfIconPeerSpeakers;
                    break;

                default:
                    // Repaint complete egg
                    Invalidate();
                    return;
            }

            Invalidate(rectTrigger);
        }

        internal void TriggerRePaint()
        {
            // Full refresh: render everything and invalidate the whole control.
            DrawIntoCachedBitmap();
            Invalidate();
        }

        /// <summary>
        /// Renders the whole card into a new bitmap of the current size. Layers go background,
        /// avatar, egg bubble with hook buttons, texts and icons, doorline picture, conference
        /// icons, then the bitmap is swapped in under the lock. Any exception leaves the previous
        /// drawing in place.
        /// </summary>
        private void DrawIntoCachedBitmap()
        {
            try
            {
                Color backgroundColorControl = m_formatCallControl.BackColor;
                Color backgroundColorEgg = m_formatCallEgg.BackColor;
                Bitmap image = new Bitmap(Width, Height);
                using (Graphics g = Graphics.FromImage(image))
                {
                    // Values independent of call state
                    Brush backgroundBrushControl = UccSkinManager.GetSolidColorBrush(backgroundColorControl);
                    // Control background fills everything; the egg background fills only between
                    // the left and right end images, from the egg offset down.
                    Brush backgroundBrushEgg = UccSkinManager.GetSolidColorBrush(backgroundColorEgg);

                    // Draw background
                    if (m_callEggBackgroundLeft != null && m_callEggBackgroundRight != null)
                    {
                        g.SmoothingMode = SmoothingMode.None;
                        Rectangle rectBackgroundArea = new Rectangle(0, 0, Width, Height);
                        g.FillRectangle(backgroundBrushControl, rectBackgroundArea);
                        Rectangle rectBackgroundEggArea = new Rectangle(m_callEggBackgroundLeft.Width, m_verticalOffsetEgg, Width - m_callEggBackgroundLeft.Width - m_callEggBackgroundRight.Width, Height - m_verticalOffsetEgg);
                        g.FillRectangle(backgroundBrushEgg, rectBackgroundEggArea);
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(m_callEggBackgroundLeft, 0, m_verticalOffsetEgg);
                        g.DrawImage(m_callEggBackgroundRight, Width - m_callEggBackgroundRight.Width, m_verticalOffsetEgg);
                    }

                    // Draw avatar
                    Bitmap avatarToDraw = m_avatarImage;
                    bool peerAlreadyNamedAndPixelized = false;
                    // Parked calls use the dimmed avatar and disabled text colors; new calls get
                    // the dimmed avatar with normal texts.
                    switch (CallState)
                    {
                        case UccCallState.CallStateParked:
                            avatarToDraw = m_avatarImageParkedCall;
                            peerAlreadyNamedAndPixelized = true;
                            break;

                        case UccCallState.CallStateNone:
                            avatarToDraw = m_avatarImageParkedCall;
                            break;

                        // In this state the conference overlays apply: want-to-speak while muted
                        // and asking, speaking while talking and not muted.
                        case UccCallState.CallStateCCBS:
                            // Test speaking and wish to speak indicator
                            if (LastConferenceCallEventParams.WantToSpeak != 0 && LastConferenceCallEventParams.Muted)
                            {
                                avatarToDraw = m_avatarImageWantToSpeak;
                            }
                            else if (LastConferenceCallEventParams.Talking && !LastConferenceCallEventParams.Muted)
                            {
                                avatarToDraw = m_avatarImageSpeaking;
                            }
                            break;
                    }
                    if (avatarToDraw != null)
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(avatarToDraw, UccSkinManager.UpScale(11, true), m_verticalOffsetEgg + UccSkinManager.UpScale(10, true));
                    }

                    // Draw chat bubble
                    if (m_callEggHead != null && m_callEggBody != null && m_callEggTail != null)
                    {
                        // Bubble body fills the gap between head and tail. At Width 304 with unit
                        // scale: head at 4, body from 4 + 68 = 72 to the tail at 304 - 68 - 3 =
                        // 233, so 161 wide.
                        int leftBubbleBodyBorder = UccSkinManager.UpScale(4, true);
                        int rightBubbleBodyBorder = Width - m_callEggTail.Width - UccSkinManager.UpScale(3, true);
                        int leftBubbleHead = leftBubbleBodyBorder + m_callEggHead.Width;
                        int bubbleOffsetVertical = m_verticalOffsetEgg + UccSkinManager.UpScale(3, true);

                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.DrawImage(m_callEggHead, leftBubbleBodyBorder, bubbleOffsetVertical);
                        g.DrawImage(m_callEggTail, rightBubbleBodyBorder, bubbleOffsetVertical);

                        ImageAttributes attributesOpaqueBodyBorder = new ImageAttributes();
                        attributesOpaqueBodyBorder.SetWrapMode(WrapMode.Tile);
                        g.SmoothingMode = SmoothingMode.None;
                        g.InterpolationMode = InterpolationMode.NearestNeighbor;
                        // Tiling with nearest neighbor keeps the 2 unit slice crisp when stretched
                        // over the body width.
                        g.DrawImage(m_callEggBody, new Rectangle(leftBubbleHead, bubbleOffsetVertical, rightBubbleBodyBorder - leftBubbleHead, m_callEggBody.Height), 0, 0, m_callEggBody.Width, m_callEggBody.Height, GraphicsUnit.Pixel, attributesOpaqueBodyBorder);

                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        if (m_hasHookButton)
                        {
                            if (m_pairHookButton)
                            {
                                // Pair layout: socket, small red button with its symbol, large
                                // green button with its symbol.
                                g.DrawImage(m_hookBackground, Width - UccSkinManager.UpScale(94, true), m_verticalOffsetEgg + UccSkinManager.UpScale(11, true));
                                g.DrawImage(m_smallHookButton, Width - UccSkinManager.UpScale(92, true), m_verticalOffsetEgg + UccSkinManager.UpScale(24, true));
                                g.DrawImage(m_smallHookOverlay, Width - UccSkinManager.UpScale(87, true), m_verticalOffsetEgg + UccSkinManager.UpScale(29, true));
                                g.DrawImage(m_largeHookButton, Width - UccSkinManager.UpScale(62, true), m_verticalOffsetEgg + UccSkinManager.UpScale(13, true));
                                g.DrawImage(m_largeHookOverlay, Width - UccSkinManager.UpScale(55, true), m_verticalOffsetEgg + UccSkinManager.UpScale(21, true));
                                // Hit circles are derived from the drawn button sizes. A 26 unit
                                // small button gives radius 13 and center (Width - 79, offset +
                                // 37); a 48 unit large one gives radius 24 and center (Width - 38,
                                // offset + 37).
                                m_smallHookButtonRadius = m_smallHookButton.Width / 2f;
                                m_smallHookButtonCenter = new PointF(Width - UccSkinManager.UpScale(92, true) + m_smallHookButtonRadius, m_verticalOffsetEgg + UccSkinManager.UpScale(24, true) + m_smallHookButtonRadius);

                                m_largeHookButtonRadius = m_largeHookButton.Width / 2f;
                                m_largeHookButtonCenter = new PointF(Width - UccSkinManager.UpScale(62, true) + m_largeHookButtonRadius, m_verticalOffsetEgg + UccSkinManager.UpScale(13, true) + m_largeHookButtonRadius);
                            }
                            else
                            {
                                g.DrawImage(m_largeHookButton, Width - UccSkinManager.UpScale(62, true), m_verticalOffsetEgg + UccSkinManager.UpScale(13, true));
                                g.DrawImage(m_largeHookOverlay, Width - UccSkinManager.UpScale(54, true), m_verticalOffsetEgg + UccSkinManager.UpScale(21, true));

                                // Without the small button its hit circle is cleared, so
                                // IsOnSmallHookButton fails.
                                m_smallHookButtonCenter = new PointF(0, 0);
                                m_smallHookButtonRadius = 0;

                                m_largeHookButtonRadius = m_largeHookButton.Width / 2f;
                                m_largeHookButtonCenter = new PointF(Width - UccSkinManager.UpScale(62, true) + m_largeHookButtonRadius, m_verticalOffsetEgg + UccSkinManager.UpScale(13, true) + m_largeHookButtonRadius);
                            }
                        }
                    }

                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    // Draw texts / numbers
                    if (!String.IsNullOrEmpty(m_peerName))
                    {
                        // Parked calls draw all texts in the disabled colors.
                        g.DrawString(m_peerName, m_fontPeerName, peerAlreadyNamedAndPixelized ? m_brushPeerNameDisabled : m_brushPeerName, m_rectPeerName, m_drawStringFormat);
                    }

                    if (IsConferenceCall && IsOwnConferenceCall)
                    {
                        // No drawings
                    }
                    else
                    {
                        // Own conference cards and doorline calls draw no number line.
                        if (!m_isDoorlineCall && !String.IsNullOrEmpty(m_peerNumber))
                        {
                            g.DrawString(m_peerNumber, m_fontPeerNumber, peerAlreadyNamedAndPixelized ? m_brushPeerNumberDisabled : m_brushPeerNumber, m_rectPeerNumber, m_drawStringFormat);
                        }
                    }

                    // Separator, forward icon, self-mute icon and own texts exist only for plain,
                    // non-doorline calls.
                    if (IsConferenceCall == false && m_isDoorlineCall == false)
                    {
                        // Draw separator line
                        g.DrawLine(peerAlreadyNamedAndPixelized ? m_penSeparatorLineDisabled : m_penSeparatorLine, m_offsetSeparatorLine, new Point(m_offsetSeparatorLine.X + m_widthSeparatorLine, m_offsetSeparatorLine.Y));

                        if (m_showCallForwarder)
                        {
                            // Draw call forwarded icon
                            Image iconImage = null;
                            // Blind transfer and its return share one icon, the redirect types
                            // share another, and every other forward type uses the transfer icon.
                            switch (m_lastCallEventParams.ForwardType)
                            {
                                case UccForwardType.BLINDTRANSFER:
                                case UccForwardType.BL_BACK:
                                    iconImage = m_iconCallBlindTransferred;
                                    break;
                                case UccForwardType.CFU:
                                case UccForwardType.CFI:
                                case UccForwardType.CFB:
                                    iconImage = m_iconCallRedirected;
                                    break;
                                default:
                                    iconImage = m_iconCallTransferred;
                                    break;
                            }
                            if (iconImage != null)
                            {
                                g.DrawImage(iconImage, m_rectCallForwardedIcon);
                            }
                        }

                        if (m_showSelfMute && m_iconSelfMute != null)
                        {
                            g.DrawImage(m_iconSelfMute, m_rectIconSelfMute);
                        }

                        // Draw own / forwarder texts / numbers
                        if (!String.IsNullOrEmpty(m_ownOrForwarderName))
                        {
                            g.DrawString(m_ownOrForwarderName, m_fontOwnOrForwarderName, peerAlreadyNamedAndPixelized ? m_brushOwnOrForwarderNameDisabled : m_brushOwnOrForwarderName, m_rectOwnOrForwarderName, m_drawStringFormat);
                        }

                        if (!String.IsNullOrEmpty(m_ownOrForwarderNumber))
                        {
                            g.DrawString(m_ownOrForwarderNumber, m_fontOwnOrForwarderNumber, peerAlreadyNamedAndPixelized ? m_brushOwnOrForwarderNumberDisabled : m_brushOwnOrForwarderNumber, m_rectOwnOrForwarderNumber, m_drawStringFormat);
                        }
                    }

                    if (m_hasDoorlineImage)
                    {
                        #region +++ Draw doorline image or video frame
                        // Frame is cleared with the egg color first, so the picture's margins
                        // never show stale pixels; the picture is drawn once the first download
                        // has arrived.
                        g.SmoothingMode = SmoothingMode.None;
                        g.FillRectangle(backgroundBrushEgg, m_rectDoorlineImageFrame);
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        if (m_doorlineImage != null)
                        {
                            g.DrawImage(m_doorlineImage, m_rectDoorlineImage);
                        }
                        #endregion
                    }

                    if (IsConferenceCall)
                    {
                        if (IsOwnConferenceCall)
                        {
                            g.DrawImage(m_confIconSelf, m_rectConfIconSelf.Location);
                            g.DrawImage(m_confIconSelfSpeakers, m_rectConfIconSelfSpeakers.Location);
                            Point offsetSepIcon = new Point(m_rectConfIconSelfSpeakers.Location.X + UccSkinManager.UpScale(22, true), m_rectConfIconSelfSpeakers.Location.Y);
                            g.DrawLine(m_penIconSeparatorOwnConfCall, offsetSepIcon, new Point(offsetSepIcon.X, offsetSepIcon.Y + UccSkinManager.UpScale(16, true)));

                            g.DrawImage(m_confIconSelfMicrophone, m_rectConfIconSelfMicrophone.Location);
                            if (m_confIconSelfWantToSpeakToShow != null)
                            {
                                offsetSepIcon = new Point(m_rectConfIconSelfMicrophone.Location.X + UccSkinManager.UpScale(22, true), m_rectConfIconSelfMicrophone.Location.Y);
                                g.DrawLine(m_penIconSeparatorOwnConfCall, offsetSepIcon, new Point(offsetSepIcon.X, offsetSepIcon.Y + UccSkinManager.UpScale(16, true)));
                                g.DrawImage(m_confIconSelfWantToSpeakToShow, m_rectConfIconSelfWantToSpeak.Location);
                            }

                            if (m_iAmTheConferenceAdmin)
                            {
                                g.DrawImage(m_confIconAll, m_rectConfIconAll.Location);
                                g.DrawImage(m_confIconAllSpeakers, m_rectConfIconAllSpeakers.Location);
                                offsetSepIcon = new Point(m_rectConfIconAllSpeakers.Location.X + UccSkinManager.UpScale(22, true), m_rectConfIconAllSpeakers.Location.Y);
                                g.DrawLine(m_penIconSeparatorOwnConfCall, offsetSepIcon, new Point(offsetSepIcon.X, offsetSepIcon.Y + UccSkinManager.UpScale(16, true)));
                                g.DrawImage(m_confIconAllMicrophone, m_rectConfIconAllMicrophone.Location);
                            }
                        }
                        else
                        {
                            // Participant icons; the chat icon and its separator are drawn only
                            // when chat is possible, matching IsOnPeerChat.
                            g.DrawImage(m_confIconPeerSpeakers, m_rectConfIconPeerSpeakers.Location);
                            Point offsetSepIcon = new Point(m_rectConfIconPeerSpeakers.Location.X + UccSkinManager.UpScale(22, true), m_rectConfIconPeerSpeakers.Location.Y);
                            g.DrawLine(m_penIconSeparatorPeerConfCall, offsetSepIcon, new Point(offsetSepIcon.X, offsetSepIcon.Y + UccSkinManager.UpScale(16, true)));

                            g.DrawImage(m_confIconPeerMicrophone, m_rectConfIconPeerMicrophone.Location);

                            if (!string.IsNullOrEmpty(LastConferenceCallEventParams.PeerJabberId) && m_serverConnection.IsInstantMessagingAllowed)
                            {
                                offsetSepIcon = new Point(m_rectConfIconPeerMicrophone.Location.X + UccSkinManager.UpScale(19, true), m_rectConfIconPeerMicrophone.Location.Y);
                                g.DrawLine(m_penIconSeparatorPeerConfCall, offsetSepIcon, new Point(offsetSepIcon.X, offsetSepIcon.Y + UccSkinManager.UpScale(16, true)));
                                g.DrawImage(m_confIconPeerChat, m_rectConfIconPeerChat.Location);
                            }
                        }
                    }
                }

                // Swap image for drawing and dispose existing one. We might be painted by UI or a worker thread...
                lock (m_paintBufferLock)
                {
                    // Swap and disposal happen under the same lock OnPaint holds while drawing, so
                    // a bitmap being painted is never disposed.
                    Bitmap tempImage = m_cachedDrawing;
                    m_cachedDrawing = image;
                    if (tempImage != null)
                    {
                        tempImage.Dispose();
                        tempImage = null;
                    }
                }
            }
            catch (System.Exception)
            {
                // Suppress
            }
        }

        /// <summary>
        /// (Re-)paints the complete call egg with the graphics that was previously created.
        /// This method is typically called by the Refresh() method of the .NET framework and we trigger this with the appropriate Invalidate(Rectangle) call.
        /// See http://msdn2.microsoft.com/en-us/library/aa984296(VS.80).aspx for an overview of how the Paint method works. Even the documentation says that you usually need not call this method, doing so provides a more fluid user interface. 
        /// This method supplies a PaintEventArgs that contains the graphics used to paint the control and the rectangle and the clipping region specify the bounds of the control that you should paint.
        /// </summary>
        /// <param name="paintEventArgs"></param>
        protected override void OnPaint(PaintEventArgs paintEventArgs)
        {
            // Paints by copying m_cachedDrawing; nothing is computed here.
            try
            {
                // Painting is skipped while the main form is resizing.
                if (m_mainForm.IsResizing)
                {
                    m_logger.Trace("Ignore -> is resizing");
                    return;
                }

                // When the invalidated area is exactly the video rectangle, the video window
                // covers it and there is nothing to paint.
                if (ShowingPeerVideoInCallEgg)
                {
                    if (paintEventArgs.ClipRectangle.Equals(m_rectDoorlineImage))
                    {
                        // Do nothing, video panel has been brought to front across call egg
                        return;
                    }
                }



                // No CompositingMode.SourceCopy: under Mono's libgdiplus the first paint of a new card drawn
                // that way stayed black; the cached bitmap is opaque, so the default mode gives the same pixels.
                // Not required as there are no alpha transition, really
                paintEventArgs.Graphics.CompositingQuality = CompositingQuality.HighSpeed;
                // We need a flat buffer, rather than anti aliased and dither
                paintEventArgs.Graphics.SmoothingMode = SmoothingMode.HighSpeed;

                // In EngineCS parent and child windows do not overlay -> we need to adapt the clip region
                if (ShowingPeerVideoInCallEgg)
                {
                    // Builds a clip region covering the invalidated rectangle minus the video
                    // rectangle and assigns it to the graphics.
                    if (paintEventArgs.ClipRectangle.IntersectsWith(m_rectDoorlineImage))
                    {
                        // Prepare clip region which is the whole control portions with a hole in the middle, where the video window is
                        Region clipRegion = new Region(paintEventArgs.ClipRectangle);
                        clipRegion.Exclude(m_rectDoorlineImage);
                        paintEventArgs.Graphics.Clip = clipRegion;
                    }
                }

                lock (m_paintBufferLock)
                {
                    // Without a finished drawing yet, the area is left as it is.
                    Bitmap drawing = m_cachedDrawing;
                    if (drawing == null)
                    {
                        return;
                    }

                    paintEventArgs.Graphics.SetClip(paintEventArgs.ClipRectangle);
                    // Whole bitmap is drawn at the origin; GDI+ clipping limits it to the
                    // invalidated area, which makes partial invalidation cheap.
                    paintEventArgs.Graphics.DrawImage(drawing, new Point(0, 0));
                }
            }
            catch (System.Exception)
            {
                // Suppress
            }
        }


        /// <summary>
        /// Opaque card painted entirely in OnPaint, so a background pass would only cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Suppress
        }


        /// <summary>
        /// To avoid flickering. Refer to http://msdn.microsoft.com/en-us/library/ms229631(VS.90).aspx
        /// This method is called as a result of any window message and lets you handle or redirect messages. 
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Returning nonzero marks the background as erased, so Windows does not fill it before
            // OnPaint.
            if (m.Msg == 0x14) // WM_ERASEBKGND
            {
                // Suppresss
                m.Result = new IntPtr(1);
                return;
            }

            base.WndProc(ref m);
        }

        private void timerDelayPopUp_Tick(object sender, EventArgs e)
        {
            // Stopping makes the timer one-shot per hover; OnMouseMove starts it again for the
            // next element.
            timerDelayPopUp.Stop();
            if (IsDisposed)
            {
                return;
            }
            // Again, called from UI
            TriggerAsyncPopUp();
        }

        #region +++ SetImageAsync code
        /// <summary>
        /// This method may not be called on UI thread!
        /// </summary>
        /// <param name="img"></param>
        private void SetImageAsync(Image img)
        {
            // Called from the download task; the image is handed to the UI thread through the main
            // form and is dropped when the control is disposed or invalid.
            if (IsDisposed)
            {
                return;
            }

            if (!m_valid)
            {
                return;
            }

            try
            {
                m_mainForm.BeginInvoke((Action)(() =>
                {
                    SetImage(img);
                }));
            }
            catch (Exception)
            {
                // Suppress
            }
        }

        /// <summary>
        /// Called on the UI thread by SetImageAsync()
        /// </summary>
        /// <param name="img"></param>
        private void SetImage(Image img)
        {
            // Runs on the UI thread. The new image is scaled to the media rectangle, the previous
            // scaled image is disposed, and only the picture rectangle is repainted.
            if (IsDisposed)
            {
                return;
            }

            if (!m_valid)
            {
                return;
            }

            try
            {
                Bitmap previousImage = m_doorlineImage;
                // Scaling happens before the old bitmap is disposed, so the field never points at
                // a disposed image.
                m_doorlineImage = ImageUtils.AdjustSizeAndCenter(img, m_rectDoorlineImage.Width, m_rectDoorlineImage.Height);
                previousImage?.Dispose();
                TriggerRePaint(CallEggCurrentTooltip.TooltipDoorlinePicture);
            }
            catch (Exception)
            {
                // Suppress
            }
            finally
            {
                // Only the scaled copy is kept.
                img.Dispose();
            }
        }
        #endregion

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            // Runs on the UI thread every 500 ms while a camera picture is active; the URL is
            // copied so the task uses a stable value.
            string doorlineUrl = m_lastCallEventParams.DoorlineCamUrl;
            if (String.IsNullOrEmpty(doorlineUrl))
            {
                return;
            }

            lock (m_locker)
            {
                // At most one download is in flight; ticks during a slow download are skipped
                // instead of queuing requests.
                if (m_downloadTask != null)
                {
                    if (m_downloadTask.IsCompleted)
                    {
                        m_downloadTask = null;
                    }
                    else
                    {
                        return; // Don't kill our server by sending it multiple requests within update interval
                    }
                }

                
                // Download runs on the thread pool; a null result or any exception skips this
                // round and the next tick tries again.
                m_downloadTask = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            // Downloaded with empty user and password arguments.
                            Image img = ImageUtils.GetImageFromUrl(doorlineUrl, string.Empty, string.Empty);

                            if (img == null)
                            {
                                return;
                            }

                            SetImageAsync(img);
                        }
                        catch (Exception)
                        {
                            // Just eat messages
                        }
                    }
                );

            }
        }

        #region +++ Statistic callbacks
        private void OnTimerGetRtpStats(object state)
        {
            // Runs once on a pool thread 4 seconds after connecting. Every early return covers a
            // state in which the call or connection is gone.
            try
            {
                string uciCallid = m_lastCallEventParams.UciCallId;
                if (String.IsNullOrEmpty(uciCallid))
                {
                    return;
                }

                if (!m_valid)
                {
                    return;
                }

                if (m_serverConnection?.PhoneClient == null)
                {
                    return;
                }

                uint tx, rx, txLoss, rxLoss;
                if (!m_serverConnection.PhoneClient.GetRtpStats(uciCallid, out tx, out rx, out txLoss, out rxLoss))
                {
                    return;
                }

                // Sending without receiving means the peer's audio never arrives; for example tx
                // 200, rx 0 logs an error and shows a tray warning through the UI thread.
                if (tx > 0 && rx == 0)
                {
                    m_logger.Error("Call {0}: packets tx: {1}, rx: {2}, loss tx: {3}, rx: {4}", m_lastCallEventParams.UciCallId, tx, rx, txLoss, rxLoss);
                    m_mainForm?.BeginInvoke(new Action(() =>
                    {
                        m_mainForm.ShowStatusMessageOnTrayIcon(UccUtils.GetString("MessageWarningNoRtpPacketsReceived"), ToolTipIcon.Warning, true, false);
                    }));
                }
                else
                {
                    m_logger.Trace("Call {0}: packets tx: {1}, rx: {2}, loss tx: {3}, rx: {4}", m_lastCallEventParams.UciCallId, tx, rx, txLoss, rxLoss);
                }
            }
            catch (Exception)
            {
                // Suppress
            }
        }

        private void OnTimerGetVideoRtpStats(object state)
        {
            // Runs every second on a pool thread and only looks at calls with an incoming video
            // window.
            try
            {
                string uciCallid = m_lastCallEventParams.UciCallId;
                if (String.IsNullOrEmpty(uciCallid))
                {
                    return;
                }

                if (m_lastCallEventParams.HWndPeerVideo == 0)
                {
                    return;
                }

                if (!m_lastCallEventParams.IsReceivingVideo)
                {
                    return;
                }

                if (!m_valid)
                {
                    return;
                }

                if (m_serverConnection?.PhoneClient == null)
                {
                    return;
                }

                uint tx, rx, txLoss, rxLoss;
                if (!m_serverConnection.PhoneClient.GetVideoRtpStats(uciCallid, out tx, out rx, out txLoss, out rxLoss))
                {
                    return;
                }

                m_logger.Trace("Call {0}: packets tx: {1}, rx: {2}, loss tx: {3}, rx: {4}", m_lastCallEventParams.UciCallId, tx, rx, txLoss, rxLoss);

                // Video counts as flowing when the received counter grew since the last tick.
                // Counters 500 then 500 give false; if the previous value was true, that is a
                // change.
                bool targetReceivingVideoRtpPackets = rx > m_receivedVideoRtpPacketCount;
                bool changed = targetReceivingVideoRtpPackets != m_receivingVideoRtpPackets;
                m_receivedVideoRtpPacketCount = rx;
                m_receivingVideoRtpPackets = targetReceivingVideoRtpPackets;

                // Without a change, nothing needs to be recomputed.
                if (!changed)
                {
                    return;
                }

                m_receivingVideoRtpPacketsChanged = true;

                // Layout of call egg must be recalculated
                m_mainForm?.BeginInvoke(new Action(() =>
                {
                    // Passes the stored parameters again, so every field comparison in
                    // UpdateCallState sees no difference and only the RTP flag forces video
                    // placement and layout. When HasPeerVideo turns false while the video is in
                    // its own window, that update closes the video panel.
                    bool dontCare = false;
                    UpdateCallState(m_lastCallEventParams, ref dontCare);
                    m_widgetCall.OnVideoPanelAddedOrRemovedFromCallEgg();
                }));
            }
            catch (Exception)
            {
                // Suppress
            }
        }
        #endregion
    }
}
