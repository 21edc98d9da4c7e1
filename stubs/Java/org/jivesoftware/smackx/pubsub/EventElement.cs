// Stand-in for Smack's pubsub event extension (org.jivesoftware.smackx.pubsub, XEP-0060): the
// <event xmlns='http://jabber.org/protocol/pubsub#event'> element of a notification message.
using org.jivesoftware.smack.packet;
using org.jivesoftware.smack.provider;

namespace org.jivesoftware.smackx.pubsub
{
    public class EventElement : java.lang.Object, PacketExtension
    {
        internal const string Ns = "http://jabber.org/protocol/pubsub#event";
        private readonly string xml;
        internal EventElement(string xml) { this.xml = xml; }
        public virtual string getElementName() => "event";
        public virtual string getNamespace() => Ns;
        /// <summary>
        /// Returns the text kept from parsing, where Smack rebuilds the element from its parsed
        /// children.
        /// </summary>
        public virtual string toXML() => xml;

        internal sealed class EventProvider : java.lang.Object, PacketExtensionProvider
        {
            public PacketExtension parseExtension(org.xmlpull.v1.XmlPullParser parser) => new EventElement(smack.util.PullParserXml.ReadElement(parser));
        }
    }
}
