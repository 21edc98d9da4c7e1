// Stand-in for Smack's forwarded stanzas (org.jivesoftware.smackx.forward, XEP-0297): a message
// wrapped in <forwarded xmlns='urn:xmpp:forward:0'>, as message carbons carry it.
using System.Linq;
using System.Xml.Linq;
using org.jivesoftware.smack.packet;
using org.jivesoftware.smack.provider;

namespace org.jivesoftware.smackx.forward
{
    public class Forwarded : java.lang.Object, PacketExtension
    {
        internal const string Ns = "urn:xmpp:forward:0";
        private readonly string delayXml;
        private readonly Packet forwardedPacket;
        public Forwarded(string delayXml, Packet forwardedPacket) { this.delayXml = delayXml; this.forwardedPacket = forwardedPacket; }
        public virtual string getElementName() => "forwarded";
        public virtual string getNamespace() => Ns;
        public virtual Packet getForwardedPacket() => forwardedPacket;
        public virtual string toXML() => "<forwarded xmlns=\"" + Ns + "\">" + (delayXml ?? "") + forwardedPacket.toXML() + "</forwarded>";
    }
}

namespace org.jivesoftware.smackx.forward.provider
{
    public class ForwardedProvider : java.lang.Object, PacketExtensionProvider
    {
        public virtual PacketExtension parseExtension(org.xmlpull.v1.XmlPullParser parser)
        {
            var forwarded = XElement.Parse(smack.util.PullParserXml.ReadElement(parser));
            var delay = forwarded.Elements().FirstOrDefault(e => e.Name.LocalName == "delay");
            var message = forwarded.Elements().FirstOrDefault(e => e.Name.LocalName == "message");
            // A forwarded element with no message gives a Forwarded holding a null packet in this
            // stub, unlike Smack's provider, which throws.
            return new Forwarded(delay?.ToString(SaveOptions.DisableFormatting), message == null ? null : smack.PacketParser.ParseStanza(message));
        }
    }
}
