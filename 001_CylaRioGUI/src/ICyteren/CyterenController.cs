/*
 * Connects to the telephone server over XMPP and, once the connection is up, fetches its call
 * request interface and subscribes to call events. Each reported call and id change is then passed
 * to the one handler of each kind as the program's own event types. PrepareConnection must run
 * before OpenConnection, and the asynchronous connect must succeed before Dial or Drop can work.
 * Successful connects, failures and closes all reach the connection state handler as a
 * ConnectionEventArgs.
 */
using System;
using CylaRio.Domain;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.v30.client;
using de.cyteren.integration.uci.v30.client.transport.xmpp;
using UciCall = de.cyteren.integration.uci.java.v30.types.Call;
using UciCallState = de.cyteren.integration.uci.java.v30.values.CallState;

namespace CylaRio.ICyteren
{
    /// <summary>
    /// Follows and places the user's calls on the CYTEREN UC server through its UCI interface
    /// (XML-RPC over XMPP).
    /// </summary>
    public class CyterenController : IPbxController, UciConnectionEvents, UciCallEvents
    {
        /// <summary>
        /// Each handler field holds one delegate, and the Add methods replace it rather than
        /// combine, so a second registration drops the first.
        /// </summary>
        private PbxCallEventHandler callEventHandler;
        private PbxCallIdChangedEventHandler callIdChangedEventHandler;
        private PbxConnectionStateHandler connectionStateHandler;
        private UciProxy proxy;
        /// <summary>
        /// This is null until receiveConnectionState reports a connection that offers call
        /// requests, and null again after CloseConnection; Dial and Drop need it set.
        /// </summary>
        private UciCallRequests callRequests;
        private string login;
        private string password;
        private string applicationName;
        private string applicationPresharedKey;
        private string dialPrefix;

        public string Host { get; private set; }
        public int Port { get; private set; }
        public int HttpsPort { get; private set; }

        public void PrepareConnection(string host, int port, string login, string password, string applicationName,
            string applicationPresharedKey, int httpsPort, string dialPrefix)
        {
            Host = host;
            Port = port;
            HttpsPort = httpsPort;
            this.login = login;
            this.password = password;
            this.applicationName = applicationName;
            this.applicationPresharedKey = applicationPresharedKey;
            // A null prefix becomes empty so Dial can always concatenate it.
            this.dialPrefix = dialPrefix ?? string.Empty;
        }

        public void AddCallEventHandler(PbxCallEventHandler handler)
        {
            callEventHandler = handler;
        }

        public void AddCallIdChangedEventHandler(PbxCallIdChangedEventHandler handler)
        {
            callIdChangedEventHandler = handler;
        }

        public void AddConnectionStateHandler(PbxConnectionStateHandler handler)
        {
            connectionStateHandler = handler;
        }

        public void OpenConnection()
        {
            // The XMPP resource names the application and this session.
            var proxyFactory = UciProxyFactory.createWithTransportFactory(
                new XmppUcpTransportFactory(applicationName + "-" + Guid.NewGuid(), Host, Port, true));
            // The listener is added before connectAsync so that the outcome, reported to
            // receiveConnectionState or receiveConnectionError, reaches this object.
            proxy = proxyFactory.createUciProxy(login, password);
            proxy.addConnectionEventListener(this);
            proxy.connectAsync();
        }

        public void CloseConnection()
        {
            if (proxy != null)
            {
                proxy.removeConnectionEventListener(this);
                try
                {
                    // If unsubscribing throws, the finally block still disconnects and clears the
                    // proxy, but the exception propagates and the disconnected state below is not
                    // reported.
                    proxy.unsubscibeEvents(this, ikvm.@internal.ClassLiteral<UciCallEvents>.Value);
                }
                finally
                {
                    proxy.disconnect();
                    proxy = null;
                    callRequests = null;
                }
            }
            // This is also reached when no proxy was open, so a normal return always reports a
            // closed connection.
            connectionStateHandler?.Invoke(this, new ConnectionEventArgs(false));
        }

        /// <summary>
        /// The prefix goes before the number, so prefix "0" and number "301234" dial "0301234". The
        /// call id is handed to the server unchanged.
        /// </summary>
        public void Dial(string number, string callId)
        {
            // An empty phone id lets the server use the user's default phone.
            callRequests.placeCallWithPhone(dialPrefix + number, string.Empty, callId);
        }

        public void Drop(string callId)
        {
            callRequests.hangupCall(callId);
        }

        public void receiveConnectionState(bool connected)
        {
            // Requests and the event subscription are set up only when the server offers call
            // requests, but the state is reported either way. A "connected" report therefore does
            // not by itself mean Dial will work.
            if (connected && proxy.providesRequests(ikvm.@internal.ClassLiteral<UciCallRequests>.Value))
            {
                callRequests = (UciCallRequests)proxy.getRequests(ikvm.@internal.ClassLiteral<UciCallRequests>.Value);
                proxy.subscribeEventsAsync(this, ikvm.@internal.ClassLiteral<UciCallEvents>.Value);
            }
            connectionStateHandler?.Invoke(this, new ConnectionEventArgs(connected));
        }

        public void receiveConnectionError(UcpConnectionFailedException ucfe)
        {
            connectionStateHandler?.Invoke(this, new ConnectionEventArgs(false));
        }

        public void receiveCallState(UciCall call)
        {
            CallEventState state;
            // Only HANGUP and CONNECTED map directly. Any other state counts as Dialing when the
            // user is the caller, and as Alerting when isCaller is false or null; CallService
            // takes Alerting as an incoming call.
            if (call.getState() == UciCallState.HANGUP)
                state = CallEventState.Disconnected;
            else if (call.getState() == UciCallState.CONNECTED)
                state = CallEventState.Connected;
            else
                state = call.isCaller() != null && call.isCaller().booleanValue() ? CallEventState.Dialing : CallEventState.Alerting;

            // The state travels as its enum name, which CallService parses back. The time is taken
            // on receipt, not from the server.
            callEventHandler?.Invoke(this, new CallEvent(call.getId(), state.ToString(), DateTime.Now,
                call.getCalledNumber(), call.getCalledName(), call.getCallerNumber(), call.getCallerName()));
        }

        public void callChangesIdEvent(CallIdChanges callIdChanges)
        {
            // Passes both ids on so that the stored call can be moved to its new key.
            callIdChangedEventHandler?.Invoke(this, callIdChanges.getOldId(), callIdChanges.getNewId());
        }

        public void newMessageWaitingIndicationEvent(MessageWaitingIndicationInfo info)
        {
            // The program shows calls only; voicemail indications are not followed.
        }
    }
}
