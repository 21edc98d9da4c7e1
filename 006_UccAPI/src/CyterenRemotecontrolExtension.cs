using System;
using System.Globalization;
using System.Security;
using System.Windows.Forms;

using org.jivesoftware.smack.packet;              // PacketExtension
using org.jivesoftware.smack.provider;             // PacketExtensionProvider
using org.xmlpull.v1;                              // XmlPullParser

namespace UccAPI
{
    /// <summary>
    /// One remote control event (mouse moved, mouse button, mouse wheel, key press or command)
    /// carried in a chat message as
    /// &lt;x-cyteren-remotecontrol xmlns='urn:xmpp:x-cyteren-remotecontrol' type='...' .../&gt;
    /// with the event's values as attributes.
    /// </summary>
    public class CyterenRemotecontrolExtension : PacketExtension
    {
        /// <summary>
        /// toXML writes this name and namespace, and the provider stops at the end tag of this
        /// name, so the three must stay in step.
        /// </summary>
        internal const string ElementName = "x-cyteren-remotecontrol";
        internal const string Namespace = "urn:xmpp:x-cyteren-remotecontrol";

        internal CyterenRemotecontrolEventType EventType { get; set; }
        public int XPos { get; set; }
        public int YPos { get; set; }
        public UccMouseButton ButtonIndex { get; set; }
        public bool ButtonDown { get; set; }
        public int DeltaX { get; set; }
        public int DeltaY { get; set; }
        public bool KeyPressed { get; set; }
        public uint KeyPressWparam { get; set; }
        public uint KeyPressLparam { get; set; }
        /// <summary>
        /// The strings start out empty so that toXML never passes null to SecurityElement.Escape.
        /// </summary>
        public string Character { get; set; } = string.Empty;
        /// <summary>Shift 1, Control 2, Alt 4, as held on the sending side.</summary>
        public uint ModifierFlags { get; set; }
        public string Name { get; set; } = string.Empty;

        public void SetMouseMovedEvent(int xPos, int yPos)
        {
            EventType = CyterenRemotecontrolEventType.MouseMovedEvent;
            XPos = xPos;
            YPos = yPos;
        }

        public void SetMouseButtonEvent(int xPos, int yPos, UccMouseButton buttonIndex, bool buttonDown)
        {
            EventType = CyterenRemotecontrolEventType.MouseButtonEvent;
            XPos = xPos;
            YPos = yPos;
            ButtonIndex = buttonIndex;
            ButtonDown = buttonDown;
        }

        public void SetMouseWheelEvent(int deltaX, int deltaY)
        {
            EventType = CyterenRemotecontrolEventType.MouseWheelEvent;
            DeltaX = deltaX;
            DeltaY = deltaY;
        }

        public void SetKeypressEvent(bool keyPressed, uint wParam, uint lParam, string unicodeChars)
        {
            EventType = CyterenRemotecontrolEventType.KeypressEvent;
            KeyPressed = keyPressed;
            KeyPressWparam = wParam;
            KeyPressLparam = lParam;
            Character = unicodeChars ?? string.Empty;
            // The modifiers are read from the keyboard when this is called, not from wParam;
            // Keys.Shift, Control and Alt are 0x10000, 0x20000 and 0x40000, so shifting by 16
            // gives 1, 2 and 4, and Control+Shift gives 3.
            ModifierFlags = (uint)Control.ModifierKeys >> 16;
        }

        public void SetCommandEvent(string name)
        {
            EventType = CyterenRemotecontrolEventType.CommandEvent;
            Name = name ?? string.Empty;
        }

        public virtual string getElementName()
        {
            return ElementName;
        }

        public virtual string getNamespace()
        {
            return Namespace;
        }

