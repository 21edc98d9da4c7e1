// Stand-in for java.text (SimpleDateFormat/DateFormat with Java's pattern letters, ParseException) over System.Globalization.
using System;
using System.Globalization;
using System.Text;

namespace java.text
{
    [Serializable]
    public class ParseException : java.lang.Exception
    {
        private readonly int errorOffset;

        public ParseException(string message, int errorOffset) : base(message) { this.errorOffset = errorOffset; }

        public int getErrorOffset() => errorOffset;
    }

    public abstract class Format : java.lang.Object
    {
        public string format(object obj) => FormatObject(obj);

        protected abstract string FormatObject(object obj);
    }

    public abstract class DateFormat : Format
    {
        public abstract string format(java.util.Date date);

        public abstract java.util.Date parse(string source);

        protected override string FormatObject(object obj)
        {
            switch (obj)
            {
                case java.util.Date d: return format(d);
                case java.lang.Number n: return format(new java.util.Date(n.longValue()));
                default: throw new java.lang.IllegalArgumentException("Cannot format given Object as a Date");
            }
        }
    }

    // Java date patterns (y M d H h m s S E a z Z and 'quoted' text) mapped onto .NET custom format strings, in the default time zone.
    public class SimpleDateFormat : DateFormat
    {
        private readonly string pattern;
        private readonly string netPattern;
        private readonly CultureInfo culture;
        private readonly TimeZoneInfo zone = TimeZoneInfo.Local;

        /// <summary>
        /// Uses a fixed pattern. Java's no-argument SimpleDateFormat uses the default locale's
        /// short date and time pattern.
        /// </summary>
        public SimpleDateFormat() : this("yyyy-MM-dd HH:mm") { }

        public SimpleDateFormat(string pattern) : this(pattern, CultureInfo.CurrentCulture) { }

        private SimpleDateFormat(string pattern, CultureInfo culture)
        {
            this.pattern = pattern ?? throw new java.lang.NullPointerException();
            this.culture = culture;
            netPattern = ToNetPattern(pattern);
        }

        private static string ToNetPattern(string java)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < java.Length; i++)
            {
                char c = java[i];
                if (c == '\'')
                {
                    int end = java.IndexOf('\'', i + 1);
                    if (end < 0)
                        throw new java.lang.IllegalArgumentException("Unterminated quote");
                    string literal = end == i + 1 ? "'" : java.Substring(i + 1, end - i - 1);
                    foreach (char l in literal)
                        sb.Append('\\').Append(l);
                    i = end;
                    continue;
                }
                int run = 1;
                while (i + run < java.Length && java[i + run] == c)
                    run++;
                switch (c)
                {
                    case 'y': sb.Append(run == 2 ? "yy" : "yyyy"); break;
                    case 'M': sb.Append(new string('M', global::System.Math.Min(run, 4))); break;
                    case 'd': sb.Append(run >= 2 ? "dd" : "%d"); break;
                    case 'H': sb.Append(run >= 2 ? "HH" : "%H"); break;
                    case 'h': sb.Append(run >= 2 ? "hh" : "%h"); break;
                    case 'm': sb.Append(run >= 2 ? "mm" : "%m"); break;
                    case 's': sb.Append(run >= 2 ? "ss" : "%s"); break;
                    // Becomes fraction digits, which match Java only for a run of three. Java
                    // prints milliseconds as a number, so "S" with 45 ms gives 45 there and 0
                    // here.
                    case 'S': sb.Append(new string('f', global::System.Math.Min(run, 7))); break;
                    case 'E': sb.Append(run >= 4 ? "dddd" : "ddd"); break;
                    case 'a': sb.Append("tt"); break;
                    // All three become an offset such as -08:00. Java prints z as a zone name, Z
                    // without the colon (format removes it) and X in the ISO form chosen by its
                    // run length.
                    case 'z':
                    case 'Z':
                    case 'X': sb.Append("zzz"); break;
                    default:
                        if (char.IsLetter(c))
                            throw new java.lang.IllegalArgumentException("Illegal pattern character '" + c + "'");
                        for (int k = 0; k < run; k++)
                            sb.Append('\\').Append(c);
                        break;
                }
                i += run - 1;
            }
            return sb.ToString();
        }

        public string toPattern() => pattern;

        public override string format(java.util.Date date)
        {
            DateTime utc = DateTimeOffset.FromUnixTimeMilliseconds(date.getTime()).UtcDateTime;
            var local = new DateTimeOffset(TimeZoneInfo.ConvertTimeFromUtc(utc, zone), zone.GetUtcOffset(utc));
            string text = local.ToString(netPattern, culture);
            return pattern.Contains("Z") ? text.Replace(local.ToString("zzz", culture), local.ToString("zzz", culture).Replace(":", "")) : text;
        }

        /// <summary>
        /// The whole trimmed text must match exactly, and a failure always reports offset 0. Java's
        /// lenient parse accepts a leading match and reports the index where parsing failed.
        /// </summary>
        public override java.util.Date parse(string source)
        {
            if (source == null)
                throw new java.lang.NullPointerException();
            string text = source.Trim();
            if (pattern.IndexOfAny(new[] { 'z', 'Z', 'X' }) >= 0 && DateTimeOffset.TryParseExact(text, netPattern, culture, DateTimeStyles.None, out DateTimeOffset withOffset))
                return new java.util.Date(withOffset.ToUnixTimeMilliseconds());
            if (DateTime.TryParseExact(text, netPattern, culture, DateTimeStyles.None, out DateTime parsed))
            {
                DateTime utc = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(parsed, DateTimeKind.Unspecified), zone);
                return new java.util.Date(new DateTimeOffset(utc).ToUnixTimeMilliseconds());
            }
            throw new ParseException("Unparseable date: \"" + source + "\"", 0);
        }
    }
}

