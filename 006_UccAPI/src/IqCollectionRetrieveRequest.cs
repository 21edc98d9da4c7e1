using org.jivesoftware.smack.packet;
using NLog;
using System;
using System.IO;
using System.Security;

namespace UccAPI
{
    /// <summary>
    /// IqCollectionRetrieveRequest
    /// </summary>
    public class IqCollectionRetrieveRequest : Message
    {
        /// <summary>
        /// Builds a retrieve query for the messages of one collection, named by partner and start
        /// time, paged in sets.
        /// </summary>
        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Maximum Collections Per Stanza Retrieval
        /// </summary>
        private const Int32 m_maxCollectionsPerStanza = 20;

        private readonly String m_with;

        private readonly Int32 m_nextIndex;

        private readonly String m_start;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="with"></param>
        /// <param name="start"></param>
        /// <param name="nextIndex"></param>
        public IqCollectionRetrieveRequest(String with, String start, Int32 nextIndex)
        {
            // A fresh packet id lets the reply be matched to this request.
            setPacketID(Packet.nextID());
            m_with = with;
            m_start = start;
            m_nextIndex = nextIndex;

            // Local creation time of the request.
            Timestamp = DateTime.Now;
        } // end method


        /// <summary>
        /// Colleciton Item
        /// </summary>
        public String With
        {
            get
            {
                return m_with;
            }
        } // end property


        /// <summary>
        /// Colleciton Item
        /// </summary>
        public String Start
        {
            get
            {
                return m_start;
            }
        } // end property


        /// <summary>
        /// returns the time when this iq was created
        /// </summary>
        internal DateTime Timestamp
        {
            get;
            private set;
        }


        /// <summary>
        /// Returns XML representation
        /// </summary>
        /// <returns>XML</returns>
        public override String toXML()
        {
            String returnValue = String.Empty;

            try
            {
                //create our result
                var sw = new StringWriter();

                sw.WriteLine(String.Format("<iq type='get' id='{0}'>", this.getPacketID()));
                // with and start are always written. Start is passed on as given, so it should be
                // the start value the server reported for the collection.
                sw.WriteLine("<retrieve xmlns='urn:xmpp:archive' with='{0}' start='{1}'>", SecurityElement.Escape(m_with), SecurityElement.Escape(m_start));
                // Asks for at most 20 messages per page, fewer than the list query's 30.
                sw.WriteLine(String.Format("<set xmlns='http://jabber.org/protocol/rsm'><max>{0}</max>", m_maxCollectionsPerStanza));

                // Index 0 is treated as the first page and sends no index element.
                if (m_nextIndex != 0)
                {
                    sw.WriteLine(String.Format("<index>{0}</index>", m_nextIndex));
                }

                sw.WriteLine("</set>");
                sw.WriteLine("</retrieve>");
                sw.WriteLine("</iq>");

                //return it
                returnValue = sw.ToString();
            }
            catch(Exception ex)
            {
                // On failure the empty string is returned and the error is only logged.
                m_logger.ErrorException("", ex);
            }

            return returnValue;
        } // end method
    } // end class
} // end namespace
