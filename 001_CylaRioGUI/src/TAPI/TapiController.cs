/*
 * Opens the TAPI line named in PrepareConnection, listens for its call state changes and reports
 * each one as a CallEvent, with the line's own address as the local side. The connection state is
 * reported synchronously from OpenConnection and CloseConnection.
 */
using System;
using System.Linq;
using CylaRio.Domain;
using Tapi;

namespace CylaRio.TAPI
{
    /// <summary>Follows and places the calls of one TAPI line.</summary>
    public class TapiController : IPbxController
    {
        private PbxCallEventHandler callEventHandler;
        private PbxConnectionStateHandler connectionStateHandler;
        private TapiManager manager;
        private TapiLine line;
        private string lineName;

        /// <summary>
        /// Only stores the name; nothing is opened until OpenConnection.
        /// </summary>
        public void PrepareConnection(string line)
        {
            lineName = line;
        }

        public void AddCallEventHandler(PbxCallEventHandler handler)
        {
            callEventHandler = handler;
        }

        public void AddCallIdChangedEventHandler(PbxCallIdChangedEventHandler handler)
        {
            // TAPI keeps a call's handle across transfers, so ids never change.
        }

        public void AddConnectionStateHandler(PbxConnectionStateHandler handler)
        {
            connectionStateHandler = handler;
        }

        public void OpenConnection()
        {
            manager = new TapiManager("CylaRio");
            // Line names are compared exactly.
            line = manager.Lines.FirstOrDefault(o => o.Name == lineName);
            if (line == null)
            {
                // The manager is shut down before throwing, so a failed open leaves nothing
                // running.
                manager.Shutdown();
                throw new InvalidOperationException(String.Format("TAPI-Leitung \"{0}\" nicht gefunden.", lineName));
            }
            // The handler is attached before Open so that no change after opening is missed.
            line.CallStateChanged += OnCallStateChanged;
            line.Open();
            connectionStateHandler?.Invoke(this, new ConnectionEventArgs(true));
        }

        public void CloseConnection()
        {
            // Without an open line, only the disconnected state is reported.
            if (line != null)
            {
                line.CallStateChanged -= OnCallStateChanged;
                line.Close();
                manager.Shutdown();
                line = null;
            }
            connectionStateHandler?.Invoke(this, new ConnectionEventArgs(false));
        }

        public void Dial(string number, string callId)
        {
            // The call id is ignored. The call gets its TAPI id, which arrives through
            // OnCallStateChanged.
            line.MakeCall(number);
        }

        public void Drop(string callId)
        {
            // An id with no matching call on the line drops nothing.
            line.Calls.FirstOrDefault(call => call.Id.ToString() == callId)?.Drop();
        }

        private void OnCallStateChanged(TapiLine sender, TapiCall call)
        {
            CallEventState state;
            // Any state other than Offering, Dialing and Connected is reported as Disconnected.
            switch (call.State)
            {
                case TapiCallState.Offering:
                    state = CallEventState.Alerting;
                    break;
                case TapiCallState.Dialing:
                    state = CallEventState.Dialing;
                    break;
                case TapiCallState.Connected:
                    state = CallEventState.Connected;
                    break;
                default:
                    state = CallEventState.Disconnected;
                    break;
            }
            // For an incoming call the line's address is the called side and the call's number is
            // the caller; for an outgoing call it is the other way round.
            string called = call.Incoming ? sender.Address : call.Number;
            string calling = call.Incoming ? call.Number : sender.Address;
            // The names are empty, so CallService adds no possible contact for TAPI calls.
            callEventHandler?.Invoke(this, new CallEvent(call.Id.ToString(), state.ToString(), DateTime.Now, called, "", calling, ""));
        }
    }
}
