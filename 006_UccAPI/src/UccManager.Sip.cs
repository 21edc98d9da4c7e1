/*
 * Wraps a SIP user agent for one account. The constructor creates the agent and subscribes to its
 * registration events, Login rebuilds the account when settings change, and the remaining methods
 * pass call, media and device requests on to the agent. Account creation, removal and logging
 * changes run under a static lock, so they are serialized across all instances in the process. The
 * account id written by AddAccount filters incoming registration events, which update IsRegistered
 * and are raised again as SipRegistrationChanged with the current host.
 */
using System;
using System.Collections.Generic;
using NLog;
using UccAPI;
using UccSipPhone;

namespace UccAPI {
    public class UccSipClient {

        /// <summary>
        /// Handler shape for the re-raised registration event; serverAddress is the host from the
        /// stored connection settings and is null while none are stored.
        /// </summary>
        public delegate void SipRegistrationStateChangedEventHandler( bool registered, int statusCode, string statusMessage, string serverAddress );
        internal event SipRegistrationStateChangedEventHandler SipRegistrationChanged;
        /// <summary>
        /// Static, so one lock guards account setup across every UccSipClient in the process; Login
        /// takes it and then calls Logout, which takes it again, and this nests because C# locks
        /// are re-entrant per thread.
        /// </summary>
        private static readonly object m_pjSipAccountInitializationLock = new object();

        private readonly Logger m_logger;
        private readonly UccSipUserAgent m_sipUserAgent;
        /// <summary>
        /// Settings from the last Login; SipUserId and PlaceCall read it without a null check, so
        /// they need Login to have run.
        /// </summary>
        private UccConnectionSettings m_connectionSettings = null;

        /// <summary>
        /// When true, the logger is looked up by the supplied name and Login does not recreate
        /// transports.
        /// </summary>
        internal bool IsHeadlessClient { get; }

        public UccSipUserAgent SipUserAgent {
            get { return m_sipUserAgent; }
        }

        /// <summary>
        /// "SIP/" plus the phone name while an account exists; Logout clears it to an empty string.
        /// </summary>
        internal string SipDeviceNameWithPrefix { get; private set; }

        internal bool IsRegistered { get; private set; }

        internal string SipUserId {
            get { return m_connectionSettings.PhoneName; }
        }

        /// <summary>
        /// Builds the user agent with the logging options and the chosen logger's name, then
        /// subscribes to its registration events before any account exists.
        /// </summary>
        internal UccSipClient( int pjLogLevel, bool logSipMessages, bool isHeadlessClient, string loggerName, bool useDirectXVideo ) {
            IsHeadlessClient = isHeadlessClient;

            m_logger = IsHeadlessClient
                      ? LogManager.GetLogger( loggerName )
                      : LogManager.GetCurrentClassLogger();

            string infoText = string.Format( "CYTEREN UCC (win) v{0}", "7.3.1.181" );
            m_sipUserAgent = new UccSipUserAgent( 10000, 10000, pjLogLevel, logSipMessages, infoText, IsHeadlessClient, m_logger.Name, useDirectXVideo );

            IsRegistered = false;
            SipDeviceNameWithPrefix = "";
            
            lock ( m_pjSipAccountInitializationLock ) {
                m_sipUserAgent.SipRegistrationStateChangedEvent += SipRegistrationStateChangedEvent;
            }
        }

        internal void ConfigureLogging( int pjLogLevel, bool logSipMessages ) {
            lock ( m_pjSipAccountInitializationLock ) {
                m_sipUserAgent.ConfigureLogging( pjLogLevel, logSipMessages );
            }
        }

        internal void SetTemporarilyUnavailable( bool temporarilyUnavailable ) {
            m_sipUserAgent.SetTemporarilyUnavailable( temporarilyUnavailable );
        }

        /// <summary>
        /// Id of the current account, or -1 when none; AddAccount writes the new id through its ref
        /// parameter, and registration events for any other id are dropped.
        /// </summary>
        private int m_accountId = -1;

