/*
 * Works out an automatic presence from idle time, screensaver, computer lock, the combined
 * office-calendar state and a running Neon meeting, and reports it through AutoStatusChanged. Each
 * signal's handler stores a flag and calls CheckAutoAwayStatus, which asks IsAutoAwayCondition for
 * the winning reason and then enters, refreshes or leaves the auto state. Entering saves the
 * user's own presence so that leaving can hand it back. The start of a Neon meeting also turns
 * telephony DND on if it was off, and the end of the meeting turns it back off.
 */
using System;
using NLog;
using UccAPI;
using UcClient.Properties;

namespace UcClient
{
    class AutoPresenceController : IDisposable
    {
        private readonly UccServerConnection m_serverConnection;
        /// <summary>
        /// Built with the configured threshold when the object is created; ApplySettings changes it
        /// later without recreating the detector.
        /// </summary>
        private readonly IdleStateDetector   m_idleStateDetector    = new IdleStateDetector((uint)Settings.Default.IdleTimeSeconds);
        private readonly ScreenSaverStateDetector m_screenSaverDetector = new ScreenSaverStateDetector();
        /// <summary>
        /// DND state captured when a meeting starts; it decides at meeting end whether DND was set
        /// by this class and must be cleared.
        /// </summary>
        private          bool                m_lastDndStateBeforeAutoDND;
        /// <summary>
        /// Selects the branch in CheckAutoAwayStatus: false means enter (or do nothing), true means
        /// refresh or leave.
        /// </summary>
        private          bool                m_isShowingAutoAway         = false;
        /// <summary>
        /// The user's presence at the moment auto state began, restored on leave and reset to
        /// empty/Available afterwards.
        /// </summary>
        private          string              m_lastPresenceMessageBeforeAutoState   = string.Empty;
        private          UccXmppPresenceState m_lastPresenceStateBeforeAutoState    = UccXmppPresenceState.Available;
        private          bool                m_isIdle                    = false;
        private          bool                m_isScreenSaverRunning      = false;
        private          bool                m_isScreenSaverSecure       = false;
        private          bool                m_isComputerLocked          = false;
        private          bool                m_isOfficeCalendarBusy      = false;
        private          bool                m_isNeonMeetingRunning      = false;
        /// <summary>
        /// These last reported auto values are compared to avoid raising duplicate refresh events
        /// and, on leave, to detect a manual change by the user.
        /// </summary>
        private          string              m_autoAwayReasonMessageForMainWindowTitle = string.Empty;
        private          string              m_autoPresenceMessage       = string.Empty;
        private          UccXmppPresenceState m_autoPresenceState        = UccXmppPresenceState.Available;

        public delegate void DndChangedHandler(bool isDndEnabled);
        public delegate void OnAutoPresenceChangedHandler(bool isAutoStatus, UccXmppPresenceState autoStatus, string autoStatusMessage, string autoStatusReasonMessageForMainWindowTitle);

        private Logger   m_logger        = LogManager.GetCurrentClassLogger();

        public event OnAutoPresenceChangedHandler AutoStatusChanged;
        public event EventHandler ScreenSaverTerminated;
        public event DndChangedHandler DndEnabledForVideoMeeting;

        /// <summary>
        /// No status is reported until one of the subscribed events arrives, or until
        /// OnComputerLocked is called from outside.
        /// </summary>
        internal AutoPresenceController(UccServerConnection serverConnection, NeonController neonController)
        {
            m_serverConnection = serverConnection;
            m_idleStateDetector.IdleStateChanged += OnIdleStateChanged;
            m_screenSaverDetector.ScreensaverStateChanged += OnScreenSaverStateChanged;
            serverConnection.CumulatedOfficeCalendarStateChangedEvent += OnCumulatedOfficeCalendarStateChangedEvent;
            serverConnection.ChatClient.ChatClientLoggedInEvent += ChatClientOnChatClientLoggedInEvent;
            neonController.StatusChanged += OnNeonController_StatusChanged;
        }

        public void Dispose()
        {
            m_idleStateDetector?.Dispose();
            m_screenSaverDetector?.Dispose();
        }

        internal void ApplySettings()
        {
            // Only the idle threshold is reread here; every other setting is read fresh on each
            // IsAutoAwayCondition call.
            m_idleStateDetector.IdleTimeSeconds = (uint)Settings.Default.IdleTimeSeconds;
        }

        private void OnScreenSaverStateChanged(bool isRunning, bool isSecure)
        {
            m_isScreenSaverRunning = isRunning;
            m_isScreenSaverSecure  = isSecure;
            // The check runs before ScreenSaverTerminated is raised, so listeners of that event
            // already see the updated auto status.
            CheckAutoAwayStatus();

            if (isRunning) return;
            ScreenSaverTerminated?.Invoke(this, new EventArgs());
        }

        internal bool IsComputerLocked { get { return m_isComputerLocked; } }

        internal void OnComputerLocked(bool lockState)
        {
            m_isComputerLocked = lockState;
            CheckAutoAwayStatus();
        }

