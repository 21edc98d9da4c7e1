/*
 * Runs the main window's tray icon, global hotkeys, skin setup, resize locking and a few checks of
 * the Windows environment. Presence changes go from SetOwnPresence to the server connection and
 * then to ShowXmppPresenceStateOnTrayIcon, which builds a tooltip and a 16x16 overlay icon.
 * UpdateTrayIcon shows that icon unless the client is disconnected or the blinking unread-message
 * timer takes over. Hotkeys are loaded from an XML file or from older settings, deduplicated,
 * completed with defaults, and then registered against the form handle in a common group and a
 * premium group. ApplySkin pushes skin fonts, an SVG palette and drag cursors into DevExpress and
 * the widgets, and the registry helpers share a fallback from the 64-bit machine view to the
 * default view.
 */
using DevExpress.Skins;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UccAPI;
using System.ComponentModel;
using System.Diagnostics;
using UccSettingsUtils;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.LookAndFeel;

namespace UcClient
{
    public partial class FormMain : XtraForm, INotifyPropertyChanged
    {
        #region TrayIcon

        /// <summary>
        /// Draw presence color dot over branding logo icon and show it as tray icon.
        /// </summary>
        /// <param name="presenceState"></param>
        internal void ShowXmppPresenceStateOnTrayIcon(UccAPI.UccXmppPresenceState presenceState, string presenceMessage)
        {
            // Building the tooltip sits in its own try block, so any exception there leaves the
            // previous tooltip in place and the icon update below still runs.
            try
            {
                string tooltipTrayIconWithChatPresenceMessage = UccUtils.GetString("TooltipTrayIconWithChatPresenceMessage");
                string applicationName = UccUtils.GetString("ApplicationName");
                string defaultPresenceStateMessage = WidgetOwnPresence.GetDefaultPresenceStateMessage(presenceState);
                // The resource format string receives the application name and the state's default
                // text. The user's free-form presence message is appended afterwards.
                string tooltip
                    = string.Format(tooltipTrayIconWithChatPresenceMessage,
                        applicationName,
                        defaultPresenceStateMessage);

                if (!string.IsNullOrEmpty(presenceMessage))
                {
                    // Ampersands in the user's message are tripled before the length is measured,
                    // so the length check below counts the expanded text.
                    presenceMessage = presenceMessage.Replace("&", "&&&");

                    // 63 characters is the ceiling this method keeps for the tray tooltip text,
                    // both here and in the final clip.
                    int maxTooltipLength = 63;
                    int tooltipLengthWithoutPresenceMessage = tooltip.Length;
                    // The 3 reserved characters are the " (" and ")" wrapped around the message.
                    // For example, a 30-character base tooltip leaves 63 - 30 - 3 = 30 characters
                    // for the message.
                    int availableSpace = maxTooltipLength - tooltipLengthWithoutPresenceMessage - 3;
                    if (presenceMessage.Length > availableSpace)
                    {
                        char[] charsToTrim = { '&', ',', '.', ';', ':', ' ' };
                        // A message that is too long is cut to availableSpace - 3 characters.
                        // Trailing ampersands, commas, periods, semicolons, colons and spaces are
                        // trimmed, and "..." is appended, so the result is at most availableSpace
                        // long. With 30 characters available, a 40-character message becomes at
                        // most 27 characters plus the ellipsis.
                        presenceMessage = presenceMessage.Substring(0, availableSpace - 3).TrimEnd(charsToTrim) + "...";
                    }
                    tooltip += " (" + presenceMessage + ")";
                }
                // The final clip keeps every tooltip that reaches this line within 63 characters,
                // including a base tooltip that is already longer than that when no message was
                // added.
                notifyIconMain.Text = tooltip.Length <= 63 ? tooltip : tooltip.Substring(0, 63);


            }
            catch (Exception) { }


            // In the Available state the plain branding icon is shown with no overlay, and no
            // bitmap is composed.
            if (presenceState == UccAPI.UccXmppPresenceState.Available)
            {
                m_currentTrayIcon = m_brandingIcon;
                UpdateTrayIcon();
                return;
            }


            // Both overlay images are rendered from the skin's OwnPresence SVGs at 13x14 pixels. A
            // state not named in a switch leaves its image null, and a null bubble skips both
            // overlays.
            Image chatBubbleIcon = null;
            Image chatPresenceIcon = null;
            Size presenceOverlayIconSize = new Size(13, 14);

            // The bubble colour groups the states: grey for Unavailable, green for Chat, and red
            // for Away, ExtendedAway and DoNotDisturb.
            switch (presenceState)
            {
                case UccXmppPresenceState.Unavailable:
                    chatBubbleIcon = UccSkinManager.RenderSvg("OwnPresence", "chat_big_bubble_grey.svg", presenceOverlayIconSize);
                    break;
                case UccXmppPresenceState.Available:
                case UccXmppPresenceState.Chat:
                    chatBubbleIcon = UccSkinManager.RenderSvg("OwnPresence", "chat_big_bubble_green.svg", presenceOverlayIconSize);
                    break;
                case UccXmppPresenceState.Away:
                case UccXmppPresenceState.ExtendedAway:
                case UccXmppPresenceState.DoNotDisturb:
                    chatBubbleIcon = UccSkinManager.RenderSvg("OwnPresence", "chat_big_bubble_red.svg", presenceOverlayIconSize);
                    break;
            }

            // The glyph drawn inside the bubble groups the states differently. Unavailable shares
            // the away glyph with Away and ExtendedAway, while DoNotDisturb has its own glyph.
            switch (presenceState)
            {
                case UccXmppPresenceState.Available:
                case UccXmppPresenceState.Chat:
                    chatPresenceIcon = UccSkinManager.RenderSvg("OwnPresence", "chat_available.svg", presenceOverlayIconSize);
                    break;
                case UccXmppPresenceState.Unavailable:
                case UccXmppPresenceState.Away:
                case UccXmppPresenceState.ExtendedAway:
                    chatPresenceIcon = UccSkinManager.RenderSvg("OwnPresence", "chat_away.svg", presenceOverlayIconSize);
                    break;
                case UccXmppPresenceState.DoNotDisturb:
                    chatPresenceIcon = UccSkinManager.RenderSvg("OwnPresence", "chat_dnd.svg", presenceOverlayIconSize);
                    break;
            }

            try
            {
                // The overlay is composed on a 16x16 canvas. The branding icon is scaled to fill
                // it, and the bubble is placed at the top right, at x = 16 - 13 = 3 for the
                // 13-pixel-wide render.
                using (Bitmap calculatedTrayIconWithChatPresenceOverlay = new Bitmap(16, 16))
                {
                    using (Graphics g = Graphics.FromImage(calculatedTrayIconWithChatPresenceOverlay))
                    {
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        g.DrawIcon(m_brandingIcon, new Rectangle(0, 0, calculatedTrayIconWithChatPresenceOverlay.Width,
                            calculatedTrayIconWithChatPresenceOverlay.Height));

                        if (chatBubbleIcon != null)
                        {
                            Point positionChatBubbleRightTop = new Point(calculatedTrayIconWithChatPresenceOverlay.Width
                                                                            - chatBubbleIcon.Width, 0);
                            g.DrawImage(chatBubbleIcon, positionChatBubbleRightTop);
                            // The presence glyph is drawn at the same point as the bubble so that
                            // it lands on top of it, and it is only drawn when a bubble exists.
                            if (chatPresenceIcon != null)
                            {
                                g.DrawImage(chatPresenceIcon, positionChatBubbleRightTop);
                            }
                        }

                        // The previous composed icon is kept until the new one is stored, and only
                        // then is its native handle released. Icon.FromHandle does not take
                        // ownership of the handle that GetHicon creates, so without DestroyIcon
                        // every presence change would leave an icon handle behind.
                        System.Drawing.Icon previousTrayIcon = m_calculatedTrayIconWithChatPresenceOverlay;
                        m_calculatedTrayIconWithChatPresenceOverlay = System.Drawing.Icon.FromHandle(calculatedTrayIconWithChatPresenceOverlay.GetHicon());

                        m_currentTrayIcon = m_calculatedTrayIconWithChatPresenceOverlay;
                        if (previousTrayIcon != null)
                        {
                            InteropUtils.DestroyIcon(previousTrayIcon.Handle);
                            previousTrayIcon.Dispose();
                        }
                    }
                }
            }
            catch (Exception) { }
            // This runs even when composition failed, so the tray shows whatever m_currentTrayIcon
            // holds at that point.
            UpdateTrayIcon();
        }

