namespace UcClient.Properties
{
    #region Using Directives

    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;

    #endregion

    /// <summary>
    /// Representing the settings.
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Initializing a new instance of the <see cref="Settings"/> class.
        /// </summary>
        public Settings()
        {
        }

        /// <summary>
        /// Setting changing event.
        /// </summary>
        private void SettingChangingEventHandler(object sender, System.Configuration.SettingChangingEventArgs e)
        {
        }

        /// <summary>
        ///  Setting saving event.
        /// </summary>
        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Gets the default instance.
        /// </summary>
        public static Settings Default => defaultInstance;

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string NetworkHost
        {
            get => (string)this["NetworkHost"];
            set => this["NetworkHost"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("5222")]
        public string UciPort
        {
            get => (string)this["UciPort"];
            set => this["UciPort"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LoginID
        {
            get => (string)this["LoginID"];
            set => this["LoginID"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string Password
        {
            get => (string)this["Password"];
            set => this["Password"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool SavePassword
        {
            get => (bool)this["SavePassword"];
            set => this["SavePassword"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool FaxCommitRequired
        {
            get => (bool)this["FaxCommitRequired"];
            set => this["FaxCommitRequired"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool FaxParseNumber
        {
            get => (bool)this["FaxParseNumber"];
            set => this["FaxParseNumber"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool UpgradeSettingsRequired
        {
            get => (bool)this["UpgradeSettingsRequired"];
            set => this["UpgradeSettingsRequired"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("CyterenDark")]
        public string SkinName
        {
            get => (string)this["SkinName"];
            set => this["SkinName"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("50, 50")]
        public System.Drawing.Point Location
        {
            get => (System.Drawing.Point)this["Location"];
            set => this["Location"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1366, 768")]
        public System.Drawing.Size Size
        {
            get => (System.Drawing.Size)this["Size"];
            set => this["Size"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("87")]
        public int DialHokey
        {
            get => (int)this["DialHokey"];
            set => this["DialHokey"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("6")]
        public int DialHotkeyModifiers
        {
            get => (int)this["DialHotkeyModifiers"];
            set => this["DialHotkeyModifiers"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool UseDefaultUciPort
        {
            get => (bool)this["UseDefaultUciPort"];
            set => this["UseDefaultUciPort"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool FlashWindowOnNewChatMessage
        {
            get => (bool)this["FlashWindowOnNewChatMessage"];
            set => this["FlashWindowOnNewChatMessage"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ShowWindowOnNewChatMessage
        {
            get => (bool)this["ShowWindowOnNewChatMessage"];
            set => this["ShowWindowOnNewChatMessage"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool PlaySoundOnNewChatSession
        {
            get => (bool)this["PlaySoundOnNewChatSession"];
            set => this["PlaySoundOnNewChatSession"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool PlaySoundOnNewChatMessage
        {
            get => (bool)this["PlaySoundOnNewChatMessage"];
            set => this["PlaySoundOnNewChatMessage"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("%windir%\\Media\\chimes.wav")]
        public string SoundFileOnNewChatSession
        {
            get => (string)this["SoundFileOnNewChatSession"];
            set => this["SoundFileOnNewChatSession"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("%windir%\\Media\\notify.wav")]
        public string SoundFileOnNewChatMessage
        {
            get => (string)this["SoundFileOnNewChatMessage"];
            set => this["SoundFileOnNewChatMessage"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool SuppressChatSoundsWhenDnd
        {
            get => (bool)this["SuppressChatSoundsWhenDnd"];
            set => this["SuppressChatSoundsWhenDnd"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool SuppressChatSoundsWhenUnavailable
        {
            get => (bool)this["SuppressChatSoundsWhenUnavailable"];
            set => this["SuppressChatSoundsWhenUnavailable"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool StartMinimized
        {
            get => (bool)this["StartMinimized"];
            set => this["StartMinimized"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool MinimizeToTrayIcon
        {
            get => (bool)this["MinimizeToTrayIcon"];
            set => this["MinimizeToTrayIcon"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool UseSoftPhone
        {
            get => (bool)this["UseSoftPhone"];
            set => this["UseSoftPhone"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool FlashWindowOnNewCall
        {
            get => (bool)this["FlashWindowOnNewCall"];
            set => this["FlashWindowOnNewCall"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool HideWindowAfterCall
        {
            get => (bool)this["HideWindowAfterCall"];
            set => this["HideWindowAfterCall"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool ShowCallManagerPanelOnNewCall
        {
            get => (bool)this["ShowCallManagerPanelOnNewCall"];
            set => this["ShowCallManagerPanelOnNewCall"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int DialClipboardHotkey
        {
            get => (int)this["DialClipboardHotkey"];
            set => this["DialClipboardHotkey"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int DialClipboardModifieres
        {
            get => (int)this["DialClipboardModifieres"];
            set => this["DialClipboardModifieres"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1")]
        public int NatMode
        {
            get => (int)this["NatMode"];
            set => this["NatMode"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ShowWindowTopmost
        {
            get => (bool)this["ShowWindowTopmost"];
            set => this["ShowWindowTopmost"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int CallListTabIndex
        {
            get => (int)this["CallListTabIndex"];
            set => this["CallListTabIndex"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1")]
        public int CallListTimeFilterIndex
        {
            get => (int)this["CallListTimeFilterIndex"];
            set => this["CallListTimeFilterIndex"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string CallListGroupFilter
        {
            get => (string)this["CallListGroupFilter"];
            set => this["CallListGroupFilter"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int VoicemailListTabIndex
        {
            get => (int)this["VoicemailListTabIndex"];
            set => this["VoicemailListTabIndex"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1")]
        public int VoicemailListTimeFilter
        {
            get => (int)this["VoicemailListTimeFilter"];
            set => this["VoicemailListTimeFilter"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string VoicemailListMailboxFilter
        {
            get => (string)this["VoicemailListMailboxFilter"];
            set => this["VoicemailListMailboxFilter"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int FaxListTabIndex
        {
            get => (int)this["FaxListTabIndex"];
            set => this["FaxListTabIndex"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1")]
        public int FaxListTimeFilter
        {
            get => (int)this["FaxListTimeFilter"];
            set => this["FaxListTimeFilter"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string FaxListGroupFilter
        {
            get => (string)this["FaxListGroupFilter"];
            set => this["FaxListGroupFilter"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool SelectSoftPhoneOnLogin
        {
            get => (bool)this["SelectSoftPhoneOnLogin"];
            set => this["SelectSoftPhoneOnLogin"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool SelectSoftPhoneOnAcceptingCall
        {
            get => (bool)this["SelectSoftPhoneOnAcceptingCall"];
            set => this["SelectSoftPhoneOnAcceptingCall"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool PlayRingingSound
        {
            get => (bool)this["PlayRingingSound"];
            set => this["PlayRingingSound"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Ringing")]
        public string SoundFileRinging
        {
            get => (string)this["SoundFileRinging"];
            set => this["SoundFileRinging"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("5")]
        public int LogLevel
        {
            get => (int)this["LogLevel"];
            set => this["LogLevel"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool LogSipMessages
        {
            get => (bool)this["LogSipMessages"];
            set => this["LogSipMessages"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string PublicAccessPrefix
        {
            get => (string)this["PublicAccessPrefix"];
            set => this["PublicAccessPrefix"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("DE")]
        public string NumberSchemeLanguageCode
        {
            get => (string)this["NumberSchemeLanguageCode"];
            set => this["NumberSchemeLanguageCode"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("3")]
        public int InternalNumberLength
        {
            get => (int)this["InternalNumberLength"];
            set => this["InternalNumberLength"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("721")]
        public string AreaCode
        {
            get => (string)this["AreaCode"];
            set => this["AreaCode"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("5")]
        public int MaxCountArchiveFiles
        {
            get => (int)this["MaxCountArchiveFiles"];
            set => this["MaxCountArchiveFiles"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int LastOwnChatState
        {
            get => (int)this["LastOwnChatState"];
            set => this["LastOwnChatState"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool SetLastKnownChatStateAfterLogin
        {
            get => (bool)this["SetLastKnownChatStateAfterLogin"];
            set => this["SetLastKnownChatStateAfterLogin"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int VideoQuality
        {
            get => (int)this["VideoQuality"];
            set => this["VideoQuality"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LastBasicEditionWarningHostAddress
        {
            get => (string)this["LastBasicEditionWarningHostAddress"];
            set => this["LastBasicEditionWarningHostAddress"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthCallerListName
        {
            get => (int)this["ColumnWidthCallerListName"];
            set => this["ColumnWidthCallerListName"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthCallerListNumber
        {
            get => (int)this["ColumnWidthCallerListNumber"];
            set => this["ColumnWidthCallerListNumber"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthCallerListDateTime
        {
            get => (int)this["ColumnWidthCallerListDateTime"];
            set => this["ColumnWidthCallerListDateTime"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthCallerListDuration
        {
            get => (int)this["ColumnWidthCallerListDuration"];
            set => this["ColumnWidthCallerListDuration"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthVoicemailListName
        {
            get => (int)this["ColumnWidthVoicemailListName"];
            set => this["ColumnWidthVoicemailListName"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthVoicemailListNumber
        {
            get => (int)this["ColumnWidthVoicemailListNumber"];
            set => this["ColumnWidthVoicemailListNumber"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthVoicemailListDateTime
        {
            get => (int)this["ColumnWidthVoicemailListDateTime"];
            set => this["ColumnWidthVoicemailListDateTime"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthVoicemailListDuration
        {
            get => (int)this["ColumnWidthVoicemailListDuration"];
            set => this["ColumnWidthVoicemailListDuration"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthFaxListName
        {
            get => (int)this["ColumnWidthFaxListName"];
            set => this["ColumnWidthFaxListName"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthFaxListNumber
        {
            get => (int)this["ColumnWidthFaxListNumber"];
            set => this["ColumnWidthFaxListNumber"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthFaxListDateTime
        {
            get => (int)this["ColumnWidthFaxListDateTime"];
            set => this["ColumnWidthFaxListDateTime"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthCallerListOwnNumber
        {
            get => (int)this["ColumnWidthCallerListOwnNumber"];
            set => this["ColumnWidthCallerListOwnNumber"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthCallerListCalledGroup
        {
            get => (int)this["ColumnWidthCallerListCalledGroup"];
            set => this["ColumnWidthCallerListCalledGroup"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthVoicemailListCalledGroup
        {
            get => (int)this["ColumnWidthVoicemailListCalledGroup"];
            set => this["ColumnWidthVoicemailListCalledGroup"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthFaxListCalledGroup
        {
            get => (int)this["ColumnWidthFaxListCalledGroup"];
            set => this["ColumnWidthFaxListCalledGroup"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool QabShowDialWidget
        {
            get => (bool)this["QabShowDialWidget"];
            set => this["QabShowDialWidget"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool QabShowWindowsWidget
        {
            get => (bool)this["QabShowWindowsWidget"];
            set => this["QabShowWindowsWidget"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool QabShowLogoWidget
        {
            get => (bool)this["QabShowLogoWidget"];
            set => this["QabShowLogoWidget"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int TapiCallerIdFormat
        {
            get => (int)this["TapiCallerIdFormat"];
            set => this["TapiCallerIdFormat"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool UseGlobalLineConfiguration
        {
            get => (bool)this["UseGlobalLineConfiguration"];
            set => this["UseGlobalLineConfiguration"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool PlaySoundOnNewFax
        {
            get => (bool)this["PlaySoundOnNewFax"];
            set => this["PlaySoundOnNewFax"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("%windir%\\Media\\tada.wav")]
        public string SoundFileOnNewFax
        {
            get => (string)this["SoundFileOnNewFax"];
            set => this["SoundFileOnNewFax"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LanguageCodeUI
        {
            get => (string)this["LanguageCodeUI"];
            set => this["LanguageCodeUI"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LanguageCodeTimeAndDate
        {
            get => (string)this["LanguageCodeTimeAndDate"];
            set => this["LanguageCodeTimeAndDate"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool KuandoBusyLightEnabled
        {
            get => (bool)this["KuandoBusyLightEnabled"];
            set => this["KuandoBusyLightEnabled"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Quiet")]
        public string KuandoBusyLightRingingSound
        {
            get => (string)this["KuandoBusyLightRingingSound"];
            set => this["KuandoBusyLightRingingSound"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int KuandoBusyLightRingingVolume
        {
            get => (int)this["KuandoBusyLightRingingVolume"];
            set => this["KuandoBusyLightRingingVolume"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthAddressbookLastName
        {
            get => (int)this["ColumnWidthAddressbookLastName"];
            set => this["ColumnWidthAddressbookLastName"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthAddressbookFirstName
        {
            get => (int)this["ColumnWidthAddressbookFirstName"];
            set => this["ColumnWidthAddressbookFirstName"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthAddressbookThirdColumn
        {
            get => (int)this["ColumnWidthAddressbookThirdColumn"];
            set => this["ColumnWidthAddressbookThirdColumn"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("5")]
        public int ChatPresencePriority
        {
            get => (int)this["ChatPresencePriority"];
            set => this["ChatPresencePriority"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ShowPhoneNumberOnBlf
        {
            get => (bool)this["ShowPhoneNumberOnBlf"];
            set => this["ShowPhoneNumberOnBlf"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool CheckIfUccClientIsDefaultImApp
        {
            get => (bool)this["CheckIfUccClientIsDefaultImApp"];
            set => this["CheckIfUccClientIsDefaultImApp"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ReceivedFilesFolder
        {
            get => (string)this["ReceivedFilesFolder"];
            set => this["ReceivedFilesFolder"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool ShowPopUpForNewChatMessages
        {
            get => (bool)this["ShowPopUpForNewChatMessages"];
            set => this["ShowPopUpForNewChatMessages"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool LogCdr
        {
            get => (bool)this["LogCdr"];
            set => this["LogCdr"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool LogPresence
        {
            get => (bool)this["LogPresence"];
            set => this["LogPresence"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("10")]
        public int ShowPopUpForNewChatMessagesDuration
        {
            get => (int)this["ShowPopUpForNewChatMessagesDuration"];
            set => this["ShowPopUpForNewChatMessagesDuration"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("300")]
        public int IdleTimeSeconds
        {
            get => (int)this["IdleTimeSeconds"];
            set => this["IdleTimeSeconds"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool AutoPresenceAwayOnIdle
        {
            get => (bool)this["AutoPresenceAwayOnIdle"];
            set => this["AutoPresenceAwayOnIdle"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string AutoPresenceAwayMessage
        {
            get => (string)this["AutoPresenceAwayMessage"];
            set => this["AutoPresenceAwayMessage"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool AutoPresenceAwayOnScreensaver
        {
            get => (bool)this["AutoPresenceAwayOnScreensaver"];
            set => this["AutoPresenceAwayOnScreensaver"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool AutoPresenceAwayOnLock
        {
            get => (bool)this["AutoPresenceAwayOnLock"];
            set => this["AutoPresenceAwayOnLock"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool AutoUpdateEnabled
        {
            get => (bool)this["AutoUpdateEnabled"];
            set => this["AutoUpdateEnabled"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string AutoUpdateIgnoreTillVersion
        {
            get => (string)this["AutoUpdateIgnoreTillVersion"];
            set => this["AutoUpdateIgnoreTillVersion"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string WhatsNewShownVersion
        {
            get => (string)this["WhatsNewShownVersion"];
            set => this["WhatsNewShownVersion"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string AutoUpdateLastCheckTimestamp
        {
            get => (string)this["AutoUpdateLastCheckTimestamp"];
            set => this["AutoUpdateLastCheckTimestamp"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool AutoPresenceAwayOnOfficeCalendarBusy
        {
            get => (bool)this["AutoPresenceAwayOnOfficeCalendarBusy"];
            set => this["AutoPresenceAwayOnOfficeCalendarBusy"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int RedirectionsListTabIndex
        {
            get => (int)this["RedirectionsListTabIndex"];
            set => this["RedirectionsListTabIndex"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool UseLocalChatHistory
        {
            get => (bool)this["UseLocalChatHistory"];
            set => this["UseLocalChatHistory"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool StartFullscreen
        {
            get => (bool)this["StartFullscreen"];
            set => this["StartFullscreen"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthExpertModeCategory
        {
            get => (int)this["ColumnWidthExpertModeCategory"];
            set => this["ColumnWidthExpertModeCategory"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthExpertModeName
        {
            get => (int)this["ColumnWidthExpertModeName"];
            set => this["ColumnWidthExpertModeName"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthExpertModeDescription
        {
            get => (int)this["ColumnWidthExpertModeDescription"];
            set => this["ColumnWidthExpertModeDescription"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthExpertModeStatus
        {
            get => (int)this["ColumnWidthExpertModeStatus"];
            set => this["ColumnWidthExpertModeStatus"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthExpertModeDefaultValue
        {
            get => (int)this["ColumnWidthExpertModeDefaultValue"];
            set => this["ColumnWidthExpertModeDefaultValue"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthExpertModeValue
        {
            get => (int)this["ColumnWidthExpertModeValue"];
            set => this["ColumnWidthExpertModeValue"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1000, 622")]
        public System.Drawing.Size ExpertModeSize
        {
            get => (System.Drawing.Size)this["ExpertModeSize"];
            set => this["ExpertModeSize"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("50, 50")]
        public System.Drawing.Point ExpertModeLocation
        {
            get => (System.Drawing.Point)this["ExpertModeLocation"];
            set => this["ExpertModeLocation"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ProtectedPassword
        {
            get => (string)this["ProtectedPassword"];
            set => this["ProtectedPassword"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool FaxPromptForRetryOnError
        {
            get => (bool)this["FaxPromptForRetryOnError"];
            set => this["FaxPromptForRetryOnError"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("1")]
        public int FaxSimultaneousTransmissions
        {
            get => (int)this["FaxSimultaneousTransmissions"];
            set => this["FaxSimultaneousTransmissions"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("3")]
        public int FaxMaxRetryCount
        {
            get => (int)this["FaxMaxRetryCount"];
            set => this["FaxMaxRetryCount"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool QabShowPanelLabels
        {
            get => (bool)this["QabShowPanelLabels"];
            set => this["QabShowPanelLabels"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Monitor 1")]
        public string ScreensharingDefaultMonitor
        {
            get => (string)this["ScreensharingDefaultMonitor"];
            set => this["ScreensharingDefaultMonitor"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ScreensharingAlwaysUseDefaultMonitor
        {
            get => (bool)this["ScreensharingAlwaysUseDefaultMonitor"];
            set => this["ScreensharingAlwaysUseDefaultMonitor"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool VideoAlwaysUseDefaultCamera
        {
            get => (bool)this["VideoAlwaysUseDefaultCamera"];
            set => this["VideoAlwaysUseDefaultCamera"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string VideoDefaultCamera
        {
            get => (string)this["VideoDefaultCamera"];
            set => this["VideoDefaultCamera"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool LogXmpp
        {
            get => (bool)this["LogXmpp"];
            set => this["LogXmpp"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool LogXmppMessageBody
        {
            get => (bool)this["LogXmppMessageBody"];
            set => this["LogXmppMessageBody"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool UseDirectXVideo
        {
            get => (bool)this["UseDirectXVideo"];
            set => this["UseDirectXVideo"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool ShowGraphicalEmoticonsInChatMessage
        {
            get => (bool)this["ShowGraphicalEmoticonsInChatMessage"];
            set => this["ShowGraphicalEmoticonsInChatMessage"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool MarkPhonenumbersInChatMessage
        {
            get => (bool)this["MarkPhonenumbersInChatMessage"];
            set => this["MarkPhonenumbersInChatMessage"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("2")]
        public int MarkPhonenumbersMinimumDigits
        {
            get => (int)this["MarkPhonenumbersMinimumDigits"];
            set => this["MarkPhonenumbersMinimumDigits"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string SentFilesFolder
        {
            get => (string)this["SentFilesFolder"];
            set => this["SentFilesFolder"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool AcceptIncomingFilesAutomatically
        {
            get => (bool)this["AcceptIncomingFilesAutomatically"];
            set => this["AcceptIncomingFilesAutomatically"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool UseWebRtcAec
        {
            get => (bool)this["UseWebRtcAec"];
            set => this["UseWebRtcAec"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool UseSpeexAec
        {
            get => (bool)this["UseSpeexAec"];
            set => this["UseSpeexAec"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool UseSpeexAgc
        {
            get => (bool)this["UseSpeexAgc"];
            set => this["UseSpeexAgc"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool UseSpeexDenoise
        {
            get => (bool)this["UseSpeexDenoise"];
            set => this["UseSpeexDenoise"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool TraceLocalAudio
        {
            get => (bool)this["TraceLocalAudio"];
            set => this["TraceLocalAudio"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool LogWriteFullDump
        {
            get => (bool)this["LogWriteFullDump"];
            set => this["LogWriteFullDump"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool ConfigureFaxPrinterOnClientStart
        {
            get => (bool)this["ConfigureFaxPrinterOnClientStart"];
            set => this["ConfigureFaxPrinterOnClientStart"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool ErrorReportingEnabled
        {
            get => (bool)this["ErrorReportingEnabled"];
            set => this["ErrorReportingEnabled"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool ErrorReportingPromptedForAllowance
        {
            get => (bool)this["ErrorReportingPromptedForAllowance"];
            set => this["ErrorReportingPromptedForAllowance"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool DiagnosticReportingEnabled
        {
            get => (bool)this["DiagnosticReportingEnabled"];
            set => this["DiagnosticReportingEnabled"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool UseAutomaticGainControl
        {
            get => (bool)this["UseAutomaticGainControl"];
            set => this["UseAutomaticGainControl"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool LogAutomaticGainControl
        {
            get => (bool)this["LogAutomaticGainControl"];
            set => this["LogAutomaticGainControl"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Ringing")]
        public string SoundFileRingingInternal
        {
            get => (string)this["SoundFileRingingInternal"];
            set => this["SoundFileRingingInternal"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("Ringing")]
        public string SoundFileRingingExternal
        {
            get => (string)this["SoundFileRingingExternal"];
            set => this["SoundFileRingingExternal"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool LogRestContent
        {
            get => (bool)this["LogRestContent"];
            set => this["LogRestContent"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string AutoPresenceAppointmentMessage
        {
            get => (string)this["AutoPresenceAppointmentMessage"];
            set => this["AutoPresenceAppointmentMessage"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string AutoPresenceOfflineMessage
        {
            get => (string)this["AutoPresenceOfflineMessage"];
            set => this["AutoPresenceOfflineMessage"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LastOwnChatStateMessage
        {
            get => (string)this["LastOwnChatStateMessage"];
            set => this["LastOwnChatStateMessage"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("100")]
        public int SkinZoomPercent
        {
            get => (int)this["SkinZoomPercent"];
            set => this["SkinZoomPercent"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("96")]
        public int SizeDpi
        {
            get => (int)this["SizeDpi"];
            set => this["SizeDpi"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool QabShowRedirectionsWidget
        {
            get => (bool)this["QabShowRedirectionsWidget"];
            set => this["QabShowRedirectionsWidget"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("3")]
        public int LogLevelSip
        {
            get => (int)this["LogLevelSip"];
            set => this["LogLevelSip"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string NeonStagingStartMeeting
        {
            get => (string)this["NeonStagingStartMeeting"];
            set => this["NeonStagingStartMeeting"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string NeonStagingJoinMeeting
        {
            get => (string)this["NeonStagingJoinMeeting"];
            set => this["NeonStagingJoinMeeting"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthQueueCallListName
        {
            get => (int)this["ColumnWidthQueueCallListName"];
            set => this["ColumnWidthQueueCallListName"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthQueueCallListNumber
        {
            get => (int)this["ColumnWidthQueueCallListNumber"];
            set => this["ColumnWidthQueueCallListNumber"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthQueueCallListDateTime
        {
            get => (int)this["ColumnWidthQueueCallListDateTime"];
            set => this["ColumnWidthQueueCallListDateTime"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthQueueCallTime
        {
            get => (int)this["ColumnWidthQueueCallTime"];
            set => this["ColumnWidthQueueCallTime"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthQueueCallWaitTime
        {
            get => (int)this["ColumnWidthQueueCallWaitTime"];
            set => this["ColumnWidthQueueCallWaitTime"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthQueueCallName
        {
            get => (int)this["ColumnWidthQueueCallName"];
            set => this["ColumnWidthQueueCallName"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthQueueCallNumber
        {
            get => (int)this["ColumnWidthQueueCallNumber"];
            set => this["ColumnWidthQueueCallNumber"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string ManualWebPortOverride
        {
            get => (string)this["ManualWebPortOverride"];
            set => this["ManualWebPortOverride"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string SavedJabberIdsToUserFromOpenChats
        {
            get => (string)this["SavedJabberIdsToUserFromOpenChats"];
            set => this["SavedJabberIdsToUserFromOpenChats"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool SupportParkingCallsViaJabraHeadsetButton
        {
            get => (bool)this["SupportParkingCallsViaJabraHeadsetButton"];
            set => this["SupportParkingCallsViaJabraHeadsetButton"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string LastNeonUpdateId
        {
            get => (string)this["LastNeonUpdateId"];
            set => this["LastNeonUpdateId"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("")]
        public string NeonStagingUpdateInfo
        {
            get => (string)this["NeonStagingUpdateInfo"];
            set => this["NeonStagingUpdateInfo"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool OpenChatsFromLastSession
        {
            get => (bool)this["OpenChatsFromLastSession"];
            set => this["OpenChatsFromLastSession"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("False")]
        public bool HideOwnCountryCode
        {
            get => (bool)this["HideOwnCountryCode"];
            set => this["HideOwnCountryCode"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool ShowMissedCallCounter
        {
            get => (bool)this["ShowMissedCallCounter"];
            set => this["ShowMissedCallCounter"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool ShowCallCounterOwnPhoneNumber
        {
            get => (bool)this["ShowCallCounterOwnPhoneNumber"];
            set => this["ShowCallCounterOwnPhoneNumber"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("True")]
        public bool ShowCallCounterGroups
        {
            get => (bool)this["ShowCallCounterGroups"];
            set => this["ShowCallCounterGroups"] = value;
        }

        [UserScopedSetting]
        [DebuggerNonUserCode]
        [DefaultSettingValue("0")]
        public int ColumnWidthCallerListAnsweredBy
        {
            get => (int)this["ColumnWidthCallerListAnsweredBy"];
            set => this["ColumnWidthCallerListAnsweredBy"] = value;
        }
    }
}
