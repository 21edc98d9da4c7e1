// Stand-in for DevExpress (DevExpress.XtraEditors.Mask): input masks of text editors.
using System.Text.RegularExpressions;

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom, TimeSpan, DateOnly, TimeOnly }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = string.Empty;
        public bool SaveLiteral { get; set; } = true;
        public bool ShowPlaceHolders { get; set; } = true;

        /// <summary>Whether the text is a complete value for the mask (empty text always is).</summary>
        public bool IsMatch(string text)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(EditMask)) return true;
            switch (MaskType)
            {
                case MaskType.RegEx:
                case MaskType.Regular:
                    return Regex.IsMatch(text, "^(?:" + EditMask + ")$");
                case MaskType.Numeric:
                    decimal number;
                    return decimal.TryParse(text, out number);
                default:
                    return true;
            }
        }
    }
}
