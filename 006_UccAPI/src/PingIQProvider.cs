/*
 * Reads a ping from the parser and returns an IqPingRequest for it. The loop returns as soon as a
 * ping start tag appears, and only a ping end tag seen first leads to the trace message after the
 * loop. Parser errors are logged and the new request is returned.
 */
using System;
using org.xmlpull.v1;
using org.jivesoftware.smack.packet;
using org.jivesoftware.smack.provider;
using NLog;

namespace UccAPI
{
    /// <summary>
    /// PingIQProvider
    /// </summary>
    public class PingIQProvider: IQProvider
    {
        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Parse Ping
        /// </summary>
        /// <param name="xpp"></param>
        /// <returns></returns>
        public IQ parseIQ(XmlPullParser xpp)
        {
            var pingRequest = new IqPingRequest();

            try
            {
                while (true)
                {
                    var eventType = xpp.next();

                    if (eventType == XmlPullParser.__Fields.START_TAG)
                    {
                        if (xpp.getName() == "ping")
                        {
                            m_logger.Trace("<ping>");
                            // Nothing from the element is copied into the request, so returning at
                            // the start tag is enough.
                            return pingRequest;
                        }
                    }
                    else if (eventType == XmlPullParser.__Fields.END_TAG)
                    {
                        if (xpp.getName() == "ping")
                        {
                            break;
                        }
                    }
                } // end while

                m_logger.Trace("Parsed XMPP Ping (XEP-0199)");
            } 
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            return pingRequest;
        } // end method
    } // end class
} // end namespace
