using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace UccAPI
{
    /// <summary>
    /// Detects idle state of the computer.
    /// </summary>
    public class IdleStateDetector : IDisposable
    {
        public delegate void OnIdleStateChangedHandler(bool isIdle);

        private Timer m_timer;
        private uint m_configuredIdleTimeSeconds;
        private uint m_configuredIdleMilliseconds;
        private bool m_isIdle = false;

        ///<summary>
        ///Gets the idle time of this computer in milliseconds.
        ///</summary>
        static internal uint GetIdleMilliseconds()
        {
            LASTINPUTINFO lastInPut = new LASTINPUTINFO();
            lastInPut.cbSize = (uint)Marshal.SizeOf(lastInPut);
            // Both values are 32-bit tick counts that wrap after about 49.7 days; the last-input
            // time being larger than the current ticks is treated as 0 idle time.
            uint ticks;
            try
            {
                ticks = GetTickCount();
                if (!GetLastInputInfo(ref lastInPut))
                    return 0;
            }
            catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
            {
                // No user32/kernel32 (Mono): the idle time is unknown and counts as 0.
                return 0;
            }
            if (lastInPut.dwTime > ticks) return 0;
            else return (ticks - lastInPut.dwTime);
        }

        /// <summary>
        /// Fires when the application's idle state changes.
        /// </summary>
        public event OnIdleStateChangedHandler IdleStateChanged;

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="idleTimeSeconds"></param>
        public IdleStateDetector(uint idleTimeSeconds)
        {
            // The timer is created stopped; setting IdleTimeSeconds then starts or stops it.
            m_timer = new Timer(OnTimeout, null, Timeout.Infinite, Timeout.Infinite);
            IdleTimeSeconds = idleTimeSeconds;
        }

        #region IDisposable implementation

        /// <summary>
        /// Cleans up resources allocated by this class.
        /// </summary>
        public void Dispose()
        {
            // The timer is stopped before it is disposed, although a callback already running can
            // still finish afterwards.
            m_timer.Change(Timeout.Infinite, Timeout.Infinite);
            m_timer.Dispose();
        }

        #endregion

        /// <summary>
        /// Gets a value indicating whether the computer is idle.
        /// </summary>
        public bool IsIdle
        {
            get { return m_isIdle; }
        }

        private void SetIsIdle(bool isIdle)
        {
            // The event fires only on a real change of state.
            if (m_isIdle != isIdle)
            {
                m_isIdle = isIdle;

                // The handler is copied to a local first, so an unsubscribe on another thread
                // cannot null it between the check and the call.
                OnIdleStateChangedHandler handler = IdleStateChanged;
                if (handler != null)
                    handler(isIdle);
            }
        }

        /// <summary>
        /// This runs on a thread-pool thread, so IdleStateChanged handlers are called off the UI
        /// thread.
        /// </summary>
        private void OnTimeout(object sender)
        {
            // Idle means strictly more than the threshold; for example, a 300 s setting becomes
            // true once idle time passes 300000 ms.
            bool isIdle = GetIdleMilliseconds() > m_configuredIdleMilliseconds;
            if (isIdle != m_isIdle)
            {
                SetIsIdle(isIdle);
            }
        }

        /// <summary>
        /// Gets or sets the number of seconds without input before entering the idle state.
        /// </summary>
        public uint IdleTimeSeconds
        {
            get
            {
                return m_configuredIdleTimeSeconds;
            }
            set
            {
                m_configuredIdleTimeSeconds = value;

                if (m_configuredIdleTimeSeconds < 0)
                    m_configuredIdleTimeSeconds = 0;

                // Zero turns detection off: the timer stops and the state is forced back to not
                // idle.
                if (m_configuredIdleTimeSeconds == 0)
                {
                    m_configuredIdleMilliseconds = 0;
                    m_timer.Change(Timeout.Infinite, Timeout.Infinite);
                    SetIsIdle(false);
                }
                else
                {
                    // This is a uint multiply, so a value above 4294967 seconds wraps around
                    // instead of failing.
                    m_configuredIdleMilliseconds = m_configuredIdleTimeSeconds * 1000;

                    // The state is reset to not idle before polling restarts once a second, so a
                    // new threshold is checked afresh.
                    SetIsIdle(false);
                    m_timer.Change(1000, 1000);
                }
            }
        }

        [DllImport("User32.dll")]
        static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        [DllImport("kernel32.dll")]
        static extern uint GetTickCount();

        [DllImport("Kernel32.dll")]
        static extern uint GetLastError();
    }
}
