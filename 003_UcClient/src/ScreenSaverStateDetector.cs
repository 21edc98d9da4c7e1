/*
 * Watches the screen saver by polling on a thread-pool timer every two seconds, starting two
 * seconds after construction. Each tick asks Windows whether a screen saver is running and
 * compares the answer with the last one; only a change raises ScreensaverStateChanged, together
 * with a registry read of whether the saver locks the session. Handlers run on a timer thread, not
 * the UI thread.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace UcClient
{
    public delegate void ScreensaverStateChangedHandler(bool isRunning, bool isSecure);

    /// <summary>
    /// Polls whether the screen saver runs (SystemParametersInfo SPI_GETSCREENSAVERRUNNING) and
    /// whether it locks the session (HKCU\Control Panel\Desktop ScreenSaverIsSecure) and reports
    /// each change. Where the Windows call is not available, polling stops and nothing is reported.
    /// </summary>
    public sealed class ScreenSaverStateDetector : IDisposable
    {
        private const uint SPI_GETSCREENSAVERRUNNING = 0x0072;
        private const int PollIntervalMilliseconds = 2000;

        private readonly Timer m_timer;
        /// <summary>
        /// Starts false, so a saver already running at construction is reported on the first tick.
        /// </summary>
        private bool m_isRunning;

        public event ScreensaverStateChangedHandler ScreensaverStateChanged;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SystemParametersInfo(uint action, uint param, ref bool result, uint winIni);

        public ScreenSaverStateDetector()
        {
            m_timer = new Timer(OnTimer, null, PollIntervalMilliseconds, PollIntervalMilliseconds);
        }

        private void OnTimer(object state)
        {
            bool isRunning = false;
            try
            {
                SystemParametersInfo(SPI_GETSCREENSAVERRUNNING, 0, ref isRunning, 0);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // Stops the timer for good; later ticks are not scheduled.
                m_timer.Change(Timeout.Infinite, Timeout.Infinite);
                return;
            }
            if (isRunning == m_isRunning)
                return;
            m_isRunning = isRunning;
            // The lock setting is read at the moment of the change, not cached.
            ScreensaverStateChanged?.Invoke(isRunning, IsSecure());
        }

        private static bool IsSecure()
        {
            using (RegistryKey desktop = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop"))
                return (desktop?.GetValue("ScreenSaverIsSecure") as string) == "1";
        }

        public void Dispose()
        {
            // A tick already running may still raise the event after this.
            m_timer.Dispose();
        }
    }
}
