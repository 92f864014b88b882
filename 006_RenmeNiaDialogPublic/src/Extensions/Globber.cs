namespace RenmeNia.Util.Extensions
{
    public static class Globber
    {
        /// <summary>
        /// True when the text matches the wildcard pattern ('*' any text, '?' one character),
        /// whatever the case.
        /// </summary>
        public static bool Glob(string text, string pattern)
        {
            return StringUtil.MatchesPattern(text, pattern, true);
        }
    }
}
