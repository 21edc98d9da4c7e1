/*
 * Draws the user's own status as one composed bitmap in a picture box: the server avatar or a
 * default portrait masked to a round template, a telephony state ring, a chat-state bubble, and
 * small do-not-disturb and redirect icons. The state setters that change their value log the new
 * value and call ShowOwnTelephonyAndChatState, which rebuilds the whole image from the fields and
 * records the rectangles where the chat, do-not-disturb and redirect overlays landed. The
 * AvatarHash setter first loads the image through GetAvatarFromServer. Setting MainForm moves the
 * subscription to ConnectionStateChanged, so a change of connection redraws with the unavailable
 * ring and no chat bubble. All pixel sizes and positions pass through UccSkinManager's UpScale
 * methods.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using UccAPI;

namespace UcClient {
    public partial class VisualAvatarWithOverlays : DevExpress.XtraEditors.XtraUserControl {
        /// <summary>
        /// The tooltip areas start empty. After InitializeComponent, both the control and the
        /// picture box are set to the scaled 62x56 size, replacing the unscaled designer size.
        /// </summary>
        public VisualAvatarWithOverlays(UccServerConnection serverConnection, DevExpress.XtraBars.BarManager barManager) {
            m_serverConnection = serverConnection;
            m_barManager = barManager;

            this.chatStateTooltipArea = Rectangle.Empty;
            this.dndStateTooltipArea = Rectangle.Empty;
            this.redirectionsStateTooltipArea = Rectangle.Empty;
            this.telephonyStateStatusTooltipArea = Rectangle.Empty;

            InitializeComponent();
            
            this.pictureBoxAvatar.Size = this.Size = UccSkinManager.UpScaleSize(62, 56);
        }


        /// <summary>
        /// The designer's ImageLayout.None becomes Center here, so the composed image is centered
        /// in the box. ApplySkin then draws the image for the first time.
        /// </summary>
        private void VisualAvatarWithOverlays_Load(object sender, EventArgs e) {
            this.pictureBoxAvatar.BackgroundImageLayout = ImageLayout.Center;
            ApplySkin();
        }

        public void ApplySkin() {
            ShowOwnTelephonyAndChatState();
        }

        public FormMain MainForm {
            get {
                return this.m_formMain;
            }
            set {
                // The handler is removed from the old form before it is added to the new one, so
                // replacing or clearing the form never leaves a second subscription.
                if (m_formMain is not null) {
                    this.m_formMain.ConnectionStateChanged -= m_formMain_ConnectionStateChanged;
                }
                this.m_formMain = value;
                if (this.m_formMain is not null) {
                    this.m_formMain.ConnectionStateChanged += m_formMain_ConnectionStateChanged;
                }
            }
        }

        private void m_formMain_ConnectionStateChanged(object sender, EventArgs e) {
            ShowOwnTelephonyAndChatState();
        }

        /// <summary>
        /// The current own presence.
        /// </summary>
        public UccXmppPresenceState OwnPresenceState {
            get {
                return this.m_ownXmppPresenceState;
            }
            set {
                // The state setters return early on an unchanged value, so repeated assignments
                // neither log nor redraw.
                if (value == m_ownXmppPresenceState) {
                    return;
                }
                m_ownXmppPresenceState = value;
                m_logger.Info("Own XMPP Presence state: {0}", m_ownXmppPresenceState);
                ShowOwnTelephonyAndChatState();
            }
        }

        public string OwnPresenceMessage {
            get {
                return this.m_ownXmppPresenceMessage;
            }
            set {
                if (value == m_ownXmppPresenceMessage) {
                    return;
                }
                m_ownXmppPresenceMessage = value;
                m_logger.Info("Own XMPP Presence message: {0}", m_ownXmppPresenceMessage);
                ShowOwnTelephonyAndChatState();
            }
        }

        public string ConnectionStateMessage {
            get {
                return this.m_connectionStatusMessage;
            }
            set {
                // ConnectionStateMessage and Redirections are only stored; setting them does not
                // redraw the image.
                this.m_connectionStatusMessage = value;
            }
        }

        public bool DoNotDisturb {
            get {
                return this.m_doNotDisturb;
            }
            set {
                if (value == m_doNotDisturb) {
                    return;
                }
                m_doNotDisturb = value;
                m_logger.Info("Own DoNotDisturb state: {0}", m_doNotDisturb);
                ShowOwnTelephonyAndChatState();
            }
        }

        public bool RedirectAlways {
            get {
                return this.m_redirectAlways;
            }
            set {
                if (value == m_redirectAlways) {
                    return;
                }
                m_redirectAlways = value;
                m_logger.Info("Own 'Redirect always' state: {0}", m_redirectAlways);
                ShowOwnTelephonyAndChatState();
            }
        }

        public List<UccRedirectSetting> Redirections {
            get {
                return this.m_redirections;
            }
            set {
                this.m_redirections = value;
            }
        }

        /// <summary>
        /// The current own telephony state.
        /// </summary>
        public UccTelephonyUserState OwnTelephonyState {
            get {
                return this.m_ownTelephonyState;
            }
            set {
                if (value == m_ownTelephonyState) {
                    return;
                }
                m_ownTelephonyState = value;
                m_logger.Info("Own telephony state: {0}", m_ownTelephonyState);
                ShowOwnTelephonyAndChatState();
            }
        }


        /// <summary>
        /// Hash of the currently shown XMPP avatar.
        /// </summary>
        public string AvatarHash {
            get {
                return m_ownAvatarHash;
            }
            set {
                // The setter returns early only when the hash is the same and an image is already
                // loaded, so setting the same hash again retries a fetch that failed or returned
                // nothing.
                if (m_ownAvatarHash == value && m_avatarFromServer is not null) {
                    return;
                }
                m_ownAvatarHash = value;

                // Without a server connection the hash is stored, but nothing is fetched or
                // redrawn.
                if (m_serverConnection is null) {
                    return;
                }
                GetAvatarFromServer();
                ShowOwnTelephonyAndChatState();
            }
        }


        /// <summary>
        /// Returns an image wtih the own XMPP state bubble overlay (or null).
        /// </summary>
        /// <param name="xmppState">Own XMPP presence state</param>
        /// <returns>Image with overlay</returns>
        private Image GetChatStateBubbleWithOverlay(UccXmppPresenceState xmppState, string message) {
            // Returns null when there is no main form, when it is disconnected, or when the state
            // is not one of the five listed. Available and Chat get a green bubble, Away and
            // ExtendedAway get a red one, and DoNotDisturb also gets a red one. The state icon is
            // drawn at (0,0) over a bubble of the same 23x25 scaled size; if either the icon or
            // the overlay fails, the plain bubble is returned. For example, Away gives the red
            // bubble with chat_away.svg on top.
            Image chatStateBubbleBitmap = null;
            Image chatStateBitmap = null;

            Point overlayPos = new Point(0, 0);
            Size size = UccSkinManager.UpScaleSize(23, 25);

            if (m_formMain is null || m_formMain.UciConnected == false) {
                return null;
            }

            switch (xmppState) {
            case UccXmppPresenceState.Available:
            case UccXmppPresenceState.Chat:
                chatStateBubbleBitmap = UccSkinManager.RenderSvg("OwnPresence", "chat_big_bubble_green.svg", size);
                break;
            case UccXmppPresenceState.Away:
            case UccXmppPresenceState.ExtendedAway:
            case UccXmppPresenceState.DoNotDisturb:
                chatStateBubbleBitmap = UccSkinManager.RenderSvg("OwnPresence", "chat_big_bubble_red.svg", size);
                break;
            default:
                chatStateBubbleBitmap = null; // For invisible state or if state is not set.
                break;
            }

            if (chatStateBubbleBitmap is null) {
                return null;
            }

            switch (xmppState) {
            case UccXmppPresenceState.Available:
            case UccXmppPresenceState.Chat:
                chatStateBitmap = UccSkinManager.RenderSvg("OwnPresence", "chat_available.svg", size);
                break;
            case UccXmppPresenceState.Away:
            case UccXmppPresenceState.ExtendedAway:
                chatStateBitmap = UccSkinManager.RenderSvg("OwnPresence", "chat_away.svg", size);
                break;
            case UccXmppPresenceState.DoNotDisturb:
                chatStateBitmap = UccSkinManager.RenderSvg("OwnPresence", "chat_dnd.svg", size);
                break;
            default:
                chatStateBitmap = null; // For invisible state or if state is not set.
                break;
            }

            if (chatStateBitmap is null) {
                return chatStateBubbleBitmap;
            }

            Image bubbleWithOverlayBitmap = null;
            bubbleWithOverlayBitmap = ImageUtils.AddOverlay(chatStateBubbleBitmap, chatStateBitmap, overlayPos);
            if (bubbleWithOverlayBitmap is null) {
                return chatStateBubbleBitmap;
            }

            return bubbleWithOverlayBitmap;
        }

        /// <summary>
        /// Shows the combined avatar image.
        /// </summary>
        internal void ShowOwnTelephonyAndChatState() {
            // Current size.
            int avatarWidth = this.pictureBoxAvatar.Width;
            // The picture box size sets the size of the final canvas.
            int avatarHeight = this.pictureBoxAvatar.Height;

            // Image to work with.
            Bitmap avatarFinalImage = null;
            // Get XMPP portrait from server if it's set for this user.
            try {
                if (m_avatarFromServer is not null) {
                    // Cut avatar to fit the right size - otherwise the red round circle will be drawn as an
                    // ellipse because the avatar is too big.
                    Bitmap trimToTemplateBitmap = UccSkinManager.RenderSvg("OwnPresence", "portrait_default.svg", UccSkinManager.UpScaleSize(42, 42));
                    int avatarTrimWidth = avatarWidth;
                    int avatarTrimHeight = avatarHeight;
                    if (trimToTemplateBitmap is not null) {
                        avatarTrimWidth = trimToTemplateBitmap.Width;
                        avatarTrimHeight = trimToTemplateBitmap.Height;
                    }
                    Bitmap cutAvatar = ImageUtils.AdjustSizeAndCenter(m_avatarFromServer, avatarTrimWidth, avatarTrimHeight);

                    if (cutAvatar is not null) {
                        // Draw template-svg (if available) - if not, use original avatar.
                        if (trimToTemplateBitmap is not null) {
                            avatarFinalImage = ImageUtils.AddAlphaChannelFromBitmap(cutAvatar, trimToTemplateBitmap);
                        } else {
                            avatarFinalImage = cutAvatar;
                        }

                        // Add grey overlay when disconnected.
                        if (m_formMain.UciConnected == false && avatarFinalImage is not null) {
                            // While disconnected, the avatar is shown in greyscale.
                            avatarFinalImage = ImageUtils.GreyscaleBitmap(avatarFinalImage);
                        }
                    }
                }
            } catch (Exception) {
            }

            // If that hasn't worked (maybe no image is set or the file is missing, draw the standard
            // portrait_default.svg.
            if (avatarFinalImage is null) {
                // The default portrait uses the same 42x42 scaled size as the mask template.
                avatarFinalImage = UccSkinManager.RenderSvg("OwnPresence", "portrait_default.svg", UccSkinManager.UpScaleSize(42, 42));
            }

            // Add XMPP state.
            // Invisible state is not checked because this function is not called when the client is in invisiblity mode (except when closing).
            // Telephony state.
            Bitmap telephonyStateBitmap = UccSkinManager.RenderSvg("OwnPresence", GetOwnTelephonyStateBitmapName(), UccSkinManager.UpScaleSize(54, 54));

            // This is null while disconnected, so the image then shows no chat bubble.
            Image chatStateBitmapWithOverlay = GetChatStateBubbleWithOverlay(m_ownXmppPresenceState, m_ownXmppPresenceMessage);

            // Draw empty bitmap with standard size.
            Image finalBitmap = null;
            // The canvas takes its pixel format from the first layer that exists, checked in the
            // order telephony, chat, avatar. If none exists, finalBitmap stays null and the
            // picture box background is cleared.
            if (telephonyStateBitmap is not null) {
                finalBitmap = new Bitmap(avatarWidth, avatarHeight, telephonyStateBitmap.PixelFormat);
            } else if (chatStateBitmapWithOverlay is not null) {
                finalBitmap = new Bitmap(avatarWidth, avatarHeight, chatStateBitmapWithOverlay.PixelFormat);
            } else if (avatarFinalImage is not null) {
                finalBitmap = new Bitmap(avatarWidth, avatarHeight, avatarFinalImage.PixelFormat);
            }

            // The do-not-disturb and redirect icons share this 13x14 scaled size and are rendered
            // only when their flags are set.
            Size miniBitmapSize = UccSkinManager.UpScaleSize(13, 14);

            Bitmap doNotDisturbStateBitmap = null;
            if (m_doNotDisturb) {
                doNotDisturbStateBitmap = UccSkinManager.RenderSvg("BusyLampFields", "icon_dnd.svg", miniBitmapSize);
            }

            Bitmap redirectAlwaysStateBitmap = null;
            if (m_redirectAlways) {
                redirectAlwaysStateBitmap = UccSkinManager.RenderSvg("BusyLampFields", "icon_redirect.svg", miniBitmapSize);
            }

            // Needs same location as in VisualContactAvatarBase.InitOverlayMiniIcons().
            Point onlineStateOverlayLocation = UccSkinManager.UpScalePoint(0, 2);
            // The positions are before scaling. The 54x54 ring at (0,2) has its center at (27,29),
            // and the 42x42 avatar at (6,8) has the same center, 6 + 21 = 27 and 8 + 21 = 29. The
            // 23-wide bubble at x = 37 ends at 60, inside the 62-wide box, and the 14-high icon at
            // y = 39 ends at 53, inside the height of 56.
            Point chatStateOverlayLocation = UccSkinManager.UpScalePoint(37, 0);
            Point subOverlayLocation = UccSkinManager.UpScalePoint(6, 8);
            Point topRightOverlayLocation = UccSkinManager.UpScalePoint(0, 4);
            Point bottomRightOverlayLocation = UccSkinManager.UpScalePoint(0, 39);

            // The tooltip rectangles add the picture box location, so they are in this control's
            // coordinates rather than the picture box's.
            var location = this.pictureBoxAvatar.Location;
            // Add both to final picture.
            if (finalBitmap is not null) {
                // The layers are drawn in this order: avatar, ring, chat bubble, do-not-disturb
                // icon, redirect icon. Each later layer covers the earlier ones where they
                // overlap.
                if (avatarFinalImage is not null) {
                    finalBitmap = ImageUtils.AddOverlay(finalBitmap, avatarFinalImage, subOverlayLocation);
                }
                if (telephonyStateBitmap is not null) {
                    finalBitmap = ImageUtils.AddOverlay(finalBitmap, telephonyStateBitmap, onlineStateOverlayLocation);
                    // Unlike the other three areas, the telephony area is not moved up and left by
                    // one pixel, and it is not reset to Empty when there is no ring.
                    telephonyStateStatusTooltipArea = new System.Drawing.Rectangle(location.X + onlineStateOverlayLocation.X, location.Y + onlineStateOverlayLocation.Y, telephonyStateBitmap.Width, telephonyStateBitmap.Height);
                }

                // Add detailled XMPP state.
                if (chatStateBitmapWithOverlay is not null) {
                    finalBitmap = ImageUtils.AddOverlay(finalBitmap, chatStateBitmapWithOverlay, chatStateOverlayLocation);
                    chatStateTooltipArea = new System.Drawing.Rectangle(location.X + chatStateOverlayLocation.X - 1, location.Y + chatStateOverlayLocation.Y - 1, chatStateBitmapWithOverlay.Width, chatStateBitmapWithOverlay.Height);
                } else {
                    chatStateTooltipArea = Rectangle.Empty;
                }

                if (doNotDisturbStateBitmap is not null) {
                    finalBitmap = ImageUtils.AddOverlay(finalBitmap, doNotDisturbStateBitmap, topRightOverlayLocation);
                    dndStateTooltipArea = new System.Drawing.Rectangle(location.X + topRightOverlayLocation.X - 1, location.Y + topRightOverlayLocation.Y - 1, doNotDisturbStateBitmap.Width, doNotDisturbStateBitmap.Height);
                } else {
                    dndStateTooltipArea = Rectangle.Empty;
                }

                if (redirectAlwaysStateBitmap is not null) {
                    finalBitmap = ImageUtils.AddOverlay(finalBitmap, redirectAlwaysStateBitmap, bottomRightOverlayLocation);
                    redirectionsStateTooltipArea = new System.Drawing.Rectangle(location.X + bottomRightOverlayLocation.X - 1, location.Y + bottomRightOverlayLocation.Y - 1, redirectAlwaysStateBitmap.Width, redirectAlwaysStateBitmap.Height);
                } else {
                    redirectionsStateTooltipArea = Rectangle.Empty;
                }
            }

            // The new bitmap replaces the previous background on every call.
            pictureBoxAvatar.BackgroundImage = finalBitmap;
        }



        /// <summary>
        /// Returns the image to show for the current own telephony state.
        /// </summary>
        /// <returns></returns>
        private string GetOwnTelephonyStateBitmapName() {
            // While the client is disconnected or has no main form, the ring shows unavailable
            // whatever the stored state is; any state not listed also maps to unavailable.
            if (m_formMain is null || m_formMain.UciConnected == false) {
                return "phonestatus_unavailable.svg";
            }

            switch (m_ownTelephonyState) {
            case UccTelephonyUserState.Available:
                return "phonestatus_available.svg";
            case UccTelephonyUserState.Ringing:
                return "phonestatus_ringing.svg";
            case UccTelephonyUserState.Active:
                return "phonestatus_active.svg";
            case UccTelephonyUserState.QueuePause:
                return "phonestatus_queuepause.svg";
            case UccTelephonyUserState.Unavailable:
            default:
                return "phonestatus_unavailable.svg";
            }
        }

        /// <summary>
        /// Gets the user's own avatar and the bufferes it.
        /// </summary>
        private void GetAvatarFromServer() {
            // An empty or null hash clears the cached image. If GetImageOfHash throws, the
            // exception is ignored and the previous image stays cached.
            try {
                if (string.IsNullOrEmpty(m_ownAvatarHash)) {
                    m_avatarFromServer = null;
                    return;
                }
                // Else, get image.
                this.m_avatarFromServer = m_serverConnection.PhoneClient.GetImageOfHash(m_ownAvatarHash);
            } catch (Exception) {
            }
        }


        private string m_connectionStatusMessage = string.Empty;
        private Image m_avatarFromServer;
        private string m_ownAvatarHash;
        private UccTelephonyUserState m_ownTelephonyState;
        private UccXmppPresenceState m_ownXmppPresenceState;
        private string m_ownXmppPresenceMessage = String.Empty;
        private bool m_doNotDisturb;
        private bool m_redirectAlways;
        // For adding tooltips on avatar context menu procedure.
        private Rectangle chatStateTooltipArea;
        private Rectangle dndStateTooltipArea;
        private Rectangle redirectionsStateTooltipArea;
        private Rectangle telephonyStateStatusTooltipArea;

        BlfTooltipEx m_tooltipEx = new BlfTooltipEx(null);

        private List<UccRedirectSetting> m_redirections;
        /// <summary>
        /// The logger is static, so all instances share it.
        /// </summary>
        private static Logger m_logger = LogManager.GetCurrentClassLogger();


        private readonly UccServerConnection m_serverConnection;
        private FormMain m_formMain;
        private readonly DevExpress.XtraBars.BarManager m_barManager;
    }
}
