// Stands in for the Windows telephony API (TAPI) with the line devices of the machine's
// telephony service. The lines come from the environment variable TAPI_LINES
// ("Name=Address;Name=Address"); a call from one line to the address of another rings there,
// can be answered and dropped, and every change is reported to the lines' open users.
// As the service's lines belong to the machine, its calls are kept in a folder shared by every
// process (TAPI_CALLS, default <temp>/tapi-calls), one file per call end, kept after the call
// ended so that no id is taken twice; while a line of a process is open, the process watches
// the folder and reports the changes other processes make.
using System;
using System.Collections.Generic;
using System.IO;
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

        private static readonly string CallFolder = Directory.CreateDirectory(Environment.GetEnvironmentVariable("TAPI_CALLS")
            ?? Path.Combine(Path.GetTempPath(), "tapi-calls")).FullName;

        /// <summary>The calls this process knows, by id; locked while a call's state is read or written.</summary>
        private static readonly Dictionary<int, TapiCall> KnownCalls = new Dictionary<int, TapiCall>();
        private static int lastId;
        private static int openLines;
        private static bool watching;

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

        /// <summary>Takes the next call id that no process has used (the first to create its file owns it).</summary>
        internal static int NewCallId()
        {
            while (true)
            {
                int id = Interlocked.Increment(ref lastId);
                try
                {
                    new FileStream(Path.Combine(CallFolder, id.ToString()), FileMode.CreateNew).Dispose();
                    return id;
                }
                catch (IOException)
                {
                }
            }
        }

        internal static TapiCall FindCall(int id)
        {
            lock (KnownCalls)
            {
                return KnownCalls.TryGetValue(id, out TapiCall call) ? call : null;
            }
        }

        /// <summary>Sets the call's state here and in its file.</summary>
        internal static void Store(TapiCall call, TapiCallState state)
        {
            lock (KnownCalls)
            {
                KnownCalls[call.Id] = call;
                call.State = state;
                File.WriteAllText(Path.Combine(CallFolder, call.Id.ToString()),
                    String.Join("\t", call.Line.Address, call.Number, call.Incoming, call.PeerId, state) + "\n");
            }
        }

        internal static void LineOpened()
        {
            lock (KnownCalls)
            {
                openLines++;
                if (watching) return;
                watching = true;
            }
            new Thread(Watch) { IsBackground = true, Name = "TAPI call folder" }.Start();
        }

        internal static void LineClosed()
        {
            lock (KnownCalls)
            {
                openLines--;
            }
        }

        private static void Watch()
        {
            while (true)
            {
                lock (KnownCalls)
                {
                    if (openLines <= 0)
                    {
                        watching = false;
                        return;
                    }
                }
                foreach (TapiCall call in ReadChanges())
                {
                    call.Line.Report(call);
                }
                Thread.Sleep(200);
            }
        }

        /// <summary>Reads the call files; returns the calls on this machine's lines that are new (and not ended) or changed.</summary>
        private static List<TapiCall> ReadChanges()
        {
            var changed = new List<TapiCall>();
            lock (KnownCalls)
            {
                foreach (string file in Directory.GetFiles(CallFolder))
                {
                    // An ended call's file no longer changes.
                    if (!int.TryParse(Path.GetFileName(file), out int id)
                        || (KnownCalls.TryGetValue(id, out TapiCall call) && call.State == TapiCallState.Disconnected))
                    {
                        continue;
                    }
                    string text;
                    try
                    {
                        text = File.ReadAllText(file);
                    }
                    catch (IOException)
                    {
                        continue;
                    }
                    // A file still being written lacks its closing line break.
                    string[] fields = text.TrimEnd('\n').Split('\t');
                    if (!text.EndsWith("\n") || fields.Length != 5 || !Enum.TryParse(fields[4], out TapiCallState state))
                    {
                        continue;
                    }
                    if (call != null)
                    {
                        if (call.State == state) continue;
                        call.State = state;
                        changed.Add(call);
                    }
                    else
                    {
                        TapiLine line = FindLine(fields[0]);
                        if (line == null) continue;
                        call = new TapiCall(id, line, fields[1], bool.Parse(fields[2])) { PeerId = int.Parse(fields[3]), State = state };
                        KnownCalls[id] = call;
                        if (state != TapiCallState.Disconnected) changed.Add(call);
                    }
                }
            }
            return changed;
        }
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

        public void Open()
        {
            Interlocked.Increment(ref openCount);
            TapiManager.LineOpened();
        }

        public void Close()
        {
            Interlocked.Decrement(ref openCount);
            TapiManager.LineClosed();
        }

        /// <summary>Dials the number; a line of this service with that address is offered the call.</summary>
        public TapiCall MakeCall(string number)
        {
            var call = new TapiCall(TapiManager.NewCallId(), this, number, false);
            TapiLine callee = TapiManager.FindLine(number);
            TapiCall peer = callee == null ? null : new TapiCall(TapiManager.NewCallId(), callee, Address, true) { PeerId = call.Id };
            call.PeerId = peer?.Id ?? 0;
            call.ChangeState(TapiCallState.Dialing);
            peer?.ChangeState(TapiCallState.Offering);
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
        internal TapiCall(int id, TapiLine line, string number, bool incoming)
        {
            Id = id;
            Line = line;
            Number = number;
            Incoming = incoming;
        }

        public int Id { get; }
        public TapiLine Line { get; }
        /// <summary>The other party's number (caller id or the number dialled).</summary>
        public string Number { get; }
        public bool Incoming { get; }
        public TapiCallState State { get; internal set; }
        /// <summary>The id of the call's other end on this machine, 0 if it has none.</summary>
        internal int PeerId { get; set; }
        internal TapiCall Peer => PeerId == 0 ? null : TapiManager.FindCall(PeerId);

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
            TapiManager.Store(this, state);
            Line.Report(this);
        }
    }
}