        public virtual string toXML()
        {
            string attributes;
            switch (EventType)
            {
                case CyterenRemotecontrolEventType.MouseMovedEvent:
                    // Each type writes only its own attributes; on the receiving side every value
                    // that is absent keeps its default.
                    attributes = $"x='{XPos}' y='{YPos}'";
                    break;
                case CyterenRemotecontrolEventType.MouseButtonEvent:
                    // The button is written as its number and down as 1 or 0; the provider reads
                    // only "1" as true.
                    attributes = $"x='{XPos}' y='{YPos}' button='{(int)ButtonIndex}' down='{(ButtonDown ? 1 : 0)}'";
                    break;
                case CyterenRemotecontrolEventType.MouseWheelEvent:
                    attributes = $"dx='{DeltaX}' dy='{DeltaY}'";
                    break;
                case CyterenRemotecontrolEventType.KeypressEvent:
                    // SecurityElement.Escape also escapes the apostrophe, so char and name stay
                    // inside their single-quoted attributes; the numbers need no escaping.
                    attributes = $"pressed='{(KeyPressed ? 1 : 0)}' wparam='{KeyPressWparam}' lparam='{KeyPressLparam}' modifiers='{ModifierFlags}' char='{SecurityElement.Escape(Character)}'";
                    break;
                default:
                    // CommandEvent and any other type fall through to name.
                    attributes = $"name='{SecurityElement.Escape(Name)}'";
                    break;
            }
            // The type is written as the enum member's name and read back with Enum.TryParse, so
            // renaming a member breaks the exchange with peers that use the old name.
            return $"<{ElementName} xmlns='{Namespace}' type='{EventType}' {attributes}/>";
        }
    }

    public class CyterenRemotecontrolExtensionProvider : PacketExtensionProvider
    {
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        public PacketExtension parseExtension(XmlPullParser xpp)
        {
            var extension = new CyterenRemotecontrolExtension();
            try
            {
                // Unknown attributes are skipped, and for a repeated attribute the last value
                // wins.
                for (int i = 0; i < xpp.getAttributeCount(); i++)
                {
                    string value = xpp.getAttributeValue(i);
                    switch (xpp.getAttributeName(i))
                    {
                        case "type":
                            // A type that does not parse leaves EventType at its default;
                            // Enum.TryParse also accepts a number, even one that no member has.
                            if (Enum.TryParse(value, out CyterenRemotecontrolEventType eventType))
                                extension.EventType = eventType;
                            break;
                        case "x": extension.XPos = ParseInt(value); break;
                        case "y": extension.YPos = ParseInt(value); break;
                        case "button": extension.ButtonIndex = (UccMouseButton)ParseInt(value); break;
                        case "down": extension.ButtonDown = value == "1"; break;
                        case "dx": extension.DeltaX = ParseInt(value); break;
                        case "dy": extension.DeltaY = ParseInt(value); break;
                        case "pressed": extension.KeyPressed = value == "1"; break;
                        case "wparam": extension.KeyPressWparam = ParseUInt(value); break;
                        case "lparam": extension.KeyPressLparam = ParseUInt(value); break;
                        case "modifiers": extension.ModifierFlags = ParseUInt(value); break;
                        case "char": extension.Character = value ?? string.Empty; break;
                        case "name": extension.Name = value ?? string.Empty; break;
                    }
                }

                // The element is empty; read on to its end tag.
                for (int eventType = xpp.getEventType();
                     eventType != XmlPullParser.__Fields.END_TAG || xpp.getName() != CyterenRemotecontrolExtension.ElementName;
                     eventType = xpp.next())
                {
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and the partly filled extension is still returned, so one
                // bad element does not fail the whole packet.
                m_logger.ErrorException("", ex);
            }
            return extension;
        }

        private static int ParseInt(string value)
        {
            // Parsing uses the invariant culture; text that does not parse or is out of range
            // gives 0, e.g. "abc" gives 0, and so does "-5" for ParseUInt.
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : 0;
        }

        private static uint ParseUInt(string value)
        {
            return uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out uint result) ? result : 0;
        }
    }
}
