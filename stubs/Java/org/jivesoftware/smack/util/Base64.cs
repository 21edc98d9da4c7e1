// Stand-in for Smack 3's org.jivesoftware.smack.util.Base64, on System.Convert.
namespace org.jivesoftware.smack.util
{
    public class Base64 : java.lang.Object
    {
        public static string encodeBytes(byte[] source) => System.Convert.ToBase64String(source);

        public static byte[] decode(string s)
        {
            try { return System.Convert.FromBase64String(s); }
            catch (System.FormatException) { return null; }
        }
    }
}
