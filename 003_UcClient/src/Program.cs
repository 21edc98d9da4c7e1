/*
 * Starts the desktop client. It moves older logging folders, registry values, settings and a
 * legacy password to their current places, then sets up localization and DevExpress skins. After
 * that it either forwards command-line requests to an instance that is already running (over WCF)
 * and exits, or, as the only instance, runs the main form. Main drives all of this and calls each
 * helper in a fixed order: settings must be loaded before the password migration, log level,
 * localization and skin steps, because those read them. A named mutex kept in a static field
 * decides whether this process is the first instance, and later instances broadcast a window
 * message and quit. Crashes go through DumpUnhandledException, which writes a minidump and builds
 * a support package; the file also holds a skin-registering component and a COM class factory that
 * hands out one shared integration object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net.Security;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.UserSkins;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using UccAPI;
using UccApiUtils;
using UccNlog;
using UccSettingsUtils;
using UccWrapper;
using UccWrapper.UccServiceReference;
using Binding = System.ServiceModel.Channels.Binding;

namespace UcClient
{
    internal static class Program
    {
        /// <summary>
        /// Class logger shared by Main and every helper below, including the crash handlers.
        /// </summary>
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static and never disposed, so the named mutex stays referenced for the whole process
        /// life. A local variable could be garbage collected and free the name, letting a later
        /// instance think it is the first.
        /// </summary>
        private static Mutex m_appMutex;

        /// <summary>
        ///     The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            //
            // Remove old logging directory UccClient if it exists, otherwise backup it.
            //
            NLogConfigurator.RenameLoggingDirectory("UccClient", "App", true);
            // Configured right after the rename so logging writes under the "App" name from the
            // first message. The archive count is read before LoadSettings runs, so it comes from
            // the values present at this point.
            NLogConfigurator.Configure("App", true, Properties.Settings.Default.MaxCountArchiveFiles);

            //
            // Renamed registry key for HKCU/Software/Cyteren/UC_Client to HKCU/SOFTWARE/CYTEREN/APP 
            //
            try
            {
                // Opened read-only. If the new key already exists, the whole migration is skipped,
                // so in practice it runs once per user.
                var keySoftwareCyterenApp = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\CYTEREN\APP", false);
                if (keySoftwareCyterenApp == null)
                {
                    // HKCU/SOFTWARE/CYTEREN/APP doesn't exist -> check if HKCU/Software/Cyteren/UC_Client exists
                    var keySoftwareCyterenUcClient = Registry.CurrentUser.OpenSubKey(@"Software\CYTEREN\UC_Client", false);
                    // Migration happens only when the old key exists and the new one does not; a
                    // fresh install has neither and skips this block.
                    if (keySoftwareCyterenUcClient != null)
                    {
                        // create HKCU/SOFTWARE/CYTEREN/APP
                        keySoftwareCyterenApp = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\CYTEREN\APP");

                        // copy value AnonymousErrorReportingId
                        try
                        {
                            // GetValue returns null for a missing value and SetValue rejects null
                            // with an exception, so the empty catch is what makes a missing value
                            // harmless.
                            keySoftwareCyterenApp?.SetValue("AnonymousErrorReportingId", keySoftwareCyterenUcClient.GetValue("AnonymousErrorReportingId"));
                        }
                        catch (Exception)
                        {
                            // ignore if value does not exist in UC_Client
                        }

                        // copy value AutoStart
                        try
                        {
                            // The value is read and written under the same name "Autostart", so
                            // only the key path changes.
                            keySoftwareCyterenApp?.SetValue("Autostart", keySoftwareCyterenUcClient.GetValue("Autostart"));
                        }
                        catch (Exception)
                        {
                            // ignore if value does not exist in UC_Client
                        }

                        // close and remove HKCU/Software/Cyteren/UC_Client
                        keySoftwareCyterenUcClient.Close();
                        // CreateSubKey opens the existing parent key so the old child can be
                        // deleted. Any failure here, as elsewhere in this block, is swallowed by
                        // the outer catch.
                        Registry.CurrentUser.CreateSubKey(@"Software\Cyteren")?.DeleteSubKey("UC_Client");
                    }
                }
            }
            catch (Exception)
            {
                // avoid messing a clean install -> ignore
            }

            //
            // Make sure compatibility settings are disabled for old client.
            //
            FormMain.RemoveAppCompatibilitySettings();

            //
            // WindowsForms Startup
            //
            Application.EnableVisualStyles();
            // WinForms only accepts this before the first window is created, which is why it runs
            // before any message box or form.
            Application.SetCompatibleTextRenderingDefault(false);

            // Enable DPI handling of DevExpress controls
            WindowsFormsSettings.SetDPIAware();

            // Enable support of the Ribbon and Docking managers within MDI forms
            WindowsFormsSettings.FormThickBorder = true;
            // These DevExpress global settings must be in place before the first form is
            // constructed, so they sit ahead of the command-line handling and FormMain.
            WindowsFormsSettings.MdiFormThickBorder = true;

            // Fatal is NLog's highest level, so these banner lines appear regardless of the level
            // applied later by SetLogLevel.
            m_logger.Fatal("----------------------------------------------------------------------------------------------");
            m_logger.Fatal("Log begin");

            // Log version information
            LogVersionInformation();

            // The name shows up in log lines and makes UI-thread entries distinguishable from
            // worker threads.
            Thread.CurrentThread.Name = "MainGUI";

            //
            // UI REALLY crashed. We try to print what's wrong.
            //
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Registered after logging is configured so the handler can log and dump. It records
            // the crash but does not keep the process alive.
            currentDomain.UnhandledException += CurrentDomain_UnhandledException;


            //
            // This fixes a unremarked change introduced between version 1.3.0.3 and 2.0.0.196).
            // The settings directory used by the client is C:\Users\<user>\AppData\Roaming\CYTEREN.UC_Client_<hash>\, where hash was an application assembly hash.
            // The new setting directory is C:\Users\<user>\AppData\Roaming\CYTEREN.App\, without any hash.
            //
            // If the client is updated via ClickOnce to a version with hash, we have no settings. With the new settings directory we fix this
            // and use again the settings directory with the hash (if it exists).
            //
            UpdateFromUccClient();

            // Runs after UpdateFromUccClient because it reads user.config from the renamed "App"
            // settings directory.
            LoadSettings();

            // Needs the loaded settings, since it reads and clears the legacy Password value.
            MigratePassword();

            // Applied again now that the user's own settings are loaded; the earlier call inside
            // LogVersionInformation ran before LoadSettings.
            NLogConfigurator.SetLogLevel(Properties.Settings.Default.LogLevel);

            // Do some IO to detect .net framework versions and bitness.
            // We also determine this within installer, but just in case...
            UccUtils.DetectDotNetFrameworkVersions();

            // Force loading of skin resources(most often flights, conferences or callme).
            UccUtils.LoadResources();

            // Must come before any localized message box, including those shown by
            // ParseAndHandleCommandLineArgs below.
            InitializeLocalization();
            // Skins and default fonts have to be set before the first XtraMessageBox or form is
            // drawn.
            InitializeDevExpressUiAndSkins();

            // A true result means the request was forwarded, help was shown or the process was
            // started with "-Embedding"; the main window is never created in that case.
            if (ParseAndHandleCommandLineArgs(args))
            {
                // Application will close after handling command line arguments
                m_logger.Fatal("Bye");
                m_logger.Fatal("----------------------------------------------------------------------------------------------");
                return;
            }

            // Check if current user can write to temp directory
            var tempDir = Path.GetTempPath();
            // Checked before the single-instance test, so a second instance with an unwritable
            // temp folder shows this error instead of waking the first one.
            if (!UccApiUtils.UccApiUtils.IsDirectoryWritable(tempDir))
            {
                // Resource strings hold a literal backslash-n, replaced here with a real line
                // break; {0} is filled with the temp path.
                XtraMessageBox.Show(string.Format(UccUtils.GetString("ErrorTempDirectoryAccessDenied").Replace("\\n", Environment.NewLine), tempDir),
                    UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //
            // Check if an UC Client is already running
            //
            if (!IsFirstUcClientStarted())
            {
                //
                // Another instance of UCClient is already running
                //   -> Signal existing instance (broadcast) that user wants to show the dialog
                //
                //
                TriggerRunningInstanceToPopUp();

                // bye
                m_logger.Fatal("Bye");
                m_logger.Fatal("----------------------------------------------------------------------------------------------");
                return;
            }

            // Created only by the first instance, after the mutex check, and closed near the end
            // of Main once the UI has exited.
            IntPtr semaphoreRunningInstance = CreateRunningInstanceSemaphoreForDetectionByInstaller();

            //
            // Run the application unless there are startup errors.
            //
            try
            {
                m_logger.Fatal("----------------------------------------------------------------------------------------------");
                m_logger.Fatal("Initialize main window");

                // Make sure we catch all non-caught exceptions
                try
                {
                    // A tracking setup failure is logged and ignored so the client still starts.
                    TrackingUtils.InitTracking();
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Could not intialize AppCenter", ex);
                }

                // Sent even when InitTracking failed above.
                TrackingUtils.TrackEvent(TrackedEvent.StartApp);

                // Application.Run blocks until the main form closes; everything after it is
                // shutdown work.
                var formMain = new FormMain();
                Application.Run(formMain);
                // Mono's Application.Exit closes the main form without FormClosed, so its connection's
                // Dispose (WCF host closed, UpAndRunning=0) runs here; after FormClosed it returns at once.
                formMain.ServerConnection.Dispose();

                // switch compatibility settings back to previous value, see comment in the function for more details.
                FormMain.RemoveAppCompatibilitySettings();
            }
            catch (FileNotFoundException fnfEx)
            {
                // Special Exception handling
                HandleFileNotFoundException(fnfEx);
            }
            catch (PanelLayoutCorruptException)
            {
                // handled within PanelManager which will reset layout but show a dialog to the user.
                m_logger.Error("Panel layout or skin corrupt");
            }
            catch (Exception ex)
            {
                // Read inside the catch because settings were loaded successfully if execution got
                // this far.
                var writeFullDump = Properties.Settings.Default.LogWriteFullDump;
                var errorId = DumpUnhandledException(ex, writeFullDump);

                m_logger.ErrorException("Show exception", ex);
                // The TopMost owner form keeps the error in front of other windows. The second
                // format value is what DumpUnhandledException returns: the support package zip
                // name, or an empty string when packaging failed.
                MessageBox.Show(new Form {TopMost = true}, string.Format(UccUtils.GetString("MessageUnhandledException").Replace("\\n", Environment.NewLine), ex.Message, errorId),
                    UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            m_logger.Trace("Close semaphore for detecting running instance");
            // Zero means creation failed and the helper's catch left the initial value, so there
            // is nothing to close.
            if (semaphoreRunningInstance != IntPtr.Zero) InteropUtils.CloseHandle(semaphoreRunningInstance);

            m_logger.Fatal("Bye");
            m_logger.Fatal("----------------------------------------------------------------------------------------------");
            m_logger.Fatal("Application closed successfully.");
            m_logger.Fatal("----------------------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Writes startup diagnostics: the assembly version, machine and user names, OS and
        /// bitness, runtime version, server-OS and RDP state.
        /// </summary>
        private static void LogVersionInformation()
        {
            // Log UI version
            var v = Assembly.GetExecutingAssembly().GetName().Version;
            var version = "v" + v.Major + "." + v.Minor + "." + v.Build + "." + v.Revision;
            m_logger.Fatal("Version: {0}", version);

            // set log level from properties
            NLogConfigurator.SetLogLevel(Properties.Settings.Default.LogLevel);

            // Log Windows user name
            m_logger.Fatal("Machine: {0}, User: {1}", Environment.MachineName, Environment.UserName);

            // Log some environment information
            m_logger.Fatal("OS: {0}, 64bit OS: {1}, 64bit process: {2}, .NET runtime: {3}",
                Environment.OSVersion, Environment.Is64BitOperatingSystem, Environment.Is64BitProcess, Environment.Version);

            // Log more environment information
            m_logger.Fatal("Is Server OS: {0}, is running in RDP session: {1}", UccUtils.IsWindowsServer(), UccUtils.IsRunningInRdpSession());
        }

        /// <summary>
        /// Renames an older "UccClient" settings directory to "App". The helper returns true only
        /// when it actually renamed something, so the log line appears at most on the migrating
        /// start.
        /// </summary>
        private static void UpdateFromUccClient()
        {
            // rename directory UccClient to App in AppData\Roaming
            if (UccSettingsLoader.RenameSettingsDirectory("UccClient", "App"))
            {
                m_logger.Info("Renamed settings directory");
            }
        }

        /// <summary>
        /// Layers the settings. An existing user.config is loaded as is; otherwise older framework
        /// settings are upgraded, written out as user.config and optionally overlaid with a custom
        /// default file. A forced file is then applied on every start, so its values override
        /// anything the user changed; for example, a value set in both files ends up as the forced
        /// one.
        /// </summary>
        private static void LoadSettings()
        {
            // Check if settings already exist and migrate if necessary
            if (UccSettingsLoader.ExistsSettingsFile("App", "user.config"))
            {
                // Load settings from new settings file
                try
                {
                    // If loading fails, the in-memory defaults stay in effect and startup
                    // continues.
                    UccSettingsLoader.LoadSettings(Properties.Settings.Default, "App", "user.config");
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Could not load settings from user.config file", ex);
                }
            }
            else
            {
                // Migrate settings from old settings files and upgrade them if necessary
                try
                {
                    // Upgrade pulls values from a previous version's settings store; clearing the
                    // flag keeps it from running again once saved.
                    if (Properties.Settings.Default.UpgradeSettingsRequired)
                    {
                        m_logger.Trace("Upgrade settings");
                        Properties.Settings.Default.Upgrade();
                        Properties.Settings.Default.UpgradeSettingsRequired = false;
                    }

                    // Move settings from old settings file to new one. After this the old file can be deleted
                    m_logger.Trace("Move settings to new settings file");
                    // After this save, ExistsSettingsFile is true on the next start, so this
                    // migration branch normally runs only once.
                    UccSettingsLoader.SaveSettings(Properties.Settings.Default, "App", "user.config");
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Could not upgrade old settings.", ex);
                }

                // Load settings if special settings are provided
                try
                {
                    // The custom default file is only consulted on the start that creates
                    // user.config, so later user changes are not overwritten by it.
                    var customDefaultFile = UccUtils.ApplicationPath() + @"CustomDefaultUser.config";
                    if (File.Exists(customDefaultFile))
                    {
                        m_logger.Info("Import custom default settings from file {0}", customDefaultFile);
                        UccSettingsLoader.ImportSettings(Properties.Settings.Default, customDefaultFile);
                        UccSettingsLoader.SaveSettings(Properties.Settings.Default, "App", "user.config");
                    }
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Could not import custom default settings", ex);
                }
            }

            // Check for network deployment settings
            try
            {
                // Unlike the default file, this is imported on every start and saved straight back
                // into user.config.
                var customForcedFile = UccUtils.ApplicationPath() + @"CustomForcedUser.config";
                if (File.Exists(customForcedFile))
                {
                    m_logger.Info("Import custom forced settings from file {0}", customForcedFile);
                    UccSettingsLoader.ImportSettings(Properties.Settings.Default, customForcedFile);
                    UccSettingsLoader.SaveSettings(Properties.Settings.Default, "App", "user.config");
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Could not import custom forced settings", ex);
            }
        }

        /// <summary>
        /// Maps the Windows UI language to a supported UI language. German, Dutch and French pass
        /// through, and anything else falls back to "en"; for example Italian "it" gives "en".
        /// </summary>
        internal static string GetDefaultLanguageCodeUi()
        {
            var lang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            switch (lang)
            {
                case "de":
                case "nl":
                case "fr":
                    return lang;

                default:
                    // English is using default
                    return "en";
            }
        }

        /// <summary>
        /// Same mapping for date and number formatting, except Dutch becomes the specific culture
        /// "nl-NL". For example a Dutch system gets "nl" for texts but "nl-NL" for formats.
        /// </summary>
        internal static string GetDefaultLanguageCodeTimeAndDate()
        {
            var lang = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            switch (lang)
            {
                case "de":
                case "fr":
                    return lang;

                case "nl":
                    return "nl-NL";

                default:
                {
                    // English is using default
                    return "en";
                }
            }
        }

        /// <summary>
        /// Turns the legacy Password setting into ProtectedPassword. The legacy value is decrypted,
        /// converted to a SecureString and protected again. An existing ProtectedPassword is kept
        /// as is. A decrypt or protect failure empties ProtectedPassword, and the legacy Password
        /// is always cleared in memory afterwards.
        /// </summary>
        private static void MigratePassword()
        {
            // migrate old password setting if it exists
            try
            {
                if (!string.IsNullOrEmpty(Properties.Settings.Default.Password))
                {
                    if (string.IsNullOrEmpty(Properties.Settings.Default.ProtectedPassword))
                    {
                        Properties.Settings.Default.ProtectedPassword =
                            PasswordEncryption.ProctectSecureString(PasswordEncryption.StringToSecureString(PasswordEncryption.Decrypt(Properties.Settings.Default.Password)));
                    }
                }
            }
            catch (Exception)
            {
                Properties.Settings.Default.ProtectedPassword = string.Empty;
            }
            Properties.Settings.Default.Password = string.Empty;
        }

        /// <summary>
        /// Fills missing language settings from the Windows UI language and applies them to the
        /// main thread. An empty UI code resets both codes; an empty date code alone resets only
        /// that one. For example, a fresh start on French Windows sets "fr" for both.
        /// </summary>
        private static void InitializeLocalization()
        {
            // Initialize localization
            var currentUi = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            Thread.CurrentThread.CurrentCulture.ToString();
            if (string.IsNullOrEmpty(Properties.Settings.Default.LanguageCodeUI))
            {
                m_logger.Trace("Default UI culture: {0}", currentUi);
                Properties.Settings.Default.LanguageCodeUI = GetDefaultLanguageCodeUi();
                Properties.Settings.Default.LanguageCodeTimeAndDate = GetDefaultLanguageCodeTimeAndDate();
            }
            else if (string.IsNullOrEmpty(Properties.Settings.Default.LanguageCodeTimeAndDate))
            {
                m_logger.Trace("Default UI culture: {0}", currentUi);
                Properties.Settings.Default.LanguageCodeTimeAndDate = GetDefaultLanguageCodeTimeAndDate();
            }
            // The UI culture drives which resource strings UccUtils.GetString returns, while the
            // culture below drives date and number formatting.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Properties.Settings.Default.LanguageCodeUI);

            Thread.CurrentThread.CurrentCulture = new CultureInfo(Properties.Settings.Default.LanguageCodeTimeAndDate);
        }

        /// <summary>
        /// Registers the DevExpress skins and picks the user's skin. The base look and feel is set
        /// to PelviRix, and extra skins are loaded through UccSkinManager. The saved name is chosen
        /// only if it appears among them, and default fonts are taken from the skin's "Default"
        /// format.
        /// </summary>
        private static void InitializeDevExpressUiAndSkins()
        {
            // Skin initialization - Register XtraSkins
            var skinsAssembly = typeof(PelviRix).Assembly;
            // The skin assembly has to be registered before any skin name in it is assigned below.
            SkinManager.Default.RegisterAssembly(skinsAssembly);
            SkinManager.EnableFormSkins();

            // Select the current skin - see Options Form -> Look and Feel.
            // Make sure a skin is selected or InitSkinGallery will throw an application out of memory exception.
            if (string.IsNullOrEmpty(Properties.Settings.Default.SkinName))
            {
                // Ensures a saved skin name exists; it is stored back into settings, so it
                // persists when settings are saved.
                Properties.Settings.Default.SkinName = "CyterenDark";
            }
            // The base skin is always set to PelviRix; the user's saved skin is picked from
            // the extra skins below only if it is among them.
            UserLookAndFeel.Default.SkinName = "PelviRix";

            // Load additional skins using reflection.
            UccSkinManager.LoadSkins();

            // If the saved name is not in AvailableSkins, SelectedSkin is left as UccSkinManager
            // had it.
            foreach (var skinName in UccSkinManager.AvailableSkins)
            {
                if (skinName != Properties.Settings.Default.SkinName)
                {
                    continue;
                }
                UccSkinManager.SelectedSkin = skinName;
            }

            // Update font and size
            var defaultFormat = UccSkinManager.GetFormat("Default", "Default");
            // Regular and menu default fonts both come from the same "Default"/"Default" format,
            // so they always match.
            AppearanceObject.DefaultFont = new Font(defaultFormat.Font, defaultFormat.FontSize, defaultFormat.FontUnit);

            // Update menu font and size
            AppearanceObject.DefaultMenuFont = new Font(defaultFormat.Font, defaultFormat.FontSize, defaultFormat.FontUnit);
        }

        /// <summary>
        /// Runs in two phases: it first scans every argument into local values, then forwards at
        /// most one action to the running instance through WCF. Priority is serial fax, then phone
        /// number, then meeting id, then PDF files; the fax number is used only together with PDF
        /// files. It returns false only when no recognized argument set showInfo, which lets normal
        /// startup continue.
        /// </summary>
        private static bool ParseAndHandleCommandLineArgs(string[] args)
        {
            var phoneNumber = string.Empty;
            var faxNumber = string.Empty;
            var neonlinkUrl = string.Empty;
            var serialFaxInput = string.Empty;
            var serialFaxOutput = string.Empty;
            var numberConcurrentSerialFaxes = 1;

            var pdfFiles = new List<string>();
            var deletePdfAfterSending = false;
            var showHelp = false;
            var showInfo = false;
            var foundNotSupportedFileExtension = false;
            var notSupportedFileExtension = string.Empty;

            try
            {
                // Strips surrounding double quotes, single quotes and spaces from path and count
                // values.
                var charsToTrim = new[] {'"', ' ', '\''};
                // Prefixes are matched case-sensitively and only at the start of an argument. The
                // first matching branch wins, so an argument is handled by one branch only.
                foreach (var arg in args)
                {
                    m_logger.Info("arg: {0}", arg);

                    // sometimes args are passed as empty strings - has been seen when testing on Windows 10
                    if (string.IsNullOrEmpty(arg))
                    {
                        // ignore empty strings
                    }
                    //
                    // Embedding parameter should not be handled, because otherwise the parameter /PHONENUMBER or similar will get lost.
                    //
                    // Workaround for app crash seen with Windows 10 version 1803 build 17134 in server mode.
                    // The shell launches the client with parameter "-Embedding" in some cases, have not been
                    // able to find out which case causes this behavior, though.
                    //
                    else if (string.Compare(arg, "-Embedding", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        m_logger.Info("Launched as COM server, ignore any other parameters and terminate. Running instance will take care of.");
                        // Returns at once, so arguments after "-Embedding" are never examined and
                        // no window is created.
                        return true;
                    }
                    // phone number parameter
                    else if (arg.IndexOf("/PHONENUMBER=", StringComparison.Ordinal) == 0)
                    {
                        // For example "/PHONENUMBER=+4972112345678" yields "+4972112345678", which
                        // is then decoded from its callto-link form.
                        phoneNumber = arg.Substring("/PHONENUMBER=".Length);
                        m_logger.Info("Phonenumber param: ", phoneNumber);
                        phoneNumber = UccUtils.DecodeCalltoLinkPhoneNumber(phoneNumber);
                        m_logger.Info("Decoded param: ", phoneNumber);
                        showInfo = true;
                    }
                    // fax number parameter
                    else if (arg.IndexOf("/FAXNUMBER=", StringComparison.Ordinal) == 0)
                    {
                        faxNumber = arg.Substring("/FAXNUMBER=".Length);
                        m_logger.Info("Faxnumber param: ", faxNumber);
                        faxNumber = UccUtils.DecodeCalltoLinkPhoneNumber(faxNumber);
                        m_logger.Info("Decoded param: ", faxNumber);
                        showInfo = true;
                    }
                    else if (arg.IndexOf("/NEONURL=", StringComparison.Ordinal) == 0)
                    {
                        var searchString = "?meetingId=";
                        // Keeps everything after "?meetingId="; for example
                        // "/NEONURL=x?meetingId=abc" yields "abc".
                        neonlinkUrl = arg.Substring(arg.IndexOf(searchString, StringComparison.Ordinal) + searchString.Length);

                        m_logger.Info("Decoded param: ", neonlinkUrl);
                        showInfo = true;
                    }
                    // serial fax input parameter
                    else if (arg.IndexOf("/SERIALFAXINPUT=", StringComparison.Ordinal) == 0)
                    {
                        // For example /SERIALFAXINPUT="c:\test\test.csv" yields c:\test\test.csv
                        // without quotes.
                        serialFaxInput = arg.Substring("/SERIALFAXINPUT=".Length).Trim(charsToTrim);
                        m_logger.Info("Serial fax input: ", serialFaxInput);
                        showInfo = true;
                    }
                    else if (arg.IndexOf("/SERIALFAXOUTPUT=", StringComparison.Ordinal) == 0)
                    {
                        serialFaxOutput = arg.Substring("/SERIALFAXOUTPUT=".Length).Trim(charsToTrim);
                        m_logger.Info("Serial fax output file: ", serialFaxOutput);
                        showInfo = true;
                    }
                    else if (arg.IndexOf("/CONCURRENTFAXCOUNT=", StringComparison.Ordinal) == 0)
                    {
                        var count = arg.Substring("/CONCURRENTFAXCOUNT=".Length).Trim(charsToTrim);
                        var parsedCount = 0;
                        int.TryParse(count, out parsedCount);
                        // Only 1 to 10 is accepted. "3" gives 3, while "12" or "abc" keep the
                        // default of 1.
                        if (parsedCount >= 1 && parsedCount <= 10)
                        {
                            numberConcurrentSerialFaxes = parsedCount;
                        }
                        m_logger.Info("Count of concurrent serial faxes: ", numberConcurrentSerialFaxes);
                        showInfo = true;
                    }
                    else if (arg == "/DELETEPDFAFTERSENT")
                    {
                        m_logger.Info("Delete pdf files after fax has been sent");
                        // This flag alone does not set showInfo, so it has an effect only together
                        // with PDF or serial fax arguments.
                        deletePdfAfterSending = true;
                    }
                    else if (arg.ToLowerInvariant().EndsWith(".pdf"))
                    {
                        // The extension check is case-insensitive, so "A.PDF" is accepted as well.
                        pdfFiles.Add(arg);
                        m_logger.Info("PDF file: {0}", arg);
                        showInfo = true;
                    }
                    else if (arg == "/?" || arg == "/h")
                    {
                        m_logger.Info("Show help");
                        showHelp = true;
                        // showInfo is set so help is shown instead of a normal start.
                        showInfo = true;
                    }
                    // special case: found file extension, but it is not pdf
                    else if (!foundNotSupportedFileExtension)
                    {
                        // Only the first unsupported extension is recorded. Arguments without any
                        // extension, such as an unknown "/FOO", are ignored without a message.
                        try
                        {
                            // For example "report.docx" gives ".docx", which ends up in the
                            // message shown later.
                            notSupportedFileExtension = Path.GetExtension(arg);
                            if (!string.IsNullOrEmpty(notSupportedFileExtension))
                            {
                                m_logger.Warn("Found file name with extension {0}, we support only pdf files", notSupportedFileExtension);
                                foundNotSupportedFileExtension = true;
                                showInfo = true;
                            }
                        }
                        catch (Exception)
                        {
                            // ignore
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Parsing command line arguments.", ex);
            }

            // For example, no arguments at all, or only "/DELETEPDFAFTERSENT", return false and
            // start the client normally.
            if (!showInfo)
            {
                // continue normal application lifecycle
                return false;
            }

            // Help takes priority; no other action runs when "/?" or "/h" was given.
            if (showHelp)
            {
                ShowCommandLineHelp();
                return true;
            }

            // The warning is informational only; any PDF files or other actions found are still
            // forwarded below.
            if (foundNotSupportedFileExtension)
            {
                XtraMessageBox.Show(string.Format(UccUtils.GetString("MessageErrorFoundNotSupportedFileTypeForFax"), notSupportedFileExtension),
                    UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                // do not exit, proceed if we found pdf files...
            }

            //
            // We do not further decode params, because command line parameter should already be decoded (ffu uci:// tel:// software). 
            // nothing to do if the words "PHONENUMBER=" or similar is not found in parameter, simply skip.
            //
            try
            {
                m_logger.Info("Connect to UC Client");

                // The watcher finds the running instance and its service endpoints; it is disposed
                // once the request has been forwarded.
                using (var ucClientWatcher = new UccClientWatcher(false))
                {
                    if (!ucClientWatcher.IsUccClientRunning)
                    {
                        XtraMessageBox.Show(UccUtils.GetString("ErrorUcClientNotRunning"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }

                    // Setup endpoints
                    Binding binding = null;
                    EndpointAddress address = null;

                    // TCP is preferred when both endpoints are published, using Windows
                    // credentials over transport security.
                    if (ucClientWatcher.TcpEndpointAddress != null)
                    {
                        address = ucClientWatcher.TcpEndpointAddress;
                        binding = new NetTcpBinding(SecurityMode.Transport)
                        {
                            Security =
                            {
                                Transport =
                                {
                                    ClientCredentialType =
                                        TcpClientCredentialType.Windows
                                }
                            }
                        };
                    }
                    else if (ucClientWatcher.NamedPipeEndpointAddress != null)
                    {
                        address = ucClientWatcher.NamedPipeEndpointAddress;
                        // The named pipe fallback requires encrypted and signed transport.
                        binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport)
                        {
                            Security =
                            {
                                Transport =
                                {
                                    ProtectionLevel =
                                        ProtectionLevel.EncryptAndSign
                                }
                            }
                        };
                    }

                    // Neither endpoint was published, so there is nowhere to send the request.
                    if (binding == null)
                    {
                        // UCClient not running
                        XtraMessageBox.Show(UccUtils.GetString("ErrorUcClientNotRunning"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }

                    m_logger.Info("Create UccSoftPhoneClient");
                    // Both proxies share the same binding and address, so they talk to the same
                    // running instance.
                    var softPhoneClient = new UccSoftPhoneClient(binding, address);

                    if (softPhoneClient == null)
                    {
                        XtraMessageBox.Show(UccUtils.GetString("ErrorConnectingToRunningUcClient"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }

                    m_logger.Info("Create NeonControllerClient");
                    var NeonControllerClient = new NeonControllerClient(binding, address);

                    if (NeonControllerClient == null)
                    {
                        XtraMessageBox.Show(UccUtils.GetString("ErrorConnectingToRunningUcClient"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return true;
                    }

                    // serial fax command line param
                    if (!string.IsNullOrEmpty(serialFaxInput))
                    {
                        m_logger.Info("Start serial fax. Input: {0}, write results to: {1}, delete after sent: {2}", serialFaxInput, serialFaxOutput, deletePdfAfterSending);
                        // Serial fax takes precedence; a phone number, meeting id or PDF files
                        // given in the same call are not acted on.
                        softPhoneClient.SendSerialFaxes(serialFaxInput, serialFaxOutput, deletePdfAfterSending, numberConcurrentSerialFaxes);
                        m_logger.Info("Done");
                    }
                    else if (!string.IsNullOrEmpty(phoneNumber))
                    {
                        // phone to dial command line param (via SIP URI callto: tel: or sip:)
                        m_logger.Info("Place call to: {0}", phoneNumber);
                        softPhoneClient.PlaceCallEx(phoneNumber, UccPhoneNumberSource.IsUserInput, true);
                        m_logger.Info("Done");
                    }
                    else if (!string.IsNullOrEmpty(neonlinkUrl))
                    {
                        m_logger.Info("Launch Neonapp with meeting-id: {0}", neonlinkUrl);
                        NeonControllerClient.LaunchNeonApp(neonlinkUrl);
                        m_logger.Info("Done");
                    }
                    else if (pdfFiles.Count > 0)
                    {
                        // programatic use: send pdf file from command line
                        // sample call: UcClient.exe "c:\temp\test.pdf" 
                        m_logger.Info("Send {0} pdf files as fax to {1}. Delete after sent: {2}", pdfFiles.Count, faxNumber, deletePdfAfterSending);
                        // faxNumber may be empty here; per the help text, the client then asks for
                        // a number.
                        softPhoneClient.SendFaxesShowDialog(faxNumber, pdfFiles.ToArray(), deletePdfAfterSending);
                        m_logger.Info("Done");
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Caught exception.", ex);
            }

            // True after any forwarding attempt, including one that threw, so this process never
            // opens a second main window.
            return true;
        }

        private static void ShowCommandLineHelp()
        {
            // The help text is a fixed English literal and is not taken from the localized
            // resources.
            XtraMessageBox.Show(@"Command line parameters:

/PHONENUMBER=""+ 4972112345678""
    Place call to given number.

""c:\test\test.pdf""
    Send pdf file as fax.

/FAXNUMBER=""+4972112345678""
    If not given, the client will prompt for a fax number.

/SERIALFAXINPUT=""c:\test\test.csv""
    csv file for sending serial fax, each line defines one fax job.

    Example:
    ""+4972112345678"";""c:\test\test.pdf""
    ""(0721) 12345678"";""c:\test\test42.pdf""

/SERIALFAXOUTPUT=""c:\test\testresult.csv""
    Report of serial fax as csv file.
    ""<fax number from csv>"";""<dialed number>"";""<pdf file>"";""<result>"";""<redial attempts>"";""<sent pages>/<total pages>"";""<timestamp>""

/CONCURRENTFAXCOUNT=2
    Count of allowed synchronous serial faxes (1..10). Default: 1 concurrent fax.

/DELETEPDFAFTERSENT
    Delete pdf files after fax transmission.

CYTEREN must be running and connected to a server before you can place calls or start fax transmissions via command line parameters.",
                UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Returns true only if this call created the named mutex. A thrown exception is treated as
        /// "another instance exists".
        /// </summary>
        private static bool IsFirstUcClientStarted()
        {
            var first = false;

            try
            {
#pragma warning disable S2930
                // The out flag reports whether the mutex was newly created; it stays false when
                // another process already owns the name.
                m_appMutex = new Mutex(false, "UC Client 561BFD73-880A-45FD-B32F-0A7D9234474A", out first);
#pragma warning restore S2930
            }
            catch (Exception)
            {
                // throws exception if another instance of the program is using this object (event, mutex, etc.)
                // so return and terminate application.
                return false;
            }

            return first;
        }

        private static void TriggerRunningInstanceToPopUp()
        {
            m_logger.Info("This is a 2nd instance -> send pop up message to running instance");
            // RegisterWindowMessage returns the same id for the same string across processes, so a
            // running instance that registered this string recognizes the broadcast.
            var msg = (int) InteropUtils.RegisterWindowMessage("PopUpSfUcClientReq");
            // HWND_BROADCAST posts to all top-level windows; PostMessage does not wait for any of
            // them to handle it.
            InteropUtils.PostMessage((IntPtr) InteropUtils.HWND_BROADCAST, msg, new IntPtr(0), new IntPtr(0));
        }

        private static IntPtr CreateRunningInstanceSemaphoreForDetectionByInstaller()
        {
            var semaphoreRunningInstance = new IntPtr(0);
            try
            {
                // Named semaphore with initial count 0 and maximum 1; it exists only while this
                // handle is open, which is what lets an outside check detect a running client.
                semaphoreRunningInstance = InteropUtils.CreateSemaphore(0, 1, "SfUcClientRunning");
            }
            catch (Exception ex)
            {
                m_logger.WarnException("Could not create semaphore for detecting running instance", ex);
            }

            return semaphoreRunningInstance;
        }

        /// <summary>
        /// Shows a tailored error for a missing file. When the missing file is "uccsipphone.dll",
        /// the method checks two Universal C Runtime files; the first missing one replaces the
        /// reported file name and switches to the runtime-missing message. Any exception during
        /// those checks also counts as the runtime case.
        /// </summary>
        private static void HandleFileNotFoundException(FileNotFoundException ex)
        {
            var uciRelatedFnfException = false;
            var fileName = ex.FileName;
            try
            {
                // check for available system files
                // https://msdn.microsoft.com/en-us/library/windows/desktop/mt661671(v=vs.85).aspx
                // https://www.microsoft.com/de-DE/download/details.aspx?id=48145
                if (ex.FileName.ToLower() == "uccsipphone.dll")
                {
                    // SystemX86 is the 32-bit system folder: SysWOW64 on 64-bit Windows and
                    // System32 on 32-bit Windows.
                    var sysDirectory = Environment.GetFolderPath(Environment.SpecialFolder.SystemX86);
                    if (!string.IsNullOrEmpty(sysDirectory))
                    {
                        var dllPath1 = Path.Combine(sysDirectory, "api-ms-win-core-console-l1-1-0.dll");
                        if (!File.Exists(dllPath1))
                        {
                            m_logger.Error("Universal CRT API not installed. File missing: {0}", dllPath1);
                            uciRelatedFnfException = true;
                            fileName = dllPath1;
                        }
                        else
                        {
                            var fileVersion = FileVersionInfo.GetVersionInfo(dllPath1);
                            m_logger.Info("Version of file {0}: {1}", dllPath1, fileVersion.FileVersion.ToString());

                            // The second file is checked only when the first exists, so at most
                            // one missing path is reported.
                            var dllPath2 = Path.Combine(sysDirectory, "api-ms-win-crt-runtime-l1-1-0.dll");
                            if (!File.Exists(dllPath2))
                            {
                                m_logger.Error("Universal CRT API not installed. File missing: {0}", dllPath2);
                                uciRelatedFnfException = true;
                                fileName = dllPath2;
                            }
                            else
                            {
                                fileVersion = FileVersionInfo.GetVersionInfo(dllPath2);
                                m_logger.Info("Version of file {0}: {1}", dllPath2, fileVersion.FileVersion.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // handeld below
                uciRelatedFnfException = true;
            }

            // The dump and support package are created before the message so the returned zip name
            // can be shown in it.
            var errorId = DumpUnhandledException(ex, Properties.Settings.Default.LogWriteFullDump);
            m_logger.ErrorException("", ex);

            if (uciRelatedFnfException)
            {
                try
                {
                    // Opens the runtime download page in the default browser; a failure to launch
                    // is ignored and the message still appears.
                    Process.Start("https://www.microsoft.com/download/details.aspx?id=48145");
                }
                catch (Exception)
                {
                    // ignore
                }
            }

            // In both message resources, {0} receives fileName and {1} receives the zip name
            // returned by DumpUnhandledException.
            MessageBox.Show(new Form {TopMost = true}, string.Format(
                        UccUtils.GetString(uciRelatedFnfException
                            ? "MessageUniversalCRuntimeNotInstalled"
                            : "MessageFileNotFoundException")
                            .Replace("\\n", Environment.NewLine),
                        fileName, errorId),
                    UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Last-resort handler for exceptions on any thread. It skips non-Exception objects and
        /// layout corruption, writes a dump and closes the log with end markers. The full-dump
        /// setting is read inside a try and defaults to false if reading fails.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs ex)
        {
            var writeFullDump = false;

            //
            // if unhandledException has been caught, the console crashes with
            //
            // "The console is already attached to a process and the usage of semaphores is not possible."
            //
            // -> Create Mini Dump file in the logging directory.
            //

            if (!(ex.ExceptionObject is Exception e))
            {
                // ExceptionObject can be a non-Exception object thrown by non-CLS code, which this
                // handler does not dump.
                return;
            }

            if (e is PanelLayoutCorruptException)
            {
                // handled within PanelManager which will reset layout but show a dialog to the user.
                return;
            }

            try
            {
                writeFullDump = Properties.Settings.Default.LogWriteFullDump;
            }
            catch (Exception)
            {
                // ignore
            }

            DumpUnhandledException(e, writeFullDump);
            m_logger.Fatal("Done");

            m_logger.Fatal("----------------------------------------------------------------------------------------------");
            m_logger.Fatal("Log end");
            m_logger.Fatal("----------------------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Logs the exception, creates a GUID crash id, reports it to tracking and writes a
        /// minidump into the logging directory. It then packs a support zip and opens its folder in
        /// Explorer. The method returns the zip file name, or an empty string when packaging
        /// failed; the GUID itself only goes into tracking and the package subject and summary.
        /// </summary>
        private static string DumpUnhandledException(Exception ex, bool writeFullDump)
        {
            // Get the directory for writing logs.
            var path = NLogConfigurator.GetLoggingBase("App", true);

            // log exception
            m_logger.FatalException("Caught unhandled exception: ", ex);

            // generate crash id
            var errorId = Guid.NewGuid().ToString();

            // The same GUID is used in the subject and summary below, tying the tracking record to
            // the package.
            TrackingUtils.TrackError(ex, errorId);

            // generate crash dump file name
            var date = DateTime.Now;
            // Fields are not zero-padded; for example 9:05:03.007 gives "9-5-3-7" in the time
            // part.
            var filenameExtension = $"{date.Year}-{date.Month}-{date.Day}_{date.Hour}-{date.Minute}-{date.Second}-{date.Millisecond}";
            var crashDumpFilename = "CYTEREN_" + filenameExtension + ".mdmp";

            var crashDumpPathName = Path.Combine(path, crashDumpFilename);
            m_logger.Fatal($"Write memory dump to file {crashDumpPathName}. Full dump: {writeFullDump}");

            try
            {
                // Creates the logging directory if it is missing; an existing directory is left as
                // is.
                Directory.CreateDirectory(path);
                // FileMode.Create overwrites a dump with the same timestamp name.
                using (var sw = new FileStream(crashDumpPathName, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                {
                    // Thread information is always included; the full-dump setting adds process
                    // memory, handle data and memory region info, which makes the file much
                    // larger.
                    var flags = (uint) ExceptionHelper.MINIDUMP_TYPE.MiniDumpWithThreadInfo;
                    if (writeFullDump)
                    {
                        flags |= (uint) (ExceptionHelper.MINIDUMP_TYPE.MiniDumpWithFullMemory | ExceptionHelper.MINIDUMP_TYPE.MiniDumpWithHandleData |
                                         ExceptionHelper.MINIDUMP_TYPE.MiniDumpWithFullMemoryInfo);
                    }

                    // The flag written to the dump indicates that exception information is
                    // present.
                    MiniDump.Write(sw.SafeFileHandle, flags, MiniDump.ExceptionInfo.Present);
                    m_logger.Fatal("Written memory dump to file " + crashDumpPathName);
                }
            }
            catch (Exception exWrite)
            {
                m_logger.FatalException("Could not write memory dump to file " + crashDumpPathName, exWrite);
            }

            var sujUtils = new UccSupportUtils();

            var summary = "CrashDumpID: " + errorId + Environment.NewLine + Environment.NewLine + ex;
            var zipFilename = string.Empty;
            var supportCreatedDir = string.Empty;
            var subject = "CrashDump " + errorId;
            try
            {
                // Only the dump's file name is passed, not its path. The created folder comes back
                // through the out parameter, and failures leave both the zip name and the folder
                // empty.
                zipFilename = sujUtils.CreateSupportPackage(subject, summary, crashDumpFilename, out supportCreatedDir, OnCopyFile);
            }
            catch (Exception)
            {
                // ignore
            }

            // An empty or missing folder means packaging did not finish, so Explorer is not
            // opened.
            if (!Directory.Exists(supportCreatedDir))
            {
                return zipFilename;
            }

            try
            {
                // Shows the support folder to the user so the package can be found and sent on.
                Process.Start("explorer.exe", supportCreatedDir);
            }
            catch (Exception)
            {
                // ignore
            }

            return zipFilename;
        }

        /// <summary>
        /// Copy callback handed to CreateSupportPackage; its body is empty and never changes
        /// cancel.
        /// </summary>
        private static void OnCopyFile(string source, ref bool cancel)
        {
        }
    }

    /// <summary>
    /// Component that registers the same skin assembly as InitializeDevExpressUiAndSkins each time
    /// an instance is constructed.
    /// </summary>
    public class SkinRegistration : Component
    {
        public SkinRegistration()
        {
            var skinsAssembly = typeof(PelviRix).Assembly;
            SkinManager.Default.RegisterAssembly(skinsAssembly);
        }
    }

    /// <summary>
    /// COM class factory that returns the single object passed to its constructor for every
    /// creation request instead of making new ones.
    /// </summary>
    internal class SimpleObjectClassFactory : IClassFactory
    {
        private readonly MyUCOfficeIntegration m_singleton;

        internal SimpleObjectClassFactory(MyUCOfficeIntegration singleton)
        {
            m_singleton = singleton;
        }

        /// <summary>
        /// Refuses aggregation and any interface other than the two accepted IIDs. Errors are
        /// raised through ThrowExceptionForHR, which COM interop turns back into the HRESULT seen
        /// by the caller; 0 is S_OK.
        /// </summary>
        public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;

            //if the caller is asking for something that we aren't export unsupport error
            if (pUnkOuter != IntPtr.Zero)
            {
                Marshal.ThrowExceptionForHR(InteropUtils.CLASS_E_NOAGGREGATION);
            }

            //We need to check this CF class vending the interfaces
            if (riid == new Guid("42ADB043-9002-4F88-9A22-6B069870C494") || riid == new Guid("00000000-0000-0000-C000-000000000046") /*IID_IUnknown*/)
            {
                // GetComInterfaceForObject returns a pointer with its reference count already
                // incremented, which the COM caller is responsible for releasing.
                ppvObject = Marshal.GetComInterfaceForObject(m_singleton, typeof(Microsoft.Office.Uc.IUCOfficeIntegration));
            }
            else
            {
                Marshal.ThrowExceptionForHR(InteropUtils.E_NOINTERFACE);
            }
            return 0;
        }

        /// <summary>
        /// Always reports success without keeping a lock count.
        /// </summary>
        public int LockServer(bool fLock)
        {
            //current component is not counted
            return 0;
        }
    }
}
