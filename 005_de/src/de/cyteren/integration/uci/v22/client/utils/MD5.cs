/*
 * Computes the MD5 digest of a string and returns it as 32 lowercase hexadecimal characters.
 */
using System;

namespace de.cyteren.integration.uci.v22.client.utils
{
	public class MD5
	{
		public static string toMd5Digest(string input)
		{
			try
			{
				global::java.security.MessageDigest md = global::java.security.MessageDigest.getInstance("MD5");
				// Uses the platform default charset, so non-ASCII input can hash differently from
				// one platform to another.
				byte[] result = md.digest(global::java.lang.String.instancehelper_getBytes(input));
				string hash = toHexStr(result);
				return hash;
			}
			catch (global::java.security.NoSuchAlgorithmException e)
			{
				throw new global::java.lang.IllegalStateException("Mesage Digest MD5 is not present", 
					e);
			}
		}

		private static string toHexStr(byte[] bytes)
		{
			char[] chars = new char[2 * bytes.Length];
			for (int i = 0; i < bytes.Length; ++i)
			{
				// The sbyte cast sign-extends, but the mask removes that. Byte 0xAB becomes -85;
				// -85 & 0xF0 is 0xA0, which shifts to 10 and gives 'a'. -85 & 0xF is 11, which
				// gives 'b'.
				chars[2 * i] = HEX_CHARS[((int)(((sbyte)bytes[i] & unchecked((int)(0xF0))) >> 4)
					)];
				chars[2 * i + 1] = HEX_CHARS[((sbyte)bytes[i] & unchecked((int)(0xF)))];
			}
			return new string(chars);
		}

		private MD5()
		{
		}

		private static char[] HEX_CHARS = "0123456789abcdef".ToCharArray();
	}
}