        private void OnIdleStateChanged(bool isIdle)
        {
            m_isIdle = isIdle;
            CheckAutoAwayStatus();
        }

        private void OnNeonController_StatusChanged(NeonStatus oldStatus, NeonStatus newStatus)
        {
            if (oldStatus == newStatus) return;

            if (newStatus == NeonStatus.NeonMeetingRunning)
            {
                // Saved before DND is switched on, so a user who already had DND keeps it both
                // during and after the meeting.
                m_lastDndStateBeforeAutoDND = m_serverConnection.IsTelephonyDnd;
                if (!m_lastDndStateBeforeAutoDND)
                {
                    m_serverConnection.SetTelephonyDnd(true);
                    DndEnabledForVideoMeeting?.Invoke(true);
                }
                m_isNeonMeetingRunning = true;
            }
            else
            {
                // Example: DND off before the meeting, switched on at start; when the meeting ends
                // and DND is still on, it is cleared and false is reported. If the user cleared it
                // during the meeting, nothing is sent.
                if (oldStatus == NeonStatus.NeonMeetingRunning && m_serverConnection.IsTelephonyDnd && !m_lastDndStateBeforeAutoDND)
                {
                    m_serverConnection.SetTelephonyDnd(false);
                    DndEnabledForVideoMeeting?.Invoke(false);
                }
                m_isNeonMeetingRunning = false;
            }

            CheckAutoAwayStatus();
        }

        private void OnCumulatedOfficeCalendarStateChangedEvent(UccOfficeCalendarState oldState, UccOfficeCalendarState newState)
        {
            // Kept so that a re-check runs only when the effective busy flag flips.
            bool m_isOldOfficeCalendarBusy = m_isOfficeCalendarBusy;

            // Every state whose numeric value lies from Busy through OutOfOffice inclusive counts
            // as busy, so this depends on the enum's ordering.
            if ((int)newState >= (int)UccOfficeCalendarState.UccOfficeCalendarStateBusy && (int)newState <= (int)UccOfficeCalendarState.UccOfficeCalendarStateOutOfOffice)
            {
                m_isOfficeCalendarBusy = true;
            }
            else
            {
                m_isOfficeCalendarBusy = false;
            }

            // With the setting off the flag is forced false, so a busy calendar produces no away
            // reason.
            if (Settings.Default.AutoPresenceAwayOnOfficeCalendarBusy == false)
            {
                m_isOfficeCalendarBusy = false;
            }

            if (m_isOfficeCalendarBusy == m_isOldOfficeCalendarBusy) return;

            CheckAutoAwayStatus();
        }

        private void ChatClientOnChatClientLoggedInEvent(bool loggedIn, string ownJabberId, string ownXmppDomain, UccXmppPresenceState presenceState, string presenceMessage)
        {
            // After a login the current flags are applied again, so an active auto state is
            // reported on the new session.
            if (loggedIn == false) return;

            CheckAutoAwayStatus();
        }

        /// <summary>
        /// The first matching reason wins: meeting, then the special-state check, calendar, idle,
        /// screensaver, lock and finally a secure screensaver. Any match that sets no state reports
        /// Away.
        /// </summary>
        private bool IsAutoAwayCondition(out string autoAwayReasonForMainWindowTitle, out UccXmppPresenceState autoPresenceState, out string autoPresenceMessage)
        {
            autoAwayReasonForMainWindowTitle = string.Empty;
            autoPresenceState                = UccXmppPresenceState.Away;

            autoPresenceMessage              = string.Empty;

            if (m_isNeonMeetingRunning)
            {
                //Make some status, so that we can toggle later
                autoPresenceMessage              = UccUtils.GetString("MessageAutoAwayNeonMeeting");
                autoAwayReasonForMainWindowTitle = UccUtils.GetString("MessageAutoAwayReasonNeonMeeting");
                // During a meeting the current presence state is kept and only the message and
                // reason change, so the auto state can be toggled off later.
                autoPresenceState                = m_serverConnection.OwnPresenceState;

                return true;
            }

            //Don't change the state when some special status is active
            UccXmppPresenceState o = m_serverConnection.ChatClient.OwnPresenceState;
            // Offline (the enum's default state) and do not disturb suppress auto-away.
            if (o == UccXmppPresenceState.Unavailable ||  (int)o >= (int)UccXmppPresenceState.DoNotDisturb &&  (int)o <= (int)UccXmppPresenceState.DoNotDisturb) return false;

            if (Settings.Default.AutoPresenceAwayOnOfficeCalendarBusy && m_isOfficeCalendarBusy)
            {
                // An empty appointment message falls back to the general away message.
                autoPresenceMessage              = string.IsNullOrEmpty(Settings.Default.AutoPresenceAppointmentMessage) ?
                                                   Settings.Default.AutoPresenceAwayMessage :
                                                   Settings.Default.AutoPresenceAppointmentMessage;
                autoAwayReasonForMainWindowTitle = UccUtils.GetString("MessageAutoAwayReasonOutlookCalender");
                return true;
            }
            else if (Settings.Default.AutoPresenceAwayOnIdle && m_isIdle)
            {
                autoPresenceMessage              = Settings.Default.AutoPresenceAwayMessage;
                autoAwayReasonForMainWindowTitle = UccUtils.GetString("MessageAutoAwayReasonIdle");
                return true;
            }
            else if (Settings.Default.AutoPresenceAwayOnScreensaver && m_isScreenSaverRunning)
            {
                autoPresenceMessage              = Settings.Default.AutoPresenceAwayMessage;
                autoAwayReasonForMainWindowTitle = UccUtils.GetString("MessageAutoAwayReasonScreenSaver");
                return true;
            }
            else if (Settings.Default.AutoPresenceAwayOnLock && m_isComputerLocked)
            {
                autoPresenceMessage              = Settings.Default.AutoPresenceAwayMessage;
                autoAwayReasonForMainWindowTitle = UccUtils.GetString("MessageAutoAwayReasonComputerLocked");
                return true;
            }
            else if (Settings.Default.AutoPresenceAwayOnLock && m_isScreenSaverRunning && m_isScreenSaverSecure)
            {
                autoPresenceMessage              = Settings.Default.AutoPresenceAwayMessage;
                autoAwayReasonForMainWindowTitle = UccUtils.GetString("MessageAutoAwayReasonComputerLocked");
                return true;
            }

            return false;
        }

