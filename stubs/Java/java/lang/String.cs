// Stand-in for java.lang.String as IKVM remaps it onto global::System.String: the Java methods as static instancehelper_* calls.
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace java.lang
{
    public sealed class String
    {
        private String() { }

        public static bool instancehelper_equals(string s, object other) => other is string o && string.Equals(s, o, StringComparison.Ordinal);

        public static bool instancehelper_equalsIgnoreCase(string s, string other) => other != null && string.Equals(s, other, StringComparison.OrdinalIgnoreCase);

        public static int instancehelper_hashCode(string s)
        {
            int h = 0;
            foreach (char c in s)
                h = unchecked(31 * h + c);
            return h;
        }

        public static byte[] instancehelper_getBytes(string s) => Encoding.UTF8.GetBytes(s);

        public static byte[] instancehelper_getBytes(string s, string charsetName)
        {
            try
            {
                return Encoding.GetEncoding(charsetName).GetBytes(s);
            }
            catch (ArgumentException)
            {
                throw new java.io.UnsupportedEncodingException(charsetName);
            }
        }

        /// <summary>
        /// .NET's $ also matches before a final newline, so "abc\n" matches "abc" here but not in
        /// Java, and the pattern is read with .NET regex syntax.
        /// </summary>
        public static bool instancehelper_matches(string s, string regex) => Regex.IsMatch(s, "^(?:" + regex + ")$");

        /// <summary>
        /// A backslash in the replacement is copied literally here, while Java's replaceAll treats
        /// it as an escape.
        /// </summary>
        public static string instancehelper_replaceAll(string s, string regex, string replacement) =>
            Regex.Replace(s, regex, Regex.Replace(replacement, @"\$(\d)", "$${$1}"));

        public static string instancehelper_replace(string s, CharSequence target, CharSequence replacement) => s.Replace(target.ToString(), replacement.ToString());

        /// <summary>
        /// .NET Trim strips Unicode white space, while Java's trim strips every char up to ' ',
        /// control chars included.
        /// </summary>
        public static string instancehelper_trim(string s) => s.Trim();

        public static int instancehelper_length(string s) => s.Length;

        public static bool instancehelper_isEmpty(string s) => s.Length == 0;

        public static string instancehelper_toLowerCase(string s) => s.ToLowerInvariant();

        public static string instancehelper_toUpperCase(string s) => s.ToUpperInvariant();

        public static bool instancehelper_startsWith(string s, string prefix) => s.StartsWith(prefix, StringComparison.Ordinal);

        public static bool instancehelper_endsWith(string s, string suffix) => s.EndsWith(suffix, StringComparison.Ordinal);

        public static int instancehelper_indexOf(string s, string str) => s.IndexOf(str, StringComparison.Ordinal);

        public static string instancehelper_substring(string s, int begin) => s.Substring(begin);

        public static string instancehelper_substring(string s, int begin, int end) => s.Substring(begin, end - begin);

        public static bool instancehelper_contains(string s, CharSequence cs) => s.Contains(cs.ToString());

        /// <summary>
        /// Unlike Java's split, an empty input gives an empty array rather than one empty string,
        /// and text captured by groups in the pattern is added to the result.
        /// </summary>
        public static string[] instancehelper_split(string s, string regex)
        {
            string[] parts = Regex.Split(s, regex);
            int n = parts.Length;
            while (n > 0 && parts[n - 1].Length == 0)
                n--;
            if (n != parts.Length)
                Array.Resize(ref parts, n);
            return parts;
        }

        public static int instancehelper_compareTo(string s, string other) => string.CompareOrdinal(s, other);

        public static string valueOf(object obj) => JavaText.ToJavaString(obj);

        public static string valueOf(int i) => i.ToString(global::System.Globalization.CultureInfo.InvariantCulture);

        public static string valueOf(long l) => l.ToString(global::System.Globalization.CultureInfo.InvariantCulture);

        public static string valueOf(bool b) => b ? "true" : "false";

        public static string valueOf(char c) => c.ToString();

        public static string valueOf(double d) => Double.toString(d);

        public static string valueOf(char[] data) => new string(data);

        public static string format(string format, params object[] args) => new java.util.Formatter().format(format, args).toString();

        public static string join(CharSequence delimiter, params CharSequence[] elements)
        {
            var parts = new string[elements.Length];
            for (int i = 0; i < elements.Length; i++)
                parts[i] = elements[i].ToString();
            return string.Join(delimiter.ToString(), parts);
        }
    }

    // Ghost interface java.lang.CharSequence (implemented by global::System.String and Java's string builders), as IKVM renders it: a value wrapper.
    public struct CharSequence
    {
        public object __ref;

        public static CharSequence Cast(object obj)
        {
            if (obj != null && !IsInstance(obj))
                throw new ClassCastException(obj.GetType().FullName + " cannot be cast to java.lang.CharSequence");
            CharSequence cs;
            cs.__ref = obj;
            return cs;
        }

        public static bool IsInstance(object obj) => obj is string || obj is __Interface;

        public static implicit operator CharSequence(string s) => Cast(s);

        public object ToObject() => __ref;

        public int length() => ToString().Length;

        public char charAt(int index) => ToString()[index];

        public CharSequence subSequence(int start, int end) => Cast(ToString().Substring(start, end - start));

        public string toString() => __ref == null ? null : ToString();

        public override string ToString() => __ref is string s ? s : __ref is __Interface i ? i.toString() : null;

        public interface __Interface
        {
            int length();
            char charAt(int index);
            string toString();
        }
    }

    public interface Comparable
    {
        int compareTo(object obj);
    }

    public interface Runnable
    {
        void run();
    }

    public interface Iterable
    {
        java.util.Iterator iterator();
    }

    public interface AutoCloseable
    {
        void close();
    }

    public interface Cloneable
    {
    }

    public interface Appendable
    {
    }

    // The annotation java.lang.Deprecated and its attribute form.
    public interface Deprecated : java.lang.annotation.Annotation
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DeprecatedAttribute : ikvm.@internal.AnnotationAttributeBase, Deprecated
    {
        public DeprecatedAttribute() : base(Class.forType(typeof(Deprecated)))
        {
        }

        public DeprecatedAttribute(object[] definition) : this()
        {
            setDefinition(definition);
        }
    }
}
