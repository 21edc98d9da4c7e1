/*
 * Applies the stored country code and starts the application on its main window. A helper moves
 * work onto a control's UI thread.
 */
using System;
using System.Windows.Forms;
using CylaRio.Domain;

namespace CylaRio.GUI
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An empty setting keeps the built-in default of PhoneNumber.countryCode.
            if (!Properties.Settings.Default.CountryPrefix.Equals(String.Empty))
            {
                PhoneNumber.countryCode = Properties.Settings.Default.CountryPrefix;
            }
            Application.Run(new StartSplash());
        }

        /// <summary>
        /// Runs the action on the control's own thread: directly when already there, else through Invoke.
        /// </summary>
        internal static void InvokeIfRequired(Control control, MethodInvoker action)
        {
            if (control.InvokeRequired)
            {
                // Invoke blocks the calling thread until the action has run on the UI thread.
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
