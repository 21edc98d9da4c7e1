/*
 * Polls a per-user registry key for a running flag and two endpoint URIs, keeps the last result in
 * three properties, and raises an event whenever a new reading differs from it. The constructor
 * reads once on the calling thread and, if asked, starts a timer that repeats the read on
 * thread-pool threads. Each reading swaps the stored state under a lock, and the event is raised
 * outside the lock with the values just read.
 */
using System;
using System.ServiceModel;
using System.Threading;
using Buildcnt;
using Microsoft.Win32;
using NLog;

namespace UccWrapper
{
    public delegate void UccClientRunningStateChangedHandler(bool isRunning, EndpointAddress tcpEndpointAddress, EndpointAddress namedPipeEndpointAddress);

    /// <summary>
    /// Finds the running client of the current Windows user through the endpoints its service
    /// host publishes in the user's registry (TcpBinding, NamedPipeBinding, UpAndRunning).
    /// Watching, it reads them again every few seconds and reports each change.
    /// </summary>
    public class UccClientWatcher : IDisposable
    {
        private static readonly TimeSpan WatchInterval = TimeSpan.FromSeconds(5);

        private readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        private readonly Timer m_timer;
        private readonly object m_lock = new object();

        public event UccClientRunningStateChangedHandler UccClientRunningStateChanged;

        public UccClientWatcher(bool watch)
        {
            // The first read runs before any timer exists, so the properties are filled when the
            // constructor returns; no handler can be attached yet, so a change found here raises
            // no event.
            Refresh();
            if (watch)
                m_timer = new Timer(_ => Refresh(), null, WatchInterval, WatchInterval);
        }

        public bool IsUccClientRunning { get; private set; }

        public EndpointAddress TcpEndpointAddress { get; private set; }

        public EndpointAddress NamedPipeEndpointAddress { get; private set; }

        private void Refresh()
        {
            bool running = false;
            EndpointAddress tcp = null, namedPipe = null;
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(SBuildCnt.CYTEREN_APP_REGISTRY_KEYPATH))
                {
                    if (key != null)
                    {
                        // Only a DWORD value of exactly 1 counts as running; a missing value, a
                        // string "1" or any other number leaves running false.
                        running = key.GetValue("UpAndRunning") is int upAndRunning && upAndRunning == 1;
                        tcp = ToAddress(key.GetValue("TcpBinding") as string);
                        namedPipe = ToAddress(key.GetValue("NamedPipeBinding") as string);
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.Warn("Reading the client endpoints failed: " + ex.Message);
            }

            // Endpoints read while the flag is off are discarded, so stale URIs left in the
            // registry never reach the properties or the event.
            if (!running)
            {
                tcp = null;
                namedPipe = null;
            }

            bool changed;
            lock (m_lock)
            {
                // Addresses are compared by Uri value, not by reference, because every read builds
                // new EndpointAddress objects; without this, each timer tick would report a
                // change.
                changed = running != IsUccClientRunning || tcp?.Uri != TcpEndpointAddress?.Uri || namedPipe?.Uri != NamedPipeEndpointAddress?.Uri;
                IsUccClientRunning = running;
                TcpEndpointAddress = tcp;
                NamedPipeEndpointAddress = namedPipe;
            }
            // Handlers run on whichever thread called Refresh: the constructor's thread or a timer
            // thread.
            if (changed)
                UccClientRunningStateChanged?.Invoke(running, tcp, namedPipe);
        }

        private static EndpointAddress ToAddress(string uri)
        {
            // A null, empty or relative string, or any text that is not a valid absolute URI,
            // yields null rather than throwing.
            return Uri.TryCreate(uri, UriKind.Absolute, out var result) ? new EndpointAddress(result) : null;
        }

        public void Dispose()
        {
            m_timer?.Dispose();
        }
    }
}
