using System;

namespace RenmeNia.Controls.AvalonTextEditor.Search
{
	/// <summary>
	/// Describes the search patterns information reported through the
	/// SearchOptionsChanged event.
	/// </summary>
	public class SearchOptionsChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the current search pattern.
		/// </summary>
		public string SearchPattern { get; private set; }

		/// <summary>
		/// Gets the settings for match case option.
		/// </summary>
		public bool MatchCase { get; private set; }

		/// <summary>
		/// Gets the settings for regular expression option.
		/// </summary>
		public bool UseRegex { get; private set; }

		/// <summary>
		/// Gets the settings for whole words option.
		/// </summary>
		public bool WholeWords { get; private set; }

		/// <summary>
		/// Initializes a new instance of the SearchOptionsChanged
		/// </summary>
		/// <param name="searchPattern">Search pattern</param>
		/// <param name="matchCase">Match case</param>
		/// <param name="wholeWords">Whole words</param>
		/// <param name="useRegex">Use regular expression search</param>
		public SearchOptionsChangedEventArgs(string searchPattern, bool matchCase, bool useRegex, bool wholeWords)
		{
			// Values are stored as given. MatchCase is the panel's own option, not the inverted
			// ignore-case flag passed to the search strategy. In the signature useRegex comes
			// before wholeWords.
			SearchPattern = searchPattern;
			MatchCase = matchCase;
			UseRegex = useRegex;
			WholeWords = wholeWords;
		}
	}
}
