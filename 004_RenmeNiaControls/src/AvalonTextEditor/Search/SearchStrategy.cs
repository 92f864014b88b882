using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ICSharpCode.AvalonEdit.Document;

namespace RenmeNia.Controls.AvalonTextEditor.Search
{
    /// <summary>
    /// How the search pattern is read: as plain text or as a regular expression.
    /// </summary>
    public enum SearchMode
    {
        Normal,
        RegEx
    }

    /// <summary>
    /// Finds the matches of one search pattern in a text.
    /// </summary>
    public interface ISearchStrategy
    {
        IEnumerable<SearchResult> FindAll(ITextSource document, int offset, int length);
    }

    /// <summary>
    /// The search pattern is not a valid regular expression.
    /// </summary>
    public class SearchPatternException : Exception
    {
        public SearchPatternException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// One match: its place in the document and the regular expression match.
    /// </summary>
    public class SearchResult : TextSegment
    {
        public Match Data { get; set; }
    }

    public static class SearchStrategyFactory
    {
        /// <summary>
        /// Plain text is escaped; whole words put \b on both sides. An invalid regular expression
        /// throws SearchPatternException.
        /// </summary>
        public static ISearchStrategy Create(string searchPattern, bool ignoreCase, bool matchWholeWords, SearchMode mode)
        {
            if (searchPattern == null)
            {
                throw new ArgumentNullException("searchPattern");
            }
            string pattern = mode == SearchMode.RegEx ? searchPattern : Regex.Escape(searchPattern);
            if (matchWholeWords)
            {
                pattern = "\\b" + pattern + "\\b";
            }
            RegexOptions options = RegexOptions.Compiled | RegexOptions.Multiline;
            if (ignoreCase)
            {
                options |= RegexOptions.IgnoreCase;
            }
            try
            {
                return new RegexSearchStrategy(new Regex(pattern, options));
            }
            catch (ArgumentException ex)
            {
                throw new SearchPatternException(ex.Message, ex);
            }
        }

        private sealed class RegexSearchStrategy : ISearchStrategy
        {
            private readonly Regex _regex;

            internal RegexSearchStrategy(Regex regex)
            {
                _regex = regex;
            }

            /// <summary>
            /// Matches inside [offset, offset + length); empty matches are skipped.
            /// </summary>
            public IEnumerable<SearchResult> FindAll(ITextSource document, int offset, int length)
            {
                string text = document.Text;
                int end = offset + length;
                for (Match m = _regex.Match(text, offset); m.Success && m.Index + m.Length <= end; m = m.NextMatch())
                {
                    if (m.Length == 0)
                    {
                        continue;
                    }
                    yield return new SearchResult { StartOffset = m.Index, EndOffset = m.Index + m.Length, Data = m };
                }
            }
        }
    }
}
