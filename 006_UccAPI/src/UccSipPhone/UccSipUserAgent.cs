using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using SipStack;

namespace UccSipPhone
{
    public delegate void IncomingSipCallEventHandler(UccSipCallInfo incomingSipCallInfo);
    public delegate void SipCallStateChangedEventHandler(UccSipCallInfo changedSipCallInfo);
    public delegate void SipRegistrationStateChangedEventHandler(int accountId, bool registered, int statusCode, string statusMessage);
    public delegate void SipAudioStateChangedEventHandler(int accountId, string sipCallId, int audioState, bool isUsingSrtp);
    public delegate void TlsStateChangedEventHandler(string certInfo, string hostInfo, uint tlsState);
    public delegate void SipVideoStateChangedEventHandler(int accountId, string sipCallId, int hWndPeer, int width, int height,
        bool receivingVideo, int captureDevice, bool transmittingVideo, bool justReceivedRtpData);
    public delegate void SipVideoNegotiatedEventHandler(int accountId, string sipCallId, bool negotiatedVideoCodec);
    public delegate void SipVideoWindowMouseButtonEventHandler(int accountId, string sipCallId, int buttonIndex, bool buttonDown, int x, int y, int remoteX, int remoteY);
    public delegate void WavePlaybackStoppedEventHandler(string guid);
    public delegate void SipVideoMouseMoveEventHandler(int accountId, string sipCallId, int x, int y, int remoteX, int remoteY, int buttonState);

    /// <summary>
    /// The softphone's SIP user agent: accounts, calls, devices and wave playback on top of the
    /// native SIP stack (SipStack.SipEndpoint), reported through the events below.
    /// </summary>
    public class UccSipUserAgent
    {
        private readonly Logger m_logger;
        private readonly object m_lock = new object();
        private readonly SipEndpoint m_endpoint;
        private readonly Dictionary<int, UccSipCallInfo> m_calls = new Dictionary<int, UccSipCallInfo>();
        private readonly HashSet<int> m_registeredAccounts = new HashSet<int>();
        private int m_microphoneId = -1;
        private int m_speakersId = -1;

        public event IncomingSipCallEventHandler IncomingSipCallEvent;
        public event SipCallStateChangedEventHandler SipCallStateChangedEvent;
        public event SipRegistrationStateChangedEventHandler SipRegistrationStateChangedEvent;
        public event SipAudioStateChangedEventHandler SipAudioStateChangedEvent;
        public event TlsStateChangedEventHandler TlsStateChangedEvent;
        public event SipVideoStateChangedEventHandler SipVideoStateChangedEvent;
        public event SipVideoNegotiatedEventHandler SipVideoNegotiatedEvent;
        public event SipVideoWindowMouseButtonEventHandler SipVideoWindowMouseButtonEvent;
        public event SipVideoMouseMoveEventHandler SipVideoWindowMouseMoveEvent;
        public event WavePlaybackStoppedEventHandler WavePlaybackStoppedEvent;

        private readonly Dictionary<string, WavePlayer> m_wavePlayers = new Dictionary<string, WavePlayer>();

        public UccSipUserAgent(int rtpPortStart, int rtpPortRange, int logLevel, bool logSipMessages, string userAgentInfo,
            bool isHeadlessClient, string loggerName, bool useDirectXVideo)
        {
            m_logger = string.IsNullOrEmpty(loggerName) ? LogManager.GetCurrentClassLogger() : LogManager.GetLogger(loggerName);
            m_endpoint = new SipEndpoint(rtpPortStart, rtpPortRange, userAgentInfo);
            m_endpoint.RegistrationStateChanged += OnRegistrationStateChanged;
            m_endpoint.CallStateChanged += OnCallStateChanged;
            m_endpoint.PlayerEnded += OnPlayerEnded;
        }

        public void ConfigureLogging(int logLevel, bool logSipMessages) { }
        public void ConfigureLocalRecording(bool recordAudio) { }
        public void SetTemporarilyUnavailable(bool temporarilyUnavailable) { }
        public void SetAec(bool enableSpeexAec, bool enableSpeexAgc, bool enableSpeexDenoise, bool enableWebRtcAec) { }
        public void ReCreateTransports() { }
        public void RefreshVoiceAndVideoDevices() { }

