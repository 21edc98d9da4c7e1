/*
 * Shows the user's own presence as one widget: a composed avatar image with telephony, chat,
 * do-not-disturb and redirection overlays, the own name, an editable chat-state message and the
 * primary phone with its menu. Chat-client events store the latest presence in the last-received
 * fields and then redraw on the main form's thread through ShowOwnTelephonyAndChatState. That
 * redraw also records the rectangles that the mouse handlers hit-test to show a tooltip after a
 * timer delay, or the redirection pop-up at once. Chat-state presets are four built-in entries
 * plus custom entries kept in an XML file in the app settings directory, and the pop-up menus are
 * rebuilt after each change. Preset clicks, message edits and the context menu call into MainForm,
 * so it is expected to be set before they run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.Utils;
using DevExpress.Utils.DPI;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using NLog;
using UccAPI;
using UccSettingsUtils;

namespace UcClient
{
  public class WidgetOwnPresence : XtraUserControl, InterfaceWidget
  {
    private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// User telephony state of the softphone or phone (desk phone).
    /// </summary>
    private UccTelephonyUserState m_ownTelephonyState;
    /// <summary>
    /// Avatar fetched from the server for m_ownAvatarHash, or null when the hash is empty. A
    /// non-null value lets AvatarHash skip refetching an unchanged hash.
    /// </summary>
    private Image m_avatarFromServer;
    private string m_ownAvatarHash;
    /// <summary>
    /// Selected primary phone id. It is compared with the soft phone's device name and with
    /// "SIP/default" to pick the label text, and it drives the soft phone warning.
    /// </summary>
    private string m_primaryPhone = string.Empty;
    /// <summary>
    /// Shown as the tooltip over the telephony state icon. It is set from outside through
    /// ConnectionStateMessage and is read only when that tooltip opens.
    /// </summary>
    private string m_connectionStatusMessage = string.Empty;
    /// <summary>
    /// Server connection to get the data from.
    /// </summary>
    private readonly UccServerConnection m_serverConnection;
    /// <summary>
    /// Built-in presets (IsDefault true) come first, followed by custom presets. Only the custom
    /// entries are written to the XML file, and the built-ins are recreated on every load.
    /// </summary>
    private List<UccChatStatePreset> m_chatStateCollection;
    /// <summary>
    /// One reusable pop-up form for the redirection list. HidePopUps hides it, and
    /// ShowRedirectionsPopUp refills and reshows it.
    /// </summary>
    private readonly BlfTooltipEx m_tooltipEx = new BlfTooltipEx(null);
    /// <summary>
    /// Latest presence received from the chat client. The avatar bubble, the message editor and the
    /// "add custom state" menu entry are all drawn from these two fields.
    /// </summary>
    private UccXmppPresenceState m_lastReceivedOwnPresenceState;
    private string m_lastReceivedOwnPresenceMessage;
    /// <summary>
    /// Text actually put into the message editor. When the received message is empty, this is the
    /// localized default text for the state, so it can differ from
    /// m_lastReceivedOwnPresenceMessage.
    /// </summary>
    private string m_lastDisplayedOwnPresenceMessage;
    private bool m_doNotDisturb;
    private bool m_redirectAlways;

    /// <summary>
    /// Hit areas in this control's client coordinates, matched against the cursor in
    /// GetMouseOverElement. Rectangle.Empty has zero size and contains no point, so an empty area
    /// never matches.
    /// </summary>
    private Rectangle m_chatStateTooltipArea;
    private Rectangle m_dndStateTooltipArea;
    private Rectangle m_settingsTooltipArea;
    private Rectangle m_configureOwnChatStateTooltipArea;
    private Rectangle m_primaryPhoneTooltipArea;
    private Rectangle m_redirectionsStateTooltipArea;
    private Rectangle m_telephonyStateStatusTooltipArea;
    private List<UccRedirectSetting> m_redirections;
    /// <summary>
    /// Element the cursor was last found over. OnMouseMove acts only when this changes, so moving
    /// within one icon does not restart its tooltip.
    /// </summary>
    private OwnPresenceCurrentPopUp m_mouseOverElement;
    private readonly PopupMenu m_popupMenuOwnChatState;
    private readonly PopupMenu m_popupMenuPrimaryPhone;
    private readonly BarManager m_barManager;
    private FormMain m_formMain;
    /// <summary>
    /// Initial skin formats; ApplySkin fetches them again whenever the skin is applied.
    /// </summary>
    private UccSkinFormat m_formatOwnName = UccSkinManager.GetFormat("QuickAccessBar", "OwnName");
    private UccSkinFormat m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");
    private UccSkinFormat m_formatInfoPopUp = UccSkinManager.GetFormat("BusyLampFields", "BlfInfoPopUp");

    /// <summary>
    /// Child controls exist only after InitializeComponent, so all wiring follows it.
    /// LoadChatStateCollection runs before the menus are created so the preset list is never null
    /// when they are filled.
    /// </summary>
    public WidgetOwnPresence(UccServerConnection serverConnection, BarManager barManager)
    {
      m_serverConnection = serverConnection;
      m_barManager = barManager;
      m_chatStateTooltipArea = Rectangle.Empty;
      m_dndStateTooltipArea = Rectangle.Empty;
      m_redirectionsStateTooltipArea = Rectangle.Empty;
      m_telephonyStateStatusTooltipArea = Rectangle.Empty;
      m_settingsTooltipArea = Rectangle.Empty;
      m_configureOwnChatStateTooltipArea = Rectangle.Empty;
      m_primaryPhoneTooltipArea = Rectangle.Empty;
      InitializeComponent();
      LoadChatStateCollection();
      m_popupMenuOwnChatState = new PopupMenu(m_barManager);
      dropDownButtonOwnChatState.ButtonContextMenu = m_popupMenuOwnChatState;
      m_popupMenuPrimaryPhone = new PopupMenu(m_barManager);
      dropDownButtonPrimaryPhone.ButtonContextMenu = m_popupMenuPrimaryPhone;
      // The same enter, move and leave handlers go on this control and on each child. A child
      // under the cursor receives the mouse events instead of its parent, and hit-testing uses the
      // cursor's screen position, so the sender does not matter.
      this.MouseEnter += OnMouseEnter;
      this.MouseMove += OnMouseMove;
      this.MouseLeave += OnMouseLeave;
      pictureBoxSettings.MouseEnter += OnMouseEnter;
      pictureBoxSettings.MouseMove += OnMouseMove;
      pictureBoxSettings.MouseLeave += OnMouseLeave;
      pictureBoxOwnAvatar.MouseEnter += OnMouseEnter;
      pictureBoxOwnAvatar.MouseMove += OnMouseMove;
      pictureBoxOwnAvatar.MouseLeave += OnMouseLeave;
      pictureBoxPhoneIcon.MouseEnter += OnMouseEnter;
      pictureBoxPhoneIcon.MouseMove += OnMouseMove;
      pictureBoxPhoneIcon.MouseLeave += OnMouseLeave;
      pictureBoxChatIcon.MouseEnter += OnMouseEnter;
      pictureBoxChatIcon.MouseMove += OnMouseMove;
      pictureBoxChatIcon.MouseLeave += OnMouseLeave;
      labelPrimaryPhone.MouseEnter += OnMouseEnter;
      labelPrimaryPhone.MouseMove += OnMouseMove;
      labelPrimaryPhone.MouseLeave += OnMouseLeave;
      textEditOwnChatStateMessage.MouseEnter += OnMouseEnter;
      textEditOwnChatStateMessage.MouseMove += OnMouseMove;
      textEditOwnChatStateMessage.MouseLeave += OnMouseLeave;
      // Only left clicks on the settings icon and right clicks on the avatar are handled. Right
      // clicks open the login/logout context menu.
      pictureBoxSettings.PictBoxButtonClicked += PictureBoxSettings_PictBoxButtonClicked;
      pictureBoxOwnAvatar.MouseClick += PictureBoxOwnAvatar_MouseClick;
    }

    /// <summary>
    /// Applies the skin and tooltips first, then subscribes to the chat client. Without a server
    /// connection, the widget keeps its initial display and receives no presence events.
    /// </summary>
    private void WidgetOwnPresence_Load(object sender, EventArgs e)
    {
      pictureBoxOwnAvatar.BackgroundImageLayout = ImageLayout.Center;
      labelPrimaryPhone.Text = ""; // Initialization
      dropDownButtonOwnChatState.SetTooltipText(UccUtils.GetString("TooltipConfigureChatState"));
      dropDownButtonPrimaryPhone.SetTooltipText(UccUtils.GetString("TooltipPrimaryPhone"));
      ApplySkin();
      labelControlOwnName.Select();
      if (m_serverConnection == null)
        return;
      m_serverConnection.ChatClient.ChatClientLoggedInEvent += ChatClient_OnChatClientLoggedInEvent;
      m_serverConnection.ChatClient.ChatClientPresenceUpdatedEvent += ChatClient_ChatClientPresenceUpdatedEvent;
    }

    /// <summary>
    /// Both chat-client events feed the same update. The login event's flag, JID and domain are not
    /// used here.
    /// </summary>
    private void ChatClient_ChatClientPresenceUpdatedEvent(UccXmppPresenceState presenceState, string presenceMessage)
    {
      this.UpdateXmppPresenceInUI(presenceState, presenceMessage);
    }

    private void ChatClient_OnChatClientLoggedInEvent(bool loggedIn, string ownJabberId, string ownXmppDomain, UccXmppPresenceState presenceState, string presenceMessage)
    {
      this.UpdateXmppPresenceInUI(presenceState, presenceMessage);
    }

    /// <summary>
    /// Stores a new presence and redraws on the main form's thread, because the chat client can
    /// raise its events from other threads.
    /// </summary>
    private void UpdateXmppPresenceInUI(UccXmppPresenceState presenceState, string presenceMessage)
    {
      // Skips only when the state matches and the message equals the editor's displayed text. For
      // example, after Available with an empty message, the editor shows the default "available"
      // text. A repeated Available with an empty message then compares "" with that text, finds
      // them different, and redraws again.
      if (presenceState == m_lastReceivedOwnPresenceState && string.Equals(presenceMessage, m_lastDisplayedOwnPresenceMessage))
        return;
      m_lastReceivedOwnPresenceState = presenceState;
      m_lastReceivedOwnPresenceMessage = presenceMessage;
      m_logger.Trace("Show own XMPP Presence state: {0}, {1}", presenceState, presenceMessage);
      // When MainForm is not set, the values are still stored, but nothing is redrawn until a
      // later ShowOwnTelephonyAndChatState call.
      m_formMain?.BeginInvoke(new Action(() =>
      {
        ShowOwnTelephonyAndChatState();
        UpdateChatStatePopUpMenu();
        m_formMain.ShowXmppPresenceStateOnTrayIcon(presenceState, presenceMessage);
      }));
    }

    /// <summary>
    /// Moves the ConnectionStateChanged subscription to the new form so the old form stops
    /// triggering redraws. Assigning the same form again unsubscribes and then resubscribes, which
    /// leaves exactly one handler.
    /// </summary>
    public FormMain MainForm
    {
      get => m_formMain;
      set
      {
        if (m_formMain != null) m_formMain.ConnectionStateChanged -= m_formMain_ConnectionStateChanged;
        m_formMain = value;
        if (m_formMain != null) m_formMain.ConnectionStateChanged += m_formMain_ConnectionStateChanged;
      }
    }

    private void m_formMain_ConnectionStateChanged(object sender, EventArgs e)
    {
      ShowOwnTelephonyAndChatState();
    }

    /// <summary>
    /// The setter does not redraw; the text is read when the telephony-state tooltip opens.
    /// </summary>
    public string ConnectionStateMessage
    {
      get => m_connectionStatusMessage;
      set => m_connectionStatusMessage = value;
    }

    /// <summary>
    /// Like RedirectAlways and OwnTelephonyState, assigning the current value does nothing. A real
    /// change logs the value and rebuilds the avatar image, adding or removing the do-not-disturb
    /// overlay and its hit area.
    /// </summary>
    public bool DoNotDisturb
    {
      get => m_doNotDisturb;
      set
      {
        if (value == m_doNotDisturb) return;
        m_doNotDisturb = value;
        m_logger.Info("Own DoNotDisturb state: {0}", m_doNotDisturb);
        ShowOwnTelephonyAndChatState();
      }
    }

    /// <summary>
    /// A change adds or removes the redirection overlay. The overlay's hit area is what lets the
    /// mouse open the redirection list.
    /// </summary>
    public bool RedirectAlways
    {
      get => m_redirectAlways;
      set
      {
        if (value == m_redirectAlways) return;
        m_redirectAlways = value;
        m_logger.Info("Own 'Redirect always' state: {0}", m_redirectAlways);
        ShowOwnTelephonyAndChatState();
      }
    }

    /// <summary>
    /// Stored without a redraw. The list is read only when the mouse enters the redirection area,
    /// and an empty list shows no pop-up.
    /// </summary>
    public List<UccRedirectSetting> Redirections
    {
      get => m_redirections;
      set => m_redirections = value;
    }

    /// <summary>
    /// The telephony state picks the phone-status image in GetOwnTelephonyStateBitmapName, but only
    /// while the main form reports a UCI connection.
    /// </summary>
    public UccTelephonyUserState OwnTelephonyState
    {
      get => m_ownTelephonyState;
      set
      {
        if (value == m_ownTelephonyState) return;
        m_ownTelephonyState = value;
        m_logger.Info("Own telephony state: {0}", m_ownTelephonyState);
        ShowOwnTelephonyAndChatState();
      }
    }

    public string AvatarHash
    {
      get => m_ownAvatarHash;
      set
      {
        // An unchanged hash is skipped only while an image is held. Setting the same hash again
        // after a failed or empty fetch therefore fetches again.
        if (m_ownAvatarHash == value && m_avatarFromServer != null) return;
        m_ownAvatarHash = value;
        // Without a server connection, the hash is stored but no image is fetched and nothing is
        // redrawn.
        if (m_serverConnection == null)
          return;
        GetAvatarFromServer();
        ShowOwnTelephonyAndChatState();
      }
    }

    public string OwnName
    {
      get => labelControlOwnName.Text;
      set
      {
      // Setting the same text skips the width measurement. A new name re-measures the widget,
      // because the name column can set the overall width.
      if (labelControlOwnName.Text.Equals(value)) return;
        labelControlOwnName.Text = value;
        CalculateMinMaxWidth();
      }
    }

    public bool SettingsPanelActive 
    { 
      get => pictureBoxSettings.ButtonActive; 
      set => pictureBoxSettings.ButtonActive = value; 
    }

    /// <summary>
    /// Reloads the three skin formats, then renders every icon at the DPI-scaled 16x16 size, and
    /// finally redraws the state and the chat-state menu.
    /// </summary>
    public void ApplySkin()
    {
      m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");
      m_formatInfoPopUp = UccSkinManager.GetFormat("BusyLampFields", "BlfInfoPopUp");
      m_formatOwnName = UccSkinManager.GetFormat("QuickAccessBar", "OwnName");
      // With no font or font size in the OwnName format, the method stops here. No icons are
      // rendered and nothing is redrawn, so the previous images stay.
      if (string.IsNullOrEmpty(m_formatOwnName.Font)) return;
      if (string.IsNullOrEmpty(m_formatOwnName.FontSizeString)) return;
      labelControlOwnName.Font = new Font(m_formatOwnName.Font, m_formatOwnName.FontSize, m_formatOwnName.FontUnit);
      var mediumSize = UccSkinManager.UpScaleSize(16, 16);
      textEditOwnChatStateMessage.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);
      textEditOwnChatStateMessage.ForeColor = UccSkinManager.GetColor(UccColors.UccTextColor);
      pictureBoxChatIcon.Image = UccSkinManager.RenderSvg("Common", "icon_chat.svg", mediumSize, UccColors.UccTextColor);
      pictureBoxPhoneIcon.RegularImage = UccSkinManager.RenderSvg("Common", "icon_phone.svg", mediumSize, UccColors.UccTextColor);
      var warningIcon = UccSkinManager.RenderSvg("Common", "Warning.svg", UccSkinManager.UpScaleSize(16, 16));
      // Phone icon with a warning overlay at its top-left corner.
      // ShowWarningWhenSoftPhoneIsPrimaryPhoneButSipDeviceIsNotRegistered switches between this
      // image and the regular one through ButtonActive.
      var alarmImage = ImageUtils.AddOverlay(pictureBoxPhoneIcon.RegularImage, warningIcon, new Point(0, 0));
      pictureBoxPhoneIcon.ActiveImage = alarmImage;
      // Both drop-down buttons share the same expand arrow, rendered in three colours for the
      // regular, mouse-over and clicked states.
      dropDownButtonPrimaryPhone.RegularImage = dropDownButtonOwnChatState.RegularImage = UccSkinManager.RenderSvg("Common", "button_expand.svg", mediumSize, UccColors.UccTextColor);
      dropDownButtonPrimaryPhone.MouseOverImage = dropDownButtonOwnChatState.MouseOverImage = UccSkinManager.RenderSvg("Common", "button_expand.svg", mediumSize, UccColors.UccFillColorMouseOver);
      dropDownButtonPrimaryPhone.ClickedImage = dropDownButtonOwnChatState.ClickedImage = UccSkinManager.RenderSvg("Common", "button_expand.svg", mediumSize, UccColors.UccFillColorSelected);
      pictureBoxSettings.RegularImage = UccSkinManager.RenderSvg("Common", "icon_settings.svg", mediumSize, UccColors.UccTextColor);
      pictureBoxSettings.MouseOverImage = UccSkinManager.RenderSvg("Common", "icon_settings.svg", mediumSize, UccColors.UccFillColorMouseOver);
      pictureBoxSettings.ClickedImage = UccSkinManager.RenderSvg("Common", "icon_settings.svg", mediumSize, UccColors.UccFillColorMouseOver);
      pictureBoxSettings.ActiveImage = UccSkinManager.RenderSvg("Common", "icon_settings.svg", mediumSize, UccColors.UccFillColorSelected);
      ShowOwnTelephonyAndChatState();
      UpdateChatStatePopUpMenu();
    }

    /// <summary>
    /// Lets another menu reuse the preset entries: fills the caller's sub-item in the same way as
    /// the widget's own menu, then opens the caller's menu at a screen position.
    /// </summary>
    internal void AddChatStateCollectionAndShowMenu(PopupMenu popUpMenu, BarSubItem subItemChatStates, Point screenPos)
    {
      UpdateChatStatePopUpMenu(subItemChatStates);
      popUpMenu.ShowPopup(screenPos);
    }

    private void UpdateChatStatePopUpMenu()
    {
      UpdateChatStatePopUpMenu(m_popupMenuOwnChatState);
    }

    /// <summary>
    /// Rebuilds the menu from scratch: one entry per preset, then an entry to save the current
    /// message as a preset when it is not one already, then the edit entry. If an exception occurs,
    /// the rebuild ends and the menu keeps the entries added before it.
    /// </summary>
    private void UpdateChatStatePopUpMenu(BarLinksHolder popUpMenu)
    {
      if (m_chatStateCollection == null)
        return;
      ClearPopUpMenu(popUpMenu);
      try
      {
        foreach (var state in m_chatStateCollection)
        {
          var presetMessage = state.Message;
          // A preset with an empty message uses the localized default text for its state as the
          // caption, while the bubble image is drawn from the preset itself.
          if (string.IsNullOrEmpty(presetMessage))
            presetMessage = GetDefaultPresenceStateMessage(state.XmppState);
          var chatStateImage = GetChatStateBubbleWithOverlay(state.XmppState, state.Message, false, false);
          // Ampersands are doubled so the caption shows a literal "&" instead of an access-key
          // marker. The Tag carries the preset to ChatState_PopUpMenuItemClick.
          var item = new BarButtonItem(m_barManager, presetMessage.Replace("&", "&&")){Tag = state, Glyph = chatStateImage};
          item.ItemClick += ChatState_PopUpMenuItemClick;
          popUpMenu.AddItem(item);
        }

        // For example, if Away with "In a meeting" was received and no preset has exactly that
        // state and message, the menu offers to add it. An empty received message never adds this
        // entry.
        if (!string.IsNullOrEmpty(m_lastReceivedOwnPresenceMessage)
          && !IsStateInList(m_lastReceivedOwnPresenceState, m_lastReceivedOwnPresenceMessage, m_chatStateCollection))
        {
          var captionCustomState = string.Format(UccUtils.GetString("MenuOwnPresenceAddCustomState"),
            m_lastReceivedOwnPresenceMessage.Replace("&", "&&"));
          var newCustomStateItem = new BarButtonItem(m_barManager, captionCustomState);
          newCustomStateItem.ItemClick += ItemAddCustomStates_ItemClick;
          popUpMenu.AddItem(newCustomStateItem);
        }

        var iconSizeSmall = new Size(16, 16);
        var editCustomStatesItem =
          new BarButtonItem(m_barManager, UccUtils.GetString("MenuOwnPresenceEditCustomState"))
          {
            Glyph = UccSkinManager.RenderSvg("Common", "icon_settings.svg", iconSizeSmall, UccColors.UccTextColor)
          };
        editCustomStatesItem.ItemClick += ItemEditCustomStates_ItemClick;
        popUpMenu.AddItem(editCustomStatesItem);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Unhooks the handlers, removes all links, and then disposes the items and clears their Tag so
    /// the presets are not kept alive. Items are collected first so the link collection is not
    /// changed while it is being enumerated. Errors are logged.
    /// </summary>
    private void ClearPopUpMenu(BarLinksHolder popUpMenu)
    {
      try
      {
        var itemsToDispose = new List<BarItem>();
        foreach (var barItemLink in popUpMenu.ItemLinks)
        {
          if (!(barItemLink is BarItemLink link) || !(link.Item is BarItem item)) continue;
          item.ItemClick -= ItemEditCustomStates_ItemClick;
          item.ItemClick -= ChatState_PopUpMenuItemClick;
          itemsToDispose.Add(item);
        }

        popUpMenu.ClearLinks();
        foreach (var item in itemsToDispose)
        {
          item.Tag = null;
          item.Dispose();
        }
      }
      catch (Exception exception)
      {
        m_logger.ErrorException("", exception);
      }
    }

    /// <summary>
    /// Saves the presence currently received from the server as a custom preset (IsDefault false),
    /// writes the file, and rebuilds the menu, which removes this entry again.
    /// </summary>
    private void ItemAddCustomStates_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (string.IsNullOrEmpty(m_lastReceivedOwnPresenceMessage))
        return;
      m_chatStateCollection.Add(new UccChatStatePreset(m_lastReceivedOwnPresenceState, m_lastReceivedOwnPresenceMessage, string.Empty, false));
      SaveChatStateCollection();
      UpdateChatStatePopUpMenu();
    }

    /// <summary>
    /// A match needs the same state and an exactly equal message, compared by ordinal and
    /// case-sensitive. For example, (Away, "Lunch") does not match a preset (Away, "lunch"). A null
    /// or empty list returns false.
    /// </summary>
    internal static bool IsStateInList(UccXmppPresenceState presenceState, string presenceMessage,
      List<UccChatStatePreset> presets)
    {
      if (presets == null)
        return false;
      if (presets.Count == 0)
        return false;
      foreach (var presetOwn in presets)
      {
        if (presenceState != presetOwn.XmppState)
          continue;
        if (presenceMessage != presetOwn.Message)
          continue;
        return true;
      }

      return false;
    }

    /// <summary>
    /// Opens the preset editor modally with the custom presets only. The parent's TopMost flag is
    /// turned off while the dialog is open and restored afterwards. The list read back from the
    /// dialog is applied no matter how the dialog was closed.
    /// </summary>
    private void ItemEditCustomStates_ItemClick(object sender, ItemClickEventArgs e)
    {
      var formChatStates = new FormChatStateConfiguration(m_barManager)
      {
        StartPosition = FormStartPosition.CenterParent
      };
      var customPresets = GetCustomPresets();
      formChatStates.SetPresets(customPresets);
      var topMost = false;
      if (ParentForm != null)
      {
        topMost = ParentForm.TopMost;
        ParentForm.TopMost = false;
      }
      formChatStates.ShowDialog();
      if (ParentForm != null)
        ParentForm.TopMost = topMost;
      customPresets = formChatStates.GetPresets();
      SetCustomPresets(customPresets);
    }

    /// <summary>
    /// Returns a new list, but the preset objects themselves are shared with m_chatStateCollection.
    /// </summary>
    internal List<UccChatStatePreset> GetCustomPresets()
    {
      var temp = new List<UccChatStatePreset>();
      foreach (var preset in m_chatStateCollection)
      {
        if (!preset.IsDefault)
          temp.Add(preset);
      }

      return temp;
    }

    internal List<UccChatStatePreset> GetDefaultPresets()
    {
      var temp = new List<UccChatStatePreset>();
      foreach (var preset in m_chatStateCollection)
      {
        if (preset.IsDefault)
          temp.Add(preset);
      }

      return temp;
    }

    /// <summary>
    /// Rebuilds the list as built-ins followed by the given custom presets. Any entry whose state
    /// and message already appear earlier is dropped. For example, a custom (Available, "") equals
    /// the built-in Available and is skipped. The result is then saved and the menu rebuilt.
    /// </summary>
    internal void SetCustomPresets(List<UccChatStatePreset> customPresets)
    {
      var defaultPresets = GetDefaultPresets();
      m_chatStateCollection.Clear();
      m_chatStateCollection.AddRange(defaultPresets);
      foreach (var preset in customPresets)
      {
        if (IsStateInList(preset.XmppState, preset.Message, m_chatStateCollection))
          continue;
        m_chatStateCollection.Add(preset);
      }

      SaveChatStateCollection();
      UpdateChatStatePopUpMenu();
    }

    private void ChatState_PopUpMenuItemClick(object sender, ItemClickEventArgs e)
    {
      var itemBarButton = (BarButtonItem)e.Item;
      var chatStatePreset = (UccChatStatePreset)itemBarButton?.Tag;
      if (chatStatePreset == null)
        return;
      var presenceMessage = chatStatePreset.Message;
      // Only Unavailable with an empty message is replaced, using the offline message from the
      // application settings. Other states are sent with their message as stored, which may be
      // empty.
      if (string.IsNullOrEmpty(presenceMessage) && chatStatePreset.XmppState == UccXmppPresenceState.Unavailable)
        presenceMessage = Properties.Settings.Default.AutoPresenceOfflineMessage;
      m_formMain.SetOwnPresence(chatStatePreset.XmppState, presenceMessage, true);
      ShowOwnTelephonyAndChatState();
    }

    /// <summary>
    /// Sends the editor text as the presence message only if it differs from what the widget last
    /// put there. Leaving the editor unchanged, even when it shows the default state text, sends
    /// nothing.
    /// </summary>
    private void TextEditOwnChatStateMessage_Leave(object sender, EventArgs e)
    {
      if (m_lastDisplayedOwnPresenceMessage == textEditOwnChatStateMessage.Text)
        return;
      m_formMain.SetOwnPresenceMessage(textEditOwnChatStateMessage.Text, true);
      ShowOwnTelephonyAndChatState();
      UpdateChatStatePopUpMenu();
    }

    /// <summary>
    /// Draws a bubble coloured by state and places a state icon over it at offset (0,0). Available
    /// and Chat give a green bubble; Away, ExtendedAway and DoNotDisturb give a red one;
    /// Unavailable gives a grey one. Any other state returns null. Sizes are 23x25 for big icons or
    /// 13x14 for small ones, and both are DPI-scaled when getScaledBitmap is true.
    /// </summary>
    internal static Image GetChatStateBubbleWithOverlay(UccXmppPresenceState xmppState, string message, bool bigIcons, bool getScaledBitmap)
    {
      Image chatStateBubble;
      Image chatStateOverlay = null;
      var bubbleSize = bigIcons ? new Size(23, 25) : new Size(13, 14);
      var iconSize = bubbleSize;
      var offset = new Point(0, 0);
      if (getScaledBitmap)
      {
        bubbleSize = UccSkinManager.UpScaleSize(bubbleSize.Width, bubbleSize.Height);
        iconSize = UccSkinManager.UpScaleSize(iconSize.Width, iconSize.Height);
        offset = UccSkinManager.UpScalePoint(offset.X, offset.Y);
      }
      switch (xmppState)
      {
        case UccXmppPresenceState.Unavailable:
          chatStateBubble = UccSkinManager.RenderSvg("OwnPresence", "chat_big_bubble_grey.svg", bubbleSize);
          break;
        case UccXmppPresenceState.Available:
        case UccXmppPresenceState.Chat:
          chatStateBubble = UccSkinManager.RenderSvg("OwnPresence", "chat_big_bubble_green.svg", bubbleSize);
          break;
        case UccXmppPresenceState.Away:
        case UccXmppPresenceState.ExtendedAway:
        case UccXmppPresenceState.DoNotDisturb:
          chatStateBubble = UccSkinManager.RenderSvg("OwnPresence", "chat_big_bubble_red.svg", bubbleSize);
          break;
        default:
          chatStateBubble = null;
          break;
      }
      if (chatStateBubble == null) return null;
      switch (xmppState)
      {
        case UccXmppPresenceState.Available:
        case UccXmppPresenceState.Chat:
          chatStateOverlay = UccSkinManager.RenderSvg("OwnPresence", "chat_available.svg", iconSize);
          break;
        case UccXmppPresenceState.Unavailable:
        case UccXmppPresenceState.Away:
        case UccXmppPresenceState.ExtendedAway:
          // Unavailable shares the away icon with Away and ExtendedAway; the grey bubble is what
          // sets it apart.
          chatStateOverlay = UccSkinManager.RenderSvg("OwnPresence", "chat_away.svg", iconSize);
          break;
        case UccXmppPresenceState.DoNotDisturb:
          chatStateOverlay = UccSkinManager.RenderSvg("OwnPresence", "chat_dnd.svg", iconSize);
          break;
        default:
          chatStateOverlay = null;
          break;
      }
      if (chatStateOverlay == null)
        return chatStateBubble;
      var chatwithOffset = ImageUtils.AddOverlay(chatStateBubble, chatStateOverlay, offset);
      // If composing the overlay returns null, the plain bubble is used instead.
      return chatwithOffset ?? chatStateBubble;
    }

    /// <summary>
    /// Chat maps to the same text as Available, and ExtendedAway to the same as Away. Unknown
    /// states give an empty string, which then appears as an empty menu caption.
    /// </summary>
    internal static string GetDefaultPresenceStateMessage(UccXmppPresenceState xmppState)
    {
      switch (xmppState)
      {
        case UccXmppPresenceState.Available:
        case UccXmppPresenceState.Chat:
          return UccUtils.GetString("ChatStatusAvailable");
        case UccXmppPresenceState.Unavailable:
          return UccUtils.GetString("ChatStatusUnavailable");
        case UccXmppPresenceState.Away:
        case UccXmppPresenceState.ExtendedAway:
          return UccUtils.GetString("ChatStatusAway");
        case UccXmppPresenceState.DoNotDisturb:
          return UccUtils.GetString("ChatStatusDoNotDisturb");
        default:
          return "";
      }
    }

    /// <summary>
    /// Starts from the four built-in presets with empty messages, then appends custom presets from
    /// the XML file. A missing file leaves only the built-ins. A read or parse error is logged and
    /// also leaves only the built-ins, because deserialization finishes before any entry is added.
    /// </summary>
    private void LoadChatStateCollection()
    {
      m_chatStateCollection = new List<UccChatStatePreset>
      {
        new UccChatStatePreset(UccXmppPresenceState.Available, "", "", true),
        new UccChatStatePreset(UccXmppPresenceState.Away, "", "", true),
        new UccChatStatePreset(UccXmppPresenceState.DoNotDisturb, "", "", true),
        new UccChatStatePreset(UccXmppPresenceState.Unavailable, "", "", true)
      };
      var filename = Path.Combine(UccSettingsLoader.GetSettingsDirectory("App"), "customChatStatePresets.xml");
      if (!File.Exists(filename))
        return;
      try
      {
        var xmlSerializer = new XmlSerializer(typeof(UccChatStatePresetCollection));
        using (TextReader textReader = new StreamReader(filename, Encoding.UTF8))
        {
          var collection = (UccChatStatePresetCollection)xmlSerializer.Deserialize(textReader);
          if (collection?.Presets != null)
          {
            foreach (var preset in collection.Presets)
              m_chatStateCollection.Add(preset);
          }
        }
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }

    /// <summary>
    /// Writes only the non-default presets and overwrites the file as UTF-8. Errors are logged, and
    /// the in-memory list stays as it is.
    /// </summary>
    private void SaveChatStateCollection()
    {
      if (m_chatStateCollection == null)
        return;
      var temp = new UccChatStatePresetCollection {Presets = new List<UccChatStatePreset>()};
      foreach (var preset in m_chatStateCollection)
      {
        if (preset.IsDefault)
          continue;
        temp.Presets.Add(preset);
      }

      var filename = Path.Combine(UccSettingsLoader.GetSettingsDirectory("App"), "customChatStatePresets.xml");
      try
      {
        var xmlSerializer = new XmlSerializer(typeof(UccChatStatePresetCollection));
        using (TextWriter textWriter = new StreamWriter(filename, false, Encoding.UTF8))
          xmlSerializer.Serialize(textWriter, temp);
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }

    /// <summary>
    /// Composes the avatar image on a blank bitmap the size of the avatar box. The layers, in
    /// drawing order, are the avatar, the telephony icon, the chat bubble, the do-not-disturb icon
    /// and the redirection icon, so later layers cover earlier ones. It also records each layer's
    /// hit area and refreshes the message editor and the phone warning.
    /// </summary>
    internal void ShowOwnTelephonyAndChatState()
    {
      var sizePresenceBack = UccSkinManager.UpScaleSize(42, 42);
      var bigger = UccSkinManager.UpScaleSize(54, 54);
      var width = pictureBoxOwnAvatar.Width;
      var height = pictureBoxOwnAvatar.Height;

      // Avatar picture
      Bitmap avatarImage = null;
      try
      {
        if (m_avatarFromServer != null)
        {
          // The default portrait is used as an alpha mask, so the server avatar takes on its
          // outline. Without a UCI connection the result is turned greyscale.
          var avatarMask = UccSkinManager.RenderSvg("OwnPresence", "portrait_default.svg", sizePresenceBack);
          var avatarAdjusted = ImageUtils.AdjustSizeAndCenter(m_avatarFromServer, sizePresenceBack.Width, sizePresenceBack.Height);
          if (avatarAdjusted != null)
          {
            avatarImage = avatarMask == null ? avatarAdjusted : ImageUtils.AddAlphaChannelFromBitmap(avatarAdjusted, avatarMask);
            if ((!m_formMain.UciConnected) && (avatarImage != null))
              avatarImage = ImageUtils.GreyscaleBitmap(avatarImage);
          }
        }
      }
      catch (Exception) { }
      // Falls back to the default portrait when no server avatar is held or processing it gave no
      // image.
      if (avatarImage == null)
        avatarImage = UccSkinManager.RenderSvg("OwnPresence", "portrait_default.svg", sizePresenceBack);

      // Own telephony state
      var ownTelephonyState = UccSkinManager.RenderSvg("OwnPresence", GetOwnTelephonyStateBitmapName(), bigger);

      // Own chat state
      var ownChatState = GetChatStateBubbleWithOverlay(m_lastReceivedOwnPresenceState, m_lastReceivedOwnPresenceMessage, true, true);

      // Creating pictureBox with telephony state and chat state icons
      Image backgroundImage;
      // The blank canvas takes its pixel format from the first image available, checked in the
      // order telephony icon, chat bubble, avatar. It is null only if all three are missing.
      if (ownTelephonyState != null)
        backgroundImage = new Bitmap(width, height, ownTelephonyState.PixelFormat);
      else if (ownChatState != null)
        backgroundImage = new Bitmap(width, height, ownChatState.PixelFormat);
      else if (avatarImage != null)
        backgroundImage = new Bitmap(width, height, avatarImage.PixelFormat);
      else
        backgroundImage = null;

      var sizePresenceIcons = UccSkinManager.UpScaleSize(13, 14);
      Bitmap ownDoNotDisturb = null;
      if (m_doNotDisturb)
        ownDoNotDisturb = UccSkinManager.RenderSvg("BusyLampFields", "icon_dnd.svg", sizePresenceIcons);
      Bitmap ownRedirectAlways = null;
      if (m_redirectAlways)
        ownRedirectAlways = UccSkinManager.RenderSvg("BusyLampFields", "icon_redirect.svg", sizePresenceIcons);

      var offsetTelephonyStateIcon = UccSkinManager.UpScalePoint(0, 2);
      var offsetOwnChatState = UccSkinManager.UpScalePoint(37, 0);
      var offsetAvatar = UccSkinManager.UpScalePoint(6, 8);
      var offsetOwnDoNotDisturb = UccSkinManager.UpScalePoint(0, 4);
      var offsetOwnRedirectAlways = UccSkinManager.UpScalePoint(0, 39);
      var backgroundImagePoint = pictureBoxOwnAvatar.Location;
      // The do-not-disturb and redirection hit areas are a fixed scaled 16-pixel square, slightly
      // larger than their 13x14 icons.
      var dndSize = UccSkinManager.UpScale(16);

      if (backgroundImage != null)
      {
        if (avatarImage != null)
          backgroundImage = ImageUtils.AddOverlay(backgroundImage, avatarImage, offsetAvatar);

        if (ownTelephonyState != null)
        {
          backgroundImage = ImageUtils.AddOverlay(backgroundImage, ownTelephonyState, offsetTelephonyStateIcon);
          // Hit areas add the avatar box's location to the drawing offset. At a scale where
          // UpScalePoint returns its input, the box at (9,4) gives a telephony area starting at
          // (9,6), and the chat area at 37-1+9=45 and 0-1+4=3.
          m_telephonyStateStatusTooltipArea = new Rectangle(backgroundImagePoint.X + offsetTelephonyStateIcon.X , backgroundImagePoint.Y + offsetTelephonyStateIcon.Y, ownTelephonyState.Width, ownTelephonyState.Height);
        }
        if (ownChatState != null)
        {
          backgroundImage = ImageUtils.AddOverlay(backgroundImage, ownChatState, offsetOwnChatState);
          m_chatStateTooltipArea = new Rectangle(backgroundImagePoint.X + offsetOwnChatState.X - 1 , backgroundImagePoint.Y + offsetOwnChatState.Y - 1, ownChatState.Width, ownChatState.Height);
        }
        else
          m_chatStateTooltipArea = Rectangle.Empty;

        if (ownDoNotDisturb != null)
        {
          backgroundImage = ImageUtils.AddOverlay(backgroundImage, ownDoNotDisturb, offsetOwnDoNotDisturb);
          m_dndStateTooltipArea = new Rectangle(backgroundImagePoint.X + offsetOwnDoNotDisturb.X - 1 , backgroundImagePoint.Y + offsetOwnDoNotDisturb.Y - 1, dndSize, dndSize);
        }
        else
          m_dndStateTooltipArea = Rectangle.Empty;

        if (ownRedirectAlways != null)
        {
          backgroundImage = ImageUtils.AddOverlay(backgroundImage, ownRedirectAlways, offsetOwnRedirectAlways);
          m_redirectionsStateTooltipArea = new Rectangle(backgroundImagePoint.X + offsetOwnRedirectAlways.X - 1, backgroundImagePoint.Y + offsetOwnRedirectAlways.Y - 1, dndSize, dndSize);
        }
        else
          m_redirectionsStateTooltipArea = Rectangle.Empty;
      }
      pictureBoxOwnAvatar.BackgroundImage = backgroundImage;
      
      // Display last own chat state
      if (!string.IsNullOrEmpty(m_lastReceivedOwnPresenceMessage))
      {
        textEditOwnChatStateMessage.Text = m_lastReceivedOwnPresenceMessage;
        m_lastDisplayedOwnPresenceMessage = textEditOwnChatStateMessage.Text;
      }
      else
      {
        textEditOwnChatStateMessage.Text = GetDefaultPresenceStateMessage(m_lastReceivedOwnPresenceState);
        m_lastDisplayedOwnPresenceMessage = textEditOwnChatStateMessage.Text;
      }

      textEditOwnChatStateMessage.Enabled = true;
      dropDownButtonOwnChatState.EnableButton(true);
      ShowWarningWhenSoftPhoneIsPrimaryPhoneButSipDeviceIsNotRegistered();
    }

    /// <summary>
    /// Without a main form or a UCI connection, the phone status is shown as unavailable whatever
    /// the stored state. States not listed below also map to unavailable.
    /// </summary>
    private string GetOwnTelephonyStateBitmapName()
    {
      if (m_formMain == null || !m_formMain.UciConnected)
        return "phonestatus_unavailable.svg";

      switch (m_ownTelephonyState)
      {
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
    /// An empty hash clears the image. If the fetch throws, the exception is discarded and the
    /// previously held image stays.
    /// </summary>
    private void GetAvatarFromServer()
    {
      try
      {
        if (string.IsNullOrEmpty(m_ownAvatarHash))
          m_avatarFromServer = null;
        else
          m_avatarFromServer = m_serverConnection.PhoneClient.GetImageOfHash(m_ownAvatarHash);
      }
      catch (Exception) { }
    }

    /// <summary>
    /// Refreshes the warning, rebuilds the phone menu with one entry per id, and sets the label.
    /// For a soft phone id X, the menu caption is the friendly soft phone name followed by "(X)",
    /// while the label shows the friendly name alone. "SIP/default" gets its own friendly name, and
    /// any other id is shown as it is.
    /// </summary>
    public void UpdatePrimaryPhonePopUpMenu(string primaryPhone, List<string> phoneIds)
    {
      m_primaryPhone = primaryPhone;
      ShowWarningWhenSoftPhoneIsPrimaryPhoneButSipDeviceIsNotRegistered();
      try
      {
        ClearPopUpMenu(m_popupMenuPrimaryPhone);
        var softPhoneId = m_serverConnection.PhoneClient.SipDeviceNameWithPrefix;
        m_logger.Info("Primary phone: {0}, soft phone ID: {1}", primaryPhone, softPhoneId);
        foreach (var phoneId in phoneIds)
        {
          var caption = phoneId;
          if (phoneId == softPhoneId)
            caption = UccUtils.GetString("FriendlyNameSoftPhone") + " (" + phoneId +")";
          var item = new BarButtonItem(m_barManager, caption){Tag = phoneId};
          item.ItemClick += PrimaryPhonePopUp_MenuItemClick;
          m_popupMenuPrimaryPhone.AddItem(item);
        }

        if (!string.IsNullOrEmpty(m_primaryPhone) && m_primaryPhone == softPhoneId)
        {
          labelPrimaryPhone.Text = UccUtils.GetString("FriendlyNameSoftPhone");
        }
        else if (m_primaryPhone == "SIP/default")
        {
          labelPrimaryPhone.Text = UccUtils.GetString("FriendlyNameSipDefaultPhone");
        }
        else
          labelPrimaryPhone.Text = m_primaryPhone;

        // A new label text can widen the phone column, so the widget width is computed again.
        CalculateMinMaxWidth();
      }
      catch (Exception) { }
    }

    /// <summary>
    /// Decides between two warnings, checked in priority order. First, the soft phone is primary
    /// but not registered: not on a terminal server, UCI connected, and either the soft phone is
    /// off in the settings or SIP is not logged in. Second, UCI is connected and the soft phone is
    /// enabled but not licensed. Otherwise the normal tooltip is shown. ButtonActive switches to
    /// the icon with the warning overlay.
    /// </summary>
    private void ShowWarningWhenSoftPhoneIsPrimaryPhoneButSipDeviceIsNotRegistered()
    {
      var uciConnected = m_formMain?.UciConnected ?? false;
      if (m_serverConnection == null)
        return;
      var sipConnectionState = m_serverConnection.SipConnectionState;
      var useSoftPhone = Properties.Settings.Default.UseSoftPhone;
      var isSoftPhoneId = UccUtils.IsPhoneIdOfWindowsSoftphone(m_primaryPhone);
      var isSoftPhoneRegistered = m_serverConnection.PhoneClient.IsSoftPhoneRegistered;
      // The soft phone can only start on Windows when uc client is NOT running on terminal server.
      if (!m_serverConnection.IsRunningOnTerminalServer())
      {
        if (isSoftPhoneId && !isSoftPhoneRegistered)
        {
          // Show warning when soft phone is not registered
          if (uciConnected)
          {
            if (!useSoftPhone || (sipConnectionState != UccSipConnectionState.SipConnectionStateLoggedIn))
            {
              pictureBoxPhoneIcon.SetTooltipText(UccUtils.GetString("ErrorSoftPhoneIsPrimaryPhoneButNotRegistered"));
              pictureBoxPhoneIcon.ButtonActive = true;
              return;
            }
          }
        }
      }
      if (uciConnected && useSoftPhone && (!m_serverConnection.IsSoftPhoneLicensed))
      {
        pictureBoxPhoneIcon.SetTooltipText(UccUtils.GetString("UciWarningNoSoftPhoneAutoProvisioningPrivilege"));
        pictureBoxPhoneIcon.ButtonActive = true;
        return;
      }
      pictureBoxPhoneIcon.SetTooltipText(UccUtils.GetString("TooltipPrimaryPhone"));
      pictureBoxPhoneIcon.ButtonActive = false;
    }

    /// <summary>
    /// The label takes the item caption, but the soft phone gets its short friendly name instead of
    /// the caption with the id in parentheses. The selected id is stored and sent to the server.
    /// </summary>
    private void PrimaryPhonePopUp_MenuItemClick(object sender, ItemClickEventArgs e)
    {
      var item = (BarButtonItem)e.Item;
      if (item == null) return;
      var primaryPhone = (string)item.Tag;
      labelPrimaryPhone.Text = item.Caption;
      var softPhoneId = m_serverConnection.PhoneClient.SipDeviceNameWithPrefix;
      if (!string.IsNullOrEmpty(primaryPhone) && primaryPhone == softPhoneId)
        labelPrimaryPhone.Text = UccUtils.GetString("FriendlyNameSoftPhone");
      m_primaryPhone = primaryPhone;
      // Set primary phone
      m_serverConnection.PhoneClient.SetPrimaryPhoneId(primaryPhone);
    }

    /// <summary>
    /// UpScale runs first so the heights below are measured at the current DPI. The width is
    /// computed here only if it has never been computed. The chat and phone hit areas extend 50
    /// pixels past their icons so hovering over the start of the text also shows the tooltip.
    /// </summary>
    public void CalculateLayout()
    {
      UpScale();
      if (MaxWidthHorizontalLayout == 0)
        CalculateMinMaxWidth();
      m_settingsTooltipArea = new Rectangle(pictureBoxSettings.Location.X, pictureBoxSettings.Location.Y,
        pictureBoxSettings.Width, pictureBoxSettings.Height);
      m_configureOwnChatStateTooltipArea = new Rectangle(pictureBoxChatIcon.Location.X,
        pictureBoxChatIcon.Location.Y, pictureBoxChatIcon.Width + 50, pictureBoxChatIcon.Height);
      m_primaryPhoneTooltipArea = new Rectangle(pictureBoxPhoneIcon.Location.X, pictureBoxPhoneIcon.Location.Y,
        pictureBoxPhoneIcon.Width + 50, pictureBoxPhoneIcon.Height);

      labelPrimaryPhone.Margin = UccSkinManager.UpScalePadding(4, 2, 0, 0);

      var iconSize = UccSkinManager.UpScaleSize(16, 16);
      // Row heights at 100% scale: the name row is max(13, 18) = 18, and each lower row is
      // max(editor 18, icon 16) = 18, so the table is 18 + 2*18 = 54 high.
      var labelOwnNameHeight = Math.Max(labelControlOwnName.Height, UccSkinManager.UpScale(18));
      var labelPrimaryPhoneHeight = Math.Max(textEditOwnChatStateMessage.Height, iconSize.Height);
      tableLayoutPanel.Height = labelOwnNameHeight + 2 * labelPrimaryPhoneHeight;
      tableLayoutPanel.RowStyles[0].Height = labelOwnNameHeight;
      tableLayoutPanel.RowStyles[1].Height = tableLayoutPanel.RowStyles[2].Height = labelPrimaryPhoneHeight;
      textEditOwnChatStateMessage.Height = labelPrimaryPhoneHeight;
      labelPrimaryPhone.Height = labelPrimaryPhoneHeight;
    }

    /// <summary>
    /// The height comes from the quick access bar's shared widget height, and the avatar box is
    /// 62x56 scaled.
    /// </summary>
    public void UpScale()
    {
      Height = WidgetQuickAccessBar.QabWidgetHeight;
      pictureBoxOwnAvatar.Size = UccSkinManager.UpScaleSize(62, 56);
    }

    /// <summary>
    /// Sets the widget to the widest of its three rows. The chat row is measured with the widest of
    /// the four default state texts, not the current message. For example, with the table at X 77,
    /// the name at 0, a name 100 wide and a third column 22 wide, the name row needs 77+0+100+22+8
    /// = 207. The result becomes the minimum and current width, and the table fills what is left.
    /// </summary>
    public void CalculateMinMaxWidth()
    {
      var bestWidthOwnName = BestWidthLabel(labelControlOwnName);
      var bestWidthPrimaryPhone = BestWidthLabel(labelPrimaryPhone);
      var bestWidthChatState = 0;
      var chatStates = new List<string>();
      chatStates.Add(UccUtils.GetString("ChatStatusAvailable"));
      chatStates.Add(UccUtils.GetString("ChatStatusAway"));
      chatStates.Add(UccUtils.GetString("ChatStatusDoNotDisturb"));
      chatStates.Add(UccUtils.GetString("ChatStatusUnavailable"));
      foreach (var chatState in chatStates)
        bestWidthChatState = Math.Max(bestWidthChatState, BestWidthTextEdit(textEditOwnChatStateMessage, chatState));
      var columnWidths = tableLayoutPanel.GetColumnWidths();
      var firstColumn = tableLayoutPanel.Location.X + labelControlOwnName.Location.X + bestWidthOwnName + columnWidths[2] + 8;
      var secondColumn = tableLayoutPanel.Location.X + labelPrimaryPhone.Location.X + bestWidthPrimaryPhone + columnWidths[2] + 16;
      var thirdColumn = tableLayoutPanel.Location.X + textEditOwnChatStateMessage.Location.X + bestWidthChatState + columnWidths[2] + 16;
      var maxWidth = Math.Max(firstColumn, thirdColumn);
      maxWidth = Math.Max(maxWidth, secondColumn);
      MaxWidthHorizontalLayout = maxWidth;
      MinimumSize = new Size(maxWidth, Size.Height);
      Width = maxWidth;
      tableLayoutPanel.Width = Width - tableLayoutPanel.Left;
    }

    /// <summary>
    /// Zero until CalculateMinMaxWidth first runs, which is how CalculateLayout tells whether a
    /// measurement is still needed.
    /// </summary>
    public int MaxWidthHorizontalLayout { get; private set; }

    public WidgetTypes WidgetType => WidgetTypes.WidgetOwnPresence;

    /// <summary>
    /// Measures the text with the shared graphics from GraphicsInfo, rounding up. The finally block
    /// releases the graphics to pair with AddGraphics even on failure, in which case the label's
    /// current width is returned.
    /// </summary>
    private static int BestWidthLabel(LabelControl label)
    {
      var width = label.Width;
      try
      {
        width = (int)Math.Ceiling(GraphicsInfo.Default.AddGraphics(null).MeasureString(label.Text, label.Appearance.Font).Width);
      }
      catch (Exception exception)
      {
        m_logger.ErrorException("", exception);
      }
      finally
      {
        GraphicsInfo.Default.ReleaseGraphics();
      }
      return width;
    }

    /// <summary>
    /// Works the same way as BestWidthLabel, but measures any given text in the editor's font
    /// rather than the editor's own text.
    /// </summary>
    private static int BestWidthTextEdit(TextEdit textEdit, string textToMeasure)
    {
      var width = textEdit.Width;
      try
      {
        width = (int)Math.Ceiling(GraphicsInfo.Default.AddGraphics(null).MeasureString(textToMeasure, textEdit.Font).Width);
      }
      catch (Exception exception)
      {
        m_logger.ErrorException("", exception);
      }
      finally
      {
        GraphicsInfo.Default.ReleaseGraphics();
      }
      return width;
    }

    /// <summary>
    /// The widget interface requires these, but this widget has no panel icon or title.
    /// </summary>
    public Image GetPanelIcon()
    {
      return null;
    }

    public string GetPanelTitle()
    {
      return "";
    }

    #region Buttons

    /// <summary>
    /// Opens the settings only for a left mouse click, and only when a main form is set.
    /// </summary>
    private void PictureBoxSettings_PictBoxButtonClicked(object sender, EventArgs e)
    {
      if (m_formMain == null)
        return;
      if (!(e is MouseEventArgs mouseEvent))
        return;
      if (mouseEvent.Button != MouseButtons.Left)
        return;
      m_formMain.OnSettingsClick();
    }

    #endregion

    #region Event Handlers

    public void OnUccEvent(UccEventBase uccEvent)
    {
    }

    #endregion

    #region Mouse methods 

    /// <summary>
    /// Return which Chat State, Dnd, Redirections or Telephony State Status tooltip the mouse is on
    /// </summary>
    /// <returns>The tooltip where the mouse is on</returns>
    private OwnPresenceCurrentPopUp GetMouseOverElement()
    {
      // Converts the cursor's screen position to client coordinates and tests the areas in a fixed
      // order, so the first match wins where areas overlap. Unscaled, the do-not-disturb area
      // starting at (8,7) lies inside the telephony area starting at (9,6), and it wins because it
      // is checked first.
      var mousePos = Cursor.Position;
      var background = PointToScreen(new Point(0, 0));
      var mousePosRelativeToBackground = new Point(mousePos.X - background.X, mousePos.Y - background.Y);
      if (m_chatStateTooltipArea.Contains(mousePosRelativeToBackground))
        return OwnPresenceCurrentPopUp.TooltipChatPresenceState;
      if (m_dndStateTooltipArea.Contains(mousePosRelativeToBackground))
        return OwnPresenceCurrentPopUp.TooltipDnd;
      if (m_redirectionsStateTooltipArea.Contains(mousePosRelativeToBackground))
        return OwnPresenceCurrentPopUp.PopUpRedirections;
      if (m_telephonyStateStatusTooltipArea.Contains(mousePosRelativeToBackground))
        return OwnPresenceCurrentPopUp.TooltipPhoneState;
      if (m_settingsTooltipArea.Contains(mousePosRelativeToBackground))
        return OwnPresenceCurrentPopUp.TooltipSettings;
      if (m_configureOwnChatStateTooltipArea.Contains(mousePosRelativeToBackground))
        return OwnPresenceCurrentPopUp.TooltipConfigureChatState;
      if (m_primaryPhoneTooltipArea.Contains(mousePosRelativeToBackground))
        return OwnPresenceCurrentPopUp.TooltipPrimaryPhone;

      return OwnPresenceCurrentPopUp.None;
    }

    /// <summary>
    /// Fills the tooltip for the element, skips empty text, and applies the skin's colours and font
    /// both to this hint and to the controller defaults.
    /// </summary>
    private void ShowTooltip(OwnPresenceCurrentPopUp element)
    {
      if (IsDisposed)
        return;
      var args = new ToolTipControllerShowEventArgs
      {
        ToolTipLocation = ToolTipLocation.RightTop, SelectedControl = pictureBoxOwnAvatar,
        ToolTipType = ToolTipType.Standard, ToolTipStyle = ToolTipStyle.WindowsXP, AutoHide = false, Rounded = false
      };
      switch (element)
      {
        case OwnPresenceCurrentPopUp.TooltipChatPresenceState:
          // With a message, the state text becomes the title and the message the body. Without a
          // message, the state text alone is the body.
          if (!string.IsNullOrEmpty(m_lastReceivedOwnPresenceMessage))
          {
            args.Title = UccUtils.GetXmppStateTooltip(m_lastReceivedOwnPresenceState);
            args.ToolTip = m_lastReceivedOwnPresenceMessage;
          }
          else
            args.ToolTip = UccUtils.GetXmppStateTooltip(m_lastReceivedOwnPresenceState);
          args.ObjectBounds = RectangleToScreen(m_chatStateTooltipArea);
          break;
        case OwnPresenceCurrentPopUp.TooltipDnd:
          args.ToolTip = UccUtils.GetString("TooltipBlfPhoneDoNotDisturb");
          args.ObjectBounds = RectangleToScreen(m_dndStateTooltipArea);
          break;
        case OwnPresenceCurrentPopUp.TooltipSettings:
          args.ToolTip = UccUtils.GetString("TooltipSettings");
          args.ObjectBounds = RectangleToScreen(m_settingsTooltipArea);
          break;
        case OwnPresenceCurrentPopUp.TooltipPrimaryPhone:
          // Uses the phone icon's current tooltip, so a soft phone or licence warning set on the
          // icon appears here too.
          args.ToolTip = pictureBoxPhoneIcon.TooltipText;
          if (string.IsNullOrEmpty(args.ToolTip))
            args.ToolTip = UccUtils.GetString("TooltipPrimaryPhone");
          args.ObjectBounds = RectangleToScreen(m_primaryPhoneTooltipArea);
          break;
        case OwnPresenceCurrentPopUp.TooltipConfigureChatState:
          args.ToolTip = UccUtils.GetString("TooltipConfigureChatState");
          args.ObjectBounds = RectangleToScreen(m_configureOwnChatStateTooltipArea);
          break;
        case OwnPresenceCurrentPopUp.TooltipPhoneState:
          args.ToolTip = m_connectionStatusMessage;
          args.ObjectBounds = RectangleToScreen(m_telephonyStateStatusTooltipArea);
          break;
      }

      // Display of tooltip.
      if (string.IsNullOrEmpty(args.ToolTip))
        return;
      args.Appearance.BackColor = m_formatTooltip.BackColor;
      args.Appearance.ForeColor = m_formatTooltip.ForeColor;
      args.Appearance.BorderColor = m_formatTooltip.BorderColor;
      var tooltipFont = new Font(m_formatTooltip.Font, m_formatTooltip.FontSize, m_formatTooltip.FontUnit);
      args.Appearance.Font = tooltipFont;
      args.AppearanceTitle.Font = tooltipFont;
      args.AppearanceTitle.ForeColor = m_formatTooltip.ForeColor;
      defaultToolTipController.DefaultController.ToolTipStyle = ToolTipStyle.WindowsXP;
      defaultToolTipController.DefaultController.Appearance.BackColor = m_formatTooltip.BackColor;
      defaultToolTipController.DefaultController.Appearance.ForeColor = m_formatTooltip.ForeColor;
      defaultToolTipController.DefaultController.Appearance.BorderColor = m_formatTooltip.BorderColor;
      defaultToolTipController.DefaultController.Appearance.Options.UseBackColor = true;
      defaultToolTipController.DefaultController.Appearance.Font = tooltipFont;
      defaultToolTipController.DefaultController.AppearanceTitle.Font = tooltipFont;
      defaultToolTipController.DefaultController.AppearanceTitle.ForeColor = m_formatTooltip.ForeColor;
      defaultToolTipController.DefaultController.ShowHint(args);
    }

    private void ShowRedirectionsPopUp(List<UccRedirectSetting> redirections)
    {
      // Opens 10 pixels to the right of the redirection area's top-right corner, converted to
      // screen coordinates because the pop-up is a separate form.
      var redirectionsPopUpPos = new Point(m_redirectionsStateTooltipArea.Right + 10, m_redirectionsStateTooltipArea.Top);
      var screenPos = PointToScreen(redirectionsPopUpPos);
      m_tooltipEx.InfoBackgroundColor = m_formatInfoPopUp.BackColor;
      m_tooltipEx.FrameColor = m_formatInfoPopUp.BorderColor;
      m_tooltipEx.InfoTextColor = m_formatInfoPopUp.ForeColor;
      m_tooltipEx.Title = UccUtils.GetString("TooltipBlfTitleRedirections");
      m_tooltipEx.AddRedirectionInfos(redirections);
      m_tooltipEx.StartPosition = FormStartPosition.Manual;
      m_tooltipEx.ShowTooltip(FindForm(), screenPos);
    }

    /// <summary>
    /// Called by the timer after the delay. Redirections are absent here because OnMouseMove shows
    /// them at once.
    /// </summary>
    private void TriggerAsyncPopUp()
    {
      switch (m_mouseOverElement)
      {
        case OwnPresenceCurrentPopUp.TooltipChatPresenceState:
        case OwnPresenceCurrentPopUp.TooltipDnd:
        case OwnPresenceCurrentPopUp.TooltipPhoneState:
        case OwnPresenceCurrentPopUp.TooltipSettings:
        case OwnPresenceCurrentPopUp.TooltipConfigureChatState:
        case OwnPresenceCurrentPopUp.TooltipPrimaryPhone:
          ShowTooltip(m_mouseOverElement);
          break;
      }
    }

    private void OnMouseEnter(object sender, EventArgs e)
    {
      HidePopUps();
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
      var mouseOverElement = GetMouseOverElement();
      // On an element change, everything shown is hidden first. The redirection list then opens
      // immediately, and only when redirect-always is on with a non-empty list. Tooltips wait for
      // the timer.
      if (mouseOverElement == m_mouseOverElement)
        return;
      HidePopUps();
      m_mouseOverElement = mouseOverElement;
      switch (mouseOverElement)
      {
        case OwnPresenceCurrentPopUp.PopUpRedirections:
          if (m_redirectAlways && m_redirections != null && m_redirections.Count > 0)
            ShowRedirectionsPopUp(m_redirections);
          break;
        case OwnPresenceCurrentPopUp.TooltipPhoneState:
        case OwnPresenceCurrentPopUp.TooltipChatPresenceState:
        case OwnPresenceCurrentPopUp.TooltipDnd:
        case OwnPresenceCurrentPopUp.TooltipSettings:
        case OwnPresenceCurrentPopUp.TooltipConfigureChatState:
        case OwnPresenceCurrentPopUp.TooltipPrimaryPhone:
          timerDelayPopUp.Start();
          break;
      }
    }

    private void OnMouseLeave(object sender, EventArgs e)
    {
      HidePopUps();
    }

    /// <summary>
    /// Resetting the element to None makes the next mouse move evaluate the position afresh, even
    /// over the same element.
    /// </summary>
    private void HidePopUps()
    {
      timerDelayPopUp.Stop();
      defaultToolTipController.DefaultController.HideHint();
      m_tooltipEx.Hide();
      m_mouseOverElement = OwnPresenceCurrentPopUp.None;
    }

    /// <summary>
    /// The timer is stopped on its first tick, so each start produces one tooltip. The disposed
    /// check keeps a late tick from touching a disposed control.
    /// </summary>
    private void TimerDelayPopUp_Tick(object sender, EventArgs e)
    {
      timerDelayPopUp.Stop();
      if (IsDisposed)
        return;
      TriggerAsyncPopUp();
    }

    /// <summary>
    /// Builds a new menu on every right click, with login and logout entries wired to the main
    /// form's handlers.
    /// </summary>
    private void ShowContextMenu(Point clickPoint)
    {
      HidePopUps();
      m_logger.Trace("");
      PopupMenu popMenu = new PopUpMenuEx(m_barManager, true);

      // user can change state to available
      var mnuLogin = new BarButtonItem(m_barManager, UccUtils.GetString("MenuOwnPresenceWidgetLogin"));
      mnuLogin.ItemClick += m_formMain.barButtonItemLogin_ItemClick;
      popMenu.AddItem(mnuLogin);

      // or to away
      var mnuLogout = new BarButtonItem(m_barManager, UccUtils.GetString("MenuOwnPresenceWidgetLogout"));
      mnuLogout.ItemClick += m_formMain.barButtonItemLogout_ItemClick;
      popMenu.AddItem(mnuLogout);
      popMenu.ShowPopup(m_barManager, PointToScreen(clickPoint));
    }

    /// <summary>
    /// Makes a child-relative point relative to this control by adding the child's location. A
    /// click at (5,5) in the avatar box at (9,4) becomes (14,9).
    /// </summary>
    private Point GetClickPoint(object sender, Point mouseEventPoint)
    {
      var res = mouseEventPoint;
      var eControl = (Control)sender;
      if (!ReferenceEquals(eControl, this))
        res.Offset(eControl.Location);
      return res;
    }

    /// <summary>
    /// Only the right button opens the context menu, at the click position.
    /// </summary>
    private void PictureBoxOwnAvatar_MouseClick(object sender, MouseEventArgs eClickArgs)
    {
      if (eClickArgs.Button != MouseButtons.Right)
        return;
      var point = GetClickPoint(sender, eClickArgs.Location);
      ShowContextMenu(point);
    }

    #endregion // Mouse methods 

    #region Component Designer generated code

    private IContainer components;
    private MyDoubleBufferedPictureBox pictureBoxOwnAvatar;
    private LabelControl labelPrimaryPhone;
    private DefaultToolTipController defaultToolTipController;
    /// <summary>
    /// Delays tooltips; its 1000 ms interval is set in InitializeComponent.
    /// </summary>
    private Timer timerDelayPopUp;
    private MyDoubleBufferedTableLayoutPanel tableLayoutPanel;
    private PictBoxButton pictureBoxChatIcon;
    private PictBoxButton pictureBoxPhoneIcon;
    private PictBoxButton pictureBoxSettings;
    private PictBoxButton dropDownButtonOwnChatState;
    private PictBoxButton dropDownButtonPrimaryPhone;
    private TextEdit textEditOwnChatStateMessage;
    private LabelControl labelControlOwnName;

    /// <summary>
    /// The components container holds the tooltip controller and the timer, so disposing it
    /// releases both.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Places the avatar box on the left and a 3x3 table beside it. Row 0 holds the name, spanning
    /// two columns, and the settings icon. Row 1 holds the chat icon, the message editor and its
    /// drop-down. Row 2 holds the phone icon, the phone label and its drop-down. The editor's Leave
    /// event and the timer's Tick are wired here.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      pictureBoxOwnAvatar = new MyDoubleBufferedPictureBox();
      labelPrimaryPhone = new LabelControl();
      defaultToolTipController = new DefaultToolTipController(components);
      tableLayoutPanel = new MyDoubleBufferedTableLayoutPanel();
      pictureBoxChatIcon = new PictBoxButton();
      pictureBoxPhoneIcon = new PictBoxButton();
      pictureBoxSettings = new PictBoxButton();
      dropDownButtonOwnChatState = new PictBoxButton();
      dropDownButtonPrimaryPhone = new PictBoxButton();
      textEditOwnChatStateMessage = new TextEdit();
      labelControlOwnName = new LabelControl();
      timerDelayPopUp = new Timer(components);
      ((ISupportInitialize)pictureBoxOwnAvatar).BeginInit();
      tableLayoutPanel.SuspendLayout();
      ((ISupportInitialize)pictureBoxChatIcon).BeginInit();
      ((ISupportInitialize)pictureBoxPhoneIcon).BeginInit();
      ((ISupportInitialize)pictureBoxSettings).BeginInit();
      ((ISupportInitialize)dropDownButtonOwnChatState).BeginInit();
      ((ISupportInitialize)dropDownButtonPrimaryPhone).BeginInit();
      ((ISupportInitialize)textEditOwnChatStateMessage.Properties).BeginInit();
      SuspendLayout();
      // pictureBoxOwnAvatar
      defaultToolTipController.SetAllowHtmlText(pictureBoxOwnAvatar, DefaultBoolean.Default);
      pictureBoxOwnAvatar.BackgroundImageLayout = ImageLayout.None;
      pictureBoxOwnAvatar.Location = new Point(9, 4);
      pictureBoxOwnAvatar.Name = "pictureBoxOwnAvatar";
      pictureBoxOwnAvatar.Size = new Size(62, 56);
      pictureBoxOwnAvatar.SizeMode = PictureBoxSizeMode.Zoom;
      pictureBoxOwnAvatar.TabIndex = 0;
      pictureBoxOwnAvatar.TabStop = false;
      // labelPrimaryPhone
      labelPrimaryPhone.Appearance.Options.UseTextOptions = true;
      labelPrimaryPhone.Appearance.TextOptions.Trimming = Trimming.EllipsisCharacter;
      labelPrimaryPhone.Appearance.TextOptions.VAlignment = VertAlignment.Bottom;
      labelPrimaryPhone.BorderStyle = BorderStyles.NoBorder;
      labelPrimaryPhone.Location = new Point(26, 40);
      labelPrimaryPhone.Margin = new Padding(4, 0, 0, 0);
      labelPrimaryPhone.Name = "labelPrimaryPhone";
      labelPrimaryPhone.Size = new Size(0, 13);
      labelPrimaryPhone.TabIndex = 4;
      labelPrimaryPhone.UseMnemonic = false;
      // tableLayoutPanel
      defaultToolTipController.SetAllowHtmlText(tableLayoutPanel, DefaultBoolean.Default);
      tableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tableLayoutPanel.ColumnCount = 3;
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 22F));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 22F));
      tableLayoutPanel.Controls.Add(labelPrimaryPhone, 1, 2);
      tableLayoutPanel.Controls.Add(pictureBoxChatIcon, 0, 1);
      tableLayoutPanel.Controls.Add(pictureBoxPhoneIcon, 0, 2);
      tableLayoutPanel.Controls.Add(pictureBoxSettings, 2, 0);
      tableLayoutPanel.Controls.Add(dropDownButtonOwnChatState, 2, 1);
      tableLayoutPanel.Controls.Add(dropDownButtonPrimaryPhone, 2, 2);
      tableLayoutPanel.Controls.Add(textEditOwnChatStateMessage, 1, 1);
      tableLayoutPanel.Controls.Add(labelControlOwnName, 0, 0);
      tableLayoutPanel.Location = new Point(77, 7);
      tableLayoutPanel.Name = "tableLayoutPanel";
      tableLayoutPanel.RowCount = 3;
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
      tableLayoutPanel.Size = new Size(185, 53);
      tableLayoutPanel.TabIndex = 10;
      // pictureBoxChatIcon
      defaultToolTipController.SetAllowHtmlText(pictureBoxChatIcon, DefaultBoolean.Default);
      pictureBoxChatIcon.Location = new Point(0, 22);
      pictureBoxChatIcon.Margin = new Padding(0, 2, 0, 0);
      pictureBoxChatIcon.Name = "pictureBoxChatIcon";
      pictureBoxChatIcon.Size = new Size(16, 16);
      pictureBoxChatIcon.TabIndex = 0;
      pictureBoxChatIcon.TabStop = false;
      pictureBoxChatIcon.Anchor = AnchorStyles.None;
      // pictureBoxPhoneIcon
      defaultToolTipController.SetAllowHtmlText(pictureBoxPhoneIcon, DefaultBoolean.Default);
      pictureBoxPhoneIcon.Location = new Point(0, 40);
      pictureBoxPhoneIcon.Margin = new Padding(0);
      pictureBoxPhoneIcon.Name = "pictureBoxPhoneIcon";
      pictureBoxPhoneIcon.Size = new Size(16, 16);
      pictureBoxPhoneIcon.TabIndex = 1;
      pictureBoxPhoneIcon.TabStop = false;
      pictureBoxPhoneIcon.Anchor = AnchorStyles.None;
      // pictureBoxSettings
      defaultToolTipController.SetAllowHtmlText(pictureBoxSettings, DefaultBoolean.Default);
      pictureBoxSettings.Location = new Point(163, 2);
      pictureBoxSettings.Margin = new Padding(0, 2, 0, 0);
      pictureBoxSettings.Name = "pictureBoxSettings";
      pictureBoxSettings.Size = new Size(16, 16);
      pictureBoxSettings.TabIndex = 2;
      pictureBoxSettings.TabStop = false;
      // dropDownButtonOwnChatState
      defaultToolTipController.SetAllowHtmlText(dropDownButtonOwnChatState, DefaultBoolean.Default);
      dropDownButtonOwnChatState.Location = new Point(163, 20);
      dropDownButtonOwnChatState.Margin = new Padding(0);
      dropDownButtonOwnChatState.Name = "dropDownButtonOwnChatState";
      dropDownButtonOwnChatState.Size = new Size(16, 16);
      dropDownButtonOwnChatState.TabIndex = 3;
      dropDownButtonOwnChatState.TabStop = false;
      // dropDownButtonPrimaryPhone
      defaultToolTipController.SetAllowHtmlText(dropDownButtonPrimaryPhone, DefaultBoolean.Default);
      dropDownButtonPrimaryPhone.Location = new Point(163, 40);
      dropDownButtonPrimaryPhone.Margin = new Padding(0);
      dropDownButtonPrimaryPhone.Name = "dropDownButtonPrimaryPhone";
      dropDownButtonPrimaryPhone.Size = new Size(16, 16);
      dropDownButtonPrimaryPhone.TabIndex = 4;
      dropDownButtonPrimaryPhone.TabStop = false;
      // textEditOwnChatStateMessage
      textEditOwnChatStateMessage.Location = new Point(22, 20);
      textEditOwnChatStateMessage.Margin = new Padding(0);
      textEditOwnChatStateMessage.Name = "textEditOwnChatStateMessage";
      textEditOwnChatStateMessage.Properties.BorderStyle = BorderStyles.NoBorder;
      textEditOwnChatStateMessage.Size = new Size(138, 18);
      textEditOwnChatStateMessage.TabIndex = 5;
      textEditOwnChatStateMessage.EnterMoveNextControl = true;
      textEditOwnChatStateMessage.Leave += TextEditOwnChatStateMessage_Leave;
      // labelControlOwnName
      labelControlOwnName.Appearance.Options.UseTextOptions = true;
      labelControlOwnName.Appearance.TextOptions.Trimming = Trimming.EllipsisCharacter;
      tableLayoutPanel.SetColumnSpan(labelControlOwnName, 2);
      labelControlOwnName.Location = new Point(0, 0);
      labelControlOwnName.Margin = new Padding(0);
      labelControlOwnName.Name = "labelControlOwnName";
      labelControlOwnName.Size = new Size(0, 13);
      labelControlOwnName.TabIndex = 6;
      labelControlOwnName.UseMnemonic = false;
      // timerDelayPopUp
      timerDelayPopUp.Interval = 1000;
      timerDelayPopUp.Tick += TimerDelayPopUp_Tick;
      // WidgetOwnPresence
      defaultToolTipController.SetAllowHtmlText(this, DefaultBoolean.Default);
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(pictureBoxOwnAvatar);
      Controls.Add(tableLayoutPanel);
      MinimumSize = new Size(160, 67);
      Name = "WidgetOwnPresence";
      DoubleBuffered = true;
      Size = new Size(268, 67);
      Load += WidgetOwnPresence_Load;
      ((ISupportInitialize)pictureBoxOwnAvatar).EndInit();
      tableLayoutPanel.ResumeLayout(false);
      tableLayoutPanel.PerformLayout();
      ((ISupportInitialize)pictureBoxChatIcon).EndInit();
      ((ISupportInitialize)pictureBoxPhoneIcon).EndInit();
      ((ISupportInitialize)pictureBoxSettings).EndInit();
      ((ISupportInitialize)dropDownButtonOwnChatState).EndInit();
      ((ISupportInitialize)dropDownButtonPrimaryPhone).EndInit();
      ((ISupportInitialize)textEditOwnChatStateMessage.Properties).EndInit();
      ResumeLayout(false);
    }

    #endregion
  }

}
