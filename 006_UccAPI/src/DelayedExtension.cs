using System;
using System.Globalization;
using System.IO;

using org.jivesoftware.smack.packet;              // PacketExtension, Message
using org.jivesoftware.smack.provider;             // PacketExtensionProvider
using org.xmlpull.v1;                              // XmlPullParser


namespace UccAPI
{
    /// <summary>
    /// Delay Extension
    /// </summary>
    public class DelayExtension : PacketExtension
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The stamp starts as an empty string and SetStamp ignores null, so GetStamp never returns
        /// null.
        /// </summary>
        private string m_stamp = "";
        private string m_from;
        private string m_content;

        public DelayExtension()
        {
        }

        /// <summary>
        /// Sets stamp
        /// </summary>
        /// <param name="stamp"></param>
        public void SetStamp(string stamp)
        {
            if (stamp == null)
                return;
            m_stamp = stamp;
        }

        /// <summary>
        /// Sets from
        /// </summary>
        /// <param name="from"></param>
        public void SetFrom(string from)
        {
            this.m_from = from;
        }

        /// <summary>
        /// Sets content
        /// </summary>
        /// <param name="content"></param>
        public void SetContent(string content)
        {
            this.m_content = content;
        }

        /// <summary>
        /// Returns from
        /// </summary>
        public string GetFrom()
        {
            return m_from;
        }

        /// <summary>
        /// Returns content
        /// </summary>
        public string GetContent()
        {
            return this.m_content;
        }

        /// <summary>
        /// Returns stamp
        /// </summary>
        public string GetStamp()
        {
            return this.m_stamp;
        }

        /// <summary>
        /// Returns stamp as date time
        /// </summary>
        public DateTime GetDate()
        {
            // DateTime.MinValue is returned both when parsing fails and when an exception occurs,
            // so callers can test for it.
            DateTime dtResult = DateTime.MinValue;
            try
            {
                // The format is the legacy compact form, for example "20240102T03:04:05"; any
                // other shape fails to parse.
                const string format = "yyyyMMddTHH:mm:ss";
                DateTime result;

                // AssumeUniversal treats the stamp as UTC; the result is then converted to local
                // time because AdjustToUniversal is not given.
                if (DateTime.TryParseExact(m_stamp, format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out result))
                {
                    dtResult = result;
                }
                else
                {
                    // Interpretation of stamp as date failed
                    m_logger.Trace("Could not parse: {0}", m_stamp);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            return dtResult;
        }

        /// <summary>
        /// Returns element name
        /// </summary>
        public virtual string getElementName()
        {
            return "x";
        }

        /// <summary>
        /// Returns namespace
        /// </summary>
        public virtual string getNamespace()
        {
            return "jabber:x:delay";
        }

        /// <summary>
        /// Returns extension as xml string
        /// </summary>
        public virtual string toXML()
        {
            string result = System.String.Empty;
            try
            {
                StringWriter stringWriter = new StringWriter();
                string strFrom = String.Empty;
                string strTo = String.Empty;

                // The from attribute is written only when a sender is set.
                if (!String.IsNullOrEmpty(m_from))
                    strFrom = String.Format(" from='{0}'", System.Security.SecurityElement.Escape(m_from));

                // The stamp, from and content are XML-escaped before they are inserted.
                stringWriter.Write("<x xmlns='jabber:x:delay' stamp='{0}'{1}>{2}</x>",
                       System.Security.SecurityElement.Escape(this.m_stamp), strFrom,
                       System.Security.SecurityElement.Escape(m_content));
                result = stringWriter.ToString();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            return result;
        }
    }

    /// <summary>
    /// Provider for delay extension
    /// </summary>
    public class DelayExtensionProvider : PacketExtensionProvider
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Parse Delay extension from XML
        /// </summary>
        public PacketExtension parseExtension(XmlPullParser xpp)
        {
            DelayExtension delay = new DelayExtension();

            try
            {
                // read attributes of opening xml tag
                int eventType;
                // Attributes are read while the parser still sits on the opening tag; unknown
                // attributes are ignored.
                for (int i = 0; i < xpp.getAttributeCount(); i++)
                {
                    string attrVal = xpp.getAttributeValue(i);
                    string attrName = xpp.getAttributeName(i);

                    if (attrName == "stamp")
                        delay.SetStamp(attrVal);
                    if (attrName == "from")
                        delay.SetFrom(attrVal);
                }

                // read content up to the closing xml tag
                for (eventType = xpp.getEventType(); ((eventType != XmlPullParser.__Fields.END_TAG) ||
                                                      (xpp.getName() != "x"));
                     eventType = xpp.next())
                    if (eventType == XmlPullParser.__Fields.TEXT)
                    {
                        // Each text event replaces the previous one, so only the last text segment
                        // is kept as content.
                        delay.SetContent(xpp.getText());
                    }
            }
            catch (Exception ex)
            {
                // Parse errors are logged and swallowed, so a partly filled DelayExtension is
                // still returned.
                m_logger.ErrorException("", ex);
            }
            return delay;
        }
    }
}