        public bool IsLoggedIn()
        {
            lock (m_lock)
                return m_registeredAccounts.Count > 0;
        }

        public bool IsCallActive()
        {
            lock (m_lock)
                return m_calls.Values.Any(c => !c.Disconnected);
        }

        /// <summary>Adds the account and starts its registration; the result comes as SipRegistrationStateChangedEvent.</summary>
        public void AddAccount(string userName, string host, string realm, string password, int port, ref int accountId)
        {
            // The stack returns the account id. For user 100, host pbx and port 5060 the URIs are
            // sip:100@pbx and sip:pbx:5060.
            accountId = m_endpoint.AddAccount($"sip:{userName}@{host}", $"sip:{host}:{port}", realm, userName, password);
        }

        public void RemoveAccount(int accountId)
        {
            // The account leaves the registered set at once, without waiting for a registration
            // event.
            m_endpoint.RemoveAccount(accountId);
            lock (m_lock)
                m_registeredAccounts.Remove(accountId);
        }

        private void OnRegistrationStateChanged(int accountId, bool registered, int statusCode, string reason)
        {
            lock (m_lock)
            {
                // IsLoggedIn is true while any account is registered.
                if (registered)
                    m_registeredAccounts.Add(accountId);
                else
                    m_registeredAccounts.Remove(accountId);
            }
            // The event is raised outside the lock.
            SipRegistrationStateChangedEvent?.Invoke(accountId, registered, statusCode, reason);
        }

        /// <summary>Calls a number (or SIP address) through the account's registrar.</summary>
        public void PlaceCall(int accountId, string number, bool videoCall)
        {
            // "sip:" is added unless it is already present, so "100" becomes "sip:100".
            m_endpoint.MakeCall(accountId, number.StartsWith("sip:") ? number : "sip:" + number);
        }

        public void AnswerIncomingCall(int accountId, int callId)
        {
            lock (m_lock)
            {
                // Accepted is set only for a call already reported. The answer is sent either way.
                if (m_calls.TryGetValue(callId, out var info))
                    info.Accepted = true;
            }
            m_endpoint.Answer(accountId, callId);
        }

        /// <summary>
        /// Reason 0 hangs up with SIP status 603 (Decline).
        /// </summary>
        public void HangupCall(int accountId, int callId, int reason) => m_endpoint.Hangup(accountId, callId, reason == 0 ? 603 : reason);

        private void OnCallStateChanged(int accountId, int callId, string sipCallId, int inviteState, int statusCode)
        {
            UccSipCallInfo info;
            lock (m_lock)
            {
                // A call's info is created by its first state report.
                if (!m_calls.TryGetValue(callId, out info))
                {
                    info = new UccSipCallInfo { PjSuaAccId = accountId, PjSuaCallId = callId, SipCallId = sipCallId };
                    m_calls[callId] = info;
                }
                info.PjSuaCallState = inviteState;
                info.PjSuaCallReason = statusCode;
                // Ringing holds only in the early state with status 180.
                info.Ringing = inviteState == (int)UccSipCallState.PJSIP_INV_STATE_EARLY && statusCode == 180;
                info.Disconnected = inviteState == (int)UccSipCallState.PJSIP_INV_STATE_DISCONNECTED;
                // A disconnected call leaves the map, so IsCallActive no longer counts it. A later
                // report with the same id creates a new info.
                if (info.Disconnected)
                    m_calls.Remove(callId);
            }
            // Raised outside the lock. Handlers get the stored object, which later reports change.
            SipCallStateChangedEvent?.Invoke(info);
        }

        public void Play2ndCallNotification(int accountId, int callId) { }
        public void PlayDtmf(int callId, string dtmf) { }
        public void StartPlayWaveFileToRtp(int callId, string fileName, bool playLoop) { }
        public void StopPlayWaveFileToRtp(int callId) { }
        public void AddVideo(int callId, int captureId) { }
        public void ChangeVideoCaptureDevice(int callId, int captureId) { }
        public void SetDefaultVideoFormat(int width, int height, int fpsNum, int fpsDenum, uint bpsAverage, uint bpsMax, bool isScreenCapture) { }
        public void ChangeVideoFormat(int callId, int width, int height, int fpsNum, int fpsDenum, uint bpsAverage, uint bpsMax, bool isScreenCapture) { }
        public void RemoveVideo(int callId, bool sendStillImage) { }
        public void SetTxLevel(int callId, float level) { }
        public void SetRxLevel(int callId, float level) { }

