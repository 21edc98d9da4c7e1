// Stand-in for Smack 3's packet classes (org.jivesoftware.smack.packet): the XMPP stanzas (iq,
// message, presence), their extensions and errors, each writing its own XML.
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace org.jivesoftware.smack.packet
{
    public abstract class Packet : java.lang.Object
    {
        private static long idCounter;
        private static readonly string idPrefix = System.Guid.NewGuid().ToString("N").Substring(0, 5);
        private string packetID;
        private string to, from;
        private XMPPError error;
        private readonly List<PacketExtension> extensions = new List<PacketExtension>();

        public static string nextID() => idPrefix + "-" + Interlocked.Increment(ref idCounter);

        public virtual string getPacketID() => packetID ?? (packetID = nextID());
        public virtual void setPacketID(string packetID) => this.packetID = packetID;
        public virtual string getTo() => to;
        public virtual void setTo(string to) => this.to = to;
        public virtual string getFrom() => from;
        public virtual void setFrom(string from) => this.from = from;
        public virtual XMPPError getError() => error;
        public virtual void setError(XMPPError error) => this.error = error;

        public virtual void addExtension(PacketExtension extension) { lock (extensions) extensions.Add(extension); }
        public virtual void removeExtension(PacketExtension extension) { lock (extensions) extensions.Remove(extension); }

        public virtual java.util.Collection getExtensions()
        {
            var list = new java.util.ArrayList();
            lock (extensions) foreach (var e in extensions) list.add(e);
            return list;
        }

        public virtual PacketExtension getExtension(string elementName, string @namespace)
        {
            lock (extensions)
                foreach (var e in extensions)
                    if ((elementName == null || elementName == e.getElementName()) && @namespace == e.getNamespace())
                        return e;
            return null;
        }

        public virtual PacketExtension getExtension(string @namespace) => getExtension(null, @namespace);

        public abstract string toXML();

        public override string toString() => toXML();

        // The attributes every stanza carries, and the extensions and error as child elements.
        protected internal string Attributes()
        {
            var sb = new StringBuilder();
            if (packetID != null || !(this is Presence)) sb.Append(" id=\"").Append(Escape(getPacketID())).Append('"');
            if (to != null) sb.Append(" to=\"").Append(Escape(to)).Append('"');
            if (from != null) sb.Append(" from=\"").Append(Escape(from)).Append('"');
            return sb.ToString();
        }

        protected internal string ExtensionsXML()
        {
            var sb = new StringBuilder();
            lock (extensions) foreach (var e in extensions) sb.Append(e.toXML());
            if (error != null) sb.Append(error.toXML());
            return sb.ToString();
        }

        public static string Escape(string text) => System.Security.SecurityElement.Escape(text ?? "");
    }

    public abstract class IQ : Packet
    {
        private Type type = Type.GET;

        public virtual Type getType() => type;
        public virtual void setType(Type type) => this.type = type ?? Type.GET;

        // The child element (query) of the IQ, or null/empty for none.
        public abstract string getChildElementXML();

        public override string toXML()
        {
            // Extensions are written here after the child element, ahead of the error. Smack's
            // IQ.toXML writes only the child element and the error, so there a subclass has to put
            // any extensions into its child element itself.
            return "<iq" + Attributes() + " type=\"" + type + "\">" + getChildElementXML() + ExtensionsXML() + "</iq>";
        }

        public sealed class Type : java.lang.Object
        {
            public static readonly Type GET = new Type("get");
            public static readonly Type SET = new Type("set");
            public static readonly Type RESULT = new Type("result");
            public static readonly Type ERROR = new Type("error");
            private readonly string value;
            private Type(string value) { this.value = value; }
            public static Type fromString(string type)
            {
                switch (type?.ToLowerInvariant())
                {
                    case "get": return GET;
                    case "set": return SET;
                    case "result": return RESULT;
                    case "error": return ERROR;
                    default: return null;
                }
            }
            public override string toString() => value;
        }
    }

    // An IQ received with a child element no provider parses, or with none.
    public class UnparsedIQ : IQ
    {
        private readonly string childElementXML;
        public UnparsedIQ(string childElementXML) { this.childElementXML = childElementXML; }
        public override string getChildElementXML() => childElementXML;
    }

    public class Message : Packet
    {
        private Type type = Type.normal;
        private string body, subject, thread;

        public Message() { }
        public Message(string to) { setTo(to); }
        public Message(string to, Type type) { setTo(to); setType(type); }

        public virtual Type getType() => type;
        public virtual void setType(Type type) => this.type = type ?? Type.normal;
        public virtual string getBody() => body;
        public virtual void setBody(string body) => this.body = body;
        public virtual string getSubject() => subject;
        public virtual void setSubject(string subject) => this.subject = subject;
        public virtual string getThread() => thread;
        public virtual void setThread(string thread) => this.thread = thread;

        public override string toXML()
        {
            var sb = new StringBuilder("<message").Append(Attributes());
            if (type != Type.normal) sb.Append(" type=\"").Append(type).Append('"');
            sb.Append('>');
            if (subject != null) sb.Append("<subject>").Append(Escape(subject)).Append("</subject>");
            if (body != null) sb.Append("<body>").Append(Escape(body)).Append("</body>");
            if (thread != null) sb.Append("<thread>").Append(Escape(thread)).Append("</thread>");
            return sb.Append(ExtensionsXML()).Append("</message>").ToString();
        }

        public sealed class Type : java.lang.Object
        {
            public static readonly Type normal = new Type("normal");
            public static readonly Type chat = new Type("chat");
            public static readonly Type groupchat = new Type("groupchat");
            public static readonly Type headline = new Type("headline");
            public static readonly Type error = new Type("error");
            private readonly string value;
            private Type(string value) { this.value = value; }
            public static Type fromString(string name)
            {
                foreach (var t in new[] { normal, chat, groupchat, headline, error })
                    if (t.value == name) return t;
                return normal;
            }
            public override string toString() => value;
        }
    }

    public class Presence : Packet
    {
        private Type type;
        private Mode mode;
        private string status;
        private int priority = int.MinValue;

        public Presence(Type type) { setType(type); }
        public Presence(Type type, string status, int priority, Mode mode) { setType(type); this.status = status; setPriority(priority); this.mode = mode; }

        public virtual Type getType() => type;
        public virtual void setType(Type type) => this.type = type ?? throw new java.lang.NullPointerException("Type cannot be null");
        public virtual Mode getMode() => mode;
        public virtual void setMode(Mode mode) => this.mode = mode;
        public virtual string getStatus() => status;
        public virtual void setStatus(string status) => this.status = status;
        public virtual int getPriority() => priority;
        public virtual void setPriority(int priority)
        {
            if (priority < -128 || priority > 128) throw new java.lang.IllegalArgumentException("Priority value " + priority + " is not valid. Valid range is -128 through 128.");
            this.priority = priority;
        }
        public virtual bool isAvailable() => type == Type.available;
        public virtual bool isAway() => type == Type.available && (mode == Mode.away || mode == Mode.xa || mode == Mode.dnd);

        public override string toXML()
        {
            var sb = new StringBuilder("<presence").Append(Attributes());
            if (type != Type.available) sb.Append(" type=\"").Append(type).Append('"');
            sb.Append('>');
            if (status != null) sb.Append("<status>").Append(Escape(status)).Append("</status>");
            if (priority != int.MinValue) sb.Append("<priority>").Append(priority).Append("</priority>");
            if (mode != null && mode != Mode.available) sb.Append("<show>").Append(mode).Append("</show>");
            return sb.Append(ExtensionsXML()).Append("</presence>").ToString();
        }

        public sealed class Type : java.lang.Object
        {
            public static readonly Type available = new Type("available");
            public static readonly Type unavailable = new Type("unavailable");
            public static readonly Type subscribe = new Type("subscribe");
            public static readonly Type subscribed = new Type("subscribed");
            public static readonly Type unsubscribe = new Type("unsubscribe");
            public static readonly Type unsubscribed = new Type("unsubscribed");
            public static readonly Type error = new Type("error");
            private readonly string value;
            private Type(string value) { this.value = value; }
            public static Type fromString(string name)
            {
                foreach (var t in new[] { available, unavailable, subscribe, subscribed, unsubscribe, unsubscribed, error })
                    if (t.value == name) return t;
                return available;
            }
            public override string toString() => value;
        }

        public sealed class Mode : java.lang.Object
        {
            public static readonly Mode chat = new Mode("chat");
            public static readonly Mode available = new Mode("available");
            public static readonly Mode away = new Mode("away");
            public static readonly Mode xa = new Mode("xa");
            public static readonly Mode dnd = new Mode("dnd");
            private readonly string value;
            private Mode(string value) { this.value = value; }
            public static Mode fromString(string name)
            {
                foreach (var m in new[] { chat, available, away, xa, dnd })
                    if (m.value == name) return m;
                return available;
            }
            public override string toString() => value;
        }
    }

    public interface PacketExtension
    {
        string getElementName();
        string getNamespace();
        string toXML();
    }

    // An extension no provider parses: kept as the element's XML and its child texts.
    public class DefaultPacketExtension : java.lang.Object, PacketExtension
    {
        private readonly string elementName, @namespace, xml;
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public DefaultPacketExtension(string elementName, string @namespace) : this(elementName, @namespace, null) { }
        /// <summary>
        /// Smack's DefaultPacketExtension has only the two-argument constructor. Here a non-null
        /// xml makes toXML return that text exactly as given, and any values set with setValue are
        /// left out.
        /// </summary>
        public DefaultPacketExtension(string elementName, string @namespace, string xml) { this.elementName = elementName; this.@namespace = @namespace; this.xml = xml; }
        public virtual string getElementName() => elementName;
        public virtual string getNamespace() => @namespace;
        public virtual string getValue(string name) => values.TryGetValue(name, out var v) ? v : null;
        public virtual void setValue(string name, string value) => values[name] = value;
        public virtual string toXML()
        {
            if (xml != null) return xml;
            var sb = new StringBuilder("<").Append(elementName).Append(" xmlns=\"").Append(Packet.Escape(@namespace)).Append("\">");
            foreach (var pair in values) sb.Append('<').Append(pair.Key).Append('>').Append(Packet.Escape(pair.Value)).Append("</").Append(pair.Key).Append('>');
            return sb.Append("</").Append(elementName).Append('>').ToString();
        }
    }

    public class XMPPError : java.lang.Object
    {
        private readonly int code;
        private readonly string type, condition, message;
        public XMPPError(int code, string type, string condition, string message) { this.code = code; this.type = type; this.condition = condition; this.message = message; }
        public XMPPError(Condition condition) : this(condition.code, condition.type, condition.toString(), null) { }
        public virtual int getCode() => code;
        public virtual string getType() => type;
        public virtual string getCondition() => condition;
        public virtual string getMessage() => message;
        public virtual string toXML()
        {
            var sb = new StringBuilder("<error");
            if (code > 0) sb.Append(" code=\"").Append(code).Append('"');
            if (type != null) sb.Append(" type=\"").Append(type).Append('"');
            sb.Append('>');
            if (condition != null) sb.Append('<').Append(condition).Append(" xmlns=\"urn:ietf:params:xml:ns:xmpp-stanzas\"/>");
            if (message != null) sb.Append("<text xml:lang=\"en\" xmlns=\"urn:ietf:params:xml:ns:xmpp-stanzas\">").Append(Packet.Escape(message)).Append("</text>");
            return sb.Append("</error>").ToString();
        }
        public override string toString() => (condition ?? "") + (code > 0 ? "(" + code + ")" : "") + (message != null ? " " + message : "");

        /// <summary>
        /// This stub defines only three conditions. Smack's XMPPError.Condition also names others,
        /// such as forbidden, item-not-found and bad-request.
        /// </summary>
        public sealed class Condition : java.lang.Object
        {
            public static readonly Condition feature_not_implemented = new Condition("feature-not-implemented", 501, "cancel");
            public static readonly Condition service_unavailable = new Condition("service-unavailable", 503, "cancel");
            public static readonly Condition not_authorized = new Condition("not-authorized", 401, "auth");
            internal readonly string value, type;
            internal readonly int code;
            private Condition(string value, int code, string type) { this.value = value; this.code = code; this.type = type; }
            public override string toString() => value;
        }
    }

    public class StreamError : java.lang.Object
    {
        private readonly string code, text;
        public StreamError(string code, string text) { this.code = code; this.text = text; }
        public virtual string getCode() => code;
        public virtual string getText() => text;
        public override string toString() => "stream:error (" + code + ")" + (text != null ? " text: " + text : "");
    }
}
