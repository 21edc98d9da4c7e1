// Stand-in for java.lang.StringBuilder over System.Text.StringBuilder.
using System;

namespace java.lang
{
    [Serializable]
    public class StringBuilder : Object, CharSequence.__Interface, Appendable
    {
        private readonly global::System.Text.StringBuilder sb;

        public StringBuilder() { sb = new global::System.Text.StringBuilder(); }

        public StringBuilder(int capacity) { sb = new global::System.Text.StringBuilder(capacity); }

        public StringBuilder(string str) { sb = new global::System.Text.StringBuilder(str); }

        public StringBuilder(CharSequence seq) { sb = new global::System.Text.StringBuilder(seq.ToString()); }

        public StringBuilder append(string str) { sb.Append(str ?? "null"); return this; }

        public StringBuilder append(object obj) { sb.Append(JavaText.ToJavaString(obj)); return this; }

        public StringBuilder append(CharSequence seq) { sb.Append(seq.__ref == null ? "null" : seq.ToString()); return this; }

        public StringBuilder append(char c) { sb.Append(c); return this; }

        /// <summary>
        /// A null array appends nothing here, while Java throws NullPointerException.
        /// </summary>
        public StringBuilder append(char[] chars) { sb.Append(chars); return this; }

        public StringBuilder append(bool b) { sb.Append(b ? "true" : "false"); return this; }

        public StringBuilder append(int i) { sb.Append(i); return this; }

        public StringBuilder append(long l) { sb.Append(l); return this; }

        public StringBuilder append(float f) { sb.Append(Float.toString(f)); return this; }

        public StringBuilder append(double d) { sb.Append(Double.toString(d)); return this; }

        public StringBuilder insert(int offset, string str) { sb.Insert(offset, str ?? "null"); return this; }

        public StringBuilder deleteCharAt(int index) { sb.Remove(index, 1); return this; }

        public StringBuilder delete(int start, int end) { sb.Remove(start, global::System.Math.Min(end, sb.Length) - start); return this; }

        /// <summary>
        /// Chars are reversed one by one, so surrogate pairs are split, unlike Java, which keeps
        /// them in order.
        /// </summary>
        public StringBuilder reverse()
        {
            char[] chars = sb.ToString().ToCharArray();
            global::System.Array.Reverse(chars);
            sb.Clear().Append(chars);
            return this;
        }

        public void setLength(int length) { sb.Length = length; }

        public int length() => sb.Length;

        public char charAt(int index) => sb[index];

        public int indexOf(string str) => sb.ToString().IndexOf(str, StringComparison.Ordinal);

        public override string toString() => sb.ToString();
    }

}
