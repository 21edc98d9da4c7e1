/*
 * Hosts a borderless, topmost sidebar that embeds a native video preview window and offers buttons
 * to switch to screen or camera, toggle remote control, stop sharing, and collapse or expand.
 * Buttons and remote-control commands from the chat client both lead to the same OnXxxClick
 * handlers, which act on the currently connected soft-phone call through the main form and the
 * server connection's remote-control adapter. Layout is rebuilt from fixed base coordinates by
 * UpdateSize on load and on every size change. ShowVideoPreview must run before
 * SetVideoPreviewPosition can do anything, because the preview handle stays 0 until then. The
 * expanded flag and the screensharing-mode flag together decide button visibility, the
 * remote-control button's Enabled state and the window region.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;
using UccAPI;

namespace UcClient
{
    public partial class FormScreensharingSidebar : XtraForm
    {
        /// <summary>
        /// Used to marshal chat events onto the UI thread and to start or stop sharing and video;
        /// stays null with the parameterless constructor.
        /// </summary>
        private readonly FormMain m_mainForm;
        /// <summary>
        /// Stays null with the parameterless constructor; OnToggleRemoteControlClick and
        /// GetConnectedSoftPhoneUciCall return early in that case.
        /// </summary>
        private readonly UccServerConnection m_serverConnection;
        /// <summary>
        /// Native preview handle kept as an int, 0 meaning none; ShowVideoPreview compares it with
        /// a newly returned handle so the same window is not re-embedded.
        /// </summary>
        private int m_hWndPreview;
        /// <summary>
        /// Last size given to the preview window, so SetVideoPreviewPosition can skip an unforced
        /// call that would not change anything.
        /// </summary>
        private Size m_videoPreviewSize;
        /// <summary>
        /// Source dimensions reported by ShowPreviewWindow; if either is 0, the preview fills the
        /// whole available box with no aspect-ratio fit.
        /// </summary>
        private Size m_videoPreviewOriginalSize;
        /// <summary>
        /// Device whose preview is shown; its DeviceId is used by StopPreview and it is passed
        /// along when remote control is granted.
        /// </summary>
        internal UccSipPhone.UccSipVideoDevice CurrentSipVideoDevice { get; private set; }
        private bool m_isExpanded = true;
        /// <summary>
        /// Updated from IsScreenCaptureDevice in ShowVideoPreview; remote control can be enabled
        /// only while this is true.
        /// </summary>
        private bool m_isScreensharingMode = true;

        /// <summary>
        /// Builds the bare layout with no server connection, tooltips or event subscriptions.
        /// </summary>
        public FormScreensharingSidebar()
        {
            CurrentSipVideoDevice = null;
            InitializeComponent();
            FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Default;
        }

        /// <summary>
        /// SizeChanged is attached after InitializeComponent, so the designer's ClientSize
        /// assignment does not run UpdateSize before the skin is loaded.
        /// </summary>
        public FormScreensharingSidebar(UccServerConnection serverConnection, FormMain mainForm)
        {
            CurrentSipVideoDevice = null;
            m_serverConnection = serverConnection;
            m_mainForm = mainForm;
            InitializeComponent();
            FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Default;
            pictBoxButtonSelectScreen.TooltipText = UccUtils.GetString("TooltipVideoSidebarSelectScreen");
            pictBoxButtonSelectCamera.TooltipText = UccUtils.GetString("TooltipVideoSidebarSelectCamera");
            pictBoxButtonCancel.TooltipText = UccUtils.GetString("TooltipVideoSidebarStopScreensharingOrVideo");
            pictBoxButtonToggleRemoteControl.TooltipText = UccUtils.GetString("TooltipVideoSidebarToggleRemoteControl");
            pictBoxButtonExpand.TooltipText = UccUtils.GetString("TooltipVideoSidebarExpand");
            pictBoxButtonCollapse.TooltipText = UccUtils.GetString("TooltipVideoSidebarCollapse");
            m_serverConnection.ChatClient.RemoteControlCommandEvent += ChatClient_RemoteControlCommandEvent;
            SizeChanged += FormScreensharingSidebar_SizeChanged;
        }

        /// <summary>
        /// UpdateSize sets Size itself, which raises this event again; its equality check ends that
        /// second pass without doing any work.
        /// </summary>
        private void FormScreensharingSidebar_SizeChanged(object sender, EventArgs e)
        {
            UpdateSize();
        }

        private void ChatClient_RemoteControlCommandEvent(string fromJabberId, string commandName)
        {
            // BeginInvoke queues the handler on the main form's UI thread and returns at once, so
            // the chat client's raising thread never touches controls.
            m_mainForm.BeginInvoke(new Action(() => HandleRemoteControlCommandEvent(fromJabberId, commandName)));
        }

        /// <summary>
        /// The resource part is removed from both IDs, so a command sent from any resource of the
        /// call peer's account is accepted.
        /// </summary>
        private void HandleRemoteControlCommandEvent(string fromJabberId, string commandName)
        {
            // Commands come from the peer of the connected call, to whom control is granted.
            if (UccUtils.RemoveResourceFromJabberId(fromJabberId) != UccUtils.RemoveResourceFromJabberId(GetConnectedSoftPhoneUciCall().PeerJabberId))
            {
                // Commands from anyone other than the connected call's peer are dropped silently.
                return;
            }
            // Each command runs the same path as the matching sidebar button; unknown command
            // names fall through and do nothing.
            if (commandName == "switchscreen")
            {
                OnSelectScreenClick();
            }
            else if (commandName == "cancelremotecontrol")
            {
                OnToggleRemoteControlClick(false);
            }
            else if (commandName == "cancelscreensharing")
            {
                OnCancelClick();
            }
        }

        private void FormVideoTransmitSidebar_Load(object sender, EventArgs e)
        {
            // Images are rendered before sizing, so the buttons already have their pictures when
            // the layout is scaled.
            ApplySkin();
            UpdateSize();
        }

        /// <summary>
        /// Sizes and positions every control from fixed base values run through UpScaleSize and
        /// UpScalePoint; when the form already has the scaled 50x248 size, nothing is changed.
        /// </summary>
        private void UpdateSize()
        {
            Size size = UccSkinManager.UpScaleSize(50, 248);
            if (! Size.Equals(size)) {
                // Container form
                Size = size;
                // Video preview
                panelPreview.Location = UccSkinManager.UpScalePoint(6, 38);
                // Collapses
                pictBoxButtonCollapse.Size = UccSkinManager.UpScaleSize(16, 16);
                pictBoxButtonCollapse.Location = UccSkinManager.UpScalePoint(6, 3);
                pictBoxButtonExpand.Size = UccSkinManager.UpScaleSize(16, 16);
                pictBoxButtonExpand.Location = UccSkinManager.UpScalePoint(27, 3);
                labelControlHorSeparator1.Size = UccSkinManager.UpScaleSize(39, 1);
                labelControlHorSeparator1.Location = UccSkinManager.UpScalePoint(6, 23);
                labelControlHorSeparator2.Size = UccSkinManager.UpScaleSize(39, 1);
                labelControlHorSeparator2.Location = UccSkinManager.UpScalePoint(6, 24);
                labelControlVertSeparator1.Size = UccSkinManager.UpScaleSize(1, 248);
                labelControlVertSeparator1.Location = UccSkinManager.UpScalePoint(0, 0);
                labelControlVertSeparator2.Size = UccSkinManager.UpScaleSize(1, 248);
                labelControlVertSeparator2.Location = UccSkinManager.UpScalePoint(1, 0);
                labelControlVertSeparatorCollapsed.Size = UccSkinManager.UpScaleSize(4, 23);
                labelControlVertSeparatorCollapsed.Location = UccSkinManager.UpScalePoint(16, 0);
                // Buttons
                pictBoxButtonSelectScreen.Size = UccSkinManager.UpScaleSize(32, 32);
                pictBoxButtonSelectScreen.Location = UccSkinManager.UpScalePoint(10, 83);
                pictBoxButtonSelectCamera.Size = UccSkinManager.UpScaleSize(32, 32);
                pictBoxButtonSelectCamera.Location = UccSkinManager.UpScalePoint(10, 122);
                pictBoxButtonToggleRemoteControl.Size = UccSkinManager.UpScaleSize(32, 32);
                pictBoxButtonToggleRemoteControl.Location = UccSkinManager.UpScalePoint(10, 161);
                pictBoxButtonCancel.Size = UccSkinManager.UpScaleSize(32, 32);
                pictBoxButtonCancel.Location = UccSkinManager.UpScalePoint(10, 200);
                // The horizontal positions just set for the four action buttons are replaced here
                // by centering them under the preview panel.
                AlignPictBoxButtons();
            }
        }


        /// <summary>
        /// Centers the four action buttons under the preview panel with integer division; for
        /// example, a panel at left 6 and width 39 with 32-wide buttons gives (39 - 32) / 2 + 6 =
        /// 9.
        /// </summary>
        private void AlignPictBoxButtons()
        {
            int left = (panelPreview.Width - pictBoxButtonSelectScreen.Width) / 2 + panelPreview.Left;
            pictBoxButtonSelectScreen.Left = left;
            pictBoxButtonSelectCamera.Left = left;
            pictBoxButtonToggleRemoteControl.Left = left;
            pictBoxButtonCancel.Left = left;
        }

        /// <summary>
        /// Renders each SVG at the upscaled button size, in a regular color and a hover color; the
        /// remote-control button also gets active, active-hover and disabled images to match its
        /// ButtonActive and Enabled states.
        /// </summary>
        private void ApplySkin()
        {
            pictBoxButtonCollapse.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_arrow_right.svg", UccSkinManager.UpScaleSize(16, 16), Color.FromName("Gray"));
            pictBoxButtonCollapse.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_arrow_right.svg", UccSkinManager.UpScaleSize(16, 16), UccColors.UccFillColorHeaders);
            pictBoxButtonExpand.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_arrow_left.svg", UccSkinManager.UpScaleSize(16, 16), Color.FromName("Gray"));
            pictBoxButtonExpand.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_arrow_left.svg", UccSkinManager.UpScaleSize(16, 16), UccColors.UccFillColorHeaders);
            pictBoxButtonSelectScreen.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_screenselect.svg", UccSkinManager.UpScaleSize(32, 32), UccColors.UccFillColorHeaders);
            pictBoxButtonSelectScreen.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_screenselect.svg", UccSkinManager.UpScaleSize(32, 32), Color.FromArgb(204, 204, 204));
            pictBoxButtonSelectCamera.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_camereaselect.svg", UccSkinManager.UpScaleSize(32, 32), UccColors.UccFillColorHeaders);
            pictBoxButtonSelectCamera.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_camereaselect.svg", UccSkinManager.UpScaleSize(32, 32), Color.FromArgb(204, 204, 204));
            pictBoxButtonToggleRemoteControl.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_Icon-mousecontrol.svg", UccSkinManager.UpScaleSize(32, 32), UccColors.UccFillColorHeaders);
            pictBoxButtonToggleRemoteControl.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_Icon-mousecontrol.svg", UccSkinManager.UpScaleSize(32, 32), Color.FromArgb(204, 204, 204));
            pictBoxButtonToggleRemoteControl.ActiveImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_Icon-mousecontrol_active_normal.svg", UccSkinManager.UpScaleSize(32, 32));
            pictBoxButtonToggleRemoteControl.ActiveMouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_Icon-mousecontrol_active_over.svg", UccSkinManager.UpScaleSize(32, 32));
            pictBoxButtonToggleRemoteControl.DisabledImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_Icon-mousecontrol.svg", UccSkinManager.UpScaleSize(32, 32), Color.FromArgb(102, 102, 102));
            pictBoxButtonCancel.RegularImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_icon_stop Screensharing.svg", UccSkinManager.UpScaleSize(32, 32), UccColors.UccFillColorHeaders);
            pictBoxButtonCancel.MouseOverImage = UccSkinManager.RenderSvg("Screensharing", "sidebar_icon_stop Screensharing.svg", UccSkinManager.UpScaleSize(32, 32), Color.FromArgb(204, 204, 204));
            panelPreview.BackColor = UccSkinManager.GetColor(UccColors.UccFillColorHeaders);
            // Each pair of 1-pixel separators sits side by side in a darker and a lighter text
            // color, which gives a two-tone line.
            labelControlVertSeparator1.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccTextColor);
            labelControlVertSeparator2.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccTextColorLight);
            labelControlHorSeparator1.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccTextColor);
            labelControlHorSeparator2.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccTextColorLight);
            labelControlVertSeparatorCollapsed.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccFillColorHeaders);
            labelControlVertSeparatorCollapsed.Appearance.BackColor = UccSkinManager.GetColor(UccColors.UccFillColorHeaders);
        }

        /// <summary>
        /// Records the collapsed or expanded state and reapplies visibility and the window region.
        /// </summary>
        internal void ShowExpanded(bool expanded)
        {
            m_isExpanded = expanded;
            UpdateButtonVisibilityAndWindowRegion();
        }

        private void UpdateButtonVisibilityAndWindowRegion()
        {
            // Width could be larger as before due greater ratio for space than 16:10
            Width = Math.Min(Width, MaximumSize.Width);
            // When collapsed, only the colored strip and the expand arrow are meant to show.
            labelControlVertSeparatorCollapsed.Visible = !m_isExpanded;
            pictBoxButtonExpand.Visible = !m_isExpanded;
            pictBoxButtonCollapse.Visible = m_isExpanded;
            pictBoxButtonSelectScreen.Visible = true;
            // Remote control is offered only while a screen-capture device is the source.
            pictBoxButtonToggleRemoteControl.Enabled = m_isScreensharingMode;
            // This is important to let the collapse button disappear
            Region windowRegion = new Region(m_isExpanded ?
                new Rectangle(0, 0, Width, Height) :
                new Rectangle(labelControlVertSeparatorCollapsed.Left, 0, Width - labelControlVertSeparatorCollapsed.Left, labelControlVertSeparatorCollapsed.Bottom)
            );
            // The form is drawn and hit-tested only inside this region. Collapsed at base scale,
            // the strip at left 16 with bottom 23 on a 50-wide form gives (16, 0, 34, 23). That
            // still covers the expand arrow at x 27, but it clips away the collapse arrow at x 6.
            Region = windowRegion;
        }

        private void pictBoxButtonCollapse_Click(object sender, EventArgs e)
        {
            ShowExpanded(false);
        }

        private void pictBoxButtonExpand_Click(object sender, EventArgs e)
        {
            ShowExpanded(true);
        }

        private void pictBoxButtonToggleRemoteControl_Click(object sender, EventArgs e)
        {
            // The target state is the opposite of what the button currently shows.
            OnToggleRemoteControlClick(!pictBoxButtonToggleRemoteControl.ButtonActive);
        }

        /// <summary>
        /// Sets the button's state, then grants control to the connected call's peer for the
        /// current device, or revokes it; with no server connection, even the button state is left
        /// alone.
        /// </summary>
        private void OnToggleRemoteControlClick(bool enable)
        {
            if (m_serverConnection == null)
            {
                return;
            }
            pictBoxButtonToggleRemoteControl.ButtonActive = enable;
            if (enable)
            {
                string peerJabberId = GetConnectedSoftPhoneUciCall().PeerJabberId;
                if (string.IsNullOrEmpty(peerJabberId))
                {
                    // With no peer ID there is nobody to grant control to, so no grant is made.
                    return;
                }
                m_serverConnection.RemoteControlAdapter.AllowRemoteControlByPeer(peerJabberId, CurrentSipVideoDevice);
            }
            else
            {
                m_serverConnection.RemoteControlAdapter.DisableRemoteControlByPeer();
            }
        }

        /// <summary>
        /// Returns the first call from GetActiveCalls that has a local SIP phone leg and is
        /// connected; if several qualify, their order decides. With no such call or no connection,
        /// it returns default.
        /// </summary>
        private UccCall GetConnectedSoftPhoneUciCall()
        {
            if (m_serverConnection == null)
            {
                return default(UccCall);
            }
            foreach (UccCall currentCall in m_serverConnection.GetActiveCalls())
            {
                if (currentCall.HasLocalSipPhoneCall && currentCall.CallState == UccCallState.CallStateConnected)
                {
                    return currentCall;
                }
            }
            return default(UccCall);
        }

        private void pictBoxButtonSelectScreen_Click(object sender, EventArgs e)
        {
            OnSelectScreenClick();
        }

        private void OnSelectScreenClick()
        {
            // After sharing restarts, the remote-control state shown on the button is issued
            // again, so a grant or a revocation is re-sent with whatever device is current at that
            // moment.
            m_mainForm.StartScreenSharing(GetConnectedSoftPhoneUciCall());
            // Enable toggle lock state if the remote control is still activated
            OnToggleRemoteControlClick(pictBoxButtonToggleRemoteControl.ButtonActive);
        }

        private void pictBoxButtonSelectCamera_Click(object sender, EventArgs e)
        {
            OnSelectCameraClick();
        }

        private void OnSelectCameraClick()
        {
            // Control is revoked before switching to camera, matching the disabled remote-control
            // button for non-screen devices.
            OnToggleRemoteControlClick(false);
            m_mainForm.StartVideo(GetConnectedSoftPhoneUciCall());
        }

        private void pictBoxButtonCancel_Click(object sender, EventArgs e)
        {
            OnCancelClick();
        }

        private void OnCancelClick()
        {
            // Control is revoked before sharing stops, so the peer keeps no grant once the stream
            // ends.
            OnToggleRemoteControlClick(false);
            m_mainForm.StopScreenSharing(GetConnectedSoftPhoneUciCall());
        }

        /// <summary>
        /// Takes a null device as a no-op. Otherwise it records the device and mode, syncs the
        /// toggle button with the adapter's current grant for the call's peer, and asks the
        /// connection for a preview window, which also reports the source size. When the same
        /// handle comes back, it returns before re-layout, so the remote-control button's Enabled
        /// state then changes only on the next ShowExpanded.
        /// </summary>
        internal void ShowVideoPreview(UccSipPhone.UccSipVideoDevice uccSipVideoDevice, UccAPI.UccCall uccCall)
        {
            if (uccSipVideoDevice == null)
            {
                return;
            }
            CurrentSipVideoDevice = uccSipVideoDevice;
            m_isScreensharingMode = CurrentSipVideoDevice.IsScreenCaptureDevice;
            pictBoxButtonToggleRemoteControl.ButtonActive = m_serverConnection.RemoteControlAdapter.IsRemoteControlForPeerEnabled(uccCall.PeerJabberId);
            int deviceId = CurrentSipVideoDevice.DeviceId;
            int videoSourceWidth = 0;
            int videoSourceHeight = 0;
            int hWndPreview = m_serverConnection.ShowPreviewWindow(deviceId, ref videoSourceWidth, ref videoSourceHeight);
            if (hWndPreview == m_hWndPreview)
            {
                return;
            }
            m_hWndPreview = hWndPreview;
            // A handle of 0 means no preview window was created, so nothing is embedded.
            if (m_hWndPreview == 0)
            {
                return;
            }
            // Makes the native preview window a child of this form, so the coordinates passed
            // later to SetWindowPos are relative to this form.
            InteropUtils.SetParent(new IntPtr(m_hWndPreview), Handle);
            m_videoPreviewOriginalSize = new Size(videoSourceWidth, videoSourceHeight);
            // Forced, because a new window needs its first placement even when the computed size
            // equals the previous one.
            SetVideoPreviewPosition(true);
            // Ensure that screensharing related sidebar elements are shown
            UpdateButtonVisibilityAndWindowRegion();
        }

        /// <summary>
        /// Fits the preview into the box between the panel top and the select-screen button,
        /// keeping the source aspect ratio. With UpScale taken as returning its input, a width of
        /// 50 gives maxWidth 50 - 6 - 4 = 40 and maxHeight 83 - 38 - 8 = 37. A 1920x1080 source
        /// then fits as 40x22; a 1080x1920 source overflows at 71 high and is refitted as 20x37.
        /// </summary>
        private void SetVideoPreviewPosition(bool forcePosition)
        {
            if (m_hWndPreview == 0)
            {
                return;
            }
            // Width could be larger as before due greater ratio for space than 16:10
            Width = Math.Min(Width, MaximumSize.Width);
#pragma warning disable S6541 // Methods and properties that are part of a constructor chain should be fast
            // The gap between the panel's edge and the embedded window, which leaves the panel's
            // color visible as a frame.
            int spacing = UccSkinManager.UpScale(2);
#pragma warning restore S6541 // Methods and properties that are part of a constructor chain should be fast
            int maxHeight = pictBoxButtonSelectScreen.Location.Y - panelPreview.Location.Y - UccSkinManager.UpScale(8);
            int maxWidth = Width - panelPreview.Left - spacing * 2;
            int newWidth = maxWidth;
            int newHeight = maxHeight;
            // Integer arithmetic truncates here, so the fitted size can be up to a pixel smaller
            // than the exact ratio.
            if (m_videoPreviewOriginalSize.Width != 0 && m_videoPreviewOriginalSize.Height != 0)
            {
                // Fit width first
                newWidth = maxWidth;
                newHeight = newWidth * m_videoPreviewOriginalSize.Height / m_videoPreviewOriginalSize.Width;
                if (newHeight > maxHeight)
                {
                    // Too high, now fit height
                    newHeight = maxHeight;
                    newWidth = newHeight * m_videoPreviewOriginalSize.Width / m_videoPreviewOriginalSize.Height;
                }
            }
            // Unless forced, an unchanged size means the window is already placed, so nothing is
            // moved.
            if (newWidth == m_videoPreviewSize.Width &&
                newHeight == m_videoPreviewSize.Height &&
                !forcePosition)
            {
                return;
            }
            m_videoPreviewSize = new Size(newWidth, newHeight);
            InteropUtils.SetWindowPos(new IntPtr(m_hWndPreview), IntPtr.Zero,
                panelPreview.Location.X + spacing,
                panelPreview.Location.Y + spacing,
                newWidth,
                newHeight,
                false, false, false, true, true);

            // The panel is resized to wrap the preview plus spacing on each side. Its width
            // changed, so the buttons are centered again.
            panelPreview.Width = newWidth + spacing * 2;
            panelPreview.Height = newHeight + spacing * 2;
            AlignPictBoxButtons();
        }

        /// <summary>
        /// Closes the preview window of the current device and does nothing when no device has been
        /// shown.
        /// </summary>
        internal void StopPreview()
        {
            if (CurrentSipVideoDevice == null)
            {
                return;
            }
            int deviceId = CurrentSipVideoDevice.DeviceId;
            m_serverConnection.ClosePreviewWindow(deviceId);
        }
    }
}
