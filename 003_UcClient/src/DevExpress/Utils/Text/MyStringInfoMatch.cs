/*
 * Records one text-highlight request: colors, an optional match position in a simple string, the
 * source string, and either matched texts or highlight ranges. Its IsMatchEquals overloads test
 * whether a new request has the same source and colors, plus the same texts or the same range
 * collection.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Data;

namespace DevExpress.Utils.Text {
    public class MyStringInfoMatch {
        public readonly int SimpleStringMatchPosition;
        public readonly Color BackColor;
        public readonly Color ForeColor;
        public string OriginalString;
        public string[] MatchedTexts;
        public ICollection<DisplayTextHighlightRange> MatchedRanges;

        /// <summary>
        /// The default position of -1 is kept when no simple-string match position is supplied.
        /// </summary>
        public MyStringInfoMatch(Color backColor, Color foreColor, int position = -1) {
            SimpleStringMatchPosition = position;
            BackColor = backColor;
            ForeColor = foreColor;
        }
        /// <summary>
        /// Null and empty arrays count as equal; otherwise order matters, so {"a","b"} and
        /// {"b","a"} differ.
        /// </summary>
        bool IsMatchEquals(string[] matches) {
            if(MatchedTexts == matches)
                return true;
            if(matches == null || matches.Length == 0)
                return (MatchedTexts == null) || (MatchedTexts.Length == 0);
            if(MatchedTexts == null || MatchedTexts.Length == 0)
                return false;
            if(MatchedTexts.Length != matches.Length)
                return false;
            for(int i = 0; i < MatchedTexts.Length; i++) {
                if(MatchedTexts[i] != matches[i])
                    return false;
            }
            return true;
        }
        internal bool IsMatchEquals(string[] matches, string source, Color foreColor, Color backColor) {
            return IsMatchEquals(matches) && OriginalString == source && ForeColor == foreColor && BackColor == backColor;
        }
        /// <summary>
        /// Ranges are compared by reference only, so a new collection with the same contents does
        /// not match.
        /// </summary>
        internal bool IsMatchEquals(ICollection<DisplayTextHighlightRange> matches, string source, Color foreColor, Color backColor) {
            return ReferenceEquals(MatchedRanges, matches) && OriginalString == source && ForeColor == foreColor && BackColor == backColor;
        }
    }
}
