/*
 * Holds one archived chat conversation and writes it out as an urn:xmpp:archive chat element.
 * Messages and Set are exposed as get-only live objects that a parser or caller fills in place.
 * getChildElementXML then writes the chat header, one line per message in list order, and the
 * result-set paging block. Any exception while building the text yields an empty string.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Security;
using org.jivesoftware.smack.packet;

namespace UccAPI
{
    /// <summary>
    /// Iq Chat Packet
    /// </summary>
    public class IqChatPacket : IQ
    {
        /// <summary>
        /// 
        /// </summary>
        private List<IqChatMessageElement> m_messages = new List<IqChatMessageElement>();

        /// <summary>
        /// 
        /// </summary>
        private IqCollectionListSetElement m_set = new IqCollectionListSetElement();



        /// <summary>
        /// Constructor
        /// </summary>
        public IqChatPacket()
            : base()
        {   
        } // end constructor


        /// <summary>
        /// 
        /// </summary>
        public String With { get; set; }


        /// <summary>
        /// 
        /// </summary>
        public String Start { get; set; }


        /// <summary>
        /// 
        /// </summary>
        public String Subject { get; set; }


        /// <summary>
        /// 
        /// </summary>
        public String Version { get; set; }
        

        /// <summary>
        /// thread of the chat
        /// </summary>
        public String Thread { get; set; }


        /// <summary>
        /// 
        /// </summary>
        public IqCollectionListSetElement Set
        {
            get
            {
                // The same instance is returned every time, so callers change the paging fields
                // directly and never replace the object.
                return m_set;
            }
        } // end property


        /// <summary>
        /// 
        /// </summary>
        public List<IqChatMessageElement> Messages
        {
            get
            {
                // The live list is returned, not a copy, and its order is the order in which
                // messages are written.
                return m_messages;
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

                // Optional attributes start empty and are only filled when their property has
                // text, so an absent value leaves no attribute at all.
                var subjectString = String.Empty;
                var versionString = String.Empty;
                var threadString = String.Empty;

                if (!String.IsNullOrEmpty(Subject))
                {
                    subjectString = String.Format(" subject='{0}'", SecurityElement.Escape(Subject));
                }

                if (!String.IsNullOrEmpty(Version))
                {
                    versionString = String.Format(" version='{0}'", SecurityElement.Escape(Version));
                }

                if (!String.IsNullOrEmpty(Thread))
                {
                    threadString = String.Format(" thread='{0}'", SecurityElement.Escape(Thread));
                }

                // With and Start are always written, even when empty; placeholders 2 to 4 insert
                // the optional attributes, each of which already carries its leading space.
                sw.WriteLine("<chat xmlns='urn:xmpp:archive' with='{0}' start='{1}'{2}{3}{4}>",
                    SecurityElement.Escape(this.With), SecurityElement.Escape(this.Start), subjectString, versionString, threadString);

                foreach (var message in m_messages)
                {
                    sw.WriteLine(message.toXml());
                }

                // The set block is always written, falling back to the default first, last and
                // count values if nothing filled it.
                sw.WriteLine(m_set.toXml());

                sw.WriteLine("</chat>");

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
