/*
 * Extracts distinct phone numbers from a subject line and a multi-line body using regular
 * expressions. Each line is scanned repeatedly. Cheap pre-filters can reject it; otherwise the
 * earliest valid match among three number patterns is taken, checked again and added if new, and
 * the scan resumes after it. The caller's set and list collect results across calls, and
 * foundCount caps the total at maxCount.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;

namespace OutlookConnector
{
    /// <summary>
    /// e-mail parsing with regular expressions
    /// </summary>
    public static class EmailParser
    {
        #region regular expressions

        /// <summary>
        /// Pre-filters applied to the whole line and again to each candidate. filter1 is anchored
        /// at the start, filter2 may match anywhere, and m_min6Num needs six digits with optional
        /// spaces, dashes, dots or slashes between them.
        /// </summary>
        private static readonly Regex m_filter1 = new Regex(@"^((\+|00)[\d\(\)\p{Pd}‧\.\/\s]+|([\d][\s\p{Pd}‧\.]*){6,})");
        private static readonly Regex m_filter2 = new Regex(@"((\s|[^\d])[\d\(\)\p{Pd}‧\.\/\s]+|([\d][\s\p{Pd}‧\.\/]*){6,})");
        private static readonly Regex m_min6Num = new Regex(@"([\d](\s|[\p{Pd}‧\.\/])*){6,}");

        /// <summary>
        /// Candidate patterns, tried in this order: +49 or 0049 numbers with an optional (0), other
        /// one- or two-digit country codes, and local numbers starting with 0 or (0). Each must end
        /// at the end of the string or at a digit followed by a non-word character.
        /// </summary>
        private static readonly Regex m_germanInternationalNumber = new Regex(@"((\+|00)\s*49)[\s\p{Pd}‧\.]*(\(0\)\s?)?(\(\d+\)|\d{2,})[\d\p{Pd}‧\.\/\s]+($|\d(?=[^\w]))");
        private static readonly Regex m_genericInternationalNumber = new Regex(@"((\+|00)\s*\d{1,2})[\s\p{Pd}‧\.]*(\(\d+\)|\d{2,})[\d\p{Pd}‧\.\/\s]+($|\d(?=[^\w]))");
        private static readonly Regex m_localGermanNumber = new Regex(@"(((\()?0(\s?\d){2,}(\))?)|(\(0\)))\s*[\d\p{Pd}‧\/\s]{5,}($|\d(?=[^\w]))");

        /// <summary>
        /// Matches a prefix ending in whitespace, "(", ":" or ".", which are the only places a
        /// number may start.
        /// </summary>
        private static readonly Regex m_start = new Regex(@"([\s\(:\.])$");

        private static readonly Regex[] m_phoneNumberRegexes = new Regex[] { m_germanInternationalNumber, m_genericInternationalNumber, m_localGermanNumber };
        #endregion regular expressions
        #region methods

        /// <summary>
        /// Get a number of distinctive phone numbers from either e-mail subject line or contact field entry.
        /// </summary>
        /// <param name="subject">E-Mail subject line or contact phone number field (one line only).</param>
        /// <param name="text">E-Mail/Contact body (can be lines of phone numbers)</param>
        /// <param name="maxCount">Limit returned number count to this value</param>
        /// <param name="foundCount">Return number of found phone numbers</param>
        public static void GetPhoneNumbers(string subject, string text, int maxCount, ref int foundCount, HashSet<string> uniqueNumbers, List<string> resultList)
        {
            text = text ?? "";
            subject = subject ?? "";

            GetPhoneNumbersInternal(subject, maxCount, ref foundCount, uniqueNumbers, resultList);

            var lines = text.Split(new[] { "\r", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (var line in lines)
            {
                GetPhoneNumbersInternal(line, maxCount, ref foundCount, uniqueNumbers, resultList);

                if (foundCount >= maxCount)
                    break;
            }
        }

        private static void GetPhoneNumbersInternal(string line, int maxCount, ref int foundCount, HashSet<string> uniqueNumbers, List<string> resultList)
        {
            while (true)
            {
                if (line == null || line.Length <= 7)
                    break;

                if (!m_min6Num.IsMatch(line))
                    break;

                if (!m_filter1.IsMatch(line) && !m_filter2.IsMatch(line))
                    break;

                // Each pattern contributes only its first match. Matches without a valid start
                // before them are dropped, and the lowest index wins, with ties going to the
                // earlier pattern since OrderBy is stable. In "Call +49 30 1234567 today", both
                // international patterns match "+49 30 1234567" at index 5 and the German one is
                // kept. The remaining " today" is then too short to scan.
                var match =
                    m_phoneNumberRegexes
                        .Select(regex => regex.Match(line))
                        .Where(m => m.Success)
                        .Where(m => Lookahead(line.Substring(0, m.Index)))
                        .OrderBy(m => m.Index)
                        .FirstOrDefault();

                if (match == null)
                    break;

                var number = match.Value.Trim();

                if (m_filter1.IsMatch(number) || m_filter2.IsMatch(number))
                {
                    if (m_min6Num.IsMatch(number))
                    {
                        if (!uniqueNumbers.Contains(number))
                        {
                            uniqueNumbers.Add(number);
                            resultList.Add(number);
                            foundCount++;

                            if (foundCount >= maxCount)
                                break;
                        }
                    }
                }

                // Advances past the match even when it was rejected or was a duplicate, so the
                // loop always progresses.
                line = line.Substring(match.Index + match.Length);
            }
        }

        private static bool Lookahead(string text)
        {
            return text.IsNullOrEmpty() || m_start.IsMatch(text);
        }
        #endregion methods
    }
}
