/*
 * Describes panel contents for XML serialization. Because of [XmlElement], PanelContentInfos
 * writes its PanelContentInfo entries and its TopMostPanels strings as repeated elements with no
 * wrapping element. Each PanelContentInfo is one element with its values as attributes.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace UcClient
{
    public class PanelContentInfos
    {
        [XmlElement]
        public List<PanelContentInfo> PanelContents { get; set; }

        [XmlElement()]
        public List<string> TopMostPanels { get; set; }
    }

    public class PanelContentInfo
    {
        /// <summary>
        /// XmlSerializer runs this constructor before it applies attributes, so these two true
        /// values act as defaults for missing attributes. UseChromium has no such default and reads
        /// false when it is absent.
        /// </summary>
        public PanelContentInfo()
        {
            SuppressScriptErrors = true;
            AllowNavigation = true;
        }

        [XmlAttribute("PanelId")]
        public string PanelId { get; set; }

        [XmlAttribute("WidgetType")]
        public string WidgetType { get; set; }


        [XmlAttribute("ContentUrl")]
        public string ContentUrl { get; set; }


        [XmlAttribute("ContentGuid")]
        public string ContentGuid { get; set; }

        [XmlAttribute("FavoriteName")]
        public string FavoriteName { get; set; }

        [XmlAttribute("SuppressScriptErrors")]
        public bool SuppressScriptErrors { get; set; }

        [XmlAttribute("AllowNavigation")]
        public bool AllowNavigation { get; set; }

        [XmlAttribute("UseChromium")]
        public bool UseChromium { get; set; }

        [XmlAttribute("GroupId")]
        public string GroupId { get; set; }

        [XmlAttribute("GroupName")]
        public string GroupName { get; set; }
    }
}
