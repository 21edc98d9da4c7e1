/*
 * Read-only dialing data for one country: country code, international and long-distance prefixes,
 * names, language code and emergency numbers, exposed as data-contract properties. The internal
 * constructor fixes every value. It also builds the combined prefix-plus-code string and the
 * localized name once, so each getter only returns a stored field.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace UccAPI
{
    [DataContract(Name = "UccCountryInfo")]
    public class UccCountryInfo
    {
        private string m_countryCode;
        private string m_internationalCallPrefix;
        private string m_longDistanceCallPrefix;
        private string m_countryCodeWithPrefix;
        private string m_countryName;
        private string m_countryNameLocalized;
        private string m_languageCode;
        /// <summary>
        /// Holds the same set instance the constructor was given, without copying it, so changes
        /// made through the caller's reference or through EmergencyNumbers are seen on both sides.
        /// </summary>
        private HashSet<string> m_emergencyNumbers;

        internal UccCountryInfo(string countryCode, string internationalCallPrefix, string longDistanceCallPrefix,
            string countryName, string languageCode, HashSet<string> emergenyNumbers)
        {
            this.m_countryCode = countryCode;
            this.m_internationalCallPrefix = internationalCallPrefix;
            this.m_longDistanceCallPrefix = longDistanceCallPrefix;
            // Plain concatenation with no separator: prefix "00" and code "49" give "0049". C#
            // string concatenation treats a null part as empty, so a null part adds nothing.
            this.m_countryCodeWithPrefix = internationalCallPrefix + countryCode;
            this.m_countryName = countryName;
            // Computed once here from the unlocalized name, so CountryNameLocalized and ToString
            // do not call UccUtils again.
            this.m_countryNameLocalized = UccUtils.GetString(countryName);
            this.m_languageCode = languageCode;
            this.m_emergencyNumbers = emergenyNumbers;
        }

        [DataMember]
        public string CountryCode
        {
            get { return m_countryCode; }
        }

        [DataMember]
        public string InternationalCallPrefix
        {
            get { return m_internationalCallPrefix; }
        }

        [DataMember]
        public string LongDistanceCallPrefix
        {
            get { return m_longDistanceCallPrefix; }
        }

        [DataMember]
        public string CountryCodeWithPrefix
        {
            get { return m_countryCodeWithPrefix; }
        }

        [DataMember]
        public string CountryName
        {
            get { return m_countryName; }
        }

        [DataMember]
        public string CountryNameLocalized
        {
            get { return m_countryNameLocalized; }
        }

        [DataMember]
        public string LanguageCode
        {
            get { return m_languageCode; }
        }

        [DataMember]
        public HashSet<string> EmergencyNumbers
        {
            get { return m_emergencyNumbers; }
        }

        public override string ToString()
        {
            // Any code that formats this object as text, for example through string interpolation,
            // shows the localized name.
            return this.CountryNameLocalized;
        }
    }
}
