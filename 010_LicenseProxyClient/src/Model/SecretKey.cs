/*
 * Holds raw AES key bytes; Dispose clears that same array in place, not a copy.
 */
using System;
namespace LicenseProxyClient.Model
{
    class SecretKey : IDisposable
    {
        public byte[] Key { get; private set; }

        public SecretKey(byte[] key)
        {
            Key = key;
        }

        public void Dispose()
        {
            Array.Clear(Key, 0, Key.Length);
        }
    }
}
