/*
 * Computes SHA-512 hashes of strings as lowercase hex and checks login data against an expected
 * hash. encryptFromString hashes the UTF-8 bytes of its input, loginHashMatch builds the string to
 * hash and compares the result, and byteToHex does the hex formatting.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using java.lang;
using ikvm.runtime;
using IKVM.Attributes;
using global::de.cyteren.integration.uci.v30.client;
using java.security;

namespace de.cyteren.integration.uci.v30.client.utils{
public class EncryptionUtils : global::java.lang.Object
{
    [Throws(new string[] { "java.security.NoSuchAlgorithmException", "java.io.UnsupportedEncodingException" })]
    [LineNumberTable(new byte[] { 159, 168, 107, 102, 113 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string encryptFromString(string toEncrypt)
    {
        // A new MessageDigest on each call, so no digest state is shared between calls; an unknown
        // algorithm name surfaces as NoSuchAlgorithmException to the caller.
        MessageDigest instance = MessageDigest.getInstance("SHA-512");
        instance.reset();
        instance.update(global::java.lang.String.instancehelper_getBytes(toEncrypt, "UTF-8"));
        // SHA-512 yields 64 bytes, so the result is 128 hex characters.
        return EncryptionUtils.byteToHex(instance.digest());
    }

    [Throws(new string[] { "java.io.UnsupportedEncodingException", "java.security.NoSuchAlgorithmException" })]
    [LineNumberTable(new byte[] { 159, 160, 98, 125, 103, 104 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool loginHashMatch(string login, string salt, string hashedDBPassword, string secret)
    {
        // The three parts are joined with no separator: login "a", salt "b" and hash "c" produce
        // the input "abc".
        string toEncrypt = new global::java.lang.StringBuilder().append(login).append(salt).append(hashedDBPassword).toString();
        bool result;
        // Exact, case-sensitive comparison, so secret must be in lowercase hex to match; a null
        // secret gives false.
        if (!EncryptionUtils.encryptFromString(toEncrypt).Equals(secret))
        {
            result = false;
            return result;
        }
        result = true;
        return result;
    }

    [LineNumberTable(16)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EncryptionUtils()
    {
    }

    [LineNumberTable(new byte[] { 159, 175, 102, 112, 60, 166, 104, 102 })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string byteToHex(byte[] a)
    {
        global::java.util.Formatter formatter = new global::java.util.Formatter();
        byte[] array = a;
        int i = 0;
        int num = array.Length;
        while (i < num)
        {
            // For a Byte argument %x treats negative values as unsigned, so byte -1 becomes "ff"
            // and 10 becomes "0a", always two characters.
            formatter.format("%02x", new object[]
            {
                global::java.lang.Byte.valueOf(array[i])
            });
            i++;
        }
        string result = formatter.toString();
        formatter.close();
        return result;
    }
}
}
