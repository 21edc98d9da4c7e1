/*
 * Reports the client's errors and session lifecycle to Sentry, and keeps an anonymous user ID and
 * the current session ID in the current user's registry. Initialize starts the SDK and captures
 * the Windows UI language. Configure then loads or creates the anonymous ID, tags the Sentry
 * scope, stores the new session ID, and reports any previous session that never cleared its ID as
 * killed. SessionEnd clears the stored session ID, so an ID still present at the next start is
 * taken to mean the prior run never reached SessionEnd. ReportCrashDump sends an exception event
 * and then ends the session; all of these calls share state through static fields.
 */
using System;
using System.Threading;

using Microsoft.Win32;
using NLog;

using Sentry;
using Sentry.Protocol;

using UccAPI;

namespace UcClient
{
    internal static class UccSentryReporting
    {
        private const string SentryApiProjectId = "2";
        private const string SentryApiPublicKey = "SENTRY_PUBLIC_KEY";
        private const string SentryHostDnsName = "sentry.vendor.example";

        /// <summary>
        /// A new value for each process; it is tagged on the scope and written to the registry, and
        /// a later run reports it as killed if SessionEnd never clears it.
        /// </summary>
        private static readonly string m_sessionId = Guid.NewGuid().ToString();
        /// <summary>
        /// Empty until Configure fills it. SessionEnd writes it back, so Configure must run first
        /// for the stored ID to survive.
        /// </summary>
        private static string m_anonymousErrorReportingId = string.Empty;
        private static readonly DateTime m_sessionStartTime = DateTime.Now;
        /// <summary>
        /// Lets the SessionEnd message and duration go out at most once, even after ReportCrashDump
        /// has already ended the session.
        /// </summary>
        private static bool m_reportedSessionEnd = false;
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        private static string m_windowsUiCulture = string.Empty;

        /// <summary>
        /// Must run on the main thread before Configure, which tags the scope with the culture read
        /// here. The returned SDK handle belongs to the caller, and disposing it shuts the SDK
        /// down.
        /// </summary>
        internal static IDisposable Initialize()
        {
            // On failure m_windowsUiCulture stays empty, so the LanguageCodeWindows tag is empty
            // too.
            try
            {
                // the UICulture can only be read here on the main thread
                m_windowsUiCulture = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            }
            catch (Exception)
            {
                // Just do nothing
            }

#pragma warning disable S1075 // URIs should not be hardcoded
            return SentrySdk.Init(o =>
            {
                o.Dsn = new Dsn($"https://{SentryApiPublicKey}@{SentryHostDnsName}/{SentryApiProjectId}");

                // Sentry keeps only the 50 most recent breadcrumbs added through AddBreadcrumb and
                // drops older ones.
                o.MaxBreadcrumbs = 50;

                o.Release = "7.3.1.172";
            });
#pragma warning restore S1075 // URIs should not be hardcoded
        }

        internal static void Configure()
        {
            string previousSessionId;
            // The previous session ID must be read before this session's ID is written below, or
            // it would always come back as the current session.
            ReadSessionInfoFromRegistry(out m_anonymousErrorReportingId, out previousSessionId);
            // Missing or corrupt stored IDs come back empty, so a new GUID is created here and
            // persisted below, and later runs reuse it.
            if (string.IsNullOrEmpty(m_anonymousErrorReportingId))
            {
                m_anonymousErrorReportingId = Guid.NewGuid().ToString();
            }

            SentrySdk.ConfigureScope(scope =>
            {
                scope.User = new User {Id = m_anonymousErrorReportingId};

                scope.SetTag("SessionId", m_sessionId);

                scope.SetTag("Is64BitOperatingSystem", Environment.Is64BitOperatingSystem.ToString());
                scope.SetTag("Is64BitProcess", Environment.Is64BitProcess.ToString());
                scope.SetTag("IsServerOperatingSystem", UccUtils.IsWindowsServer().ToString());
                scope.SetTag("IsRunningInRdpSession", UccUtils.IsRunningInRdpSession().ToString());
                scope.SetTag("LanguageCodeUI", Properties.Settings.Default.LanguageCodeUI);
                scope.SetTag("LanguageCodeWindows", m_windowsUiCulture);

                scope.Contexts.Runtime.Name = ".NET Framework";
                scope.Contexts.Runtime.Version = Environment.Version.ToString();
            });

            m_logger.Trace("Anonymous reporting ID: " + m_anonymousErrorReportingId + ", session " + m_sessionId);

            // Leaves this session's ID behind, so a run that ends without SessionEnd can be
            // detected by the next Configure.
            WriteSessionInfoToRegistry(m_anonymousErrorReportingId, m_sessionId);

            // Empty means the last run cleared its ID in SessionEnd, or no session was stored yet.
            if (String.IsNullOrEmpty(previousSessionId))
            {
                return;
            }

            m_logger.Error("Previous session " + previousSessionId + " probably has been killed by the user.");
            ReportKilledApplication(previousSessionId);
        }

