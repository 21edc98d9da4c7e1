/*
 * Sets up and tears down the phone client and relays video state from the SIP stack to the
 * client's calls. The constructor subscribes to the SIP user agent's events and starts optional
 * headset integrations. It also creates the call, conference, fax and redial collections, and
 * Dispose releases these again. Video callbacks are matched to a call through two lookups: SIP
 * call ID to SIP call info, then its UCI call ID to the UCI call. Those lookups run under
 * m_activeCallsLock, and each resulting state change goes to the event queue and, if one is
 * present, the TAPI link. Video devices are cached in a list plus a by-id dictionary that share
 * one lock and are loaded lazily when the list is empty.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using UccSipPhone;

namespace UccAPI
{
    public partial class UccPhoneClient : UccSequentialActionProcessor, de.cyteren.integration.uci.java.v30.messages.events.UciCallEvents, de.cyteren.integration.uci.java.v30.messages.events.UciVoicemailListEvents, de.cyteren.integration.uci.java.v30.messages.events.UciConferenceCallEvents, de.cyteren.integration.uci.java.v30.messages.events.UciCallListEvents, de.cyteren.integration.uci.java.v30.messages.events.UciCdrDataEvents, de.cyteren.integration.uci.java.v30.messages.events.UciGroupEvents, de.cyteren.integration.uci.java.v30.messages.events.UciFaxListEvents, de.cyteren.integration.uci.java.v30.messages.events.UciFaxEvents, de.cyteren.integration.uci.java.v30.messages.events.UciPhoneEvents, de.cyteren.integration.uci.java.v30.messages.events.UciCcbsCallEvents, de.cyteren.integration.uci.java.v30.messages.events.UciMonitorListEvents
    {
    	private readonly ConcurrentDictionary<string, string> m_downloadedRecordings = new ConcurrentDictionary<string, string>();

        private readonly List<string> m_dowloadedRingingSounds = new List<string>();

        private readonly Dictionary<string, string> m_downloadedFaxes = new Dictionary<string, string>();

        private UccRecordingFileType m_currentVoicemailPlaybackFileType = UccRecordingFileType.None;

        private int m_currentMicrophoneMixerId = -1;

        private int m_connectedPjSuaCallId = -1;

        private DateTime m_lastMicrophoneLevelAdjustment = DateTime.MinValue;

        private DateTime m_lastReceivedYellowOrHigherDb = DateTime.MinValue;

        private readonly int[] m_dBHistogram = new int[28];

        private double m_levelDbNoiseFloor = -90.309;

        /// <summary>
        /// Ordered list of devices from the last refresh. The GetDefault and GetCached methods scan
        /// it in order, so its order decides which device counts as the default.
        /// </summary>
        private List<UccSipPhone.UccSipVideoDevice> m_availableVideoDevices = new List<UccSipPhone.UccSipVideoDevice>();

        /// <summary>
        /// Same devices as m_availableVideoDevices, keyed by DeviceId for IsScreenCaptureDevice
        /// lookups. The dictionary object also serves as the lock for both collections, which are
        /// always replaced together.
        /// </summary>
        private readonly Dictionary<int, UccSipPhone.UccSipVideoDevice> m_videoDevicesByDeviceId = new Dictionary<int, UccSipPhone.UccSipVideoDevice>();

        private int m_longestRingingPjSuaCallId = -1;

        private int m_longestRingingAccountId = -1;

        private string m_longestRingingSipCallId = string.Empty;

        private string m_longestRingingAlertInfoHeaderValue = string.Empty;

        /// <summary>
        /// Last non-zero peer video size per SIP call ID. It is used to fill in a size when a later
        /// video state event reports zero width or height. It is read and written only under
        /// m_activeCallsLock.
        /// </summary>
        private Dictionary<string, Size> m_lastKnownVideoSizeDictionary = new Dictionary<string, Size>();

        private Dictionary<string, string> m_changedUciCallIds = new Dictionary<string, string>();

        /// <summary>
        /// Guards the SIP and UCI call dictionaries while video events resolve a SIP call to its
        /// UCI call. This keeps a lookup from seeing a half-updated mapping.
        /// </summary>
        private object m_activeCallsLock = new object();

        private string m_lastRequestedPlaybackFileId = string.Empty;

        private UccRecordingFileType m_lastRequestedPlaybackFileType = UccRecordingFileType.None;

        public bool SupportJabraFlash { get; set; }

        public UccPhoneClient(UccServerConnection serverConnection, int pjLogLevel, bool logSipMessages, string applicationName, Version applicationVersion, bool useDirectXVideo)
        {
            // The logger must be chosen before anything below reads m_logger.Name. A headless
            // client logs under the connection's logger name; otherwise the class logger is used.
            ServerConnection = serverConnection;
            IsHeadlessClient = ServerConnection.IsHeadlessClient;
            m_logger = IsHeadlessClient ? NLog.LogManager.GetLogger(ServerConnection.LoggerName) : NLog.LogManager.GetCurrentClassLogger();
            m_serverConnection = serverConnection;
            // The dial settings given here are a starting point. SetDialParameters and
            // SetServiceNumbers later overwrite them on this same converter.
            m_phoneNumberConverter = new UccPhoneNumberConverter(string.Empty, "721", "DE", 3, IsHeadlessClient, m_logger.Name);
            m_proxy = null;
            m_allRequestsInitialized = false;
            // The SIP client is created before the four sound players because each player is built
            // on top of it.
            m_sipClient = new UccSipClient(pjLogLevel, logSipMessages, IsHeadlessClient, m_logger.Name, useDirectXVideo);
            m_primaryPhone = string.Empty;
            m_phoneIds = new List<string>();
            m_ringingSoundPlayer = new UccSoundPlayer(m_sipClient);
            m_voicemailRecordingsPlayer = new UccSoundPlayer(m_sipClient);
            m_notificationSoundPlayer = new UccSoundPlayer(m_sipClient);
            m_testWavePlayer = new UccSoundPlayer(m_sipClient);
            m_currentVoicemailPlaybackFile = "";
            m_busyLightWrapper = new BusyLightWrapper(IsHeadlessClient, m_logger.Name) { BusyLightMode = UccBusyLightMode.UccBusylightOff };
            // The busylight starts in the off mode and is switched off right away, so it shows no
            // stale state from before this client existed.
            m_busyLightWrapper.LightOffAsync();

            // These handlers run on the SIP stack's callbacks. The video handlers below either
            // defer their work to the sequential queue or take m_activeCallsLock, because the
            // callbacks can overlap with other call updates.
            m_sipClient.SipUserAgent.IncomingSipCallEvent += OnIncomingSipCall;
            m_sipClient.SipUserAgent.SipCallStateChangedEvent += OnSipCallStateChanged;
            m_sipClient.SipUserAgent.SipRegistrationStateChangedEvent += OnSipRegistrationStateChanged;
            m_sipClient.SipUserAgent.SipAudioStateChangedEvent += OnSipAudioStateChanged;
            m_sipClient.SipUserAgent.TlsStateChangedEvent += OnTlsStateChanged;
            m_sipClient.SipUserAgent.SipVideoStateChangedEvent += SipUserAgent_SipVideoStateChangedEvent;
            m_sipClient.SipUserAgent.SipVideoNegotiatedEvent += SipUserAgent_SipVideoNegotiatedEvent;
            m_sipClient.SipUserAgent.SipVideoWindowMouseButtonEvent += SipUserAgent_SipVideoWindowMouseButtonEvent;

            RefreshHidDevices();

            // Headset SDKs are only set up on an interactive client that is not on a terminal
            // server and has the SDK installed. If construction or subscription throws, the error
            // is logged and the constructor carries on without that headset's button handling.
            if (JabraDeviceServiceWrapper.IsJabraSdkInstalled() && !m_serverConnection.IsHeadlessClient && !m_serverConnection.IsRunningOnTerminalServer())
            {
                m_logger.Info("Initialize GN Netcom / Jabra SDK");
                try
                {
                    m_jabraDeviceServiceWrapper = new JabraDeviceServiceWrapper(applicationName, applicationVersion);
                    m_jabraDeviceServiceWrapper.HookPressed += OnHookPressedEvent;
                    m_jabraDeviceServiceWrapper.RejectCallPressed += OnRejectCallPressed;
                    m_jabraDeviceServiceWrapper.DialPhoneNumber += OnHeadsetButtonDialPhoneNumber;
                    m_jabraDeviceServiceWrapper.DialDtmf += OnHeadsetButtonDialDtmf;
                    m_jabraDeviceServiceWrapper.FlashPressed += OnFlashPressed;
                    m_jabraDeviceServiceWrapper.RedialPressed += OnRedialPressed;
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Initializing GN Netcom / Jabra SDK failed", ex);
                }
            }
            else
            {
                m_logger.Info("Feature GN Netcom / Jabra is not installed.");
            }

            if (YealinkDeviceServiceWrapper.IsYealinkSdkInstalled() && !m_serverConnection.IsHeadlessClient && !m_serverConnection.IsRunningOnTerminalServer())
            {
                m_logger.Info("Initialize Yealink SDK");
                try
                {
                    m_yealinkDeviceServiceWrapper = new YealinkDeviceServiceWrapper(applicationName);
                    m_yealinkDeviceServiceWrapper.HookPressed += OnHookPressedEvent;
                    m_yealinkDeviceServiceWrapper.RejectCallPressed += OnRejectCallPressed;
                    m_yealinkDeviceServiceWrapper.DialPhoneNumber += OnHeadsetButtonDialPhoneNumber;
                    m_yealinkDeviceServiceWrapper.DialDtmf += OnHeadsetButtonDialDtmf;
                    m_yealinkDeviceServiceWrapper.FlashPressed += OnFlashPressed;
                    m_yealinkDeviceServiceWrapper.RedialPressed += OnRedialPressed;
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Initializing Yealink SDK failed", ex);
                }
            }
            else
            {
                m_logger.Info("Feature Yealink is not installed.");
            }

            // The Sennheiser SDK connection is opened here, and Dispose closes it through
            // TerminateSennheiserSdkConnection.
            if (SennheiserDeviceWrapper.IsSennheiserSdkInstalled() && !m_serverConnection.IsHeadlessClient && !m_serverConnection.IsRunningOnTerminalServer())
            {
                m_logger.Info("Initialize Sennheiser SDK");
                EstablishSennheiserSdkConnection();
            }
            else
            {
                m_logger.Info("Feature Sennheiser is not installed.");
            }

            m_mailboxInfos = new List<UccMailbox>();
            m_groupSettings = new List<UccGroupSetting>();
            m_groupIds = new HashSet<int>();
            m_groupNameDictionary = new Dictionary<string, string>();
            m_redialList = new List<UccRedialInfo>();
            m_redialNumbersMap = new HashSet<string>();
            m_activeUciCalls = new List<UccCallInternal>();
            m_uciCallIdDictionary = new Dictionary<string, UccCallInternal>();
            m_activeSipCalls = new List<UccSipCallInfo>();
            m_sipCallId2SipCallInfoDictionary = new Dictionary<string, UccSipCallInfo>();
            m_uciCallId2SipCallInfoDictionary = new Dictionary<string, UccSipCallInfo>();
            m_conferenceRooms = new List<UccConferenceRoomInternal>();
            m_conferenceRoomDictionary = new Dictionary<string, UccConferenceRoomInternal>();
            m_sentFaxes = new Dictionary<string, UccFax>();
            m_tempFaxPdfFiles = new ConcurrentDictionary<string, string>();
            m_tempFaxTextFiles = new ConcurrentDictionary<string, string>();
            // Both ringing paths start at the bundled file in the application folder.
            // SetRingingSound replaces them with paths resolved by GetRingingSoundFileFullPath.
            m_ringingSoundInternal = UccUtils.ApplicationPath() + "Ringing.wav";
            m_ringingSoundExternal = UccUtils.ApplicationPath() + "Ringing.wav";
            m_isRinging = false;
            // Playback end is reported through this handler so the voicemail player's stop can be
            // acted on.
            m_voicemailRecordingsPlayer.PlaybackStopped += OnVoicemailRecordingsPlayer_PlaybackStopped;
            // A Timer built from only a callback has no due time, so none of these three timers
            // fires until some other code calls Change on it.
            m_voicemailPlaybackProgressTimer = new Timer(OnVoicemailPlaybackProgressTimer_Elapsed);
            m_monitorAudioLevelTimer = new Timer(OnMonitorAudioLevelTimer_Elapsed);
            m_removeHangupCallsTimer = new Timer(OnRemoveHangupCallsTimer_Elapsed);

            // When the SDK is present but its wrapper fails to initialise, the field is reset to
            // null. Later code then finds no Plantronics wrapper to use.
            if (PlantronicsWrapper.IsPlantronicsSdkInstalled() && !m_serverConnection.IsHeadlessClient && !m_serverConnection.IsRunningOnTerminalServer())
            {
                m_logger.Info("Initialize Plantronics SDK");
                try
                {
                    m_plantronicsWrapper = new PlantronicsWrapper();
                    if (m_plantronicsWrapper != null)
                    {
                        m_plantronicsWrapper.IncomingCallAccepted += OnPlantronicsWrapperIncomingCallAccepted;
                        m_plantronicsWrapper.IncomingCallRejected += OnPlantronicsWrapperIncomingCallRejected;
                        m_plantronicsWrapper.CallEnded += OnPlantronicsWrapperCallEnded;
                        m_plantronicsWrapper.DialPhoneNumber += OnHeadsetButtonDialPhoneNumber;
                        m_plantronicsWrapper.DialDtmf += OnHeadsetButtonDialDtmf;
                    }
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Inializing Plantronics SDK failed.", ex);
                    m_plantronicsWrapper = null;
                }
            }
            else
            {
                m_logger.Info("Feature Plantronics SDK is not installed.");
            }

            // Once the external contact resolver reports ready, CDR and voicemail list change
            // events are queued; see ContactResolver_ExternalResolverReady.
            m_serverConnection.ContactResolver.ExternalResolverReady += ContactResolver_ExternalResolverReady;
            // Voice device settings are read and applied last, after the SIP client, sound players
            // and collections above exist.
            ReadAndApplyVoiceDeviceSettings();
        }

        /// <summary>
        /// Ignores a not-ready notification. When the resolver becomes ready, it queues
        /// list-changed events for both the CDR list and the voicemail list. Listeners on the event
        /// queue then re-read both lists now that external contacts can be resolved.
        /// </summary>
        private void ContactResolver_ExternalResolverReady(bool ready)
        {
            m_logger.Trace("");
            if (!ready)
            {
                return;
            }
            ServerConnection.EventQueue.Enqueue(new UccCdrListChangedEvent());
            ServerConnection.EventQueue.Enqueue(new UccVoicemailListChangedEvent());
        }

        /// <summary>
        /// Each teardown step has its own try block, so a failure in one device wrapper is logged
        /// and the remaining steps still run. DeleteTempFiles and base.Dispose sit outside any try,
        /// so an exception from them reaches the caller.
        /// </summary>
        public void Dispose()
        {
            try
            {
                DisposeHidDevices();
                _cachedHandsetDevices.Clear();
            }
            catch (Exception ex)
            {
                m_logger.Error(ex);
            }

            try
            {
                // The light is put into the off mode and its use disabled before disposal, so the
                // device is left dark.
                m_busyLightWrapper.BusyLightMode = UccBusyLightMode.UccBusylightOff;
                m_busyLightWrapper.UseBusylight = false;
                m_busyLightWrapper.Dispose();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            if (m_jabraDeviceServiceWrapper != null)
            {
                try
                {
                    // Handlers are unsubscribed before Dispose, so the wrapper holds no references
                    // back to this client afterwards.
                    m_jabraDeviceServiceWrapper.HookPressed -= OnHookPressedEvent;
                    m_jabraDeviceServiceWrapper.RejectCallPressed -= OnRejectCallPressed;
                    m_jabraDeviceServiceWrapper.DialPhoneNumber -= OnHeadsetButtonDialPhoneNumber;
                    m_jabraDeviceServiceWrapper.DialDtmf -= OnHeadsetButtonDialDtmf;
                    m_jabraDeviceServiceWrapper.FlashPressed -= OnFlashPressed;
                    m_jabraDeviceServiceWrapper.Dispose();
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("", ex);
                }
            }

            if (m_yealinkDeviceServiceWrapper != null)
            {
                try
                {
                    m_yealinkDeviceServiceWrapper.HookPressed -= OnHookPressedEvent;
                    m_yealinkDeviceServiceWrapper.RejectCallPressed -= OnRejectCallPressed;
                    m_yealinkDeviceServiceWrapper.DialPhoneNumber -= OnHeadsetButtonDialPhoneNumber;
                    m_yealinkDeviceServiceWrapper.DialDtmf -= OnHeadsetButtonDialDtmf;
                    m_yealinkDeviceServiceWrapper.FlashPressed -= OnFlashPressed;
                    m_yealinkDeviceServiceWrapper.Dispose();
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("", ex);
                }
            }

            try
            {
                TerminateSennheiserSdkConnection();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            try
            {
                if (m_plantronicsWrapper != null)
                {
                    m_plantronicsWrapper.Dispose();
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            try
            {
                // The field is set to null after disposal. Any exception here is swallowed so the
                // temp file cleanup below still runs.
                m_voicemailPlaybackProgressTimer.Dispose();
                m_voicemailPlaybackProgressTimer = null;
            }
            catch (Exception)
            {
            }

            DeleteTempFiles();
            base.Dispose();
        }

        /// <summary>
        /// Keeps the CDR and presence logging flags on this client and hands the SIP log level and
        /// SIP message logging to the SIP client.
        /// </summary>
        internal void ConfigureLogging(int pjLogLevel, bool logSipMessagegs, bool logCdr, bool logPresence)
        {
            m_logCdr = logCdr;
            m_logPresence = logPresence;
            m_sipClient.ConfigureLogging(pjLogLevel, logSipMessagegs);
        }

        /// <summary>
        /// Resolves the internal and external ringing files one after the other with the same
        /// rules. Passing false for playRingingSound sets both paths to the empty string.
        /// </summary>
        internal void SetRingingSound(bool playRingingSound, string soundFileInternal, string soundFileExternal)
        {
            m_ringingSoundInternal = GetRingingSoundFileFullPath("internal", playRingingSound, soundFileInternal);
            m_ringingSoundExternal = GetRingingSoundFileFullPath("external", playRingingSound, soundFileExternal);
        }

        /// <summary>
        /// Falls back in order: disabled gives the empty string, then the configured path as given,
        /// then that path under the application folder, then the bundled Ringing.wav. For example,
        /// "Bell.WAV" is accepted because the check lower-cases the name, while "bell.mp3" is
        /// dropped and the default file is returned. The default path is returned without checking
        /// that the file exists.
        /// </summary>
        private string GetRingingSoundFileFullPath(string ringingtype, bool playRingingSound, string soundFile)
        {
            string defaultSoundFile = string.Empty;
            if (!playRingingSound)
            {
                m_logger.Trace("Ringing " + ringingtype + ": Disabled by configuration");
                return string.Empty;
            }

            if (!string.IsNullOrEmpty(soundFile))
            {
                // Any file that is not a wav file is cleared and logged. Control then falls
                // through to the default file.
                if (!soundFile.ToLower().EndsWith(".wav"))
                {
                    m_logger.Trace("Ringing " + ringingtype + ": configured sound file is not a wav file. Ignore " + soundFile);
                    soundFile = string.Empty;
                }
                else
                {
                    if (File.Exists(soundFile))
                    {
                        m_logger.Trace("Ringing " + ringingtype + ": Use configured sound file " + soundFile);
                        return soundFile;
                    }
                    // Path.Combine returns soundFile unchanged when it is already rooted, so this
                    // second probe only matters for relative names.
                    string soundFileInApplicationPath = Path.Combine(UccUtils.ApplicationPath(), soundFile);
                    if (File.Exists(soundFileInApplicationPath))
                    {
                        m_logger.Trace("Ringing " + ringingtype + ": Use configured sound file " + soundFileInApplicationPath);
                        return soundFileInApplicationPath;
                    }
                    m_logger.Warn("Ringing " + ringingtype + ": Did not find configured sound file " + soundFile);
                }
            }

            defaultSoundFile = Path.Combine(UccUtils.ApplicationPath(), "Ringing.wav");
            m_logger.Trace("Ringing " + ringingtype + ": Use default sound file " + defaultSoundFile);
            return defaultSoundFile;
        }

        /// <summary>
        /// Plays a sample alert on the busylight with the given sound and volume. StopAlertSample
        /// ends it.
        /// </summary>
        public void StartBusylightAlertTest(string ringingSoundName, int ringingVolume)
        {
            m_busyLightWrapper.StartAlertSampleAsync(ringingSoundName, ringingVolume);
        }

        public void StopAlertSample()
        {
            m_busyLightWrapper.StopAlertSampleAsync();
        }

        /// <summary>
        /// Logs the new values, then copies them onto the shared converter. Conversions that run
        /// after this call use the new area code, prefix, country and internal number length.
        /// </summary>
        internal void SetDialParameters(string publicAccessPrefix, string areaCode, string languageCode, int internalNumberLength)
        {
            m_logger.Info("Public access prefix: {0}, area code: {1}, country: {2}, internal number length: {3}",
                publicAccessPrefix, areaCode, languageCode, internalNumberLength);
            m_phoneNumberConverter.AreaCode = areaCode;
            m_phoneNumberConverter.InternalNumberLength = internalNumberLength;
            m_phoneNumberConverter.PublicAccessPrefix = publicAccessPrefix;
            m_phoneNumberConverter.LanguageCode = languageCode;
        }

        internal void SetServiceNumbers(List<string> serviceNumbers)
        {
            m_phoneNumberConverter.SetServiceNumbers(serviceNumbers);
        }

        internal List<UccCountryInfo> CountryInfos
        {
            get { return m_phoneNumberConverter.CountryInfos; }
        }

        /// <summary>
        /// Delegates to the converter, which fills three forms of the same number: without the
        /// public access prefix, without the own country code, and canonical.
        /// </summary>
        public void ConvertPhoneNumber(string phoneNumber, UccPhoneNumberSource phoneNumberSource, out string numberWithoutPublicAccessPrefix, out string numberWithoutOwnCountryCode, out string canonicalNumber)
        {
            m_phoneNumberConverter.ConvertPhoneNumber(phoneNumber, phoneNumberSource, out numberWithoutPublicAccessPrefix, out numberWithoutOwnCountryCode, out canonicalNumber);
        }

        public string CleanAndFixDialstring(string phoneNumber, UccPhoneNumberSource phoneNumberSource)
        {
            return m_phoneNumberConverter.CleanAndFixDialstring(phoneNumber, phoneNumberSource);
        }

        #region Video Rpc Events

        /// <summary>
        /// Runs under m_activeCallsLock. The event is dropped when the SIP call is unknown. The
        /// values are then stored on the SIP call info, and the call is published only if the info
        /// carries a UCI call ID that is still known.
        /// </summary>
        private void HandleSipVideoStateChangedEvent(int accountId, string sipCallId, int hWndPeer, int width, int height, bool receivingVideo, int captureDevice, bool transmittingVideo, bool justReceivedRtpData)
        {
            this.m_logger.Info(
                "Video state changed. Call: {0}. Peer video window handle: {1}, " +
                "width: {5}, height: {6}, receiving: {2}, capture device: {3}, transmitting: {4}, just received RTP data: {7}",
                sipCallId, hWndPeer, receivingVideo, captureDevice, transmittingVideo, width, height, justReceivedRtpData);

            lock (this.m_activeCallsLock)
            {
                UccSipCallInfo callInfo = null;
                if (!this.m_sipCallId2SipCallInfoDictionary.TryGetValue(sipCallId, out callInfo))
                {
                    m_logger.Trace("SipCall " + sipCallId + " not yet in dictionary, cannot update video state.");
                    return;
                }

                // Zero width or height is taken as a missing size. For example, if an earlier
                // event reported 640x480 and a later one reports 0x0, the later one reuses
                // 640x480. With no stored size, the zeros are passed on unchanged.
                if (width != 0 && height != 0)
                {
                    // Save for later size change events
                    m_lastKnownVideoSizeDictionary[sipCallId] = new Size(width, height);
                }
                else
                {
                    // Try to fix size change event
                    Size lastKnownSize;
                    if (m_lastKnownVideoSizeDictionary.TryGetValue(sipCallId, out lastKnownSize))
                    {
                        width = lastKnownSize.Width;
                        height = lastKnownSize.Height;
                        m_logger.Info(string.Format("Use last known size: {0}x{1}", width, height));
                    }
                }

                callInfo.PeerVideoWindowHandle = hWndPeer;
                callInfo.PeerVideoWidth = width;
                callInfo.PeerVideoHeight = height;
                callInfo.ReceivingVideo = receivingVideo;
                callInfo.VideoCaptureDevice = captureDevice;
                callInfo.TransmittingVideo = transmittingVideo;
                // ReceivedVideoRtp only ever goes from false to true here, so once RTP has arrived
                // later events do not clear it.
                if (justReceivedRtpData)
                {
                    callInfo.ReceivedVideoRtp = true;
                }

                if (string.IsNullOrEmpty(callInfo.UciCallId))
                {
                    m_logger.Trace("SipCall " + sipCallId + " does not contain UCI Call ID, cannot update video state.");
                    return;
                }
                UccCallInternal uciCall = null;
                if (!this.m_uciCallIdDictionary.TryGetValue(callInfo.UciCallId, out uciCall))
                {
                    m_logger.Trace("SipCall " + sipCallId + " referes to unknown UCI Call ID " + callInfo.UciCallId + ", cannot update video state.");
                    return;
                }
                this.m_logger.Trace("Update UCI call {0} with video state from SIP call {1}", uciCall.UciCallId, sipCallId);
                // The call is reported as receiving only when the stack says so and RTP has
                // actually been seen. The negotiation flag from the SIP call info is applied as
                // well. This way both parts of the video state reach listeners in one event.
                uciCall.UpdateVideoMediaState(hWndPeer, width, height, receivingVideo && callInfo.ReceivedVideoRtp, captureDevice, transmittingVideo);
                uciCall.UpdateVideoMediaState(callInfo.VideoNegotiated);
                UccCall uciCallEventParams = uciCall.GetCallEventParams();
                // The same call parameters go to the event queue and, when a TAPI link is set, to
                // that link. The link is read into a local first, so a concurrent reset of the
                // field cannot cause a null call between the check and the use.
                this.ServerConnection.EventQueue.Enqueue(new UccCallStateChangedEvent(uciCallEventParams));
                UccTapiLink tapiLink = m_serverConnection.m_uccTapiLink;
                if (tapiLink != null)
                {
                    tapiLink.SendCallStateEvent(uciCallEventParams);
                }
            }
        }

        /// <summary>
        /// Does not handle the event on the SIP callback thread; it hands the work to
        /// EnqueueSequentialEvent from the base class. An exception while enqueuing is logged and
        /// swallowed, so it never reaches the SIP stack.
        /// </summary>
        private void SipUserAgent_SipVideoNegotiatedEvent(int accountId, string sipCallId, bool negotiatedVideoCodec)
        {
            try
            {
                // start action as sequential
                EnqueueSequentialEvent(() => HandleSipVideoNegotiatedEvent(accountId, sipCallId, negotiatedVideoCodec), "OnSipVideoNegotiatedEvent", false);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Stores the negotiation flag on the SIP call info even when no UCI call is linked yet.
        /// HandleSipVideoStateChangedEvent later passes this stored VideoNegotiated value to its
        /// UCI call.
        /// </summary>
        private void HandleSipVideoNegotiatedEvent(int accountId, string sipCallId, bool negotiatedVideoCodec)
        {
            this.m_logger.Trace(string.Format("Video negotiated. Call: {0}: {1}", sipCallId, negotiatedVideoCodec));

            lock (m_activeCallsLock)
            {
                UccSipCallInfo callInfo = null;
                if (!this.m_sipCallId2SipCallInfoDictionary.TryGetValue(sipCallId, out callInfo))
                {
                    m_logger.Trace("SipCall " + sipCallId + " not yet in dictionary, cannot yet update video negotiation state.");
                    return;
                }

                callInfo.VideoNegotiated = negotiatedVideoCodec;
                if (string.IsNullOrEmpty(callInfo.UciCallId))
                {
                    m_logger.Trace("SipCall " + sipCallId + " does not contain UCI Call ID, cannot yet update video negotiation state.");
                    return;
                }
                UccCallInternal uciCall = null;
                if (!this.m_uciCallIdDictionary.TryGetValue(callInfo.UciCallId, out uciCall))
                {
                    m_logger.Trace("SipCall " + sipCallId + " referes to unknown UCI Call ID " + callInfo.UciCallId + ", cannot yet update video negotiation state.");
                    return;
                }
                this.m_logger.Trace("Update UCI call {0} with video negotiation state from SIP call {1}", uciCall.UciCallId, sipCallId);
                uciCall.UpdateVideoMediaState(negotiatedVideoCodec);
                UccCall uciCallEventParams = uciCall.GetCallEventParams();
                this.ServerConnection.EventQueue.Enqueue(new UccCallStateChangedEvent(uciCallEventParams));
                UccTapiLink tapiLink = m_serverConnection.m_uccTapiLink;
                if (tapiLink != null)
                {
                    tapiLink.SendCallStateEvent(uciCallEventParams);
                }
            }
        }

        /// <summary>
        /// Runs directly on the callback thread under m_activeCallsLock. With a SIP call ID, the
        /// target is found through the same two lookups as the other video events. Without one, it
        /// uses m_currentVideoCallUciCallId, or else the first connected call in m_activeUciCalls
        /// that is receiving video. A click that matches no call is dropped.
        /// </summary>
        private void SipUserAgent_SipVideoWindowMouseButtonEvent(int accountId, string sipCallId, int buttonIndex, bool buttonDown, int x, int y, int remoteX, int remoteY)
        {
            lock (this.m_activeCallsLock)
            {
                UccCallInternal uciCall = null;
                if (!string.IsNullOrEmpty(sipCallId))
                {
                    UccSipCallInfo callInfo = null;
                    if (!this.m_sipCallId2SipCallInfoDictionary.TryGetValue(sipCallId, out callInfo))
                    {
                        m_logger.Trace("SipCall " + sipCallId + " not yet in dictionary.");
                        return;
                    }
                    if (string.IsNullOrEmpty(callInfo.UciCallId))
                    {
                        m_logger.Trace("SipCall " + sipCallId + " does not contain UCI Call ID");
                        return;
                    }
                    if (!this.m_uciCallIdDictionary.TryGetValue(callInfo.UciCallId, out uciCall))
                    {
                        m_logger.Trace("SipCall " + sipCallId + " referes to unknown UCI Call ID " + callInfo.UciCallId + ".");
                        return;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(this.m_currentVideoCallUciCallId))
                    {
                        // If the stored call ID is no longer in the dictionary, TryGetValue leaves
                        // uciCall null and the event is dropped below.
                        this.m_uciCallIdDictionary.TryGetValue(this.m_currentVideoCallUciCallId, out uciCall);
                    }
                    else
                    {
                        foreach (UccCallInternal uciCallTemp in this.m_activeUciCalls)
                        {
                            if (uciCallTemp.UciCallState == UccCallState.CallStateConnected && uciCallTemp.IsReceivingVideo)
                            {
                                uciCall = uciCallTemp;
                                break;
                            }
                        }
                    }
                }
                if (uciCall == null)
                {
                    return;
                }
                UccCall uciCallEventParams = uciCall.GetCallEventParams();
                // The event carries both the window coordinates and the remote coordinates as
                // received. No mapping between them happens here.
                ServerConnection.EventQueue.Enqueue(new UccCallVideoWindowMouseButtonEvent(uciCallEventParams, buttonIndex, buttonDown, x, y, remoteX, remoteY));
            }
        }

        /// <summary>
        /// Builds a fresh list from the SIP client, then swaps it in together with a rebuilt id
        /// dictionary under one lock, so readers never see one updated without the other. If two
        /// devices share a DeviceId, the later one wins in the dictionary while both stay in the
        /// list.
        /// </summary>
        public void CacheAvailableVideoDevices()
        {
            List<UccSipVideoDevice> availableVideoDevices = new List<UccSipVideoDevice>();
            GetAvailableVideoDevices(ref availableVideoDevices);
            // Insert into Dictionary for faster access
            lock (this.m_videoDevicesByDeviceId)
            {
                this.m_videoDevicesByDeviceId.Clear();
                foreach (UccSipVideoDevice device in availableVideoDevices)
                {
                    this.m_videoDevicesByDeviceId[device.DeviceId] = device;
                }
                this.m_availableVideoDevices = availableVideoDevices;
            }
        }

        /// <summary>
        /// Returns false for an id not found in the cache, so an unknown or stale device id counts
        /// as a normal device.
        /// </summary>
        public bool IsScreenCaptureDevice(int videoDeviceId)
        {
            lock (this.m_videoDevicesByDeviceId)
            {
                UccSipVideoDevice device = null;
                if (!this.m_videoDevicesByDeviceId.TryGetValue(videoDeviceId, out device))
                {
                    return false;
                }
                return device.IsScreenCaptureDevice;
            }
        }

        /// <summary>
        /// The cache is refreshed only when it is empty; a non-empty cache is never reloaded here.
        /// The call to CacheAvailableVideoDevices inside this lock is allowed because Monitor locks
        /// are reentrant on the same thread.
        /// </summary>
        public void GetCachedScreensharingDevices(out List<UccSipVideoDevice> videoDevices)
        {
            videoDevices = new List<UccSipVideoDevice>();
            lock (m_videoDevicesByDeviceId)
            {
                if (m_availableVideoDevices.Count == 0)
                {
                    CacheAvailableVideoDevices();
                }
                foreach (UccSipVideoDevice device in this.m_availableVideoDevices)
                {
                    if (device.IsScreenCaptureDevice)
                    {
                        videoDevices.Add(device);
                    }
                }
            }
        }

        /// <summary>
        /// Returns only real capture sources, leaving out screen capture and test picture devices.
        /// The caller gets a new list, so changing it does not touch the cache.
        /// </summary>
        public void GetCachedVideoDevices(out List<UccSipVideoDevice> videoDevices)
        {
            videoDevices = new List<UccSipVideoDevice>();
            lock (m_videoDevicesByDeviceId)
            {
                if (m_availableVideoDevices.Count == 0)
                {
                    CacheAvailableVideoDevices();
                }
                foreach (UccSipVideoDevice device in this.m_availableVideoDevices)
                {
                    if (!device.IsScreenCaptureDevice && !device.IsTestPictureDevice)
                    {
                        videoDevices.Add(device);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the first device that is a capture device and neither a test picture nor screen
        /// capture. For example, [test picture, camera] gives the camera. If no device qualifies,
        /// the first cached device is returned, even a test picture or screen device. If the cache
        /// is still empty after a refresh, the result is null.
        /// </summary>
        public UccSipVideoDevice GetDefaultVideoDevice()
        {
            lock (m_videoDevicesByDeviceId)
            {
                if (m_availableVideoDevices.Count == 0)
                {
                    CacheAvailableVideoDevices();
                }
                if (m_availableVideoDevices.Count == 0)
                {
                    return null;
                }
                foreach (UccSipVideoDevice device in this.m_availableVideoDevices)
                {
                    if (!device.IsTestPictureDevice && ! device.IsScreenCaptureDevice && device.IsCaptureDevice)
                    {
                        return device;
                    }
                }
                return m_availableVideoDevices[0];
            }
        }

        /// <summary>
        /// Returns the first screen capture device in cache order. If there is none, it returns the
        /// first cached device even when that is not a screen capture device, and null only when no
        /// devices exist at all.
        /// </summary>
        public UccSipVideoDevice GetDefaultScreenCaptureDevice()
        {
            lock (m_videoDevicesByDeviceId)
            {
                if (m_availableVideoDevices.Count == 0)
                {
                    CacheAvailableVideoDevices();
                }
                if (m_availableVideoDevices.Count == 0)
                {
                    return null;
                }
                foreach (UccSipVideoDevice device in this.m_availableVideoDevices)
                {
                    if (device.IsScreenCaptureDevice)
                    {
                        return device;
                    }
                }
                return m_availableVideoDevices[0];
            }
        }

        /// <summary>
        /// The list is passed by ref so the SIP client can fill or replace it. An exception is
        /// logged and swallowed, so CacheAvailableVideoDevices still caches whatever the list holds
        /// afterwards.
        /// </summary>
        private void GetAvailableVideoDevices(ref List<UccSipVideoDevice> videoDevices)
        {
            try
            {
                m_sipClient.GetAvailableVideoDevices(ref videoDevices);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetAvailableVideoDevices", ex);
            }
        }
        #endregion

        #region Busylight

        /// <summary>
        /// These busylight settings read and write the wrapper's properties directly, with no copy
        /// kept on this client.
        /// </summary>
        public bool UseBusyLight
        {
            get { return this.m_busyLightWrapper.UseBusylight; }
            set { this.m_busyLightWrapper.UseBusylight = value; }
        }

        public string BusyLightRingingSound
        {
            get { return this.m_busyLightWrapper.BusyLightRingingSound; }
            set { this.m_busyLightWrapper.BusyLightRingingSound = value; }
        }

        public int BusyLightRingingVolume
        {
            get { return this.m_busyLightWrapper.BusyLightRingingVolume; }
            set { this.m_busyLightWrapper.BusyLightRingingVolume = value; }
        }

        public UccSipClient SipClient
        {
            get { return m_sipClient; }
        }

        public UccPhoneNumberConverter PhoneNumberConverter
        {
            get { return m_phoneNumberConverter; }
        }

        internal UccPhoneNumberFormat TapiCallerIdFormat
        {
            get { return m_tapiCallerIdFormat; }
            set { m_tapiCallerIdFormat = value; }
        }

        /// <summary>
        /// Set once in the constructor from the server connection. It controls logger choice and
        /// whether the headset SDKs are set up.
        /// </summary>
        internal bool IsHeadlessClient { get; }

        internal UccServerConnection ServerConnection { get; }
        #endregion
    }
}
