/*
 * Turns logon start on or off by writing or removing a value, named after the product, under the
 * current user's Run key.
 */
using Microsoft.Win32;

namespace CylaRio.Service
{
    /// <summary>Starts the program with the user's logon through the user's Run key.</summary>
    public class RegistryService
    {
        private const string RUN_KEY = @"Software\Microsoft\Windows\CurrentVersion\Run";

        private readonly string productName;
        private readonly string exePath;

        public RegistryService(string productName, string exePath)
        {
            this.productName = productName;
            this.exePath = exePath;
        }

        public bool Autostart
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RUN_KEY))
                {
                    // A missing key counts as off.
                    return key?.GetValue(productName) != null;
                }
            }
            set
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RUN_KEY))
                {
                    // The path is quoted so that a path with spaces still starts. The value is
                    // deleted only when present, since DeleteValue throws for a missing name.
                    if (value)
                        key.SetValue(productName, "\"" + exePath + "\"");
                    else if (key.GetValue(productName) != null)
                        key.DeleteValue(productName);
                }
            }
        }
    }
}
