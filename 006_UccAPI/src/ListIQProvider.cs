/*
 * Parses an archive list response into an IqCollectionListPacket, reading pull-parser events until
 * the closing list tag. Each chat start tag becomes one collection entry holding its with and
 * start attributes. The first, last and count tags fill the packet's result-set paging data.
 * Parser errors are logged, and whatever was collected so far is returned.
 */
using System;
using org.xmlpull.v1;
using org.jivesoftware.smack.packet;
using org.jivesoftware.smack.provider;
using NLog;

namespace UccAPI
{
    /// <summary>
    /// ListIQProvider
    /// </summary>
    public class ListIQProvider : IQProvider
    {
        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Parse List
        /// </summary>
        /// <param name="xpp"></param>
        /// <returns></returns>
        public IQ parseIQ(XmlPullParser xpp)
        {
            IqCollectionListPacket collectionList = new IqCollectionListPacket();
            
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
                            case "chat":

                                var with = xpp.getAttributeValue("", "with");
                                var start = xpp.getAttributeValue("", "start");

                                // Entries are added in document order, and a missing attribute is
                                // passed through as whatever the parser returns for it.
                                collectionList.Chats.Add(new IqCollectionListChatElement(with, start));
                                break;
                            case "first":

                                // The index attribute has to be read while the parser is still on
                                // the first start tag, before nextText moves past it.
                                collectionList.Set.IndexAt = parseInt(xpp.getAttributeValue("", "index"));
                                collectionList.Set.First = xpp.nextText();
                                break;
                            case "last":
                                collectionList.Set.Last = xpp.nextText();
                                break;
                            case "count":
                                // Missing or non-numeric count text becomes 0.
                                collectionList.Set.Count = parseInt(xpp.nextText());
                                break;
                        }
                    }
                    else if (eventType == XmlPullParser.__Fields.END_TAG)
                    {
                        // Closing chat, first, last and count tags are ignored; only the closing
                        // list tag stops the loop.
                        if (xpp.getName() == "list")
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

            return collectionList;
        } // end method


        /// <summary>
        /// Helper Method for parsing a string. Returns 0 on error but always returns an actual value.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private Int32 parseInt(String str)
        {
            // Null, empty or unparsable text gives 0; for example, "30" gives 30 and "x" gives 0.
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