        /// <summary>
        /// Always returns true; an unchanged login that is still active is kept, otherwise the old
        /// account is removed and a new one is added with the given settings.
        /// </summary>
        internal bool Login( UccConnectionSettings settings, string lastSuccessfulServerAddress ) {

            /* check if we're already logged in with the same settings
             */
            if ( m_connectionSettings != null &&
                 settings.PhoneName == m_connectionSettings.PhoneName &&
                 settings.PhonePassword == m_connectionSettings.PhonePassword &&
                 settings.NetworkHost == m_connectionSettings.NetworkHost &&
                 settings.SipPort == m_connectionSettings.SipPort &&
                 settings.SipRealm == m_connectionSettings.SipRealm &&
                 m_sipUserAgent.IsLoggedIn() )
            {
                // Skipping here keeps the existing registration alive; only a change of phone name,
                // password, host, port or realm, or a lost login, forces the account to be rebuilt.
                m_logger.Info( "SIP account still logged in, do not re-initialize SIP account" );
                return true;
            }
            
            /* remove old pjsip account (if it exists.)
             *
             * normally, we _always_ have to end up here.
             */
            m_connectionSettings = settings;
            SipDeviceNameWithPrefix = "SIP/" + m_connectionSettings.PhoneName;

            lock ( m_pjSipAccountInitializationLock ) {
                // Removes the previous account, if any, and resets IsRegistered to false; on the
                // first login there is nothing to remove.
                Logout();

                // headless APIs only do account/registration actions, so don't re-create transports as well
                if ( !IsHeadlessClient ) {
                    m_sipUserAgent.ReCreateTransports();
                }

                m_logger.Info( string.Format( "Add SIP account. SIP proxy address: {0}, port: {1}, realm: {2}, user: {3}",
                                              m_connectionSettings.NetworkHost,
                                              m_connectionSettings.SipPort,
                                              m_connectionSettings.SipRealm,
                                              m_connectionSettings.PhoneName ) );

                // Reassigned because the Logout call above resets the name to an empty string
                // whenever an account existed.
                SipDeviceNameWithPrefix = "SIP/" + m_connectionSettings.PhoneName;
                // The agent writes the new account id into m_accountId, which from now on selects
                // the registration events this client reacts to.
                m_sipUserAgent.AddAccount( m_connectionSettings.PhoneName, m_connectionSettings.NetworkHost, m_connectionSettings.SipRealm, m_connectionSettings.PhonePassword, m_connectionSettings.SipPort, ref m_accountId );
            }

            return true;
        }

        /// <summary>
        /// Runs for registration changes of every account on the shared agent, and only the current
        /// account passes the filter. The state is logged only when it flips, but every matching
        /// event is forwarded, so listeners also see repeated events with the same registered
        /// value.
        /// </summary>
        private void SipRegistrationStateChangedEvent( int accountId, bool registered, int statusCode, string statusMessage ) {

            // make sure it's our registration which changed, ignore everything else
            if ( accountId != m_accountId ) {
                return;
            }

            if ( registered != IsRegistered ) {
                m_logger.Info( string.Format( "SIP registration changed for account {0}. Registered: {1}. Status code: {2}. Message: {3}",
                                              accountId,
                                              registered,
                                              statusCode,
                                              statusMessage ) );
            }
            IsRegistered = registered;

            // forward event
            SipRegistrationChanged?.Invoke( registered, statusCode, statusMessage, m_connectionSettings?.NetworkHost );
        }

        /// <summary>
        /// Does nothing when no account exists; otherwise it removes the account, marks the client
        /// unregistered and clears the device name, so a second call returns at once.
        /// </summary>
        internal void Logout() {
            if ( m_accountId == -1 ) {
                return;
            }

            m_logger.Trace( "Remove account" );
            lock ( m_pjSipAccountInitializationLock ) {
                m_sipUserAgent.RemoveAccount( m_accountId );
                // Resetting the id also makes later registration events for the removed account
                // fail the filter.
                m_accountId = -1;
                IsRegistered = false;
            }

            SipDeviceNameWithPrefix = string.Empty;
        }

        internal void AcceptCall( int accountId, int callId ) {
            m_sipUserAgent.AnswerIncomingCall( accountId, callId );
        }

        /// <summary>
        /// Builds the SIP target from the number and the stored realm, e.g. number 200 with realm R
        /// gives 200@R, and places the call on the current account.
        /// </summary>
        internal void PlaceCall( string phoneNumber, bool videoCall ) {
            string domain = m_connectionSettings.SipRealm;
            string number = phoneNumber + "@" + domain;
            m_sipUserAgent.PlaceCall( m_accountId, number, videoCall );
        }

        internal void Play2ndCallNotification( int accountId, int callId ) {
            m_sipUserAgent.Play2ndCallNotification( accountId, callId );
        }

        internal void PlayDtmf( int callId, string dtmfString ) {
            m_sipUserAgent.PlayDtmf( callId, dtmfString );
        }

        /// <summary>
        /// A missing wave file is ignored without logging or error, so nothing is played.
        /// </summary>
        internal void StartPlayWaveFileToRtp( int callId, string fileName, bool playLoop ) {
            if ( !System.IO.File.Exists( fileName ) ) {
                return;
            }

            m_sipUserAgent.StartPlayWaveFileToRtp( callId, fileName, playLoop );
        }

        internal void StopPlayWaveFileToRtp( int callId ) {
            m_sipUserAgent.StopPlayWaveFileToRtp( callId );
        }

        /// <summary>
        /// reason defaults to 0 and is handed to the agent unchanged.
        /// </summary>
        internal void HangupCall( int accountId, int callId, int reason = 0 ) {
            m_sipUserAgent.HangupCall( accountId, callId, reason );
        }

        internal void AddVideo( int callId, int captureId ) {
            m_sipUserAgent.AddVideo( callId, captureId );
        }

