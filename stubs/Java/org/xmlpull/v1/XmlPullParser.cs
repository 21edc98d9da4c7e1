// Stand-in for the XmlPull API (org.xmlpull.v1): a pull parser over System.Xml.XmlReader.
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace org.xmlpull.v1
{
    public interface XmlPullParser
    {
        void setInput(TextReader reader);
        int getEventType();
        int next();
        string nextText();
        string getName();
        string getNamespace();
        string getText();
        int getDepth();
        string getAttributeValue(string @namespace, string name);
        int getAttributeCount();
        string getAttributeName(int index);
        string getAttributeValue(int index);

        // IKVM's holder of the interface's fields.
        public static class __Fields
        {
            public const int START_DOCUMENT = XmlPullParserConstants.START_DOCUMENT;
            public const int END_DOCUMENT = XmlPullParserConstants.END_DOCUMENT;
            public const int START_TAG = XmlPullParserConstants.START_TAG;
            public const int END_TAG = XmlPullParserConstants.END_TAG;
            public const int TEXT = XmlPullParserConstants.TEXT;
        }
    }

    // The event constants of XmlPullParser (Java interface fields).
    public static class XmlPullParserConstants
    {
        public const int START_DOCUMENT = 0;
        public const int END_DOCUMENT = 1;
        public const int START_TAG = 2;
        public const int END_TAG = 3;
        public const int TEXT = 4;
    }

    public class XmlPullParserException : java.lang.Exception
    {
        public XmlPullParserException(string message) : base(message) { }
    }

    public class XmlPullParserFactory
    {
        public static XmlPullParserFactory newInstance() => new XmlPullParserFactory();

        /// <summary>
        /// Parsers always work with namespaces, giving local names and namespace URIs, where
        /// XmlPull's factory by default makes parsers without namespace processing.
        /// </summary>
        public XmlPullParser newPullParser() => new ReaderPullParser();

        // Reports an empty element as START_TAG followed by END_TAG, and text, CDATA and whitespace as TEXT.
        private sealed class ReaderPullParser : XmlPullParser
        {
            private XmlReader reader;
            private int eventType = XmlPullParserConstants.START_DOCUMENT;
            private string name, @namespace, text;
            private bool pendingEnd;
            private int depth;
            private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
            private readonly List<string> attributeNames = new List<string>();

            public void setInput(TextReader input)
            {
                var settings = new XmlReaderSettings
                {
                    ConformanceLevel = ConformanceLevel.Fragment,
                    IgnoreComments = true,
                    IgnoreProcessingInstructions = true,
                    DtdProcessing = DtdProcessing.Prohibit,
                };
                reader = XmlReader.Create(input, settings);
                eventType = XmlPullParserConstants.START_DOCUMENT;
                depth = 0;
                pendingEnd = false;
            }

            public int getEventType() => eventType;

            public int next()
            {
                text = null;
                if (pendingEnd)
                {
                    pendingEnd = false;
                    depth--;
                    return eventType = XmlPullParserConstants.END_TAG;
                }
                // Malformed input throws System.Xml.XmlException out of Read, not the
                // XmlPullParserException that XmlPull's next declares.
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            name = reader.LocalName;
                            @namespace = reader.NamespaceURI;
                            pendingEnd = reader.IsEmptyElement;
                            attributes.Clear();
                            attributeNames.Clear();
                            while (reader.MoveToNextAttribute())
                            {
                                attributes[reader.NamespaceURI + "|" + reader.LocalName] = reader.Value;
                                attributeNames.Add(reader.NamespaceURI + "|" + reader.LocalName);
                            }
                            reader.MoveToElement();
                            depth++;
                            return eventType = XmlPullParserConstants.START_TAG;
                        case XmlNodeType.EndElement:
                            name = reader.LocalName;
                            @namespace = reader.NamespaceURI;
                            depth--;
                            return eventType = XmlPullParserConstants.END_TAG;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                        case XmlNodeType.Whitespace:
                        case XmlNodeType.SignificantWhitespace:
                            text = reader.Value;
                            return eventType = XmlPullParserConstants.TEXT;
                    }
                }
                return eventType = XmlPullParserConstants.END_DOCUMENT;
            }

            // On a start tag: reads the element's text and stops on its end tag.
            public string nextText()
            {
                if (eventType != XmlPullParserConstants.START_TAG)
                    throw new XmlPullParserException("parser must be on START_TAG to read next text");
                var result = new System.Text.StringBuilder();
                while (next() == XmlPullParserConstants.TEXT)
                    result.Append(text);
                if (eventType != XmlPullParserConstants.END_TAG)
                    throw new XmlPullParserException("END_TAG expected after text of element " + name);
                return result.ToString();
            }

            public string getName() => eventType == XmlPullParserConstants.TEXT ? null : name;

            /// <summary>
            /// Gives the last element's namespace on every event, where XmlPull gives null unless
            /// the parser is on a start or end tag.
            /// </summary>
            public string getNamespace() => @namespace;

            public string getText() => text;

            /// <summary>
            /// The depth drops on the end tag itself, where XmlPull lowers it only after that tag:
            /// for &lt;a/&gt;, the start and end tags give depth 1 and 0 here, and 1 and 1 in
            /// XmlPull.
            /// </summary>
            public int getDepth() => depth;

            public int getAttributeCount() => eventType == XmlPullParserConstants.START_TAG ? attributeNames.Count : -1;

            public string getAttributeName(int index) => attributeNames[index].Substring(attributeNames[index].IndexOf('|') + 1);

            public string getAttributeValue(int index) => attributes[attributeNames[index]];

            public string getAttributeValue(string ns, string attributeName)
            {
                if (ns != null)
                    return attributes.TryGetValue(ns + "|" + attributeName, out string v) ? v : null;
                foreach (var pair in attributes)
                    if (pair.Key.EndsWith("|" + attributeName))
                        return pair.Value;
                return null;
            }
        }
    }
}
