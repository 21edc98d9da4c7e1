/*
 * Plays a wave file through the SIP client's user agent on a chosen device and tracks whether it
 * is playing or paused, along with its total and current time. Each Start or Resume tags the
 * playback with a fresh GUID. A stop report from the agent counts only if it carries the current
 * GUID, and then it raises PlaybackStopped. Pause records the position and stops. Resume restarts
 * from that position under a new GUID. All state is guarded by m_playerLock, and a failed Start
 * plays an error sound instead.
 */
using System;
using NLog;
using System.IO;
using System.Media;

namespace UccAPI
{
    public class UccSoundPlayer : IDisposable
    {
        private TimeSpan m_totalTime;

        private bool m_looping;

        private bool m_paused;

        private bool m_playing;

        /// <summary>
        /// Position read from the agent at pause time and passed back to PlayWaveFile on Resume.
        /// </summary>
        private uint m_pausePosition;

        /// <summary>
        /// Filled by PlayWaveFile in Start and kept through Resume, which discards the values it
        /// gets back.
        /// </summary>
        private uint m_sizeSamples;
        private uint m_sizeBytes;
        private uint m_clockRate;
        private int m_channels;
        private int m_bitsPerSample;

        private static object m_intializationLock = new object();
        private readonly object m_playerLock = new object();
        /// <summary>
        /// Identifies the agent's current playback, and is empty when nothing has been started or
        /// Stop has run.
        /// </summary>
        private string m_playerGuid = string.Empty;

        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        private readonly SoundPlayer m_errorSoundPlayer = new SoundPlayer();
        
        private UccSipClient m_sipClient;

        private int m_deviceId = -1;
        private string m_fileName;

        private UccPhoneClient.OnNotificationSoundPlayed _onNotificationSoundPlayedCallback;

        internal UccSoundPlayer(UccSipClient sipClient)
        {
            m_sipClient = sipClient;

            m_fileName = "";
            m_deviceId = -1;
            m_totalTime = new TimeSpan();

            // Handle this callback from sipClient so we know when the wav playback stopped.
            m_sipClient.SipUserAgent.WavePlaybackStoppedEvent += SipUserAgent_WavePlaybackStoppedEvent;

            // If the Windows error sound file is absent, SoundLocation is left unset and Start
            // falls back to the system exclamation sound.
            string errorSoundFileName = Environment.ExpandEnvironmentVariables("%windir%\\Media\\Windows Error.wav");
            if (File.Exists(errorSoundFileName)) m_errorSoundPlayer.SoundLocation = errorSoundFileName;
        }

        // Update playback state when playback is stopped.
        private void SipUserAgent_WavePlaybackStoppedEvent(string guid)
        {
            lock (m_playerLock)
            {
                // Reports for an earlier GUID are ignored, for example one replaced by Start or
                // Resume or cleared by Stop.
                if (guid != m_playerGuid)
                {
                    return;
                }
                m_playing = false;
            }

            // Publish the stopped event.
            EventHandler handler = this.PlaybackStopped;
            // Raised outside the lock from a local copy, so an unsubscribe between the null check
            // and the call cannot cause a null invocation.
            handler?.Invoke(this, new EventArgs());
        }

        public event EventHandler PlaybackStopped;

        // Return Playing, Paused or PlaybackStopped. No Stopped state internally.
        internal UccWavePlaybackState GetState()
        {
            // Playing is checked first. Stop clears both flags and Pause sets paused only after
            // stopping, so the two are not both set by this class.
            if (m_playing) return UccWavePlaybackState.Playing;
            if (m_paused) return UccWavePlaybackState.Paused;
            return UccWavePlaybackState.PlaybackStopped;
        }