        private void CheckAutoAwayStatus()
        {
            // The out values are only meaningful when the call returns true.
            bool          isAutoAwayCondition   = IsAutoAwayCondition(out string autoAwayReasonForMainWindowTitle,
                                                                      out UccXmppPresenceState autoPresenceState,
                                                                      out string autoPresenceMessage);

            // No auto condition and nothing shown means there is nothing to undo.
            if (!isAutoAwayCondition && !m_isShowingAutoAway)
            {
                return;
            }

            //If next is also an autoaway, refresh the status, but don't change the stored last state
            if (isAutoAwayCondition && m_isShowingAutoAway)
            {
                // The stored pre-auto presence is kept; an event is raised only when a reason,
                // state or message really differs, e.g. idle changing to screensaver.
                if (m_autoPresenceMessage != autoPresenceMessage || m_autoPresenceState != autoPresenceState || m_autoAwayReasonMessageForMainWindowTitle != autoAwayReasonForMainWindowTitle)
                {
                    m_autoAwayReasonMessageForMainWindowTitle = autoAwayReasonForMainWindowTitle;
                    m_autoPresenceState                       = autoPresenceState;
                    m_autoPresenceMessage                     = autoPresenceMessage;
                    AutoStatusChanged?.Invoke(true, autoPresenceState, autoPresenceMessage, autoAwayReasonForMainWindowTitle);
                }

                return;
            }

            // Entering from a non-auto state is the only place where the user's presence is saved.
            if (isAutoAwayCondition)
            {
                m_isShowingAutoAway                       = true;
                m_autoAwayReasonMessageForMainWindowTitle = autoAwayReasonForMainWindowTitle;
                m_autoPresenceState                       = autoPresenceState;
                m_autoPresenceMessage                     = autoPresenceMessage;
                // Read before the event is raised, so the saved values are the user's own and not
                // the auto ones.
                m_lastPresenceMessageBeforeAutoState      = m_serverConnection.ChatClient.OwnPresenceMessage;
                m_lastPresenceStateBeforeAutoState        = m_serverConnection.ChatClient.OwnPresenceState;
                AutoStatusChanged?.Invoke(true, autoPresenceState, autoPresenceMessage, autoAwayReasonForMainWindowTitle);

                return;
            }

            // The old presence state the user had. Allow user to change during a "away request" (prevent losing the changed presence)
            string presenceMessageToUse = m_lastPresenceMessageBeforeAutoState;
            UccXmppPresenceState presenceStateToUse = m_lastPresenceStateBeforeAutoState;
            // Example: the user had Available/"At desk", and auto set Away/away message. If the
            // chat client still shows Away/away message, Available/"At desk" is restored. If the
            // user switched to another state in the meantime, that current state and message are
            // reported instead.
            if (m_autoPresenceState != m_serverConnection.ChatClient.OwnPresenceState || m_autoPresenceMessage != m_serverConnection.ChatClient.OwnPresenceMessage)
            {
                presenceStateToUse = m_serverConnection.ChatClient.OwnPresenceState;
                presenceMessageToUse = m_serverConnection.ChatClient.OwnPresenceMessage;
            }

            // Chat history is fetched again when the user comes back from auto state.
            m_serverConnection.ChatClient.UpdateChatHistoryFromServerNow();
            m_isShowingAutoAway                       = false;
            m_autoAwayReasonMessageForMainWindowTitle = string.Empty;
            m_autoPresenceState                       = UccXmppPresenceState.Available;
            m_lastPresenceMessageBeforeAutoState      = string.Empty;
            m_lastPresenceStateBeforeAutoState        = UccXmppPresenceState.Available;
            // false tells listeners that auto state has ended and that the given state and message
            // should be used; the reason text is empty.
            AutoStatusChanged?.Invoke(false, presenceStateToUse, presenceMessageToUse, string.Empty);
        }
    }
}
