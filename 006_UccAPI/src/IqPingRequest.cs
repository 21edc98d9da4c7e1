/*
 * Represents an XMPP ping iq and renders it for sending. The child element is always an empty ping
 * in the urn:xmpp:ping namespace. toXML wraps it in an iq whose type attribute follows the
 * packet's type, with escaped id, from and to. A result is written without the ping child, and any
 * type other than set, get or result is written as an error iq. Failures are logged and yield an
 * empty string.
 */
using org.jivesoftware.smack.packet;
using NLog;
using System;
using System.Security;

namespace UccAPI
{
    /// <summary>
    /// IqPingRequest
    /// </summary>
    public class IqPingRequest : IQ
    {
        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Child Element XML
        /// </summary>
        /// <returns></returns>
        public override String getChildElementXML()
        {   
            return "<ping xmlns='urn:xmpp:ping'/>";
        } // end method


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string toXML()
        {
            String returnValue = String.Empty;

            try
            {
                // The branches differ only in the type word and, for result, in leaving out the
                // child.
                if (this.getType() == IQ.Type.SET)
                {
                    returnValue = "<iq type=\"set\" id=\"" + SecurityElement.Escape(this.getPacketID()) + "\" from=\"" + SecurityElement.Escape(this.getFrom())
                                    + "\"  to=\"" + SecurityElement.Escape(this.getTo()) + "\">" + this.getChildElementXML() + "</iq>";
                }
                else if (this.getType() == IQ.Type.GET)
                {
                    returnValue = "<iq type=\"get\" id=\"" + SecurityElement.Escape(this.getPacketID()) + "\" from=\"" + SecurityElement.Escape(this.getFrom())
                                    + "\"  to=\"" + SecurityElement.Escape(this.getTo()) + "\">" + this.getChildElementXML() + "</iq>";
                }
                else if (this.getType() == IQ.Type.RESULT)
                {
                    // A result reply carries no child, so the ping element is left out and the tag
                    // closes itself.
                    returnValue = "<iq type=\"result\" id=\"" + SecurityElement.Escape(this.getPacketID()) + "\" from=\"" + SecurityElement.Escape(this.getFrom())
                    + "\"  to=\"" + SecurityElement.Escape(this.getTo()) + "\" />"; // result is an empty element without child
                }
                else
                {
                    returnValue = "<iq type=\"error\" id=\"" + SecurityElement.Escape(this.getPacketID()) + "\" from=\"" + SecurityElement.Escape(this.getFrom())
                    + "\"  to=\"" + SecurityElement.Escape(this.getTo()) + "\">" + this.getChildElementXML() + "</iq>";
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            return returnValue;
        } // end method
    } // end class
} // end namespace