        public void Start(string fileName, int deviceId, bool shouldLoop = false, UccPhoneClient.OnNotificationSoundPlayed onNotificationSoundPlayedCallback = null) 
        {
            if (onNotificationSoundPlayedCallback != null)
            {
                _onNotificationSoundPlayedCallback = onNotificationSoundPlayedCallback;
                // Removing before adding keeps at most one subscription of OnPlaybackStopped, even
                // across repeated Starts with callbacks.
                this.PlaybackStopped -= new EventHandler(OnPlaybackStopped);
                this.PlaybackStopped += new EventHandler(OnPlaybackStopped);
            }
            try
            {
                lock (m_playerLock)
                {
                    // Always stop before starting a new sound.
                    Stop();

                    m_fileName = fileName;
                    m_deviceId = deviceId;
                    m_looping = shouldLoop;

                    // A new GUID per Start lets the stop handler ignore the report caused by the
                    // Stop call just above.
                    m_playerGuid = Guid.NewGuid().ToString();

                    m_totalTime = new TimeSpan();
                    m_playing = true;
                    m_paused = false;

                    m_sizeSamples = 0;
                    m_clockRate = 0;

                    int ret = m_sipClient.SipUserAgent.PlayWaveFile(m_playerGuid, m_fileName, m_deviceId, m_looping, 0, ref m_sizeSamples, ref m_sizeBytes,
                        ref m_clockRate, ref m_channels, ref m_bitsPerSample);

                    // Whole seconds, truncated: 441,000 samples at 44,100 Hz give 10 seconds, and
                    // 460,000 samples also give 10.
                    if (m_clockRate != 0)
                    {
                        uint totalSeconds = m_sizeSamples / m_clockRate;
                        m_totalTime = new TimeSpan(0, 0, (int) totalSeconds);
                    }

                    // A zero return means playback began. Any other value falls through to the
                    // error path below, as does an exception.
                    if (ret == 0) return;
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
            // Reached only on failure. The flag is cleared so IsPlaying reports false, and an
            // audible error sound is played.
            m_playing = false;

            try
            {
                if (!string.IsNullOrEmpty(m_errorSoundPlayer.SoundLocation))
                {
                    m_errorSoundPlayer.Play();
                }
                else
                {
                    SystemSounds.Exclamation.Play();
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        private void OnPlaybackStopped(object sender, EventArgs args)
        {
            // One-shot: the callback runs once, then it is cleared and unsubscribed, so a later
            // stop without a new callback does not call it again.
            _onNotificationSoundPlayedCallback();
            _onNotificationSoundPlayedCallback = null;
            this.PlaybackStopped -= new EventHandler(OnPlaybackStopped);
        }


        public TimeSpan GetCurrentTime()
        {
            uint seconds = 0;
            lock (m_playerLock)
            {
                // The position is treated as a byte offset. Both sizes are scaled down by 100
                // before multiplying to keep the product in uint range. For example, with
                // 1,764,000 bytes, 441,000 samples and 44,100 Hz, position 882,000 gives 882,000 /
                // 17,640 = 50, then 50 × 4,410 = 220,500, then / 44,100 = 5 seconds.
                if (!string.IsNullOrEmpty(m_playerGuid) && m_clockRate != 0 && m_sizeBytes != 0)
                {
                    // Division used to avoid overflow.
                    seconds = m_sipClient.SipUserAgent.GetWaveFilePos(m_playerGuid) / (m_sizeBytes / 100) * (m_sizeSamples / 100) / m_clockRate;
                }
            }
            return new TimeSpan(0, 0, (int) seconds);
        }

        public TimeSpan GetTotalTime()
        {
            return m_totalTime;
        }

        public bool IsPlaying()
        {
            lock (m_playerLock)
            {
                return m_playing;
            }
        }

        public bool IsPaused()
        {
            lock (m_playerLock)
            {
                return m_paused;
            }
        }

        public void Pause()
        {
            lock (m_playerLock)
            {
                // If no player, pause is a noop
                if (string.IsNullOrEmpty(m_playerGuid)) return;

                // Stop clears m_paused, so the paused flag must be set after calling it, not
                // before.
                m_pausePosition = m_sipClient.SipUserAgent.GetWaveFilePos(m_playerGuid);

                // Stop playback.
                Stop();

                // Then set paused state.
                m_paused = true;
            }
        }

        public void Resume()
        {
            lock (m_playerLock)
            {
                // If not paused, resume is a noop
                if (!m_paused) return;

                // Play.
                m_paused = false;
                m_playing = true;

                // A new GUID distinguishes the resumed playback from the stopped one, and playback
                // restarts at m_pausePosition.
                m_playerGuid = Guid.NewGuid().ToString();
                
                // Position, samples, bytes, rate, channels and bits ignored.
                uint ignoredSizeSamples = 0;
                uint ignoredSizeBytes = 0;
                uint ignoredClockRate = 0;
                int ignoredChannels = 0;
                int ignoredBitsPerSample = 0;
                m_sipClient.SipUserAgent.PlayWaveFile(m_playerGuid, m_fileName, m_deviceId, m_looping, m_pausePosition, ref ignoredSizeSamples, ref ignoredSizeBytes, ref ignoredClockRate, ref ignoredChannels, ref ignoredBitsPerSample);
            }
        }
        public void Stop()
        {
            lock (m_playerLock)
            {
                // The flags are cleared even when no GUID exists, so Stop also cancels a pending
                // pause.
                m_playing = m_paused = false;

                if (string.IsNullOrEmpty(m_playerGuid)) return;

                m_sipClient.SipUserAgent.StopWaveFile(m_playerGuid);

                m_playerGuid = string.Empty;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Disposing stops any current playback through the same path as Stop.
            Stop();
        }

        #endregion
    }
}
