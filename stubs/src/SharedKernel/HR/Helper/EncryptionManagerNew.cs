// Stands in for the maker's framework: SharedKernel.HR.Helper (reversible text encryption of chat messages).
using System.Security.Cryptography;
using System.Text;

namespace SharedKernel.HR.Helper
{
    /// <summary>AES with a fixed key; the result is base64. Null or empty text passes unchanged.</summary>
    public static class EncryptionManagerNew
    {
        private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("HR chat stand-in key"));
        private static readonly byte[] IV = MD5.HashData(Key);

        private static Aes Create()
        {
            var aes = Aes.Create();
            aes.Key = Key;
            return aes;
        }

        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            using var aes = Create();
            return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), IV));
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            using var aes = Create();
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), IV));
        }
    }
}
