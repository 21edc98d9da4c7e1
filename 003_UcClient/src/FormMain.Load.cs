/*
 * Prepares the main window when it loads. It restores the saved position and size, rescaling them
 * when the screen DPI differs from the one they were saved under and pulling them back inside a
 * monitor's working area. It then links the quick access bar and the dock area to this form and to
 * the shared server connection, and loads the saved panel layout, falling back to the "Advanced"
 * layout when no panels loaded. Ringtone, dialing and localization settings are pushed into the
 * server connection and the file transfer folders are created. Hotkeys, timers and audio device
 * notifications are set up only after the initial login succeeds.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Media;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using AudioDeviceUtil;
using CefSharp;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using NLog;
using UccAPI;

namespace UcClient
{
    public partial class FormMain : XtraForm, INotifyPropertyChanged
    {
        #region Context Menu
        /// <summary>
        /// This is an async void event handler, so everything before the final await runs
        /// synchronously inside the load event, and each early return after
        /// ForceLogoutAndCloseApplication skips all of the setup below it.
        /// </summary>
        private async void FormMain_Load(object sender, EventArgs e)
        {
       
            // The caption starts with the unknown-edition title text, and the tray icon is
            // refreshed right after it.
            Text = UccUtils.GetString("TitleUccClientUnknownEdition");
            UpdateTrayIcon();

            // The global skin name is set before the form is sized and before ApplySkin is called
            // further down.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = "PelviRix";

            // determine the current monitor resolution
            int dpi = DeviceDpi;

            // re-scale form size related properties
            var pointLocation = Properties.Settings.Default.Location;
            var sizeSize = Properties.Settings.Default.Size;

            // SizeDpi is the DPI that the saved location and size were recorded under.
            var dpiOld = Properties.Settings.Default.SizeDpi;
            // A stored value of zero means no DPI was ever saved, so the standard Windows baseline
            // of 96 is assumed.
            if (dpiOld == 0)
            {
                dpiOld = 96;
            }

            // When the DPI has changed, the saved location is dropped in favour of a fixed
            // upscaled point at 50,50, and only the size is scaled by the DPI ratio.
            if (dpi != dpiOld)
            {
                pointLocation = UccSkinManager.UpScalePoint(50, 50);
                // For example, 800x600 saved at 96 DPI and shown at 144 DPI gives a ratio of 1.5
                // and a size of 1200x900. The int casts truncate any fraction.
                var ratio = (float)dpi / (float)dpiOld;
                sizeSize = new Size((int)(sizeSize.Width * ratio), (int)(sizeSize.Height * ratio));
            }
            
            // places the window on the nearest available monitor.
            var screen = Screen.FromPoint(pointLocation);
            // Screen.FromPoint returns the nearest screen even for a point that lies on no
            // monitor. A point outside that screen's working area, which excludes the taskbar, is
            // moved to an inset of 50 upscaled pixels from its top-left corner.
            if (!screen.WorkingArea.Contains(pointLocation) )
            {
                // if our point is outside of our available screen, place the application near the top left of the screen.
                Int32 offset_x = UccSkinManager.UpScale(50);
                Int32 offset_y = UccSkinManager.UpScale(50);
                pointLocation = new Point(screen.WorkingArea.Left + offset_x, screen.WorkingArea.Top + offset_y);
                
            }
            
            // Only the width and height are trimmed here, never the top-left point, so that the
            // right and bottom edges keep an upscaled 50 pixel margin. For example, with X at 100,
            // a width of 2000 and a right edge of 1920, the width becomes 1820 minus that margin.
            if (pointLocation.X + sizeSize.Width > screen.WorkingArea.Right)
            {
                sizeSize.Width = screen.WorkingArea.Right - pointLocation.X - UccSkinManager.UpScale(50);
            }
            if (pointLocation.Y + sizeSize.Height > screen.WorkingArea.Bottom)
            {
                sizeSize.Height = screen.WorkingArea.Bottom - pointLocation.Y - UccSkinManager.UpScale(50);
            }

            // Location and Size are assigned only after all of the rescaling and clamping above.
            this.Location = pointLocation;
            this.Size = sizeSize;
            
            TopMost = Properties.Settings.Default.ShowWindowTopmost;
            ApplySkin();

            // Both widgets and the dock area get a back reference to this form. The dock area also
            // shares the bar's windows widget and the same server connection, and all of this is
            // assigned before the layout is calculated and the panels are loaded.
            widgetQuickAccessBar.WindowsWidget.MainForm = this;
            widgetQuickAccessBar.OwnPresenceWidget.MainForm = this;

            dockPanelArea.WindowsWidget = widgetQuickAccessBar.WindowsWidget;
            dockPanelArea.ServerConnection = _serverConnection;
            dockPanelArea.MainForm = this;
            
            // The four widget visibility flags from the settings are set before CalculateLayout
            // runs.
            widgetQuickAccessBar.WidgetDialVisible = Properties.Settings.Default.QabShowDialWidget;
            widgetQuickAccessBar.WidgetRedirectionsVisible = Properties.Settings.Default.QabShowRedirectionsWidget;
            widgetQuickAccessBar.WidgetWindowsVisible = Properties.Settings.Default.QabShowWindowsWidget;
            widgetQuickAccessBar.WidgetLogoVisible = Properties.Settings.Default.QabShowLogoWidget;

            CalculateLayout();
            
            // The user's saved panel layout is tried first. PanelLayoutCorruptException carries
            // the paths of both the layout file and the content file.
            try
            {
                dockPanelArea.LoadPanelLayout();
            }
            catch (PanelLayoutCorruptException ex)
            {
                // Let the user delete the corrupt file and try again
                m_logger.ErrorException("", ex);
                // OK deletes whichever of the two files exist and restarts the application, so the
                // next start finds no saved layout. Cancel logs out and closes. In both cases the
                // method returns at once.
                if (
                    XtraMessageBox.Show(this,
                        UccUtils.GetString("ErrorPanelLayoutCorrupt").Replace("\\n", Environment.NewLine), UccUtils.GetString("ApplicationName"),
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Error) == DialogResult.OK)
                {
                    m_logger.Error("Delete panel layout files and restart");
                    if (File.Exists(ex.LayoutFile))
                    {
                        File.Delete(ex.LayoutFile);
                    }
                    if (File.Exists(ex.ContentFile))
                    {
                        File.Delete(ex.ContentFile);
                    }
                    Application.Restart();
                }
                else
                {
                    ForceLogoutAndCloseApplication();
                }

                return;
            }
            catch (Exception ex)
            {
                // Any other exception is only logged, and the code falls through to the panel
                // count check.
                m_logger.ErrorException("", ex);
                // If loading the panel layout gave any exception, show the advanced skin as better than no skin at all
            }
            // If no panels were loaded, whether because none were saved or because the load
            // failed, the built-in "Advanced" layout is loaded instead.
            if (dockPanelArea.TotalPanelCount == 0)
            {
                try
                {
                    dockPanelArea.LoadPanelLayout("Advanced");
                }
                catch (PanelLayoutCorruptException ex)
                {
                    // A corrupt built-in layout leaves nothing to delete, so the only option is to
                    // inform the user, log out and close.
                    m_logger.ErrorException("", ex);
                    // Here we have no chance to let the user delete some files and try again
                    XtraMessageBox.Show(this,
                        UccUtils.GetString("ErrorPanelSkinCorrupt").Replace("\\n", Environment.NewLine),
                        UccUtils.GetString("ApplicationName"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    ForceLogoutAndCloseApplication();

                    return;
                }
                catch (Exception ex)
                {
                    // Here the exception is only logged, and start-up continues with no panels.
                    m_logger.ErrorException("", ex);
                    // If loading the panel layout gave any exception, do nothing
                }
            }
            
            // SoundFileRinging is set to "Ringing" on every start. The internal and external
            // ringtones fall back to it when they are empty, "-" or the file name "Ringing.wav".
            Properties.Settings.Default.SoundFileRinging = "Ringing";

            if (Properties.Settings.Default.SoundFileRingingInternal.Equals("-")
                || Properties.Settings.Default.SoundFileRingingInternal.Equals("Ringing.wav")
                || String.IsNullOrEmpty(Properties.Settings.Default.SoundFileRingingInternal))
            {
                Properties.Settings.Default.SoundFileRingingInternal = Properties.Settings.Default.SoundFileRinging;
            }
            if (Properties.Settings.Default.SoundFileRingingExternal.Equals("-")
                || Properties.Settings.Default.SoundFileRingingExternal.Equals("Ringing.wav")
                || String.IsNullOrEmpty(Properties.Settings.Default.SoundFileRingingExternal))
            {
                Properties.Settings.Default.SoundFileRingingExternal = Properties.Settings.Default.SoundFileRinging;
            }
            
            // The ringtones are copied into locals because EditRingtonesPathIfDefault rewrites its
            // arguments by ref. The stored settings keep their values, and only the server
            // connection receives the edited paths.
            string soundFileRingingInternal = Properties.Settings.Default.SoundFileRingingInternal;
            string soundFileRingingExternal = Properties.Settings.Default.SoundFileRingingExternal;
            UccUtils.EditRingtonesPathIfDefault(ref soundFileRingingInternal, ref soundFileRingingExternal);
            _serverConnection.SetRingingSound(Properties.Settings.Default.PlayRingingSound,
                soundFileRingingInternal, soundFileRingingExternal);

            // PhoneNumberInternational is the starting value before the stored integer setting is
            // cast to UccPhoneNumberFormat.
            var tapiCallerIdFormat = UccPhoneNumberFormat.PhoneNumberInternational;
            try
            {
                tapiCallerIdFormat = (UccPhoneNumberFormat)Properties.Settings.Default.TapiCallerIdFormat;
            }
            catch (Exception)
            {
                // ignore invalid number format
            }
            _serverConnection.SetDialParameters(Properties.Settings.Default.PublicAccessPrefix, Properties.Settings.Default.AreaCode,
                Properties.Settings.Default.NumberSchemeLanguageCode, Properties.Settings.Default.InternalNumberLength, tapiCallerIdFormat,
                Properties.Settings.Default.UseGlobalLineConfiguration);

            // The redial list is loaded only after the dial parameters have been set on the
            // connection.
            _serverConnection.PhoneClient.LoadRedialList();

            _serverConnection.SetLocalization(Properties.Settings.Default.LanguageCodeUI, Properties.Settings.Default.LanguageCodeTimeAndDate);
            
            // pre-populate empty folder settings
            if (String.IsNullOrEmpty(Properties.Settings.Default.ReceivedFilesFolder))
            {
                try
                {
                    // An empty received-files setting is filled with the user's Downloads known
                    // folder. If that lookup throws, it falls back to Documents plus a localized
                    // folder name.
                    Properties.Settings.Default.ReceivedFilesFolder = KnownFolderPaths.KnownFolders.GetPath(KnownFolderPaths.KnownFolder.Downloads);
                }
                catch (Exception)
                {
                    Properties.Settings.Default.ReceivedFilesFolder = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.Personal), UccUtils.GetString("DefaultFolderNameReceivedFiles"));
                }
            }
            // Failures while checking or creating the folder are swallowed, so a folder that
            // cannot be reached does not stop start-up.
            try
            {
                if (!Directory.Exists(Properties.Settings.Default.ReceivedFilesFolder))
                {
                    Directory.CreateDirectory(Properties.Settings.Default.ReceivedFilesFolder);
                }
            }
            catch (Exception)
            {
            }

            // The sent-files folder has no Downloads step and always defaults to Documents plus a
            // localized folder name.
            if (String.IsNullOrEmpty(Properties.Settings.Default.SentFilesFolder))
            {
                Properties.Settings.Default.SentFilesFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal), UccUtils.GetString("DefaultFolderNameSentFiles"));
            }
            try
            {
                if (!Directory.Exists(Properties.Settings.Default.SentFilesFolder))
                {
                    Directory.CreateDirectory(Properties.Settings.Default.SentFilesFolder);
                }
            }
            catch (Exception)
            {
            }
            
            // allow TLS v1.2 as the only communication protocol
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // The callback is added to the process-wide ServicePointManager handler, not one tied
            // to this form's connections.
            System.Net.ServicePointManager.ServerCertificateValidationCallback += new System.Net.Security.RemoteCertificateValidationCallback(CertificateValidationCallback);

            // The web links are loaded, shown in the main menu and applied to the panels' favorite
            // names before the login.
            LoadWebLinks();
            ShowWebLinksInMainMenu();
            UpdatePanelsWithFavoriteNames();

            // If the initial login fails, the application closes and none of the setup below runs.
            if (!InitialLoginAfterApplicationStart())
            {
                ForceLogoutAndCloseApplication();
                return;
            }
            
            // The hotkey settings are loaded before the hotkeys are registered.
            LoadHotkeySettings();
            RegisterHotkeys(true, false);
            RegisterInternalHotkeys();
            ApplyConfigurationForCyterenFaxPrinter();

            MouseWheel += new MouseEventHandler(FormMain_MouseWheel);

            // The check-for-update menu item is shown only when the auto-update component is
            // detected.
            barButtonItemCheckForUpdate.Visibility = IsAutoUpdateViaCyterenCdnInstalled() ? BarItemVisibility.Always : BarItemVisibility.Never;

            // Garbage collector every x Minutes
            timerGarbageCollector.Interval = 5 * 60 * 1000;
            // The interval is 5 × 60 × 1000 = 300000 ms, which is five minutes.
            timerGarbageCollector.Start();

            // Audio endpoint notifications are set up only when the client is not running on a
            // terminal server.
            if (!_serverConnection.IsRunningOnTerminalServer())
            {
                // Windows Audio Endpoint Notifications
                m_logger.Trace("Initialize AudioDeviceManager");
                m_audioDeviceManager = new AudioDeviceManager();
                // The event handler is attached before notifications are switched on.
                m_audioDeviceManager.AudioDeviceEvent += OnAudioDeviceManagerEvent;
                m_audioDeviceManager.RegisterForNotification = true;
            }

            // Because the await resumes on the WinForms UI thread, AddNeonUpdateInfo can change
            // controls directly, even though it runs after the form has finished loading.
            if (await IsNeonUpdated())
            {
                AddNeonUpdateInfo();
            }
        }

        #endregion

        #region enum and context menu

        /// <summary>
        /// Callback signatures that carry only the x and y coordinates of a mouse up or mouse move.
        /// </summary>
        public delegate void MouseUpEventHandler(int x, int y);
        public delegate void MouseMoveEventHandler(int x, int y);
        #endregion
    }
}