        public bool GetSignalLevel(int callId, ref double txLevelCurrentDb, ref double rxLevelCurrentDb, ref double txLevelPeakDb,
            ref double rxLevelPeakDb, ref uint txLevelPeak, ref uint rxLevelPeak) => false;

        public bool GetSignalLevel(int callId, ref uint txLevel, ref uint rxLevel) => false;

        public bool GetRtpStats(int callId, ref uint txPackets, ref uint rxPackets, ref uint txLoss, ref uint rxLoss) => false;

        public bool GetVideoRtpStats(int callId, ref uint txPackets, ref uint rxPackets, ref uint txLoss, ref uint rxLoss) => false;

        /// <summary>The sound devices of the SIP stack.</summary>
        public void GetAvailableVoiceDevices(ref List<UccSipAudioDevice> devices)
        {
            // Name is "[driver] name", and FriendlyName is the bare name. Every listed device
            // counts as plugged in, and WmmeDeviceId stays -1.
            devices = m_endpoint.GetSoundDevices().Select(d => new UccSipAudioDevice($"[{d.Driver}] {d.Name}")
            {
                FriendlyName = d.Name,
                PjSuaDeviceId = d.Id,
                HasMicrophone = d.InputCount > 0,
                HasSpeaker = d.OutputCount > 0,
                IsPluggedIn = true
            }).ToList();
        }

        public void SetVoiceDevices(int microphoneId, int speakersId)
        {
            // These are only stored and handed back by GetCurrentVoiceDevices.
            m_microphoneId = microphoneId;
            m_speakersId = speakersId;
        }

        public void GetCurrentVoiceDevices(ref int microphoneId, ref int speakersId)
        {
            microphoneId = m_microphoneId;
            speakersId = m_speakersId;
        }

        public void GetAvailableVideoDevices(ref List<UccSipVideoDevice> videoDevices)
        {
            videoDevices = new List<UccSipVideoDevice>();
        }

        /// <summary>
        /// Reads the wave file's format and plays it from the start position (in bytes) on the
        /// SIP stack; when it ends (never when looping) WavePlaybackStoppedEvent is raised. 0 on success.
        /// </summary>
        public int PlayWaveFile(string guid, string fileName, int deviceId, bool loop, uint startPosition, ref uint sizeSamples,
            ref uint sizeBytes, ref uint clockRate, ref int channels, ref int bitsPerSample)
        {
            try
            {
                using (var reader = new NAudio.Wave.WaveFileReader(fileName))
                {
                    sizeBytes = (uint)reader.Length;
                    sizeSamples = (uint)reader.SampleCount;
                    clockRate = (uint)reader.WaveFormat.SampleRate;
                    channels = reader.WaveFormat.Channels;
                    bitsPerSample = reader.WaveFormat.BitsPerSample;
                    // Any playback under the same guid is stopped first, so there is at most one
                    // player per guid.
                    StopWaveFile(guid);

                    var player = new WavePlayer
                    {
                        Started = DateTime.UtcNow,
                        StartPosition = startPosition,
                        BytesPerSecond = reader.WaveFormat.AverageBytesPerSecond,
                        SizeBytes = sizeBytes,
                        Loop = loop
                    };
                    // Remaining play time from the start position: 160000 bytes from 32000 at
                    // 16000 bytes per second gives 8 s. A start past the end gives 0 s. Zero bytes
                    // per second makes FromSeconds throw, and the method returns -1.
                    var rest = TimeSpan.FromSeconds(Math.Max(0, (double)(sizeBytes - Math.Min(startPosition, sizeBytes)) / player.BytesPerSecond));
                    player.PlayerId = m_endpoint.CreatePlayer(rest, loop);
                    lock (m_wavePlayers)
                        m_wavePlayers[guid] = player;
                    return 0;
                }
            }
            catch (Exception ex)
            {
                m_logger.WarnException("Wave file not playable: " + fileName, ex);
                return -1;
            }
        }

