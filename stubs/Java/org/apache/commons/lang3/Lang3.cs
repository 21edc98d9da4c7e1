// Stand-in for Apache commons-lang3 (org.apache.commons.lang3): the argument checks of Validate and
// the blank/empty tests of StringUtils that 005_de calls.
using java.lang;

namespace org.apache.commons.lang3
{
    public static class Validate
    {
        // Java formats the message with String.format when values are given.
        private static string Message(string message, object[] values) =>
            values == null || values.Length == 0 ? message : String.format(message, values);

        public static object notNull(object value, string message, params object[] values)
        {
            if (value == null || value is CharSequence cs && cs.ToObject() == null)
                throw new NullPointerException(Message(message, values));
            return value;
        }

        public static CharSequence notEmpty(CharSequence chars, string message, params object[] values)
        {
            if (chars.ToObject() == null)
                throw new NullPointerException(Message(message, values));
            if (chars.length() == 0)
                throw new IllegalArgumentException(Message(message, values));
            return chars;
        }

        public static void isTrue(bool expression, string message, params object[] values)
        {
            if (!expression)
                throw new IllegalArgumentException(Message(message, values));
        }
    }

    public static class StringUtils
    {
        public static bool isEmpty(CharSequence cs) => cs.ToObject() == null || cs.length() == 0;

        public static bool isNotEmpty(CharSequence cs) => !isEmpty(cs);

        /// <summary>
        /// Unlike commons-lang3, a string of only no-break spaces (U+00A0) counts as blank here,
        /// since .NET Trim strips them.
        /// </summary>
        public static bool isBlank(CharSequence cs) => isEmpty(cs) || cs.ToString().Trim().Length == 0;

        public static bool isNotBlank(CharSequence cs) => !isBlank(cs);

        /// <summary>
        /// Unlike Java's String.trim, which commons-lang3 uses, .NET Trim keeps U+0001 and similar
        /// controls but strips U+00A0.
        /// </summary>
        public static string trimToEmpty(string str) => str == null ? "" : str.Trim();
    }
}