        /// <summary>
        /// Picks the tray icon by priority. The grey branding icon is used while UciConnected is
        /// false, then the blinking unread state while the signal timer runs, and otherwise the
        /// current presence icon. Each call made while the timer is enabled flips
        /// m_newChatMessagesIconDisplayed, so repeated calls alternate between the new-message icon
        /// and the presence icon. Exceptions are discarded.
        /// </summary>
        void UpdateTrayIcon()
        {
            try
            {
                if (!UciConnected)
                {
                    notifyIconMain.Icon = m_brandingIconGrey;
                    return;
                }

                if (timerSignalNewChatMessages.Enabled)
                {
                    m_newChatMessagesIconDisplayed = !m_newChatMessagesIconDisplayed;
                    notifyIconMain.Icon = (m_newChatMessagesIconDisplayed ? m_brandingIconNewChatMessage : m_currentTrayIcon);
                    return;
                }
                notifyIconMain.Icon = m_currentTrayIcon;
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Pushes the unread count to the quick access bar badge and starts or stops tray blinking.
        /// Any non-zero count, including a negative one, starts the blinking.
        /// </summary>
        internal void SetUnseenChatMessagesCount(int count)
        {

            widgetQuickAccessBar.WindowsWidget.CountNewChatMessages = count;
            SignalNewChatMessagesOnTrayIcon(count != 0);

        }


        /// <summary>
        /// Indicates that new chat messages has been received. 
        /// The client is in the background - the user inspect this signaling
        /// </summary>
        /// <param name="signalNewChatMessages"></param>
        internal void SignalNewChatMessagesOnTrayIcon(bool signalNewChatMessages)
        {
            // Starting is skipped while the timer already runs, and stopping is skipped when it is
            // idle, so repeated calls with the same value do nothing. Only a stop refreshes the
            // icon, which ends a blink that may have halted on the new-message icon.
            if (signalNewChatMessages)
            {
                if (timerSignalNewChatMessages.Enabled)
                    return;
                timerSignalNewChatMessages.Start();
            }
            else   //reset tray icon 
            {
                if (!timerSignalNewChatMessages.Enabled)
                    return;
                timerSignalNewChatMessages.Stop();
                UpdateTrayIcon();
            }

        }




        /// <summary>
        /// Sends only the message text to the server connection, and unlike SetOwnPresence it does
        /// not redraw the tray icon or tooltip. With saveAsLastChatState set, the message is stored
        /// in the settings and saved.
        /// </summary>
        internal void SetOwnPresenceMessage(string presenceMessage, bool saveAsLastChatState)
        {
            _serverConnection.SetOwnPresenceMessage(presenceMessage);
            if (!saveAsLastChatState)
                return;
            Properties.Settings.Default.LastOwnChatStateMessage = presenceMessage;
            SaveSettings();
        }


        /// <summary>
        /// Sends the state, the configured ChatPresencePriority and the message to the server, then
        /// refreshes the tray icon and tooltip. When saveAsLastChatState is set, it stores the
        /// state as an int together with the message and saves the settings.
        /// </summary>
        internal void SetOwnPresence(UccAPI.UccXmppPresenceState presenceState, string presenceMessage, bool saveAsLastChatState)
        {
            _serverConnection.SetOwnPresence(presenceState, Properties.Settings.Default.ChatPresencePriority, presenceMessage);
            ShowXmppPresenceStateOnTrayIcon(presenceState, presenceMessage);
            if (!saveAsLastChatState)
                return;
            Properties.Settings.Default.LastOwnChatState = (int)presenceState;
            Properties.Settings.Default.LastOwnChatStateMessage = presenceMessage;
            SaveSettings();
        }
        #endregion



        /// <summary>
        /// Builds m_hotkeySettings in three stages. First it loads hotkeySettings.xml or, when that
        /// file is absent, migrates the older single-value dial hotkey settings. Then it drops
        /// entries with a repeated HotkeyId, keeping the first. Finally it appends a default for
        /// each known id that is still missing.
        /// </summary>
        void LoadHotkeySettings()
        {
            string settingsFilePath = Path.Combine(UccSettingsLoader.GetSettingsDirectory("App"), "hotkeySettings.xml");
            if (File.Exists(settingsFilePath))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(UccHotkeySettings));
                    using (StreamReader reader = new StreamReader(settingsFilePath, System.Text.Encoding.UTF8))
                    {
                        UccHotkeySettings xmlTempHotkeySettings = (UccHotkeySettings)serializer.Deserialize(reader);
                        // A file that deserializes to null, or to an object whose hotkey list is
                        // null, is ignored and m_hotkeySettings stays as it was. Read and parse
                        // errors are only logged.
                        if (xmlTempHotkeySettings?.ConfiguredHotkeys != null)
                        {
                            m_hotkeySettings = xmlTempHotkeySettings;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    m_logger.ErrorException("", ex);
                }
            }
            else
            {
                // Without the XML file, only non-zero legacy settings are migrated, and they still
                // go through the key-combination duplicate check.
                if (UcClient.Properties.Settings.Default.DialHokey != 0)
                {
                    AddDefaultHotKeyWithAvodingDuplicates(new UccHotkeySetting(HOTKEYID_DIAL_SELECTED_STRING, Properties.Settings.Default.DialHokey, Properties.Settings.Default.DialHotkeyModifiers));
                }
                if (UcClient.Properties.Settings.Default.DialClipboardHotkey != 0)
                {
                    AddDefaultHotKeyWithAvodingDuplicates(new UccHotkeySetting(HOTKEYID_DIAL_CLIPBOARD_STRING, Properties.Settings.Default.DialClipboardHotkey, Properties.Settings.Default.DialClipboardModifieres));
                }
            }

            // configuredHokeyIds is filled only from the entries present at this point, including
            // migrated ones. The defaults added below do not update it, but ids stay unique
            // because each default id is checked only once.
            var configuredHokeyIds = new HashSet<int>();
            var duplicatedHotkeys = new List<UccHotkeySetting>();
            foreach (var hotkey in m_hotkeySettings.ConfiguredHotkeys)
            {
                if (configuredHokeyIds.Contains(hotkey.HotkeyId))
                {
                    duplicatedHotkeys.Add(hotkey);
                }
                else
                {
                    configuredHokeyIds.Add(hotkey.HotkeyId);
                }
            }

            // Duplicates are collected first and removed afterwards because a List cannot be
            // modified while foreach enumerates it.
            foreach (var duplicatedHotkey in duplicatedHotkeys)
            {
                m_hotkeySettings.ConfiguredHotkeys.Remove(duplicatedHotkey);
            }


            if (!configuredHokeyIds.Contains(FormMain.HOTKEYID_DIAL_SELECTED_STRING))
            {
                // Defaults for the known actions. The clipboard-dial default has character 0, so
                // that action exists in the list but stays unassigned until a key is set for it.
                AddDefaultHotKeyWithAvodingDuplicates(new UccHotkeySetting(FormMain.HOTKEYID_DIAL_SELECTED_STRING, 87, 6));
            }


            if (!configuredHokeyIds.Contains(FormMain.HOTKEYID_DIAL_CLIPBOARD_STRING))
            {
                AddDefaultHotKeyWithAvodingDuplicates(new UccHotkeySetting(FormMain.HOTKEYID_DIAL_CLIPBOARD_STRING, 0, 0));
            }

            if (!configuredHokeyIds.Contains(FormMain.HOTKEYID_CALL_ACCEPT))
            {
                AddDefaultHotKeyWithAvodingDuplicates(new UccHotkeySetting(FormMain.HOTKEYID_CALL_ACCEPT, 77, 6));
            }


            if (!configuredHokeyIds.Contains(FormMain.HOTKEYID_CALL_DISCONNECT))
            {
                AddDefaultHotKeyWithAvodingDuplicates(new UccHotkeySetting(FormMain.HOTKEYID_CALL_DISCONNECT, 65, 6));
            }

            if (!configuredHokeyIds.Contains(FormMain.HOTKEYID_SEARCH_BLF))
            {
                AddDefaultHotKeyWithAvodingDuplicates(new UccHotkeySetting(FormMain.HOTKEYID_SEARCH_BLF, 83, 6));
            }
        }

        /// <summary>
        /// Adds a setting, but clears its character and modifier when another entry already uses
        /// the same combination, so defaults never give two actions the same combination. The id is
        /// still added, just unassigned. A setting whose character is already 0 skips the check.
        /// </summary>
        void AddDefaultHotKeyWithAvodingDuplicates(UccHotkeySetting hotkeySetting)
        {
            if (hotkeySetting.HotkeyChar != 0)
            {
                foreach (var existingHotkey in m_hotkeySettings.ConfiguredHotkeys)
                {
                    if (existingHotkey.HotkeyChar == hotkeySetting.HotkeyChar && existingHotkey.HotkeyModifier == hotkeySetting.HotkeyModifier)
                    {
                        hotkeySetting.HotkeyChar = 0;
                        hotkeySetting.HotkeyModifier = 0;
                        break;
                    }
                }
            }

            m_hotkeySettings.ConfiguredHotkeys.Add(hotkeySetting);
        }

        /// <summary>
        /// Writes m_hotkeySettings to hotkeySettings.xml in UTF-8, overwriting the file. A null or
        /// empty list is not written, which leaves any existing file untouched. Write failures are
        /// only logged.
        /// </summary>
        void SaveHotkeySettings()
        {
            if (m_hotkeySettings == null)
            {
                return;
            }

            if (m_hotkeySettings?.ConfiguredHotkeys?.Count == 0)
            {
                return;
            }

            string settingsFilePath = Path.Combine(UccSettingsLoader.GetSettingsDirectory("App"), "hotkeySettings.xml");
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(UccHotkeySettings));
                using (StreamWriter writer = new StreamWriter(settingsFilePath, false, System.Text.Encoding.UTF8))
                {
                    serializer.Serialize(writer, m_hotkeySettings);
                }
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Registers an internal global hotkey under HOTKEYID_SETFOREGROUNDWINDOW. It tries F13 up
        /// to F23 with modifier 6, stopping before F24, until one key registers, and keeps that key
        /// in m_fakeHotkeySetForegroundWindow. If every key is taken, nothing is registered and the
        /// field keeps its previous value.
        /// </summary>
        void RegisterInternalHotkeys()
        {
            try
            {
                for (Keys fakeHotkey = Keys.F13; fakeHotkey < Keys.F24; fakeHotkey += 1)
                {
                    bool bRegistered = GlobalHotkeys.RegisterHotKey(this.Handle, HOTKEYID_SETFOREGROUNDWINDOW, 6, (int)fakeHotkey);
                    if (bRegistered)
                    {
                        m_fakeHotkeySetForegroundWindow = fakeHotkey;
                        m_logger.Trace("Registered setForeground hotkey: Strg+Shift+{0}", m_fakeHotkeySetForegroundWindow);
                        break;
                    }
                    else
                    {
                        m_logger.Trace("Could not register setForeground hotkey: Strg+Shift+{0}", fakeHotkey);
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Unregisters only the internal id, and any exception is discarded.
        /// </summary>
        void UnRegisterInternalHotkeys()
        {
            try
            {
                GlobalHotkeys.UnregisterHotKey(this.Handle, HOTKEYID_SETFOREGROUNDWINDOW);
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Only the call-accept action counts as premium, and every other id is treated as a common
        /// hotkey.
        /// </summary>
        internal static bool IsPremiumHotkey(int hotkeyId)
        {
            return hotkeyId == HOTKEYID_CALL_ACCEPT;
        }

        /// <summary>
        /// Registers each assigned hotkey (character not 0) against the form handle, filtered by
        /// group. Premium ids are registered only when registerPremiumHotkeys is true, and all
        /// others only when registerCommonHotkeys is true. A failed registration is logged per key,
        /// so the remaining keys are still tried.
        /// </summary>
        void RegisterHotkeys(bool registerCommonHotkeys, bool registerPremiumHotkeys)
        {
            m_logger.Trace("");
            try
            {
                foreach (var hotKeySetting in m_hotkeySettings.ConfiguredHotkeys)
                {
                    if (hotKeySetting.HotkeyChar != 0)
                    {
                        if (IsPremiumHotkey(hotKeySetting.HotkeyId))
                        {
                            if (!registerPremiumHotkeys)
                            {
                                continue;
                            }
                        }
                        else if (!registerCommonHotkeys)
                        {
                            continue;
                        }
                        try
                        {
                            KeyboardHelper.RegisterHotkey(hotKeySetting.HotkeyChar, hotKeySetting.HotkeyModifier, this.Handle, hotKeySetting.HotkeyId);
                        }
                        catch (System.Exception ex)
                        {
                            m_logger.ErrorException("KeyboardHelper.RegisterHotkey", ex);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("RegisterHotkey", ex);
            }
        }

        /// <summary>
        /// Works only on the premium group, so premium keys can be withdrawn while common keys stay
        /// registered. Unassigned entries are skipped, as in RegisterHotkeys.
        /// </summary>
        void UnregisterPremiumHotkeys()
        {
            m_logger.Trace("");
            try
            {
                foreach (var hotKeySetting in m_hotkeySettings.ConfiguredHotkeys)
                {
                    if (hotKeySetting.HotkeyChar != 0)
                    {
                        if (!IsPremiumHotkey(hotKeySetting.HotkeyId))
                        {
                            continue;
                        }
                        try
                        {
                            KeyboardHelper.UnregisterHotkey(hotKeySetting.HotkeyId);
                        }
                        catch (System.Exception ex)
                        {
                            m_logger.ErrorException("KeyboardHelper.UnregisterHotkey", ex);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_logger.ErrorException("RegisterHotkey", ex);
            }
        }
        #region UI skin
        /// <summary>
        /// Pushes the skin into DevExpress and into the client's own controls. The order is default
        /// fonts, an SVG palette built from the skin colours, remapping of docking window colours,
        /// a forced look-and-feel refresh, static and instance widget skins, and finally
        /// drag-and-drop cursors. The palette and docking steps have their own try blocks, so a
        /// failure there does not stop the rest. Any other exception ends the method at that step
        /// and is logged.
        /// </summary>
        void ApplySkin()
        {
            try
            {
                var skinFormat = UccSkinManager.GetFormat("Default", "Default");
                // Both the default font and the menu font come from the Default/Default skin
                // format, and each gets its own Font object.
                AppearanceObject.DefaultFont = new Font(skinFormat.Font, skinFormat.FontSize, skinFormat.FontUnit);
                AppearanceObject.DefaultMenuFont = new Font(skinFormat.Font, skinFormat.FontSize, skinFormat.FontUnit);

                try
                {
                    // Each colour from the skin manager becomes a named SvgColor, so SVG images
                    // that refer to those names are painted in the skin's colours.
                    SvgPalette cyterenPalette = new SvgPalette();
                    foreach (var cyterenColor in UccSkinManager.Colors)
                    {
                        cyterenPalette.Colors.Add(new SvgColor(cyterenColor.Name, cyterenColor.Color));
                    }

                    var skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
                    // The palette replaces the custom palette of the skin's default palette. It is
                    // also registered under a new key whose index is the current count of custom
                    // palettes.
                    skin.SvgPalettes[Skin.DefaultSkinPaletteName].CustomPalette = cyterenPalette;
                    skin.CustomSvgPalettes.Add(new SvgPaletteKey(skin.CustomSvgPalettes.Count, "Custom Palette"), cyterenPalette);
                }
                catch (System.Exception ex)
                {
                    m_logger.ErrorException("Apply palette", ex);
                }

                try
                {
                    Skin s = SkinManager.Default.GetSkin(SkinProductId.Docking, UserLookAndFeel.Default);
                    var skinElementSkinDockWindow = s[DevExpress.Skins.DockingSkins.SkinDockWindow];
                    // For docked and floating windows, the SVG colour id Accent Paint Light is
                    // remapped to Key Paint in every palette of the element's image.
                    ReplaceSvgColorId(skinElementSkinDockWindow, @"Accent Paint Light", @"Key Paint");

                    var skinElementSkinFloatingWindow = s[DevExpress.Skins.DockingSkins.SkinFloatingWindow];
                    ReplaceSvgColorId(skinElementSkinFloatingWindow, @"Accent Paint Light", @"Key Paint");
                }
                catch (System.Exception ex)
                {
                    m_logger.ErrorException("docking skin", ex);
                }


                // Raises the default look-and-feel change, so DevExpress controls repaint with the
                // fonts and palette set above.
                LookAndFeelHelper.ForceDefaultLookAndFeelChanged();

                // Skin data shared by all instances of these widget types is applied before the
                // instance-level widgets below.
                WidgetBusyLampField.ApplySkinStatic();

                WidgetChatSession.ApplySkinStatic();
                VisualChatMessage.ApplySkinStatic();





                widgetQuickAccessBar.ApplySkin();
                dockPanelArea.ApplySkin();



                // Each drag-and-drop effect gets a PNG cursor from the skin's Cursor section and a
                // hot spot from the Cursor format entry with the matching name. Adding an effect
                // therefore needs both a PNG and a format entry.
                Bitmap placeCallNegative32 = UccSkinManager.GetPng("Cursor", "CursorPlaceCall.png");
                Bitmap transfer32 = UccSkinManager.GetPng("Cursor", "CursorTransfer.png");
                Bitmap consultNegative32 = UccSkinManager.GetPng("Cursor", "CursorConsult.png");
                Bitmap conferenceNegative32 = UccSkinManager.GetPng("Cursor", "CursorConference.png");
                Bitmap chatNegative32 = UccSkinManager.GetPng("Cursor", "CursorChat.png");
                Bitmap groupchatNegative32 = UccSkinManager.GetPng("Cursor", "CursorGroupChat.png");

                UccSkinFormat formatCall = UccSkinManager.GetFormat("Cursor", "CursorPlaceCall");
                UccSkinFormat formatChat = UccSkinManager.GetFormat("Cursor", "CursorChat");
                UccSkinFormat formatGroupchat = UccSkinManager.GetFormat("Cursor", "CursorGroupChat");
                UccSkinFormat formatConsult = UccSkinManager.GetFormat("Cursor", "CursorConsult");
                UccSkinFormat formatConference = UccSkinManager.GetFormat("Cursor", "CursorConference");
                UccSkinFormat formatTransfer = UccSkinManager.GetFormat("Cursor", "CursorTransfer");

                UccDragDropControl.AddDragDropCursor(UccDragDropEffect.DragDropPlaceCall, placeCallNegative32, formatCall.HotSpot);
                UccDragDropControl.AddDragDropCursor(UccDragDropEffect.DragDropTransfer, transfer32, formatTransfer.HotSpot);
                UccDragDropControl.AddDragDropCursor(UccDragDropEffect.DragDropConsultation, consultNegative32, formatConsult.HotSpot);
                UccDragDropControl.AddDragDropCursor(UccDragDropEffect.DragDropConference, conferenceNegative32, formatConference.HotSpot);
                UccDragDropControl.AddDragDropCursor(UccDragDropEffect.DragDropChat, chatNegative32, formatChat.HotSpot);
                UccDragDropControl.AddDragDropCursor(UccDragDropEffect.DragDropGroupchat, groupchatNegative32, formatGroupchat.HotSpot);

            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Apply skin failed", ex);
            }

        }

        /// <summary>
        /// Changes the SkinColorId of matching colours in place across all palettes of the
        /// element's image. Other colours are left untouched, and any exception is ignored.
        /// </summary>
        void ReplaceSvgColorId(DevExpress.Skins.SkinElement skinElement, string colorOld, string colorNew)
        {
            try
            {
                foreach (SvgPalette svgPalette in skinElement.Image.SvgPalettes.Values)
                {
                    foreach (SvgColor color in svgPalette.Colors)
                    {
                        if (color.SkinColorId != colorOld)
                            continue;
                        color.SkinColorId = colorNew;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Form Reize and Window Lock
        /// <summary>
        /// When the user starts dragging the window border, the drop-down is closed, m_isResizing
        /// makes SizeChanged skip its layout work, and window painting is locked. ResizeEnd clears
        /// the flag, unlocks painting and lays out once.
        /// </summary>
        private void FormMain_ResizeBegin(object sender, EventArgs e)
        {
            m_isResizing = true;
            CloseDropDownList();
            LockWindow();
        }

        /// <summary>
        /// Converts the wheel position to screen coordinates so the dock area and the drop-down get
        /// the same point. The drop-down receives it only when it exists, is not disposed and is
        /// visible.
        /// </summary>
        private void FormMain_MouseWheel(object sender, MouseEventArgs e)
        {
            Point screenPt = this.PointToScreen(e.Location);
            dockPanelArea.OnFormMouseWheel(screenPt, e.Delta, e.Button);

            if (m_dropDownList == null)
                return;
            if (m_dropDownList.IsDisposed)
                return;
            if (!m_dropDownList.Visible)
                return;

            m_dropDownList.OnFormMouseWheel(screenPt, e.Delta);
        }

        private void FormMain_SizeChanged(object sender, EventArgs e)
        {
            // Do not resize row if the user resizes the window. It is enough to redock them when the resizing ends.
            if (m_isResizing)
                return;

            // m_wasMaximized records the last maximized or normal state, and a minimized window
            // leaves it unchanged.
            switch (WindowState)
            {
                case FormWindowState.Maximized:
                    m_wasMaximized = true;
                    break;
                case FormWindowState.Normal:
                    m_wasMaximized = false;
                    break;
            }




            CalculateLayout();

            // With MinimizeToTrayIcon set, the form is hidden on minimize only while
            // m_consoleConnected is true. Otherwise it just stays minimized.
            if (WindowState == FormWindowState.Minimized && Properties.Settings.Default.MinimizeToTrayIcon)
            {

                if (m_consoleConnected)
                {
                    m_logger.Trace("Hide client");
                    this.Hide();
                }
                else
                {
                    m_logger.Trace("Windows session not connected, do not hide client");
                }


            }
        }

        /// <summary>
        /// Tracks the maximized state on client size changes as well, including during a border
        /// drag, when SizeChanged returns early.
        /// </summary>
        private void FormMain_ClientSizeChanged(object sender, EventArgs e)
        {
            switch (WindowState)
            {
                case FormWindowState.Maximized:
                    m_wasMaximized = true;
                    break;
                case FormWindowState.Normal:
                    m_wasMaximized = false;
                    break;
            }
        }


        /// <summary>
        /// Lets other code check whether a border drag is in progress.
        /// </summary>
        internal bool IsResizing
        {
            get
            {
                return m_isResizing;
            }
        }

        /// <summary>
        /// isLocked guards the lock and unlock pair, so LockWindowUpdate is called at most once per
        /// lock and once per unlock.
        /// </summary>
        private void LockWindow()
        {
            if (!isLocked)
            {
                isLocked = true;
                try
                {
                    LockWindowUpdate(this.Handle);
                }
                catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
                {
                    // No user32 (Mono): nothing is locked.
                }
            }
        }

        private void FormMain_ResizeEnd(object sender, EventArgs e)
        {
            m_isResizing = false;
            UnlockWindow();
            CalculateLayout();
        }

        /// <summary>
        /// Refresh runs even when nothing was locked, so the form repaints after every resize.
        /// </summary>
        private void UnlockWindow()
        {
            if (isLocked)
            {
                isLocked = false;
                try
                {
                    LockWindowUpdate(IntPtr.Zero);
                }
                catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
                {
                    // No user32 (Mono): nothing was locked; the refresh and ResizeEnd's layout still run.
                }
            }
            this.Refresh();
        }
        #endregion

        /// <summary>
        /// Shows the headset-hub warning at most once per run. It appears only when the wrapper
        /// reports an installed SDK, a plugged-in microphone's FriendlyName contains the vendor
        /// name, and the hub is missing or failed to initialize. The flag is set before the message
        /// box, so later calls return at once even if the dialog or the browser start throws.
        /// </summary>
        void ShowPlantronicsHubWarningWhenRequirementsAreMissing()
        {
            if (m_DisplayedWarningForMissingPlantronicsHub)
            {
                return;
            }
            try
            {
                if (!PlantronicsWrapper.IsPlantronicsSdkInstalled())
                {
                    return;
                }

                // The phone client fills the list through the ref parameter. A null or empty list
                // means there is nothing to check.
                List<UccSipPhone.UccSipAudioDevice> microphones = null;
                _serverConnection.PhoneClient.GetAvailableMicrophoneDevices(ref microphones);
                if (microphones == null)
                {
                    return;
                }

                if (microphones.Count == 0)
                {
                    return;
                }

                bool plantronicsMicrophoneAvailable = false;
                foreach (var microphone in microphones)
                {
                    if (microphone.IsPluggedIn && microphone.FriendlyName.Contains("Plantronics"))
                    {
                        plantronicsMicrophoneAvailable = true;
                        break;
                    }
                }

                if (!plantronicsMicrophoneAvailable)
                {
                    return;
                }

                bool plantronicsHubInstalled = PlantronicsWrapper.IsPlantronicsHubInstalled();
                // An installed hub that initialized correctly needs no warning. A failed
                // initialization produces a warning even when the hub is installed.
                if (plantronicsHubInstalled && !PlantronicsWrapper.PlantronicsHubInitializationFailed)
                {
                    return;
                }

                m_DisplayedWarningForMissingPlantronicsHub = true;
                // The failure case and the not-installed case use different resource texts and
                // icons. This resource marks line breaks with a literal backslash-n followed by a
                // space, which is replaced by a newline.
                string message = UccAPI.UccUtils.GetString(PlantronicsWrapper.PlantronicsHubInitializationFailed ? @"MessagePlantronicsHubBroken" : @"MessagePlantronicsHubNotInstalled");
                message = message.Replace(@"\n ", System.Environment.NewLine);
                XtraMessageBox.Show(this, message, UccUtils.GetString(@"ApplicationName"), MessageBoxButtons.OK, PlantronicsWrapper.PlantronicsHubInitializationFailed ? MessageBoxIcon.Error : MessageBoxIcon.Information);

                // The download page locale follows LanguageCodeUI: de, fr and nl have their own
                // path, and any other code uses the default. A failure to start the browser is
                // ignored.
                string downloadSite = "us/en";
                switch (Properties.Settings.Default.LanguageCodeUI)
                {
                    case "de":
                        downloadSite = "de/de";
                        break;
                    case "fr":
                        downloadSite = "fr/fr";
                        break;
                    case "nl":
                        downloadSite = "nl/nl";
                        break;
                }
                try
                {
                    Process.Start("https://www.poly.com/" + downloadSite + "/support/downloads-apps");
                }
                catch (Exception)
                {
                }


            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Returns true only when the machine key's AutoUpdateCDN value is the integer 1. It tries
        /// the 64-bit view first and falls back to the default view. A missing key, a missing value
        /// (read as 0), a value whose int cast throws, or any other exception all give false.
        /// </summary>
        bool IsAutoUpdateViaCyterenCdnInstalled()
        {
            Microsoft.Win32.RegistryKey localMachineKey = null;
            try
            {
                localMachineKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            }
            catch (Exception)
            {

            }
            if (localMachineKey == null)
            {
                try
                {
                    localMachineKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Default);
                }
                catch (Exception)
                {

                }
            }

            if (localMachineKey != null)
            {
                try
                {
                    Microsoft.Win32.RegistryKey keyCyterenPortal = localMachineKey.OpenSubKey(@"SOFTWARE\CYTEREN\APP");
                    if (keyCyterenPortal == null)
                    {
                        return false;
                    }
                    int value = (int)keyCyterenPortal.GetValue("AutoUpdateCDN", 0);
                    return value == 1;

                }
                catch (Exception)
                {

                }
            }

            return false;
        }

        /// <summary>
        /// Warns once per run when the Windows privacy settings deny microphone access, then opens
        /// the microphone privacy page through the ms-settings URI. Here the resource marks line
        /// breaks with a plain backslash-n, with no trailing space.
        /// </summary>
        void ShowMicrophonePrivacySettingsWarningWhenRequired()
        {
            if (m_DisplayedWarningForMicrophonePrivacySettings)
            {
                return;
            }
            try
            {
                if (!IsMicrophoneDisabledByPrivacySettings())
                {
                    return;
                }
                m_DisplayedWarningForMicrophonePrivacySettings = true;
                string message = UccAPI.UccUtils.GetString(@"MessageMicrophonePricacySettings");
                message = message.Replace(@"\n", System.Environment.NewLine);
                XtraMessageBox.Show(this, message, UccUtils.GetString(@"ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    Process.Start(@"ms-settings:privacy-microphone");
                }
                catch (Exception)
                {
                }


            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Reads the CapabilityAccessManager consent value for the microphone, first machine-wide
        /// in the 64-bit view and then for the current user. Deny in either place returns true.
        /// Missing keys, non-string values and exceptions all count as not denied.
        /// </summary>
        bool IsMicrophoneDisabledByPrivacySettings()
        {
            try
            {
                string value = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64)
                        .OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\microphone")?.GetValue(@"Value") as string;
                if (!string.IsNullOrEmpty(value) && value == "Deny")
                {
                    return true;
                }
            }
            catch (Exception)
            {

            }
            try
            {
                string value = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Default)
                        .OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\CapabilityAccessManager\ConsentStore\microphone")?.GetValue(@"Value") as string;
                if (!string.IsNullOrEmpty(value) && value == "Deny")
                {
                    return true;
                }
            }
            catch (Exception)
            {

            }

            return false;
        }

        /// <summary>
        /// Runs only when ConfigureFaxPrinterOnClientStart is set. It reads the print driver's
        /// install folder from the registry and, if the profile tool exists there, logs component
        /// versions on a background task and starts the tool to apply the fax profile. Each missing
        /// piece makes it return silently.
        /// </summary>
        void ApplyConfigurationForCyterenFaxPrinter()
        {
            if (!(UcClient.Properties.Settings.Default.ConfigureFaxPrinterOnClientStart))
            {
                return;
            }

            Microsoft.Win32.RegistryKey localMachineKey = GetBaseKey();

            if (localMachineKey != null)
            {
                try
                {
                    Microsoft.Win32.RegistryKey keyDocPrintPro = localMachineKey.OpenSubKey(@"SOFTWARE\MAY Computer\eDocPrintPro");
                    if (keyDocPrintPro == null)
                    {
                        return;
                    }
                    var edocPrintProPath = keyDocPrintPro.GetValue("Path", "") as string;
                    if (string.IsNullOrEmpty(edocPrintProPath))
                    {
                        return;
                    }
                    // The path is joined by plain concatenation, so the registry Path value must
                    // end with a directory separator for the file check to succeed.
                    string pathToApplyFaxProfile = edocPrintProPath + @"ApplyEsf.exe";
                    if (!File.Exists(pathToApplyFaxProfile))
                    {
                        return;
                    }

                    // Version logging runs on the thread pool and is not awaited, so the registry
                    // scans do not delay starting the profile tool, and their log lines may appear
                    // after the start trace.
                    System.Threading.Tasks.Task.Run(() =>
                    {
                        LogGhostscriptVersion();
                        LogDocPrintProVersion();
                    });

                    m_logger.Trace("Apply fax printer profile");
                    // The external tool applies the profile. This process neither waits for it nor
                    // checks its exit code.
                    Process.Start(pathToApplyFaxProfile, @"""CYTEREN Fax"" CyterenFax /APPLY");
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Logs the version from the matching uninstall entry, or nothing when no entry matches or
        /// the version is empty. Exceptions are logged instead of thrown.
        /// </summary>
        void LogGhostscriptVersion()
        {
            try
            {
                var version = GetVersionFromUninstallRegistryEntry(@"GPL Ghostscript");
                if (string.IsNullOrEmpty(version))
                {
                    return;
                }

                m_logger.Info(@"Ghostscript version: " + version);
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
        }

        /// <summary>
        /// Works like LogGhostscriptVersion, but for a different display name.
        /// </summary>
        void LogDocPrintProVersion()
        {
            try
            {
                var version = GetVersionFromUninstallRegistryEntry(@"eDocPrintPro");
                if (string.IsNullOrEmpty(version))
                {
                    return;
                }

                m_logger.Info(@"eDocPrintPro Version: " + version);
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }
        }

        /// <summary>
        /// Scans the subkeys of the machine Uninstall key for one whose DisplayName equals the
        /// argument exactly (case-sensitive) and returns that entry's DisplayVersion, so the first
        /// match wins. If DisplayVersion is not a string, null is returned. No match returns the
        /// empty string, as does a subkey that cannot be opened, which also ends the scan early.
        /// Exceptions, including one caused by a missing Uninstall key, are logged and also return
        /// the empty string.
        /// </summary>
        private string GetVersionFromUninstallRegistryEntry(string subKeyDisplayName)
        {
            string version = string.Empty;

            Microsoft.Win32.RegistryKey localMachineKey = GetBaseKey();
            Microsoft.Win32.RegistryKey uninstallKey = GetUninstallKey(localMachineKey);

            try
            {
                var subKeyNames = uninstallKey.GetSubKeyNames();


                foreach (var subKeyName in subKeyNames)
                {
                    Microsoft.Win32.RegistryKey subKey = uninstallKey.OpenSubKey(subKeyName);
                    if (subKey == null)
                    {
                        return version;
                    }

                    // Checking GetValueNames first means an entry without a DisplayName is skipped
                    // instead of compared.
                    if (subKey.GetValueNames().Contains(@"DisplayName") && (subKey.GetValue(@"DisplayName", "") as string).Equals(subKeyDisplayName))
                    {
                        return subKey.GetValue(@"DisplayVersion", "") as string;
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }

            return version;
        }

        /// <summary>
        /// Opens HKEY_LOCAL_MACHINE in the 64-bit view and falls back to the default view when that
        /// throws. Both failures are logged, and null is returned if both fail.
        /// </summary>
        private Microsoft.Win32.RegistryKey GetBaseKey()
        {
            Microsoft.Win32.RegistryKey localMachineKey = null;
            try
            {
                localMachineKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
            }
            catch (Exception e)
            {
                m_logger.Error(e);
            }
            if (localMachineKey == null)
            {
                try
                {
                    localMachineKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Default);
                }
                catch (Exception e)
                {
                    m_logger.Error(e);
                }
            }

            return localMachineKey;
        }

        /// <summary>
        /// Returns null when the base key is null or the Uninstall key does not exist.
        /// </summary>
        private Microsoft.Win32.RegistryKey GetUninstallKey(Microsoft.Win32.RegistryKey baseKey)
        {
            return baseKey?.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall");
        }

        /// <summary>
        /// Copies every value of src into dst, keeping each value's registry kind, then recurses
        /// into each subkey, which CreateSubKey opens under dst or creates if absent. Each value
        /// and each subkey is copied in its own try block, so one unreadable or unwritable entry is
        /// skipped without stopping the rest. Source subkeys are opened read-only and closed after
        /// their copy.
        /// </summary>
        public static void CopyRegistryRecursive(Microsoft.Win32.RegistryKey src, Microsoft.Win32.RegistryKey dst)
        {
            try
            {
                foreach (string valueName in src.GetValueNames())
                {
                    try
                    {
                        dst.SetValue(valueName, src.GetValue(valueName), src.GetValueKind(valueName));
                    }
                    catch (Exception)
                    {
                    }
                }

                foreach (string subKeyName in src.GetSubKeyNames())
                {
                    using (Microsoft.Win32.RegistryKey subSrc = src.OpenSubKey(subKeyName, false))
                    {
                        try
                        {
                            Microsoft.Win32.RegistryKey subDst = dst.CreateSubKey(subKeyName);
                            CopyRegistryRecursive(subSrc, subDst);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
