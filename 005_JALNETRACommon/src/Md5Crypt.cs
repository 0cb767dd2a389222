using System.Security.Cryptography;
using System.Text;

namespace JALNETRA.Common
{
    /// <summary>
    /// One-way hash of passwords: the MD5 of the UTF-8 text, as lower-case hex.
    /// </summary>
    public static class Md5Crypt
    {
        public static string Encrypt(string text)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