        public void StopWaveFile(string guid)
        {
            lock (m_wavePlayers)
            {
                // A null or unknown guid is ignored.
                if (guid != null && m_wavePlayers.TryGetValue(guid, out var player))
                {
                    m_endpoint.DestroyPlayer(player.PlayerId);
                    m_wavePlayers.Remove(guid);
                }
            }
        }

        private void OnPlayerEnded(int playerId)
        {
            string guid;
            lock (m_wavePlayers)
            {
                // The player is found by its id. Players stopped through StopWaveFile were removed
                // already, so no stopped event is raised for them.
                guid = m_wavePlayers.FirstOrDefault(p => p.Value.PlayerId == playerId).Key;
                if (guid == null)
                    return;
                m_wavePlayers.Remove(guid);
            }
            WavePlaybackStoppedEvent?.Invoke(guid);
        }

        /// <summary>The playback position in bytes.</summary>
        public uint GetWaveFilePos(string guid)
        {
            lock (m_wavePlayers)
            {
                if (guid == null || !m_wavePlayers.TryGetValue(guid, out var player) || player.SizeBytes == 0)
                    return 0;
                // Position is estimated from elapsed time: start 32000 plus 2 s at 16000 bytes per
                // second gives 64000. A looping player wraps modulo the size, otherwise it stops
                // at the size. A size of 0 returned earlier, so the modulo never divides by zero.
                var position = player.StartPosition + (DateTime.UtcNow - player.Started).TotalSeconds * player.BytesPerSecond;
                return player.Loop ? (uint)(position % player.SizeBytes) : (uint)Math.Min(position, player.SizeBytes);
            }
        }

        private class WavePlayer
        {
            internal DateTime Started;
            internal uint StartPosition;
            internal int BytesPerSecond;
            internal uint SizeBytes;
            internal bool Loop;
            internal int PlayerId;
        }

        public int ShowPreviewWindow(int captureDeviceId, ref int width, ref int height) => 0;
        public void ClosePreviewWindow(int captureDeviceId) { }
        public void ClosePreviewWindow() { }
        public void SystestPlayTone(int audioDevice) { }

        /// <summary>
        /// Runs the play and record devices for a few seconds and measures the frame intervals of
        /// each direction and the record clock's drift against the play clock (samples per second).
        /// False when the stack cannot open the devices.
        /// </summary>
        public bool SystestAudioDeviceTest(int playDevice, int recordDevice, ref UccSipAudioTestResult testResult)
        {
            // Drift assumes 160 samples per frame.
            const int seconds = 3, samplesPerFrame = 160;
            var play = new List<double>();
            var rec = new List<double>();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            if (!m_endpoint.RunSoundDevices(playDevice, recordDevice, TimeSpan.FromSeconds(seconds),
                    record => (record ? rec : play).Add(clock.Elapsed.TotalMilliseconds)))
                return false;
            testResult = new UccSipAudioTestResult
            {
                Play = FrameStatistics(play),
                Rec = FrameStatistics(rec),
                RecDriftPerSec = (rec.Count - play.Count) * samplesPerFrame / seconds
            };
            return true;
        }

        /// <summary>Interval statistics (ms) of frame times; a burst is a run of frames less than 1 ms apart.</summary>
        private static UccSipAudioTestStat FrameStatistics(List<double> times)
        {
            var stat = new UccSipAudioTestStat { FrameCount = times.Count };
            // Intervals between consecutive frames. With fewer than two frames only FrameCount is
            // set.
            var intervals = times.Zip(times.Skip(1), (a, b) => b - a).ToList();
            if (intervals.Count == 0)
                return stat;
            double average = intervals.Average();
            stat.MinInterval = (int)Math.Round(intervals.Min());
            stat.MaxInterval = (int)Math.Round(intervals.Max());
            stat.AvgInterval = (int)Math.Round(average);
            // Population standard deviation of the intervals.
            stat.DevIntervals = (int)Math.Round(Math.Sqrt(intervals.Average(i => (i - average) * (i - average))));
            int burst = 1;
            foreach (double interval in intervals)
            {
                // A run of n intervals under 1 ms counts as n + 1 frames. Intervals 20, 0.2, 0.3,
                // 20 give a MaxBurst of 3. With any interval MaxBurst is at least 1.
                burst = interval < 1 ? burst + 1 : 1;
                stat.MaxBurst = Math.Max(stat.MaxBurst, burst);
            }
            return stat;
        }
    }
}
