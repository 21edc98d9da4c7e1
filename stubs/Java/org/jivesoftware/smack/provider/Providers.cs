// Stand-in for Smack 3's provider registry (org.jivesoftware.smack.provider): the parsers that turn
// an IQ child element or a stanza extension into a packet object.
using System.Collections.Generic;
using org.jivesoftware.smack.packet;

namespace org.jivesoftware.smack.provider
{
    public interface IQProvider
    {
        IQ parseIQ(org.xmlpull.v1.XmlPullParser parser);
    }

    public interface PacketExtensionProvider
    {
        PacketExtension parseExtension(org.xmlpull.v1.XmlPullParser parser);
    }

    // Keeps the child element of IQs that a packet listener (file transfer) reads itself.
    internal sealed class UnparsedIQProvider : java.lang.Object, IQProvider
    {
        public IQ parseIQ(org.xmlpull.v1.XmlPullParser parser) => new UnparsedIQ(org.jivesoftware.smack.util.PullParserXml.ReadElement(parser));
    }

    public class ProviderManager : java.lang.Object
    {
        private static readonly ProviderManager instance = new ProviderManager();
        private readonly Dictionary<string, object> iqProviders = new Dictionary<string, object>();
        private readonly Dictionary<string, object> extensionProviders = new Dictionary<string, object>();

        // Like Smack's smack.providers file: the parsers of the extensions the stand-in knows.
        private ProviderManager()
        {
            addExtensionProvider("event", "http://jabber.org/protocol/pubsub#event", new org.jivesoftware.smackx.pubsub.EventElement.EventProvider());
            var unparsed = new UnparsedIQProvider();
            addIQProvider("si", "http://jabber.org/protocol/si", unparsed);
            foreach (var name in new[] { "open", "data", "close" }) addIQProvider(name, "http://jabber.org/protocol/ibb", unparsed);
        }

        public static ProviderManager getInstance() => instance;

        private static string Key(string elementName, string @namespace) => elementName + "#" + @namespace;

        // The provider is an IQProvider or an IQ class (java.lang.Class) with a public default constructor.
        public virtual void addIQProvider(string elementName, string @namespace, object provider)
        {
            lock (iqProviders) iqProviders[Key(elementName, @namespace)] = provider;
        }

        public virtual object getIQProvider(string elementName, string @namespace)
        {
            lock (iqProviders) return iqProviders.TryGetValue(Key(elementName, @namespace), out var p) ? p : null;
        }

        public virtual void removeIQProvider(string elementName, string @namespace)
        {
            lock (iqProviders) iqProviders.Remove(Key(elementName, @namespace));
        }

        public virtual void addExtensionProvider(string elementName, string @namespace, object provider)
        {
            lock (extensionProviders) extensionProviders[Key(elementName, @namespace)] = provider;
        }

        public virtual object getExtensionProvider(string elementName, string @namespace)
        {
            lock (extensionProviders) return extensionProviders.TryGetValue(Key(elementName, @namespace), out var p) ? p : null;
        }

        public virtual void removeExtensionProvider(string elementName, string @namespace)
        {
            lock (extensionProviders) extensionProviders.Remove(Key(elementName, @namespace));
        }
    }
}
