/*
 * Shows a web page inside a panel widget, using either a CefSharp Chromium control or a WinForms
 * WebBrowser, chosen once at construction. LoadWebPage loads the configured Url, or DefaultUrl
 * when Url is empty. In Chromium mode one browser is created on first load and reused after that.
 * In WebBrowser mode the control is thrown away and rebuilt on every load. MyCefRequestHandler,
 * attached to the Chromium browser, turns clicked phone links into calls placed through the main
 * form's server connection, and asks the user whether to accept an invalid certificate unless
 * error messages are suppressed.
 */
#region

using System;
using System.Drawing;
using System.IO.MemoryMappedFiles;
using System.Windows.Forms;
using CefSharp;
using CefSharp.Handler;
using CefSharp.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using NLog;
using UccAPI;

#endregion

namespace UcClient
{
    public partial class WidgetWebBrowser : XtraUserControl, InterfaceWidget
    {
        private readonly UccServerConnection m_serverConnection;
        private readonly BarManager m_barManager;
        private readonly FormMain m_mainForm;
        private string m_url;
        private WebBrowser m_webBrowser;
        private ChromiumWebBrowser m_chromiumWebBrowser;

        /// <summary>
        /// Which browser engine to use is fixed here; the Load handler wired by InitializeComponent
        /// triggers the first page load.
        /// </summary>
        public WidgetWebBrowser(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm, bool useChromium)
        {
            m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;
            UseChromium = useChromium;
            InitializeComponent();
        }

        private void WidgetWebBrowser_Load(object sender, EventArgs e)
        {
            ApplySkin();
            LoadWebPage();
        }

