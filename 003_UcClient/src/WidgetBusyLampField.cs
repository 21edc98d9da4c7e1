/*
 * Shows one function key as a busy lamp field: a composited left image with phone status, avatar,
 * chat bubble, DND and redirection icons, a middle area with the name and a status line, and a
 * right border carrying an expand or blind-transfer button. Server events and main-form connection
 * events update m_functionKey and the connection flags, then ShowAvatarAndStates, ShowMiddleArea
 * and ShowRightBorder rebuild cached bitmaps that the Paint handler only draws. Load runs
 * CalculateLayout before ApplySkin because the three builders read the layout rectangles it
 * computes. Mouse movement is mapped to hover regions that open tooltips after a timer delay or
 * request call and redirection data whose replies come back through OnUccEvent. Clicks, the
 * context menu and drag and drop become calls, transfers, chats or raised events.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using UccAPI;
using UccWrapper;

namespace UcClient {
    public partial class WidgetBusyLampField : UccDragDropControl, InterfaceWidget {
        #region member variables

        /// <summary>
        /// Colours and skin formats are static, so every instance shares them. ApplySkinStatic
        /// reloads them, and each instance uses the new values the next time it rebuilds its
        /// bitmaps or paints.
        /// </summary>
        private static Color m_mouseOverBackgroundColor = Color.White;
        private static Color m_regularBackgroundColor = Color.White;
        private static UccSkinFormat m_formatName = UccSkinManager.GetFormat("BusyLampFields", "BlfName");
        private static UccSkinFormat m_formatChatPresenceMessage = UccSkinManager.GetFormat("BusyLampFields", "BlfChatPresenceMessage");
        private static UccSkinFormat m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");
        private static UccSkinFormat m_formatInfoPopUp = UccSkinManager.GetFormat("BusyLampFields", "BlfInfoPopUp");
        private static UccSkinFormat m_formatCallGrabbingInfoPopUp = UccSkinManager.GetFormat("BusyLampFields", "BlfCallGrabbingPopUp");
        private static UccSkinFormat m_formatChatSession = UccSkinManager.GetFormat("ChatManager", "ChatSession");
        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Current snapshot of the key. OnUccEvent replaces it whenever a state event with the same
        /// Id arrives, so code that reads state from it always sees the latest event.
        /// </summary>
        private UccFunctionKey m_functionKey;
        private UccServerConnection m_serverConnection;
        private FormMain m_mainForm;
        private BarManager m_barManager;

        // Visualization sizes
        // upscaling should be done in CalculateLayout();
        // all images are at native size because of possible GDI+ bugs
        private Size m_sizeAvatar = new Size(32, 32);
        /// <summary>
        /// These values are the native sizes at 100% scale. CalculateLayout overwrites them with
        /// upscaled values. At the default width of 180 the parts sit side by side: left border
        /// 0..49, middle 49..161, right border 161..180.
        /// </summary>
        private Size m_sizePhoneStatusImage = new Size(44, 36);
        private Size m_sizeChatBubbleBackground = new Size(13, 14);
        private Size m_sizeIconChatState = new Size(13, 11);
        private Size m_sizeBlfTail = new Size(8, 36);
        private Rectangle m_rectLeftBorder = new Rectangle(0, 0, 49, 36);
        private Rectangle m_rectMiddleArea = new Rectangle(49, 0, 112, 36);
        private Rectangle m_rectOwnName = new Rectangle(56, 4, 27, 15);
        private Rectangle m_rectOwnChatState = new Rectangle(56, 19, 27, 15);
        private Rectangle m_rectRightBorder = new Rectangle(161, 0, 19, 36);
        /// <summary>
        /// Together with m_lastCalculatedBlfVisualizationType this forms the cache key of
        /// CalculateLayout. It starts at 0x0, so the first call always computes.
        /// </summary>
        private Size m_lastCalculatedSize = new Size(0, 0);

        // Mouse over button areas
        private Rectangle completeButton;
        /// <summary>
        /// Hit area of the expand or blind-transfer button. It is deliberately larger than the
        /// button and extends past the control's right and bottom edges, so in practice it covers
        /// the lower right corner. It stays empty for quick dial keys, and an empty rectangle never
        /// contains a point.
        /// </summary>
        private Rectangle expandOrBlindTransferButtonClickArea;
        /// <summary>
        /// The tooltip areas are recomputed by ShowAvatarAndStates each time the left image is
        /// built. DND and redirection areas are reset to Rectangle.Empty when their icon is not
        /// shown, which disables their hover region.
        /// </summary>
        private Rectangle chatStateTooltipArea;
        private Rectangle dndStateTooltipArea;
        private Rectangle redirectionsStateTooltipArea;
        private Rectangle telephonyStateStatusTooltipArea;

        // Menu
        private static readonly Size m_menuIconSize =
            new Size(16, 16);
        /// <summary>
        /// Initial value is only the cache key's starting point. The real type is
        /// m_visualizationType, and CalculateLayout recomputes whenever the two differ.
        /// </summary>
        private BlfVisualizationType m_lastCalculatedBlfVisualizationType = BlfVisualizationType.BlfRegularExpandOverlay;

        // Parent control wo redirect tooltips
        private Control m_popUpParent = null;
        /// <summary>
        /// Screen rectangle of m_popUpParent. When a parent is set, pop-ups are placed relative to
        /// this rectangle instead of this control's own screen position.
        /// </summary>
        private Rectangle m_screenRectanglePopUpParent;

        // Drawing / Animation
        private Image m_leftBorderImage = null;
        private Image m_leftBorderImageAnimated = null;
        /// <summary>
        /// Created in the constructor without a due time, so it does not fire until StartAnimation
        /// calls Change. It also serves as the lock object for StartAnimation, StopAnimation and
        /// DrawFrameAsync.
        /// </summary>
        private System.Threading.Timer m_timerLeftBorderSprite;
        /// <summary>
        /// The sprite fields are filled by ShowAvatarAndStates when the key is ringing and read by
        /// DrawFrameAsync. The index cycles from 0 to frame count minus one.
        /// </summary>
        private int m_currentIndexLeftBorderSprite;
        private Image m_leftBorderSprite;
        private int m_leftBorderSpriteFrameCount;
        private int m_leftBorderSpriteFrameWidth;
        private int m_leftBorderFrameDuration;
        private Point m_leftBorderSpriteOffset;
        private Image m_rightBorderImage = null;

        /// <summary>
        /// At most one extended pop-up exists at a time. Every Show*PopUp method disposes the
        /// previous one through HideTooltipEx before creating a new one.
        /// </summary>
        private BlfTooltipEx m_tooltipEx = null;

        // Displayed pop ups
        private BlfCurrentPopUp m_mouseOverElement = BlfCurrentPopUp.None;

        // Appearance
        private readonly bool m_isQuickDial;
        private bool m_isFaxNumberSelectionBlf = false;
        private bool m_isPhoneNumberSelectionBlf = false;
        /// <summary>
        /// True only inside DrawBlfsForChatBubble. It makes Paint fill the whole control with the
        /// chat session background before drawing.
        /// </summary>
        private bool m_isPaintingForChatMessage = false;
        private bool m_isContextMenuVisible = false;
        private bool m_isMouseOverExpandOrBlindTransferButton = false;

        // Additional Features
        private bool m_isSelfBlf = false;
        private bool m_isCallGrabbingAllowed = false;

        // Connection states
        private bool m_isTelephonyConnected = false;
        private bool m_isUciConnected = false;

        // Chat Bubble
        private BlfVisualizationType m_visualizationType;

        /// <summary>
        /// Serializes DrawBlfsForChatBubble, which temporarily changes hover state to render two
        /// snapshots.
        /// </summary>
        private readonly object m_paintingLock = new object();

        /// <summary>
        /// Second text line drawn in the middle area. ShowMiddleArea builds it, and Paint only
        /// reads it.
        /// </summary>
        private string m_labelChatStateText = string.Empty;

        /// <summary>
        /// Per-instance id taken from the static counter in the constructor. The first control
        /// created gets 1, the next 2, and so on.
        /// </summary>
        private int m_uniqueBlfId = 1;
        private static int m_nextUniqueBlfId = 1;

        public bool SuppressDefaultKeyPressAction = false;
        public bool SuppressDoubleClick = false;
        public bool IsDummyBlf = false;

        #endregion

        #region constructor/destructor

        /// <summary>
        /// Stores dependencies and copies the main form's connection flags so the first render
        /// reflects them. Mouse handlers are attached later in Load, and the layout is computed
        /// there as well.
        /// </summary>
        public WidgetBusyLampField(UccFunctionKey functionKey, UccServerConnection serverConnection, FormMain mainWindow, BarManager barManager, BlfVisualizationType blfVisualizationType) {
            m_uniqueBlfId = m_nextUniqueBlfId++;
            m_serverConnection = serverConnection;
            m_mainForm = mainWindow;
            m_barManager = barManager;
            m_functionKey = functionKey;
            m_isQuickDial = functionKey.KeyType == UccFunctionKeyType.TypeQuickDial;
            m_visualizationType = blfVisualizationType;

            m_isTelephonyConnected = m_mainForm.TelephonyConnected;
            m_isUciConnected = m_mainForm.UciConnected;

            // The callback runs on a thread-pool thread. OnDrawFrame therefore marshals the
            // drawing to the main form's UI thread.
            m_timerLeftBorderSprite = new System.Threading.Timer(OnDrawFrame);

            // Self-BLF and call-grabbing checks use the function key's identity, which quick dial
            // keys do not have. For quick dial both flags keep their default false.
            if (!m_isQuickDial) {
                m_isSelfBlf = mainWindow.IsSelfBlf(m_functionKey);
                CheckIfCallGrabbingIsAllowed();
            }

            completeButton = Rectangle.Empty;
            expandOrBlindTransferButtonClickArea = Rectangle.Empty;
            chatStateTooltipArea = Rectangle.Empty;
            dndStateTooltipArea = Rectangle.Empty;
            redirectionsStateTooltipArea = Rectangle.Empty;
            telephonyStateStatusTooltipArea = Rectangle.Empty;

            // Runs after the rectangles are set, so the designer's Load, SizeChanged and Paint
            // handlers never see uninitialized hit areas.
            InitializeComponent();

            SuppressDefaultKeyPressAction = false;
            SuppressDoubleClick = false;
            DragEnter += WidgetBusyLampField_DragEnter;
            DragOver += WidgetBusyLampField_DragOver;
            DragDrop += WidgetBusyLampField_DragDrop;
            Disposed += WidgetBusyLampField_Disposed;

            m_tooltipEx = null;

            // disable default drag drop available for controls
            InitializeDragDrop(false);
        }

        /// <summary>
        /// Tears down in order. Pop-ups and the animation timer are stopped first so no callback
        /// touches disposed images. Then event subscriptions, including those on the long-lived
        /// main form, are removed, the cached border images are disposed, and the public events are
        /// cleared so subscribers are released.
        /// </summary>
        private void WidgetBusyLampField_Disposed(object sender, EventArgs e) {
            try {
                // HidePopUps stops the delay timer and disposes any open extended tooltip.
                // StopAnimation takes the sprite lock and stops the timer.
                HidePopUps();
                StopAnimation();

                // uninit our drag drop
                UnInitializeDragDrop(false);

                // unhook from events
                Disposed -= WidgetBusyLampField_Disposed;
                DragEnter -= WidgetBusyLampField_DragEnter;
                DragOver -= WidgetBusyLampField_DragOver;
                DragDrop -= WidgetBusyLampField_DragDrop;

                m_mainForm.ConnectionStateChanged -= m_mainForm_ConnectionStateChanged;
                m_mainForm.PropertyChanged -= m_mainForm_PropertyChanged;

                MouseEnter -= OnMouseEnter;
                MouseMove -= OnMouseMove;
                MouseLeave -= OnMouseLeave;

                if (m_leftBorderImage != null) {
                    m_leftBorderImage.Dispose();
                }
                if (m_rightBorderImage != null) {
                    m_rightBorderImage.Dispose();
                }

                m_timerLeftBorderSprite.Dispose();

                FunctionKeyPressed = null;
                MenuItemClicked = null;

                DestroyHandle();
            }
            catch (Exception) {
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Applies scaled size limits, computes the layout, renders all three parts, then starts
        /// listening to the main form and to mouse events. Chat bubbles have no minimum size
        /// because their width is only the two borders.
        /// </summary>
        private void WidgetBusyLampField_Load(object sender, EventArgs e) {
            MaximumSize = UccSkinManager.UpScaleSize(450, 36);
            Height = UccSkinManager.UpScale(36);

            if (m_visualizationType == BlfVisualizationType.BlfChatBubble) {
                MinimumSize = new Size(0, 0);
            }
            else {
                MinimumSize = UccSkinManager.UpScaleSize(160, 36);
            }

            AllowDrop = true;

            CalculateLayout();
            ApplySkin();

            // Subscribed here and not in the constructor, so connection changes only trigger
            // redraws once the control is loaded. The Disposed handler removes both subscriptions.
            m_mainForm.ConnectionStateChanged += m_mainForm_ConnectionStateChanged;
            m_mainForm.PropertyChanged += m_mainForm_PropertyChanged;

            // Whole-control hit rectangle used for call-grab hover detection. CalculateLayout
            // rebuilds it whenever the size changes.
            completeButton = new Rectangle(0, 0, Width, Height);

            MouseEnter += OnMouseEnter;
            MouseMove += OnMouseMove;
            MouseLeave += OnMouseLeave;
        }

        /// <summary>
        /// Refreshes both connection flags from the main form. Chat bubbles keep the flags but skip
        /// the redraw because their image is produced through DrawBlfsForChatBubble.
        /// </summary>
        private void m_mainForm_ConnectionStateChanged(object sender, EventArgs e) {
            m_isTelephonyConnected = m_mainForm.TelephonyConnected;
            m_isUciConnected = m_mainForm.UciConnected;

            if (m_visualizationType == BlfVisualizationType.BlfChatBubble) {
                return;
            }

            // false means a full rebuild. If the key is ringing, the sprite animation is
            // restarted.
            ShowAvatarAndStates(false);
        }

        #endregion

        #region public stuff

        /// <summary>
        /// Raised on a single left click, Enter, or a double click in selection mode. Handlers are
        /// called inside try/catch so a throwing subscriber is only logged.
        /// </summary>
        public event EventHandler FunctionKeyPressed;
        public event EventHandler MenuItemClicked;

        /// <summary>
        /// True while the mouse is over the expand or blind-transfer area. Callers read it to
        /// decide whether a key press should be treated as a blind transfer.
        /// </summary>
        public bool BlindCallTransferRequested => m_isMouseOverExpandOrBlindTransferButton;

        // Internal states
        internal bool IsMouseOver { get; private set; } = false;
        internal bool IsKeyboardSelected { get; private set; } = false;
        /// <summary>
        /// Any one of mouse hover, keyboard selection or an open context menu draws the field in
        /// its highlighted state.
        /// </summary>
        internal bool ShowMouseOver => (IsMouseOver || IsKeyboardSelected || m_isContextMenuVisible);
        public bool IsSelfBlf => m_isSelfBlf;
        internal int UniqeBlfId => m_uniqueBlfId;
        /// <summary>
        /// Setting either selection mode redraws the status line, which then shows the fax or phone
        /// number. Call-grabbing permission picks up the new value the next time
        /// CheckIfCallGrabbingIsAllowed runs, for example on hover.
        /// </summary>
        internal bool IsFaxNumberSelectionBlf {
            get => m_isFaxNumberSelectionBlf;
            set {
                m_isFaxNumberSelectionBlf = value;
                ShowMiddleArea();
            }
        }
        internal bool IsPhoneNumberSelectionBlf {
            get => m_isPhoneNumberSelectionBlf;
            set {
                m_isPhoneNumberSelectionBlf = value;
                ShowMiddleArea();
            }
        }

        /// <summary>
        /// An agent counts as free only when DND is off and the telephony state is Available or
        /// Ringing. Unavailable, Active, QueuePause and any unlisted state give false.
        /// </summary>
        internal bool IsFreeAgent {
            get {
                if (m_functionKey.UserState.DoNotDisturb) {
                    return false;
                }

                UccTelephonyUserState state = m_functionKey.UserState.TelephonyState;
                switch (state) {
                    case UccTelephonyUserState.Unavailable:
                    case UccTelephonyUserState.Active:
                    case UccTelephonyUserState.QueuePause:
                        return false;
                    case UccTelephonyUserState.Available:
                    case UccTelephonyUserState.Ringing:
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Reacts only to the TelephonyConnected property. It refreshes both flags and redraws
        /// exactly as m_mainForm_ConnectionStateChanged does.
        /// </summary>
        private void m_mainForm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(m_mainForm.TelephonyConnected)) {
                m_isTelephonyConnected = m_mainForm.TelephonyConnected;
                m_isUciConnected = m_mainForm.UciConnected;

                if (m_visualizationType == BlfVisualizationType.BlfChatBubble) {
                    return;
                }

                ShowAvatarAndStates(false);
            }
        }
        /// <summary>
        /// Recomputes the upscaled sizes and the horizontal split into left border, middle and
        /// right border. It runs only when the size or visualization type differs from the last
        /// run, so SizeChanged can call it freely.
        /// </summary>
        public void CalculateLayout() {
            if (m_lastCalculatedSize.Equals(Size)
                && (m_lastCalculatedBlfVisualizationType == m_visualizationType)) {
                return;
            }
            // The cache key is updated before Width and Height are changed below. Those changes
            // raise SizeChanged again and re-enter this method with the new size.
            m_lastCalculatedSize = Size;
            m_lastCalculatedBlfVisualizationType = m_visualizationType;

            m_sizeAvatar = UccSkinManager.UpScaleSize(32, 32);
            m_sizePhoneStatusImage = UccSkinManager.UpScaleSize(44, 36);
            m_sizeChatBubbleBackground = UccSkinManager.UpScaleSize(13, 14);
            m_sizeIconChatState = UccSkinManager.UpScaleSize(13, 11);
            m_sizeBlfTail = UccSkinManager.UpScaleSize(8, 36);

            m_rectLeftBorder = UccSkinManager.UpScaleRectangle(0, 0, 49, 36);
            m_rectMiddleArea = UccSkinManager.UpScaleRectangle(49, 0, 112, 36);
            m_rectOwnName = UccSkinManager.UpScaleRectangle(56, 4, 27, 15);
            m_rectOwnChatState = UccSkinManager.UpScaleRectangle(56, 19, 27, 15);
            m_rectRightBorder = UccSkinManager.UpScaleRectangle(161, 0, 19, 36);

            MaximumSize = UccSkinManager.UpScaleSize(450, 36);
            if (m_visualizationType == BlfVisualizationType.BlfChatBubble) {
                MinimumSize = new Size(0, 0);
            }
            else {
                MinimumSize = UccSkinManager.UpScaleSize(160, 36);
            }
            Height = UccSkinManager.UpScale(36);

            // The right border width depends on the type, and the middle area takes whatever is
            // left. Example for a regular field at 100% scale and width 180: the right border is
            // 19 wide at x 161, the middle is 161 - 49 = 112 wide, and the name rectangle is 112 -
            // (56 - 49) = 105 wide.
            switch (m_visualizationType) {
                case BlfVisualizationType.BlfChatBubble:
                    // Chat bubbles show only the two borders. A middle width of 0 makes Paint
                    // return before drawing any text.
                    Width = m_rectLeftBorder.Width + m_rectRightBorder.Width;
                    m_rectRightBorder.Location = new Point(Width - m_rectRightBorder.Width, 0);
                    m_rectMiddleArea.Width = 0;
                    m_rectOwnName.Width = 0;
                    m_rectOwnChatState.Width = m_rectOwnName.Width;
                    break;

                case BlfVisualizationType.BlfFavorite:
                    Width = m_rectLeftBorder.Width + m_rectRightBorder.Width;
                    m_rectRightBorder.Location = new Point(Width - m_rectRightBorder.Width, 0);
                    m_rectMiddleArea.Width = m_rectRightBorder.Location.X - m_rectMiddleArea.Location.X;
                    m_rectOwnName.Width = m_rectMiddleArea.Width - (m_rectOwnName.X - m_rectMiddleArea.X);
                    m_rectOwnChatState.Width = m_rectOwnName.Width;
                    break;

                // Blind-transfer layouts need a wider right border for the transfer icon. At width
                // 180 and 100% scale: border 32 at x 148, middle 99, name 92.
                case BlfVisualizationType.BlfRegularBlindTransferOverlay:
                case BlfVisualizationType.BlfRegularExpandOverlayDragDropWithBtOption:
                    m_rectRightBorder.Width = UccSkinManager.UpScale(32);
                    m_rectRightBorder.Location = new Point(Width - m_rectRightBorder.Width, 0);
                    m_rectMiddleArea.Width = m_rectRightBorder.Location.X - m_rectMiddleArea.Location.X;
                    m_rectOwnName.Width = m_rectMiddleArea.Width - (m_rectOwnName.X - m_rectMiddleArea.X);
                    m_rectOwnChatState.Width = m_rectOwnName.Width;
                    break;

                case BlfVisualizationType.BlfRegularExpandOverlay:
                default:
                    m_rectRightBorder.Width = UccSkinManager.UpScale(19);
                    m_rectRightBorder.Location = new Point(Width - m_rectRightBorder.Width, 0);
                    m_rectMiddleArea.Width = m_rectRightBorder.Location.X - m_rectMiddleArea.Location.X;
                    m_rectOwnName.Width = m_rectMiddleArea.Width - (m_rectOwnName.X - m_rectMiddleArea.X);
                    m_rectOwnChatState.Width = m_rectOwnName.Width;
                    break;
            }

            completeButton = new Rectangle(0, 0, Width, Height);
            // Quick dial keys have no expand button, so their click area stays empty and
            // IsOnExpandOrBlindTransferButton always returns false. At 100% scale for a regular
            // field the area starts at (156, 14).
            if (!m_isQuickDial) {
                expandOrBlindTransferButtonClickArea = new Rectangle(m_rectRightBorder.Location.X - UccSkinManager.UpScale(5), UccSkinManager.UpScale(14), m_rectRightBorder.Width + UccSkinManager.UpScale(50), m_rectRightBorder.Height + UccSkinManager.UpScale(50));
            }
        }
        public WidgetTypes WidgetType => WidgetTypes.WidgetBusyLampField;
        public UccFunctionKey FunctionKey => m_functionKey;

        /// <summary>
        /// Reloads the shared colours and formats after a skin change. Instances keep their cached
        /// bitmaps until ApplySkin or another rebuild runs, so call this before re-rendering the
        /// instances.
        /// </summary>
        public static void ApplySkinStatic() {
            m_mouseOverBackgroundColor = UccSkinManager.GetFormat("FunctionKeys", "FunctionKeyMouseOver").BackColor;
            m_regularBackgroundColor = UccSkinManager.GetFormat("FunctionKeys", "FunctionKeyRegular").BackColor;

            m_formatName = UccSkinManager.GetFormat("BusyLampFields", "BlfName");
            m_formatChatPresenceMessage = UccSkinManager.GetFormat("BusyLampFields", "BlfChatPresenceMessage");
            m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");
            m_formatInfoPopUp = UccSkinManager.GetFormat("BusyLampFields", "BlfInfoPopUp");
            m_formatCallGrabbingInfoPopUp = UccSkinManager.GetFormat("BusyLampFields", "BlfCallGrabbingPopUp");
            m_formatChatSession = UccSkinManager.GetFormat("ChatManager", "ChatSession");
        }

        /// <summary>
        /// Rebuilds all three cached images between SuspendLayout and ResumeLayout. Each builder
        /// invalidates only its own rectangle.
        /// </summary>
        public void ApplySkin() {
            SuspendLayout();

            ShowAvatarAndStates(false);
            ShowRightBorder();
            ShowMiddleArea();

            ResumeLayout();
        }
        public Image GetPanelIcon() {
            return null;
        }
        public string GetPanelTitle() {
            return string.Empty;
        }
        /// <summary>
        /// Self fields and the two selection modes never allow grabbing. Otherwise the main form
        /// decides from the key. This is re-run on hover, on key state events and before every
        /// grab, so the flag follows the current state.
        /// </summary>
        private void CheckIfCallGrabbingIsAllowed() {
            if (m_isSelfBlf || m_isFaxNumberSelectionBlf || m_isPhoneNumberSelectionBlf) {
                m_isCallGrabbingAllowed = false;
                return;
            }

            // m_mainForm reports back telephony capabilities already incorporating blf capabilities
            m_isCallGrabbingAllowed = m_mainForm.IsCallGrabbingAllowedForBlf(m_functionKey);
        }
        /// <summary>
        /// Dispatches server events. A state event for this key replaces the snapshot and redraws.
        /// Redirection and call-info replies are shown only if the mouse is still over the region
        /// that requested them and the reply is for this key's Id. Events for other keys are
        /// ignored.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent) {
            if (IsDisposed) {
                return;
            }

            UccEventType eventType = uccEvent.EventType;
            switch (eventType) {
                case UccEventType.UccFunctionKeyStateEvent: {
                    UccFunctionKeyStateEvent functionKeyStateEvent = (UccFunctionKeyStateEvent)uccEvent;
                    if (functionKeyStateEvent.FunctionKey.Id != m_functionKey.Id) {
                        return;
                    }

                    // The state event carries a full key snapshot, and every later read of avatar,
                    // name or user state uses this object.
                    m_functionKey = functionKeyStateEvent.FunctionKey;

                    CheckIfCallGrabbingIsAllowed();

                    // Chat bubble fields are not redrawn here. Their image comes from
                    // DrawBlfsForChatBubble snapshots.
                    if (m_visualizationType != BlfVisualizationType.BlfChatBubble) {
                        ShowAvatarAndStates(false);
                        ShowMiddleArea();
                    }
                }
                break;

                case UccEventType.UccGetRedirectionsForKeyAsyncEvent: {
                    if (m_mouseOverElement != BlfCurrentPopUp.PopUpRedirections) {
                        return;
                    }

                    UccGetRedirectionsForKeyAsyncEvent redirectAsyncEvent = (UccGetRedirectionsForKeyAsyncEvent)uccEvent;
                    if (redirectAsyncEvent.FunctionKeyId != m_functionKey.Id) {
                        return;
                    }

                    ShowRedirectionsPopUp(redirectAsyncEvent.Redirections);
                }
                break;

                case UccEventType.UccGetCallInfoForKeyAsyncEvent: {
                    // One call-info reply can serve two hover regions. The phone-state region
                    // shows the general call list, and the call-grab region shows only ringing
                    // calls. Any other region drops the reply.
                    switch (m_mouseOverElement) {
                        case BlfCurrentPopUp.TooltipPhoneState: {
                            UccGetCallInfoForKeyAsyncEvent callInfoEvent = (UccGetCallInfoForKeyAsyncEvent)uccEvent;
                            if (callInfoEvent.FunctionKeyId != m_functionKey.Id) {
                                return;
                            }

                            ShowCallInfoPopUp(callInfoEvent.CallInfos);
                        }
                        break;

                        case BlfCurrentPopUp.PopUpCallGrabbing: {
                            UccGetCallInfoForKeyAsyncEvent callInfoEvent = (UccGetCallInfoForKeyAsyncEvent)uccEvent;
                            if (callInfoEvent.FunctionKeyId != m_functionKey.Id) {
                                return;
                            }

                            ShowCallGrabbingPopUp(callInfoEvent.CallInfos);
                        }
                        break;
                    }
                }
                break;

                default:
                    break;
            }
        }

        #endregion

        #region chat presence bubble status

        /// <summary>
        /// Builds the small chat presence bubble: a green or red background plus a state icon drawn
        /// on top at (0,0). Quick dial keys and an unconnected chat link give null, because a
        /// disconnected link is treated as Unavailable, which has no bubble.
        /// </summary>
        private Image GetChatStateBubbleWithOverlay() {
            if (m_isQuickDial) {
                return null;
            }

            Image bubble = null;
            Image presence = null;

            UccXmppPresenceState state = m_functionKey.UserState.ChatPresence;
            if (!m_isUciConnected) {
                state = UccXmppPresenceState.Unavailable;
            }

            // Available and Chat map to green. DND, Away and ExtendedAway map to red. Every other
            // state returns null before any icon is rendered.
            switch (state) {
                case UccXmppPresenceState.Available:
                case UccXmppPresenceState.Chat:
                    bubble = UccSkinManager.RenderSvg("BusyLampFields", "icon_bubble_green.svg", m_sizeChatBubbleBackground);
                    break;

                case UccXmppPresenceState.DoNotDisturb:
                case UccXmppPresenceState.Away:
                case UccXmppPresenceState.ExtendedAway:
                    bubble = UccSkinManager.RenderSvg("BusyLampFields", "icon_bubble_red.svg", m_sizeChatBubbleBackground);
                    break;

                default:
                    bubble = null;
                    break;
            }

            if (bubble == null) {
                return null;
            }

            switch (state) {
                case UccXmppPresenceState.Unavailable:
                    presence = null;
                    break;

                case UccXmppPresenceState.Available:
                case UccXmppPresenceState.Chat:
                    presence = UccSkinManager.RenderSvg("BusyLampFields", "chatstatus_icon_check.svg", m_sizeIconChatState);
                    break;

                case UccXmppPresenceState.Away:
                case UccXmppPresenceState.ExtendedAway:
                    presence = UccSkinManager.RenderSvg("BusyLampFields", "chatstatus_icon_away.svg", m_sizeIconChatState);
                    break;

                case UccXmppPresenceState.DoNotDisturb:
                    presence = UccSkinManager.RenderSvg("BusyLampFields", "chatstatus_icon_dnd.svg", m_sizeIconChatState);
                    break;

                default:
                    presence = null;
                    break;
            }

            if (presence != null) {
                return ImageUtils.AddOverlay(bubble, presence, new Point(0, 0));
            }
            else {
                return bubble;
            }
        }

        #endregion

        #region avatar and state bitmap generation

        /// <summary>
        /// Builds the left image. The canvas is m_rectLeftBorder's size; on it go the phone status,
        /// an optional hover overlay, either the tail or a background fill, the avatar, the chat
        /// bubble, and the DND and redirection icons, in that order, so later layers sit on top. It
        /// also recomputes the tooltip hit areas. If the key is ringing the result becomes the base
        /// of the sprite animation. When updatingMouseOverOnly is true, a running animation keeps
        /// going and only its base image is swapped.
        /// </summary>
        private void ShowAvatarAndStates(bool updatingMouseOverOnly) {
            int width = m_rectLeftBorder.Width;
            int height = m_rectLeftBorder.Height;
            if (!m_isQuickDial) {
                if (m_functionKey.UserState.TelephonyState != UccTelephonyUserState.Ringing) {
                    StopAnimation();
                }
            }

            // The avatar becomes a grab-call button only while hovering a key whose state is
            // Unavailable, with telephony connected and grabbing allowed. Example: hovering a
            // ringing colleague's field shows the button, and moving away shows the portrait
            // again.
            bool grabCall = m_isTelephonyConnected && m_isCallGrabbingAllowed && IsMouseOver && (m_functionKey.State == UccFunctionKeyState.FunctionKeyStateUnavailable);
            Bitmap avatar = null;

            try {
                if (!grabCall) {
                    if (m_functionKey.Avatar != null) {
                        // The dummy portrait serves as an alpha mask. The real avatar is scaled
                        // and centred to its size and then takes over its transparency, which
                        // gives the photo the portrait's shape.
                        Bitmap alphaResult = UccSkinManager.RenderSvg("BusyLampFields", "blf_dummy_portrait_32x32.svg", m_sizeAvatar);

                        int destWidth = alphaResult.Width;
                        int destHeight = alphaResult.Height;

                        Bitmap avatarSquare = ImageUtils.AdjustSizeAndCenter(m_functionKey.Avatar, destWidth, destHeight);
                        avatar = ImageUtils.AddAlphaChannelFromBitmap(avatarSquare, alphaResult);
                        ImageUtils.FreeImageIfNotNull(ref avatarSquare);

                        bool darkenStatusBitmap = false;
                        // Photos are greyed when DND is on or the key state is Invalid or
                        // Unavailable. Quick dial keys and keys without an Id are never greyed.
                        if (m_isQuickDial || string.IsNullOrEmpty(m_functionKey.Id)) {
                            darkenStatusBitmap = false;
                        }
                        else if (m_functionKey.UserState.DoNotDisturb) {
                            darkenStatusBitmap = true;
                        }
                        else {
                            switch (m_functionKey.State) {
                                case UccFunctionKeyState.FunctionKeyStateInvalid:
                                case UccFunctionKeyState.FunctionKeyStateUnavailable:
                                    darkenStatusBitmap = true;
                                    break;

                                default:
                                    break;
                            }
                        }

                        if (darkenStatusBitmap && avatar != null) {
                            avatar = ImageUtils.GreyscaleBitmap(avatar);
                        }

                        Bitmap avatarBorder = UccSkinManager.RenderSvg("BusyLampFields", "portrait_rahmen_32x32.svg", m_sizeAvatar);
                        if (avatarBorder != null) {
                            avatar = ImageUtils.AddOverlay(avatar, avatarBorder, new Point(0, 0));
                        }
                    }
                }
            }
            catch (Exception) {
            }

            if (grabCall) {
                avatar = UccSkinManager.RenderSvg("BusyLampFields", "grab_call_but.svg", m_sizeAvatar);
            }

            // Falls back to the dummy portrait when there is no avatar or composing it failed, so
            // the avatar slot is never empty.
            if (avatar == null) {
                avatar = UccSkinManager.RenderSvg("BusyLampFields", "blf_dummy_portrait_32x32.svg", m_sizeAvatar);
            }

            Bitmap phone = UccSkinManager.RenderSvg("BusyLampFields", GetBlfTelephonyStateBitmapName(), m_sizePhoneStatusImage, true);
            Image chatState = GetChatStateBubbleWithOverlay();

            // The canvas takes its pixel format from the phone image, or from the avatar if there
            // is no phone image. If neither exists, nothing is composed and the previous image is
            // replaced by null.
            Image rightBorder = null;
            if (phone != null) {
                rightBorder = new Bitmap(width, height, phone.PixelFormat);
            }
            else if (avatar != null) {
                rightBorder = new Bitmap(width, height, avatar.PixelFormat);
            }
            else {
                rightBorder = null;
            }


            Size dndIconSize = UccSkinManager.UpScaleSize(13, 14);
            Image dndIcon = null;
            if (!m_isQuickDial) {
                if (m_functionKey.UserState.DoNotDisturb) {
                    dndIcon = UccSkinManager.RenderSvg("BusyLampFields", "icon_dnd.svg", dndIconSize);
                }
            }

            Image redirectIcon = null;
            if (!m_isQuickDial) {
                if (m_functionKey.UserState.RedirectAlways) {
                    redirectIcon = UccSkinManager.RenderSvg("BusyLampFields", "icon_redirect.svg", dndIconSize);
                }
            }

            try {
                if (rightBorder != null) {
                    Point phonePosition = UccSkinManager.UpScalePoint(0, 0);
                    Point chatStatePosition = UccSkinManager.UpScalePoint(36, 2);
                    Point avatarPosition = UccSkinManager.UpScalePoint(12, 2);
                    Point iconDndPosition = UccSkinManager.UpScalePoint(8, 1);
                    Point iconRedirectPosition = UccSkinManager.UpScalePoint(8, 21);
                    Point tailPosition = UccSkinManager.UpScalePoint(44, 0);

                    if (phone != null) {
                        rightBorder = ImageUtils.AddOverlay(rightBorder, phone, phonePosition);
                        if (ShowMouseOver) {
                            Bitmap phoneMouseOver = UccSkinManager.RenderSvg("BusyLampFields", "phone_status_mouse_over.svg", m_sizePhoneStatusImage, true);
                            if (phoneMouseOver != null) {
                                rightBorder = ImageUtils.AddOverlay(rightBorder, phoneMouseOver, phonePosition);
                            }
                        }

                        // Chat bubble and favorite layouts draw the first 5 columns of the tail
                        // image after the phone image, recoloured to the hover colour while
                        // highlighted. Other layouts fill the gap between the phone image and the
                        // left border's edge with the background colour. At 100% scale that gap is
                        // 49 - 44 = 5 pixels starting at x 44.
                        switch (m_visualizationType) {
                            case BlfVisualizationType.BlfChatBubble:
                            case BlfVisualizationType.BlfFavorite:
                                Bitmap tail = ImageUtils.GetImagePart(UccSkinManager.RenderSvg("BusyLampFields", "blf_tail.svg", m_sizeBlfTail), UccSkinManager.UpScalePoint(0, 0), UccSkinManager.UpScaleSize(5, 36));
                                if (tail != null) {
                                    if (ShowMouseOver) {
                                        tail = ImageUtils.RecolorBitmap(tail, m_mouseOverBackgroundColor);
                                    }

                                    rightBorder = ImageUtils.AddOverlay(rightBorder, tail, tailPosition);
                                }
                                break;

                            default:
                                Rectangle rectRemaining = new Rectangle(phone.Width, 0, m_rectLeftBorder.Width - phone.Width, m_rectLeftBorder.Height);
                                rightBorder = ImageUtils.AddRectangle(rightBorder, rectRemaining, ShowMouseOver ? m_mouseOverBackgroundColor : m_regularBackgroundColor);
                                break;
                        }
                    }

                    if (avatar != null) {
                        rightBorder = ImageUtils.AddOverlay(rightBorder, avatar, avatarPosition);
                    }

                    if (chatState != null) {
                        rightBorder = ImageUtils.AddOverlay(rightBorder, chatState, chatStatePosition);
                    }

                    if (dndIcon != null) {
                        rightBorder = ImageUtils.AddOverlay(rightBorder, dndIcon, iconDndPosition);
                        // Each icon hit area is the icon position expanded to a 16x16 square
                        // starting one pixel up and to the left. At 100% scale the DND icon at
                        // (8,1) gets the area (7,0,16,16).
                        dndStateTooltipArea = new Rectangle(iconDndPosition.X - UccSkinManager.UpScale(1), iconDndPosition.Y - UccSkinManager.UpScale(1), UccSkinManager.UpScale(16), UccSkinManager.UpScale(16));
                    }
                    else {
                        dndStateTooltipArea = Rectangle.Empty;
                    }

                    if (redirectIcon != null) {
                        rightBorder = ImageUtils.AddOverlay(rightBorder, redirectIcon, iconRedirectPosition);
                        redirectionsStateTooltipArea = new Rectangle(iconRedirectPosition.X - UccSkinManager.UpScale(1), iconRedirectPosition.Y - UccSkinManager.UpScale(1), UccSkinManager.UpScale(16), UccSkinManager.UpScale(16));
                    }
                    else {
                        redirectionsStateTooltipArea = Rectangle.Empty;
                    }

                    // The chat-state area is always set, even without a bubble. The telephony area
                    // covers the leftmost 21 pixels over the full height, so at 100% scale it
                    // overlaps the DND and redirection areas. GetMouseOverElementFromControlPoint
                    // resolves the overlap by checking those icons first.
                    chatStateTooltipArea = new Rectangle(chatStatePosition.X - UccSkinManager.UpScale(1), chatStatePosition.Y - UccSkinManager.UpScale(1), UccSkinManager.UpScale(16), UccSkinManager.UpScale(16));
                    telephonyStateStatusTooltipArea = new Rectangle(0, 0, UccSkinManager.UpScale(21), m_rectLeftBorder.Height);
                }
            }
            catch (Exception) {
            }

            try {
                if (!m_isQuickDial) {
                    // Ringing switches to sprite animation: 8 frames, each 8 pixels wide, cut from
                    // a 64x12 strip and shown every 200 ms, so one cycle lasts 1.6 s. The sprite
                    // is drawn at (1,12) over the composed image.
                    if (m_functionKey.UserState.TelephonyState == UccTelephonyUserState.Ringing) {
                        // A hover-only update keeps the running animation and its frame index. It
                        // swaps only the base image, which DrawFrameAsync picks up on its next
                        // tick.
                        if (updatingMouseOverOnly) {
                            Image old1 = m_leftBorderImage;
                            m_leftBorderImage = rightBorder;
                            if (old1 != null) {
                                old1.Dispose();
                                old1 = null;
                            }

                            Invalidate(m_rectLeftBorder);
                            return;
                        }

                        Image sprite = UccSkinManager.RenderSvg("BusyLampFields", "animation_ringing_all.svg", UccSkinManager.UpScaleSize(64, 12));
                        const int frameCount = 8;
                        int frameWidth = UccSkinManager.UpScale(8);
                        const int frameDuration = 200;

                        // The new image is published before the old one is disposed, so Paint
                        // always has a live image to draw.
                        Image old2 = m_leftBorderImage;
                        m_leftBorderImage = rightBorder;
                        if (old2 != null) {
                            old2.Dispose();
                            old2 = null;
                        }

                        m_leftBorderSprite = sprite;
                        m_leftBorderSpriteFrameCount = frameCount;
                        m_leftBorderSpriteFrameWidth = frameWidth;
                        m_leftBorderFrameDuration = frameDuration;
                        m_leftBorderSpriteOffset = UccSkinManager.UpScalePoint(1, 12);

                        StartAnimation();
                        return;
                    }
                }
            }
            catch (Exception) {
            }

            // Reached for every non-ringing state and for quick dial. It clears the animated frame
            // so Paint falls back to the static image set just below.
            StopAnimation();

            try {
                Image old = m_leftBorderImage;
                m_leftBorderImage = rightBorder;
                if (old != null) {
                    old.Dispose();
                    old = null;
                }
            }
            catch (Exception) {
            }

            Invalidate(m_rectLeftBorder);
        }

        #endregion

        #region right border

        /// <summary>
        /// Builds the right border image and sets its width per visualization type. Chat bubble:
        /// the last 3 tail columns plus a chat icon, 8 wide. Favorite: only the 3-column strip.
        /// Regular layouts: the full tail, with background fill and the expand or transfer icon, 19
        /// or 32 wide. It also recomputes the button click area to match where the icon is drawn.
        /// </summary>
        private void ShowRightBorder() {
            try {
                Image leftBorder = null;
                Image leftBorderOverlay = null;
                Bitmap tail = UccSkinManager.RenderSvg("BusyLampFields", "blf_tail.svg", m_sizeBlfTail);
                switch (m_visualizationType) {
                    case BlfVisualizationType.BlfChatBubble:
                        leftBorder = ImageUtils.GetImagePart(tail, UccSkinManager.UpScalePoint(5, 0), UccSkinManager.UpScaleSize(3, 36));
                        leftBorderOverlay = UccSkinManager.RenderSvg("BusyLampFields", "blf_tail_chat.svg", UccSkinManager.UpScaleSize(5, 10));
                        m_rectRightBorder.Width = UccSkinManager.UpScale(8);
                        break;

                    case BlfVisualizationType.BlfFavorite:
                        leftBorder = ImageUtils.GetImagePart(tail, UccSkinManager.UpScalePoint(5, 0), UccSkinManager.UpScaleSize(3, 36));
                        m_rectRightBorder.Width = UccSkinManager.UpScale(3);
                        break;

                    case BlfVisualizationType.BlfRegularBlindTransferOverlay:
                    case BlfVisualizationType.BlfRegularExpandOverlayDragDropWithBtOption:
                        leftBorder = tail;
                        m_rectRightBorder.Width = UccSkinManager.UpScale(32);
                        break;

                    case BlfVisualizationType.BlfRegularExpandOverlay:
                    default:
                        leftBorder = tail;
                        m_rectRightBorder.Width = UccSkinManager.UpScale(19);
                        break;
                }

                if (leftBorder == null) {
                    return;
                }

                // The canvas uses the width set in the switch above, so this method can change
                // m_rectRightBorder.Width independently of CalculateLayout.
                Bitmap rightBorder = new Bitmap(m_rectRightBorder.Width, m_rectRightBorder.Height, leftBorder.PixelFormat);

                switch (m_visualizationType) {
                    case BlfVisualizationType.BlfChatBubble:
                    case BlfVisualizationType.BlfFavorite: {
                        rightBorder = ImageUtils.AddOverlay(rightBorder, leftBorder, new Point(0, 0));
                        if (leftBorderOverlay != null) {
                            rightBorder = ImageUtils.AddOverlay(rightBorder, leftBorderOverlay, UccSkinManager.UpScalePoint(3, 6));
                            if (ShowMouseOver) {
                                rightBorder = ImageUtils.RecolorBitmap(rightBorder, m_mouseOverBackgroundColor);
                            }
                        }
                    }
                    break;

                    default: {
                        // The tail is right-aligned. Example at 100% scale with the 19-wide
                        // border: the left 11 pixels are filled with the background colour and the
                        // 8-pixel tail is drawn at x 11. With the 32-wide border the fill is 24
                        // wide.
                        if (leftBorder.Width < m_rectRightBorder.Width) {
                            Rectangle rectRemaining = new Rectangle(0, 0, m_rectRightBorder.Width - leftBorder.Width, m_rectRightBorder.Height);
                            rightBorder = ImageUtils.AddRectangle(rightBorder, rectRemaining, ShowMouseOver ? m_mouseOverBackgroundColor : m_regularBackgroundColor);
                            rightBorder = ImageUtils.AddOverlay(rightBorder, leftBorder, new Point(m_rectRightBorder.Width - leftBorder.Width, 0));
                        }
                        else {
                            rightBorder = ImageUtils.AddOverlay(rightBorder, leftBorder, new Point(0, 0));
                        }

                        // While highlighted the whole border is recoloured to the hover colour, so
                        // it matches the middle area that Paint fills with the same colour.
                        if (ShowMouseOver) {
                            rightBorder = ImageUtils.RecolorBitmap(rightBorder, m_mouseOverBackgroundColor);
                        }

                        // draw the expand or BT icon of the busy lamp field
                        Image rightBorderDecorations = null;

                        switch (m_visualizationType) {
                            case BlfVisualizationType.BlfRegularBlindTransferOverlay:
                            case BlfVisualizationType.BlfRegularExpandOverlayDragDropWithBtOption:
                                rightBorderDecorations = UccSkinManager.RenderSvg("BusyLampFields", "callm_icon_bt.svg", UccSkinManager.UpScaleSize(26, 16),
                                                                                  m_isMouseOverExpandOrBlindTransferButton ? UccColors.UccFillColorSelected : UccColors.UccTextColor);
                                break;

                            default:
                                if (!m_isQuickDial) {
                                    Size buttonSize = UccSkinManager.UpScaleSize(16, 16);
                                    rightBorderDecorations = UccSkinManager.RenderSvg("Common", "button_expand.svg", buttonSize,
                                                                                      m_isMouseOverExpandOrBlindTransferButton ? UccColors.UccFillColorSelected : UccColors.UccFillColorSelected);
                                }
                                break;
                        }

                        if (rightBorderDecorations != null) {
                            Point position;

                            // The icon position and click area differ per layout. With the
                            // blind-transfer layout at 100% scale and width 180, the border sits
                            // at x 148, so the area starts at (133, 6). The regular expand icon
                            // gives (156, 14).
                            switch (m_visualizationType) {
                                case BlfVisualizationType.BlfRegularBlindTransferOverlay:
                                case BlfVisualizationType.BlfRegularExpandOverlayDragDropWithBtOption:
                                    position = UccSkinManager.UpScalePoint(0, 11);
                                    expandOrBlindTransferButtonClickArea = new Rectangle(m_rectRightBorder.Location.X - UccSkinManager.UpScale(15), UccSkinManager.UpScale(6), m_rectRightBorder.Width + UccSkinManager.UpScale(50), m_rectRightBorder.Height + UccSkinManager.UpScale(50));
                                    break;

                                default:
                                    position = UccSkinManager.UpScalePoint(-3, 17);
                                    expandOrBlindTransferButtonClickArea = new Rectangle(m_rectRightBorder.Location.X - UccSkinManager.UpScale(5), UccSkinManager.UpScale(14), m_rectRightBorder.Width + UccSkinManager.UpScale(50), m_rectRightBorder.Height + UccSkinManager.UpScale(50));
                                    break;
                            }

                            rightBorder = ImageUtils.AddOverlay(rightBorder, rightBorderDecorations, position);
                        }
                    }
                    break;
                }

                // The replaced image is disposed only after the new one is stored and the area
                // invalidated, so a paint never sees a disposed image.
                Image old = m_rightBorderImage;
                m_rightBorderImage = rightBorder;

                Invalidate(m_rectRightBorder);

                if (old != null) {
                    old.Dispose();
                    old = null;
                }
            }
            catch (Exception) {
            }
        }

        #endregion

        #region name and status area

        /// <summary>
        /// Computes the status line text and repaints the middle area. Chat bubbles have no middle
        /// area and return at once.
        /// </summary>
        private void ShowMiddleArea() {
            try {
                if (m_visualizationType == BlfVisualizationType.BlfChatBubble) {
                    return;
                }

                if (!m_isQuickDial) {
                    // With numbers shown, the line joins the number and the presence message with
                    // " - ", or shows whichever one is non-empty. Example: number "200" and
                    // message "Lunch" give "200 - Lunch". In fax selection mode the fax number
                    // replaces the phone number.
                    if (Properties.Settings.Default.ShowPhoneNumberOnBlf || m_isPhoneNumberSelectionBlf || m_isFaxNumberSelectionBlf) {
                        string chatPresenceMessage = m_functionKey.UserState.ChatPresenceMessage;
                        string phoneNumber = m_functionKey.GetPrimaryPhoneNumber();
                        string faxNumber = m_functionKey.GetPrimaryFaxNumber();
                        string labelString = (IsFaxNumberSelectionBlf) ? faxNumber : phoneNumber;

                        if (string.IsNullOrEmpty(chatPresenceMessage)) {
                            m_labelChatStateText = labelString;
                        }
                        else if (string.IsNullOrEmpty(labelString)) {
                            m_labelChatStateText = chatPresenceMessage;
                        }
                        else {
                            m_labelChatStateText = labelString + " - " + chatPresenceMessage;
                        }
                    }
                    else {
                        m_labelChatStateText = m_functionKey.UserState.ChatPresenceMessage;
                    }
                }
                else {
                    m_labelChatStateText = String.Empty;
                }

                Invalidate(m_rectMiddleArea);
            }
            catch (Exception) {
            }
        }

        #endregion

        #region painting

        /// <summary>
        /// Draws only cached state: an optional chat background, the left image (the animated frame
        /// if one exists), the right border, then the middle background with the name and the
        /// status line. Exceptions are logged so one bad paint does not break the window.
        /// </summary>
        private void WidgetBusyLampField_Paint(object sender, PaintEventArgs e) {
            try {
                if (m_isPaintingForChatMessage) {
                    Brush backgroundColorBrush = UccSkinManager.GetSolidColorBrush(m_formatChatSession.BackColor);
                    e.Graphics.FillRectangle(backgroundColorBrush, ClientRectangle);
                }

                // paint left border either with optional sprite overlay or with non-animated image
                if (m_leftBorderImageAnimated != null) {
                    e.Graphics.DrawImage(m_leftBorderImageAnimated, m_rectLeftBorder.Location);
                }
                else if (m_leftBorderImage != null) {
                    e.Graphics.DrawImage(m_leftBorderImage, m_rectLeftBorder.Location);
                }

                // paint right border image
                if (m_rightBorderImage != null) {
                    e.Graphics.DrawImage(m_rightBorderImage, m_rectRightBorder.Location);
                }

                if (m_rectMiddleArea.Width == 0) {
                    return;
                }

                // paint background of the middle region
                Brush regularBackgroundColorBrush = UccSkinManager.GetSolidColorBrush(ShowMouseOver ? m_mouseOverBackgroundColor : m_regularBackgroundColor);
                e.Graphics.FillRectangle(regularBackgroundColorBrush, m_rectMiddleArea);

                // Fonts are built from the current static formats on each paint, so a skin change
                // shows up on the next repaint. DrawString into a rectangle clips and wraps text
                // to that rectangle.
                using (Font fontName = new Font(m_formatName.Font, m_formatName.FontSize, m_formatName.FontUnit)) {
                    Brush brushName = UccSkinManager.GetSolidColorBrush(m_formatName.ForeColor);
                    e.Graphics.DrawString(m_functionKey.Name, fontName, brushName, m_rectOwnName);
                }

                using (Font fontChatPresenceMessage = new Font(m_formatChatPresenceMessage.Font, m_formatChatPresenceMessage.FontSize, m_formatChatPresenceMessage.FontUnit)) {
                    Brush brushChatPresenceMessage = UccSkinManager.GetSolidColorBrush(m_formatChatPresenceMessage.ForeColor);
                    e.Graphics.DrawString(m_labelChatStateText, fontChatPresenceMessage, brushChatPresenceMessage, m_rectOwnChatState);
                }
            }
            catch (Exception ex) {
                m_logger.ErrorException("OnPaint", ex);
            }
        }

        #endregion

        #region animation

        /// <summary>
        /// Starts the timer only with a positive frame duration, more than one frame and a sprite.
        /// Otherwise the left image stays static. The frame index restarts at 0 and the timer
        /// period equals the frame duration.
        /// </summary>
        private void StartAnimation() {
            lock (m_timerLeftBorderSprite) {
                if (base.IsDisposed) {
                    return;
                }

                if (m_leftBorderFrameDuration <= 0) {
                    return;
                }
                if (m_leftBorderSpriteFrameCount <= 1) {
                    return;
                }
                if (m_leftBorderSprite == null) {
                    return;
                }

                m_currentIndexLeftBorderSprite = 0;
                m_timerLeftBorderSprite.Change(m_leftBorderFrameDuration, m_leftBorderFrameDuration);
            }
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. It only posts DrawFrameAsync to the main form's
        /// UI thread, where the image fields and Invalidate are used.
        /// </summary>
        private void OnDrawFrame(object sender) {
            if (base.IsDisposed) {
                return;
            }

            try {
                m_mainForm.BeginInvoke(new Action(() => {
                    DrawFrameAsync();
                }));
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Composes the next frame from the current base image and sprite under the sprite lock.
        /// Values are copied to locals first so the frame uses one consistent set. The index wraps
        /// after the last frame: with 8 frames it runs 0..7, and when it reaches 8 it is reset to
        /// 0.
        /// </summary>
        private void DrawFrameAsync() {
            lock (m_timerLeftBorderSprite) {
                try {
                    Image baseImage = m_leftBorderImage;
                    Image spriteImage = m_leftBorderSprite;
                    Point offset = m_leftBorderSpriteOffset;
                    int spriteFrameWidth = m_leftBorderSpriteFrameWidth;
                    int spriteFrameCount = m_leftBorderSpriteFrameCount;

                    if (baseImage == null) {
                        return;
                    }
                    if (spriteImage == null) {
                        return;
                    }

                    Bitmap combined = ImageUtils.AddSpriteOverlay(baseImage, spriteImage, offset, m_currentIndexLeftBorderSprite++, spriteFrameWidth);
                    if (m_currentIndexLeftBorderSprite >= spriteFrameCount) {
                        m_currentIndexLeftBorderSprite = 0;
                    }

                    Image old = m_leftBorderImageAnimated;
                    m_leftBorderImageAnimated = combined;

                    if (old == null) {
                        return;
                    }

                    old.Dispose();
                    old = null;

                    Invalidate(m_rectLeftBorder);
                }
                catch (Exception) {
                    return;
                }
            }
        }

        /// <summary>
        /// Stops the timer with Change(-1, -1), disposes the animated frame and drops the sprite
        /// reference. StartAnimation then refuses to run until ShowAvatarAndStates supplies a new
        /// sprite.
        /// </summary>
        private void StopAnimation() {
            lock (m_timerLeftBorderSprite) {
                if (IsDisposed) {
                    return;
                }

                Image oldAnimationImage = m_leftBorderImageAnimated;
                m_leftBorderImageAnimated = null;

                if (oldAnimationImage != null) {
                    oldAnimationImage.Dispose();
                }

                m_leftBorderSprite = null;
                m_timerLeftBorderSprite.Change(-1, -1);
            }
        }

        #endregion

        #region helper function to make the code a little more readable

        /// <summary>
        /// Picks the phone status image. Quick dial keys and keys without an Id get a neutral
        /// image. Available with DND on gets the DND image. Unavailable and any unlisted state get
        /// the offline image.
        /// </summary>
        private string GetBlfTelephonyStateBitmapName() {
            if (m_isQuickDial || string.IsNullOrEmpty(m_functionKey.Id)) {
                return "phone_status_alien.svg";
            }

            switch (m_functionKey.UserState.TelephonyState) {
                case UccTelephonyUserState.Active:
                    return "phone_status_active.svg";

                case UccTelephonyUserState.Ringing:
                    return "phone_status_ringing.svg";

                case UccTelephonyUserState.Available:
                    if (!m_functionKey.UserState.DoNotDisturb) {
                        return "phone_status_available.svg";
                    }

                    return "phone_status_dnd.svg";

                case UccTelephonyUserState.QueuePause:
                    return "phone_status_queue_pause.svg";

                case UccTelephonyUserState.Unavailable:
                default:
                    return "phone_status_offline.svg";
            }
        }

        #endregion

        #region click and doubleclick handler

        /// <summary>
        /// The explicit empty check makes the intent visible. Contains would also give false for an
        /// empty rectangle.
        /// </summary>
        private bool IsOnExpandOrBlindTransferButton(Point pt) {
            if (expandOrBlindTransferButtonClickArea.IsEmpty) {
                return false;
            }

            return expandOrBlindTransferButtonClickArea.Contains(pt);
        }

        /// <summary>
        /// Converts a point from a child control's coordinates into this control's coordinates by
        /// adding the child's Location. Points that already come from this control are left as they
        /// are.
        /// </summary>
        private Point GetClickPoint(object sender, Point mouseEventPoint) {
            Point pt = mouseEventPoint;
            Control ctl = (Control)sender;
            if (ctl != this) {
                pt.Offset(ctl.Location);
            }

            return pt;
        }

        /// <summary>
        /// Checks connectivity and re-evaluates the permission immediately before dialling, so a
        /// state change since the last hover is honoured. It dials the key Id with a fixed prefix,
        /// marked as user input.
        /// </summary>
        private void GrabCall() {
            if (!m_isTelephonyConnected) {
                return;
            }

            CheckIfCallGrabbingIsAllowed();
            if (!m_isCallGrabbingAllowed) {
                return;
            }

            m_logger.Info("Place call to: {0}", "*8" + m_functionKey.Id);
            m_serverConnection.PlaceCallWithPhoneEx("*8" + m_functionKey.Id, string.Empty, UccPhoneNumberSource.IsUserInput, true);
        }

        /// <summary>
        /// Double-click order: suppression, telephony connection, mouse arguments. Selection modes
        /// only raise FunctionKeyPressed. Quick dial raises the event on left double clicks and
        /// presses the key unless suppressed. Regular fields grab a call if the key is Unavailable
        /// and otherwise dial its primary number. Self fields do nothing.
        /// </summary>
        internal void WidgetBusyLampField_DoubleClick(object sender, EventArgs eClickArgs) {
            if (SuppressDoubleClick) {
                return;
            }

            if (!m_isTelephonyConnected) {
                return;
            }

            MouseEventArgs args = eClickArgs as MouseEventArgs;
            if (args == null) {
                return;
            }

            if ((m_isFaxNumberSelectionBlf) || (m_isPhoneNumberSelectionBlf)) {
                try {
                    FunctionKeyPressed?.Invoke(this, new EventArgs());
                }
                catch (Exception e) {
                    m_logger.ErrorException("Caught exception when forwarding key press event", e);
                }

                return;
            }

            if (m_isQuickDial) {
                if (args.Button != MouseButtons.Left) {
                    return;
                }

                try {
                    FunctionKeyPressed?.Invoke(this, new EventArgs());
                }
                catch (Exception e) {
                    m_logger.ErrorException("Caught exception when forwarding key press event", e);
                }

                if (!SuppressDefaultKeyPressAction) {
                    m_logger.Info("Press quick dial: {0}", m_functionKey.Id);
                    m_serverConnection.FunctionKeys.PressQuickDialKey(m_functionKey.Id);
                }
            }
            else {
                if (m_isSelfBlf) {
                    return;
                }

                if (SuppressDefaultKeyPressAction) {
                    return;
                }

                // Unavailable is the state that also enables the grab-call avatar and menu item.
                // For it a double click grabs the call instead of dialling the colleague.
                switch (m_functionKey.State) {
                    case UccFunctionKeyState.FunctionKeyStateUnavailable:
                        GrabCall();
                        break;

                    default:
                        string number = m_functionKey.GetPrimaryPhoneNumber();
                        if (string.IsNullOrEmpty(number)) {
                            return;
                        }

                        m_logger.Info("Place call to: {0}", number);
                        m_serverConnection.PlaceCallWithPhoneEx(number, string.Empty, UccPhoneNumberSource.IsUciCallerId, true);
                        break;
                }

            }
        }

        /// <summary>
        /// A left click anywhere outside the expand button raises FunctionKeyPressed, except on a
        /// plain self field. In the blind-transfer layouts every left click does so, because there
        /// the button area means transfer and not a menu. A left click on the expand button opens
        /// the menu below the right border. Other buttons open it at the click point.
        /// </summary>
        private void WidgetBusyLampField_Click(object sender, EventArgs eClickArgs) {
            MouseEventArgs args = eClickArgs as MouseEventArgs;
            if (args == null) {
                return;
            }

            Point clickPoint = GetClickPoint(sender, args.Location);
            if (args.Button == MouseButtons.Left) {
                if (m_visualizationType == BlfVisualizationType.BlfRegularBlindTransferOverlay || m_visualizationType == BlfVisualizationType.BlfRegularExpandOverlayDragDropWithBtOption || !IsOnExpandOrBlindTransferButton(clickPoint)) {
                    if (m_isSelfBlf && !m_isFaxNumberSelectionBlf && !m_isPhoneNumberSelectionBlf) {
                        return;
                    }

                    try {
                        FunctionKeyPressed?.Invoke(this, new EventArgs());
                    }
                    catch (Exception e) {
                        m_logger.ErrorException("Caught exception when forwarding key press event", e);
                    }

                    return;
                }
            }

            // any right mouse click will lead to show the expand menu
            if (args.Button == MouseButtons.Left && IsOnExpandOrBlindTransferButton(clickPoint)) {
                // Anchors the menu at the bottom-left corner of the right border, so it opens
                // under the expand button wherever it was clicked.
                clickPoint = new Point(m_rectRightBorder.Location.X, m_rectRightBorder.Location.Y + m_rectRightBorder.Height);
            }

            if (m_isQuickDial) {
                return;
            }

            ShowContextMenu(clickPoint);
        }

        #endregion

        #region keyboard and context menu stuff

        /// <summary>
        /// Keyboard counterpart of a left click: it raises FunctionKeyPressed unless this is a
        /// plain self field.
        /// </summary>
        internal void OnEnterPressed() {
            if (m_isSelfBlf && !m_isFaxNumberSelectionBlf && !m_isPhoneNumberSelectionBlf) {
                return;
            }

            try {
                FunctionKeyPressed?.Invoke(this, new EventArgs());
            }
            catch (Exception e) {
                m_logger.ErrorException("Caught exception when forwarding key press event", e);
            }
        }

        internal void ShowContextMenuPressed() {
            // Opens the menu near the bottom-right corner, 5 pixels inside the edges.
            ShowContextMenu(new Point(Width - 5, Height - 5));
        }
        /// <summary>
        /// Converts the cursor's screen position into control coordinates by subtracting the
        /// control's screen origin.
        /// </summary>
        internal BlfCurrentPopUp GetMouseOverElementFromScreenPos() {
            Point mousePos = Cursor.Position;
            Point blfTopLeftPos = PointToScreen(new Point(0, 0));

            Point clickPoint = new Point(mousePos.X - blfTopLeftPos.X, mousePos.Y - blfTopLeftPos.Y);
            return GetMouseOverElementFromControlPoint(clickPoint);
        }

        /// <summary>
        /// Maps a point to a hover region in priority order: chat bubble, status line, DND icon,
        /// redirection icon, phone status, then the whole field for call grabbing. The first match
        /// wins. Example at 100% scale: (10, 5) lies in both the DND and telephony areas, and DND
        /// is returned.
        /// </summary>
        internal BlfCurrentPopUp GetMouseOverElementFromControlPoint(Point clickPoint) {
            if (IsDummyBlf) {
                return BlfCurrentPopUp.None;
            }

            if (m_isQuickDial) {
                return BlfCurrentPopUp.None;
            }

            // tooltips
            if (chatStateTooltipArea.Contains(clickPoint)) {
                return BlfCurrentPopUp.TooltipChatPresenceState;
            }
            if (m_rectOwnChatState.Contains(clickPoint)) {
                return BlfCurrentPopUp.TooltipChatPresenceState;
            }
            if (dndStateTooltipArea.Contains(clickPoint)) {
                return BlfCurrentPopUp.TooltipDnd;
            }

            // call async pops ups
            if (redirectionsStateTooltipArea.Contains(clickPoint)) {
                return BlfCurrentPopUp.PopUpRedirections;
            }
            if (telephonyStateStatusTooltipArea.Contains(clickPoint)) {
                return BlfCurrentPopUp.TooltipPhoneState;
            }

            // complete blf acts as stealth informer for hovering over a ringing phone
            if (m_isCallGrabbingAllowed) {
                switch (m_functionKey.State) {
                    case UccFunctionKeyState.FunctionKeyStateUnavailable: {
                        if (completeButton.Contains(clickPoint) && !expandOrBlindTransferButtonClickArea.Contains(clickPoint)) {
                            return BlfCurrentPopUp.PopUpCallGrabbing;
                        }
                    }
                    break;
                }
            }

            return BlfCurrentPopUp.None;
        }

        /// <summary>
        /// Builds tooltip arguments for the three plain tooltip regions. Other regions leave
        /// ToolTip empty, and the method then returns before the appearance is set, so callers
        /// check ToolTip before showing anything.
        /// </summary>
        internal ToolTipControllerShowEventArgs GetTooltipArgs(BlfCurrentPopUp element) {
            ToolTipControllerShowEventArgs control = new ToolTipControllerShowEventArgs();
            control.ToolTipLocation = ToolTipLocation.RightTop;
            control.SelectedControl = this;

            control.ToolTipType = ToolTipType.Standard;
            control.ToolTipStyle = ToolTipStyle.WindowsXP;
            control.AutoHide = false;
            control.Rounded = false;

            switch (element) {
                case BlfCurrentPopUp.TooltipChatPresenceState: {
                    // With a presence message, the state name becomes the title and the message
                    // the body. Without one, the state name alone is the body.
                    if (!string.IsNullOrEmpty(m_functionKey.UserState.ChatPresenceMessage)) {
                        control.Title = m_functionKey.UserState.ChatPresence.GetXmppStateTooltip();
                        control.ToolTip = m_functionKey.UserState.ChatPresenceMessage;
                    }
                    else {
                        control.ToolTip = m_functionKey.UserState.ChatPresence.GetXmppStateTooltip();
                    }

                    control.ObjectBounds = RectangleToScreen(chatStateTooltipArea);
                }
                break;

                case BlfCurrentPopUp.TooltipDnd: {
                    control.ToolTip = "TooltipBlfPhoneDoNotDisturb".GetString();
                    control.ObjectBounds = RectangleToScreen(dndStateTooltipArea);
                }
                break;

                case BlfCurrentPopUp.TooltipPhoneState: {
                    // DND with an Available phone shows the DND text, matching the DND phone image
                    // chosen in GetBlfTelephonyStateBitmapName. Other states show their own state
                    // text even when DND is on.
                    if ((!m_isQuickDial && m_functionKey.UserState.DoNotDisturb)) {
                        if (m_functionKey.UserState.TelephonyState == UccTelephonyUserState.Available) {
                            control.ToolTip = "TooltipBlfPhoneDoNotDisturb".GetString();
                        }
                        else {
                            control.ToolTip = m_functionKey.UserState.TelephonyState.GetTelephonyStateTooltip();
                        }
                    }
                    else {
                        control.ToolTip = m_functionKey.UserState.TelephonyState.GetTelephonyStateTooltip();
                    }

                    control.ObjectBounds = RectangleToScreen(telephonyStateStatusTooltipArea);
                }
                break;
            }

            if (String.IsNullOrEmpty(control.ToolTip)) {
                return control;
            }

            control.Appearance.BackColor = m_formatTooltip.BackColor;
            control.Appearance.ForeColor = m_formatTooltip.ForeColor;
            control.Appearance.BorderColor = m_formatTooltip.BorderColor;

            Font fontTooltip = new Font(m_formatTooltip.Font, m_formatTooltip.FontSize, m_formatTooltip.FontUnit);
            control.Appearance.Font = fontTooltip;

            control.AppearanceTitle.Font = fontTooltip;
            control.AppearanceTitle.ForeColor = m_formatTooltip.ForeColor;

            return control;
        }

        /// <summary>
        /// Shows a plain tooltip through the shared default controller. The controller's appearance
        /// is reset from the current tooltip format before each show so it follows the skin. With
        /// an override parent, the hint is attached to that parent's screen rectangle instead of
        /// this control.
        /// </summary>
        internal void ShowTooltip(BlfCurrentPopUp element, Control relatedControl) {
            if (m_isQuickDial) {
                return;
            }
            if (IsDummyBlf) {
                return;
            }
            if (IsDisposed) {
                return;
            }

            ToolTipControllerShowEventArgs control = GetTooltipArgs(element);
            if (string.IsNullOrEmpty(control.ToolTip)) {
                return;
            }

            // workaround: refresh default colors
            defaultToolTipController.DefaultController.ToolTipStyle = ToolTipStyle.WindowsXP;
            defaultToolTipController.DefaultController.Appearance.BackColor = m_formatTooltip.BackColor;
            defaultToolTipController.DefaultController.Appearance.ForeColor = m_formatTooltip.ForeColor;
            defaultToolTipController.DefaultController.Appearance.BorderColor = m_formatTooltip.BorderColor;
            defaultToolTipController.DefaultController.Appearance.Options.UseBackColor = true;
            defaultToolTipController.DefaultController.Appearance.Font = control.Appearance.Font;
            defaultToolTipController.DefaultController.AppearanceTitle.Font = control.Appearance.Font;
            defaultToolTipController.DefaultController.AppearanceTitle.ForeColor = m_formatTooltip.ForeColor;

            if (m_popUpParent != null) {
                control.SelectedControl = m_popUpParent;
                control.ObjectBounds = m_screenRectanglePopUpParent;
            }

            defaultToolTipController.DefaultController.ShowHint(control);
        }

        /// <summary>
        /// Shows the redirection list in an extended pop-up 10 pixels right of the redirection
        /// icon. At 100% scale that is x 7 + 16 + 10 = 33, y 20. With an override parent, the same
        /// client offset is applied to the parent's screen origin.
        /// </summary>
        private void ShowRedirectionsPopUp(List<UccRedirectSetting> redirections) {
            HideTooltipEx();
            m_tooltipEx = new BlfTooltipEx(this);

            Point leftToolTipCorner = new Point(redirectionsStateTooltipArea.Right + 10, redirectionsStateTooltipArea.Top);
            Point screenStartPos = PointToScreen(leftToolTipCorner);
            if (m_popUpParent != null) {
                screenStartPos = m_screenRectanglePopUpParent.Location;
                screenStartPos.Offset(leftToolTipCorner.X, leftToolTipCorner.Y);
            }

            m_tooltipEx.InfoBackgroundColor = m_formatInfoPopUp.BackColor;
            m_tooltipEx.FrameColor = m_formatInfoPopUp.BorderColor;
            m_tooltipEx.InfoTextColor = m_formatInfoPopUp.ForeColor;

            m_tooltipEx.Title = "TooltipBlfTitleRedirections".GetString();
            m_tooltipEx.AddRedirectionInfos(redirections);

            m_tooltipEx.StartPosition = FormStartPosition.Manual;
            m_tooltipEx.ShowTooltip(FindForm(), screenStartPos);
        }
        /// <summary>
        /// Shows call details next to the phone status area. At 100% scale the corner is (31, 20):
        /// right edge 21 + 10, and top 0 + 36/2 + 2. For an Unavailable key only ringing calls are
        /// listed, otherwise only non-ringing ones. If none match, one placeholder entry (ringing,
        /// or on hold) is added so the pop-up is never empty.
        /// </summary>
        private void ShowCallInfoPopUp(List<UccCallInfo> callInfos) {
            HideTooltipEx();
            m_tooltipEx = new BlfTooltipEx(this);

            Point leftToolTipCorner = new Point(telephonyStateStatusTooltipArea.Right + 10, (telephonyStateStatusTooltipArea.Top + (telephonyStateStatusTooltipArea.Height / 2) + 2));
            Point screenStartPos = PointToScreen(leftToolTipCorner);
            if (m_popUpParent != null) {
                screenStartPos = m_screenRectanglePopUpParent.Location;
                screenStartPos.Offset(leftToolTipCorner.X, leftToolTipCorner.Y);
            }

            m_tooltipEx.InfoBackgroundColor = m_formatInfoPopUp.BackColor;
            m_tooltipEx.FrameColor = m_formatInfoPopUp.BorderColor;
            m_tooltipEx.InfoTextColor = m_formatInfoPopUp.ForeColor;

            bool showRinging = (m_functionKey.State == UccFunctionKeyState.FunctionKeyStateUnavailable);
            List<UccCallInfo> filteredCallInfos = new List<UccCallInfo>();
            if (showRinging) {
                foreach (UccCallInfo callInfo in callInfos) {
                    if (callInfo.State == UccCallInfoState.Ringing) {
                        filteredCallInfos.Add(callInfo);
                    }
                }

                if (filteredCallInfos.Count == 0) {
                    filteredCallInfos.Add(new UccCallInfo(UccCallInfoState.Ringing));
                }
            }
            else {
                foreach (UccCallInfo callInfo in callInfos) {
                    if (callInfo.State != UccCallInfoState.Ringing) {
                        filteredCallInfos.Add(callInfo);
                    }
                }

                if (filteredCallInfos.Count == 0) {
                    filteredCallInfos.Add(new UccCallInfo(UccCallInfoState.OnHold));
                }
            }


            if (showRinging) {
                m_tooltipEx.Title = "TooltipBlfTitleRinging".GetString();
            }
            else {
                m_tooltipEx.Title = "TooltipBlfTitleActiveCallInfo".GetString();
            }

            m_tooltipEx.AddCallInfos(filteredCallInfos);

            m_tooltipEx.StartPosition = FormStartPosition.Manual;
            m_tooltipEx.ShowTooltip(FindForm(), screenStartPos);
        }
        /// <summary>
        /// Same layout as the call-info pop-up but starts right of the left border, at x 51 at 100%
        /// scale, uses the call-grabbing colours and lists only ringing calls, falling back to one
        /// ringing placeholder.
        /// </summary>
        private void ShowCallGrabbingPopUp(List<UccCallInfo> callInfos) {
            HideTooltipEx();
            m_tooltipEx = new BlfTooltipEx(this);

            Point leftToolTipCorner = new Point(m_rectLeftBorder.Right + 2, (telephonyStateStatusTooltipArea.Top + (telephonyStateStatusTooltipArea.Height / 2) + 2));
            Point screenStartPos = PointToScreen(leftToolTipCorner);
            if (m_popUpParent != null) {
                screenStartPos = m_screenRectanglePopUpParent.Location;
                screenStartPos.Offset(leftToolTipCorner.X, leftToolTipCorner.Y);
            }

            m_tooltipEx.InfoBackgroundColor = m_formatCallGrabbingInfoPopUp.BackColor;
            m_tooltipEx.FrameColor = m_formatCallGrabbingInfoPopUp.BorderColor;
            m_tooltipEx.InfoTextColor = m_formatCallGrabbingInfoPopUp.ForeColor;

            m_tooltipEx.Title = "TooltipBlfTitleGrabCall".GetString();

            List<UccCallInfo> filteredCallInfos = new List<UccCallInfo>();
            foreach (UccCallInfo callInfo in callInfos) {
                if (callInfo.State == UccCallInfoState.Ringing) {
                    filteredCallInfos.Add(callInfo);
                }
            }

            if (filteredCallInfos.Count == 0) {
                filteredCallInfos.Add(new UccCallInfo(UccCallInfoState.Ringing));
            }

            m_tooltipEx.AddCallInfos(filteredCallInfos);

            m_tooltipEx.StartPosition = FormStartPosition.Manual;
            m_tooltipEx.ShowTooltip(FindForm(), screenStartPos);
        }

        /// <summary>
        /// Called by the delay timer. Only the three plain tooltip regions are shown here.
        /// Redirection and call-grab pop-ups appear when their asynchronous reply reaches
        /// OnUccEvent.
        /// </summary>
        private void TriggerAsyncPopUp() {
            switch (m_mouseOverElement) {
                case BlfCurrentPopUp.TooltipChatPresenceState:
                case BlfCurrentPopUp.TooltipDnd:
                case BlfCurrentPopUp.TooltipPhoneState:
                    ShowTooltip(m_mouseOverElement, this);
                    break;
            }
        }

        /// <summary>
        /// Keyboard selection reuses the hover path. Deselection runs LeaveButton only if the field
        /// is currently highlighted, so deselecting an idle field does not redraw.
        /// </summary>
        internal void OnKeyboardSelected(bool selectButton) {
            if (selectButton) {
                IsKeyboardSelected = true;
                EnterButton();
            }
            else {
                if (ShowMouseOver) {
                    IsKeyboardSelected = false;
                    LeaveButton();
                }
            }
        }

        private void OnMouseEnter(object sender, EventArgs e) {
            EnterButton();
        }

        /// <summary>
        /// Called by hosts that show this control inside another one. Afterwards tooltips and
        /// pop-ups are positioned against the given parent and screen rectangle.
        /// </summary>
        internal void SetOverrideControlPosition(Control popUpParent, Rectangle screenRectanglePopUpParent) {
            m_popUpParent = popUpParent;
            m_screenRectanglePopUpParent = screenRectanglePopUpParent;
        }

        /// <summary>
        /// Does two jobs. It redraws when the pointer crosses into or out of the expand or transfer
        /// button, and it switches pop-ups when the hover region changes. Moves inside the same
        /// region do nothing, which keeps the delay timer and pending requests alive.
        /// </summary>
        internal void OnMouseMove(object sender, MouseEventArgs e) {
            Point clickPoint = e.Location;

            // Mouse over button areas
            if (m_visualizationType != BlfVisualizationType.BlfChatBubble) {
                bool mouseOverExpandOrBlindTransferButton = expandOrBlindTransferButtonClickArea.Contains(clickPoint);
                if (mouseOverExpandOrBlindTransferButton != m_isMouseOverExpandOrBlindTransferButton) {
                    m_isMouseOverExpandOrBlindTransferButton = mouseOverExpandOrBlindTransferButton;
                    // Over the button the rest of the field is not highlighted, so only the button
                    // colour changes. Leaving the button highlights the field again.
                    IsMouseOver = !m_isMouseOverExpandOrBlindTransferButton;

                    ShowAvatarAndStates(true);
                    ShowMiddleArea();
                    ShowRightBorder();
                }
            }

            BlfCurrentPopUp newElement = GetMouseOverElementFromControlPoint(clickPoint);
            if (newElement == m_mouseOverElement) {
                return;
            }

            // different element or switching between none and element
            HidePopUps();
            m_mouseOverElement = newElement;

            switch (newElement) {
                case BlfCurrentPopUp.None:
                    break;

                // Redirection details need the chat link and a server permission. The reply
                // arrives later through OnUccEvent and is shown only if the mouse is still on this
                // region.
                case BlfCurrentPopUp.PopUpRedirections:
                    if (m_isUciConnected) {
                        if (m_serverConnection.IsPermissionGranted("fkey_show_forward_always_detail")) {
                            m_serverConnection.GetRedirectionSettingsForKeyAsync(m_functionKey.Id);
                        }
                    }
                    break;

                case BlfCurrentPopUp.TooltipPhoneState: {
                    // Active or Unavailable keys have calls to list, so call data is requested.
                    // Other states show the plain state tooltip after the 1000 ms designer timer.
                    if (m_functionKey.State == UccFunctionKeyState.FunctionKeyStateActive || m_functionKey.State == UccFunctionKeyState.FunctionKeyStateUnavailable) {
                        if (m_isUciConnected) {
                            m_serverConnection.GetCallInfoForKeyAsync(m_functionKey.Id);
                        }
                    }
                    else {
                        timerDelayPopUp.Start();
                    }
                }
                break;

                case BlfCurrentPopUp.PopUpCallGrabbing:
                    if (m_isTelephonyConnected) {
                        m_serverConnection.GetCallInfoForKeyAsync(m_functionKey.Id);
                    }
                    break;

                case BlfCurrentPopUp.TooltipChatPresenceState:
                case BlfCurrentPopUp.TooltipDnd:
                    timerDelayPopUp.Start();
                    break;

                default:
                    break;
            }
        }

        internal void OnMouseLeave(object sender, EventArgs e) {
            HidePopUps();
            LeaveButton();
        }

        /// <summary>
        /// Called when the pointer leaves an extended pop-up. With force the pop-up is closed at
        /// once. If the pointer went back into the field, hover stays on. Otherwise everything is
        /// closed and unhighlighted.
        /// </summary>
        internal void OnBlfTooltipExMouseLeave(bool force) {
            if (force) {
                HideTooltipEx();
            }

            Point mousePos = MousePosition;
            Point clientMouse = PointToClient(mousePos);

            if (ClientRectangle.Contains(clientMouse)) {
                return;
            }

            HidePopUps();
            LeaveButton();
        }

        /// <summary>
        /// Hides and disposes the extended pop-up and clears the reference, so a second call does
        /// nothing.
        /// </summary>
        private void HideTooltipEx() {
            if (m_tooltipEx == null) {
                return;
            }

            m_tooltipEx.Hide();
            m_tooltipEx.Dispose();
            m_tooltipEx = null;
        }

        /// <summary>
        /// Closes every kind of pop-up and forgets the hovered region. It is safe to call
        /// repeatedly, which the dispose, leave and menu paths rely on.
        /// </summary>
        internal void HidePopUps() {
            timerDelayPopUp.Stop();
            defaultToolTipController.DefaultController.HideHint();
            HideTooltipEx();
            m_mouseOverElement = BlfCurrentPopUp.None;
        }

        /// <summary>
        /// Adds one submenu per number with one item per phone device, so the user can choose which
        /// device places the call. The device equal to softPhoneId gets a friendly label with the
        /// id in brackets. Each item carries number and device in its Tag for
        /// popUpMenu_PlaceCallWithPhoneClick.
        /// </summary>
        private void AddPhoneNumberToSubMenu(BarSubItem subMenu, string phoneNumber, string bitmapName, bool menuIsEnabled, List<string> phoneIds, string softPhoneId) {
            BarSubItem subMenuNumber = new BarSubItem(m_barManager, phoneNumber);
            BarButtonItem barButtonPhoneItem;
            PaceCallMenuItemData pcmid;

            subMenuNumber.Glyph = (Image)UccSkinManager.RenderSvg("BusyLampFields", bitmapName, m_menuIconSize, UccColors.UccTextColor);
            subMenu.AddItem(subMenuNumber);
            foreach (string phoneId in phoneIds) {
                string friendlyId = phoneId;
                if (phoneId == softPhoneId) {
                    friendlyId = "FriendlyNameSoftPhone".GetString() + " (" + phoneId + ")";
                }

                barButtonPhoneItem = new BarButtonItem(m_barManager, friendlyId);
                pcmid = new PaceCallMenuItemData(phoneNumber, phoneId);

                barButtonPhoneItem.Tag = pcmid;
                barButtonPhoneItem.ItemClick += popUpMenu_PlaceCallWithPhoneClick;
                barButtonPhoneItem.Enabled = menuIsEnabled;

                subMenuNumber.AddItem(barButtonPhoneItem);
            }
        }

        /// <summary>
        /// Builds the context menu. Fax selection mode lists fax numbers and stops. Phone selection
        /// mode, or a single phone device, lists numbers directly. Several devices give one submenu
        /// per number. Regular fields then add grab call, e-mail, file, chat and group chat entries
        /// according to permissions and connection state.
        /// </summary>
        internal PopUpMenuEx GetBlfPopUpMenu() {
            PopUpMenuEx popUpMenu = new PopUpMenuEx(m_barManager, true);
            BarSubItem subMenu;
            if (m_isFaxNumberSelectionBlf) {
                subMenu = new BarSubItem(m_barManager, "MenuBusyLampFieldSendFax".GetString());
            }
            else if (m_isPhoneNumberSelectionBlf) {
                subMenu = new BarSubItem(m_barManager, "MenuBusyLampFieldSelectPhoneNumber".GetString());
            }
            else {
                subMenu = new BarSubItem(m_barManager, "MenuBusyLampFieldPlaceCall".GetString());
            }

            popUpMenu.AddItem(subMenu);
            List<string> phoneIds = m_serverConnection.PhoneClient.GetPhoneIds();
            string sipPrefix = m_serverConnection.PhoneClient.SipDeviceNameWithPrefix;

            if (m_isFaxNumberSelectionBlf) {
                m_logger.Trace("Add fax numbers");
                foreach (UccPhoneNumber number in m_functionKey.FaxNumbers) {
                    BarButtonItem button = new BarButtonItem(m_barManager, number.Number);
                    button.Glyph = (Image)UccSkinManager.RenderSvg("BusyLampFields", GetGlyphName(number.NumberType), m_menuIconSize, UccColors.UccTextColor);
                    button.Tag = number.Number;
                    button.ItemClick += popUpMenu_PlaceCallClick;
                    button.Enabled = m_isTelephonyConnected;
                    subMenu.AddItem(button);
                }

                return popUpMenu;
            }
            else if (m_isPhoneNumberSelectionBlf || phoneIds.Count <= 1) {
                m_logger.Trace("Add phone numbers");
                foreach (UccPhoneNumber number in m_functionKey.PhoneNumbers) {
                    BarButtonItem button = new BarButtonItem(m_barManager, number.Number);
                    button.Glyph = (Image)UccSkinManager.RenderSvg("BusyLampFields", GetGlyphName(number.NumberType), m_menuIconSize, UccColors.UccTextColor);
                    button.Tag = number.Number;
                    button.ItemClick += popUpMenu_PlaceCallClick;
                    button.Enabled = !m_isSelfBlf && m_isTelephonyConnected;
                    subMenu.AddItem(button);
                }

                if (m_isPhoneNumberSelectionBlf) {
                    return popUpMenu;
                }
            }
            else {
                m_logger.Trace("Add phone numbers");
                foreach (UccPhoneNumber number in m_functionKey.PhoneNumbers) {
                    AddPhoneNumberToSubMenu(subMenu, number.Number, GetGlyphName(number.NumberType), !m_isSelfBlf && m_isTelephonyConnected, phoneIds, sipPrefix);
                }
            }

            if (!IsDummyBlf) {
                BarButtonItem grabCallMenu = new BarButtonItem(m_barManager, "MenuBusyLampFieldGrabCall".GetString());
                grabCallMenu.Glyph = (Image)UccSkinManager.RenderSvg("BusyLampFields", "menu_phonenumber_generic.svg", m_menuIconSize, UccColors.UccTextColor);
                grabCallMenu.ItemClick += popUpMenu_GrabCallClick;
                // Grab call is enabled under the same key state, Unavailable, that the
                // double-click path uses. GrabCall still re-checks the permission when clicked.
                grabCallMenu.Enabled = !m_isSelfBlf && m_isTelephonyConnected && (m_functionKey.State == UccFunctionKeyState.FunctionKeyStateUnavailable);
                popUpMenu.AddItem(grabCallMenu);
            }

            if ((m_functionKey.EMailAddresses != null) && (m_functionKey.EMailAddresses.Count > 0)) {
                BarSubItem subMenuMail = new BarSubItem(m_barManager, "MenuBusyLampFieldSendEMail".GetString());
                subMenuMail.Glyph = (Image)UccSkinManager.RenderSvg("BusyLampFields", "menu_email.svg", m_menuIconSize, UccColors.UccTextColor);
                popUpMenu.AddItem(subMenuMail);

                foreach (string email in m_functionKey.EMailAddresses) {
                    BarButtonItem button = new BarButtonItem(m_barManager, email);
                    button.Glyph = (Image)UccSkinManager.RenderSvg("BusyLampFields", "menu_email.svg", m_menuIconSize, UccColors.UccTextColor);
                    button.Tag = email;
                    button.ItemClick += popUpMenu_SendEMailClick;
                    subMenuMail.AddItem(button);
                }

                subMenuMail.Enabled = m_functionKey.EMailAddresses.Count > 0;
            }

            if (m_serverConnection.IsInstantMessagingAllowed) {
                bool chatPresenceAvailable = (m_functionKey.UserState.ChatPresence != UccXmppPresenceState.Unavailable);

                if (!string.IsNullOrEmpty(m_functionKey.JabberId)) {
                    BarButtonItem sendButton = new BarButtonItem(m_barManager, "MenuBusyLampFieldSendFile".GetString());
                    sendButton.Tag = m_functionKey.JabberId;
                    sendButton.ItemClick += popUpMenu_SendFileClick;
                    sendButton.Enabled = chatPresenceAvailable && !m_isSelfBlf && m_isUciConnected;
                    popUpMenu.AddItem(sendButton);
                }

                string groupName = m_functionKey.Name;
                // A key whose name matches a known roster group is treated as a group. It gets a
                // group chat entry instead of a personal chat and history.
                bool isKnownRosterGroupName = m_serverConnection.ChatClient.RosterManager.IsKnownRosterGroupName(groupName);

                if (isKnownRosterGroupName) {
                    BarButtonItem mucButton = new BarButtonItem(m_barManager, "MenuBusyLampFieldStartMultiUserChat".GetString());
                    mucButton.ItemClick += popUpMenu_StartMultiUserChatWithGroupClick;
                    mucButton.Enabled = m_isUciConnected;
                    popUpMenu.AddItem(mucButton);
                }
                else {
                    if (!string.IsNullOrEmpty(m_functionKey.JabberId)) {
                        BarButtonItem chatButton = new BarButtonItem(m_barManager, "MenuBusyLampFieldStartChat".GetString());
                        chatButton.Tag = m_functionKey.JabberId;
                        chatButton.ItemClick += popUpMenu_StartChatClick;
                        chatButton.Enabled = !m_isSelfBlf && m_isUciConnected;
                        popUpMenu.AddItem(chatButton);

                        BarButtonItem chatHistoryButton = new BarButtonItem(m_barManager, "MenuBusyLampFieldChatHistory".GetString());
                        chatHistoryButton.Tag = m_functionKey.JabberId;
                        chatHistoryButton.ItemClick += popUpMenu_ChatHistoryClick;
                        chatHistoryButton.Enabled = !m_isSelfBlf && m_mainForm.HasChatHistory(m_functionKey.JabberId);
                        popUpMenu.AddItem(chatHistoryButton);
                    }
                }
            }

            return popUpMenu;
        }

        /// <summary>
        /// Maps a phone number type to its menu icon. Other and any unlisted type get the desk
        /// phone icon.
        /// </summary>
        private string GetGlyphName(UccPhoneNumberType phoneNumberType) {
            string glyphName;
            switch (phoneNumberType) {
                case UccPhoneNumberType.PhoneNumberFax:
                    glyphName = "menu_fax.svg";
                    break;

                case UccPhoneNumberType.PhoneNumberInternal:
                    glyphName = "menu_phonenumber_internal.svg";
                    break;

                case UccPhoneNumberType.PhoneNumberOffice:
                    glyphName = "menu_phonenumber_company.svg";
                    break;

                case UccPhoneNumberType.PhoneNumberMobile:
                    glyphName = "menu_phonenumber_mobile.svg";
                    break;

                case UccPhoneNumberType.PhoneNumberHome:
                    glyphName = "menu_phonenumber_home.svg";
                    break;

                case UccPhoneNumberType.PhoneNumberOther:
                default:
                    glyphName = "menu_phonenumber_desk.svg";
                    break;
            }

            return glyphName;
        }

        /// <summary>
        /// Closes pop-ups, builds the menu and marks it visible before redrawing, so the field
        /// stays highlighted while the menu is open. CloseUp clears the mark again.
        /// </summary>
        private void ShowContextMenu(Point clickPoint) {
            m_logger.Trace("({0},{1})", clickPoint.X, clickPoint.Y);

            if (m_isQuickDial) {
                return;
            }

            HidePopUps();

            m_logger.Trace("");
            PopUpMenuEx popUpMenu = GetBlfPopUpMenu();
            m_isContextMenuVisible = true;

            ShowAvatarAndStates(true);
            ShowMiddleArea();
            ShowRightBorder();

            popUpMenu.CloseUp += popUpMenu_CloseUp;
            popUpMenu.ShowPopup(m_barManager, PointToScreen(clickPoint));
        }

        /// <summary>
        /// Ignored after disposal. Otherwise it clears the menu and hover flags and redraws in the
        /// normal state.
        /// </summary>
        private void popUpMenu_CloseUp(object sender, EventArgs e) {
            if (IsDisposed) {
                return;
            }

            m_isContextMenuVisible = false;
            IsMouseOver = false;

            ShowAvatarAndStates(true);
            ShowMiddleArea();
            ShowRightBorder();
        }

        /// <summary>
        /// In selection modes no call is placed. The original click arguments are passed on, so
        /// listeners can read the chosen number from the item's Tag.
        /// </summary>
        private void popUpMenu_PlaceCallClick(object sender, ItemClickEventArgs e) {
            BarButtonItem barButtonItem = (BarButtonItem)e.Item;
            if (barButtonItem == null) {
                return;
            }

            string number = (string)barButtonItem.Tag;
            if (string.IsNullOrEmpty(number)) {
                return;
            }

            if (!(m_isFaxNumberSelectionBlf || m_isPhoneNumberSelectionBlf)) {
                m_logger.Info("Place call to: {0}", number);
                m_serverConnection.PlaceCallEx(number, UccPhoneNumberSource.IsUciCallerId, true);
            }

            MenuItemClicked?.Invoke(this, e);
        }

        /// <summary>
        /// Places the call through the device stored in the item's Tag by AddPhoneNumberToSubMenu.
        /// Items without that data are ignored.
        /// </summary>
        private void popUpMenu_PlaceCallWithPhoneClick(object sender, ItemClickEventArgs e) {
            BarButtonItem barButtonItem = (BarButtonItem)e.Item;
            if (barButtonItem == null) {
                return;
            }

            PaceCallMenuItemData pcmid = barButtonItem.Tag as PaceCallMenuItemData;

            if (pcmid == null) {
                return;
            }

            m_logger.Info("Place call to: {0}", pcmid.PhoneNumber);
            m_serverConnection.PlaceCallWithPhoneEx(pcmid.PhoneNumber, pcmid.PhoneId, UccPhoneNumberSource.IsUciCallerId, true);
            MenuItemClicked?.Invoke(this, new EventArgs());
        }

        private void popUpMenu_SendEMailClick(object sender, ItemClickEventArgs e) {
            BarButtonItem barButtonItem = (BarButtonItem)e.Item;
            if (barButtonItem == null) {
                return;
            }

            string emailAddress = (string)barButtonItem.Tag;
            if (string.IsNullOrEmpty(emailAddress)) {
                return;
            }

            m_serverConnection.PhoneClient.SendEMail(emailAddress, "", "");
            MenuItemClicked?.Invoke(this, new EventArgs());
        }

        private void popUpMenu_StartChatClick(object sender, ItemClickEventArgs e) {
            if (m_isSelfBlf) {
                return;
            }

            BarButtonItem barButtonItem = (BarButtonItem)e.Item;
            if (barButtonItem == null) {
                return;
            }

            string jabberId = (string)barButtonItem.Tag;
            if (string.IsNullOrEmpty(jabberId)) {
                return;
            }

            m_serverConnection.CreateChatSession(jabberId, true);
            MenuItemClicked?.Invoke(this, new EventArgs());
        }

        private void popUpMenu_ChatHistoryClick(object sender, ItemClickEventArgs e) {
            if (m_isSelfBlf) {
                return;
            }

            BarButtonItem barButtonItem = (BarButtonItem)e.Item;
            if (barButtonItem == null) {
                return;
            }

            string jabberId = (string)barButtonItem.Tag;
            if (string.IsNullOrEmpty(jabberId)) {
                return;
            }

            m_mainForm.ShowChatHistory(jabberId);
            MenuItemClicked?.Invoke(this, new EventArgs());
        }

        private void popUpMenu_StartMultiUserChatWithGroupClick(object sender, ItemClickEventArgs e) {
            if (m_isSelfBlf) {
                return;
            }

            BarButtonItem barButtonItem = (BarButtonItem)e.Item;
            if (barButtonItem == null) {
                return;
            }

            m_serverConnection.CreateOrJoinPersistentMultiUserChatForRosterGroup(m_functionKey.Name);
            MenuItemClicked?.Invoke(this, new EventArgs());
        }

        private void popUpMenu_GrabCallClick(object sender, ItemClickEventArgs e) {
            if (m_isSelfBlf) {
                return;
            }

            BarButtonItem barButtonItem = (BarButtonItem)e.Item;
            if (barButtonItem == null) {
                return;
            }

            GrabCall();
            MenuItemClicked?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Send-file permission is checked again at click time, because the menu entry only
        /// reflects chat presence and connection state.
        /// </summary>
        private void popUpMenu_SendFileClick(object sender, ItemClickEventArgs e) {
            if (m_isSelfBlf) {
                return;
            }

            if (!m_mainForm.IsInstantMessagingSendFileAllowed(true)) {
                return;
            }

            BarButtonItem barButtonItem = (BarButtonItem)e.Item;
            if (barButtonItem == null) {
                return;
            }

            string jabberId = (string)barButtonItem.Tag;
            if (string.IsNullOrEmpty(jabberId)) {
                return;
            }

            MenuItemClicked?.Invoke(this, new EventArgs());
            m_mainForm.SendFile(jabberId);
        }

        /// <summary>
        /// Handles files dropped from the shell by sending each one to the key's chat Id. Quick
        /// dial, self fields and missing chat or send-file permissions make it return without
        /// sending.
        /// </summary>
        private void WidgetBusyLampField_DragDrop(object sender, DragEventArgs e) {
            if (m_isQuickDial) {
                return;
            }

            if (m_isSelfBlf) {
                return;
            }

            if (!m_serverConnection.IsInstantMessagingAllowed) {
                return;
            }

            if (!m_mainForm.IsInstantMessagingSendFileAllowed(true)) {
                return;
            }

            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) {
                return;
            }

            String[] fileNames = (String[])e.Data.GetData(DataFormats.FileDrop);
            foreach (String fileName in fileNames) {
                m_serverConnection.SendFile(m_functionKey.JabberId, fileName, string.Empty, false);
            }
        }

        private void WidgetBusyLampField_DragEnter(object sender, DragEventArgs e) {
            WidgetBusyLampField_DragOver(sender, e);
        }

        /// <summary>
        /// Shows a copy cursor only for file drops on fields that can receive files. In the
        /// early-return cases the effect is left as it was.
        /// </summary>
        private void WidgetBusyLampField_DragOver(object sender, DragEventArgs e) {
            if (m_isQuickDial) {
                return;
            }

            if (m_isSelfBlf) {
                return;
            }

            if (!m_serverConnection.IsInstantMessagingAllowed) {
                return;
            }

            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                e.Effect = DragDropEffects.Copy;
            }
            else {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Keeps the layout in step with resizing. The cache in CalculateLayout makes repeated
        /// calls for the same size cheap.
        /// </summary>
        private void WidgetBusyLampField_SizeChanged(object sender, EventArgs e) {
            CalculateLayout();
        }

        #endregion

        #region events for hover effects

        private void panelMiddleArea_MouseMove(object sender, MouseEventArgs e) {
        }

        /// <summary>
        /// Re-checks call-grabbing permission before highlighting, because the grab-call avatar
        /// depends on it and the key state may have changed since the last check.
        /// </summary>
        private void EnterButton() {
            CheckIfCallGrabbingIsAllowed();

            IsMouseOver = true;

            ShowAvatarAndStates(true);
            ShowMiddleArea();
            ShowRightBorder();
        }

        /// <summary>
        /// Also clears the button hover and switches a temporary blind-transfer layout back to the
        /// regular one.
        /// </summary>
        private void LeaveButton() {
            IsMouseOver = false;
            m_isMouseOverExpandOrBlindTransferButton = false;

            ShowAvatarAndStates(true);
            ShowMiddleArea();
            ShowRightBorder();
            EnableBlindTransferForRegularBlf(false);
        }

        #endregion
        #region async popup timer

        /// <summary>
        /// One-shot: the timer is stopped on the first tick, so each region change shows at most
        /// one delayed tooltip.
        /// </summary>
        private void timerDelayPopUp_Tick(object sender, EventArgs e) {
            timerDelayPopUp.Stop();

            if (IsDisposed) {
                return;
            }

            TriggerAsyncPopUp();
        }

        #endregion

        #region drag and drop stuff

        /// <summary>
        /// Supplies drag data when the user drags this field. A quick dial key uses its Id as both
        /// key Id and phone number. A regular field adds its primary number, chat Id, self flag
        /// and, for roster groups, the group name as both group id and name.
        /// </summary>
        protected override void OnInitDragDropData(out UccDragDropData uccDragDropData) {
            uccDragDropData = null;

            if (m_isQuickDial) {
                uccDragDropData = new UccDragDropData(UccDragDropSource.DragDropSourceQuickDial, this);
                uccDragDropData.FunctionKeyId = m_functionKey.Id;
                uccDragDropData.PhoneNumber = m_functionKey.Id;
            }
            else {
                uccDragDropData = new UccDragDropData(UccDragDropSource.DragDropSourceBusyLampField, this);
                uccDragDropData.PhoneNumber = m_functionKey.GetPrimaryPhoneNumber();
                uccDragDropData.FunctionKeyId = m_functionKey.Id;
                uccDragDropData.JabberId = m_functionKey.JabberId;
                uccDragDropData.IsSelfBlf = m_isSelfBlf;
                if (m_serverConnection.ChatClient.RosterManager.IsKnownRosterGroupName(m_functionKey.Name)) {
                    uccDragDropData.IsGroupBlf = true;
                    uccDragDropData.GroupId = m_functionKey.Name;
                    uccDragDropData.GroupName = m_functionKey.Name;
                }
            }
        }

        /// <summary>
        /// Accepts only phone calls with a call Id, on fields other than self, with a licensed soft
        /// phone. Connected calls switch to the blind-transfer layout and become a transfer when
        /// the pointer is over that button and a consultation otherwise. Ringing and outgoing calls
        /// are always transferred.
        /// </summary>
        protected override bool CanDropHere(UccDragDropData uccDragDropData, Point mousePosClientCoordinates, ref UccDragDropEffect uccDragDropEffect) {
            if (uccDragDropData.DragDropSource != UccDragDropSource.DragDropSourcePhoneCall) {
                return false;
            }

            if (m_isSelfBlf) {
                return false;
            }

            if (String.IsNullOrEmpty(uccDragDropData.UciCallId)) {
                return false;
            }

            if (!m_serverConnection.IsSoftPhoneLicensed) {
                return false;
            }

            switch (uccDragDropData.CallStateSource) {
                case UccCallState.CallStateConnected:
                    EnableBlindTransferForRegularBlf(true);
                    // The effect uses the button hover flag from the previous drag position. The
                    // synthesized mouse move then updates the flag and the highlight for the
                    // current position.
                    uccDragDropEffect = m_isMouseOverExpandOrBlindTransferButton ? UccDragDropEffect.DragDropTransfer : UccDragDropEffect.DragDropConsultation;
                    OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, mousePosClientCoordinates.X, mousePosClientCoordinates.Y, 0));
                    return true;

                case UccCallState.CallStateRinging:
                case UccCallState.CallStateOutgoing:
                    uccDragDropEffect = UccDragDropEffect.DragDropTransfer;
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Undoes the temporary transfer layout and the highlight when a drag leaves the field.
        /// </summary>
        protected override void OnUccDragDropMouseLeave() {
            EnableBlindTransferForRegularBlf(false);
            HidePopUps();
            LeaveButton();
        }

        protected override void DropHere(UccDragDropData dragDropData, Point mousePosClientCoordinates, UccDragDropEffect uccDragDropEffect) {
            // Quick dial keys are addressed by their Id, regular fields by their primary phone
            // number.
            string blfNumber = m_isQuickDial ? m_functionKey.Id : m_functionKey.GetPrimaryPhoneNumber();
            switch (dragDropData.CallStateSource) {
                case UccCallState.CallStateConnected:
                    switch (uccDragDropEffect) {
                        case UccDragDropEffect.DragDropNone:
                        case UccDragDropEffect.DragDropPlaceCall:
                        case UccDragDropEffect.DragDropConference:
                        case UccDragDropEffect.DragDropChat:
                        case UccDragDropEffect.DragDropGroupchat:
                        default:
                            break;

                        case UccDragDropEffect.DragDropTransfer:
                            m_serverConnection.ForwardEx(dragDropData.UciCallId, blfNumber, UccPhoneNumberSource.IsUciCallerId);
                            break;

                        case UccDragDropEffect.DragDropConsultation:
                            m_serverConnection.PlaceConsultationCallEx(blfNumber, dragDropData.UciCallId, UccPhoneNumberSource.IsUciCallerId);
                            break;
                    }
                    break;

                case UccCallState.CallStateRinging:
                case UccCallState.CallStateOutgoing:
                    if (uccDragDropEffect == UccDragDropEffect.DragDropTransfer) {
                        m_serverConnection.ForwardEx(dragDropData.UciCallId, blfNumber, UccPhoneNumberSource.IsUciCallerId);
                    }
                    break;

                default:
                    break;
            }
        }


        #endregion

        /// <summary>
        /// Exact string match against the key's internal, home, mobile and two office numbers.
        /// Quick dial keys and empty input never match, and numbers in other formats are not
        /// normalized.
        /// </summary>
        public bool HasPhoneNumber(string number) {
            if (string.IsNullOrEmpty(number)) {
                return false;
            }

            if (m_isQuickDial) {
                return false;
            }

            if (m_functionKey.InternalPhone == number) {
                return true;
            }

            if (m_functionKey.HomePhone == number) {
                return true;
            }

            if (m_functionKey.MobilePhone == number) {
                return true;
            }

            if (m_functionKey.Phone == number) {
                return true;
            }

            if (m_functionKey.Phone2 == number) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Renders two snapshots of the field, normal and hovered, into new bitmaps of the
        /// control's size, then restores hover, keyboard selection and the chat-painting flag and
        /// redraws. The chat background is painted for both snapshots through
        /// m_isPaintingForChatMessage.
        /// </summary>
        internal void DrawBlfsForChatBubble(out Bitmap regular, out Bitmap mouseOver) {
            Rectangle rectDraw = new Rectangle(0, 0, Width, Height);

            regular = new Bitmap(rectDraw.Width, rectDraw.Height);
            mouseOver = new Bitmap(rectDraw.Width, rectDraw.Height);

            try {
                // don't allow updates for the messages being sent right now
                lock (m_paintingLock) {
                    // cache BLF states
                    bool oldIsMouseOver = IsMouseOver;
                    bool oldIskeyboardSelected = IsKeyboardSelected;

                    IsMouseOver = false;
                    m_isPaintingForChatMessage = true;

                    CheckIfCallGrabbingIsAllowed();

                    ShowAvatarAndStates(true);
                    ShowMiddleArea();
                    ShowRightBorder();
                    DrawToBitmap(regular, rectDraw);

                    IsMouseOver = true;

                    ShowAvatarAndStates(true);
                    ShowMiddleArea();
                    ShowRightBorder();
                    DrawToBitmap(mouseOver, rectDraw);

                    // restore old BLF state
                    IsMouseOver = oldIsMouseOver;
                    IsKeyboardSelected = oldIskeyboardSelected;
                    m_isPaintingForChatMessage = false;

                    ShowAvatarAndStates(true);
                    ShowMiddleArea();
                    ShowRightBorder();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Toggles only between the regular expand layout and its drag variant with a transfer
        /// option. Other types are left alone. A real change forces CalculateLayout to recompute,
        /// because the type is part of its cache key, and then rebuilds all three images.
        /// </summary>
        private void EnableBlindTransferForRegularBlf(bool enable) {
            BlfVisualizationType oldType = m_visualizationType;

            switch (m_visualizationType) {
                case BlfVisualizationType.BlfRegularExpandOverlay:
                    if (enable) {
                        m_visualizationType = BlfVisualizationType.BlfRegularExpandOverlayDragDropWithBtOption;
                    }
                    break;

                case BlfVisualizationType.BlfRegularExpandOverlayDragDropWithBtOption:
                    if (!enable) {
                        m_visualizationType = BlfVisualizationType.BlfRegularExpandOverlay;
                    }
                    break;

                default:
                    break;
            }

            if (oldType == m_visualizationType) {
                return;
            }

            CalculateLayout();

            ShowAvatarAndStates(true);
            ShowMiddleArea();
            ShowRightBorder();
        }
    }
}
