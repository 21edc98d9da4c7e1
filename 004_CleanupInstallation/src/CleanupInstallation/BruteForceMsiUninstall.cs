/*
 * Removes leftover Windows Installer and application registry data for one product, opening every
 * base key in the 64-bit registry view. RemoveMsiRemainsFromRegistry finds the upgrade-code key
 * and treats each value name under it as a packed product code. For each product it clears the
 * feature, product, component and uninstall entries, and then it deletes the upgrade-code key
 * itself. The other public methods delete a fixed list of machine-wide keys and, for each loaded
 * user hive, a list of keys and values. Almost every delete has its own try block that swallows
 * exceptions, and the log line comes after the delete call, so a delete that throws leaves no log
 * line and does not stop the rest.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CleanupInstallation
{
    /// <summary>
    /// Our own solution for uninstalling the application, which is so broken.
    /// </summary>
    class BruteForceMsiUninstall
    {
        /// <summary>
        /// Constexpr for "F10EA5E9-3F7C-4DEE-8F3E-AD31D45CF11E".
        /// </summary>
        private const string                                                UpgradeCode                         = "F10EA5E9-3F7C-4DEE-8F3E-AD31D45CF11E";
        /// <summary>
        /// These paths are relative to HKEY_CLASSES_ROOT, and the subkeys under them are named by
        /// packed GUIDs of the kind ConvertToRegistryFormat produces.
        /// </summary>
        private const string                                                UpgradeCodeRegistryKey              = @"Installer\UpgradeCodes";
        private const string                                                FeaturesRegistryKey                 = @"Installer\Features";
        private const string                                                ProductsRegistryKey                 = @"Installer\Products";

        /// <summary>
        /// Segment lengths of a dashless 32-digit GUID; Reverse flips the characters inside each
        /// segment. The first three match the GUID's first three groups, the last eight split the
        /// final two groups into character pairs, and together they sum to 32. Reversing a segment
        /// twice restores it, so the same pattern converts in both directions.
        /// </summary>
        private static readonly int[]                                       m_guidRegistryFormatPattern         = new[] { 8, 4, 4, 2, 2, 2, 2, 2, 2, 2, 2 };

        /// <summary>
        /// Returns false when neither hive holds the upgrade-code key, or when something outside
        /// the inner try blocks throws, such as opening a base key. It returns true once every
        /// product code has been processed, whether or not the single deletes succeeded.
        /// </summary>
        internal static bool RemoveMsiRemainsFromRegistry()
        {
            var                                         upgradeCodeGuid                             = new Guid( UpgradeCode );
            // Guid.ToString gives lowercase hex, so the packed name is upper-cased. Example:
            // 01234567-89ab-cdef-0123-456789abcdef packs to 76543210BA98FEDC1032547698BADCFE.
            var                                         registryUpgradeCode                         = ConvertToRegistryFormat( upgradeCodeGuid ).ToUpper();

            try
            {
                var                                     localMachine                                = RegistryKey.OpenBaseKey( RegistryHive.LocalMachine, RegistryView.Registry64 );
                var                                     classesRoot                                 = RegistryKey.OpenBaseKey( RegistryHive.ClassesRoot,  RegistryView.Registry64 );
                // Opened writable because this same key object later deletes the upgrade-code
                // subkey; if the parent is absent, the null-conditional call leaves
                // productCodesSubKey null, which leads to the HKLM fallback.
                var                                     upgradeCodesRegistryKey                     = classesRoot.OpenSubKey( UpgradeCodeRegistryKey, true );
                var                                     productCodesSubKey                          = upgradeCodesRegistryKey?.OpenSubKey( registryUpgradeCode, true );

                if ( productCodesSubKey == null )
                {
                    // Falls back to the copy under HKLM. When this path supplies the key,
                    // upgradeCodesRegistryKey may be null, and the HKCR delete further down is
                    // then skipped by its null-conditional call.
                    productCodesSubKey  = localMachine.OpenSubKey( @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UpgradeCodes", true )?.OpenSubKey( registryUpgradeCode, true );

                    if ( productCodesSubKey == null )
                    {
                        CleanupProtocol.WriteProtocolEntry( $"Upgrade code {upgradeCodeGuid} / {registryUpgradeCode} not found." );
                        return false;
                    }
                }

                // GetValueNames returns a snapshot array, so the keys deleted inside the loop do
                // not disturb the enumeration.
                foreach ( var registryProductCodeValue in productCodesSubKey.GetValueNames() )
                {
                    // Unpacked only for the log line and for the Uninstall key name; a value name
                    // that is not 32 characters long, or is not valid hex, comes back as an empty
                    // string.
                    var                                 productCode                                 = ConvertFromRegistryFormat( registryProductCodeValue );

                    CleanupProtocol.WriteProtocolEntry( "Installed product code "+productCode+" / "+registryProductCodeValue );
                    // The return value is ignored; the product's HKCR and UserData entries are
                    // cleared before its Uninstall entry below.
                    RemoveMsiRemainsFromRegistryProductCode( registryProductCodeValue );

                    try
                    {
                        // Reopened for each product. DeleteSubKey, unlike DeleteSubKeyTree, throws
                        // when the target has child keys or does not exist, and both cases end in
                        // the empty catch.
                        var                             uninstallKey                                = localMachine.OpenSubKey( @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", true);
                        // Uninstall entries are named by the dashed code in braces, e.g.
                        // {01234567-89ab-cdef-0123-456789abcdef}; an empty unpacked code gives
                        // "{}".
                        var                             productName                                 = "{"+productCode+"}";

                        uninstallKey      ?.DeleteSubKey( productName );
                        CleanupProtocol.WriteProtocolEntry( "Removed key " + uninstallKey + "\\"+productName );
                    }
                    catch ( Exception )
                    {}
                }

                // The upgrade-code key is removed only after the loop, because the loop reads its
                // value names. The values it holds do not block DeleteSubKey; only child keys do.
                try
                {
                    upgradeCodesRegistryKey ?.DeleteSubKey( registryUpgradeCode );
                    CleanupProtocol.WriteProtocolEntry( "Removed key " + upgradeCodesRegistryKey + "\\"+registryUpgradeCode );
                }
                catch ( Exception )
                {}
                
                // Removes the HKLM copy too, whichever hive supplied productCodesSubKey.
                try
                {
                    var                                 upgradeCodes                                = localMachine.OpenSubKey( @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UpgradeCodes", true );
                    upgradeCodes      ?.DeleteSubKey( registryUpgradeCode );
                    CleanupProtocol.WriteProtocolEntry( "Removed key " + upgradeCodes + "\\" + registryUpgradeCode );
                }
                catch ( Exception )
                {}

                return true;
            }
            catch ( Exception )
            {
                // Ignored.
            }

            return false;
        }

        /// <summary>
        /// Clears one packed product code from the HKCR Features and Products keys and from every
        /// UserData subkey under HKLM. Each stage has its own try block, so a failure in one stage
        /// still lets the later ones run; whenever the method returns, it returns true.
        /// </summary>
        private static bool RemoveMsiRemainsFromRegistryProductCode( string registryProductCode )
        {
            var                                         classesRoot                                 = RegistryKey.OpenBaseKey( RegistryHive.ClassesRoot, RegistryView.Registry64 );
            {
                try
                {
                    var                                 upgradeCodesRegistryKey                     = classesRoot.OpenSubKey( FeaturesRegistryKey, true );
                    // The Features entry goes through DeleteSubKey, which fails if it has child
                    // keys, while the Products entry below is removed with DeleteSubKeyTree.
                    upgradeCodesRegistryKey      ?.DeleteSubKey( registryProductCode );
                    CleanupProtocol.WriteProtocolEntry( "Removed key " + upgradeCodesRegistryKey + "\\" + registryProductCode );
                }
                catch ( Exception )
                {}

                try
                {
                    var                                 uninstallKey                                = classesRoot.OpenSubKey( ProductsRegistryKey, true );
                    uninstallKey      ?.DeleteSubKeyTree( registryProductCode );
                    CleanupProtocol.WriteProtocolEntry( "Removed key " + uninstallKey + "\\" + registryProductCode );
                }
                catch ( Exception )
                {}

                try
                {
                    var                                 localMachine                                = RegistryKey.OpenBaseKey( RegistryHive.LocalMachine, RegistryView.Registry64 );
                    // Opened without write access; only its Components and Products children are
                    // reopened writable. Each subkey name, such as a SID, groups one set of
                    // installer data.
                    var                                 uninstallKey                                = localMachine.OpenSubKey( @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData" );

                    if ( uninstallKey != null )
                    { 
                        foreach ( var userDataKeyName in uninstallKey.GetSubKeyNames() )
                        {
                            var                         componentKeyName                            = userDataKeyName+@"\Components";

                            try
                            {
                                // If this user-data key has no Components child, OpenSubKey
                                // returns null and the components stage is skipped; if the open
                                // throws, the catch absorbs it. Either way the loop goes on to the
                                // Products stage.
                                var                     componentsKey                               = uninstallKey.OpenSubKey( componentKeyName, true );

                                if ( componentsKey != null )
                                {
                                    var                 componentKeysToDelete                       = new List<string>();

                                    // A component key counts as the product's when it holds a
                                    // value named by the packed product code. Matching keys are
                                    // only collected in this pass and deleted in the next one, so
                                    // the scan and the deletes stay apart. The whole component key
                                    // is removed, including any other values it holds.
                                    foreach ( var currentComponentKeyName in componentsKey.GetSubKeyNames() )
                                    {
                                        var             currentComponentKey                         = componentsKey.OpenSubKey( currentComponentKeyName );

                                        if ( currentComponentKey != null && currentComponentKey.GetValue( registryProductCode ) != null )
                                        {
                                            componentKeysToDelete.Add( currentComponentKeyName );
                                        }
                                    }

                                    foreach ( var componentKeyToDelete in componentKeysToDelete )
                                    {
                                        try
                                        {
                                            // Each component delete is isolated, so one locked key
                                            // does not stop the rest.
                                            componentsKey.DeleteSubKeyTree( componentKeyToDelete );
                                            CleanupProtocol.WriteProtocolEntry( "Removed key " + componentsKey + "\\" + componentKeyToDelete );
                                        }
                                        catch ( Exception )
                                        {}
                                    }
                                }
                            }
                            catch ( Exception )
                            {}

                            try
                            {
                                // Removes the product's whole tree under this user-data key's
                                // Products, in a try block separate from the components stage.
                                var                     componentKeyName2                           = userDataKeyName+@"\Products";
                                var                     componentsKey2                              = uninstallKey.OpenSubKey( componentKeyName2, true );

                                if ( componentsKey2 != null )
                                {
                                    try
                                    {
                                        componentsKey2.DeleteSubKeyTree( registryProductCode );
                                        CleanupProtocol.WriteProtocolEntry( "Removed key " + componentsKey2 + "\\" + registryProductCode );
                                    }
                                    catch ( Exception )
                                    {}
                                }
                            }
                            catch ( Exception )
                            {}
                        }
                    }
                }
                catch ( Exception )
                {}

                return true;
            }
        }

        /// <summary>
        /// Packs a GUID into the registry digit order described at m_guidRegistryFormatPattern; the
        /// result is lowercase because Guid.ToString is.
        /// </summary>
        private static string ConvertToRegistryFormat(Guid productCode)
        {
            return Reverse(productCode, m_guidRegistryFormatPattern);
        }

        /// <summary>
        /// Unpacks a 32-character code into a dashed lowercase GUID string, e.g.
        /// 76543210BA98FEDC1032547698BADCFE becomes 01234567-89ab-cdef-0123-456789abcdef. A null
        /// input, any other length, or a string that Guid.Parse rejects gives string.Empty instead
        /// of an exception.
        /// </summary>
        private static string ConvertFromRegistryFormat(string upgradeCode)
        {
            if (upgradeCode == null || upgradeCode.Length != 32)
            {
                return string.Empty;
            }

            try
            {
                var guidString = Reverse(upgradeCode, m_guidRegistryFormatPattern);
                var guid = Guid.Parse(guidString);
                return guid.ToString();
            }
            catch
            {
                // Ignore
            }

            return string.Empty;
        }

        /// <summary>
        /// Strips dashes from value.ToString(), then appends each slice of pattern size with its
        /// characters in reverse order, using LINQ's Reverse on the substring. The pattern's
        /// lengths must not add up to more than the stripped length, or Substring throws. Callers
        /// meet this by passing a Guid, which gives 32 digits, or a string already checked to be 32
        /// characters.
        /// </summary>
        private static string Reverse(
            object value,
            params int[] pattern)
        {
            var completeString = value.ToString().Replace( "-", "" );
            var stringBuilder = new StringBuilder();
            var currentIndex = 0;

            foreach (var segmentSize in pattern)
            {
                stringBuilder.Append(completeString.Substring(currentIndex, segmentSize).Reverse().ToArray());
                currentIndex += segmentSize;
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Deletes a fixed list of machine-wide keys in the 64-bit view, so 32-bit registrations
        /// are reached only through their WOW6432Node paths listed here. The entries do not depend
        /// on each other: an absent key throws inside RemoveKey and is skipped, so the order of the
        /// list does not matter.
        /// </summary>
        internal static void RemoveDiverseRegistryKeys()
        {
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\Classes\CyterenUcc.UCOfficeIntegration" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\Classes\CyterenUcc.UCOfficeIntegration.1" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\Clients\Internet Call\CYTEREN UCC Client" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\Clients\Internet Call\CYTEREN" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\IM Providers\CyterenUcClient" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\IM Providers\Cyteren" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\WOW6432Node\IM Providers\CyterenUcClient" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\WOW6432Node\IM Providers\Cyteren" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\MAYComputer\eDocPrintPro\Def\CYTEREN Fax" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\MAYComputer\eDocPrintPro\Man\CYTEREN Fax" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\MAYComputer\eDocPrintPro\CYTEREN Fax" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\Microsoft\Office\Outlook\Addins\SF.UcClient.OutlookConnector.AddinModule" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\WOW6432Node\Microsoft\Office\Outlook\Addins\SF.UcClient.OutlookConnector.AddinModule" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Print\Printers\CYTEREN Fax" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\WOW6432Node\Microsoft\Windows NT\CurrentVersion\Print\Printers\CYTEREN Fax" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\CYTEREN\UC_CLIENT" );
            RemoveKey( RegistryHive.LocalMachine,@"SOFTWARE\CYTEREN\APP" );
            RemoveKey( RegistryHive.LocalMachine,@"SYSTEM\CurrentControlSet\Control\Print\Environments\Windows x64\Drivers\Version-3\CYTEREN Fax" );
            RemoveKey( RegistryHive.LocalMachine,@"SYSTEM\CurrentControlSet\Control\Print\Printers\CYTEREN Fax" );
            RemoveKey( RegistryHive.LocalMachine,@"SYSTEM\CurrentControlSet\Services\EventLog\Application\CYTEREN" );
            RemoveKey( RegistryHive.LocalMachine,@"SYSTEM\CurrentControlSet\Services\EventLog\Application\CyterenTspRegistryService" );
            RemoveKey( RegistryHive.LocalMachine,@"SYSTEM\CurrentControlSet\Services\EventLog\Application\CyterenUccApiRegistryService" );
            RemoveKey( RegistryHive.LocalMachine,@"SYSTEM\CurrentControlSet\Services\EventLog\CYTEREN" );
            RemoveKey( RegistryHive.LocalMachine,@"SYSTEM\CurrentControlSet\Services\CyterenTspRegistryService" );
            RemoveKey( RegistryHive.LocalMachine,@"SYSTEM\CurrentControlSet\Services\CyterenUccApiRegistryService" );
            RemoveKey( RegistryHive.ClassesRoot, @"cyteren.callto" );
        }

        /// <summary>
        /// Runs RemoveUserValues on each subkey of HKEY_USERS, which holds only the hives currently
        /// loaded; profiles that are not loaded are left as they are.
        /// </summary>
        internal static void RemoveDiverseRegistryKeysForUsers()
        {
            var                                         usersRootKey                                = RegistryKey.OpenBaseKey( RegistryHive.Users, RegistryView.Registry64 );

            foreach ( var userKeyName in usersRootKey.GetSubKeyNames() )
            {
                // If OpenSubKey returns null, the null reaches the helpers, whose try blocks
                // absorb the exceptions it causes.
                var                                     userKey                                     = usersRootKey.OpenSubKey( userKeyName, true );
                RemoveUserValues( userKey );
            }
        }

        /// <summary>
        /// Removes run-at-startup and printer values first and then whole keys, all relative to the
        /// given user hive; each call is independent, and missing entries are skipped without
        /// notice.
        /// </summary>
        internal static void RemoveUserValues( RegistryKey userKey )
        {
            RemoveValue( userKey, @"Software\Microsoft\Windows\CurrentVersion\Run", "CyterenUcClient" );
            RemoveValue( userKey, @"Software\Microsoft\Windows\CurrentVersion\Run", "Cyteren" );
            RemoveValue( userKey, @"Software\Microsoft\Windows NT\CurrentVersion\Devices", "CYTEREN Fax" );
            RemoveValue( userKey, @"Software\Microsoft\Windows NT\CurrentVersion\PrinterPorts", "CYTEREN Fax" );
            RemoveKey(   userKey, @"Software\Classes\cyteren.callto" );
            RemoveKey(   userKey, @"Software\IM Providers\CyterenUcClient" );
            RemoveKey(   userKey, @"Software\IM Providers\Cyteren" );
            RemoveKey(   userKey, @"Software\MAY Computer\eDocPrintPro\CYTEREN Fax" );
            RemoveKey(   userKey, @"Software\Microsoft\Office\Outlook\Addins\SF.UcClient.OutlookConnector.AddinModule");
            RemoveKey(   userKey, @"Software\CYTEREN\APP" );
            RemoveKey(   userKey, @"Software\CYTEREN\UC_CLIENT" );
        }

        /// <summary>
        /// DeleteSubKeyTree throws when the key is absent or access is denied; the exception is
        /// swallowed before the log call, so the log lists only keys that were actually removed.
        /// </summary>
        internal static void RemoveKey( RegistryHive hive, string subkey )
        {
            var                                         localMachine                                = RegistryKey.OpenBaseKey( hive, RegistryView.Registry64 );
            try
            {
                localMachine.DeleteSubKeyTree( subkey );
                CleanupProtocol.WriteProtocolEntry( "Removed key " + localMachine + "\\" + subkey );
            }
            catch ( Exception )
            {}
        }
        
        /// <summary>
        /// Like the hive overload, but relative to a parent key that is already open, such as a
        /// user hive; a null parent also ends in the catch.
        /// </summary>
        internal static void RemoveKey( RegistryKey parentKey, string subkey )
        {
            try
            {
                parentKey.DeleteSubKeyTree( subkey );
                CleanupProtocol.WriteProtocolEntry( "Removed key " + parentKey + "\\" + subkey );
            }
            catch ( Exception )
            {}
        }

        /// <summary>
        /// Deletes one value under subkeyName. An absent subkey returns early, and an absent value
        /// makes DeleteValue throw, which is swallowed before logging, so only real removals reach
        /// the log.
        /// </summary>
        internal static void RemoveValue( RegistryKey parentKey, string subkeyName, string valueName )
        {
            try
            {
                var                                     subkey                                      = parentKey.OpenSubKey( subkeyName, true );
                if ( subkey == null )
                {
                    return;
                }
                subkey      ?.DeleteValue( valueName );
                CleanupProtocol.WriteProtocolEntry("Removed value " + subkey + "\\" + valueName);
            }
            catch ( Exception )
            {
                // Ignored
            }
        }
        
        /// <summary>
        /// Hive-based counterpart of the overload above; it first opens the base key in the 64-bit
        /// view.
        /// </summary>
        internal static void RemoveValue( RegistryHive hive, string subkeyName, string valueName )
        {
            var                                         localMachine                                = RegistryKey.OpenBaseKey( hive, RegistryView.Registry64 );

            try
            {
                var                                     softwareKey                                 = localMachine.OpenSubKey( subkeyName, true );
                if ( softwareKey == null )
                {
                    return;
                }
                softwareKey      ?.DeleteValue( valueName );
                CleanupProtocol.WriteProtocolEntry( "Removed value " + softwareKey + "\\" + valueName );
            }
            catch ( Exception )
            {
                // Ignored
            }
        }
    }
}
