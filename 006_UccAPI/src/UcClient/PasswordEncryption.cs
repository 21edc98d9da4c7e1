using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace UcClient
{
    /// <summary>
    /// Passwords of the client: kept as SecureString, stored protected for the current Windows
    /// user (DPAPI, base64), and turned into the login secrets for the UCI/XMPP and REST logins.
    /// Lives in the library because both the library's logins and the client use it.
    /// </summary>
    public static class PasswordEncryption
    {
        private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("UcClient.PasswordEncryption");

        public static SecureString StringToSecureString(string value)
        {
            var secure = new SecureString();
            foreach (var c in value ?? string.Empty)
                secure.AppendChar(c);
            secure.MakeReadOnly();
            return secure;
        }

        public static string StringFromSecureString(SecureString value)
        {
            if (value == null)
                return string.Empty;
            IntPtr pointer = IntPtr.Zero;
            try
            {
                pointer = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(pointer) ?? string.Empty;
            }
            finally
            {
                if (pointer != IntPtr.Zero)
                    Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        /// <summary>The password protected for the current Windows user, as base64.</summary>
        public static string ProctectSecureString(SecureString value)
        {
            var plain = Encoding.UTF8.GetBytes(StringFromSecureString(value));
            try
            {
                return Convert.ToBase64String(ProtectedData.Protect(plain, Entropy, DataProtectionScope.CurrentUser));
            }
            finally
            {
                Array.Clear(plain, 0, plain.Length);
            }
        }

        /// <summary>The password stored by ProctectSecureString; empty when it cannot be read.</summary>
        public static SecureString UnProtectToSecureString(string protectedValue)
        {
            return StringToSecureString(Decrypt(protectedValue));
        }

        /// <summary>A value stored by ProctectSecureString as plain string; empty when it cannot be read.</summary>
        public static string Decrypt(string protectedValue)
        {
            if (string.IsNullOrEmpty(protectedValue))
                return string.Empty;
            try
            {
                var plain = ProtectedData.Unprotect(Convert.FromBase64String(protectedValue), Entropy, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(plain);
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The secret of the UCI and XMPP logins. The servers take the password itself; an
        /// Active Directory login sends it the same way, the server checks it against the domain.
        /// </summary>
        public static string GetXmppSecret(string loginId, SecureString password, bool isActiveDirectoryLogin)
        {
            return StringFromSecureString(password);
        }

        /// <summary>Hex SHA-1 (lower case) of the UTF-8 text.</summary>
        public static string GetSha1HashStringLower(string text)
        {
            using (var sha = SHA1.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                var hex = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }

        /// <summary>
        /// The secret of the REST login: hex SHA-256 of "nonce:loginId:password", so the
        /// password itself is not sent and a secret cannot be replayed with another nonce.
        /// </summary>
        public static string GetRestSecret(string loginId, string nonce, SecureString password, bool isActiveDirectoryLogin)
        {
            using (var sha = SHA256.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(nonce + ":" + loginId + ":" + StringFromSecureString(password)));
                var hex = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }

        /// <summary>True when a value protected for the current user can be read back (fails on some domain setups, KB3000850).</summary>
        public static bool IsMicrosoftCredentialManagerWorkingCorrectly()
        {
            try
            {
                var probe = Guid.NewGuid().ToString();
                return Decrypt(ProctectSecureString(StringToSecureString(probe))) == probe;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The registry workaround of KB3000850: DPAPI protection policy 1 for the master key provider.</summary>
        public static bool IsWorkaroundForMicrosoftKb3000850Installed()
        {
            try
            {
                using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography\Protect\Providers\df9d8cd0-1501-11d1-8c7a-00c04fc297eb"))
                    return key?.GetValue("ProtectionPolicy") is int policy && policy == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
