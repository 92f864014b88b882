using System.Text.RegularExpressions;

namespace RenmeNia.Util
{
    /// <summary>
    /// String helpers of the user configuration rules and the server start.
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// True when value matches pattern, in which '*' stands for any text and '?' for one
        /// character (e.g. "Admin" matches "*" and "Ad?in").
        /// </summary>
        public static bool MatchesPattern(string value, string pattern, bool ignoreCase = false)
        {
            if (pattern == null)
                return value == null;
            string regex = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(value ?? string.Empty, regex, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        }

        /// <summary> the name in double quotes, as one command line argument </summary>
        public static string QuoteName(string name)
        {
            return "\"" + name + "\"";
        }
    }
}