        internal void ChangeVideoCaptureDevice( int callId, int captureId ) {
            m_sipUserAgent.ChangeVideoCaptureDevice( callId, captureId );
        }

        internal void SetDefaultVideoFormat( int width, int height, int fpsNum, int fpsDenum, uint bpsAverage, uint bpsMax, bool isScreenCapture ) {
            m_sipUserAgent.SetDefaultVideoFormat( width, height, fpsNum, fpsDenum, bpsAverage, bpsMax, isScreenCapture );
        }

        internal void ChangeVideoFormat( int callId, int width, int height, int fpsNum, int fpsDenum, uint bpsAverage, uint bpsMax, bool isScreenCapture ) {
            m_sipUserAgent.ChangeVideoFormat( callId, width, height, fpsNum, fpsDenum, bpsAverage, bpsMax, isScreenCapture );
        }

        internal void RemoveVideo( int callId, bool sendStillImage ) {
            m_sipUserAgent.RemoveVideo( callId, sendStillImage );
        }

        /// <summary>
        /// Refresh failures are logged and swallowed, so callers cannot tell whether the device
        /// lists changed.
        /// </summary>
        internal void RefreshVoiceAndVideoDevices() {
            m_logger.Trace( "" );
            try {
                m_sipUserAgent.RefreshVoiceAndVideoDevices();
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }
        }

        internal void SetTxLevel( int callId, float level ) {
            try {
                m_sipUserAgent.SetTxLevel( callId, level );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }
        }

        internal void SetRxLevel( int callId, float level ) {
            try {
                m_sipUserAgent.SetRxLevel( callId, level );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }
        }

        /// <summary>
        /// Both levels are zeroed before the call, so on an exception the caller receives 0, 0 and
        /// false; otherwise the agent's result and values come back.
        /// </summary>
        internal bool GetSignalLevel( int callId, out uint txLevel, out uint rxLevel ) {
            txLevel = 0;
            rxLevel = 0;
            try {
                return m_sipUserAgent.GetSignalLevel( callId, ref txLevel, ref rxLevel );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }

            return false;
        }

        /// <summary>
        /// Counters start at zero and are filled by the agent through ref; an exception yields all
        /// zeros and false.
        /// </summary>
        internal bool GetRtpStats( int callId, out uint txPackets, out uint rxPackets, out uint txLoss, out uint rxLoss ) {
            txPackets = 0;
            rxPackets = 0;
            txLoss = 0;
            rxLoss = 0;

            try {
                return m_sipUserAgent.GetRtpStats( callId, ref txPackets, ref rxPackets, ref txLoss, ref rxLoss );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }

            return false;
        }

        /// <summary>
        /// Same contract as GetRtpStats, for the video stream.
        /// </summary>
        internal bool GetVideoRtpStats( int callId, out uint txPackets, out uint rxPackets, out uint txLoss, out uint rxLoss ) {
            txPackets = 0;
            rxPackets = 0;
            txLoss = 0;
            rxLoss = 0;

            try {
                return m_sipUserAgent.GetVideoRtpStats( callId, ref txPackets, ref rxPackets, ref txLoss, ref rxLoss );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }

            return false;
        }

        /// <summary>
        /// Unlike most wrappers here, exceptions from the agent are not caught and reach the
        /// caller.
        /// </summary>
        internal void GetCurrentVoiceDevices( ref int microphoneId, ref int speakersId ) {
            m_sipUserAgent.GetCurrentVoiceDevices( ref microphoneId, ref speakersId );
        }

        internal void GetAvailableVideoDevices( ref List<UccSipVideoDevice> videoDevices ) {
            try {
                m_sipUserAgent.GetAvailableVideoDevices( ref videoDevices );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }
        }

        /// <summary>
        /// Returns the agent's result, or 0 when it throws; width and height go to the agent by
        /// ref.
        /// </summary>
        internal int ShowPreviewWindow( int captureDeviceId, ref int width, ref int height ) {
            try {
                return m_sipUserAgent.ShowPreviewWindow( captureDeviceId, ref width, ref height );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }

            return 0;
        }

        internal void ClosePreviewWindow( int captureDeviceId ) {
            try {
                m_sipUserAgent.ClosePreviewWindow( captureDeviceId );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }
        }

        internal void ClosePreviewWindow() {
            try {
                m_sipUserAgent.ClosePreviewWindow();
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }
        }

        internal void SystestPlayTone( int audioDevice ) {
            try {
                m_sipUserAgent.SystestPlayTone( audioDevice );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }
        }

        /// <summary>
        /// Returns false when the agent throws, after logging the exception.
        /// </summary>
        internal bool SystestAudioDeviceTest( int playDevice, int recordDevice, ref UccSipAudioTestResult testResult ) {
            try {
                return m_sipUserAgent.SystestAudioDeviceTest( playDevice, recordDevice, ref testResult );
            }
            catch ( Exception ex ) {
                m_logger.ErrorException( "", ex );
            }

            return false;
        }
    }
}
