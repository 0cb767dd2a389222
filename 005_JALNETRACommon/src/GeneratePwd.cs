using System.Security.Cryptography;
using System.Text;

namespace JALNETRA.Common
{
    /// <summary>
    /// Generates random passwords from a pattern (setting "PwdPattern"). Each pattern character
    /// stands for one password character: 'A' an upper-case letter, 'a' a lower-case letter,
    /// '9' a digit, '#' a symbol; any other character is copied as it is. Example: "Aaaa-9999".
    /// An empty pattern uses DefaultPattern.
    /// </summary>
    public class GeneratePwd
    {
        public const string DefaultPattern = "Aaaaa999";

        private const string Upper = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string Lower = "abcdefghijklmnopqrstuvwxyz";
        private const string Digits = "0123456789";
        private const string Symbols = "!@#$%&*?";
        // Characters that are easily mistaken for one another when read from a mail.
        private const string Similar = "O0Il1";

        /// <param name="pattern">Pattern as described above; null or empty for DefaultPattern.</param>
        /// <param name="excludeSimilar">True leaves out O, 0, I, l and 1.</param>
        public string GenerateRandom(string pattern, bool excludeSimilar)
        {
            if (string.IsNullOrEmpty(pattern))
                pattern = DefaultPattern;

            var pwd = new StringBuilder(pattern.Length);
            using (var rng = new RNGCryptoServiceProvider())
            {
                foreach (var p in pattern)
                {
                    string chars;
                    switch (p)
                    {
                        case 'A': chars = Upper; break;
                        case 'a': chars = Lower; break;
                        case '9': chars = Digits; break;
                        case '#': chars = Symbols; break;
                        default: pwd.Append(p); continue;
                    }
                    if (excludeSimilar)
                    {
                        foreach (var s in Similar)
                            chars = chars.Replace(s.ToString(), string.Empty);
                    }
                    pwd.Append(chars[Next(rng, chars.Length)]);
                }
            }
            return pwd.ToString();
        }

        private static int Next(RandomNumberGenerator rng, int max)
        {
            var bytes = new byte[4];
            rng.GetBytes(bytes);
            return (int)(System.BitConverter.ToUInt32(bytes, 0) % (uint)max);
        }
    }
}
