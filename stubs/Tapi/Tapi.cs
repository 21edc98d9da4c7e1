// Stands in for the Windows telephony API (TAPI) with the line devices of the machine's
// telephony service. The lines come from the environment variable TAPI_LINES
// ("Name=Address;Name=Address"); a call from one line to the address of another rings there,
// can be answered and dropped, and every change is reported to the lines' open users.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Tapi
{
    public enum TapiCallState { Offering, Dialing, Connected, Disconnected }

    public delegate void TapiCallStateHandler(TapiLine line, TapiCall call);

    /// <summary>An application's use of TAPI (lineInitialize ... lineShutdown).</summary>
    public class TapiManager
    {
        private static readonly TapiLine[] AllLines = (Environment.GetEnvironmentVariable("TAPI_LINES") ?? "Line 201=201;Line 202=202")
            .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(entry => entry.Split('='))
            .Select(parts => new TapiLine(parts[0], parts.Length > 1 ? parts[1] : parts[0]))
            .ToArray();

        public TapiManager(string applicationName)
        {
            ApplicationName = applicationName;
        }

        public string ApplicationName { get; }

        public TapiLine[] Lines => AllLines;

        public void Shutdown()
        {
        }

        internal static TapiLine FindLine(string address) => AllLines.FirstOrDefault(line => line.Address == address);
    }

    public class TapiLine
    {
        private int openCount;

        internal TapiLine(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; }
        public string Address { get; }
        public bool IsOpen => openCount > 0;
        public List<TapiCall> Calls { get; } = new List<TapiCall>();

        public event TapiCallStateHandler CallStateChanged;

        public void Open() => Interlocked.Increment(ref openCount);

        public void Close() => Interlocked.Decrement(ref openCount);

        /// <summary>Dials the number; a line of this service with that address is offered the call.</summary>
        public TapiCall MakeCall(string number)
        {
            var call = new TapiCall(this, number, false);
            call.ChangeState(TapiCallState.Dialing);
            TapiLine callee = TapiManager.FindLine(number);
            if (callee != null)
            {
                call.Peer = new TapiCall(callee, Address, true) { Peer = call };
                call.Peer.ChangeState(TapiCallState.Offering);
            }
            return call;
        }

        internal void Report(TapiCall call)
        {
            lock (Calls)
            {
                if (call.State == TapiCallState.Disconnected) Calls.Remove(call);
                else if (!Calls.Contains(call)) Calls.Add(call);
            }
            CallStateChanged?.Invoke(this, call);
        }
    }

    public class TapiCall
    {
        private static int lastId;

        internal TapiCall(TapiLine line, string number, bool incoming)
        {
            Id = Interlocked.Increment(ref lastId);
            Line = line;
            Number = number;
            Incoming = incoming;
        }

        public int Id { get; }
        public TapiLine Line { get; }
        /// <summary>The other party's number (caller id or the number dialled).</summary>
        public string Number { get; }
        public bool Incoming { get; }
        public TapiCallState State { get; private set; }
        internal TapiCall Peer { get; set; }

        public void Answer()
        {
            if (State != TapiCallState.Offering) throw new InvalidOperationException("The call is not offered.");
            ChangeState(TapiCallState.Connected);
            Peer?.ChangeState(TapiCallState.Connected);
        }

        public void Drop()
        {
            if (State == TapiCallState.Disconnected) return;
            ChangeState(TapiCallState.Disconnected);
            Peer?.Drop();
        }

        internal void ChangeState(TapiCallState state)
        {
            State = state;
            Line.Report(this);
        }
    }
}
