/*
 * Values are byte counts, 16 and 32, used directly as the PBKDF2 output length.
 */
namespace LicenseProxyClient.Enum
{
    enum AESKeyLength
    {
        AES_128 = 128 / 8,
        AES_256 = 256 / 8
    }
}
