/*
 * Links local TCP peers to the server connection for telephony control. Requests framed by the
 * base class arrive in OnXmlCommandReceived, where each command reads its attributes by name and
 * forwards to UccServerConnection or its PhoneClient. In the other direction, connection,
 * call-state, call-removal and call-id changes are built as XML strings and broadcast to every
 * connected peer through SendStringToPeers. Each event carries the Windows user name captured when
 * the object is created. Each handler catches and logs its own exceptions, so a malformed command
 * or failed send does not propagate into the socket callbacks.
 */
using NLog;
using System;
using System.Security;
using System.Text;
using System.Xml;
using UccApiUtils;

namespace UccAPI
{
    public class UccTapiLink : UccTcpLink
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        private readonly UccServerConnection m_serverConnection;
        /// <summary>
        /// Read once at construction; later events keep reporting this value.
        /// </summary>
        private readonly string m_windowsUserName = Environment.UserName;

        /// <summary>
        /// The system's default encoding is used both to decode received bytes and to encode
        /// outgoing events.
        /// </summary>
        public UccTapiLink(UccServerConnection serverConnection) : base(Encoding.Default)
        {
            m_serverConnection = serverConnection;
        }

        /// <summary>
        /// Every new peer triggers a broadcast of the current connection state, which also reaches
        /// peers that were already connected.
        /// </summary>
        protected override void OnPeerConnected()
        {
            SendConnectionStateEvent();
        }

