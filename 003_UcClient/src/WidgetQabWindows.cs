/*
 * Builds twelve panel buttons in a fixed order, each with a caption label, and for four of them a
 * hidden badge picture; every button or badge click calls a FormMain toggle through MainForm and
 * does nothing until MainForm is set. State comes from outside: the write-only Active properties
 * light a button, and the count and update-info setters draw or hide a badge. CalculateLayout
 * places the buttons in two rows whose spacing grows with spare width, and ApplySkin renders the
 * icons and reloads texts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// The windows widget of the quick access bar: one button per panel (call manager, address
    /// book, function keys, ...). A button toggles its panel through FormMain and shows whether the
    /// panel is open; the call list, chat and voicemail buttons carry a badge with the count of
    /// missed calls, unseen chat messages and new voicemails, the video meeting button a mark for
    /// a pending update. Captions below the buttons follow the setting QabShowPanelLabels.
    /// </summary>
    public class WidgetQabWindows : XtraUserControl, InterfaceWidget
    {
        /// <summary>
        /// Icon size and gap in unscaled units; CalculateLayout and ApplySkin scale them with
        /// UpScale.
        /// </summary>
        private const int ButtonSize = 24;
        private const int ButtonSpacing = 4;

        private readonly List<LabelControl> m_separatorLines = new List<LabelControl>();
        private readonly List<QabPanelButtonInfo> m_buttons = new List<QabPanelButtonInfo>();
        /// <summary>
        /// The values last shown on the badges, returned by the count getters.
        /// </summary>
        private int m_countMissedCalls, m_countNewChatMessages, m_countNewVoicemails;
        private string m_neonUpdateInfo = string.Empty;

        public WidgetQabWindows(UccServerConnection serverConnection, BarManager barManager)
        {
            // The order of these calls is the layout order: with twelve buttons the first six form
            // the top row and the rest the bottom row.
            AddButton(QabWindowsButtons.CallManager, "TitleCallmanagerPanel", "window_option_callmanager.svg", (s, e) => MainForm?.OnShowCallManagerToggle(), false);
            AddButton(QabWindowsButtons.Addressbook, "TitleAddressbookPanel", "window_option_addressbook.svg", (s, e) => MainForm?.OnShowAddressbookToggle(), false);
            AddButton(QabWindowsButtons.FunctionKeys, "TitleFunctionKeyPanel", "window_option_blf.svg", (s, e) => MainForm?.OnShowFunctionKeysToggle(), false);
            AddButton(QabWindowsButtons.Redirections, "TitleRedirectionsPanel", "window_option_redirections.svg", (s, e) => MainForm?.OnShowRedirectionsToggle(), false);
            AddButton(QabWindowsButtons.IFmc, "TitleIFmcPanel", "window_option_ifmc.svg", (s, e) => MainForm?.OnShowIFmcToggle(), false);
            AddButton(QabWindowsButtons.Chat, "TitleChatPanel", "window_option_chat.svg", (s, e) => MainForm?.OnShowChatToggle(), true);
            AddButton(QabWindowsButtons.CallList, "TitleCallListPanel", "window_option_calllist.svg", (s, e) => MainForm?.OnShowCallListToggle(), true);
            AddButton(QabWindowsButtons.Voicemail, "TitleVoicemailListPanel", "window_option_voicemail.svg", (s, e) => MainForm?.OnShowVoicemailListToggle(), true);
            AddButton(QabWindowsButtons.FaxList, "TitleFaxListPanel", "window_option_faxlist.svg", (s, e) => MainForm?.OnShowFaxListToggle(), false);
            AddButton(QabWindowsButtons.Conferences, "TitleConferenceListPanel", "window_option_conferences.svg", (s, e) => MainForm?.OnShowConferenceListToggle(), false);
            AddButton(QabWindowsButtons.IQueue, "TitleIQueueCallsPanel", "window_option_callmanager.svg", (s, e) => MainForm?.OnShowIQueueToggle(), false);
            AddButton(QabWindowsButtons.VideoMeeting, "TitleVideoMeetingPanel", "window_option_webcam.svg", (s, e) => MainForm?.OnShowVideoConferencePanelClicked(), true);

            // The separator comes after the buttons, and ApplySkin fills in icons and texts so the
            // widget is complete before its first layout.
            WidgetQuickAccessBar.AddSeparator(this, m_separatorLines);
            ApplySkin();
        }

        public FormMain MainForm { get; set; }

        /// <summary>
        /// Every QabWindowsButtons value has a button added in the constructor, so GetButton finds
        /// one for each of these setters.
        /// </summary>
        public bool CallManagerPanelActive { set => SetActive(QabWindowsButtons.CallManager, value); }
        public bool AddressbookPanelActive { set => SetActive(QabWindowsButtons.Addressbook, value); }
        public bool FunctionKeysPanelActive { set => SetActive(QabWindowsButtons.FunctionKeys, value); }
        public bool RedirectionsPanelActive { set => SetActive(QabWindowsButtons.Redirections, value); }
        public bool IFmcPanelActive { set => SetActive(QabWindowsButtons.IFmc, value); }
        public bool ChatPanelActive { set => SetActive(QabWindowsButtons.Chat, value); }
        public bool CallListPanelActive { set => SetActive(QabWindowsButtons.CallList, value); }
        public bool VoicemailPanelActive { set => SetActive(QabWindowsButtons.Voicemail, value); }
        public bool FaxListPanelActive { set => SetActive(QabWindowsButtons.FaxList, value); }
        public bool ConferencePanelActive { set => SetActive(QabWindowsButtons.Conferences, value); }
        public bool IQueuePanelActive { set => SetActive(QabWindowsButtons.IQueue, value); }
        public bool VideoMeetingPanelActive { set => SetActive(QabWindowsButtons.VideoMeeting, value); }

        public int CountMissedCalls
        {
            get => m_countMissedCalls;
            // Zero or a negative count gives empty text, which hides the badge; a count of 3 shows
            // a badge reading 3.
            set { m_countMissedCalls = value; UpdateBadge(QabWindowsButtons.CallList, value > 0 ? value.ToString() : string.Empty); }
        }

        public int CountNewChatMessages
        {
            get => m_countNewChatMessages;
            set { m_countNewChatMessages = value; UpdateBadge(QabWindowsButtons.Chat, value > 0 ? value.ToString() : string.Empty); }
        }

        public int CountNewVoicemails
        {
            get => m_countNewVoicemails;
            set { m_countNewVoicemails = value; UpdateBadge(QabWindowsButtons.Voicemail, value > 0 ? value.ToString() : string.Empty); }
        }

        /// <summary>Text of the video meeting button's mark ("!" for an available update, empty for none).</summary>
        public string NeonUpdateInfo
        {
            get => m_neonUpdateInfo;
            // Null is stored as empty, which hides the mark.
            set { m_neonUpdateInfo = value ?? string.Empty; UpdateBadge(QabWindowsButtons.VideoMeeting, m_neonUpdateInfo); }
        }

        public WidgetTypes WidgetType => WidgetTypes.WidgetTypeUnknown;

        private void AddButton(QabWindowsButtons id, string panelNameId, string imageName, EventHandler click, bool hasInfoMark)
        {
            var info = new QabPanelButtonInfo(id, panelNameId, panelNameId, imageName, click, hasInfoMark);
            // CenterImage keeps the icon centred within the bounds CalculateLayout sets.
            info.PictBoxButtonControl = new PictBoxButton { SizeMode = PictureBoxSizeMode.CenterImage };
            info.PictBoxButtonControl.PictBoxButtonClicked += click;
            info.LabelControl = new LabelControl { AutoSizeMode = LabelAutoSizeMode.None };
            info.LabelControl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            if (hasInfoMark)
            {
                // Starts hidden; UpdateBadge shows it once there is text.
                info.PictBoxInfoMark = new PictBoxButton { Visible = false, SizeMode = PictureBoxSizeMode.Normal, BackColor = Color.Transparent };
                // The badge forwards the same click, so clicking a count toggles the panel as
                // well.
                info.PictBoxInfoMark.PictBoxButtonClicked += click;
                Controls.Add(info.PictBoxInfoMark);
            }
            Controls.Add(info.PictBoxButtonControl);
            Controls.Add(info.LabelControl);
            m_buttons.Add(info);
        }

        private QabPanelButtonInfo GetButton(QabWindowsButtons id)
        {
            // Returns null for an id without a button; only ids added in the constructor are
            // looked up.
            return m_buttons.Find(button => button.ButtonId == id);
        }

        private void SetActive(QabWindowsButtons id, bool active)
        {
            GetButton(id).PictBoxButtonControl.ButtonActive = active;
        }

        private void UpdateBadge(QabWindowsButtons id, string text)
        {
            // Only buttons built with hasInfoMark have a PictBoxInfoMark, and the four callers use
            // just those.
            PictBoxButton mark = GetButton(id).PictBoxInfoMark;
            Image old = mark.Image;
            mark.RegularImage = string.IsNullOrEmpty(text) ? null : DrawBadge(text);
            mark.Visible = !string.IsNullOrEmpty(text);
            // The image the mark held before is disposed once its replacement is assigned; each
            // badge is a fresh bitmap from DrawBadge.
            old?.Dispose();
            // The badge overlaps the button's corner, so it is raised above it.
            if (mark.Visible)
                mark.BringToFront();
        }

        /// <summary>A red disc with the text in white.</summary>
        private Bitmap DrawBadge(string text)
        {
            // The font height is 45 percent of the badge, for example 7.2 pixels for a 16-pixel
            // badge.
            int size = UccSkinManager.UpScale(16);
            var bitmap = new Bitmap(size, size);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(Font.FontFamily, size * 0.45f, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                graphics.FillEllipse(Brushes.Red, 0, 0, size - 1, size - 1);
                // Three or more characters are drawn as 99: a count of 150 shows 99, while 12
                // shows 12.
                TextRenderer.DrawText(graphics, text.Length > 2 ? "99" : text, font, new Rectangle(0, 0, size, size), Color.White,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
            }
            return bitmap;
        }

        public void CalculateLayout()
        {
            int buttonSize = UccSkinManager.UpScale(ButtonSize);
            int spacing = UccSkinManager.UpScale(ButtonSpacing);
            int left = UccSkinManager.UpScale(10);
            int top = UccSkinManager.UpScale(3);
            bool showLabels = Properties.Settings.Default.QabShowPanelLabels;
            int step = buttonSize + spacing;
            // The buttons lie in two rows, each half the widget's height (a button and its caption).
            int perRow = (m_buttons.Count + 1) / 2;
            int rowHeight = (WidgetQuickAccessBar.QabWidgetHeight - top) / 2;

            // Worked example with twelve buttons where UpScale returns its argument: perRow is
            // (12+1)/2 = 6, step is 28 and left is 10, so the minimum width is 20 + 6*28 = 188 and
            // the maximum 188 + 6*4 = 212; an odd count rounds perRow up, leaving the bottom row
            // shorter.
            MinimumSize = new Size(left * 2 + perRow * step, WidgetQuickAccessBar.QabWidgetHeight);
            MaximumSize = new Size(MinimumSize.Width + perRow * spacing, WidgetQuickAccessBar.QabWidgetHeight);
            // Extra width beyond the minimum spreads the buttons.
            step += Math.Max(0, Width - MinimumSize.Width) / Math.Max(1, perRow);

            // At a width of 200 the spare 12 over 6 columns adds 2 to the step, giving 30, so
            // button 7 lands in column 1 of row 1 at x = 10 + 30 = 40.
            for (int i = 0; i < m_buttons.Count; i++)
            {
                QabPanelButtonInfo info = m_buttons[i];
                // The column is i % perRow and the row i / perRow, so buttons 0 to 5 fill the top
                // row.
                info.Location = new Point(left + i % perRow * step, top + i / perRow * rowHeight);
                info.PictBoxButtonControl.Bounds = new Rectangle(info.Location, new Size(buttonSize, buttonSize));
                // Hiding captions leaves the row height unchanged; each row stays half the
                // widget's height.
                info.LabelControl.Visible = showLabels;
                // The caption starts half a gap left of the button and is one step wide, so with
                // no spare width its centre lines up with the button's.
                info.LabelControl.Bounds = new Rectangle(info.Location.X - spacing / 2, info.Location.Y + buttonSize, step, UccSkinManager.UpScale(13));
                if (info.PictBoxInfoMark != null)
                    info.PictBoxInfoMark.Bounds = new Rectangle(info.Location.X + buttonSize - UccSkinManager.UpScale(12), info.Location.Y - UccSkinManager.UpScale(3), UccSkinManager.UpScale(16), UccSkinManager.UpScale(16));
            }
            WidgetQuickAccessBar.CalculateLayoutSeparator(m_separatorLines);
        }

        public void ApplySkin()
        {
            Size iconSize = UccSkinManager.UpScaleSize(ButtonSize, ButtonSize);
            foreach (QabPanelButtonInfo info in m_buttons)
            {
                // Three renderings of one SVG: plain, tinted with the mouse-over colour, and
                // tinted with the selected colour for an active panel.
                info.PictBoxButtonControl.RegularImage = UccSkinManager.RenderSvg("Panels", info.ImageName, iconSize);
                info.PictBoxButtonControl.MouseOverImage = UccSkinManager.RenderSvg("Panels", info.ImageName, iconSize, UccSkinManager.GetColor(UccColors.UccFillColorMouseOver));
                info.PictBoxButtonControl.ActiveImage = UccSkinManager.RenderSvg("Panels", info.ImageName, iconSize, UccSkinManager.GetColor(UccColors.UccFillColorSelected));
                // Falls back to the panel name when no separate tooltip id is set.
                info.PictBoxButtonControl.TooltipText = UccUtils.GetString(info.TooltipId ?? info.PanelNameId);
                info.LabelControl.Text = UccUtils.GetString(info.CaptionId);
            }
            WidgetQuickAccessBar.ApplySkinToSeparator(m_separatorLines);
        }

        public Image GetPanelIcon()
        {
            return null;
        }

        public string GetPanelTitle()
        {
            return string.Empty;
        }

        /// <summary>
        /// Nothing to handle here: all state arrives through the properties above.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
        }
    }
}
