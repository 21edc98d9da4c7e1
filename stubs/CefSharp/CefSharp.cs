// Stand-in for CefSharp, the embedded Chromium browser (no Chromium engine can be had here).
// Cef.Initialize keeps the settings; ChromiumWebBrowser is a plain control that fetches the address
// it was told to load over HTTP and shows the address with the page's text (no markup, no scripts);
// RequestHandler gives the overridable callbacks with the default answers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace CefSharp
{
    public enum LogSeverity { Default, Verbose, Info, Warning, Error, Fatal, Disable = 99 }
    public enum TransitionType { LinkClicked = 0, Explicit = 1, AutoSubFrame = 3, FormSubmit = 7, Reload = 8 }
    public enum WindowOpenDisposition { Unknown, CurrentTab, SingletonTab, NewForegroundTab, NewBackgroundTab, NewPopup, NewWindow }
    public enum CefErrorCode { None = 0, Failed = -2, Aborted = -3, CertInvalid = -207 }
    public enum CefTerminationStatus { AbnormalTermination, ProcessWasKilled, ProcessCrashed, OutOfMemory }
    [Flags]
    public enum CertStatus { None = 0, CommonNameInvalid = 1, DateInvalid = 2, AuthorityInvalid = 4 }

    public abstract class CefSettingsBase
    {
        public string CachePath { get; set; }
        public string LogFile { get; set; }
        public LogSeverity LogSeverity { get; set; }
        public string Locale { get; set; }
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }
        public static CefSettingsBase Settings { get; private set; }

        public static bool Initialize(CefSettingsBase settings)
        {
            if (IsInitialized)
                throw new InvalidOperationException("Cef can only be initialized once per process.");
            Settings = settings;
            IsInitialized = true;
            return true;
        }
    }

    public interface IWebBrowser { string Address { get; } }
    public interface IBrowser { }
    public interface IFrame { string Url { get; } }
    public interface IRequest
    {
        string Method { get; }
        string Url { get; }
        TransitionType TransitionType { get; }
    }
    public interface ISslInfo
    {
        CertStatus CertStatus { get; }
        X509Certificate2 X509Certificate { get; }
    }
    public interface IRequestCallback : IDisposable
    {
        bool IsDisposed { get; }
        void Continue(bool allow);
    }
    public interface IAuthCallback : IDisposable { }
    public interface IResourceRequestHandler { }
    public interface IRequestHandler { }

    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IBrowser browser, IFrame frame, int httpStatusCode)
        {
            Browser = browser;
            Frame = frame;
            HttpStatusCode = httpStatusCode;
        }
        public IBrowser Browser { get; }
        public IFrame Frame { get; }
        public int HttpStatusCode { get; }
    }
}

namespace CefSharp.Handler
{
    /// <summary>Request callbacks with the answers the browser takes when nobody overrides them.</summary>
    public class RequestHandler : IRequestHandler
    {
        protected virtual bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect) { return false; }
        protected virtual bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture) { return false; }
        protected virtual bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback) { callback?.Dispose(); return false; }
        protected virtual void OnPluginCrashed(IWebBrowser chromiumWebBrowser, IBrowser browser, string pluginPath) { }
        protected virtual bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback) { callback?.Dispose(); return false; }
        protected virtual void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status) { }
        protected virtual bool OnQuotaRequest(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, long newSize, IRequestCallback callback) { callback?.Dispose(); return false; }
        protected virtual IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling) { return null; }
    }
}

namespace CefSharp.WinForms
{
    public class CefSettings : CefSettingsBase { }

    /// <summary>A control standing where the Chromium view would be: it shows the address it loads.</summary>
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        /// <summary>
        /// The request context is ignored here, unlike CefSharp, which uses it for the browser it
        /// creates.
        /// </summary>
        public ChromiumWebBrowser(string address, object requestContext = null)
        {
            BackColor = Color.White;
            Load(address);
        }

        public string Address { get; private set; }
        /// <summary>
        /// The stub never calls this handler, so overrides such as OnBeforeBrowse or
        /// OnCertificateError have no effect. CefSharp calls them during each navigation.
        /// </summary>
        public IRequestHandler RequestHandler { get; set; }
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

        /// <summary>The page's text (markup dropped) once fetched, or the fetch error.</summary>
        public string PageText { get; private set; } = string.Empty;

        // Fetches the page over HTTP on a worker thread; the text shows below the address.
        public void Load(string url)
        {
            Address = url;
            PageText = string.Empty;
            Invalidate();
            System.Threading.ThreadPool.QueueUserWorkItem(_ =>
            {
                int status = 200;
                string text;
                try
                {
                    using (var client = new System.Net.WebClient { Encoding = System.Text.Encoding.UTF8 })
                        text = client.DownloadString(url);
                    text = System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(text, "<(script|style)[^>]*>.*?</\\1>", "", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase), "<[^>]+>", " ");
                }
                catch (Exception e)
                {
                    status = (int?)((e as System.Net.WebException)?.Response as System.Net.HttpWebResponse)?.StatusCode ?? 0;
                    text = e.Message;
                }
                // A fetch that finishes after a newer Load has changed Address is dropped, so only
                // the latest address fills PageText.
                if (url != Address)
                    return;
                PageText = System.Net.WebUtility.HtmlDecode(text).Trim();
                if (IsHandleCreated)
                    BeginInvoke((Action)Invalidate);
                // Raised on a pool thread, with a null browser and a null frame. The status is 0
                // when the failure carried no HTTP response. CefSharp passes a real browser and
                // frame.
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(null, null, status));
            });
        }

        /// <summary>
        /// Does nothing here: a fetch that is already queued still finishes and raises
        /// FrameLoadEnd, whereas CefSharp's Stop halts the load.
        /// </summary>
        public void Stop()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Address ?? string.Empty, Font, new Rectangle(4, 4, Width - 8, Font.Height), Color.DimGray, TextFormatFlags.EndEllipsis);
            TextRenderer.DrawText(e.Graphics, PageText, Font, new Rectangle(4, 8 + Font.Height, Width - 8, Height - 12 - Font.Height), Color.Black, TextFormatFlags.WordBreak);
        }
    }
}
