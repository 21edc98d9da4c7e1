/*
 * Builds the stanza that turns message carbons on or off. The constructor flag picks an enable or
 * disable child in the carbons namespace, and toXML wraps it in an iq of type set that carries
 * this packet's from and id.
 */
using System;
using System.IO;

using org.jivesoftware.smack.packet;         // Message

namespace UccAPI
{
    /// <summary>
    /// Send IQ in order to register for carbon messages
    /// </summary>
    public class IqCarbonRequest : Message
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// True writes an enable element; false writes a disable element.
        /// </summary>
        private bool m_enable;

        public IqCarbonRequest(bool enable)
        {
            this.m_enable = enable;
        }

        private String InnerElementName
        {
            get
            {
                return this.m_enable ? "enable" : "disable";
            }
        }

        /// <summary>
        /// Returns xml element for carbons
        /// </summary>
        public override string toXML()
        {
            string result = string.Empty;
            try
            {
                StringWriter stringWriter = new StringWriter();
                // WriteLine puts each part on its own line, so the stanza has newlines between
                // attributes and elements. Any failure is logged and an empty string is returned.
                stringWriter.WriteLine("<iq xmlns='jabber:client'");
                stringWriter.WriteLine("from='" + getFrom() + "'");
                stringWriter.WriteLine("id='" + getPacketID() + "'");
                stringWriter.WriteLine("type='set'>");
                stringWriter.WriteLine("<" + InnerElementName + " xmlns='urn:xmpp:carbons:2'/>");
                stringWriter.WriteLine("</iq>");
                result = stringWriter.ToString();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            return result;
        }
    }
}
