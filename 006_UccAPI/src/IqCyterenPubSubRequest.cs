/*
 * Builds pubsub IQ stanzas that all target one node named remotecontrol. Callers set
 * PubSubRequestType, plus Jid or EnableRemoteControl where the type needs them, before the packet
 * is serialized. toXML picks the iq attributes from the request type and puts getChildElementXML
 * inside a pubsub element, so both methods switch on the same field. The iq type attribute comes
 * from the base IQ type, and any type other than result, error or get is written as set. Both
 * methods catch exceptions: getChildElementXML discards them, while toXML logs them and returns an
 * empty string.
 */
using System;

using org.jivesoftware.smack;
using org.jivesoftware.smack.provider;
using org.jivesoftware.smack.packet;

namespace UccAPI
{
    class IqCyterenPubSubRequest : IQ
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        internal const String ElementName = "pubsub";
        internal const String ExtensionNameSpace = "http://jabber.org/protocol/pubsub";
        /// <summary>
        /// Every create, delete, subscribe, unsubscribe and publish element names this one node.
        /// </summary>
        internal const String NodeName = "remotecontrol";

        // Children
        internal string Jid;
        /// <summary>
        /// Read only for Publish: true publishes an enable item holding Jid, false publishes an
        /// empty disable item.
        /// </summary>
        internal bool EnableRemoteControl;   // true = enable(jid) false = disable()
        /// <summary>
        /// Selects both the child element built by getChildElementXML and which addressing
        /// attributes toXML writes on the iq.
        /// </summary>
        internal CyterenPubSubRequestType PubSubRequestType;

        /// <summary>
        /// Returns xml sub element
        /// </summary>
        public override string getChildElementXML()
        {
            String Result = String.Empty;
            try
            {
                switch (PubSubRequestType)
                {
                    // <create node="remotecontrol"/>
                    case CyterenPubSubRequestType.CreateNode:
                    return "<create node=\"" + NodeName + "\"/>";

                    // <delete node="remotecontrol"/>
                    case CyterenPubSubRequestType.DeleteNode:
                    return "<delete node=\"" + NodeName + "\"/>";

                    // <subscribe node="remotecontrol" jid="3002@192.168.1.2"/>
                    case CyterenPubSubRequestType.Subsribe:
                    // Subscribe and unsubscribe put Jid in a jid attribute. A null Jid gives an
                    // empty value, because C# string concatenation treats null as empty.
                    return "<subscribe node=\"" + NodeName + "\" jid=\"" + this.Jid + "\"/>";

                    // <unsubscribe node="remotecontrol" jid="3002@192.168.1.2"/>
                    case CyterenPubSubRequestType.Unsubscribe:
                    return "<unsubscribe node=\"" + NodeName + "\" jid=\"" + this.Jid + "\"/>";

                    // <publish node="remotecontrol"><item><enable>3002@192.168.1.2/voipphone</enable></item></publish>
                    case CyterenPubSubRequestType.Publish:

                        // Publish ignores Jid when EnableRemoteControl is false, so the disable
                        // item needs no address.
                        if (EnableRemoteControl == true)
                        {
                            return "<publish node=\"" + NodeName + "\"><item>" +
                                              "<enable>" + this.Jid + "</enable>" +
                                              "</item></publish>";
                        }
                        else
                        {
                            return "<publish node=\"" + NodeName + "\"><item>" +
                                              "<disable></disable>" +
                                              "</item></publish>";
                        }
                }
            }
            catch (Exception)
            {
            }
            // Reached for a request type with no case, or after a swallowed exception, so the
            // pubsub element is then written with no child.
            return String.Empty;
        }

        /// <summary>
        /// Returns element as xml
        /// </summary>
        public override string toXML()
        {
            String Result = String.Empty;
            try
            {
                // Set is the starting value, so set and any unlisted IQ type both come out as set.
                string type = "set";
                if (this.getType() == IQ.Type.RESULT)
                    type = "result";
                else if (this.getType() == IQ.Type.ERROR)
                    type = "error";
                else if (this.getType() == IQ.Type.GET)
                    type = "get";

                switch (PubSubRequestType)
                {
                    // <iq type='set' id='remotecontrol' from='3002@192.168.1.2/voipphone'>
                    //  <pubsub xmlns='http://jabber.org/protocol/pubsub'>
                    //    <create node='remotecontrol'/>
                    //  </pubsub>
                    //</iq>
                    case CyterenPubSubRequestType.CreateNode:
                    case CyterenPubSubRequestType.DeleteNode:
                        // Create and delete carry from and id but no to attribute.
                        Result = "<iq type=\"" + type + "\" id=\"" + this.getPacketID() + "\" from=\"" + this.getFrom() + "\">" +
                                 "<pubsub xmlns=\"" + ExtensionNameSpace + "\">" +
                                 this.getChildElementXML() +
                                 "</pubsub>" +
                                 "</iq>";
                        break;

                    // <iq type='set' id='remotecontrol' from='3002@192.168.1.2/pelretia' to='3002@192.168.1.2/voipphone'>
                    //  <pubsub xmlns='http://jabber.org/protocol/pubsub'>
                    //    <subscribe node='remotecontrol' jid='3002@192.168.1.2'/>
                    //  </pubsub>
                    //</iq>
                    case CyterenPubSubRequestType.Subsribe:
                    case CyterenPubSubRequestType.Unsubscribe:
                        // Subscribe and unsubscribe also write a to attribute from getTo,
                        // addressing the request to one entity rather than the server.
                        Result = "<iq type=\"" + type + "\" id=\"" + this.getPacketID() + "\" from=\"" + this.getFrom() + "\" to=\"" + this.getTo() + "\">" +
                                 "<pubsub xmlns=\"" + ExtensionNameSpace + "\">" +
                                 this.getChildElementXML() +
                                 "</pubsub>" +
                                 "</iq>";
                        break;

                    // <iq type="set" id="remotecontrol">
                    //  <pubsub xmlns="http://jabber.org/protocol/pubsub">
                    //    <publish node="remotecontrol"><item><enable>3002@192.168.1.2/voipphone</enable></item></publish>
                    //  </pubsub>
                    // </iq>

                    case CyterenPubSubRequestType.Publish:
                    // Publish and any request type without its own case write only type and id,
                    // with no from or to.
                    default:
                        Result = "<iq type=\"" + type + "\" id=\"" + this.getPacketID() + "\">" +
                                 "<pubsub xmlns=\"" + ExtensionNameSpace + "\">" +
                                 this.getChildElementXML() +
                                 "</pubsub>" +
                                 "</iq>";
                        break;
                }
            }
            catch (Exception ex)
            {
                // On failure Result keeps whatever it held, which is still empty unless the
                // concatenation had finished.
                m_logger.ErrorException("", ex);
            }
            return Result;
        }
    }
}
