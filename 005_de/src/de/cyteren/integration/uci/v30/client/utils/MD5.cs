/*
 * Produces the MD5 digest of a string as a 32-character lowercase hex string. toMd5Digest hashes
 * the input, and toHexStr maps each byte to two characters from the HEX_CHARS table that the
 * static constructor fills.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using ikvm.runtime;
using IKVM.Attributes;
using global::de.cyteren.integration.uci.v30.client;
using java.security;

namespace de.cyteren.integration.uci.v30.client.utils{
public class MD5 : global::java.lang.Object
{
    [LineNumberTable(38)]
    static MD5()
    {
        MD5.HEX_CHARS = "0123456789abcdef".ToCharArray();
    }

    [LineNumberTable(new byte[] { 159, 183, 106, 103, 118, 19, 198 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string toHexStr(byte[] a)
    {
        // Two output characters per input byte; MD5's 16 bytes give 32.
        char[] array = new char[2 * a.Length];
        for (int i = 0; i < a.Length; i++)
        {
            // C# byte is unsigned, so num is 0 to 255. For 0xAB (171): 171 & 240 = 160, shifted
            // right by 4 gives 10, which is "a"; 171 & 15 = 11, which is "b".
            int num = a[i];
            array[2 * i] = MD5.HEX_CHARS[(num & 240) >> 4];
            array[2 * i + 1] = MD5.HEX_CHARS[num & 15];
        }
        return new string(array);
    }

    [LineNumberTable(new byte[] { 159, 158, 136 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private MD5()
    {
    }

    [LineNumberTable(new byte[] { 159, 171, 107, 141, 124, 98 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string toMd5Digest(string input)
    {
        string result;
        try
        {
            MessageDigest instance = MessageDigest.getInstance("MD5");
            // getBytes() with no charset encodes the input with the platform default charset.
            byte[] item = instance.digest(global::java.lang.String.instancehelper_getBytes(input));
            result = MD5.toHexStr(item);
        }
        catch (global::java.security.NoSuchAlgorithmException ex)
        {
            string message = "Mesage Digest MD5 is not present";
            // The checked NoSuchAlgorithmException is rethrown as an unchecked
            // IllegalStateException, so callers need not declare it.
            throw new global::java.lang.IllegalStateException(message, ex);
        }
        return result;
    }

    [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
    private static char[] HEX_CHARS;
}
}
