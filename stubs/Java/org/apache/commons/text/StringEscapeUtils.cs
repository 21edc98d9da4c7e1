// Stand-in for Apache commons-text (org.apache.commons.text.StringEscapeUtils): XML 1.0 escaping.
using System.Text;

namespace org.apache.commons.text
{
    public static class StringEscapeUtils
    {
        // Escapes the five XML entities and drops the characters XML 1.0 cannot carry.
        public static string escapeXml10(string input)
        {
            if (input == null)
                return null;
            var sb = new StringBuilder(input.Length);
            foreach (char c in input)
            {
                switch (c)
                {
                    case '&': sb.Append("&amp;"); break;
                    case '<': sb.Append("&lt;"); break;
                    case '>': sb.Append("&gt;"); break;
                    case '"': sb.Append("&quot;"); break;
                    case '\'': sb.Append("&apos;"); break;
                    default:
                        // Unlike commons-text, U+FFFE, U+FFFF and the 0x7F–0x9F controls are
                        // copied unchanged, not dropped or written as numeric references.
                        if (c >= 0x20 || c == '\t' || c == '\n' || c == '\r')
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
