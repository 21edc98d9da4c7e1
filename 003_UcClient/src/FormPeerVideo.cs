/*
 * Shows a peer's video in this form by reparenting an external video window, given only as an
 * integer handle, into it and scaling that window to the form's client area while keeping the
 * peer's aspect ratio. It also keeps a small screensharing toolbar panel in front of the video.
 * The panel appears when remote control of the peer is active or when the form is maximized.
 * Maximizing switches the form to borderless full screen. Remote-control and mouse-move events
 * arrive through handlers on the server connection. Those handlers pass their UI work to the main
 * form with BeginInvoke. A 500 ms timer and the mouse-move handler keep the toolbar above the
 * video window in the Z-order.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using UccAPI;
using UccSipPhone;

namespace UcClient {
    public partial class FormPeerVideo : XtraForm {
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        private UccServerConnection m_serverConnection;
        private FormMain m_mainForm;
        /// <summary>
        /// Handle of the external video window; 0 means there is no video, and every method that
        /// touches the window returns early on 0.
        /// </summary>
        private int m_hWndVideo;
        private Size m_videoSize;
        /// <summary>
        /// The peer's native video size; a 0 width or height stops both sizing methods, which also
        /// prevents division by zero in their aspect-ratio formulas.
        /// </summary>
        private Size m_videoPeerOriginalSize;
        /// <summary>
        /// Bare Jabber ID of the peer on this call; while it is empty, incoming remote-control
        /// notifications are ignored.
        /// </summary>
        private string m_jabberIdPeer = string.Empty;
        
        private bool m_isControllingRemote;
        private bool m_isFullScrren;

        // za WebRTC zasad mozemo jedino detektirati da je rec o konferenciji i ugasiti alatnu traku
        private bool m_isWebRtcConference;

        /// <summary>
        /// Whether the toolbar shows all its buttons or only the small expand tab; SetVideoPosition
        /// reapplies this value after every resize.
        /// </summary>
        private bool m_bIsScreensharingToolbarExpanded = true;

        /// <summary>
        /// Builds the UI without a server connection or main form, so the event subscriptions made
        /// by the other constructor are not set up here.
        /// </summary>
        public FormPeerVideo() {
            InitializeComponent();
            FormMain.ConfigureFormBorder(this);

        }

        public FormPeerVideo(UccServerConnection serverConnection, FormMain mainForm) {
            m_serverConnection = serverConnection;
            m_mainForm = mainForm;

            InitializeComponent();

            // The form subscribes here to remote-control requests from chat and to mouse moves
            // over the SIP video window.
            m_serverConnection.ChatClient.ReceivedRemoteControlRequestFromPeer += new RemoteControlRequestFromPeer(ChatClient_ReceivedRemoteControlRequestFromPeer);
            m_serverConnection.PhoneClient.SipClient.SipUserAgent.SipVideoWindowMouseMoveEvent += new SipVideoMouseMoveEventHandler(SipUserAgent_SipVideoWindowMouseMoveEvent);
        }

        // called from UccLib nonUI thread!!!
        private void ChatClient_ReceivedRemoteControlRequestFromPeer(string fullJabberIdOfPeer, bool enable) {
            if (string.IsNullOrEmpty(fullJabberIdOfPeer)) {
                return;
            }
            if (string.IsNullOrEmpty(m_jabberIdPeer)) {
                return;
            }

            // Only the peer shown in this form may change the remote-control state; the incoming
            // full ID is compared after its resource part is removed.
            if (!UccUtils.RemoveResourceFromJabberId(fullJabberIdOfPeer).Equals(m_jabberIdPeer)) {
                return;
            }

            // The flag is written on the calling thread, and the toolbar is updated later on the
            // main form's UI thread.
            m_isControllingRemote = enable;
            m_mainForm.BeginInvoke(new Action(delegate () {
                ShowOrHideScreensharingToolbar();
            }));
        }

        private void FormPeerVideo_Load(object sender, EventArgs e) {
            this.Text = UccUtils.GetString("TitleVideoCallPanel");
            // Resets the remote-control state; ShowVideo later reads the real state from the
            // adapter once a video window exists.
            m_isControllingRemote = false;

            ShowOrHideScreensharingToolbar();

            pictBoxButtonSelectScreen.TooltipText = UccUtils.GetString("TooltipScreensharingToolbarSelectScreen");
            pictBoxButtonCancelScreenSharing.TooltipText = UccUtils.GetString("TooltipScreensharingToolbarStopScreensharing");
            pictBoxButtonCancelRemoteControl.TooltipText = UccUtils.GetString("TooltipScreensharingToolbarStopRemoteControl");
            pictBoxButtonExpand.TooltipText = UccUtils.GetString("TooltipScreensharingToolbarExpand");
            pictBoxButtonCollapse.TooltipText = UccUtils.GetString("TooltipScreensharingToolbarCollapse");
            pictBoxButtonCancelFullscreen.TooltipText = UccUtils.GetString("TooltipScreensharingToolbarCancelFullscreen");

            // The toolbar starts collapsed, overriding the expand done inside
            // ShowOrHideScreensharingToolbar just above.
            ApplySkin();
            ExpandScreensharingToolbar(false);
        }

        private void ApplySkin() {
            // Each button gets colour variants of one SVG: light grey or white as its regular and
            // mouse-over images, and dark grey as its disabled image.
            this.pictBoxButtonCollapse.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_arrow_up.svg", UccSkinManager.UpScaleSize(16, 16, true), Color.FromArgb(0xCC, 0xCC, 0xCC), false);
            this.pictBoxButtonCollapse.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_arrow_up.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.White, false);

            this.pictBoxButtonExpand.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_arrow_down.svg", UccSkinManager.UpScaleSize(16, 16, true), Color.FromArgb(0xCC, 0xCC, 0xCC), false);
            this.pictBoxButtonExpand.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_arrow_down.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.White, false);

            this.pictBoxButtonSelectScreen.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_screenselect.svg", UccSkinManager.UpScaleSize(32, 32, true), UccColors.White, false);
            this.pictBoxButtonSelectScreen.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_screenselect.svg", UccSkinManager.UpScaleSize(32, 32, true), Color.FromArgb(0xCC, 0xCC, 0xCC), false);
            this.pictBoxButtonSelectScreen.DisabledImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_screenselect.svg", UccSkinManager.UpScaleSize(32, 32, true), Color.FromArgb(0x66, 0x66, 0x66), false);

            this.pictBoxButtonCancelRemoteControl.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_Icon-mousecontrol.svg", UccSkinManager.UpScaleSize(32, 32, true), UccColors.White, false);
            this.pictBoxButtonCancelRemoteControl.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_Icon-mousecontrol.svg", UccSkinManager.UpScaleSize(32, 32, true), Color.FromArgb(0xCC, 0xCC, 0xCC), false);
            this.pictBoxButtonCancelRemoteControl.ActiveImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_Icon-mousecontrol_active_normal.svg", UccSkinManager.UpScaleSize(32, 32, true), false);
            this.pictBoxButtonCancelRemoteControl.ActiveMouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_Icon-mousecontrol_active_over.svg", UccSkinManager.UpScaleSize(32, 32, true), false);
            this.pictBoxButtonCancelRemoteControl.DisabledImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_Icon-mousecontrol.svg", UccSkinManager.UpScaleSize(32, 32, true), Color.FromArgb(0x66, 0x66, 0x66), false);

            this.pictBoxButtonCancelScreenSharing.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_icon_stop Screensharing.svg", UccSkinManager.UpScaleSize(32, 32, true), UccColors.White, false);
            this.pictBoxButtonCancelScreenSharing.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_icon_stop Screensharing.svg", UccSkinManager.UpScaleSize(32, 32, true), Color.FromArgb(0xCC, 0xCC, 0xCC), false);
            this.pictBoxButtonCancelScreenSharing.DisabledImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_icon_stop Screensharing.svg", UccSkinManager.UpScaleSize(32, 32, true), Color.FromArgb(0x66, 0x66, 0x66), false);

            // Separators 1 and 2 sit side by side at x 30 and 31, and 3 and 4 at x 180 and 181, so
            // each pair draws two adjacent 1-pixel lines in two colours.
            this.labelControlVertSeparator1.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.Gray);
            this.labelControlVertSeparator2.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccTextColor);
            this.labelControlVertSeparator3.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.Gray);
            this.labelControlVertSeparator4.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccTextColor);

            this.pictBoxButtonCancelFullscreen.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_cancel_fullscreen.svg", UccSkinManager.UpScaleSize(32, 32, true), UccColors.White, false);
            this.pictBoxButtonCancelFullscreen.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_cancel_fullscreen.svg", UccSkinManager.UpScaleSize(32, 32, true), Color.FromArgb(0xCC, 0xCC, 0xCC), false);

            this.labelControlHorSeparatorCollapsed.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.White);
            this.labelControlHorSeparatorCollapsed.Appearance.BackColor = UccSkinManager.GetColor(UccColors.White);
        }

        /// <summary>
        /// Entry point for a SIP video call. A 0 handle is stored and the method returns, leaving
        /// later window calls as no-ops.
        /// </summary>
        internal void ShowVideo(int hWndVideo, int width, int height, string jabberIdPeer) {
            m_hWndVideo = hWndVideo;
            if (m_hWndVideo == 0) {
                return;
            }

            m_jabberIdPeer = jabberIdPeer;

            m_isWebRtcConference = false; // ako se dogodio ovaj upit od SIP stacka, radi se o SIP videozvivi
            // The window is reparented first so that the SetWindowPos in SetVideoPosition
            // positions it inside this form.
            SetVideoWindowsParent(this.Handle);

            // Resizing the form here can raise ClientSizeChanged, which also calls
            // SetVideoPosition; the explicit call below still runs when the size did not change.
            SetPeerVideoOriginalSize(width, height);
            SetVideoPosition();

            // Remote control may already be active for this peer before the window opened, so the
            // state is read from the adapter instead of waiting for a chat notification.
            m_isControllingRemote = m_serverConnection.RemoteControlAdapter.IsRemoteControlForPeerEnabled(m_jabberIdPeer);
            ShowOrHideScreensharingToolbar();
        }

        internal void CleanUp() {
            // A zero parent detaches the video window from this form before the main form is told
            // the panel closed.
            SetVideoWindowsParent(IntPtr.Zero);
            CleanUpBrowser();

            m_mainForm?.OnVideoPanelClosed();
        }

        private void CleanUpBrowser() {
            try {
                FormMain.RemoveAppCompatibilitySettings();

            } catch (Exception exc) {
            }
        }

        /// <summary>
        /// Webrtc conferences always hide the toolbar. Otherwise it shows during remote control or
        /// while maximized. When maximized without remote control, the three remote-control buttons
        /// are disabled and only expand, collapse and cancel-fullscreen respond.
        /// </summary>
        private void ShowOrHideScreensharingToolbar() {
            if (m_isWebRtcConference) {
                panelControlScreensharingToolbar.Visible = false;
                return;
            }

            panelControlScreensharingToolbar.Visible = m_isControllingRemote || (this.WindowState == FormWindowState.Maximized);

            if (!panelControlScreensharingToolbar.Visible) {
                this.timerRefreshScreensharingToolbar.Stop();
            } else {
                pictBoxButtonCancelRemoteControl.ButtonActive = m_isControllingRemote;
                pictBoxButtonCancelRemoteControl.Enabled = m_isControllingRemote;

                pictBoxButtonSelectScreen.Enabled = m_isControllingRemote;
                pictBoxButtonCancelScreenSharing.Enabled = m_isControllingRemote;

                ExpandScreensharingToolbar(true);
                // The refresh timer runs only while the toolbar is visible.
                this.timerRefreshScreensharingToolbar.Start();
            }
        }

        /// <summary>
        /// Sets button visibility, then clips the panel with a Region so that only the visible part
        /// draws and takes clicks, and finally centres it horizontally.
        /// </summary>
        private void ExpandScreensharingToolbar(bool bExpand) {
            m_bIsScreensharingToolbarExpanded = bExpand;            

            this.labelControlHorSeparatorCollapsed.Visible = !m_bIsScreensharingToolbarExpanded;
            this.pictBoxButtonExpand.Visible = !m_bIsScreensharingToolbarExpanded;

            this.pictBoxButtonCollapse.Visible = m_bIsScreensharingToolbarExpanded;
            this.pictBoxButtonSelectScreen.Visible = m_bIsScreensharingToolbarExpanded;
            this.pictBoxButtonCancelRemoteControl.Visible = m_bIsScreensharingToolbarExpanded;
            this.pictBoxButtonCancelScreenSharing.Visible = m_bIsScreensharingToolbarExpanded;

            this.labelControlVertSeparator1.Visible = m_bIsScreensharingToolbarExpanded;
            this.labelControlVertSeparator2.Visible = m_bIsScreensharingToolbarExpanded;
            
            // The cancel-fullscreen button and its two separators appear only when the toolbar is
            // expanded in full screen.
            this.labelControlVertSeparator3.Visible = m_bIsScreensharingToolbarExpanded && m_isFullScrren;
            this.labelControlVertSeparator4.Visible = m_bIsScreensharingToolbarExpanded && m_isFullScrren;
            this.pictBoxButtonCancelFullscreen.Visible = m_bIsScreensharingToolbarExpanded && m_isFullScrren;

            Rectangle regionRect;
            // The width used for centring is separator 3's left edge minus 1, which is 179 with
            // the designer layout. In the collapsed case this centres the 30-pixel tab at the
            // position the expanded toolbar would start.
            int panelWidth = this.labelControlVertSeparator3.Left - 1;
            if (!m_bIsScreensharingToolbarExpanded) {
                // resize tako da se vide dugmad I expand (2 dugmeta)
                regionRect = new Rectangle(0, 0, this.labelControlHorSeparatorCollapsed.Right, this.labelControlHorSeparatorCollapsed.Bottom);
            } else {
                if (m_isFullScrren) {
                    // In full screen the whole 242-pixel panel is kept, but centring still uses
                    // the narrower width computed above.
                    regionRect = new Rectangle(0, 0, this.panelControlScreensharingToolbar.Width, this.panelControlScreensharingToolbar.Height);
                } else {
                    regionRect = new Rectangle(0, 0, this.labelControlVertSeparator3.Left - 1, this.panelControlScreensharingToolbar.Height);
                    panelWidth = regionRect.Width;
                }
            } 
            this.panelControlScreensharingToolbar.Region = new Region(regionRect);
            // Example: a 1200-pixel-wide client area with a width of 179 gives Left = (1200 - 179)
            // / 2 = 510.
            this.panelControlScreensharingToolbar.Left = (this.ClientRectangle.Width - panelWidth) / 2;
        }

        private void SetPeerVideoOriginalSize(int width, int height) {
            m_videoPeerOriginalSize = new Size(width, height);

            SetParentFormSizeAccordingToPeerVideoSize();
        }

        /// <summary>
        /// Fits the video into the client area without upscaling and keeps the aspect ratio.
        /// Example: original 1920x1080 in a 1200x800 client gives 1200x675. Original 640x480 in a
        /// 1200x300 client gives a height of 480, which is over 300, so 300x400 becomes 400x300.
        /// </summary>
        private void SetVideoPosition() {
            if (m_hWndVideo == 0) {
                return;
            }
            if ((m_videoPeerOriginalSize.Width == 0) || (m_videoPeerOriginalSize.Height == 0)) {
                return;
            }


            int maxWidth = Math.Min(this.ClientRectangle.Width, m_videoPeerOriginalSize.Width);
            int maxHeight = Math.Min(this.ClientRectangle.Height, m_videoPeerOriginalSize.Height);

            int videoWidth = maxWidth;
            int videoHeight = (videoWidth * m_videoPeerOriginalSize.Height) / m_videoPeerOriginalSize.Width;
            if (videoHeight > maxHeight) {
                videoHeight = maxHeight;
                videoWidth = (videoHeight * m_videoPeerOriginalSize.Width) / m_videoPeerOriginalSize.Height;
            }

            m_videoSize = new Size(videoWidth, videoHeight);

            IntPtr hwndVideo = new IntPtr(m_hWndVideo);

            m_logger.Trace($"SetWindowPos({videoWidth}, {videoHeight})");
            // The toolbar handle is passed as the Z-order reference so that the video stays
            // positioned relative to the toolbar.
            InteropUtils.SetWindowPos(hwndVideo, this.panelControlScreensharingToolbar.Handle, 0, 0, videoWidth, videoHeight, false, false, false, true, true);
            
            // Recentres and reclips the toolbar for the new client width, keeping its expanded or
            // collapsed state.
            ExpandScreensharingToolbar(m_bIsScreensharingToolbarExpanded);

        }

        /// <summary>
        /// Sizes the whole form so that its client area matches the video. The size is capped to
        /// the screen space right and below the form's current location, less 50 pixels and the
        /// border margins.
        /// </summary>
        private void SetParentFormSizeAccordingToPeerVideoSize() {
            if ((m_videoPeerOriginalSize.Width == 0) || (m_videoPeerOriginalSize.Height == 0)) {
                return;
            }

            Rectangle screenBounds = Screen.GetBounds(this.Location);

            int maxWidth = screenBounds.Right - this.Location.X - 50;
            int maxHeight = screenBounds.Bottom - this.Location.Y - 50;

            // Margins are the border and title-bar sizes, added back at the end so the limit
            // applies to the client area.
            int marginX = this.Width - this.ClientRectangle.Width;
            int marginY = this.Height - this.ClientRectangle.Height;

            int actMaxWidth = maxWidth - marginX;
            int actMaxHeight = maxHeight - marginY;

            int formWidth = m_videoPeerOriginalSize.Width;
            int formHeight = m_videoPeerOriginalSize.Height;
            // Width is capped first, then height, and each step keeps the ratio. Example: screen
            // 1920x1080 at (100,100), margins 16x39, video 1920x1080. The limits are 1754x891, so
            // 1754x986 is reduced to 1584x891, giving a form of 1600x930.
            if (formWidth > actMaxWidth) {
                formWidth = actMaxWidth;
                formHeight = (formWidth * m_videoPeerOriginalSize.Height) / m_videoPeerOriginalSize.Width;
            }
            if (formHeight > actMaxHeight) {
                formHeight = actMaxHeight;
                formWidth = (formHeight * m_videoPeerOriginalSize.Width) / m_videoPeerOriginalSize.Height;
            }

            Size formSize = new Size(formWidth + marginX, formHeight + marginY);
            this.Size = formSize;
        }

        /// <summary>
        /// The video window keeps its own handle; only its parent changes, and nothing happens
        /// while no handle is set.
        /// </summary>
        private void SetVideoWindowsParent(IntPtr parent) {
            if (m_hWndVideo == 0) {
                return;
            }

            IntPtr hwndVideo = new IntPtr(m_hWndVideo);

            InteropUtils.SetParent(hwndVideo, parent);
        }

        private void FormPeerVideo_FormClosing(object sender, FormClosingEventArgs eventArgs) {
            // If the user or the task manager closes the form, it is hidden and kept for reuse;
            // for other close reasons the close goes ahead. Browser cleanup and the main-form
            // notice run in every case.
            switch (eventArgs.CloseReason) {
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    eventArgs.Cancel = true;
                    this.Hide();
                    break;
            }
            try {
                CleanUpBrowser();

                m_mainForm?.OnVideoPanelClosed();

            } catch (Exception exc) {
            }
        }

        private void FormPeerVideo_ClientSizeChanged(object sender, EventArgs e) {
            // Every client-area change, including the Normal and Maximized switches in the
            // full-screen methods, rescales the video.
            SetVideoPosition();
        }

        private void pictBoxButtonExpand_Click(object sender, EventArgs e) {
            ExpandScreensharingToolbar(true);
        }

        private void pictBoxButtonCollapse_Click(object sender, EventArgs e) {
            ExpandScreensharingToolbar(false);
        }

        private void pictBoxButtonSelectScreen_Click(object sender, EventArgs e) {
            m_serverConnection.RemoteControlAdapter.RemoteSwitchScreen();
        }

        private void pictBoxButtonCancelRemoteControl_Click(object sender, EventArgs e) {
            // The toolbar is updated locally before the adapter is asked to cancel remote control.
            m_isControllingRemote = false;
            ShowOrHideScreensharingToolbar();
            m_serverConnection.RemoteControlAdapter.RemoteCancelRemoteControl();
        }

        private void pictBoxButtonCancelScreenSharing_Click(object sender, EventArgs e) {
            // Stopping screensharing also hides the form and does the same cleanup as closing it,
            // without detaching the video window.
            m_isControllingRemote = false;
            ShowOrHideScreensharingToolbar();
            m_serverConnection.RemoteControlAdapter.RemoteCancelScreensharing();

            this.Hide();
            CleanUpBrowser();

            m_mainForm?.OnVideoPanelClosed();
        }

        /// <summary>
        /// In full screen only, moving the mouse to within 2 pixels of the top, horizontally inside
        /// the toolbar's bounds, brings the toolbar to the front. The UI work goes to the main
        /// form's thread with BeginInvoke.
        /// </summary>
        private void SipUserAgent_SipVideoWindowMouseMoveEvent(int accountId, string callId, int x, int y, int remoteX, int remoteY, int buttonState) {
            if (!m_isFullScrren) {
                return;
            }
            if (y > 2) {
                return;
            }
            if ((x < this.panelControlScreensharingToolbar.Left) || (x > this.panelControlScreensharingToolbar.Right)) {
                return;
            }

            m_mainForm.BeginInvoke(new Action(delegate () {
                ForceDisplayOfToolbar();
            }));
        }

        /// <summary>
        /// Activates this form, then reorders the toolbar and the video window against each other
        /// so that the toolbar shows above the full-screen video.
        /// </summary>
        private void ForceDisplayOfToolbar() {
            IntPtr hwndVideo = new IntPtr(m_hWndVideo);
            this.Activate();
            InteropUtils.SetWindowPos(this.panelControlScreensharingToolbar.Handle, hwndVideo, 0, 0, 0, 0, true, true, false, true, true);
            InteropUtils.SetWindowPos(hwndVideo, this.panelControlScreensharingToolbar.Handle, 0, 0, 0, 0, true, true, false, true, true);
        }

        /// <summary>
        /// Every 500 ms while the toolbar is visible outside full screen, this checks whether the
        /// toolbar is this form's top child window. If it is not, the video window is reordered
        /// relative to it. In full screen the mouse-move handler does this instead.
        /// </summary>
        private void OnTimerRefreshScreensharingToolbar(object sender, EventArgs e) {
            if (!panelControlScreensharingToolbar.Visible) {
                return;
            }
            if (m_hWndVideo == 0) {
                return;
            }
            IntPtr hwndVideo = new IntPtr(m_hWndVideo);

            if (m_isFullScrren) {
                return;
            }

            if (InteropUtils.GetTopWindow(this.Handle) == this.panelControlScreensharingToolbar.Handle) {
                return;
            }
            InteropUtils.SetWindowPos(hwndVideo, this.panelControlScreensharingToolbar.Handle, 0, 0, 0, 0, true, true, false, true, true);
        }

        private void EnterFullScreenMode() {
            if (m_isFullScrren) {
                return;
            }
            m_logger.Trace("EnterFullScreenMode");

            // The flag is set before WindowState changes. The Maximized assignment raises
            // SizeChanged, which calls this method again and returns at the guard above.
            m_isFullScrren = true;

            // The form goes to Normal before its border is removed and is then maximized again, so
            // the maximize applies to the borderless form.
            this.WindowState = FormWindowState.Normal;
            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Maximized;

            ShowOrHideScreensharingToolbar();
            ExpandScreensharingToolbar(true);
        }

        private void LeaveFullScreenMode() {
            m_logger.Trace("LeaveFullScreenMode");

            m_isFullScrren = false;

            // No guard is needed here because SizeChanged ignores the Normal state, so these
            // assignments do not re-enter full-screen handling.
            this.WindowState = FormWindowState.Normal;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.WindowState = FormWindowState.Normal;

            ShowOrHideScreensharingToolbar();
            ExpandScreensharingToolbar(true);
        }

        /// <summary>
        /// Any maximize, including the title-bar button, becomes borderless full screen unless a
        /// webrtc conference is flagged; Normal and Minimized states need no action.
        /// </summary>
        private void FormPeerVideo_SizeChanged(object sender, EventArgs e) {
            if (m_isWebRtcConference) {
                return;
            }

            FormWindowState winSize = this.WindowState;

            switch (winSize) {
                case FormWindowState.Normal:
                case FormWindowState.Minimized:
                    break;
                case FormWindowState.Maximized:
                    EnterFullScreenMode();
                    break;
            }
        }

        private void pictBoxButtonCancelFullscreen_Click(object sender, EventArgs e) {
            LeaveFullScreenMode();
        }
    }
}
