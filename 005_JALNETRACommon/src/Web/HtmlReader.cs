using System.Net;
using System.Text.RegularExpressions;

namespace JALNETRA.Common.Web
{
    /// <summary>
    /// Reads values out of HTML text (such as mail templates).
    /// </summary>
    public static class HtmlReader
    {
        /// <summary>
        /// Value of the attribute on the first element named tag, HTML-decoded; null when the
        /// element or the attribute is missing. Example: for &lt;body projectStepURL="x?id=1"&gt;,
        /// GetAttributeValue(html, "body", "projectStepURL") gives "x?id=1".
        /// </summary>
        public static string GetAttributeValue(string html, string tag, string attribute)
        {
            if (string.IsNullOrEmpty(html))
                return null;

            var element = Regex.Match(html, "<" + Regex.Escape(tag) + @"(\s[^>]*)?>", RegexOptions.IgnoreCase);
            if (!element.Success)
                return null;

            var value = Regex.Match(element.Value,
                @"\s" + Regex.Escape(attribute) + @"\s*=\s*(?:""(?<v>[^""]*)""|'(?<v>[^']*)'|(?<v>[^\s>]+))",
                RegexOptions.IgnoreCase);
            return value.Success ? WebUtility.HtmlDecode(value.Groups["v"].Value) : null;
        }
    }
}
