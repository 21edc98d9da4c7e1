/*
 * Gives typed access to the library's user-scoped settings through ApplicationSettingsBase.
 * Default is one shared instance wrapped by Synchronized, so reads and writes from different
 * threads are serialized. Each property reads and writes the base indexer under its own name, and
 * that key string must match the property name or the lookup fails.
 */
using System.Configuration;

namespace UccAPI.Properties
{
    /// <summary>
    /// User settings of the library (audio device order, last SIP host); stored by
    /// UccSettingsUtils.UccSettingsLoader in the settings file "audio.config".
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The default string "True" is converted to bool the first time the setting is read.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeSettingsRequired
        {
            get { return (bool)this["UpgradeSettingsRequired"]; }
            set { this["UpgradeSettingsRequired"] = value; }
        }

        /// <summary>
        /// The device order settings default to the empty string, not null, so a fresh install
        /// reads "" here.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string MicrophoneDeviceOrder
        {
            get { return (string)this["MicrophoneDeviceOrder"]; }
            set { this["MicrophoneDeviceOrder"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SpeakersDeviceOrder
        {
            get { return (string)this["SpeakersDeviceOrder"]; }
            set { this["SpeakersDeviceOrder"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RingingDeviceOrder
        {
            get { return (string)this["RingingDeviceOrder"]; }
            set { this["RingingDeviceOrder"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LastSuccessfulSipHostAddress
        {
            get { return (string)this["LastSuccessfulSipHostAddress"]; }
            set { this["LastSuccessfulSipHostAddress"] = value; }
        }
    }
}
