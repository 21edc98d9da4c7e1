/*
 * Holds editable copies of an application settings object for the expert-mode grid. AddProperties
 * turns each visible setting into an ExpertModeConfigItem, assigns it a category, optionally gives
 * it a list of choices, and indexes it by name. Typed properties and the string indexer read and
 * write those copies by setting name, and every item change is raised again here as
 * PropertyChanged with the setting's name. Nothing reaches the real settings until
 * WriteSettingsToProperties copies back the dirty items. ResetToDefaults changes only the copies
 * and skips the preserved names. The hidden, preserved and category tables are static and are
 * filled by the first instance created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using NLog;
using UccAPI;

namespace UcClient
{
  public class ExpertModeConfigItems : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// These static sets and the dictionary are shared by all instances and are filled only while
    /// empty.
    /// </summary>
    private static readonly HashSet<string> m_hiddenPropertyNames = new HashSet<string>();
    private static readonly HashSet<string> m_preservedPropertyNames = new HashSet<string>();
    private static readonly Dictionary<string, string> m_propertyCategoryDictionary = new Dictionary<string, string>();

    /// <summary>
    /// Each category key also forms a localization key, for example ExpertModeCategory_Chat, which
    /// the item uses for its category text.
    /// </summary>
    internal static string CategoryConnection = "Connection";
    internal static string CategoryTelephony = "Telephony";
    internal static string CategoryPresence = "Presence";
    internal static string CategoryChat = "Chat";
    internal static string CategoryLogging = "Logging";
    internal static string CategoryRinging = "Ringing";
    internal static string CategoryVoice = "Voice";
    internal static string CategoryAutoUpdate = "AutoUpdate";
    internal static string CategoryFax = "Fax";
    internal static string CategoryCallmanager = "Callmanager";
    internal static string CategoryVideo = "Video";
    internal static string CategoryView = "View";

    /// <summary>
    /// The grid rows, in the order the settings were added.
    /// </summary>
    internal SortableBindingList<ExpertModeConfigItem> ConfigItems { get; } = new SortableBindingList<ExpertModeConfigItem>();

    /// <summary>
    /// The same items keyed by setting name, used by the indexer and therefore by every typed
    /// property.
    /// </summary>
    private readonly Dictionary<string, ExpertModeConfigItem> m_configItemDictionary = new Dictionary<string, ExpertModeConfigItem>();


    internal ExpertModeConfigItems()
    {
      try
      {
        // Each table fills only when empty, so later instances reuse the tables already built. A
        // failure is logged, and the instance keeps whatever tables were completed.
        InitializeHiddenPropertyNames(); IntializePreservedPropertyNames(); InitializePropertyCategoryDictionary();
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }


    /// <summary>
    /// The caller's extra hidden names are checked first, then the fixed hidden rules. Each setting
    /// is added under its own try, so one failure drops only that setting. A null
    /// additionalHiddenProperties throws on the first setting, and the outer catch then ends the
    /// whole run. Calling this twice adds a second row per name, while the name index keeps only
    /// the later item.
    /// </summary>
    internal void AddProperties(ApplicationSettingsBase settings, HashSet<string> additionalHiddenProperties)
    {
      try
      {
        foreach (SettingsPropertyValue settingsPropertyValue in settings.PropertyValues)
        {
          if (additionalHiddenProperties.Contains(settingsPropertyValue.Name))
            continue;
          if (IsHiddenProperty(settingsPropertyValue.Name))
            continue;

          try
          {
            AddProperty(settingsPropertyValue);
          }
          catch (Exception ex)
          {
            m_logger.ErrorException("Add property " + settingsPropertyValue.Name, ex);
          }
        }
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }


    private static bool IsHiddenProperty(string propertyName)
    {
      // A name is hidden if it starts with ColumnWidth (for example ColumnWidthCallList) or
      // exactly matches an entry in the table; both checks are case-sensitive.
      if (propertyName.StartsWith("ColumnWidth"))
        return true;

      return m_hiddenPropertyNames.Contains(propertyName);
    }


    private static void InitializeHiddenPropertyNames()
    {
      // The set is static, so this guard makes the fill run only once per process.
      if (m_hiddenPropertyNames.Count != 0)
        return;

      m_hiddenPropertyNames.Add("CallListGroupFilter");
      m_hiddenPropertyNames.Add("CallListTabIndex");
      m_hiddenPropertyNames.Add("CallListTimeFilterIndex");
      m_hiddenPropertyNames.Add("DialClipboardHotkey");
      m_hiddenPropertyNames.Add("DialClipboardModifieres");
      m_hiddenPropertyNames.Add("DialHokey");
      m_hiddenPropertyNames.Add("DialHotkeyModifiers");
      m_hiddenPropertyNames.Add("FaxListGroupFilter");
      m_hiddenPropertyNames.Add("FaxListTabIndex");
      m_hiddenPropertyNames.Add("FaxListTimeFilter");
      m_hiddenPropertyNames.Add("LastBasicEditionWarningHostAddress");
      m_hiddenPropertyNames.Add("LastOwnChatState");
      m_hiddenPropertyNames.Add("LastOwnChatStateMessage");
      m_hiddenPropertyNames.Add("Location");
      m_hiddenPropertyNames.Add("RedirectionsListTabIndex");
      m_hiddenPropertyNames.Add("Size");
      m_hiddenPropertyNames.Add("SizeDpi");
      m_hiddenPropertyNames.Add("ExpertModeSize");
      m_hiddenPropertyNames.Add("ExpertModeLocation");
      m_hiddenPropertyNames.Add("StartFullscreen");
      m_hiddenPropertyNames.Add("UpgradeSettingsRequired");
      m_hiddenPropertyNames.Add("VoicemailListMailboxFilter");
      m_hiddenPropertyNames.Add("VoicemailListTabIndex");
      m_hiddenPropertyNames.Add("VoicemailListTimeFilter");
      m_hiddenPropertyNames.Add("Password");
      m_hiddenPropertyNames.Add("ProtectedPassword");
      m_hiddenPropertyNames.Add("AutoUpdateLastCheckTimestamp");
      m_hiddenPropertyNames.Add("SoundFileRinging");
      m_hiddenPropertyNames.Add("NeonStagingStartMeeting");
      m_hiddenPropertyNames.Add("NeonStagingJoinMeeting");
      m_hiddenPropertyNames.Add("WhatsNewShownVersion");
    }


    /// <summary>
    /// ResetToDefaults skips these names. Password and ProtectedPassword are also in the hidden
    /// set, so they are never in ConfigItems in the first place.
    /// </summary>
    private static void IntializePreservedPropertyNames()
    {
      if (m_preservedPropertyNames.Count != 0)
        return;

      m_preservedPropertyNames.Add("NetworkHost");
      m_preservedPropertyNames.Add("LoginID");
      m_preservedPropertyNames.Add("Password");
      m_preservedPropertyNames.Add("ProtectedPassword");
      m_preservedPropertyNames.Add("SavePassword");
    }


    private static bool IsPreservedProperty(string propertyName)
    {
      return m_preservedPropertyNames.Contains(propertyName);
    }


    /// <summary>
    /// Maps setting names to category keys. A name that is missing here gets a null category when
    /// its item is built. Like the other tables, this one is filled only once per process.
    /// </summary>
    private static void InitializePropertyCategoryDictionary()
    {
      if (m_propertyCategoryDictionary.Count != 0)
        return;

      m_propertyCategoryDictionary["AreaCode"] = CategoryTelephony;
      m_propertyCategoryDictionary["AutoPresenceAwayMessage"] = CategoryPresence;
      m_propertyCategoryDictionary["AutoPresenceOfflineMessage"] = CategoryPresence;
      m_propertyCategoryDictionary["AutoPresenceAppointmentMessage"] = CategoryPresence;
      m_propertyCategoryDictionary["AutoPresenceAwayOnIdle"] = CategoryPresence;
      m_propertyCategoryDictionary["AutoPresenceAwayOnLock"] = CategoryPresence;
      m_propertyCategoryDictionary["AutoPresenceAwayOnOfficeCalendarBusy"] = CategoryPresence;
      m_propertyCategoryDictionary["AutoPresenceAwayOnScreensaver"] = CategoryPresence;
      m_propertyCategoryDictionary["AutoUpdateEnabled"] = CategoryAutoUpdate;
      m_propertyCategoryDictionary["AutoUpdateIgnoreTillVersion"] = CategoryAutoUpdate;
      m_propertyCategoryDictionary["ChatPresencePriority"] = CategoryPresence;
      m_propertyCategoryDictionary["CheckIfUccClientIsDefaultImApp"] = CategoryPresence;
      m_propertyCategoryDictionary["FaxCommitRequired"] = CategoryFax;
      m_propertyCategoryDictionary["ConfigureFaxPrinterOnClientStart"] = CategoryFax;
      m_propertyCategoryDictionary["FaxParseNumber"] = CategoryFax;
      m_propertyCategoryDictionary["FaxPromptForRetryOnError"] = CategoryFax;
      m_propertyCategoryDictionary["FaxSimultaneousTransmissions"] = CategoryFax;
      m_propertyCategoryDictionary["FaxMaxRetryCount"] = CategoryFax;
      m_propertyCategoryDictionary["FlashWindowOnNewCall"] = CategoryCallmanager;
      m_propertyCategoryDictionary["FlashWindowOnNewChatMessage"] = CategoryChat;
      m_propertyCategoryDictionary["HideWindowAfterCall"] = CategoryCallmanager;
      m_propertyCategoryDictionary["IdleTimeSeconds"] = CategoryPresence;
      m_propertyCategoryDictionary["InternalNumberLength"] = CategoryTelephony;
      m_propertyCategoryDictionary["KuandoBusyLightEnabled"] = CategoryRinging;
      m_propertyCategoryDictionary["KuandoBusyLightRingingSound"] = CategoryRinging;
      m_propertyCategoryDictionary["KuandoBusyLightRingingVolume"] = CategoryRinging;
      m_propertyCategoryDictionary["LanguageCodeTimeAndDate"] = CategoryView;
      m_propertyCategoryDictionary["LanguageCodeUI"] = CategoryView;
      m_propertyCategoryDictionary["LogCdr"] = CategoryLogging;
      m_propertyCategoryDictionary["LoginID"] = CategoryConnection;
      m_propertyCategoryDictionary["LogLevel"] = CategoryLogging;
      m_propertyCategoryDictionary["LogLevelSip"] = CategoryLogging;
      m_propertyCategoryDictionary["LogPresence"] = CategoryLogging;
      m_propertyCategoryDictionary["LogXmpp"] = CategoryLogging;
      m_propertyCategoryDictionary["LogXmppMessageBody"] = CategoryLogging;
      m_propertyCategoryDictionary["LogSipMessages"] = CategoryLogging;
      m_propertyCategoryDictionary["LogWriteFullDump"] = CategoryLogging;
      m_propertyCategoryDictionary["LogAutomaticGainControl"] = CategoryLogging;
      m_propertyCategoryDictionary["LogRestContent"] = CategoryLogging;
      m_propertyCategoryDictionary["ErrorReportingEnabled"] = CategoryLogging;
      m_propertyCategoryDictionary["DiagnosticReportingEnabled"] = CategoryLogging;
      m_propertyCategoryDictionary["ErrorReportingPromptedForAllowance"] = CategoryLogging;
      m_propertyCategoryDictionary["MaxCountArchiveFiles"] = CategoryLogging;
      m_propertyCategoryDictionary["MinimizeToTrayIcon"] = CategoryView;
      m_propertyCategoryDictionary["NatMode"] = CategoryTelephony;
      m_propertyCategoryDictionary["NetworkHost"] = CategoryConnection;
      m_propertyCategoryDictionary["NumberSchemeLanguageCode"] = CategoryTelephony;
      m_propertyCategoryDictionary["Password"] = CategoryConnection;
      m_propertyCategoryDictionary["PlayRingingSound"] = CategoryRinging;
      m_propertyCategoryDictionary["PlaySoundOnNewChatMessage"] = CategoryChat;
      m_propertyCategoryDictionary["PlaySoundOnNewChatSession"] = CategoryChat;
      m_propertyCategoryDictionary["OpenChatsFromLastSession"] = CategoryChat;
      m_propertyCategoryDictionary["PlaySoundOnNewFax"] = CategoryFax;
      m_propertyCategoryDictionary["PublicAccessPrefix"] = CategoryTelephony;
      m_propertyCategoryDictionary["QabShowDialWidget"] = CategoryView;
      m_propertyCategoryDictionary["QabShowLogoWidget"] = CategoryView;
      m_propertyCategoryDictionary["QabShowRedirectionsWidget"] = CategoryView;
      m_propertyCategoryDictionary["QabShowWindowsWidget"] = CategoryView;
      m_propertyCategoryDictionary["QabShowPanelLabels"] = CategoryView;
      m_propertyCategoryDictionary["SkinZoomPercent"] = CategoryView;
      m_propertyCategoryDictionary["ReceivedFilesFolder"] = CategoryChat;
      m_propertyCategoryDictionary["SentFilesFolder"] = CategoryChat;
      m_propertyCategoryDictionary["SavePassword"] = CategoryConnection;
      m_propertyCategoryDictionary["SelectSoftPhoneOnAcceptingCall"] = CategoryTelephony;
      m_propertyCategoryDictionary["SelectSoftPhoneOnLogin"] = CategoryTelephony;
      m_propertyCategoryDictionary["SetLastKnownChatStateAfterLogin"] = CategoryPresence;
      m_propertyCategoryDictionary["ShowCallManagerPanelOnNewCall"] = CategoryCallmanager;
      m_propertyCategoryDictionary["ShowPhoneNumberOnBlf"] = CategoryView;
      m_propertyCategoryDictionary["ShowMissedCallCounter"] = CategoryView;
      m_propertyCategoryDictionary["ShowCallCounterOwnPhoneNumber"] = CategoryView;
      m_propertyCategoryDictionary["ShowCallCounterGroups"] = CategoryView;
      m_propertyCategoryDictionary["ShowPopUpForNewChatMessages"] = CategoryChat;
      m_propertyCategoryDictionary["ShowPopUpForNewChatMessagesDuration"] = CategoryChat;
      m_propertyCategoryDictionary["ShowWindowOnNewChatMessage"] = CategoryChat;
      m_propertyCategoryDictionary["ShowWindowTopmost"] = CategoryView;
      m_propertyCategoryDictionary["SkinName"] = CategoryView;
      m_propertyCategoryDictionary["SoundFileOnNewChatMessage"] = CategoryChat;
      m_propertyCategoryDictionary["SoundFileOnNewChatSession"] = CategoryChat;
      m_propertyCategoryDictionary["SoundFileOnNewFax"] = CategoryFax;
      m_propertyCategoryDictionary["SoundFileRingingInternal"] = CategoryRinging;
      m_propertyCategoryDictionary["SoundFileRingingExternal"] = CategoryRinging;
      m_propertyCategoryDictionary["StartMinimized"] = CategoryView;
      m_propertyCategoryDictionary["SuppressChatSoundsWhenDnd"] = CategoryChat;
      m_propertyCategoryDictionary["SuppressChatSoundsWhenUnavailable"] = CategoryChat;
      m_propertyCategoryDictionary["TapiCallerIdFormat"] = CategoryTelephony;
      m_propertyCategoryDictionary["UciPort"] = CategoryConnection;
      m_propertyCategoryDictionary["UseDefaultUciPort"] = CategoryConnection;
      m_propertyCategoryDictionary["UseGlobalLineConfiguration"] = CategoryTelephony;
      m_propertyCategoryDictionary["UseLocalChatHistory"] = CategoryChat;
      m_propertyCategoryDictionary["UseSoftPhone"] = CategoryTelephony;
      m_propertyCategoryDictionary["VideoQuality"] = CategoryVideo;
      m_propertyCategoryDictionary["ScreensharingDefaultMonitor"] = CategoryVideo;
      m_propertyCategoryDictionary["ScreensharingAlwaysUseDefaultMonitor"] = CategoryVideo;
      m_propertyCategoryDictionary["VideoDefaultCamera"] = CategoryVideo;
      m_propertyCategoryDictionary["VideoAlwaysUseDefaultCamera"] = CategoryVideo;
      m_propertyCategoryDictionary["UseDirectXVideo"] = CategoryVideo;
      m_propertyCategoryDictionary["ShowGraphicalEmoticonsInChatMessage"] = CategoryChat;
      m_propertyCategoryDictionary["MarkPhonenumbersInChatMessage"] = CategoryChat;
      m_propertyCategoryDictionary["MarkPhonenumbersMinimumDigits"] = CategoryChat;
      m_propertyCategoryDictionary["AcceptIncomingFilesAutomatically"] = CategoryChat;
      m_propertyCategoryDictionary["UseSpeexAec"] = CategoryVoice;
      m_propertyCategoryDictionary["UseSpeexAgc"] = CategoryVoice;
      m_propertyCategoryDictionary["UseSpeexDenoise"] = CategoryVoice;
      m_propertyCategoryDictionary["UseWebRtcAec"] = CategoryVoice;
      m_propertyCategoryDictionary["UseAutomaticGainControl"] = CategoryVoice;
      m_propertyCategoryDictionary["TraceLocalAudio"] = CategoryVoice;
      m_propertyCategoryDictionary["ManualWebPortOverride"] = CategoryConnection;
      m_propertyCategoryDictionary["SupportParkingCallsViaJabraHeadsetButton"] = CategoryTelephony;
      m_propertyCategoryDictionary["HideOwnCountryCode"] = CategoryTelephony;
    }


    /// <summary>
    /// Builds the item and then gives some settings a choice list by name. A plain list stores the
    /// chosen text itself as the value. A numbered list shows text but stores an int. The item goes
    /// into both the grid list and the name index, and a repeated name replaces only the index
    /// entry.
    /// </summary>
    private void AddProperty(SettingsPropertyValue prop)
    {
      try
      {
        string propertyCategoryName;
        // For unmapped names, TryGetValue leaves the category null, and the item accepts that.
        m_propertyCategoryDictionary.TryGetValue(prop.Name, out propertyCategoryName);

        ExpertModeConfigItem item = new ExpertModeConfigItem(prop, propertyCategoryName, this);

        switch (prop.Name)
        {
          case "KuandoBusyLightRingingSound":
            item.SetListItems(BusyLightWrapper.BusyLightRingingSounds);
            break;
          case "NumberSchemeLanguageCode":
            item.SetListItems(UccPhoneNumberConverter.SupportedCountryCodes);
            break;
          case "SkinName":
            item.SetListItems(UccSkinManager.AvailableSkins);
            break;
          case "LanguageCodeUI":
            item.SetListItems(FormSettings.SupportedLocalizationCountryCodes);
            // The declared default is replaced by a value computed at run time, so IsDefault,
            // Status and resets compare against that value instead.
            item.DefaultValue = Program.GetDefaultLanguageCodeUi();
            break;
          case "LanguageCodeTimeAndDate":
            item.SetListItems(FormSettings.SupportedTimeAndDateFormatCountryCodes);
            item.DefaultValue = Program.GetDefaultLanguageCodeTimeAndDate();
            break;
          case "VideoQuality":
            // The list position becomes the stored value. With qualities A, B and C, the texts are
            // "0 - (A)", "1 - (B)" and "2 - (C)", and picking the second stores 1.
            for (int i = 0; i < FormSettings.SupportedVideoQualities.Count; i++)
              item.AddListitem("(" + FormSettings.SupportedVideoQualities[i] + ")", i);
            break;
          case "NatMode":
            for (int i = 0; i < FormSettings.SupportedNatOptions.Count; i++)
              item.AddListitem(UccUtils.GetString(FormSettings.SupportedNatOptions[i]), i);
            break;
          case "TapiCallerIdFormat":
            for (int i = 0; i < FormSettings.SupportedTapiCallerIdOptions.Count; i++)
              item.AddListitem(UccUtils.GetString(FormSettings.SupportedTapiCallerIdOptions[i]), i);
            break;
          case "LogLevel":
          // Both log-level settings share the same choices and indices.
          case "LogLevelSip":
            for (int i = 0; i < FormSettings.SupportedLogLevelOptions.Count; i++)
              item.AddListitem(UccUtils.GetString(FormSettings.SupportedLogLevelOptions[i]), i);
            break;
          case "ChatPresencePriority":
            // These stored values come from the enum's integers, not from list position, so the
            // number in each text is the enum value.
            item.AddListitem(UccUtils.GetString("ExpertMode_ChatPresenceLevelPreferredChatClient"), (int)ChatPresenceLevels.PREFERRED_CHATCLIENT);
            item.AddListitem(UccUtils.GetString("ExpertMode_ChatPresenceLevelNormal"), (int)ChatPresenceLevels.NORMAL);
            item.AddListitem(UccUtils.GetString("ExpertMode_ChatPresenceLevelPreferOtherChatClient"), (int)ChatPresenceLevels.PREFER_OTHER_CHATCLIENT);
            break;
          case "KuandoBusyLightRingingVolume":
            // Five volume steps, stored as 0 through 4.
            item.AddListitem(UccUtils.GetString("ExpertMode_BusyLightVolumeMute"), 0);
            item.AddListitem(UccUtils.GetString("ExpertMode_BusyLightVolumeLow"), 1);
            item.AddListitem(UccUtils.GetString("ExpertMode_BusyLightVolumeMiddle"), 2);
            item.AddListitem(UccUtils.GetString("ExpertMode_BusyLightVolumeHigh"), 3);
            item.AddListitem(UccUtils.GetString("ExpertMode_BusyLightVolumeMax"), 4);
            break;
        }

        // The item is added only after its choice list is set, so the grid receives a complete
        // item.
        ConfigItems.Add(item);

        m_configItemDictionary[item.InternalPropertyName] = item;
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }


    /// <summary>
    /// The typed accessors work on the copies. The getter's cast throws when the name was not added
    /// (through GetValue's ArgumentException) or when the value has another type. The setter does
    /// nothing for a name that was not added.
    /// </summary>
    public string NetworkHost
    {
      get { return (string) this["NetworkHost"]; }
      set { this["NetworkHost"] = value; }
    }


    public string LoginID
    {
      get { return (string) this["LoginID"]; }
      set { this["LoginID"] = value; }
    }


    public bool UseDefaultUciPort
    {
      get { return (bool) this["UseDefaultUciPort"]; }
      set { this["UseDefaultUciPort"] = value; }
    }


    public string UciPort
    {
      get { return (string) this["UciPort"]; }
      set { this["UciPort"] = value; }
    }


    public bool SavePassword
    {
      get { return (bool) this["SavePassword"]; }
      set { this["SavePassword"] = value; }
    }


    public bool AutoUpdateEnabled
    {
      get { return (bool) this["AutoUpdateEnabled"]; }
      set { this["AutoUpdateEnabled"] = value; }
    }


    public bool UseSoftPhone
    {
      get { return (bool) this["UseSoftPhone"]; }
      set { this["UseSoftPhone"] = value; }
    }


    public bool SelectSoftPhoneOnLogin
    {
      get { return (bool) this["SelectSoftPhoneOnLogin"]; }
      set { this["SelectSoftPhoneOnLogin"] = value; }
    }


    public bool SelectSoftPhoneOnAcceptingCall
    {
      get { return (bool) this["SelectSoftPhoneOnAcceptingCall"]; }
      set { this["SelectSoftPhoneOnAcceptingCall"] = value; }
    }


    public bool PlayRingingSound
    {
      get { return (bool) this["PlayRingingSound"]; }
      set { this["PlayRingingSound"] = value; }
    }


    public bool KuandoBusyLightEnabled
    {
      get { return (bool) this["KuandoBusyLightEnabled"]; }
      set { this["KuandoBusyLightEnabled"] = value; }
    }


    /// <summary>
    /// Holds the list position, not the choice text; the grid shows it through the item's choice
    /// mapping.
    /// </summary>
    public int VideoQuality
    {
      get { return (int) this["VideoQuality"]; }
      set { this["VideoQuality"] = value; }
    }


    public bool ShowCallManagerPanelOnNewCall
    {
      get { return (bool) this["ShowCallManagerPanelOnNewCall"]; }
      set { this["ShowCallManagerPanelOnNewCall"] = value; }
    }


    public bool FlashWindowOnNewCall
    {
      get { return (bool) this["FlashWindowOnNewCall"]; }
      set { this["FlashWindowOnNewCall"] = value; }
    }


    public bool HideWindowAfterCall
    {
      get { return (bool) this["HideWindowAfterCall"]; }
      set { this["HideWindowAfterCall"] = value; }
    }


    public bool FlashWindowOnNewChatMessage
    {
      get { return (bool) this["FlashWindowOnNewChatMessage"]; }
      set { this["FlashWindowOnNewChatMessage"] = value; }
    }


    public bool ShowWindowOnNewChatMessage
    {
      get { return (bool) this["ShowWindowOnNewChatMessage"]; }
      set { this["ShowWindowOnNewChatMessage"] = value; }
    }


    public bool ShowPopUpForNewChatMessages
    {
      get { return (bool) this["ShowPopUpForNewChatMessages"]; }
      set { this["ShowPopUpForNewChatMessages"] = value; }
    }


    public bool PlaySoundOnNewChatSession
    {
      get { return (bool) this["PlaySoundOnNewChatSession"]; }
      set { this["PlaySoundOnNewChatSession"] = value; }
    }


    public bool PlaySoundOnNewChatMessage
    {
      get { return (bool) this["PlaySoundOnNewChatMessage"]; }
      set { this["PlaySoundOnNewChatMessage"] = value; }
    }


    public bool OpenChatsFromLastSession
    {
      get { return (bool)this["OpenChatsFromLastSession"]; }
      set { this["OpenChatsFromLastSession"] = value; }
    }


    public bool CheckIfUccClientIsDefaultImApp
    {
      get { return (bool)this["CheckIfUccClientIsDefaultImApp"]; }
      set { this["CheckIfUccClientIsDefaultImApp"] = value; }
    }


    public string ReceivedFilesFolder
    {
      get { return (string) this["ReceivedFilesFolder"]; }
      set { this["ReceivedFilesFolder"] = value; }
    }


    public bool AutoPresenceAwayOnIdle
    {
      get { return (bool) this["AutoPresenceAwayOnIdle"]; }
      set { this["AutoPresenceAwayOnIdle"] = value; }
    }


    public bool AutoPresenceAwayOnScreensaver
    {
      get { return (bool) this["AutoPresenceAwayOnScreensaver"]; }
      set { this["AutoPresenceAwayOnScreensaver"] = value; }
    }


    public bool AutoPresenceAwayOnLock
    {
      get { return (bool) this["AutoPresenceAwayOnLock"]; }
      set { this["AutoPresenceAwayOnLock"] = value; }
    }


    public string AutoPresenceAwayMessage
    {
      get { return (string) this["AutoPresenceAwayMessage"]; }
      set { this["AutoPresenceAwayMessage"] = value; }
    }


    public string AutoPresenceOfflineMessage
    {
      get { return (string) this["AutoPresenceOfflineMessage"]; }
      set { this["AutoPresenceOfflineMessage"] = value; }
    }


    public string AutoPresenceAppointmentMessage
    {
      get { return (string) this["AutoPresenceAppointmentMessage"]; }
      set { this["AutoPresenceAppointmentMessage"] = value; }
    }


    public bool AutoPresenceAwayOnOfficeCalendarBusy
    {
      get { return (bool) this["AutoPresenceAwayOnOfficeCalendarBusy"]; }
      set { this["AutoPresenceAwayOnOfficeCalendarBusy"] = value; }
    }


    /// <summary>
    /// The SkinName item has a plain list of skins, so this is the chosen skin name itself.
    /// </summary>
    public string SkinName
    {
      get { return (string) this["SkinName"]; }
      set { this["SkinName"] = value; }
    }


    public bool StartMinimized
    {
      get { return (bool) this["StartMinimized"]; }
      set { this["StartMinimized"] = value; }
    }


    public bool MinimizeToTrayIcon
    {
      get { return (bool) this["MinimizeToTrayIcon"]; }
      set { this["MinimizeToTrayIcon"] = value; }
    }


    public bool ShowWindowTopmost
    {
      get { return (bool) this["ShowWindowTopmost"]; }
      set { this["ShowWindowTopmost"] = value; }
    }


    public bool ShowPhoneNumberOnBlf
    {
      get { return (bool) this["ShowPhoneNumberOnBlf"]; }
      set { this["ShowPhoneNumberOnBlf"] = value; }
    }


    public bool ShowMissedCallCounter
    {
      get { return (bool) this["ShowMissedCallCounter"]; }
      set { this["ShowMissedCallCounter"] = value; }
    }


    public bool ShowCallCounterOwnPhoneNumber
    {
      get { return (bool)this["ShowCallCounterOwnPhoneNumber"]; }
      set { this["ShowCallCounterOwnPhoneNumber"] = value; }
    }


    public bool ShowCallCounterGroups
    {
      get { return (bool)this["ShowCallCounterGroups"]; }
      set { this["ShowCallCounterGroups"] = value; }
    }


    /// <summary>
    /// When loading, the item's default is replaced by the computed UI language default.
    /// </summary>
    public string LanguageCodeUI
    {
      get { return (string) this["LanguageCodeUI"]; }
      set { this["LanguageCodeUI"] = value; }
    }


    public string SoundFileRingingInternal
    {
      get { return (string) this["SoundFileRingingInternal"]; }
      set { this["SoundFileRingingInternal"] = value; }
    }


    public string SoundFileRingingExternal
    {
      get { return (string) this["SoundFileRingingExternal"]; }
      set { this["SoundFileRingingExternal"] = value; }
    }


    /// <summary>
    /// Reads and writes only the item copies; the live settings change only through
    /// WriteSettingsToProperties.
    /// </summary>
    internal object this[string key]
    {
      get
      {
        return GetValue(key);
      }
      set
      {
        SetValue(key, value);
      }
    }


    /// <summary>
    /// Unknown names, including hidden settings that were never added, throw an ArgumentException
    /// carrying the name.
    /// </summary>
    internal object GetValue(string key)
    {
      ExpertModeConfigItem item;
      if (m_configItemDictionary.TryGetValue(key, out item))
        return item.Value;

      throw new ArgumentException(key);
    }


    /// <summary>
    /// Unlike GetValue, this ignores an unknown name. The assignment raises change events on the
    /// item and then on this object.
    /// </summary>
    internal void SetValue(string key, object newValue)
    {
      try
      {
        ExpertModeConfigItem item;
        if (!m_configItemDictionary.TryGetValue(key, out item))
          return;

        item.Value = newValue;
      }
      catch (Exception ex)
      {
        m_logger.ErrorException(key, ex);
      }
    }


    protected void OnPropertyChanged(PropertyChangedEventArgs e)
    {
      PropertyChanged?.Invoke(this, e);
    }


    /// <summary>
    /// Each item calls this whenever its Value changes, passing the setting name so listeners can
    /// match it to the typed property of the same name.
    /// </summary>
    internal void OnPropertyChanged(string propertyName)
    {
      OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }


    /// <summary>
    /// Only dirty items are written back, so unchanged settings keep their current objects. Each
    /// item catches and logs its own write failure, so the loop continues past it.
    /// </summary>
    internal void WriteSettingsToProperties()
    {
      try
      {
        foreach (ExpertModeConfigItem configItem in ConfigItems)
        {
          if (!configItem.IsDirty)
            continue;

          configItem.WriteSettingToProperty();
        }
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }


    /// <summary>
    /// Skips preserved names and items already at their default, so those items raise no change
    /// events. The others are reset through their default text, and the changes stay in the copies
    /// until WriteSettingsToProperties.
    /// </summary>
    internal void ResetToDefaults()
    {
      try
      {
        foreach (ExpertModeConfigItem configItem in ConfigItems)
        {
          if (IsPreservedProperty(configItem.InternalPropertyName))
            continue;

          if (configItem.IsDefault)
            continue;

          configItem.ResetToDefault();
        }
      }
      catch (Exception ex)
      {
        m_logger.ErrorException("", ex);
      }
    }
  }
}
