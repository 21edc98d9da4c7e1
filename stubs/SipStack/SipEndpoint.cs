// Stand-in for the native SIP stack (a pjsua endpoint) that 006's UccSipPhone layer drives. It
// has no network transport and no sound or video devices: accounts are kept but their
// registration fails with 503, calls end at once with 503, and calls to unknown ids are
// ignored. Wave files are "played" on a clock only. Its only sound device is the null device
// that a SIP stack without sound hardware has: it plays and records silence on its own clock.
using System;
using System.Collections.Generic;

namespace SipStack
{
    public delegate void RegistrationStateHandler(int accountId, bool registered, int statusCode, string reason);
    public delegate void CallStateHandler(int accountId, int callId, string sipCallId, int inviteState, int statusCode);
    public delegate void PlayerEndedHandler(int playerId);

    public class SipEndpoint
    {
        public const int StatusServiceUnavailable = 503;
        public const int InviteStateDisconnected = 6;
        public const int InviteStateConfirmed = 5;

        private readonly object m_lock = new object();
        private readonly Dictionary<int, string> m_accounts = new Dictionary<int, string>();
        private readonly Dictionary<int, int> m_calls = new Dictionary<int, int>();
        private readonly Dictionary<int, System.Threading.Timer> m_players = new Dictionary<int, System.Threading.Timer>();
        private int m_nextId;

        public event RegistrationStateHandler RegistrationStateChanged;
        public event CallStateHandler CallStateChanged;
        public event PlayerEndedHandler PlayerEnded;

        public SipEndpoint(int rtpPortStart, int rtpPortRange, string userAgent)
        {
            UserAgent = userAgent;
        }

        public string UserAgent { get; }

        public int AddAccount(string sipUri, string registrar, string realm, string userName, string password)
        {
            int accountId;
            lock (m_lock)
            {
                accountId = m_nextId++;
                m_accounts[accountId] = sipUri;
            }
            RegistrationStateChanged?.Invoke(accountId, false, StatusServiceUnavailable, "No SIP transport");
            return accountId;
        }

        public void RemoveAccount(int accountId)
        {
            lock (m_lock)
                m_accounts.Remove(accountId);
        }

        public int MakeCall(int accountId, string destinationUri)
        {
            int callId;
            lock (m_lock)
            {
                if (!m_accounts.ContainsKey(accountId))
                    return -1;
                callId = m_nextId++;
            }
            CallStateChanged?.Invoke(accountId, callId, Guid.NewGuid().ToString(), InviteStateDisconnected, StatusServiceUnavailable);
            return callId;
        }

        public void Answer(int accountId, int callId)
        {
            bool known;
            lock (m_lock)
                known = m_calls.ContainsKey(callId);
            if (known)
                CallStateChanged?.Invoke(accountId, callId, null, InviteStateConfirmed, 200);
        }

        public void Hangup(int accountId, int callId, int statusCode)
        {
            bool known;
            lock (m_lock)
                known = m_calls.Remove(callId);
            if (known)
                CallStateChanged?.Invoke(accountId, callId, null, InviteStateDisconnected, statusCode);
        }

        /// <summary>Starts a player that ends after the given time (never when looping); returns its id.</summary>
        public int CreatePlayer(TimeSpan duration, bool loop)
        {
            int playerId;
            lock (m_lock)
            {
                playerId = m_nextId++;
                if (!loop)
                {
                    m_players[playerId] = new System.Threading.Timer(_ => { DestroyPlayer(playerId); PlayerEnded?.Invoke(playerId); },
                        null, duration, System.Threading.Timeout.InfiniteTimeSpan);
                }
            }
            return playerId;
        }

        /// <summary>A sound device of the stack.</summary>
        public class SoundDevice
        {
            public int Id;
            public string Name;
            public string Driver;
            public int InputCount;
            public int OutputCount;
        }

        public const int NullSoundDeviceId = 0;
        public const int FrameMilliseconds = 20;

        /// <summary>The sound devices: only the null device, with one input and one output.</summary>
        public List<SoundDevice> GetSoundDevices()
        {
            return new List<SoundDevice> { new SoundDevice { Id = NullSoundDeviceId, Name = "Null Audio", Driver = "null", InputCount = 1, OutputCount = 1 } };
        }

        /// <summary>
        /// Opens the play and record devices for the given time: on the device clock, every
        /// 20 ms the play direction asks for a frame and the record direction delivers one
        /// (onFrame(false) and onFrame(true)). False when a device id is unknown.
        /// </summary>
        public bool RunSoundDevices(int playDevice, int recordDevice, TimeSpan duration, Action<bool> onFrame)
        {
            if (playDevice != NullSoundDeviceId || recordDevice != NullSoundDeviceId)
                return false;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (long frame = 1; frame * FrameMilliseconds <= duration.TotalMilliseconds; frame++)
            {
                long wait = frame * FrameMilliseconds - clock.ElapsedMilliseconds;
                if (wait > 0)
                    System.Threading.Thread.Sleep((int)wait);
                onFrame(false);
                onFrame(true);
            }
            return true;
        }

        public void DestroyPlayer(int playerId)
        {
            lock (m_lock)
            {
                if (m_players.TryGetValue(playerId, out var timer))
                {
                    timer.Dispose();
                    m_players.Remove(playerId);
                }
            }
        }
    }
}
