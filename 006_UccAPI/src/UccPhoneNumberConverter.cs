/*
 * Translates phone numbers between the dial strings the PBX needs and the forms shown to users. It
 * uses a per-instance line configuration (public access prefix, area code, internal number length
 * or ranges, service numbers) and a static table of countries with their international and
 * long-distance prefixes and emergency numbers. The conversion methods first run input through
 * Clean and leave star and hash codes, addresses, names and internal or service numbers unchanged.
 * CleanAndFixDialstring works outward toward the PBX, while ConvertPhoneNumber works inward: it
 * strips the public access prefix and builds the canonical "+CC" form through ToCanonical and
 * ToNationalOrInternational. The prefixes follow LanguageCode, whose setter also fills
 * CountryCode, so it has to be set before converting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NLog;

namespace UccAPI
{
    /// <summary>
    /// Converts phone numbers between the forms the PBX dials and shows (with public access
    /// prefix, national, canonical "+CC...") using the own line configuration: public access
    /// prefix, country, area code, internal number length or ranges and service numbers.
    /// </summary>
    public class UccPhoneNumberConverter
    {
        /// <summary>
        /// Static table shared by every instance and looked up by ISO code in OwnCountry; each
        /// entry holds the country code, international prefix, long-distance prefix (empty for some
        /// entries such as Italy), name, ISO code and emergency numbers.
        /// </summary>
        private static readonly List<UccCountryInfo> s_countryInfos = new List<UccCountryInfo>
        {
            Country("49", "00", "0", "Germany", "DE", "110", "112"),
            Country("43", "00", "0", "Austria", "AT", "112", "122", "133", "144"),
            Country("41", "00", "0", "Switzerland", "CH", "112", "117", "118", "144"),
            Country("31", "00", "0", "Netherlands", "NL", "112"),
            Country("32", "00", "0", "Belgium", "BE", "100", "101", "112"),
            Country("33", "00", "0", "France", "FR", "15", "17", "18", "112"),
            Country("39", "00", "", "Italy", "IT", "112", "113", "115", "118"),
            Country("34", "00", "", "Spain", "ES", "112"),
            Country("44", "00", "0", "UnitedKingdom", "GB", "999", "112"),
            Country("45", "00", "", "Denmark", "DK", "112"),
            Country("48", "00", "", "Poland", "PL", "112", "997", "998", "999"),
            Country("352", "00", "", "Luxembourg", "LU", "112", "113"),
            Country("1", "011", "1", "UnitedStates", "US", "911"),
        };

        /// <summary>
        /// Guarded by locking the list itself; while it is empty, IsInternalNumber falls back to
        /// InternalNumberLength.
        /// </summary>
        private readonly List<UccNumberRangeInternal> m_internalNumberRanges = new List<UccNumberRangeInternal>();
        /// <summary>
        /// Compared against cleaned numbers, so an entry only matches when stored in the same
        /// digits-only form; SetServiceNumbers replaces the whole set.
        /// </summary>
        private HashSet<string> m_serviceNumbers = new HashSet<string>();
        private readonly Logger m_logger;
        private string m_languageCode;

        public UccPhoneNumberConverter(string publicAccessPrefix, string areaCode, string languageCode, int internalNumberLength,
            bool isHeadlessClient = false, string loggerName = null)
        {
            m_logger = string.IsNullOrEmpty(loggerName) ? LogManager.GetCurrentClassLogger() : LogManager.GetLogger(loggerName);
            PublicAccessPrefix = publicAccessPrefix ?? string.Empty;
            AreaCode = areaCode ?? string.Empty;
            InternalNumberLength = internalNumberLength;
            // Assigned last because the setter looks up the country and fills CountryCode; an
            // unknown or null code leaves CountryCode null at this point.
            LanguageCode = languageCode;
        }

        private static UccCountryInfo Country(string code, string internationalPrefix, string longDistancePrefix, string name, string languageCode, params string[] emergencyNumbers)
        {
            return new UccCountryInfo(code, internationalPrefix, longDistancePrefix, name, languageCode, new HashSet<string>(emergencyNumbers));
        }

        /// <summary>
        /// Yields the ISO codes ("DE", "AT", ...), not dialling codes, in table order, as a new
        /// list on each call.
        /// </summary>
        public static List<string> SupportedCountryCodes => s_countryInfos.Select(c => c.LanguageCode).ToList();

        /// <summary>
        /// Returns the shared static list itself, so changes made through it reach every instance.
        /// </summary>
        public List<UccCountryInfo> CountryInfos => s_countryInfos;

        public string PublicAccessPrefix { get; set; }

        public string AreaCode { get; set; }

        public int InternalNumberLength { get; set; }

        /// <summary>The dialling country code without prefix, e.g. "49".</summary>
        public string CountryCode { get; set; }

        /// <summary>Shows own-country numbers in national form when set.</summary>
        public bool HideOwnCountryCode { get; set; }

        /// <summary>The country as ISO code ("DE"); setting it also sets CountryCode.</summary>
        public string LanguageCode
        {
            get { return m_languageCode; }
            set
            {
                m_languageCode = value;
                var info = OwnCountry;
                // With no table match, CountryCode keeps its previous value instead of being
                // cleared.
                if (info != null)
                    CountryCode = info.CountryCode;
            }
        }

        /// <summary>
        /// Case-insensitive, so "de" finds Germany; null when nothing matches, which the two prefix
        /// properties below turn into "00" and "0".
        /// </summary>
        private UccCountryInfo OwnCountry =>
            s_countryInfos.FirstOrDefault(c => string.Equals(c.LanguageCode, m_languageCode, StringComparison.OrdinalIgnoreCase));

        private string InternationalPrefix => OwnCountry?.InternationalCallPrefix ?? "00";

        private string LongDistancePrefix => OwnCountry?.LongDistanceCallPrefix ?? "0";

        public bool HasInternalNumberRanges => m_internalNumberRanges.Count > 0;

        public void ClearInternalNumberRanges()
        {
            lock (m_internalNumberRanges)
                m_internalNumberRanges.Clear();
        }

        public void AddInternalNumberRange(string prefix, string rangeStart, string rangeEnd, bool isFederation = false)
        {
            // Both bounds must parse as int; otherwise the range is logged and dropped.
            if (!int.TryParse(rangeStart, out int start) || !int.TryParse(rangeEnd, out int end))
            {
                m_logger.Warn("Invalid internal number range {0} - {1}", rangeStart, rangeEnd);
                return;
            }
            // The digit count comes from the strings, so leading zeros count: "010" to "099" gives
            // start 10, end 99 and 3 digits, and only three-digit numbers can match.
            int digits = Math.Max(rangeStart.Length, rangeEnd.Length);
            lock (m_internalNumberRanges)
            {
                m_internalNumberRanges.Add(string.IsNullOrEmpty(prefix)
                    ? new UccNumberRangeInternal(start, end, digits, isFederation)
                    : new UccNumberRangeInternal(prefix, start, end, digits, isFederation));
            }
        }

        public void SetServiceNumbers(List<string> serviceNumbers)
        {
            // A null list gives an empty set.
            m_serviceNumbers = new HashSet<string>(serviceNumbers ?? new List<string>());
        }

        /// <summary>
        /// A number of the own PBX: inside one of the internal ranges when the server gave
        /// ranges, else a number of digits no longer than the internal number length.
        /// </summary>
        public bool IsInternalNumber(string phoneNumber)
        {
            var number = Clean(phoneNumber);
            // Clean can leave '+', '*', '#' or letters in the result, and none of these count as
            // internal.
            if (string.IsNullOrEmpty(number) || !number.All(char.IsDigit))
                return false;

            lock (m_internalNumberRanges)
            {
                if (m_internalNumberRanges.Count > 0)
                {
                    // The first matching range wins. Example: prefix "9", range "100" to "199" (3
                    // digits): "9150" strips to "150" and matches, while "91500" fails on length.
                    foreach (var range in m_internalNumberRanges)
                    {
                        var rest = number;
                        if (range.HasPrefix)
                        {
                            if (!number.StartsWith(range.Prefix))
                                continue;
                            rest = number.Substring(range.Prefix.Length);
                        }
                        // TryParse also rejects rests too long for an int, so such numbers don't
                        // match.
                        if (rest.Length == range.DigitsWithoutPrefix && int.TryParse(rest, out int value)
                            && value >= range.RangeStart && value <= range.RangeEnd)
                            return true;
                    }
                    return false;
                }
            }
            // Without ranges and with InternalNumberLength 4, "1234" is internal and "12345" is
            // not.
            return number.Length <= InternalNumberLength;
        }

        /// <summary>
        /// The dial string the PBX needs: formatting removed, "+CC" numbers turned into national
        /// or international form, and the public access prefix put in front of external
        /// numbers typed or taken from outside. Internal, service, emergency and star codes stay.
        /// </summary>
        public string CleanAndFixDialstring(string phoneNumber, UccPhoneNumberSource phoneNumberSource)
        {
            var number = Clean(phoneNumber);
            if (string.IsNullOrEmpty(number) || IsCodeOrAddress(number))
                return number;
            // Caller ids and call list entries from UCI are only cleaned, never prefixed.
            if (phoneNumberSource == UccPhoneNumberSource.IsUciCallerId || phoneNumberSource == UccPhoneNumberSource.IsUciCallList)
                return number;
            if (IsInternalNumber(number) || m_serviceNumbers.Contains(number) || (OwnCountry?.EmergencyNumbers.Contains(number) ?? false))
                return number;

            string external;
            // Example with prefix "0" in Germany: "+49 30 1234" becomes "0301234" and then
            // "00301234"; "+43 1 234" becomes "00431234" and then "000431234".
            if (number.StartsWith("+"))
                external = ToNationalOrInternational(number.Substring(1));
            else if (!string.IsNullOrEmpty(PublicAccessPrefix) && number.StartsWith(PublicAccessPrefix)
                     && IsNationalOrInternational(number.Substring(PublicAccessPrefix.Length)))
                return number;
            else
                external = number;
            // Numbers already carrying the prefix in front of a national or international number
            // were returned above: "00301234" has rest "0301234", which starts with "0". A typed
            // "0301234" has rest "301234", so it is prefixed again to "00301234".
            return PublicAccessPrefix + external;
        }

        /// <summary>
        /// Splits a number as the PBX reports it into the number without public access prefix,
        /// the number without the own country code (national form for the own country) and the
        /// canonical form "+CC AREA NUMBER". Internal numbers stay as they are in all three.
        /// </summary>
        public void ConvertPhoneNumber(string phoneNumber, UccPhoneNumberSource phoneNumberSource,
            out string numberWithoutPublicAccessPrefix, out string numberWithoutOwnCountryCode, out string canonicalNumber)
        {
            var number = Clean(phoneNumber);
            // All three outputs start as the cleaned input, so the early returns still hand back
            // usable values.
            numberWithoutPublicAccessPrefix = number;
            numberWithoutOwnCountryCode = number;
            canonicalNumber = number;
            if (string.IsNullOrEmpty(number) || IsCodeOrAddress(number))
                return;

            // The prefix is stripped only when something follows it and the rest is not itself
            // internal; internal and service numbers without the prefix are returned unchanged.
            if (!number.StartsWith("+") && !string.IsNullOrEmpty(PublicAccessPrefix) && number.StartsWith(PublicAccessPrefix)
                && number.Length > PublicAccessPrefix.Length && !IsInternalNumber(number.Substring(PublicAccessPrefix.Length)))
                number = number.Substring(PublicAccessPrefix.Length);
            else if (IsInternalNumber(number) || m_serviceNumbers.Contains(number))
                return;

            numberWithoutPublicAccessPrefix = number;
            // Example (Germany, prefix "0"): "00301234" becomes "0301234", canonical "+49301234",
            // without own country "0301234"; "0004312345" becomes "004312345", then "+4312345",
            // then "004312345".
            canonicalNumber = ToCanonical(number);
            numberWithoutOwnCountryCode = canonicalNumber.StartsWith("+")
                ? ToNationalOrInternational(canonicalNumber.Substring(1))
                : number;
        }

        public string StripOwnCountryCodeIfConfigured(string phoneNumber, UccPhoneNumberSource phoneNumberSource)
        {
            ConvertPhoneNumber(phoneNumber, phoneNumberSource, out string withoutPrefix, out string withoutCountryCode, out _);
            // HideOwnCountryCode selects the national form for own-country numbers; otherwise only
            // the public access prefix is removed.
            return HideOwnCountryCode ? withoutCountryCode : withoutPrefix;
        }

        private string ToCanonical(string number)
        {
            if (number.StartsWith("+"))
                return number;
            // The international prefix is tested before the long-distance one because "00..." also
            // starts with "0".
            var international = InternationalPrefix;
            if (number.StartsWith(international))
                return "+" + number.Substring(international.Length);
            var longDistance = LongDistancePrefix;
            // Germany: "0049301234" and "0301234" both give "+49301234"; with AreaCode "30", a
            // bare "1234" gives "+49301234" through the last line.
            if (!string.IsNullOrEmpty(longDistance) && number.StartsWith(longDistance))
                return "+" + CountryCode + number.Substring(longDistance.Length);
            // An empty long-distance prefix makes every remaining number national without an area
            // code, e.g. Italy "0612345" gives "+390612345".
            if (string.IsNullOrEmpty(longDistance))
                return "+" + CountryCode + number;
            return "+" + CountryCode + AreaCode + number;
        }

        private string ToNationalOrInternational(string digitsAfterPlus)
        {
            // Own country: "4930123" gives "0" + "30123". Other countries get the international
            // prefix: "4312345" gives "004312345". For an entry with an empty long-distance
            // prefix, the country code is simply dropped.
            if (!string.IsNullOrEmpty(CountryCode) && digitsAfterPlus.StartsWith(CountryCode))
                return LongDistancePrefix + digitsAfterPlus.Substring(CountryCode.Length);
            return InternationalPrefix + digitsAfterPlus;
        }

        /// <summary>A number beginning with the international or the long-distance prefix.</summary>
        private bool IsNationalOrInternational(string number)
        {
            return number.StartsWith(InternationalPrefix) || (!string.IsNullOrEmpty(LongDistancePrefix) && number.StartsWith(LongDistancePrefix));
        }

        /// <summary>Star and hash codes, SIP addresses and names are dialled as they are.</summary>
        private static bool IsCodeOrAddress(string number)
        {
            return number.StartsWith("*") || number.StartsWith("#") || number.Any(c => c == '@' || char.IsLetter(c));
        }

        /// <summary>Removes blanks, brackets, dashes, slashes and dots from a number; "(0)" after a country code is dropped.</summary>
        private static string Clean(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
                return string.Empty;
            var text = phoneNumber.Trim();
            // Addresses containing '@' are only trimmed.
            if (text.Contains("@"))
                return text;
            // This runs before the digit filter, otherwise the zero would survive: "+49 (0)30 123"
            // would give "+49030123" instead of "+4930123".
            if (text.StartsWith("+"))
                text = text.Replace("(0)", string.Empty);
            var builder = new StringBuilder();
            foreach (var c in text)
            {
                // A '+' is kept only as the first kept character; blanks, brackets, dashes,
                // slashes and dots are dropped.
                if (char.IsDigit(c) || c == '*' || c == '#' || (c == '+' && builder.Length == 0))
                    builder.Append(c);
                else if (char.IsLetter(c))
                    return text;
            }
            return builder.ToString();
        }
    }
}
