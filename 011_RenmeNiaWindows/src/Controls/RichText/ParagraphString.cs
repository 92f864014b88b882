/*
 * Finds a pattern in a paragraph's text, forward or backward, optionally case-sensitive and
 * whole-word only, returning its char index or -1.
 */
using System;

namespace RenmeNia.Windows.Controls.RichText
{
	internal class ParagraphString
	{
		private string _text;
		private bool _searchForward;
		private bool _matchWholeWord;
		private StringComparison _stringComparison;

		internal ParagraphString(string s, 
									bool searchForward,
									bool matchCase,
									bool matchWholeWord)
		{
			_text = s;
			_searchForward = searchForward;
			_stringComparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			_matchWholeWord = matchWholeWord;
		}

		/// <summary>
		/// Rejected hits are skipped. In "cab ab", whole word on, "ab" at 1 follows 'c', so the
		/// forward search resumes at 2 and returns 4. Backward searches cut the text at each
		/// rejected hit.
		/// </summary>
		internal int GetIndex(string pattern)
		{
			var result = 0;

			if (_searchForward)
			{
				var start = 0;
				while (result != -1)
				{
					result = _text.IndexOf(pattern, start, _stringComparison);
					if (ValidIndex(result, pattern))
						return result;
					if (result != -1)
						start = result + 1;
				}
			}
			else
			{
				var end = _text.Length;
				while(result != -1)
				{
					result = _text.Substring(0, end).LastIndexOf(pattern, _stringComparison);
					if (ValidIndex(result, pattern))
						return result;
					if (result != -1)
						end = result;
				}
			}
			return -1;
		}

		private bool ValidIndex(int idx, string pattern)
		{
			// preceding and following char must be no word chars
			if (idx == -1)
				return false;

			if (!_matchWholeWord)
				return true;

			if (idx != 0 && IsWordChar(_text[idx - 1]))
				return false;

			var after = idx + pattern.Length;
			return (after == _text.Length || !IsWordChar(_text[after]));
		}

		/// <summary>
		/// Letters, digits and underscore count as word chars.
		/// </summary>
		private bool IsWordChar(char character)
		{
			return char.IsLetterOrDigit(character) || character == '_';
		}
	}
}
