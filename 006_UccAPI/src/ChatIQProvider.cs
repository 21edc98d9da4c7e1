/*
 * Parses an archived chat element from a pull parser into an IqChatPacket, reading events until
 * the closing chat tag. Each from or to start tag sets the direction, offset seconds and jid that
 * the following body elements reuse when they become messages. The first, last and count tags fill
 * the packet's result-set paging data. A parser failure is logged, and the packet parsed so far is
 * still returned.
 */
using System;
using org.xmlpull.v1;
using org.jivesoftware.smack.packet;
using org.jivesoftware.smack.provider;
using NLog;

namespace UccAPI
{
    /// <summary>
    /// ChatIQProvider
    /// </summary>
    public class ChatIQProvider : IQProvider
    {
        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Parse Chat
        /// </summary>
        /// <param name="xpp"></param>
        /// <returns></returns>
        public IQ parseIQ(XmlPullParser xpp)
        {
            IqChatPacket iqChat = new IqChatPacket();

            // These defaults apply to a body that appears before any from or to tag: outbound,
            // zero seconds and an empty jid.
            var outbound = true;
            var secs = 0;
            var jid = String.Empty;

            try
            {
                var endParse = false;

                while (!endParse)
                {
                    int eventType = xpp.next();

                    if (eventType == XmlPullParser.__Fields.START_TAG)
                    {

                        var name = xpp.getName();
                        switch (name)
                        {
                            // A from tag marks the following bodies as inbound; for example, from
                            // secs='5' jid='x' followed by body 'hi' yields a message with
                            // Outbound false, Seconds 5, Body 'hi' and Jid 'x'.
                            case "from":

                                outbound = false;
                                secs = parseInt(xpp.getAttributeValue("", "secs"));
                                jid = xpp.getAttributeValue("", "jid");

                                break;
                            case "to":

                                outbound = true;
                                secs = parseInt(xpp.getAttributeValue("", "secs"));
                                jid = xpp.getAttributeValue("", "jid");

                                break;
                            case "body":

                                var body = xpp.nextText();

                                // Empty or missing text produces no message, and continue goes
                                // straight back to the outer while loop to read the next event.
                                if (String.IsNullOrEmpty(body)) continue;

                                iqChat.Messages.Add(new IqChatMessageElement(outbound, secs, body, jid));

                                break;
                            case "first":

                                // The index attribute is read before nextText, because nextText
                                // moves the parser past the start tag and its attributes.
                                iqChat.Set.IndexAt = parseInt(xpp.getAttributeValue("", "index"));
                                iqChat.Set.First = xpp.nextText();
                                break;
                            case "last":
                                iqChat.Set.Last = xpp.nextText();
                                break;
                            case "count":
                                iqChat.Set.Count = parseInt(xpp.nextText());
                                break;
                        }
                    }
                    else if (eventType == XmlPullParser.__Fields.END_TAG)
                    {
                        // Only the closing chat tag ends the loop; closing tags of from, to, body
                        // and the set elements are passed over.
                        if (xpp.getName() == "chat")
                        {
                            endParse = true;
                            break;
                        }
                    }
                } // end while
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            return iqChat;
        } // end method


        /// <summary>
        /// Helper Method for parsing a string. Returns 0 on error but always returns an actual value.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private Int32 parseInt(String str)
        {
            // Null, empty and non-numeric text all yield 0 (for example, "12" gives 12 and "abc"
            // gives 0), so a missing attribute never aborts the parse.
            if (String.IsNullOrEmpty(str))
            {
                return 0;
            }

            Int32 returnValue;

            if (Int32.TryParse(str, out returnValue))
            {
                return returnValue;
            }

            return 0;
        } // end method
    } // end class
} // end namespace
