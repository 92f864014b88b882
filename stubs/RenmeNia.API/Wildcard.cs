// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System.Text.RegularExpressions;

namespace RenmeNia.API
{
	/// <summary>Matches names against patterns with "*" and "?".</summary>
	internal static class Wildcard
	{
		public static bool IsMatch(string text, string pattern)
		{
			if (string.IsNullOrEmpty(pattern) || pattern == "*")
				return true;
			var rx = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
			return Regex.IsMatch(text ?? string.Empty, rx, RegexOptions.IgnoreCase);
		}
	}
}
