using System.Collections.Generic;

namespace OutlookConnector
{
    /// <summary>
    /// The add-in's settings, stored as XML by SettingsStore. Line values (country, area code,
    /// internal number length), log level and culture come from the client when it is connected.
    /// </summary>
    public class Settings
    {
        public bool IsFirstRun { get; set; } = true;
        public string CountryCode { get; set; } = string.Empty;
        public string AreaCode { get; set; } = string.Empty;
        public int InternalNumberLength { get; set; } = 3;
        public string UiCulture { get; set; } = string.Empty;
        public int LogLevel { get; set; } = 2;
        public int MaxCountArchiveFiles { get; set; } = 5;
        public int MaxCallLogEntries { get; set; } = 20;
        public bool ShowGroupCallsInProtocol { get; set; } = true;
        public bool IsCallPopupEnabledForExternalIncomingCalls { get; set; } = true;
        public bool IsCallPopupEnabledForInternalIncomingCalls { get; set; } = true;
        public bool ParseEMailsForPhoneNumbersInPreview { get; set; } = true;
        public bool ParseContactsForPhoneNumbersInPreview { get; set; } = true;
        public bool ParseEMailsForPhoneNumbersInInspector { get; set; } = true;
        public bool ParseContactsForPhoneNumbersInInspector { get; set; } = true;
        /// <summary>Index into the settings dialog's list: 0 manual, 1 hourly, 2 every 4 hours, 3 daily.</summary>
        public int SyncInterval { get; set; } = 1;
        public List<OutlookFolder> SearchFolders { get; set; } = new List<OutlookFolder>();
        public List<OutlookAddressList> SearchAddressLists { get; set; } = new List<OutlookAddressList>();
        /// <summary>Names of the ContactItem phone number properties that are read.</summary>
        public List<string> SearchFields { get; set; } = new List<string>();
    }
}
