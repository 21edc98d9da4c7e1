/*
 * XML shapes for the persisted registration cache: a root element wrapping a CachedRegistrations
 * array, with each entry storing a user name, TAPI line name, last-seen time and permanent line id
 * as attributes.
 */
using System;
using System.Xml.Serialization;
using NLog;

namespace UccApiRegistryService
{
    [XmlRoot(ElementName = "RegistrationCache")]
    public class RegistrationCache
    {
        [XmlArray(ElementName = "CachedRegistrations")]
        [XmlArrayItem(ElementName = "CachedRegistration")]
        public CachedRegistration[] Items { get; set; }
    }

    [XmlRoot(ElementName = "CachedRegistration")]
    public class CachedRegistration
    {
        [XmlAttribute(AttributeName = "WindowsUserName")]
        public string WindowsUserName { get; set; }

        [XmlAttribute(AttributeName = "TapiLineName")]
        public string TapiLineName { get; set; }

        [XmlAttribute(AttributeName = "LastSeen")]
        public DateTime LastSeen { get; set; }

        [XmlAttribute(AttributeName = "PermanentLineId")]
        public int PermanentLineId { get; set; }

        /// <summary>
        /// XmlSerializer needs this parameterless form; new entries start as seen now with line id
        /// 0.
        /// </summary>
        public CachedRegistration()
        {
            LastSeen = DateTime.Now;
            PermanentLineId = 0;
        }
    }
}
