/*
 * Internal record for one number range: start and end values, the digit count without prefix, an
 * optional prefix, and a flag that tells federation ranges from local ones. The two constructors
 * differ only in whether a prefix is given. Neither checks its arguments, so a start above the end
 * is stored as given.
 */
namespace UccAPI
{
    internal class UccNumberRangeInternal
    {
        private bool m_isFederation;

        private bool m_hasPrefix;
        private string m_prefix;
        private int m_rangeStart;
        private int m_rangeEnd;
        private int m_digitsWithoutPrefix;

        internal UccNumberRangeInternal(string prefix, int rangeStart, int rangeEnd, int digitsWithoutPrefix, bool isFederation)
        {
            // Set to true whenever this constructor is used, even if the supplied prefix is null
            // or empty.
            this.m_hasPrefix = true;
            this.m_prefix = prefix;
            this.m_rangeStart = rangeStart;
            this.m_rangeEnd = rangeEnd;
            this.m_digitsWithoutPrefix = digitsWithoutPrefix;
            this.m_isFederation = isFederation;
        }

        internal UccNumberRangeInternal(int rangeStart, int rangeEnd, int digitsWithoutPrefix, bool isFederation)
        {
            this.m_hasPrefix = false;
            // Empty rather than null, so Prefix can be used as a string without a null check when
            // HasPrefix is false.
            this.m_prefix = string.Empty;
            this.m_rangeStart = rangeStart;
            this.m_rangeEnd = rangeEnd;
            this.m_digitsWithoutPrefix = digitsWithoutPrefix;
            this.m_isFederation = isFederation;
        }

        internal bool IsFederation
        {
            get { return m_isFederation; }
        }

        internal bool IsLocal
        {
            // Always the opposite of IsFederation, so each range is exactly one of the two kinds.
            get { return !m_isFederation; }
        }

        internal string Prefix
        {
            get { return m_prefix; }
        }

        internal bool HasPrefix
        {
            get { return m_hasPrefix; }
        }

        internal int RangeStart
        {
            get { return m_rangeStart; }
        }

        internal int RangeEnd
        {
            get { return m_rangeEnd; }
        }

        internal int DigitsWithoutPrefix
        {
            get { return m_digitsWithoutPrefix; }
        }
    }
}