        internal static void SessionStart()
        {
            if (!Properties.Settings.Default.DiagnosticReportingEnabled)
            {
                return;
            }

            m_logger.Trace("SessionStart");

            // Gated by DiagnosticReportingEnabled, while crash and killed-session reports are
            // gated by ErrorReportingEnabled.
            SentrySdk.CaptureMessage("SessionStart", SentryLevel.Debug);
        }

        public static void SessionEnd()
        {
            // Even if "DiagnosticReportingEnabled" is false report the end of the session.
            WriteSessionInfoToRegistry(m_anonymousErrorReportingId, string.Empty);

            // The registry write comes first, so the next start never reports this session as
            // killed, whatever the setting.
            if (!Properties.Settings.Default.DiagnosticReportingEnabled)
            {
                return;
            }

            if (m_reportedSessionEnd)
            {
                return;
            }

            m_reportedSessionEnd = true;

            DateTime now = DateTime.Now;
            TimeSpan sessionDuration = now - m_sessionStartTime;

            // The c format gives [d.]hh:mm:ss[.fffffff]; for example, 1 h 2 min 3.5 s becomes
            // 01:02:03.5000000. The extra is set on the shared scope just before the message so
            // that it travels with it.
            SentrySdk.ConfigureScope(scope => scope.SetExtra("SessionDuration", $"{sessionDuration:c}"));

            m_logger.Trace($"SessionEnd {sessionDuration:c}");

            SentrySdk.CaptureMessage("SessionEnd", SentryLevel.Debug);
        }

        internal static void AddBreadcrumb(string breadcrumb)
        {
            m_logger.Trace("Breadcrumb " + breadcrumb);
            SentrySdk.AddBreadcrumb(breadcrumb);
        }

        internal static string ReportCrashDump(Exception ex)
        {
            if (!Properties.Settings.Default.ErrorReportingEnabled)
            {
                return string.Empty;
            }

            // The event is built first so its ID can be logged and returned; the result is empty
            // when error reporting is off.
            SentryEvent sentryEvent = new SentryEvent(ex);

            m_logger.Error($"CrashDumpID: {sentryEvent.EventId}");

            SentrySdk.CaptureEvent(sentryEvent);

            // Clears the stored session ID so the crash is not reported again as a killed session
            // next start. With diagnostic reporting on, it also stops a later SessionEnd from
            // sending a second message.
            SessionEnd();

            return sentryEvent.EventId.ToString();
        }

        internal static void ReportKilledApplication(string killedSessionId)
        {
            if (!Properties.Settings.Default.ErrorReportingEnabled)
            {
                return;
            }

            // A synthetic exception carries the event. The killed session's ID appears only in the
            // message, while the scope tags still describe the current session.
            SentryEvent sentryEvent = new SentryEvent(new Exception("SessionKilled")) {Message = "Killed session ID: " + killedSessionId};

            m_logger.Error($"KilledSession Event ID: {sentryEvent.EventId}, session ID: {killedSessionId}");

            SentrySdk.CaptureEvent(sentryEvent);
        }

        private static void WriteSessionInfoToRegistry(string anonymousErrorReportingId, string anonymousSessionId)
        {
            try
            {
                // CreateSubKey opens the key or creates it if it is missing. An empty session ID
                // written here marks a cleanly ended session.
                RegistryKey rk = Registry.CurrentUser.CreateSubKey("SOFTWARE\\CYTEREN\\APP");

                if (rk == null)
                {
                    return;
                }

                rk.SetValue("AnonymousErrorReportingId", anonymousErrorReportingId, RegistryValueKind.String);
                rk.SetValue("AnonymousSessionId", anonymousSessionId, RegistryValueKind.String);
            }
            catch (Exception e)
            {
                // Registry failures are logged and swallowed, so they do not reach the caller.
                m_logger.ErrorException("", e);

                // Just discard
            }
        }

        private static void ReadSessionInfoFromRegistry(out string anonymousErrorReportingId, out string anonymousSessionId)
        {
            // Both outputs default to empty, so an exception or a missing key yields empty values.
            anonymousErrorReportingId = string.Empty;
            anonymousSessionId = string.Empty;

            try
            {
                RegistryKey rk = Registry.CurrentUser.CreateSubKey("SOFTWARE\\CYTEREN\\APP");

                if (rk == null)
                {
                    return;
                }

                anonymousErrorReportingId = rk.GetValue("AnonymousErrorReportingId", string.Empty) as string;
                anonymousSessionId = rk.GetValue("AnonymousSessionId", string.Empty) as string;

                // A stored value that is not a valid GUID counts as absent. That makes Configure
                // generate a new anonymous ID, or skip the killed-session report.
                if (!string.IsNullOrEmpty(anonymousErrorReportingId) && !Guid.TryParse(anonymousErrorReportingId, out var _))
                {
                    m_logger.Warn("AnonymousErrorReportingId corrupt: " + anonymousErrorReportingId);
                    anonymousErrorReportingId = string.Empty;
                }

                if (!string.IsNullOrEmpty(anonymousSessionId) && !Guid.TryParse(anonymousSessionId, out var _))
                {
                    m_logger.Warn("AnonymousSessionId corrupt: " + anonymousSessionId);
                    anonymousSessionId = string.Empty;
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);

                // Just discard
            }
        }
    }
}