        protected override void OnXmlCommandReceived(XmlNode commandNode)
        {
            // XmlNode.Attributes is null for non-element nodes such as text or comments, so those
            // are ignored. An element that lacks a needed attribute instead hits a null indexer
            // result below, and the exception is caught and logged.
            if (commandNode?.Attributes == null)
            {
                return;
            }
            try
            {
                string commandName = commandNode.Name;
                // Names are matched case-sensitively, and unknown commands are dropped without any
                // reply.
                switch (commandName)
                {
                    case "placeCall":
                        {
                            string number = commandNode.Attributes["number"].Value;
                            string requestedUciCallId = commandNode.Attributes["requestedUciCallId"].Value;
                            // The number is tagged as coming from TAPI, and the peer's
                            // requestedUciCallId is passed through unchanged.
                            m_serverConnection.PhoneClient.PlaceCallEx(number, string.Empty, UccPhoneNumberSource.IsFromTapi, true, requestedUciCallId);
                        }
                        break;

                    case "acceptCall":
                        {
                            string uciCallId = commandNode.Attributes["uciCallId"].Value;
                            // The call is identified only by the peer-supplied uciCallId; no local
                            // lookup happens here.
                            m_serverConnection.AcceptCall(uciCallId);
                        }
                        break;

                    case "holdCall":
                        {
                            string uciCallId = commandNode.Attributes["uciCallId"].Value;
                            m_serverConnection.Hold(uciCallId);
                        }
                        break;

                    case "resumeCall":
                        {
                            string uciCallId = commandNode.Attributes["uciCallId"].Value;
                            // Resume is given an empty second argument.
                            m_serverConnection.Resume(uciCallId, string.Empty);
                        }
                        break;

                    case "transferCall":
                        {
                            string uciCallId = commandNode.Attributes["uciCallId"].Value;
                            // The attribute carrying the held call is named "uciCallOnHoldId", not
                            // "uciOnHoldCallId".
                            string uciOnHoldCallId = commandNode.Attributes["uciCallOnHoldId"].Value;
                            m_serverConnection.Transfer(uciCallId, uciOnHoldCallId);
                        }
                        break;

                    case "forwardCall":
                        {
                            string uciCallId = commandNode.Attributes["uciCallId"].Value;
                            string number = commandNode.Attributes["number"].Value;
                            m_serverConnection.Forward(uciCallId, number);
                        }
                        break;

                    case "placeConsultationCall":
                        {
                            string uciCallId = commandNode.Attributes["uciCallId"].Value;
                            string number = commandNode.Attributes["number"].Value;
                            // The consultation number is tagged as coming from TAPI, like
                            // placeCall.
                            m_serverConnection.PlaceConsultationCallEx(uciCallId, number, UccPhoneNumberSource.IsFromTapi);
                        }
                        break;

                    case "playDtmf":
                        {
                            string uciCallId = commandNode.Attributes["uciCallId"].Value;
                            string digits = commandNode.Attributes["digits"].Value;
                            // The digits string is forwarded as received.
                            m_serverConnection.PlayDtmf(uciCallId, digits);
                        }
                        break;

                    case "hangupCall":
                        {
                            string uciCallId = commandNode.Attributes["uciCallId"].Value;
                            m_serverConnection.HangupCall(uciCallId);
                        }
                        break;

                    case "KeepAlive":
                        {
                            string requestId = commandNode.Attributes["id"].Value;
                            // The id is inserted as received: id 7 yields <event><KeepAlive
                            // id='7'/></event>. The reply goes to every connected peer, not only
                            // the sender.
                            string xmlString = "<event><KeepAlive id='" + requestId + "'/></event>";
                            SendStringToPeers(xmlString);
                        }
                        break;
                }
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        internal void SendConnectionStateEvent()
        {
            try
            {
                // Only the LoggedIn state of each link counts as connected; any other state
                // reports False.
                bool uciIsConnected = m_serverConnection.ServerConnectionState == UccServerConnectionState.ConnectionStateLoggedIn;
                bool sipIsConnected =
                    m_serverConnection.SipConnectionState == UccSipConnectionState.SipConnectionStateLoggedIn;
                bool restIsConnected =
                    m_serverConnection.RestConnectionState ==
                    UccRestConnectionState.RestConnectionStateLoggedIn;
                // string.Format renders the booleans as True or False, so a fully connected
                // session sends uciConnected='True' sipConnected='True' restConnected='True'.
                string xmlString = string.Format(
                    "<event><ConnectionState uciConnected='{0}' sipConnected='{1}' restConnected='{2}' windowsUser='{3}' /></event>", uciIsConnected, sipIsConnected, restIsConnected, m_windowsUserName);
                SendStringToPeers(xmlString);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Maps the internal enum to the fixed names written into CallState events; any unlisted
        /// value becomes "unknown".
        /// </summary>
        private string XmlCallState(UccCallState callState)
        {
            switch (callState)
            {
                case UccCallState.CallStateNone: return "None";
                case UccCallState.CallStateIncoming: return "Incoming";
                case UccCallState.CallStateOutgoing: return "Outgoing";
                case UccCallState.CallStateRinging: return "Ringing";
                case UccCallState.CallStateRingback: return "Ringback";
                case UccCallState.CallStateConnected: return "Connected";
                case UccCallState.CallStateParked: return "Parked";
                case UccCallState.CallStateConferenceActive: return "ConferenceActive";
                case UccCallState.CallStateLoginLogout: return "LoginLogout";
                case UccCallState.CallStateMusicOnHoldTest: return "MusicOnHoldTest";
                case UccCallState.CallStateVoicemailLinked: return "VoicemailLinked";
                case UccCallState.CallStateVoicemailMain: return "VoicemailMain";
                case UccCallState.CallStateConsult: return "Consult";
                case UccCallState.CallStateConferenceConsult: return "ConferenceConsult";
                case UccCallState.CallStateConferenceInactive: return "ConferenceInactive";
                case UccCallState.CallStateCCBS: return "CCBS";
                case UccCallState.CallStateHangup: return "Hangup";
                default:
                    return "unknown";
            }
        }

        /// <summary>
        /// Maps the forward type to the name written into the Forwarder element; any unlisted value
        /// becomes "unknown".
        /// </summary>
        private string XmlForwardType(UccForwardType forwardType)
        {
            switch (forwardType)
            {
                case UccForwardType.NONE: return "NONE";
                case UccForwardType.CFI: return "CFI";
                case UccForwardType.CFU: return "CFU";
                case UccForwardType.CFB: return "CFB";
                case UccForwardType.CFNR: return "CFNR";
                case UccForwardType.PICKUP: return "PICKUP";
                case UccForwardType.BLINDTRANSFER: return "BLINDTRANSFER";
                case UccForwardType.TRANSFER: return "TRANSFER";
                case UccForwardType.BL_BACK: return "BL_BACK";
                default:
                    return "unknown";
            }
        }

        /// <summary>
        /// Number and name fields are XML-escaped before being concatenated; the other values are
        /// inserted as is.
        /// </summary>
        internal void SendCallStateEvent(UccCall uccCall)
        {
            try
            {
                // The state comes from FilteredCallStateForTapi rather than the raw call state.
                // Booleans render as True or False, and CallReason and AsteriskCause use their
                // ToString output. The Self, Peer and Forwarder children each follow on their own
                // line.
                string xmlString =
                    "<event><CallState uciCallId='" + uccCall.UciCallId +
                    $"' callState='{XmlCallState(uccCall.FilteredCallStateForTapi)}' isCaller='{uccCall.IsCaller}' windowsUser='{m_windowsUserName}' isBusyAndCCBSPossible='{uccCall.IsBusyAndCcbsPossible}' callReason='{uccCall.CallReason}' asteriskCause='{uccCall.AsteriskCause}' >" +
                    Environment.NewLine;
                xmlString += "<Self number='" + SecurityElement.Escape(uccCall.OwnNumberTapi) + "' name='" + SecurityElement.Escape(uccCall.OwnName) + "' />" +
                             Environment.NewLine;
                xmlString += "<Peer number='" + SecurityElement.Escape(uccCall.PeerNumberTapi) + "' name='" + SecurityElement.Escape(uccCall.PeerName) + "' />" +
                             Environment.NewLine;
                xmlString += "<Forwarder number='" + SecurityElement.Escape(uccCall.ForwarderNumberTapi) + "' name='" +
                             SecurityElement.Escape(uccCall.ForwarderName) + "' forwardType='" + XmlForwardType(uccCall.ForwardType) + "' />" +
                             Environment.NewLine;
                xmlString += "</CallState></event>";
                SendStringToPeers(xmlString);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        internal void SendCallRemovedEvent(string uciCallId)
        {
            try
            {
                // The call id is inserted as is, and the event goes to every connected peer.
                string xmlString = "<event><CallRemoved uciCallId='" + uciCallId + "' windowsUser='" + m_windowsUserName + "' /></event>";
                SendStringToPeers(xmlString);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        internal void SendCallIdChangedEvent(string oldUciCallId, string newUciCallId)
        {
            try
            {
                // Carries both the old and the new id so a peer can relate them; both are inserted
                // as is.
                string xmlString = "<event><CallIdChanged oldUciCallId='" + oldUciCallId + "' newUciCallId='" + newUciCallId + "' windowsUser='" + m_windowsUserName + "'/></event>";
                SendStringToPeers(xmlString);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }
    }
}
