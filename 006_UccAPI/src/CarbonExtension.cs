using System;
using System.IO;

using org.jivesoftware.smack.packet;          // PacketExtension
using org.jivesoftware.smack;                 // PacketListener
using org.jivesoftware.smack.util;
using org.jivesoftware.smackx.forward;        // Forwarded

namespace UccAPI
{
    /// <summary>
    /// Custom xep0280 sent/received message carbon stanza
    /// </summary>
    class CarbonExtension : PacketExtension
    {
        /// <summary>
        /// Direction in
        /// </summary>
        public enum Direction { Received, Sent }

        /// <summary>
        /// The class logger is used only by toXML when building the string fails.
        /// </summary>
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        private Direction m_direction;                  // Sent/Received
        private Forwarded m_forwarded;                  // Forwarded Message
        /// <summary>
        /// This is the carbons namespace; From and the provider match both "sent" and "received"
        /// elements under it.
        /// </summary>
        public const string Namespace = "urn:xmpp:carbons:2";

        public CarbonExtension(Direction direction, Forwarded forwarded)
        {
            this.m_direction = direction;
            this.m_forwarded = forwarded;
        }

        /// <summary>
        /// Returns direction
        /// </summary>
        public Direction GetDirection()
        {
            return m_direction;
        }

        /// <summary>
        /// Returns forward
        /// </summary>
        public Forwarded GetForwarded()
        {
            return this.m_forwarded;
        }

        #region override methods
        /// <summary>
        /// Returns element name
        /// </summary>
        public virtual string getElementName()
        {
            // The element name depends on the direction, so the same class serializes and looks up
            // both carbon kinds.
            return (m_direction == Direction.Sent ? "sent" : "received");
        }

        /// <summary>
        /// Namespace for carbons
        /// </summary>
        public virtual string getNamespace()
        {
            return Namespace;
        }

        /// <summary>
        /// Returns xml of carbon extension as string
        /// </summary>
        public virtual string toXML()
        {
            // On any exception this returns an empty string rather than throwing, so callers must
            // be ready for empty XML.
            string Result = System.String.Empty;
            try
            {
                StringWriter stringWriter = new StringWriter();
                // The forwarded stanza's XML is put in as-is between the opening and closing tags;
                // m_forwarded must be non-null or this throws and the empty string comes back.
                stringWriter.Write("<" + getElementName() + " xmlns='" + getNamespace() + "'>" +
                               m_forwarded.toXML() + "</" + getElementName() + ">");
                Result = stringWriter.ToString();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            return Result;
        }
        #endregion

        /// <summary>
        /// Get CarbonExtension from message. If such an extension is not present, null is returned.
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static CarbonExtension GetFrom(Message msg)
        {
            return From(msg);
        }

        /// <summary>
        /// Get carbon extension from message
        /// </summary>
        /// <param name="msg">Sent/Received Message</param>
        /// <returns>CarbonExtension otherwise null</returns>
        public static CarbonExtension From(Message msg)
        {
            // "received" is tried first, then "sent"; null comes back when neither is present or
            // the found extension is not a CarbonExtension.
            return msg.getExtension("received", Namespace) as CarbonExtension ??
                   msg.getExtension("sent", Namespace) as CarbonExtension;
        }
    }

    /// <summary>
    /// Indicates to the server that the message was consumed by a currently online client and to the current client
    /// that it should not consume the current message but let the other client consume it.
    /// </summary>
    class Private : PacketExtension
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// This shares the carbons namespace and is written as an empty "private" element.
        /// </summary>
        public const string Namespace = "urn:xmpp:carbons:2";

        #region override methods
        /// <summary>
        /// Returns element name
        /// </summary>
        public virtual string getElementName()
        {
            return "private";
        }

        /// <summary>
        /// Namespace
        /// </summary>
        public virtual string getNamespace()
        {
            return Namespace;
        }

        /// <summary>
        /// Returns xml of extension as string
        /// </summary>
        public virtual string toXML()
        {
            return "<" + this.getElementName() + " xmlns='" + this.getNamespace() + "'/>";
        }
        #endregion
    }

    /// <summary>
    /// This hint recommends to the contact's entity that it should NOT forward the stanza it receives to other entities. In particular, this ensures that the stanza is not copied to the other resources of the sender, which is requried by Message Carbons
    /// </summary>
    class NoCopy : PacketExtension
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// This hint lives in the hints namespace and is written as an empty "no-copy" element.
        /// </summary>
        public const string Namespace = "urn:xmpp:hints";

        #region override methods
        /// <summary>
        /// Returns element name
        /// </summary>
        public virtual string getElementName()
        {
            return "no-copy";
        }

        /// <summary>
        /// Namespace
        /// </summary>
        public virtual string getNamespace()
        {
            return Namespace;
        }

        /// <summary>
        /// Returns xml of extension as string
        /// </summary>
        public virtual string toXML()
        {
            return "<" + this.getElementName() + " xmlns='" + this.getNamespace() + "'/>";
        }
        #endregion
    }

    /// <summary>
    /// Provider for Custom xep0280 sent/received message carbon stanza
    /// </summary>
    class CarbonExtensionProvider : org.jivesoftware.smack.provider.PacketExtensionProvider
    {
        /// <summary>
        /// One static ForwardedProvider is shared by every instance and used to parse the nested
        /// forwarded element.
        /// </summary>
        static private org.jivesoftware.smackx.forward.provider.ForwardedProvider m_forwardedProvider = new org.jivesoftware.smackx.forward.provider.ForwardedProvider();

        /// <summary>
        /// Parse xml as PacketExtension
        /// </summary>
        /// <param name="xpp"></param>
        /// <returns></returns>
        public PacketExtension parseExtension(org.xmlpull.v1.XmlPullParser xpp)
        {
            string Name = xpp.getName();
            CarbonExtension.Direction direction;
            Forwarded forwarded = null;
            // The parser must be positioned on the start tag; any name other than sent or received
            // throws before anything is read.
            switch (Name)
            {
            case "received":
                direction = CarbonExtension.Direction.Received;
                break;
            case "sent":
                direction = CarbonExtension.Direction.Sent;
                break;
            default:
                throw new java.lang.Exception("invalid element name, expected 'sent' or 'received'");
            }

            bool bFound = false;
            // The loop reads until the matching end tag; if the stream ends first, next() keeps
            // reporting end-of-document and the loop never exits.
            while (!bFound)
            {
                int eventType = xpp.next();
                if ((eventType == org.xmlpull.v1.XmlPullParser.__Fields.START_TAG) && (xpp.getName() == "forwarded"))
                {
                    // When more than one forwarded child appears, the last one wins.
                    forwarded = m_forwardedProvider.parseExtension(xpp) as Forwarded;
                }
                else if ((eventType == org.xmlpull.v1.XmlPullParser.__Fields.END_TAG) && (Name == xpp.getName()))
                {
                    bFound = true;
                }
            }

            // A carbon without a forwarded child is rejected, so a CarbonExtension built here
            // always holds a forwarded stanza.
            if (forwarded == null)
                throw new java.lang.Exception("sent/received must contain exactly one <forwarded> tag");

            return new CarbonExtension(direction, forwarded);
        }
    }
}
