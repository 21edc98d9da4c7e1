/*
 * Derives a machine id as the SHA-256 hex of the Windows MachineGuid registry value, wrapping any
 * failure in LicenseException.
 */
using LicenseProxyClient.Api.Exception;
using Microsoft.Win32;
using System;
namespace LicenseProxyClient.Bean
{
    class HardwareIdComponentBean
    {
        public string GetHardwareId()
        {
            try
            {
                RegistryKey machineGuidKey = null;
                // Choosing the view from the OS bitness means a 32-bit process on 64-bit Windows
                // still reads the 64-bit hive rather than the redirected one.
                if (Environment.Is64BitOperatingSystem)
                {
                    machineGuidKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                }
                else
                {
                    machineGuidKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }

                machineGuidKey = machineGuidKey.OpenSubKey("SOFTWARE\\\\Microsoft\\\\Cryptography");
                return HashComponentBean.CreateSha256Hash(machineGuidKey.GetValue("MachineGuid").ToString());
            }
            catch (Exception e)
            {
                throw new LicenseException("Could not fetch windows hardware id", e);
            }
        }
    }
}