        /// <summary>
        /// Does nothing in Chromium mode or when a control already exists, so LoadWebPage must call
        /// DisposeWebBrowser first to get a fresh control.
        /// </summary>
        private void InitWebBrowser()
        {
            if (UseChromium || m_webBrowser != null)
                return;
            try
            {
                // SuppressScriptErrors and AllowNavigation are read only at this point, so setting
                // them later affects only controls created by the next LoadWebPage.
                m_webBrowser = new WebBrowser
                {
                    ScriptErrorsSuppressed = SuppressScriptErrors,
                    AllowWebBrowserDrop = false,
                    AllowNavigation = AllowNavigation,
                    Dock = DockStyle.Fill,
                    Location = new Point(0, 0),
                    MinimumSize = new Size(20, 20),
                    Name = "webBrowser",
                    Size = new Size(150, 150),
                    TabIndex = 0,
                };
                Controls.Add(m_webBrowser);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes the control from the panel before disposing it; the field is cleared in finally
        /// even if either step throws, so InitWebBrowser can always build a new one.
        /// </summary>
        private void DisposeWebBrowser()
        {
            if (UseChromium)
                return;
            if (m_webBrowser == null)
                return;
            try
            {
                Controls.Remove(m_webBrowser);
                m_webBrowser.Dispose();
            }
            catch (Exception)
            {
            }
            finally
            {
                m_webBrowser = null;
            }
        }

        #region InterfaceWidget Members

        public WidgetTypes WidgetType => WidgetTypes.WidgetWebBrowser;

        public string Url
        {
            get => m_url;
            set => m_url = value;
        }

        public string DefaultUrl { get; set; }
        public bool UseChromium { get; private set; }

        public string ContentGuid { get; set; }
        public string FavoriteName { get; set; }

        /// <summary>
        /// Url takes precedence over DefaultUrl: with Url empty and DefaultUrl set, DefaultUrl is
        /// loaded; with both empty, nothing happens and the current page stays.
        /// </summary>
        public void LoadWebPage()
        {
            var targetUrl = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(m_url))
                    targetUrl = m_url;
                else if (!string.IsNullOrEmpty(DefaultUrl))
                    targetUrl = DefaultUrl;
                else
                    return;
                if (UseChromium)
                {
                    try
                    {
                        // Later loads reuse the existing Chromium browser, so its request handler
                        // and the SuppressScriptErrors value it captured stay the same.
                        if (m_chromiumWebBrowser != null)
                        {
                            m_chromiumWebBrowser.Load(targetUrl);
                        }
                        else
                        {
                            m_chromiumWebBrowser = new ChromiumWebBrowser(targetUrl);
                            Controls.Add(m_chromiumWebBrowser);
                            m_chromiumWebBrowser.Dock = DockStyle.Fill;
                            // The handler takes SuppressScriptErrors as it is now, which decides
                            // later whether certificate errors are rejected silently or shown to
                            // the user.
                            m_chromiumWebBrowser.RequestHandler = new MyCefRequestHandler(m_mainForm, this, SuppressScriptErrors);
                        }
                    }
                    catch (Exception e)
                    {
                        m_logger.ErrorException("", e);
                    }

                    return;
                }

                // The WebBrowser path rebuilds the control for each load so that current option
                // values are applied.
                DisposeWebBrowser();
                InitWebBrowser();

                if (m_webBrowser == null)
                    return;

                // This applies the same precedence again; targetUrl is kept in step only so that
                // the error log below names the right address.
                if (!string.IsNullOrEmpty(m_url))
                {
                    targetUrl = m_url;
                    m_logger.Trace($"Load url: {m_url}");
                    // A relative or malformed address makes the Uri constructor throw, and the
                    // outer catch logs it under targetUrl.
                    m_webBrowser.Url = new Uri(m_url);
                }
                else if (!string.IsNullOrEmpty(DefaultUrl))
                {
                    targetUrl = DefaultUrl;
                    m_logger.Trace($"Load default url: {DefaultUrl}");
                    m_webBrowser.Url = new Uri(DefaultUrl);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException(targetUrl, ex);
            }
        }

        public void CalculateLayout()
        {
        }
        #endregion

        #region InterfaceWidget Members

        public void ApplySkin()
        {
             
        }

        #endregion

        #region InterfaceWidget Members

        public Image GetPanelIcon()
        {
            return ImageUtils.EnlargeCanvas(UccSkinManager.RenderSvg("Panels", "window_option_browser.svg", UccSkinManager.UpScaleSize(44, 22, true), false), UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        public string GetPanelTitle()
        {
            // A favorite's own name replaces the generic localized browser title.
            if (!string.IsNullOrEmpty(FavoriteName))
                return FavoriteName;
            return UccUtils.GetString("TitleBrowserPanel");
        }

        public void OnUccEvent(UccEventBase uccEvent)
        {
        }

        #endregion

        /// <summary>
        /// Forwards a wheel event from the main form to the WebBrowser control's window. Any
        /// failure is ignored, including when no such control exists, as in Chromium mode.
        /// </summary>
        internal void OnFormMouseWheel(Point screenPos, int delta, MouseButtons buttons)
        {
            try
            {
                InteropUtils.SendMouseWheel(m_webBrowser.Handle, screenPos, delta, buttons);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Public option fields that are read when a browser control or request handler is created,
        /// so they must be set before the page is loaded.
        /// </summary>
        public bool SuppressScriptErrors;
        public bool AllowNavigation = true;

        #region Private Members

        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        #endregion
    }

    /// <summary>
    /// Chromium request handler that routes clicked phone links to the telephony connection,
    /// decides how certificate errors are handled, and refuses authentication prompts.
    /// </summary>
    public class MyCefRequestHandler : RequestHandler
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        private readonly FormMain m_mainForm;

        private readonly bool m_suppressErrorMessages;
        private readonly DevExpress.XtraEditors.XtraUserControl m_parentControl;

        internal MyCefRequestHandler(FormMain mainForm, DevExpress.XtraEditors.XtraUserControl parentControl, bool suppressErrorMessages)
        {
            m_mainForm = mainForm;
            m_parentControl = parentControl;
            m_suppressErrorMessages = suppressErrorMessages;
        }

        /// <summary>
        /// Only user link clicks with GET are checked; typed loads and other navigations pass
        /// through, and returning true cancels the browser navigation.
        /// </summary>
        protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            if (request != null && request.Method == "GET" && request.TransitionType == TransitionType.LinkClicked)
            {
                // The URL is lowercased so that scheme checks ignore case, for example "TEL:123"
                // matches "tel:".
                var url = request.Url.ToLowerInvariant();
                if (url.StartsWith("tel:") || url.StartsWith("callto:") || url.StartsWith("phone:"))
                {
                    var target = UccUtils.DecodeCalltoLinkPhoneNumber(url);
                    m_logger.Info("Place call to: " + target);
                    // The call is placed as user input, and the link page itself is never opened.
                    m_mainForm.ServerConnection.PlaceCallEx(target, UccPhoneNumberSource.IsUserInput, true);
                    return true;
                }
            }

            return false;
        }

        protected override bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)
        {
            return false;
        }

        /// <summary>
        /// Returning false rejects the certificate at once; returning true means the callback will
        /// be continued later from the prompt task.
        /// </summary>
        protected override bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            // With no SSL details there is nothing to show the user, so the request is rejected.
            if (sslInfo == null)
            {
                callback.Dispose();
                return false;
            }

            if (m_suppressErrorMessages)
            {
                m_logger.Trace($"Rejected certificate. Url: {requestUrl}, code: {errorCode}, status: {sslInfo.CertStatus}, {sslInfo.X509Certificate?.Issuer}");
                callback.Dispose();
                return false;
            }

            m_logger.Trace($"Prompt for certificate validation. Url: {requestUrl}, code: {errorCode}, status: {sslInfo.CertStatus}, {sslInfo.X509Certificate?.Issuer}");

            // The prompt runs on a worker task so this handler can return immediately instead of
            // waiting for the user.
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // The callback may already have been disposed by the time the task runs; the
                    // using block disposes it after Continue or after an exception.
                    if (callback.IsDisposed)
                        return;
                    using (callback)
                    {
                        DialogResult dlgResult = DialogResult.Cancel;
                        // Invoke runs the dialog on the main form's UI thread and blocks the task
                        // until the dialog closes; Cancel is the default button and the default
                        // result.
                        m_mainForm.Invoke(new Action(() =>
                        {
                            // The localized text stores line breaks as a literal backslash-n,
                            // which is turned into real newlines, and the request URL fills its
                            // first placeholder.
                            var msg = string.Format(UccUtils.GetString("MessageAcceptInvalidBrowserCertificate").Replace("\\n", Environment.NewLine), requestUrl);
                            dlgResult = XtraMessageBox.Show(m_parentControl, msg, UccUtils.GetString("ApplicationName"),
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                        }));
                        // Only OK accepts the certificate; Cancel or closing the dialog rejects
                        // it.
                        callback.Continue(dlgResult == DialogResult.OK);
                    }
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("", e);
                }
            });

            return true;
        }

        protected override void OnPluginCrashed(IWebBrowser chromiumWebBrowser, IBrowser browser, string pluginPath)
        {
        }

        /// <summary>
        /// Authentication challenges are never answered: the callback is released and returning
        /// false cancels the request.
        /// </summary>
        protected override bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl,
            bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            callback.Dispose();
            return false;
        }

        protected override void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
        {
        }

        /// <summary>
        /// The quota callback is only disposed, without being continued, and false is returned.
        /// </summary>
        protected override bool OnQuotaRequest(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, long newSize, IRequestCallback callback)
        {
            if (!callback.IsDisposed)
            {
                using (callback)
                {
                }
            }

            return false;
        }

        /// <summary>
        /// Returning null leaves CefSharp's default resource handling in place for every request.
        /// </summary>
        protected override IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            return null;
        }
    }
}
