/*
 * Builds an archive list query that asks for conversation collections, optionally filtered by
 * partner and time window and paged by result-set management. The constructor fixes all inputs and
 * stamps a fresh packet id and the local creation time. toXML renders a complete iq get stanza. It
 * adds with, start and end only when they carry a value, and index only when paging past the first
 * page. A rendering failure is logged and an empty string is returned.
 */
using org.jivesoftware.smack.packet;
using NLog;
using System;
using System.IO;
using System.Security;

namespace UccAPI
{
    /// <summary>
    /// IQ Collection List Request
    /// </summary>
    public class IqCollectionListRequest : Message
    {
        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Maximum Collections Per Stanza Retrieval
        /// </summary>
        private const Int32 m_maxCollectionsPerStanza = 30;

        /// <summary>
        /// This is the conversation partner filter; null or empty omits the with attribute.
        /// </summary>
        private readonly String m_with;

        /// <summary>
        /// This is the result-set index to request; 0 means the first page and omits the index
        /// element.
        /// </summary>
        private readonly Int32 m_nextIndex;


        /// <summary>
        /// earliest mesage
        /// </summary>
        private DateTime m_startUtc;

        /// <summary>
        /// latest message
        /// </summary>
        private DateTime m_endUtc;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="with"></param>
        /// <param name="startUtc"></param>
        /// <param name="endUtc"></param>
        /// <param name="nextIndex"></param>
        public IqCollectionListRequest(String with,DateTime startUtc, DateTime endUtc, Int32 nextIndex)
        {
            // A new id for each request lets the response be matched to this query.
            setPacketID(Packet.nextID());
            m_with = with;
            m_startUtc = startUtc;
            m_endUtc = endUtc;
            m_nextIndex = nextIndex;

            // This is local time, unlike the start and end values.
            Timestamp = DateTime.Now;
        } // end constructor


        /// <summary>
        /// 
        /// </summary>
        public DateTime StartUtc
        {
            get
            {
                return m_startUtc;
            }
        } // end property


        /// <summary>
        /// returns the time when this iq was created
        /// </summary>
        internal DateTime Timestamp {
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

                var withString = String.Empty;
                var startString = String.Empty;
                var endString   = String.Empty;


                if (!String.IsNullOrEmpty(m_with))
                {
                    withString = String.Format(" with='{0}'", SecurityElement.Escape(this.m_with));
                }

                // DateTime.MinValue and DateTime.MaxValue act as open ends, so leaving out start
                // or end makes the range unbounded on that side.
                if (m_startUtc != DateTime.MinValue)
                {
                    // T and Z are copied literally and the escaped colons keep culture separators
                    // out, but the value itself is not converted, so the Z suffix only describes
                    // it correctly when it is already in UTC.
                    var startUtc = m_startUtc.ToString("yyyy-MM-ddTHH\\:mm\\:ss.fffZ");
                    startString = String.Format(" start='{0}'", startUtc);
                }

                if (m_endUtc != DateTime.MaxValue)
                {
                    var endUtc = m_endUtc.ToString("yyyy-MM-ddTHH\\:mm\\:ss.fffZ");
                    endString = String.Format(" end='{0}'", endUtc);
                }

                sw.WriteLine(String.Format("<iq type='get' id='{0}'>", this.getPacketID()));
                sw.WriteLine("<list xmlns='urn:xmpp:archive'{0}{1}{2} >", withString, startString, endString);
                // At most 30 collections are requested per stanza.
                sw.WriteLine(String.Format("<set xmlns='http://jabber.org/protocol/rsm'><max>{0}</max>", m_maxCollectionsPerStanza));

                if (m_nextIndex != 0)
                {
                    sw.WriteLine(String.Format("<index>{0}</index>", m_nextIndex));
                }

                sw.WriteLine("</set>");
                sw.WriteLine("</list>");
                sw.WriteLine("</iq>");

              

                //return it
                returnValue = sw.ToString();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            return returnValue;
        } // end method
    } // end class
} // end namespace
