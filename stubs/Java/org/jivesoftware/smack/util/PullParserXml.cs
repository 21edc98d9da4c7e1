// Helper of the Smack stand-in: turns the element a pull parser stands on back into XML text.
using System.Xml.Linq;
using org.xmlpull.v1;

namespace org.jivesoftware.smack.util
{
    public static class PullParserXml
    {
        // The attributes stanzas and their extensions carry; the pull parser names no others.
        private static readonly string[] KnownAttributes = { "from", "to", "id", "type", "stamp", "code", "jid", "name", "var", "node", "by", "xml:lang", "label", "stanza-id", "sid", "seq", "block-size", "stanza", "profile", "size", "mime-type", "nick", "role", "affiliation" };

        // Reads from the start tag the parser stands on up to its end tag.
        public static string ReadElement(XmlPullParser parser) => Read(parser).ToString(SaveOptions.DisableFormatting);

        private static XElement Read(XmlPullParser parser)
        {
            var element = new XElement(XName.Get(parser.getName(), parser.getNamespace() ?? ""));
            foreach (var name in KnownAttributes)
            {
                string value = parser.getAttributeValue(null, name);
                if (value != null) element.SetAttributeValue(name == "xml:lang" ? XNamespace.Xml + "lang" : (XName)name, value);
            }
            while (true)
            {
                int type = parser.next();
                if (type == XmlPullParserConstants.START_TAG) element.Add(Read(parser));
                else if (type == XmlPullParserConstants.TEXT) element.Add(new XText(parser.getText() ?? ""));
                else if (type == XmlPullParserConstants.END_TAG || type == XmlPullParserConstants.END_DOCUMENT) return element;
            }
        }
    }
}
