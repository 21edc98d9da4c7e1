using UccAPI;

namespace OutlookConnector
{
    /// <summary>
    /// Null-safe string tests used by the view models.
    /// </summary>
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);

        public static bool IsNotNullOrEmpty(this string value) => !string.IsNullOrEmpty(value);

        public static bool IsNullOrWhitespace(this string value) => string.IsNullOrWhiteSpace(value);

        public static bool IsNotNullOrWhitespace(this string value) => !string.IsNullOrWhiteSpace(value);

        /// <summary>A real name, not empty and not a placeholder (see UccUtils.HasName).</summary>
        public static bool HasName(this string value) => UccUtils.HasName(value);
    }
}
