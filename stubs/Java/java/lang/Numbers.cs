// Stand-in for java.lang's boxed primitives (Number, Integer, Long, Double, Float, Short, Byte, Boolean, Character, Void).
using System;
using System.Globalization;

namespace java.lang
{
    [Serializable]
    public abstract class Number : Object, java.io.Serializable.__Interface
    {
        public abstract int intValue();
        public abstract long longValue();
        public abstract double doubleValue();
        public virtual float floatValue() => (float)doubleValue();
        public virtual short shortValue() => (short)intValue();
        public virtual byte byteValue() => (byte)intValue();

        internal static Exception ParseError(string s) => new NumberFormatException("For input string: \"" + s + "\"");
    }

    [Serializable]
    public sealed class Integer : Number, Comparable
    {
        public const int MAX_VALUE = int.MaxValue;
        public const int MIN_VALUE = int.MinValue;
        public static readonly Class TYPE = Class.forType(typeof(int));
        private readonly int value;

        public Integer(int value) { this.value = value; }

        public Integer(string s) { value = parseInt(s); }

        private static readonly Integer[] Cache = CreateCache();

        private static Integer[] CreateCache()
        {
            var cache = new Integer[256];
            for (int i = 0; i < cache.Length; i++)
                cache[i] = new Integer(i - 128);
            return cache;
        }

        // Values from -128 to 127 are shared instances, as in Java.
        public static Integer valueOf(int i) => i >= -128 && i <= 127 ? Cache[i + 128] : new Integer(i);

        public static Integer valueOf(string s) => new Integer(parseInt(s));

        public static int parseInt(string s) => parseInt(s, 10);

        public static int parseInt(string s, int radix)
        {
            try
            {
                if (s == null || s.Length == 0 || s.Trim() != s)
                    throw ParseError(s);
                // Convert.ToInt32 takes only radix 2, 8, 10 or 16 and rejects a minus sign outside
                // base 10. So parseInt("-ff", 16) or any radix 36 call gives NumberFormatException
                // here, while Java accepts radix 2 to 36 with a sign.
                return radix == 10 ? int.Parse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture) : Convert.ToInt32(s, radix);
            }
            catch (global::System.Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
            {
                throw ParseError(s);
            }
        }

        // System property as an Integer, or the default when missing or not a number.
        public static Integer getInteger(string name, int defaultValue) => getInteger(name, new Integer(defaultValue));

        /// <summary>
        /// Java reads the property through Integer.decode, which also accepts hex and octal such as
        /// "0x10". Here only decimal text parses.
        /// </summary>
        public static Integer getInteger(string name, Integer defaultValue)
        {
            string text = System.getProperty(name);
            if (text != null && int.TryParse(text.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int v))
                return new Integer(v);
            return defaultValue;
        }

        public static string toString(int i) => i.ToString(CultureInfo.InvariantCulture);

        public static string toHexString(int i) => i.ToString("x");

        public static int compare(int x, int y) => x.CompareTo(y);

        public override int intValue() => value;
        public override long longValue() => value;
        public override double doubleValue() => value;
        public int compareTo(object o) => value.CompareTo(((Integer)o).value);
        public override bool equals(object o) => o is Integer i && i.value == value;
        public override int hashCode() => value;
        public override string toString() => toString(value);
    }

    [Serializable]
    public sealed class Long : Number, Comparable
    {
        public const long MAX_VALUE = long.MaxValue;
        public const long MIN_VALUE = long.MinValue;
        public static readonly Class TYPE = Class.forType(typeof(long));
        private readonly long value;

        public Long(long value) { this.value = value; }

        /// <summary>
        /// Java's Long.valueOf shares instances for -128 to 127, but here every call makes a new
        /// Long.
        /// </summary>
        public static Long valueOf(long l) => new Long(l);

        public static Long valueOf(string s) => new Long(parseLong(s));

        public static long parseLong(string s)
        {
            if (s == null || !long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long v))
                throw ParseError(s);
            return v;
        }

        public static string toString(long l) => l.ToString(CultureInfo.InvariantCulture);

