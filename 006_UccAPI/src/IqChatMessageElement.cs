using System;
using System.IO;
using System.Security;

namespace UccAPI
{
    /// <summary>
    /// IqChatMessageElement
    /// </summary>
    public class IqChatMessageElement
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="outbound"></param>
        /// <param name="seconds"></param>
        /// <param name="body"></param>
        /// <param name="jid"></param>
        public IqChatMessageElement(Boolean outbound, Int32 seconds, String body, String jid)
        {
            Outbound = outbound;

            Body = body;

            Seconds = seconds;

            Jid = jid;
        } // end constructor


        /// <summary>
        /// 
        /// </summary>
        public Boolean Outbound { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public String Body { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public Int32 Seconds { get; set; }


        /// <summary>
        /// jid is only provided when in a multi-user chat.
        /// </summary>
        public String Jid { get; set; }

        /// <summary>
        /// Returns xml representation
        /// </summary>
        /// <returns></returns>
        public String toXml()
        {
            String returnValue = String.Empty;

            try
            {
                //create our result
                var sw = new StringWriter();

                var jidString = String.Empty;
                // The jid attribute is written only when a jid is set.
                if (!String.IsNullOrEmpty(Jid))
                {
                    jidString = String.Format(" jid='{0}'", SecurityElement.Escape(Jid));
                }

                if (Outbound)
                {
                    // The format arguments are ordered secs, body, jid, so the jid attribute sits
                    // right after secs.
                    sw.WriteLine("<to secs='{0}'{2}><body>{1}</body></to>", Seconds, SecurityElement.Escape(Body), jidString);
                }
                else
                { 
                    sw.WriteLine("<from secs='{0}'{2}><body>{1}</body></from>", Seconds, SecurityElement.Escape(Body), jidString);
                }

                returnValue = sw.ToString();
            }
            catch (Exception)
            {

            }

            return returnValue;
        } // end method
    } // end class
} // end namespace
