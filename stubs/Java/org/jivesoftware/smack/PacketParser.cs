// Stand-in for Smack 3's packet reader parsing: turns a stanza element into an IQ, Message or
// Presence, handing IQ children and extensions to the registered providers.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using org.jivesoftware.smack.packet;
using org.jivesoftware.smack.provider;

namespace org.jivesoftware.smack
{
    internal static class PacketParser
    {
        private const string StanzaNs = "urn:ietf:params:xml:ns:xmpp-stanzas";

        // A stanza carried inside another (forwarded), parsed without answering it.
        internal static Packet ParseStanza(XElement element) => element.Name.LocalName == "message" ? ParseMessage(element) : element.Name.LocalName == "presence" ? (Packet)ParsePresence(element) : null;

        internal static Packet Parse(XElement element, Connection connection)
        {
            switch (element.Name.LocalName)
            {
                case "iq": return ParseIQ(element, connection);
                case "message": return ParseMessage(element);
                case "presence": return ParsePresence(element);
                default: return null;
            }
        }

        // A pull parser standing on the start tag of the element.
        internal static org.xmlpull.v1.XmlPullParser ParserFor(XElement element)
        {
            var parser = org.xmlpull.v1.XmlPullParserFactory.newInstance().newPullParser();
            parser.setInput(new StringReader(element.ToString(SaveOptions.DisableFormatting)));
            while (parser.next() != org.xmlpull.v1.XmlPullParserConstants.START_TAG) { }
            return parser;
        }

        private static IQ ParseIQ(XElement element, Connection connection)
        {
            IQ.Type type = IQ.Type.fromString((string)element.Attribute("type"));
            IQ iq = null;
            XMPPError error = null;
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "error") { error = ParseError(child); continue; }
                if (iq != null) continue;
                object provider = ProviderManager.getInstance().getIQProvider(child.Name.LocalName, child.Name.NamespaceName);
                // A provider given as a bean class is only instantiated here, and its child
                // elements are left unread; Smack fills such a class from the child elements by
                // introspection.
                if (provider is IQProvider iqProvider) iq = iqProvider.parseIQ(ParserFor(child));
                else if (provider is java.lang.Class iqClass) iq = (IQ)System.Activator.CreateInstance(iqClass.type);
                else if (child.Name == XName.Get("query", "jabber:iq:roster")) iq = new Roster.RosterPacket(child);
            }
            if (iq == null)
            {
                var child = element.Elements().FirstOrDefault(e => e.Name.LocalName != "error");
                // Smack 3 gives an unparsed result or error IQ a null child element XML; here the
                // first non-error child is kept as text, or an empty string when there is none.
                iq = new UnparsedIQ(child?.ToString(SaveOptions.DisableFormatting) ?? "");
                if (type == IQ.Type.GET || type == IQ.Type.SET)
                {
                    // Like Smack: a request nobody parses is answered with feature-not-implemented.
                    var reply = new UnparsedIQ(iq.getChildElementXML());
                    reply.setPacketID((string)element.Attribute("id"));
                    reply.setTo((string)element.Attribute("from"));
                    reply.setType(IQ.Type.ERROR);
                    reply.setError(new XMPPError(XMPPError.Condition.feature_not_implemented));
                    connection.sendPacket(reply);
                    return null;
                }
            }
            iq.setPacketID((string)element.Attribute("id"));
            iq.setTo((string)element.Attribute("to"));
            iq.setFrom((string)element.Attribute("from"));
            iq.setType(type);
            if (error != null) iq.setError(error);
            return iq;
        }

        private static Message ParseMessage(XElement element)
        {
            var message = new Message();
            Common(message, element);
            message.setType(Message.Type.fromString((string)element.Attribute("type") ?? "normal"));
            foreach (var child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    // Only the first body is kept, whatever its xml:lang; Smack records further
                    // bodies by language.
                    case "body": if (message.getBody() == null) message.setBody(child.Value); break;
                    case "subject": if (message.getSubject() == null) message.setSubject(child.Value); break;
                    case "thread": message.setThread(child.Value); break;
                    case "error": message.setError(ParseError(child)); break;
                    default: message.addExtension(ParseExtension(child)); break;
                }
            }
            return message;
        }

        private static Presence ParsePresence(XElement element)
        {
            var presence = new Presence(Presence.Type.fromString((string)element.Attribute("type") ?? "available"));
            Common(presence, element);
            foreach (var child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "status": presence.setStatus(child.Value); break;
                    case "show": presence.setMode(Presence.Mode.fromString(child.Value.Trim())); break;
                    case "priority":
                        if (int.TryParse(child.Value.Trim(), out int priority) && priority >= -128 && priority <= 128) presence.setPriority(priority);
                        break;
                    case "error": presence.setError(ParseError(child)); break;
                    default: presence.addExtension(ParseExtension(child)); break;
                }
            }
            return presence;
        }

        private static void Common(Packet packet, XElement element)
        {
            packet.setPacketID((string)element.Attribute("id"));
            packet.setTo((string)element.Attribute("to"));
            packet.setFrom((string)element.Attribute("from"));
        }

        internal static PacketExtension ParseExtension(XElement child)
        {
            object provider = ProviderManager.getInstance().getExtensionProvider(child.Name.LocalName, child.Name.NamespaceName);
            // Bean-class extension providers are not used here, so such an extension ends as a
            // DefaultPacketExtension; Smack would build the class by introspection.
            if (provider is PacketExtensionProvider extensionProvider) return extensionProvider.parseExtension(ParserFor(child));
            var extension = new DefaultPacketExtension(child.Name.LocalName, child.Name.NamespaceName, child.ToString(SaveOptions.DisableFormatting));
            foreach (var value in child.Elements().Where(e => !e.HasElements)) extension.setValue(value.Name.LocalName, value.Value);
            return extension;
        }

        private static XMPPError ParseError(XElement error)
        {
            int.TryParse((string)error.Attribute("code"), out int code);
            string condition = error.Elements().Where(e => e.Name.NamespaceName == StanzaNs && e.Name.LocalName != "text").Select(e => e.Name.LocalName).FirstOrDefault();
            string text = error.Elements().FirstOrDefault(e => e.Name.LocalName == "text")?.Value;
            return new XMPPError(code, (string)error.Attribute("type"), condition, text);
        }
    }
}
