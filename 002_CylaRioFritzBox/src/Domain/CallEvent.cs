using System;

namespace CylaRio.Domain
{
    /// <summary>
    /// One change of a call as a telephone system reports it: the state is the name of a
    /// <see cref="CallEventState"/>.
    /// </summary>
    public class CallEvent : EventArgs
    {
        public CallEvent(string callId, string state, DateTime time, string calledNumber, string calledName,
            string callingNumber, string callingName)
        {
            CallId = callId;
            State = state;
            Time = time;
            CalledNumber = calledNumber;
            CalledName = calledName;
            CallingNumber = callingNumber;
            CallingName = callingName;
        }

        public string CallId { get; }
        public string State { get; }
        public DateTime Time { get; }
        public string CalledNumber { get; }
        public string CalledName { get; }
        public string CallingNumber { get; }
        public string CallingName { get; }
    }

    public enum CallEventState
    {
        /// <summary>An incoming call rings.</summary>
        Alerting,
        /// <summary>An outgoing call is being set up.</summary>
        Dialing,
        Connected,
        Disconnected
    }

    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(bool connected)
        {
            Connected = connected;
        }

        public bool Connected { get; }
    }
}
