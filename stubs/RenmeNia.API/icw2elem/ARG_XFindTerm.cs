// Stand-in for the repository server's client API (RenmeNia.API), written from its callers.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace RenmeNia.API.icw2elem
{
	/// <summary>
	/// A term of an element search. Each term tests one element; IsNot turns the result round.
	/// </summary>
	public abstract class ARG_XFindTerm
	{
		protected ARG_XFindTerm(bool isNot) { IsNot = isNot; }

		public bool IsNot { get; set; }

		public bool Matches(ELElement element) => Test(element) != IsNot;

		protected abstract bool Test(ELElement element);

		/// <summary>Compares a stored value with the searched one by the operator.</summary>
		protected static bool Compare(string actual, K_OPERATOR op, bool isNull, string value, bool caseSensitive = false)
		{
			if (isNull || op == K_OPERATOR.IsNull || op == K_OPERATOR.NULL)
				return string.IsNullOrEmpty(actual);
			if (actual == null)
				return false;
			var cmp = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			value = value ?? string.Empty;
			switch (op)
			{
				case K_OPERATOR.CON:
					return actual.IndexOf(value, cmp) >= 0;
				case K_OPERATOR.LIKE:
				case K_OPERATOR.K_OPLike:
					return Wildcard.IsMatch(actual, value);
				case K_OPERATOR.RE:
					return Regex.IsMatch(actual, value, caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
				case K_OPERATOR.GT:
				case K_OPERATOR.LT:
					int c = double.TryParse(actual, NumberStyles.Float, CultureInfo.InvariantCulture, out var a) && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var b)
						? a.CompareTo(b) : string.Compare(actual, value, cmp);
					return op == K_OPERATOR.GT ? c > 0 : c < 0;
				default:
					return string.Equals(actual, value, cmp);
			}
		}

		/// <summary>True when the text holds the searched text (as a whole word where asked).</summary>
		protected static bool ContainsText(string text, string searched, bool isCase, bool matchWord)
		{
			if (text == null || string.IsNullOrEmpty(searched))
				return false;
			if (matchWord)
				return Regex.IsMatch(text, @"\b" + Regex.Escape(searched) + @"\b", isCase ? RegexOptions.None : RegexOptions.IgnoreCase);
			return text.IndexOf(searched, isCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0;
		}
	}
}
