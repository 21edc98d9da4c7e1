using System;
using System.IO;
using System.Collections.Generic;
using System.Security;
using org.jivesoftware.smack.packet;


namespace UccAPI
{
    /// <summary>
    /// List element
    /// </summary>
    public class IqCollectionListSetElement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IqCollectionListSetElement()
        {
            First = "";

            Last = "";

            Count = 0;

            IndexAt = 0;
        } // end constructor


        /// <summary>
        /// 
        /// </summary>
        public String First { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public String Last { get; set; }

        /// <summary>
        /// overall number of messages in this conversation
        /// </summary>
        public Int32 Count { get; set; }

        /// <summary>
        /// starting at 
        /// </summary>
        public Int32 IndexAt { get; set; }

        /// <summary>
        /// returns the set tag
        /// </summary>
        /// <returns></returns>
        public String toXml()
        {
            // Always writes all four values, so defaults produce an empty first and last, index 0
            // and count 0.
            String returnValue = String.Empty;

            try
            {
                //create our result
                var sw = new StringWriter();

                sw.WriteLine("<set xmlns='http://jabber.org/protocol/rsm'>");
                // A null First or Last would make Escape fail; the catch then returns an empty
                // string and the set is dropped.
                sw.WriteLine("<first index='{0}'>{1}</first>", IndexAt, SecurityElement.Escape(First));
                sw.WriteLine("<last>{0}</last>", SecurityElement.Escape(Last));
                sw.WriteLine("<count>{0}</count>", Count);
                sw.WriteLine("</set>");

                returnValue = sw.ToString();
            }
            catch (Exception)
            {

            }

            return returnValue;
        } // end method
    } // end class


    /// <summary>
    /// List element
    /// </summary>
    public class IqCollectionListChatElement
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IqCollectionListChatElement(String with, String start)
        {
            With = with;

            Start = start;
        } // end constructor


        /// <summary>
        /// returns the set tag
        /// </summary>
        /// <returns></returns>
        public String toXml()
        {
            String returnValue = String.Empty;

            try
            {
                //create our result
                var sw = new StringWriter();

                // Errors, such as a null With or Start, end in an empty string rather than an
                // exception.
                sw.WriteLine("<chat with='{0}' start='{1}'/>", SecurityElement.Escape(With), SecurityElement.Escape(Start));

                returnValue = sw.ToString();
            }
            catch (Exception)
            {

            }

            return returnValue;
        } // end method


        /// <summary>
        /// 
        /// </summary>
        public String With { get; set; }


        /// <summary>
        /// 
        /// </summary>
        public String Start { get; set; }
    } // end class


    /// <summary>
    /// IqCollectionListPacket
    /// </summary>
    public class IqCollectionListPacket : IQ
    {
        /// <summary>
        /// List of chats
        /// </summary>
        private List<IqCollectionListChatElement> m_chats = new List<IqCollectionListChatElement>();

        /// <summary>
        /// Message Set
        /// </summary>
        private IqCollectionListSetElement m_set = new IqCollectionListSetElement();


        /// <summary>
        /// Constructor
        /// </summary>
        public IqCollectionListPacket()
            : base()
        {

        } // end constructor


        /// <summary>
        /// 
        /// </summary>
        public IqCollectionListSetElement Set
        {
            get
            {
                return m_set;
            }
        } // end property


        /// <summary>
        /// 
        /// </summary>
        public List<IqCollectionListChatElement> Chats
        {
            get
            {
                return m_chats;
            }
        } // end property


        /// <summary>
        /// Returns the XML to be sent
        /// </summary>
        /// <returns></returns>
        public override String getChildElementXML()
        {
            string returnValue = String.Empty;

            try
            {
                //create our result
                var sw = new StringWriter();

                // Chats are written in insertion order, and the set goes after them.
                sw.WriteLine("<list xmlns='urn:xmpp:archive'>");

                // Any element that failed to serialize adds only an empty line.
                foreach (var chat in m_chats)
                {
                    sw.WriteLine(chat.toXml());
                }

                sw.WriteLine(m_set.toXml());

                sw.WriteLine("</list>");

                //return it
                returnValue = sw.ToString();
            }
            catch (Exception)
            {

            }

            return returnValue;
        } // end method
    } // end class
} // end namespace
