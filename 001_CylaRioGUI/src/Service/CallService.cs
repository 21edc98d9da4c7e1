using System;
using System.Collections.Generic;
using CylaRio.Domain;

namespace CylaRio.Service
{
    /// <summary>
    /// Keeps the calls of this session: turns the telephone system's call events into calls and
    /// stores notes. The calls are shared by every instance.
    /// </summary>
    public class CallService
    {
        private static readonly Dictionary<string, Call> Calls = new Dictionary<string, Call>();

        private readonly bool resetCallTimeOnTransfer;
        private readonly bool useCyterenConnection;

        public CallService(bool resetCallTimeOnTransfer, bool useCyterenConnection)
        {
            this.resetCallTimeOnTransfer = resetCallTimeOnTransfer;
            this.useCyterenConnection = useCyterenConnection;
        }

        /// <summary>
        /// Applies a call event to its call, creating the call on its first event, and returns it.
        /// An incoming call starts with Alerting; the name reported by the telephone system becomes
        /// a possible contact.
        /// </summary>
        public Call HandleCallEvent(CallEvent callEvent)
        {
            var state = (CallEventState)Enum.Parse(typeof(CallEventState), callEvent.State);
            lock (Calls)
            {
                if (!Calls.TryGetValue(callEvent.CallId, out Call call))
                {
                    bool incoming = state == CallEventState.Alerting;
                    string name = incoming ? callEvent.CallingName : callEvent.CalledName;
                    call = new Call
                    {
                        Id = callEvent.CallId,
                        Direction = incoming ? CallDirection.In : CallDirection.Out,
                        Number = new PhoneNumber(incoming ? callEvent.CallingNumber : callEvent.CalledNumber),
                        State = CallState.Ringing,
                        Start = callEvent.Time,
                        End = callEvent.Time
                    };
                    if (!String.IsNullOrWhiteSpace(name))
                    {
                        call.PossibleContacts.Add(new Contact
                        {
                            Name = name,
                            Source = useCyterenConnection ? CallDataSource.Cyteren : CallDataSource.TAPI
                        });
                    }
                    Calls.Add(call.Id, call);
                }

                switch (state)
                {
                    case CallEventState.Connected:
                        if (call.State != CallState.Connected)
                        {
                            call.State = CallState.Connected;
                            call.Success = true;
                            call.Start = call.CounterStartTime = callEvent.Time;
                        }
                        break;
                    case CallEventState.Disconnected:
                        call.State = CallState.Ended;
                        call.End = callEvent.Time;
                        break;
                }
                return call;
            }
        }

        /// <summary>
        /// Moves a call to its new id after a transfer; the duration restarts when the settings say so.
        /// </summary>
        public Call ChangeCallId(string oldCallId, string newCallId)
        {
            lock (Calls)
            {
                if (!Calls.TryGetValue(oldCallId, out Call call))
                    return null;

                Calls.Remove(oldCallId);
                call.Id = newCallId;
                Calls[newCallId] = call;
                if (resetCallTimeOnTransfer && call.State == CallState.Connected)
                {
                    call.CounterStartTime = DateTime.Now;
                }
                return call;
            }
        }

        public void AddNoteToCall(string id, string note)
        {
            lock (Calls)
            {
                if (Calls.TryGetValue(id, out Call call))
                {
                    call.Note = note;
                }
            }
        }
    }
}
