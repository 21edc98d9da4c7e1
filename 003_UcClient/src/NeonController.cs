/*
 * Starts a bundled external meeting app as a separate process and follows its state through Status
 * and StatusChanged. LaunchNeonApp(meetingId) reuses a running instance if there is one; otherwise
 * it asks the REST API for a token, and the result is posted to the main form's thread and turned
 * into a start or join URL. Each launch opens a loopback TCP port from the UccTcpLink base,
 * creates a new session id and passes the URL, port and session on the command line. A background
 * task then watches the process until it exits. Events sent back over the link count only if they
 * carry the current session id; they are acknowledged and mapped to Status.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using NLog;
using UccAPI;
using UcClient.Properties;

// Launch with parameter --url=""
namespace UcClient
{
    class NeonController : UccTcpLink
    {
        private readonly UccServerConnection m_serverConnection;
        private readonly FormMain m_mainForm;

        internal NeonStatus Status { get; private set; }
        public delegate void OnStatusChangedHandler(NeonStatus oldStatus, NeonStatus newStatus);
        /// <summary>
        /// Raised only when Status actually changes, with the old and new values. It can fire on
        /// the UI thread, on the process-watching task or on whatever thread calls
        /// OnMessageReceived.
        /// </summary>
        public event OnStatusChangedHandler StatusChanged;

        private readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Session id of the current launch, cleared when the link closes. Incoming events whose
        /// neonIpcSession differs from it are refused with "400".
        /// </summary>
        private string m_neonIpcSession = string.Empty;
        /// <summary>
        /// Turns received text into JSON objects. Its buffer is cleared before each launch, so data
        /// left over from an earlier session is not parsed into the new one.
        /// </summary>
        private readonly SequentialJsonParser m_sequentialJsonParser = new SequentialJsonParser();

        internal NeonController(UccServerConnection serverConnection,  FormMain mainWindow) : base(Encoding.UTF8)
        {
            m_serverConnection = serverConnection;
            m_mainForm = mainWindow;
        }

        /// <summary>
        /// When Status is not idle there are three cases. A running instance with a main window is
        /// brought to the front and nothing else happens. A running instance without a window is
        /// left to report in over the link. If no matching process is found, the stale status is
        /// reset to idle and a fresh launch follows through the asynchronous authentication
        /// request.
        /// </summary>
        internal void LaunchNeonApp(string meetingId = "")
        {
            try
            {
                m_logger.Trace("");
                if (Status != NeonStatus.NeonIdle)
                {
                    if (BringRunningNeonAppToFront())
                    {
                        m_logger.Info("NEON launcher is already running");
                        return;
                    }
                    if (IsNeonAppProcessRunning())
                        return; // Wait for initial "neonAppLaunched" or "neonMeetingIdle" event message
                    m_logger.Info("NEON launcher is no more running");
                    SetNeonStatus(NeonStatus.NeonIdle);
                }
                m_serverConnection.RestApiWrapper.GetNeonAuthenticationAsync(meetingId, OnGetNeonAuthenticationResult);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The work is posted to the main form's thread with BeginInvoke, so the launch and its
        /// first status changes happen there. A disposed form drops the result, and any exception
        /// is swallowed.
        /// </summary>
        private void OnGetNeonAuthenticationResult(RestApiResult restApiResult)
        {
            try
            {
                if (m_mainForm.IsDisposed)
                    return;
                m_mainForm.BeginInvoke((MethodInvoker)(() => HandleGetNeonAuthenticationResult(restApiResult)));
            }
            catch (Exception)
            {
            }
        }

        private void HandleGetNeonAuthenticationResult(RestApiResult restApiResult)
        {
            var result = restApiResult as RestApiResultNeonAuthentication;
            // A result of another type, or null, gives three null values, which the three-argument
            // LaunchNeonApp turns into the bare start-meeting URL.
            LaunchNeonApp(result?.NeonToken, result?.PbxId, result?.MeetingId);
        }

        /// <summary>
        /// Uses the same launch sequence as LaunchNeonApp(token, pbxId, meetingId), but with a URL
        /// from the caller and without token masking in the log. It does nothing unless Status is
        /// idle and the launcher exe exists.
        /// </summary>
        internal void LaunchNeonAdHocMeeting(string meetingUrl)
        {
            try
            {
                m_logger.Info(meetingUrl);
                if (Status != NeonStatus.NeonIdle)
                {
                    m_logger.Debug("NEON launcher is already running");
                    return;
                }
                if (!IsNeonLauncherInstalledWithClient())
                    return;
                CloseNeonIpcLink();
                m_neonIpcSession = Guid.NewGuid().ToString();
                // Guid.ToString() gives 36 characters. Substring(1, Length - 2) drops the first
                // and last character, leaving 34, and the app must send back exactly this text in
                // neonIpcSession.
                m_neonIpcSession = m_neonIpcSession.Substring(1, m_neonIpcSession.Length - 2);
                m_sequentialJsonParser.ClearBuffer();
                // Port 0 lets the operating system pick a free port, which is then read from
                // m_tcpListenerPort for the command line. A failed open is only logged, and the
                // launch still goes ahead.
                if (!OpenLinkPort(0))
                    m_logger.Error("Could not open local loopback TCP port for ipc");
                string neonLauncher = GetNeonLauncherPath();
                m_logger.Info("Launch " + neonLauncher);
                // A URL u, port 50000 and session s give --url="u" --neonIpcPort=50000
                // --neonIpcSession="s". Double quotes inside the URL become %22 so they cannot end
                // the quoted value.
                var neonAppParams = string.Format(@"--url=""{0}"" --neonIpcPort={1} --neonIpcSession=""{2}""",
                    EscapeUrlForCommandLine(meetingUrl),
                    m_tcpListenerPort,
                    m_neonIpcSession);
                m_logger.Info(neonAppParams);
                // Set before the process starts, so the watching task below can tell whether an
                // event from the app has already moved the status on.
                SetNeonStatus(NeonStatus.NeonLaunching);
                var process = Process.Start(neonLauncher, neonAppParams);
                if (process == null)
                {
                    CloseNeonIpcLink();
                    return;
                }
                // Polls every 100 ms, refreshing the process data, until the main window has a
                // title or the process exits. Launching becomes MeetingIdle only if no event
                // changed the status meanwhile. The finally block runs on normal exit and on
                // errors alike, closing the link and returning to idle.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    try
                    {
                        m_logger.Trace("Wait for running NEON launcher process");
                        while (string.IsNullOrEmpty(process.MainWindowTitle))
                        {
                            if (process.HasExited)
                                break;
                            System.Threading.Thread.Sleep(100);
                            process.Refresh();
                        }
                        if (Status == NeonStatus.NeonLaunching)
                            SetNeonStatus(NeonStatus.NeonMeetingIdle);
                        m_logger.Trace("NEON launcher Process is running, wait for termination");
                        process.WaitForExit();
                    }
                    catch (Exception e)
                    {
                        m_logger.ErrorException("", e);
                    }
                    finally
                    {
                        m_logger.Info("NEON launcher process has terminated");
                        CloseNeonIpcLink();
                        SetNeonStatus(NeonStatus.NeonIdle);
                    }
                });
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
                CloseNeonIpcLink();
            }
        }


        /// <summary>
        /// Chooses the URL from what is present. Token plus meeting gives the join URL with token,
        /// pbxId and meetingId; meeting alone gives the join URL with meetingId; token alone gives
        /// the start URL with token and pbxId; nothing gives the bare start URL. A token counts
        /// only together with a non-empty pbxId, so token "t" with an empty pbxId and meetingId "m"
        /// yields the join URL with ?meetingId=m.
        /// </summary>
        internal void LaunchNeonApp(string neonToken, string pbxId, string meetingId)
        {
            try
            {
            try {
            m_logger.Info("neonToken: " + (string.IsNullOrEmpty(neonToken) ? "" : "***") + ", pbxId: " + pbxId);
            if (Status != NeonStatus.NeonIdle)
            {
                m_logger.Debug("NEON launcher is already running");
                return;
            }
            if (!IsNeonLauncherInstalledWithClient())
                return;
            bool hasToken = !string.IsNullOrEmpty(neonToken) && !string.IsNullOrEmpty(pbxId);
            bool hasMeeting = !string.IsNullOrEmpty(meetingId);
            // Non-empty staging settings replace the default start and join hosts.
            string urlStartMeeting = string.IsNullOrEmpty(Settings.Default.NeonStagingStartMeeting) ?  "https://start.video-meetings.example/" : Settings.Default.NeonStagingStartMeeting;
            string urlJoinMeeting = string.IsNullOrEmpty(Settings.Default.NeonStagingJoinMeeting) ? "https://join.video-meetings.example/" : Settings.Default.NeonStagingJoinMeeting;

            string neonMeetingUrl;
            if (hasToken && hasMeeting)
            {
                neonMeetingUrl = $"{urlJoinMeeting}?token={neonToken}&pbxId={pbxId}&meetingId={meetingId}";
            }
            else if (hasMeeting)
            {
                neonMeetingUrl = $"{urlJoinMeeting}?meetingId={meetingId}";
            }
            else if (hasToken)
            {
                neonMeetingUrl = $"{urlStartMeeting}?token={neonToken}&pbxId={pbxId}";
            }
            else
            {
                neonMeetingUrl = urlStartMeeting;
            }
            m_logger.Info(MaskToken(neonMeetingUrl, neonToken));
            CloseNeonIpcLink();
            m_neonIpcSession = Guid.NewGuid().ToString();
            m_neonIpcSession = m_neonIpcSession.Substring(1, m_neonIpcSession.Length - 2);
            m_sequentialJsonParser.ClearBuffer();
            if (!OpenLinkPort(0))
                m_logger.Error("Could not open local loopback TCP port for ipc");
            string neonLauncher = GetNeonLauncherPath();
            m_logger.Info("Launch " + neonLauncher);
            var neonAppParams = string.Format(@"--url=""{0}"" --neonIpcPort={1} --neonIpcSession=""{2}""",
                EscapeUrlForCommandLine(neonMeetingUrl),
                m_tcpListenerPort, 
                m_neonIpcSession);
            m_logger.Info(MaskToken(neonAppParams, neonToken));
            SetNeonStatus(NeonStatus.NeonLaunching);
            var process = Process.Start(neonLauncher, neonAppParams);
            if (process == null)
            {
                CloseNeonIpcLink();
                return;
            }
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    m_logger.Trace("Wait for running NEON launcher process");
                    while (string.IsNullOrEmpty(process.MainWindowTitle))
                    {
                        if (process.HasExited)
                            break;
                        System.Threading.Thread.Sleep(100);
                        process.Refresh();
                    }
                    if (Status == NeonStatus.NeonLaunching)
                        SetNeonStatus(NeonStatus.NeonMeetingIdle);
                    m_logger.Trace("NEON launcher Process is running, wait for termination");
                    process.WaitForExit();
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("", e);
                }
                finally
                {
                    m_logger.Info("NEON launcher process has terminated");
                    CloseNeonIpcLink();
                    SetNeonStatus(NeonStatus.NeonIdle);
                }
            });
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
                CloseNeonIpcLink();
            }
            finally
            {
                m_logger.Trace("Done");
            }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Null stays null. Only double quotes are replaced, so the value can be wrapped in quotes
        /// on the command line.
        /// </summary>
        private static string EscapeUrlForCommandLine(string url)
        {
            return url?.Replace("\"", "%22");
        }

        /// <summary>
        /// For example, text "...?token=abc&amp;pbxId=1" with token "abc" becomes
        /// "...?token=***&amp;pbxId=1". An empty token returns the text unchanged, which also keeps
        /// string.Replace from throwing on an empty search value.
        /// </summary>
        private static string MaskToken(string text, string token)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(token))
                return text;
            return text.Replace(token, "***");
        }

        private void SetNeonStatus(NeonStatus newNeonStatus)
        {
            if (newNeonStatus == Status)
                return;
            var oldNeonStatus = Status;
            Status = newNeonStatus;
            // The event fires after Status is updated, so handlers reading Status already see the
            // new value.
            StatusChanged?.Invoke(oldNeonStatus, newNeonStatus);
        }

        protected override void OnPeerConnected()
        {
            m_logger.Trace("");
        }

        protected override void OnMessageReceived(string receivedString)
        {
            if (m_isDisposed)
                return;
            if (string.IsNullOrEmpty(receivedString))
                return;
            if (m_logger.IsTraceEnabled)
                m_logger.Trace("<== " + receivedString.TrimEnd());

            // Each parsed object is handled on its own. A missing neonIpcSession, event or eventId
            // key makes the indexer yield null and ToString() throw, so that object is only traced
            // and gets no reply.
            foreach (var js in m_sequentialJsonParser.OnMessageReceived(receivedString))
            {
                try
                {
                    var neonIpcSession = js["neonIpcSession"].ToString();
                    var eventName = js["event"].ToString();
                    var eventId = js["eventId"].ToString();
                    // Events from another session, or from one already closed, are refused with
                    // "400" and leave Status unchanged.
                    if (!m_neonIpcSession.Equals(neonIpcSession))
                    {
                        SendEventResponse(eventName, eventId, "400");
                        continue;
                    }
                    // Started and running both map to MeetingRunning, and ended and idle both map
                    // to MeetingIdle. Each known event is acknowledged with "200" before the
                    // status changes.
                    switch (eventName)
                    {
                        case "de.cyteren.neonEvent.meetingStarted":
                            SendEventResponse(eventName, eventId, "200");
                            SetNeonStatus(NeonStatus.NeonMeetingRunning);
                            break;
                        case "de.cyteren.neonEvent.meetingEnded":
                            SendEventResponse(eventName, eventId, "200");
                            SetNeonStatus(NeonStatus.NeonMeetingIdle);
                            break;
                        case "de.cyteren.neonEvent.meetingRunning":
                            SendEventResponse(eventName, eventId, "200");
                            SetNeonStatus(NeonStatus.NeonMeetingRunning);
                            break;
                        case "de.cyteren.neonEvent.meetingIdle":
                            SendEventResponse(eventName, eventId, "200");
                            SetNeonStatus(NeonStatus.NeonMeetingIdle);
                            break;
                        default: // This may happen for future events
                            SendEventResponse(eventName, eventId, "400");
                            break;
                    }
                }
                catch (Exception e)
                {
                    m_logger.TraceException("", e);
                }
            }
        }

        // Acknowledge event received
        private void SendEventResponse(string eventName, string eventId, string responseCode)
        {
            // For example, eventName e, eventId 7 and code 200 give {"eventResponse":"e",
            // "eventId":"7", "responseCode":"200" }, followed by a newline and a carriage return.
            var responseString = "{\"eventResponse\":\"" + eventName + "\", \"eventId\":\"" + eventId + "\", \"responseCode\":\"" + responseCode + "\" }";
            if (m_logger.IsTraceEnabled)
                m_logger.Trace("==> " + responseString);
            SendStringToPeers(responseString + "\n\r");
        }

        private void CloseNeonIpcLink()
        {
            CloseSocket();
            // Clearing the session makes any event still arriving for the closed launch fail the
            // session check.
            m_neonIpcSession = string.Empty;
        }

        internal bool IsNeonLauncherInstalledWithClient()
        {
            return File.Exists(GetNeonLauncherPath());
        }

        /// <summary>
        /// Both the launches and the install check use this path: the launcher exe in the neonapp
        /// folder under the application path.
        /// </summary>
        private string GetNeonLauncherPath()
        {
            return Path.Combine(UccUtils.ApplicationPath(), "neonapp", GetNeonLauncherExeName());
        }

        private string GetNeonLauncherExeName()
        {
            return GetNeonLauncherProcessName() + ".exe";
        }

        private string GetNeonLauncherProcessName()
        {
            return "CYTEREN-NEON";
        }

        /// <summary>
        /// Counts a matching process even before it has a main window, unlike
        /// BringRunningNeonAppToFront.
        /// </summary>
        internal bool IsNeonAppProcessRunning()
        {
            return FindRunningNeonAppProcess(false) != null;
        }
        private bool BringRunningNeonAppToFront()
        {
            var neonAppProcess = FindRunningNeonAppProcess(true);
            if (neonAppProcess == null)
                return false;
            InteropUtils.ShowWindowAsync(neonAppProcess.MainWindowHandle, 3);
            InteropUtils.SetForegroundWindow(neonAppProcess.MainWindowHandle);
            return true;
        }

        /// <summary>
        /// Finds processes by name and keeps those whose main module file name ends with the
        /// launcher exe name, compared in lower case. The first match is returned; with
        /// requiresMainWindowHandle, a process without a main window is passed over. An exception
        /// from MainModule is not caught here and reaches the caller.
        /// </summary>
        private Process FindRunningNeonAppProcess(bool requiresMainWindowHandle)
        {
            var neonProcesses = Process.GetProcessesByName(GetNeonLauncherProcessName());
            string neonLauncherExeName = GetNeonLauncherExeName().ToLower();
            foreach (var neonProcess in neonProcesses)
            {
                // Note: MainModule throws if the Client is built as x86-process and the NEON launcher as x64-process (and the other way round) 

                var mainModule = neonProcess.MainModule;
                if (mainModule != null)
                    if (mainModule.FileName.ToLower().EndsWith(neonLauncherExeName))
                    {
                        if (!requiresMainWindowHandle)
                            return neonProcess;
                        if (neonProcess.MainWindowHandle != IntPtr.Zero)
                            return neonProcess;
                    }
            }
            return null;
        }
    }
}
