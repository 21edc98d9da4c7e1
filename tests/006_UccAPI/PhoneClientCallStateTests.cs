/*
 * Feeds Call objects straight into a UccServerConnection's phone client and checks the call events
 * it publishes. A handler on the connection's event queue copies only call events into a
 * BlockingCollection. Each TryTake waits up to 10 s, because events are processed asynchronously.
 * SetDialParameters runs before any call is delivered, since the peer's canonical number is
 * derived with those values. The second test uses reflection to enqueue a throwing action into the
 * sequential processor and checks that a later call still comes through.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using UccAPI;
using Xunit;

namespace Tests.UccAPI
{
    // One incoming call as the server reports it: ringing, connected, hung up.
    public class PhoneClientCallStateTests
    {
        // Fills a call's values as the UCI layer does when it reads a call from the server.
        private static Call IncomingCall(CallState state)
        {
            // Every call to IncomingCall uses the id "call-1", so later states belong to the same
            // call.
            var call = new Call();
            call.setId("call-1");
            call.setState(state);
            call.setCaller(java.lang.Boolean.valueOf(false));
            call.setRecorder(java.lang.Boolean.valueOf(false));
            foreach (var value in new[] { ("callerNumber", "00721123456"), ("callerName", "Anna Smith"), ("calledNumber", "100"), ("calledName", "Desk"), ("forwarderCallerIdName", ""), ("forwarderCallerIdNumber", "") })
                typeof(Call).GetField(value.Item1, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(call, value.Item2);
            return call;
        }

        [Fact]
        public void OneCallIsReportedFromRingingToHangup()
        {
            var events = new BlockingCollection<UccEventBase>();
            var connection = new UccServerConnection(2, 0, false, 1, "en", "en", true, "UccApiCallTest", false, false, false, false, "");
            try
            {
                connection.EventQueue.AddEventHandler(e =>
                {
                    if (e is UccNewCallEvent || e is UccCallStateChangedEvent)
                        events.Add(e);
                });
                // With these parameters the test expects the caller number 00721123456 to come out
                // as +49721123456.
                connection.SetDialParameters("0", "721", "DE", 3, UccPhoneNumberFormat.PhoneNumberCanonical, false);

                // The first state for a call id arrives as UccNewCallEvent. The later states for
                // the same id arrive as UccCallStateChangedEvent, as the following assertions
                // require.
                connection.PhoneClient.receiveCallState(IncomingCall(CallState.RINGING));
                Assert.True(events.TryTake(out var ringing, TimeSpan.FromSeconds(10)));
                var call = Assert.IsType<UccNewCallEvent>(ringing).CallEventParams;
                Assert.Equal("call-1", call.UciCallId);
                Assert.Equal(UccCallState.CallStateRinging, call.CallState);
                Assert.False(call.IsCaller);
                Assert.Equal("Anna Smith", call.PeerName);
                Assert.Equal("+49721123456", call.PeerNumberCanonical);

                connection.PhoneClient.receiveCallState(IncomingCall(CallState.CONNECTED));
                Assert.True(events.TryTake(out var connected, TimeSpan.FromSeconds(10)));
                Assert.Equal(UccCallState.CallStateConnected, Assert.IsType<UccCallStateChangedEvent>(connected).CallEventParams.CallState);

                connection.PhoneClient.receiveCallState(IncomingCall(CallState.HANGUP));
                Assert.True(events.TryTake(out var hangup, TimeSpan.FromSeconds(10)));
                var ended = Assert.IsType<UccCallStateChangedEvent>(hangup).CallEventParams;
                Assert.Equal(UccCallState.CallStateHangup, ended.CallState);
                // WasConnected is true at hangup because CONNECTED was reported for this call
                // before.
                Assert.True(ended.WasConnected);
            }
            finally
            {
                // Disposed in finally, so a failed assertion does not leave the connection
                // running.
                connection.Dispose();
            }
        }

        // An event whose handling throws is logged, and the call events after it still arrive.
        [Fact]
        public void ACallIsReportedAfterAnEventThatFaulted()
        {
            var events = new BlockingCollection<UccEventBase>();
            var connection = new UccServerConnection(2, 0, false, 1, "en", "en", true, "UccApiCallTest", false, false, false, false, "");
            try
            {
                connection.EventQueue.AddEventHandler(e =>
                {
                    if (e is UccNewCallEvent)
                        events.Add(e);
                });
                connection.SetDialParameters("0", "721", "DE", 3, UccPhoneNumberFormat.PhoneNumberCanonical, false);

                // The non-public method is found by its exact parameter list (Action, string,
                // bool) and invoked on PhoneClient with an action that always throws.
                typeof(UccSequentialActionProcessor).GetMethod("EnqueueSequentialEvent", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Action), typeof(string), typeof(bool) }, null)
                    .Invoke(connection.PhoneClient, new object[] { (Action)(() => throw new InvalidOperationException()), "faulting event", false });
                // The call state is queued after the faulting action, so its event arriving shows
                // that processing continued past the exception.
                connection.PhoneClient.receiveCallState(IncomingCall(CallState.RINGING));
                Assert.True(events.TryTake(out var ringing, TimeSpan.FromSeconds(10)));
                Assert.Equal("call-1", Assert.IsType<UccNewCallEvent>(ringing).CallEventParams.UciCallId);
            }
            finally
            {
                connection.Dispose();
            }
        }
    }
}
