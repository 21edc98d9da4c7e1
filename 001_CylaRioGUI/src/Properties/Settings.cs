/*
 * Declares the user-scoped settings, each read and written through the base class indexer under
 * its own property name and stored by the provider named in the attribute. Ports are kept as text
 * and flags as booleans. Each default is written as a string and converted to the property's type.
 * Program, StartSplash and the call service factory read them through the single Default instance.
 */
using System.Configuration;

namespace CylaRio.GUI.Properties
{
    /// <summary>The user's settings, kept by <see cref="TorderelSettingsProvider"/>.</summary>
    [SettingsProvider(typeof(TorderelSettingsProvider))]
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// The synchronized wrapper lets the telephony event thread and the UI thread share this
        /// one instance.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("127.0.0.1")]
        public string CyterenAddress
        {
            // The key must equal the property name, or the indexer finds no setting.
            get { return (string)this["CyterenAddress"]; }
            set { this["CyterenAddress"] = value; }
        }

        /// <summary>
        /// 5222 is the usual XMPP client port. The value is text, so it has to be parsed before
        /// use.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("5222")]
        public string CyterenPort
        {
            get { return (string)this["CyterenPort"]; }
            set { this["CyterenPort"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("443")]
        public string HttpsPort
        {
            get { return (string)this["HttpsPort"]; }
            set { this["HttpsPort"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CyterenLogin
        {
            get { return (string)this["CyterenLogin"]; }
            set { this["CyterenLogin"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CyterenPassword
        {
            get { return (string)this["CyterenPassword"]; }
            set { this["CyterenPassword"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DialPrefix
        {
            get { return (string)this["DialPrefix"]; }
            set { this["DialPrefix"] = value; }
        }

        /// <summary>
        /// Program copies a non-empty value into PhoneNumber.countryCode at start. With the
        /// default, numbers starting with +49 or 0049 are shown starting with 0.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("49")]
        public string CountryPrefix
        {
            get { return (string)this["CountryPrefix"]; }
            set { this["CountryPrefix"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SelectedTapiLine
        {
            get { return (string)this["SelectedTapiLine"]; }
            set { this["SelectedTapiLine"] = value; }
        }

        /// <summary>
        /// CreateCallService passes this on, and CallService then tags a name reported with a new
        /// call as coming from CYTEREN rather than TAPI.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseCyterenConnection
        {
            get { return (bool)this["UseCyterenConnection"]; }
            set { this["UseCyterenConnection"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool UseTapiLine
        {
            get { return (bool)this["UseTapiLine"]; }
            set { this["UseTapiLine"] = value; }
        }

        /// <summary>
        /// When set, CallService restarts the duration counter of a connected call whose id
        /// changes.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ResetCallTimeOnTransfer
        {
            get { return (bool)this["ResetCallTimeOnTransfer"]; }
            set { this["ResetCallTimeOnTransfer"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoSelectFirstContact
        {
            get { return (bool)this["AutoSelectFirstContact"]; }
            set { this["AutoSelectFirstContact"] = value; }
        }

        /// <summary>
        /// This switch decides whether ShowCall opens a call window at all.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool OpenCallWindow
        {
            get { return (bool)this["OpenCallWindow"]; }
            set { this["OpenCallWindow"] = value; }
        }

        /// <summary>
        /// When false, ShowCall opens a window while the call is still ringing; when true, it opens
        /// one only once the call is connected.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OpenCallWindowOnAnswer
        {
            get { return (bool)this["OpenCallWindowOnAnswer"]; }
            set { this["OpenCallWindowOnAnswer"] = value; }
        }

        /// <summary>
        /// Passed to each new CallWindow.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool AllowSendingFromCallWindow
        {
            get { return (bool)this["AllowSendingFromCallWindow"]; }
            set { this["AllowSendingFromCallWindow"] = value; }
        }

        /// <summary>
        /// Suppresses windows for calls whose number starts with neither 0 nor +.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IgnoreInternalCalls
        {
            get { return (bool)this["IgnoreInternalCalls"]; }
            set { this["IgnoreInternalCalls"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool PrioritizeSdd
        {
            get { return (bool)this["PrioritizeSdd"]; }
            set { this["PrioritizeSdd"] = value; }
        }

        /// <summary>
        /// Ended calls go to TORDEREL automatically only when this is set. The next three flags
        /// narrow that to answered calls, to numbers starting with 0 or +, and to contacts whose
        /// source is TORDEREL.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoSendCallToTorderel
        {
            get { return (bool)this["AutoSendCallToTorderel"]; }
            set { this["AutoSendCallToTorderel"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoSendCallOnlyOnAnswered
        {
            get { return (bool)this["AutoSendCallOnlyOnAnswered"]; }
            set { this["AutoSendCallOnlyOnAnswered"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoSendCallOnlyOnExternal
        {
            get { return (bool)this["AutoSendCallOnlyOnExternal"]; }
            set { this["AutoSendCallOnlyOnExternal"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutoSendCallOnlyOnSddMatch
        {
            get { return (bool)this["AutoSendCallOnlyOnSddMatch"]; }
            set { this["AutoSendCallOnlyOnSddMatch"] = value; }
        }
    }
}
