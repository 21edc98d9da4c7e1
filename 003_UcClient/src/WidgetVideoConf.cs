/*
 * Shows a video meeting page in an embedded Chromium browser docked inside the control's panel. On
 * load it picks a start-meeting URL carrying the token and pbx id when both are set, otherwise a
 * join-meeting URL, using a built-in address when the setting is empty. It logs the URL with the
 * token masked and attaches the browser. AttachWebBrowser accepts only one browser, and Dispose
 * stops and releases it before disposing the control itself.
 */
#region Usings

using System;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using DevExpress.XtraEditors;
using NLog;
using UccAPI;
using Image = System.Drawing.Image;
using Timer = System.Timers.Timer;

#endregion

namespace UcClient
{
    /// <summary>
    ///     Controller for user controls.
    /// </summary>
    public partial class WidgetVideoConf : XtraUserControl, InterfaceWidget
    {
        private static Logger m_logger = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        /// Holds at most one browser; set by AttachWebBrowser and cleared by Dispose.
        /// </summary>
        private ChromiumWebBrowser m_chromiumWebBrowser;
        internal String OwnName { get; set; }
        private String NeonToken { get; set; }

        internal string PbxId { get; set; }

        internal string ConferenceName { get; set; }
        /// <summary>
        ///     Constructor.
        /// </summary>
        public WidgetVideoConf()
        {                
            this.InitializeComponent();   
            ConferenceName = UccUtils.GetString("TitleVideoMeetingPanel");
        }

        /// <summary>
        /// Both values must be non-empty for Load to open the start-meeting URL; otherwise the join
        /// URL is used.
        /// </summary>
        public WidgetVideoConf(string neonToken, string pbxId) {          
            this.InitializeComponent();
            ConferenceName = UccUtils.GetString("TitleVideoMeetingPanel");
            NeonToken = neonToken;
            PbxId = pbxId;
        }

        private void WidgetVideoConf_Load(object sender, EventArgs e) {
            string url;

            // Example: a token with an empty pbx id falls to the join branch, and the token is not
            // sent.
            if (!string.IsNullOrEmpty(NeonToken) && !string.IsNullOrEmpty(PbxId)) {
                url = Properties.Settings.Default.NeonStagingStartMeeting;
                if (string.IsNullOrEmpty(url)) {
                    url = "https://home.video.example";
                }
                // Values are URL encoded, so a token or id containing '&' or '=' keeps the query
                // string intact.
                url = url + "?token=" + Uri.EscapeDataString(NeonToken) + "&pbxId=" + Uri.EscapeDataString(PbxId);

            } else {
                url = Properties.Settings.Default.NeonStagingJoinMeeting;
                if (string.IsNullOrEmpty(url)) {
                    url = "https://meeting.video.example";
                }
            }
            // The escaped token is masked because that form appears in the URL; an empty token
            // means the join URL, which is logged unchanged.
            m_logger.Info(string.IsNullOrEmpty(NeonToken) ? url : url.Replace(Uri.EscapeDataString(NeonToken), "***"));
            AttachWebBrowser(new ChromiumWebBrowser(url, null));
        }


        public void OnFrameLoadEnd(object sender, FrameLoadEndEventArgs e)
        {
        }

        public void CalculateLayout() {
        }

        /// <summary>
        /// Returns false and leaves the argument unattached when a browser is already attached or
        /// the argument is null; returns true once it is added and docked.
        /// </summary>
        internal bool AttachWebBrowser(ChromiumWebBrowser webBrowser)
        {
            if (m_chromiumWebBrowser != null)
            {
                return false;
            }

            if (webBrowser == null)
            {
                return false;
            }

            m_chromiumWebBrowser = webBrowser;

            // Add it to the form and fill it to the form window.
            this.panelVideoContent.Controls.Add(this.m_chromiumWebBrowser);
            this.m_chromiumWebBrowser.Dock = DockStyle.Fill;
            return true;
        }

        public void ApplySkin()
        {
        }

        public Image GetPanelIcon()
        {
            return ImageUtils.EnlargeCanvas(UccSkinManager.RenderSvg("Panels", "window_option_webcam.svg", UccSkinManager.UpScaleSize(44, 22)), UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        public string GetPanelTitle()
        {
            return UccUtils.GetString("TitleVideoMeetingPanel");
        }


        public void OnUccEvent(UccEventBase uccEvent)
        {
        }

        /// <summary>
        /// The field is nulled so a later AttachWebBrowser is not refused; the cast calls the base
        /// control's Dispose, which runs the designer's Dispose(bool), rather than this method
        /// again.
        /// </summary>
        public void Dispose()
        {
            m_chromiumWebBrowser?.Stop();
            m_chromiumWebBrowser?.Dispose();
            m_chromiumWebBrowser = null;
            ((XtraUserControl)this).Dispose();
        }

        public WidgetTypes WidgetType
        {
            get { return WidgetTypes.WidgetTypeUnknown; }
        }
    }
}
