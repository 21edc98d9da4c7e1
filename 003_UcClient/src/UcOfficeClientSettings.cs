using System;
using Microsoft.Office.Uc;
using System.Runtime.InteropServices;

namespace UcClient
{
    /// <summary>
    /// COM-visible client settings object. Only reading ClientVersion is supported; every other
    /// read, and every write, throws NotImplementedException.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(_IClientSettingsEvents))]
    public class UcOfficeClientSettings : ClientSettings
    {
        #region IClientSettings Members

        /// <summary>
        /// Checks if a setting can be set.
        /// </summary>
        /// <param name="_settingType">The setting to test. </param>
        /// <returns>True if the setting can be set, false if the setting cannot be set or an error occurred.</returns>
        public bool CanSetValue(ClientSettingsType _settingType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves or sets a specific client setting value.
        /// </summary>
        /// <param name="_settingType">The client setting whose value you want to retrieve or set.</param>
        /// <returns>A variable containing a setting value.</returns>
        public object this[ClientSettingsType _settingType]
        {
            get
            {
                // A query for ClientVersion returns the boolean true rather than a version value.
                // Office reads this as the presence of a client.
                if (_settingType == ClientSettingsType.ClientVersion)
                    return true;

                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region _IClientSettingsEvents_Event Members

        /// <summary>
        /// Called when the setting value has changed.
        /// </summary>
        public event _IClientSettingsEvents_OnSettingChangedEventHandler OnSettingChanged;

        #endregion
    }
}
