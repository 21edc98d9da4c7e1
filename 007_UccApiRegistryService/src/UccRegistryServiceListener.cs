/*
 * TCP link that TAPI peers use to follow client registrations. The constructor hands itself to the
 * registrar, which then calls the three Send methods when a client is registered, refreshed or
 * unregistered. Each of these wraps the client's XML in an <event> element and sends it with
 * SendStringToPeers. Incoming GetClients and KeepAlive commands are answered through the same path
 * and echo the caller's requestId.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;
using NLog;
using UccAPI;


namespace UccApiRegistryService
{
    class UccRegistryServiceListener : UccTcpLink
    {
        private readonly UccClientRegistrar m_winClientRegistrar;

        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The base link uses the system's default text encoding.
        /// </summary>
        public UccRegistryServiceListener(UccClientRegistrar winClientRegistrar): base(Encoding.Default)
        {
            m_winClientRegistrar = winClientRegistrar;
            m_winClientRegistrar.SetRegistryServiceListener(this);
        }

        protected override void OnPeerConnected()
        {
        }

        protected override void OnXmlCommandReceived(XmlNode commandNode)
        {
            // Nodes without attributes are dropped. A missing requestId makes the indexer return
            // null, so reading Value throws; the catch logs it and no reply goes out.
            if (commandNode?.Attributes == null)
                return;

            try
            {
                string node = commandNode.Name;

                // Command names other than these two are ignored without a reply.
                switch (node)
                {
                    case "GetClients":
                        string requestId = commandNode.Attributes["requestId"].Value;

                        SendClientsList(requestId);
                        break;

                    case "KeepAlive":
                        string keepAliveId = commandNode.Attributes["requestId"].Value;

                        // requestId is escaped before being echoed: requestId 7 yields
                        // <event><KeepAlive requestId='7'/></event>.
                        var eventXml = "<event>" +
                                       "<KeepAlive requestId='" + SecurityElement.Escape(keepAliveId) + "'/>" +
                                       "</event>";

                        SendStringToPeers(eventXml);
                        break;
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        private void SendClientsList(string requestId)
        {
            List<UccClientInformation> uccClientInformationList = m_winClientRegistrar.GetClients();

            // With no clients the reply is still sent, as an empty UccClientInformations element
            // carrying the requestId.
            var clientsXml = "";

            foreach (UccClientInformation uccClientInformation in uccClientInformationList)
            {
                clientsXml += uccClientInformation.ToTapiXml();
            }

            var strXmlResult = "<event>" +
                                 "<UccClientInformations requestId='" + SecurityElement.Escape(requestId) + "'>" +
                                      clientsXml +
                                "</UccClientInformations>" +
                                "</event>";

            SendStringToPeers(strXmlResult);
        }

        internal void SendNewClient(UccClientInformation clientInformation)
        {
            SendClientInformation(clientInformation, "registered");
        }

        internal void SendUpdatedClient(UccClientInformation clientInformation)
        {
            SendClientInformation(clientInformation, "refreshed");
        }

        internal void SendRemovedClient(UccClientInformation clientInformation)
        {
            SendClientInformation(clientInformation, "unregistered");
        }

        private void SendClientInformation(UccClientInformation clientInformation, string action)
        {
            // action is not escaped; it only comes from the three fixed reasons passed above.
            var strXmlResult = "<event>" +
                                 "<UccClientInformationChanged reason='" + action + "'>" +
                                      clientInformation.ToTapiXml() +
                                "</UccClientInformationChanged>" +
                               "</event>";

            SendStringToPeers(strXmlResult);
        }
    }
}
