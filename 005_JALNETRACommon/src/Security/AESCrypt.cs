using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JALNETRA.Common.Security
{
    /// <summary>
    /// AES encryption of short texts such as URL query strings. The key is derived from the
    /// setting "AESCryptKey" (a fixed application key when it is not set). The result is the random
    /// IV followed by the cipher text (AES-256, CBC, PKCS7) in URL-safe Base64 ('-' and '_' for
    /// '+' and '/', no '=' padding), since callers put it into query strings as it is.
    /// </summary>
    public static class AESCrypt
    {
        private const string DefaultSharedSecret = "JALNETRA-AESCrypt-Key";
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("JALNETRA.Common.Security");

        public static string EncryptStringAES(string plainText)
        {
            var sharedSecret = ConfigSettings.ReadConfigValue("AESCryptKey", DefaultSharedSecret);

            using (var key = new Rfc2898DeriveBytes(sharedSecret, Salt))
            using (var aes = Aes.Create())
            {
                aes.Key = key.GetBytes(aes.KeySize / 8);
                aes.GenerateIV();

                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var encryptor = aes.CreateEncryptor())
                    using (var crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
                        crypto.Write(bytes, 0, bytes.Length);
                        crypto.FlushFinalBlock();
                        return Convert.ToBase64String(output.ToArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                    }
                }
            }
        }
    }
}
