using JALNETRA.Common.Security;

namespace JALNETRA.Common.Web
{
    /// <summary>
    /// Builds links whose query string travels encrypted.
    /// </summary>
    public static class URLParameters
    {
        /// <summary>
        /// Replaces the query string of url by one parameter paramName holding the encrypted
        /// query string. Example: ("page?id=42", "q") gives "page?q=" + AESCrypt.EncryptStringAES("id=42").
        /// A url without '?' is returned unchanged.
        /// </summary>
        public static string GetURLCryptParameters(string url, string paramName)
        {
            if (string.IsNullOrEmpty(url) || url.IndexOf('?') < 0)
                return url;

            var query = url.Substring(url.IndexOf('?') + 1);
            return url.Substring(0, url.IndexOf('?') + 1) + paramName + "=" + AESCrypt.EncryptStringAES(query);
        }
    }
}