        public override int intValue() => (int)value;
        public override long longValue() => value;
        public override double doubleValue() => value;
        public int compareTo(object o) => value.CompareTo(((Long)o).value);
        public override bool equals(object o) => o is Long l && l.value == value;
        public override int hashCode() => (int)(value ^ (long)((ulong)value >> 32));
        public override string toString() => toString(value);
    }

    [Serializable]
    public sealed class Double : Number, Comparable
    {
        public static readonly Class TYPE = Class.forType(typeof(double));
        private readonly double value;

        public Double(double value) { this.value = value; }

        public Double(string s) { value = parseDouble(s); }

        public static Double valueOf(double d) => new Double(d);

        public static Double valueOf(string s) => new Double(parseDouble(s));

        public static double parseDouble(string s)
        {
            if (s == null)
                throw new NullPointerException();
            string t = s.Trim().TrimEnd('d', 'D', 'f', 'F');
            // Hex floating literals such as "0x1p3" fail here, while Java's parseDouble accepts
            // them.
            if (!double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double v))
                throw ParseError(s);
            return v;
        }

        // Java's Double.toString: "1.0", "0.5", "1.0E10".
        public static string toString(double d)
        {
            if (double.IsNaN(d)) return "NaN";
            if (double.IsPositiveInfinity(d)) return "Infinity";
            if (double.IsNegativeInfinity(d)) return "-Infinity";
            double abs = global::System.Math.Abs(d);
            if (d == 0 || (abs >= 1e-3 && abs < 1e7))
            {
                string s = d.ToString("R", CultureInfo.InvariantCulture);
                return s.Contains(".") || s.Contains("E") ? s : s + ".0";
            }
            string e = d.ToString("0.0################E0", CultureInfo.InvariantCulture);
            return e;
        }

        public static bool isNaN(double d) => double.IsNaN(d);

        /// <summary>
        /// .NET's CompareTo puts NaN below every value and treats -0.0 as equal to 0.0. Java's
        /// compare puts NaN above positive infinity and -0.0 below 0.0. The same holds for
        /// compareTo here and in Float.
        /// </summary>
        public static int compare(double x, double y) => x.CompareTo(y);

        public override int intValue() => (int)value;
        public override long longValue() => (long)value;
        public override double doubleValue() => value;
        public int compareTo(object o) => value.CompareTo(((Double)o).value);
        /// <summary>
        /// .NET's Equals treats 0.0 and -0.0 as equal, where Java's Double.equals does not.
        /// </summary>
        public override bool equals(object o) => o is Double d && d.value.Equals(value);
        public override int hashCode()
        {
            long bits = BitConverter.DoubleToInt64Bits(value);
            return (int)(bits ^ (long)((ulong)bits >> 32));
        }
        public override string toString() => toString(value);
    }

    [Serializable]
    public sealed class Float : Number, Comparable
    {
        public static readonly Class TYPE = Class.forType(typeof(float));
        private readonly float value;

        public Float(float value) { this.value = value; }

        public static Float valueOf(float f) => new Float(f);

        public static float parseFloat(string s) => (float)Double.parseDouble(s);

        public static string toString(float f) => Double.toString(double.Parse(f.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));

        public override int intValue() => (int)value;
        public override long longValue() => (long)value;
        public override double doubleValue() => value;
        public override float floatValue() => value;
        public int compareTo(object o) => value.CompareTo(((Float)o).value);
        public override bool equals(object o) => o is Float f && f.value.Equals(value);
        public override int hashCode() => BitConverter.ToInt32(BitConverter.GetBytes(value), 0);
        public override string toString() => toString(value);
    }

    [Serializable]
    public sealed class Short : Number, Comparable
    {
        public static readonly Class TYPE = Class.forType(typeof(short));
        private readonly short value;

        public Short(short value) { this.value = value; }

        public static Short valueOf(short s) => new Short(s);

        /// <summary>
        /// Out of range text such as "40000" throws OverflowException from the checked cast. Java
        /// throws NumberFormatException instead.
        /// </summary>
        public static short parseShort(string s) => checked((short)Integer.parseInt(s));

        public override int intValue() => value;
        public override long longValue() => value;
        public override double doubleValue() => value;
        public override short shortValue() => value;
        public int compareTo(object o) => value.CompareTo(((Short)o).value);
        public override bool equals(object o) => o is Short s && s.value == value;
        public override int hashCode() => value;
        public override string toString() => value.ToString(CultureInfo.InvariantCulture);
    }

    [Serializable]
    public sealed class Byte : Number, Comparable
    {
        public static readonly Class TYPE = Class.forType(typeof(byte));
        private readonly byte value;

        public Byte(byte value) { this.value = value; }

        public static Byte valueOf(byte b) => new Byte(b);

        public override int intValue() => (sbyte)value;
        public override long longValue() => (sbyte)value;
        public override double doubleValue() => (sbyte)value;
        public override byte byteValue() => value;
        public int compareTo(object o) => ((sbyte)value).CompareTo((sbyte)((Byte)o).value);
        public override bool equals(object o) => o is Byte b && b.value == value;
        public override int hashCode() => (sbyte)value;
        public override string toString() => ((sbyte)value).ToString(CultureInfo.InvariantCulture);
    }

    [Serializable]
    public sealed class Boolean : Object, Comparable, java.io.Serializable.__Interface
    {
        public static readonly Class TYPE = Class.forType(typeof(bool));
        public static readonly Boolean TRUE = new Boolean(true);
        public static readonly Boolean FALSE = new Boolean(false);
        private readonly bool value;

        public Boolean(bool value) { this.value = value; }

        public static Boolean valueOf(bool b) => b ? TRUE : FALSE;

        public static Boolean valueOf(string s) => valueOf(parseBoolean(s));

        public static bool parseBoolean(string s) => s != null && s.Equals("true", StringComparison.OrdinalIgnoreCase);

        public static string toString(bool b) => b ? "true" : "false";

        public bool booleanValue() => value;
        public int compareTo(object o) => value.CompareTo(((Boolean)o).value);
        public override bool equals(object o) => o is Boolean b && b.value == value;
        public override int hashCode() => value ? 1231 : 1237;
        public override string toString() => toString(value);
    }

    [Serializable]
    public sealed class Character : Object, Comparable, java.io.Serializable.__Interface
    {
        public static readonly Class TYPE = Class.forType(typeof(char));
        private readonly char value;

        public Character(char value) { this.value = value; }

        public static Character valueOf(char c) => new Character(c);

        public static bool isDigit(char c) => char.IsDigit(c);

        public static bool isWhitespace(char c) => char.IsWhiteSpace(c);

        public char charValue() => value;
        public int compareTo(object o) => value.CompareTo(((Character)o).value);
        public override bool equals(object o) => o is Character c && c.value == value;
        public override int hashCode() => value;
        public override string toString() => value.ToString();
    }

    public sealed class Void : Object
    {
        public static readonly Class TYPE = Class.forType(typeof(void));

        private Void() { }
    }

    public static class Math
    {
        public static int max(int a, int b) => global::System.Math.Max(a, b);
        public static long max(long a, long b) => global::System.Math.Max(a, b);
        public static double max(double a, double b) => global::System.Math.Max(a, b);
        public static int min(int a, int b) => global::System.Math.Min(a, b);
        public static long min(long a, long b) => global::System.Math.Min(a, b);
        public static double min(double a, double b) => global::System.Math.Min(a, b);
        /// <summary>
        /// Math.Abs throws OverflowException for int.MinValue, and for long.MinValue on the next
        /// line. Java returns MIN_VALUE unchanged.
        /// </summary>
        public static int abs(int a) => global::System.Math.Abs(a);
        public static long abs(long a) => global::System.Math.Abs(a);
        public static double abs(double a) => global::System.Math.Abs(a);
        /// <summary>
        /// Java's round gives 0 for NaN, clamps to the long range and rounds 0.49999999999999994 to
        /// 0. Here the cast does not clamp, and floor(a + 0.5) gives 1 for that value.
        /// </summary>
        public static long round(double a) => (long)global::System.Math.Floor(a + 0.5);
        public static double floor(double a) => global::System.Math.Floor(a);
        public static double ceil(double a) => global::System.Math.Ceiling(a);
        public static double random() => Random.NextDouble();
        private static readonly global::System.Random Random = new global::System.Random();
    }
}
