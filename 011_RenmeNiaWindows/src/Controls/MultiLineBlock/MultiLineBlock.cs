/*
 * Lays out a string as several lines inside a WPF control. A WrapStrategy maps single characters
 * to IWrapper objects that say whether and how a line may break at that character, and it adds
 * fallbacks for camel-case, underscore, syllable and fixed-block splits. MeasureOverride runs
 * Format, which tries each strategy in DefaultWrapStrategies in turn; WrapStrategy.NextWrapCursor
 * walks the break points of a line, and the matching wrapper's Wrap gives the text that is kept,
 * carried over or added. The resulting MultiLineLine list is stored in LineList and drawn by
 * OnRender, so a render always shows the lines of the last measure. Text that still does not fit
 * is cut and ended with "...".
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RenmeNia.Windows.Controls.MultiLineBlock
{
	#region interfaces and classes

	/// <summary>
	/// Allows a break right after the character and keeps the character at the end of the line,
	/// unless a digit follows it, so "3.5" or "1,000" are not split at the separator.
	/// </summary>
	public class PostfixNoDigitWrapper : IWrapper
	{
		public PostfixNoDigitWrapper() { }

		#region IWrapper Members

		public WrapResult Wrap(string wrapping, string line, int index)
		{
		  // Only the character right after the break string decides; at the end of the line there
		  // is no such character, so the break is allowed.
		  if (index + wrapping.Length < line.Length &&
			 Char.IsDigit(line[index + wrapping.Length]))
			 return new WrapResult("", "", 0, false, false);

		  // Postfix keeps the character on the current line, and a WordPostfix equal to its length
		  // marks the first word as ending just after it.
		  return new WrapResult(wrapping, "", wrapping.Length, false, true);
		}

		#endregion

		public static PostfixNoDigitWrapper Instance = new PostfixNoDigitWrapper();
	}

	/// <summary>
	/// Always allows a break right after the character and keeps the character at the end of the
	/// line, as for ')' or '-'.
	/// </summary>
	public class PostfixWrapper : IWrapper
	{
		private PostfixWrapper() { }

		#region IWrapper Members

		public WrapResult Wrap(string wrapping, string line, int index)
		{
			return new WrapResult(wrapping, "", wrapping.Length, false, true);
		}

		#endregion

		public static PostfixWrapper Instance = new PostfixWrapper();
	}

	/// <summary>
	/// Ignores its arguments and always breaks with the fixed postfix and prefix given to the
	/// constructor: the postfix ends the current line and the prefix starts the next.
	/// </summary>
	public class PostPrefifWrapper : IWrapper {
		private string Postfix;
		private string Prefix;

		public PostPrefifWrapper(string postfix, string prefix) {
			this.Postfix = postfix;
			this.Prefix = prefix;
		}

		public WrapResult Wrap(string wrapping, string line, int index) {
			return new WrapResult(this.Postfix, this.Prefix, this.Postfix.Length, false, true);
		}
	}

	/// <summary>
	/// Breaks before the character so that it starts the next line, as for '(' or '#'; at the very
	/// start of the line no break is allowed, because the line before the break would be empty.
	/// </summary>
	public class PrefixWrapper : IWrapper
	{
		private PrefixWrapper() { }

		#region IWrapper Members

		public WrapResult Wrap(string wrapping, string line, int index)
		{
			if (index == 0)
				return new WrapResult(wrapping, "", wrapping.Length, false, false);

			// Nothing is added to the current line and the character comes back as Prefix; Format
			// skips the break string in the remaining text, so the character is not doubled.
			return new WrapResult("", wrapping, 0, false, true);
		}

		#endregion

		public static PrefixWrapper Instance = new PrefixWrapper();
	}

	/// <summary>
	/// Breaks at the character and drops it: Format skips the break string and trims leading
	/// whitespace off the rest.
	/// </summary>
	public class WhitespaceWrapper : IWrapper
	{
		private WhitespaceWrapper() { }

		#region IWrapper Members

		public WrapResult Wrap(string wrapping, string line, int index)
		{
			return new WrapResult("", "", 0, false, true);
		}

		#endregion

		public static WhitespaceWrapper Instance = new WhitespaceWrapper();
	}

	/// <summary>
	/// Position of the last break string that NextWrapCursor found in a line: Index is where it
	/// starts, WrapString is the matched key, and IsEOF is set once no more are left.
	/// </summary>
	public class WrapCursor
	{
		public virtual bool IsBOF
		{
			get { return _IsBOF; }
		}

		public virtual bool IsEOF
		{
			get { return _IsEOF; }
			set { _IsEOF = value; }
		}

		public virtual string WrapString
		{
			get { return _WrapString; }
			set { _WrapString = value; }
		}

		public virtual int Index
		{
			get { return _Index; }
			set { _Index = value; }
		}

		private bool _IsBOF;
		private bool _IsEOF;
		private string _WrapString;
		private int _Index;

		public WrapCursor()
		{
			this.IsEOF = false;
			this.Index = 0;
			this.WrapString = "";
		}

		public WrapCursor(WrapCursor source)
		{
			Assign(source);
		}

		/// <summary>
		/// Copies IsEOF, Index and WrapString; IsBOF is not copied.
		/// </summary>
		public void Assign(WrapCursor source)
		{
			this.IsEOF = source.IsEOF;
			this.Index = source.Index;
			this.WrapString = source.WrapString;
		}
	}

	/// <summary>
	/// Answer of an IWrapper: CanWrap allows the break, Postfix is appended to the current line,
	/// Prefix starts the next line, WordPostfix is the offset from the break index to the end of
	/// the first word, and Xor lets Format put the character on only one of the two lines.
	/// </summary>
	public struct WrapResult
	{
		public bool CanWrap;
		public bool Xor;

		public string Postfix;
		public string Prefix;
		public int WordPostfix;

		public WrapResult(string postfix, string prefix, int wordPostfix, bool xor, bool canWrap)
		{
			this.CanWrap = canWrap;
			this.Postfix = postfix;
			this.Prefix = prefix;
			this.WordPostfix = wordPostfix;
			this.Xor = xor;
		}
	}

	/// <summary>
	/// One set of break rules; Format tries the strategies one by one and keeps the first whose
	/// layout fits.
	/// </summary>
	public class WrapStrategy
	{
        /// <summary>
        /// Appended to a line that is cut inside a word.
        /// </summary>
        public virtual string Hyphen
		{
			get
			{
				return _Hyphen;
			}
			set
			{
				_Hyphen = value;
			}
		}

		/// <summary>
		/// Together with AllowLargeCharacterWrapping, enables cuts inside a word after underscores
		/// or before runs of uppercase letters.
		/// </summary>
		public virtual bool AllowUnderscoreWrapping
		{
			get
			{
				return _AllowUnderscoreWrapping;
			}
			set
			{
				_AllowUnderscoreWrapping = value;
			}
		}

		public virtual bool AllowLargeCharacterWrapping
		{
			get
			{
				return _AllowLargeCharacterWrapping;
			}
			set
			{
				_AllowLargeCharacterWrapping = value;
			}
		}

		/// <summary>
		/// Maps each break string to its wrapper; the constructor fills it, and NextWrapCursor
		/// matches its keys against the text.
		/// </summary>
		public virtual Dictionary<string, IWrapper> WrapStrings
		{
			get
			{
				return _WrapStrings;
			}
		}

		/// <summary>
		/// Minimum piece lengths, in characters, for the last-resort split of a word that fits
		/// nowhere else; they are tried in list order.
		/// </summary>
		public virtual List<int> BlockSizes
		{
			get
			{
				return _BlockSizes;
			}
			set
			{
				_BlockSizes = value;
			}
		}

		#region Framework Generated Methods

		[global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"),
		global::System.Diagnostics.DebuggerNonUserCode()]
		public virtual void ClearBlockSizes()
		{
			oClearBlockSizes();
		}

		[global::System.CodeDom.Compiler.GeneratedCode("Innovator", "10.1"),
		global::System.Diagnostics.DebuggerNonUserCode()]
		public virtual void AddBlockSize(int blockSize)
		{
			oAddBlockSize(blockSize);
		}

		#endregion

		private string _Hyphen;
		private bool _AllowUnderscoreWrapping;
		private bool _AllowLargeCharacterWrapping;
		private Dictionary<string, IWrapper> _WrapStrings;
		private List<int> _BlockSizes = new List<int>();

		public WrapStrategy()
		{
			_WrapStrings = new Dictionary<string, IWrapper>();

			// Initialisierung des Stils

			AddBlockSize(1);
			AllowLargeCharacterWrapping = true;
			AllowUnderscoreWrapping = true;
			Hyphen = "-";

			// Walks ASCII codes 0 to 127. Hitting 'a', 'A' or '0' jumps to 'z', 'Z' or '9', so the
			// loop increment skips letters and digits and they never become break strings. '_' is
			// left out, so underscores are handled only by AllowUnderscoreWrapping. Control
			// characters below space become whitespace breaks.
			for (char c = '\0'; c < 128; c++)
			{
				if (c == 'a')
					c = 'z';
				else if (c == 'A')
					c = 'Z';
				else if (c == '0')
					c = '9';
				else if (c == '_')
					continue;
				else if (c < ' ')
					WrapStrings.Add(c.ToString(), WhitespaceWrapper.Instance);
				else if (!Char.IsLetter(c))
				{
					// The remaining ASCII punctuation is sorted into wrapper kinds; any character
					// not listed, such as '*', '/' or '=', gets the XorWrapper.
					switch (c)
					{
						// PostfixNoDigitWrapper
						case '.':
						case ',':
							WrapStrings.Add(c.ToString(), PostfixNoDigitWrapper.Instance);
							break;

						// PostfixWrapper
						case ')':
						case ']':
						case '}':
						case '>':
						case '-':
						case '%':
						case '!':
						case ':':
						case ';':
						case '?':
						case '$':
							WrapStrings.Add(c.ToString(), PostfixWrapper.Instance);
							break;

						// PrefixWrapper
						case '(':
						case '[':
						case '{':
						case '<':
						case '~':
						case '#':
						case '§':
							WrapStrings.Add(c.ToString(), PrefixWrapper.Instance);
							break;

						// BindToNowrapCharactersWrapper
						case '"':
						case '\'':
							WrapStrings.Add(c.ToString(), new BindToNowrapCharactersWrapper(WrapStrings));
							break;

						// WhitespaceWrapper
						case '\r':
						case '\n':
						case '\t':
						case ' ':
							WrapStrings.Add(c.ToString(), WhitespaceWrapper.Instance);
							break;

						// XorWrapper
						default:
							WrapStrings.Add(c.ToString(), XorWrapper.Instance);
							break;
					}
				}
			}

			// PostfixWrapper

			// '€'
			WrapStrings.Add("€", PostfixWrapper.Instance);
			// '«'
			WrapStrings.Add("«", PrefixWrapper.Instance);
			// '»'
			WrapStrings.Add("»", PostfixWrapper.Instance);
		}

		/// <summary>
		/// Moves the cursor to the next break string in text. It first steps past the string found
		/// last time, then checks every position against keys of each length in the table and stops
		/// at the first match. Example: for "ab cd", a fresh cursor stops at Index 2 with
		/// WrapString " "; the next call resumes at 3, finds nothing in "cd" and sets IsEOF.
		/// </summary>
		internal void NextWrapCursor(string text, WrapCursor cursor)
		{
			if (!cursor.IsEOF)
			{
				if (cursor.IsBOF)
					cursor.Index = 1;
				else
					cursor.Index = cursor.Index + cursor.WrapString.Length;

				// The distinct key lengths are rebuilt on each call, so keys added to WrapStrings
				// later are seen at once.
				HashSet<int> WrapStringLengths = new HashSet<int>();

				foreach (string s in WrapStrings.Keys)
					if (!WrapStringLengths.Contains(s.Length))
						WrapStringLengths.Add(s.Length);

				while (cursor.Index < text.Length)
				{
					foreach (int i in WrapStringLengths)
					{
						// Skips lengths that would run past the end of the text.
						if (cursor.Index + i <= text.Length)
						{
							string ws = text.Substring(cursor.Index, i);

							if (WrapStrings.ContainsKey(ws))
							{
								cursor.WrapString = ws;
								return;
							}
						}
					}

					cursor.Index++;
				}

				// Once IsEOF is set, further calls leave the cursor unchanged.
				cursor.IsEOF = true;
			}
		}

		/// <summary>
		/// Ignores zero, negative and duplicate sizes.
		/// </summary>
		private void oAddBlockSize(int blockSize) {
			if (blockSize > 0 && !this._BlockSizes.Contains(blockSize)) {
				this._BlockSizes.Add(blockSize);
			}
		} //oAdd_BlockSize

		private void oClearBlockSizes() {
			this._BlockSizes.Clear();
		} //oClear_BlockSizes

	}

	/// <summary>
	/// Offers the character both as postfix and as prefix, with Xor set. Format keeps it at the end
	/// of the current line when that fits, or else moves it to the start of the next, but never
	/// shows it twice.
	/// </summary>
	public class XorWrapper : IWrapper
	{
		private XorWrapper() { }

		#region IWrapper Members

		public WrapResult Wrap(string wrapping, string line, int index)
		{
			return new WrapResult(wrapping, wrapping, 0, true, true);
		}

		#endregion

		public static XorWrapper Instance = new XorWrapper();
	}
	#endregion

	/// <summary>
	/// Child class for multiline TextBlock
	/// </summary>
	public class MultiLineBlock : Control
	{
        /// <summary>
        /// Stored in TextBlock.TextProperty on this control, so a change reaches OnPropertyChanged
        /// and triggers a new measure.
        /// </summary>
        public virtual string Text {
			get {
				return this.getText();
			}
			set {
				this.setText(value);
			}
		}

		/// <summary>
		/// Shared by all instances and read at measure time; a null or empty list turns wrapping
		/// off.
		/// </summary>
		public static List<WrapStrategy> DefaultWrapStrategies
		{
			get
			{
				return _DefaultWrapStrategies;
			}
			set
			{
				_DefaultWrapStrategies = value;
			}
		}

		public virtual TextDecorationCollection TextDecorations {
			get {
				return this.getTextDecorations();
			}
			set {
				this.setTextDecorations(value);
			}
		}

		/// <summary>
		/// A plain field, not a dependency property, so setting it does not invalidate the measure
		/// by itself. When it is false, Format puts the whole text into one line, cut with an
		/// ellipsis.
		/// </summary>
		public virtual bool TextWrapping
		{
			get
			{
				return _TextWrapping;
			}
			set
			{
				_TextWrapping = value;
			}
		}

		public virtual TextAlignment TextAlignment {
			get {
				return this.getTextAlignment();
			}
			set {
				this.setTextAlignment(value);
			}
		}

        #region Framework Generated Methods

		private string getText() {
			return (string)this.GetValue(TextBlock.TextProperty);
		}
	
		private void setText(string value) {
			this.SetValue(TextBlock.TextProperty, value);
		}

		private TextAlignment getTextAlignment() {
			return (TextAlignment)this.GetValue(TextBlock.TextAlignmentProperty);
		}
	
		private void setTextAlignment(TextAlignment value) {
			this.SetValue(TextBlock.TextAlignmentProperty, value);
		}

		private TextDecorationCollection getTextDecorations() {
			return (TextDecorationCollection)this.GetValue(TextBlock.TextDecorationsProperty);
		}
	
		private void setTextDecorations(TextDecorationCollection value) {
			this.SetValue(TextBlock.TextDecorationsProperty, value);
		}

		#endregion

		private static List<WrapStrategy> _DefaultWrapStrategies;

		/// <summary>
		/// Optional source of syllables for a word, used to hyphenate words that have no other
		/// fitting break.
		/// </summary>
		public static MultiLineBlockSyllableListCallback SyllableListCallback;

		/// <summary>
		/// Characters 0 through 32, that is the control characters and space; TrimLeft and
		/// TrimRight remove only these.
		/// </summary>
		private static readonly HashSet<char> _Whitespaces;

		private bool _TextWrapping = true;

		static MultiLineBlock()
		{
			_DefaultWrapStrategies = new List<WrapStrategy>();
			_Whitespaces = new HashSet<char>();

			// One strategy with the default table, block size 1 and hyphen "-".
			DefaultWrapStrategies.Add(new WrapStrategy());

			for (int b = 0; b <= 32; b++)
				_Whitespaces.Add((char)b);
		}

		public MultiLineBlock() {
			// Keeps cut or overflowing text from drawing outside the control.
			this.ClipToBounds = true;

			TextDecorations = new TextDecorationCollection();
		}

		/// <summary>
		/// Returns an empty array when no callback is set or when it returns null, so callers need
		/// no null check.
		/// </summary>
		private string[] SyllableList(string word)
		{
			if (SyllableListCallback != null)
				return SyllableListCallback(word) ?? new string[0];

			return new string[0];
		}

		/// <summary>
		/// Every measurement uses left-to-right flow, the current culture and the control's
		/// FontSize and Foreground, so widths match what OnRender draws.
		/// </summary>
		private FormattedText GetFormater(string text, Typeface tf)
		{
			return new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, tf, FontSize, Foreground);
		}

		/// <summary>
		/// With wrapping off or no strategies, the text becomes a single line. Otherwise each
		/// strategy fills a fresh list, and the first whose FormatResult is true is returned. If
		/// none fits, the lines of the last strategy are kept, and their last line is shortened to
		/// end in "...".
		/// </summary>
		private List<MultiLineLine> Format(string text, Size constraint, Typeface tf)
		{
			var result = new List<MultiLineLine>();
			result.Capacity = 0;
            List<WrapStrategy> wrapStrategies = DefaultWrapStrategies;

            if (wrapStrategies == null || wrapStrategies.Count == 0 || !TextWrapping)
			{
				var line = new MultiLineLine();
				line.Text = text;
				result.Add(line);

				FormattedText fNewLine = GetFormater(text, tf);

				// Trims one character at a time until the text plus "..." fits or the text is
				// empty. For example, "Hello" tries "Hello...", then "Hell..." and so on; an empty
				// t gives just "...", even if that is still too wide.
				if (fNewLine.Width > constraint.Width)
				{
					string t = line.Text;

					fNewLine = GetFormater(t + "...", tf);
					for (;
						fNewLine.Width > constraint.Width
						&& t.Length > 0;
						t = t.Substring(0, t.Length - 1),
						fNewLine = GetFormater(t + "...", tf))
						; // Do nothing

					line.Text = t + "...";
				}

				return result;
			}

			foreach (var strategy in wrapStrategies)
			{
				// Each strategy starts from an empty list, since the inner Format only appends.
				result.Clear();

				if (Format(text, constraint, strategy, result, tf).IsTrue())
					return result;
			}

			// When no lines were produced at all, a single "..." line is shown.
			if (result.Count == 0)
			{
				var line = new MultiLineLine();
				line.Text = "...";

				result.Add(line);
			}
			else
			{
				// The last line may be cut anywhere, not only at a break point, to make room for
				// the ellipsis.
				var line = result[result.Count - 1];
				string text2 = line.Text;

				for(FormattedText fNewLine = GetFormater(text2 + "...", tf);
					fNewLine.Width > constraint.Width
					&& text2.Length > 0;
					text2 = text2.Substring(0, text2.Length - 1),
					fNewLine = GetFormater(text2 + "...", tf))
					;// Do nothing

				line.Text = text2 + "...";
			}

			return result;
		}

        /// <summary>
        /// Appends the lines for one strategy to lines and tracks the y position as the sum of line
        /// heights. It clears FitsVertical and stops when a line would pass constraint.Height. It
        /// clears FitsHorizontal when a word cannot be broken to fit the width and is placed whole.
        /// </summary>
        private FormatResult Format(string text, Size constraint, WrapStrategy strategy, List<MultiLineLine> lines, Typeface tf)
		{
			FormatResult result = new FormatResult(true, true);

			double StartYPosition = 0.0;

			var linesWithoutLineFeed = new List<string>();

			int lineStartIndex = 0;

			// Create sorted list of lines, separated by line feed
			for (int i = 0; i < text.Length; i++)
			{
				// Splits on '\n' and drops a '\r' just before it, so "a\r\nb\n" gives "a" and "b".
				// A final line break adds no empty line, but "a\n\nb" keeps the empty middle line.
				if (text[i] == '\n')
				{
					if (i > 0 && text[i - 1] == '\r')
					{
						linesWithoutLineFeed.Add(text.Substring(lineStartIndex, i - 1 - lineStartIndex));
					}
					else
					{
						linesWithoutLineFeed.Add(text.Substring(lineStartIndex, i - lineStartIndex));
					}

					lineStartIndex = i + 1;
				}
			}

			if (lineStartIndex < text.Length)
				linesWithoutLineFeed.Add(text.Substring(lineStartIndex));

			// Create all lines
			string[] syllableList = new string[0];
			int nextSyllableListIndex = 0;
			// Keeps the syllable list across calls and fetches a new one only when word differs
			// from the syllables not yet used. Example: with ["ex","am","ple"] and
			// nextSyllableListIndex at 2 after "exam-" was placed, the word "ple" reuses the list.
			Action<string>SetSyllableList = delegate(string word) {
				string s = string.Empty;
				for (int i = nextSyllableListIndex; i < syllableList.Length; i++)
					s += syllableList[i];

				if (!s.Equals(word))
				{
					syllableList = SyllableList(word);
					nextSyllableListIndex = 0;
				}
			};
			foreach (string lineIndex in linesWithoutLineFeed)
			{
				string RestLine;
				string Line = RestLine = lineIndex;

				// Empty line
				if (Line.Length == 0)
				{
					// An empty line gets the height of a sample line of text. Unlike non-empty
					// lines, it is checked against the height even when it is the first line, and
					// an overflow ends the whole loop.
					FormattedText fNewLine = GetFormater("Wq_", tf);

					if (fNewLine.Height + StartYPosition > constraint.Height)
					{
						result.FitsVertical = false;
						break;
					}

					var line = new MultiLineLine();

					line.Text = Line;
					line.Position = new Point(0.0, StartYPosition);

					lines.Add(line);

					StartYPosition += fNewLine.Height;
				}
				else
				{
					// Remaining line on next line(s)
					string NextLine = "";

					// NextLine holds text carried to the start of the next output line, such as a
					// prefix character, an Xor character or the leftover of a block split; Line
					// holds the rest of the source line still to place.
					do
					{
						// When text is carried over, the untrimmed rest is used, so the spacing
						// right after the carried part is kept.
						if (NextLine.Length > 0)
						{
							Line = RestLine;
						}

						FormattedText fNewLine = GetFormater(NextLine + Line, tf);

						// The first line is always placed, even if it is taller than the
						// constraint, so that something is shown.
						if (lines.Count > 0 && fNewLine.Height + StartYPosition > constraint.Height)
						{
							result.FitsVertical = false;
							return result;
						}

						bool isTooWide = fNewLine.Width > constraint.Width;

						if (!isTooWide)
						{
							// No wrapping
							var line = new MultiLineLine();
							line.Text = NextLine + Line;
							line.Position = new Point(0.0, StartYPosition);

							lines.Add(line);
							StartYPosition += fNewLine.Height;

							NextLine = ""; Line = ""; RestLine = "";
							break;
						}
						else
						{
							// Wrapping necessary
							int bestWrapIndex = -1;
							string bestWrapString = "";
							string bestWrapResult = "";
							// Starts at the full length, so a line without any allowed break point
							// counts as one word.
							int bestWordPostfixIndex = Line.Length;
							string bestText = "";

							isTooWide = false;

							// Check wrapper
							WrapCursor cursor = new WrapCursor();

							// Break points are taken from left to right, and the loop stops at the
							// first one whose line is too wide, so the last fitting one, which is
							// the rightmost, wins.
							while (!isTooWide && !cursor.IsEOF)
							{
								strategy.NextWrapCursor(Line, cursor);

								if (!cursor.IsEOF)
								{
									// Wrapper found, try to wrap
									WrapResult wrapped = strategy.WrapStrings[cursor.WrapString].Wrap(cursor.WrapString, Line, cursor.Index);

									// Among all allowed break points, the smallest index plus
									// WordPostfix is kept as the end of the first word; for
									// example, a space at 5 gives 5 and a ',' at 3 gives 4, so 4
									// is kept.
									if (wrapped.CanWrap)
									{
										// Wrapping possible, update WordPostfix
										bestWordPostfixIndex = Math.Min(bestWordPostfixIndex, cursor.Index + wrapped.WordPostfix);

										// Calculate wrapped line part
										string partialLine = Line.Substring(0, cursor.Index);

										// Text carried from the previous break goes in front of
										// the part that would stay on this line.
										string LineToWrap = NextLine.Length > 0 ? NextLine + partialLine : partialLine;

										string wrappedLine;
										bool hasPostfix = wrapped.Postfix.Length > 0;
										// Without a postfix, trailing whitespace is neither
										// measured nor shown.
										if (hasPostfix)
											wrappedLine = LineToWrap + wrapped.Postfix;
										else
											// POSTFIX FOR XOR ... IF WRAPPED LINE DONT STAND TO GETHER
											// DONT USE THE SPACE AT THE END
											wrappedLine = TrimRight(LineToWrap);

										// Check length of wrapped line
										fNewLine = GetFormater(wrappedLine, tf);

										isTooWide = fNewLine.Width > constraint.Width;

										// An Xor character that fits as a postfix stays on this
										// line and is not repeated on the next.
										if (!isTooWide)
										{
											// Wrap partial line to prefix
											if (!wrapped.Xor)
												RestLine = wrapped.Prefix;
											else
												RestLine = "";
										}
										else if (wrapped.Xor && hasPostfix)
										{
											// POSTFIX FOR XOR ... IF WRAPPED LINE DONT STAND TO GETHER
											// DONT USE THE SPACE AT THE END
											wrappedLine = TrimRight(LineToWrap);

											// Check length of wrapped line
											fNewLine = GetFormater(wrappedLine, tf);

											isTooWide = fNewLine.Width > constraint.Width;

											if (! isTooWide)
											{
												// Wrap partial line to prefix
												RestLine = wrapped.Prefix;
											}
										}

										// Remembers this break; a later one that also fits
										// replaces it.
										if (!isTooWide)
										{
											// Use wrap position if no better wrap position is found
											bestWrapIndex = cursor.Index;
											bestWrapString = cursor.WrapString;
											bestWrapResult = wrappedLine;
										}
									}
								}
							}

							// Second pass, cutting inside a word. The word is the first word when
							// no break fits, or else the word after the best break, which ends at
							// the break that was too wide or at the end of the line.
							if (strategy.AllowLargeCharacterWrapping || strategy.AllowUnderscoreWrapping)
							{
								// No wrapper found -> wrap before big chars & underscore
								string SyllableCutWord;
								int AdditionalLineCharCount;
								string CurrentLeftWord;

								if (bestWrapIndex == -1)
								{
									SyllableCutWord = Line.Substring(0, bestWordPostfixIndex);
									AdditionalLineCharCount = 0;
									CurrentLeftWord = NextLine;

									SetSyllableList(SyllableCutWord);
								}
								else
								{
									// Index in Line just after the chosen break string;
									// CurrentLeftWord is the text that precedes the cut word on
									// the output line.
									AdditionalLineCharCount = bestWrapIndex + bestWrapString.Length;
									if (cursor.IsEOF)
										SyllableCutWord = Line.Substring(AdditionalLineCharCount);
									else
										SyllableCutWord = Line.Substring(AdditionalLineCharCount, cursor.Index - AdditionalLineCharCount);
									CurrentLeftWord = NextLine + Line.Substring(0, AdditionalLineCharCount);
								}
									
								string syllableWord = SyllableCutWord;

								SetSyllableList(syllableWord);

								if (strategy.AllowLargeCharacterWrapping || strategy.AllowUnderscoreWrapping)
								{
									int i = SyllableCutWord.Length - 1;

									isTooWide = true;

									// Scans backward from the end of the word for a camel-case or
									// underscore boundary, tries the part before it plus Hyphen,
									// and on failure goes on left of that boundary. Example with
									// "getValueFor": the 'F' at 8 gives "getValue-", and if that
									// is too wide, the 'V' at 3 gives "get-".
									while (isTooWide && i > 0)
									{
										char c = SyllableCutWord[i];

										bool testForLargeChar = strategy.AllowLargeCharacterWrapping && !Char.IsUpper(c);
										// If the word ends in an uppercase letter, the cut goes
										// before the run of uppercase letters that ends it;
										// otherwise it goes before the nearest uppercase letter.
										bool testForNextLargeChar = strategy.AllowLargeCharacterWrapping && Char.IsUpper(c);

										bool testForUnderscore = strategy.AllowUnderscoreWrapping && c != '_';
										// If the word ends in '_', those underscores are passed
										// first and the cut goes after the next underscore to the
										// left; otherwise the cut goes after the nearest
										// underscore.
										bool testForNextUnderscore = strategy.AllowUnderscoreWrapping && c == '_';

										int bestIndex = 0;

										for (i--; i >= 0; i--)
										{
											c = SyllableCutWord[i];

											if (testForLargeChar && Char.IsUpper(c))
											{
												bestIndex = i;
												break;
											}
											else if (testForNextLargeChar && !Char.IsUpper(c))
											{
												bestIndex = i + 1;
												break;
											}
											else if (testForNextUnderscore && c != '_')
											{
												// Open up L_Construct_Document => L_Construct
												testForNextUnderscore = false;
												testForUnderscore = true;
											}
											else if (testForUnderscore && c == '_')
											{
												bestIndex = i + 1;
												break;
											}
										}

										// A bestIndex of 0 means no boundary was found, because a
										// cut there would leave nothing before it.
										if (bestIndex > 0)
										{
											bestWordPostfixIndex = bestIndex;

											string SubLine = SyllableCutWord.Substring(0, bestIndex);
											string AdditionalLineCharList = CurrentLeftWord + SubLine + strategy.Hyphen;

											fNewLine = GetFormater(AdditionalLineCharList, tf);

											isTooWide = fNewLine.Width > constraint.Width;

											if (!isTooWide)
											{
												RestLine = "";

												bestWrapResult = AdditionalLineCharList;

												bestWrapIndex = AdditionalLineCharCount + bestIndex;
												bestWrapString = "";

												cursor.Index = bestWrapIndex;

												CurrentLeftWord += SubLine;
												AdditionalLineCharCount = bestWrapIndex;
												if (syllableWord.Equals(SyllableCutWord))
													syllableWord = SyllableCutWord.Substring(bestIndex);
											}
											else
												syllableWord = SubLine;

											// Goes on searching left of this boundary.
											i = bestIndex - 1;
										}
									}
								}

								// Third pass, by syllables: it runs only when the word is still
								// too wide and no non-blank break string was chosen.
								if (isTooWide && !string.IsNullOrWhiteSpace(syllableWord) && string.IsNullOrWhiteSpace(bestWrapString))
								{
									// Takes the syllables not yet used; they are used only when
									// together they spell syllableWord exactly.
									int subSList = syllableList.Length - nextSyllableListIndex;
									string[] sList = new string[subSList];
									for (int sLi = 0; sLi < subSList; sLi++)
										sList[sLi] = syllableList[nextSyllableListIndex + sLi];
									if (sList != null && sList.Length > 1 && string.Concat(sList).Equals(syllableWord))
									{
										// Tries the longest prefix of whole syllables first,
										// dropping one syllable each time: ["ex","am","ple"] tries
										// "exam-", then "ex-". A fit moves nextSyllableListIndex
										// past the syllables used.
										for (int i = sList.Length - 2, retry = 1; retry == 1 && i >= 0; i--)
										{
											System.Text.StringBuilder wordPart = new System.Text.StringBuilder();
											for (int j = 0; j <= i; j++)
												wordPart.Append(sList[j]);
											string subSyllabelList = wordPart.ToString();

											wordPart = new System.Text.StringBuilder();
											wordPart.Append(CurrentLeftWord);
											wordPart.Append(subSyllabelList);
											wordPart.Append(strategy.Hyphen);
											string cutLineList = wordPart.ToString();

											fNewLine = GetFormater(cutLineList, tf);

											retry = fNewLine.Width > constraint.Width ? 1 : 0;
											if (retry == 0)
											{
												RestLine = "";
												bestWrapResult = cutLineList;
												bestWrapIndex = AdditionalLineCharCount + subSyllabelList.Length;
												bestWrapString = "";
												cursor.Index = bestWrapIndex;
												nextSyllableListIndex = nextSyllableListIndex + i + 1;
											}
										}
									}
								}
							}

							// Last resort: splits the first word by width into a piece of at least
							// one block size.
							if (bestWrapIndex == -1)
							{
								// No wrapping before big chars or underscore or remaining text too wide -> wrap after block size
								if (strategy.BlockSizes.Count > 0)
								{
									string lineToCheck = NextLine + Line.Substring(0, bestWordPostfixIndex);
									isTooWide = true;

									foreach (int blockSizeIndex in strategy.BlockSizes)
									{
										string splitLine = "";
										if (blockSizeIndex < bestWordPostfixIndex)
										{
											// The block fits? -> add one character at a time
											fNewLine = GetFormater(lineToCheck.Substring(0, blockSizeIndex), tf);
											if (fNewLine.Width <= constraint.Width)
											{
												// It does! The first block fits.
												fNewLine = GetFormater(lineToCheck, tf);
												// The average character width estimates how much
												// fits. A 21-character text 220 wide gives 220/22 =
												// 10, and a width of 100 then gives 100/10 - 1 = 9
												// characters, at least the block size and at most
												// one less than the text length.
												double charSize = fNewLine.Width / (lineToCheck.Length + 1);
												int OptimisticFitsLength = Math.Min(Math.Max(blockSizeIndex, (int)(constraint.Width / charSize) - 1), lineToCheck.Length - 1);
												splitLine = lineToCheck.Substring(0, OptimisticFitsLength);
												fNewLine = GetFormater(splitLine + strategy.Hyphen, tf);
												isTooWide = fNewLine.Width > constraint.Width;
												if (isTooWide)
												{
													// It to to wide, reduce it by one letter
													while (isTooWide && splitLine.Length > blockSizeIndex)
													{
														bool deleteOneChar = true;
														charSize = fNewLine.Width / (splitLine.Length + 1);
														int tooManyChar = (int)((fNewLine.Width - constraint.Width) / charSize);
														// When more than two characters are over, it jumps
														// back by the estimated excess, but not below the
														// block size and only if the shorter piece would
														// still be too wide; otherwise it drops one
														// character, so it never cuts more than needed.
														if (tooManyChar > 2 && splitLine.Length > 3)
														{
															int NoOfCharsToUse = splitLine.Length - tooManyChar;
															if (NoOfCharsToUse < blockSizeIndex)
															{
																tooManyChar = splitLine.Length - blockSizeIndex;
																NoOfCharsToUse = blockSizeIndex;
															}

															string OptSplitLine = splitLine.Substring(0, NoOfCharsToUse);
															fNewLine = GetFormater(OptSplitLine + strategy.Hyphen, tf);
															if (fNewLine.Width > constraint.Width)
															{
																splitLine = splitLine.Substring(0, splitLine.Length - tooManyChar);
																deleteOneChar = false;
															}
														}

														if (deleteOneChar)
															splitLine = splitLine.Substring(0, splitLine.Length - 1);

														fNewLine = GetFormater(splitLine + strategy.Hyphen, tf);
														isTooWide = fNewLine.Width > constraint.Width;
													}
												}
												else
												{
													charSize = fNewLine.Width / (splitLine.Length + 1);
													// If the estimate leaves room for another character,
													// the piece grows one letter at a time while it
													// still fits with the hyphen.
													if (charSize * (splitLine.Length + 2) <= constraint.Width)
													{
														bool OneLetterMore = true;
														while (OneLetterMore)
														{
															string SubSplitLine = lineToCheck.Substring(0, splitLine.Length + 1);
															fNewLine = GetFormater(SubSplitLine + strategy.Hyphen, tf);
															OneLetterMore = fNewLine.Width <= constraint.Width;
															if (OneLetterMore)
																splitLine = SubSplitLine;
														}
													}
												}
											}
										}

										// Subtracting the carried text turns the split length into
										// a position in Line.
										bestWrapIndex = splitLine.Length - NextLine.Length;
										// No hyphen is added when the next character is itself a
										// break string.
										if (bestWrapIndex >= 0 && !strategy.WrapStrings.ContainsKey(Line.Substring(bestWrapIndex, 1)))
											bestWrapResult = splitLine + strategy.Hyphen;
										else
											bestWrapResult = splitLine;

										bestWrapString = "";
										// A split inside the carried text keeps the unused rest of
										// it for the next line.
										if (bestWrapIndex < 0)
										{
											bestWrapIndex = 0;
											RestLine = NextLine.Substring(splitLine.Length);
										}
										else
											RestLine = "";

										cursor.Index = bestWrapIndex;

										if (!isTooWide)
											break;
									}
								}

								// Nothing fitted, so the whole first word is put on the line
								// anyway and FitsHorizontal is cleared.
								if (bestWrapIndex <= 0)
								{
									// Wrapping not possible, too wide
									bestWrapIndex = bestWordPostfixIndex;
									bestWrapString = "";
									bestWrapResult = NextLine + Line.Substring(0, bestWordPostfixIndex);
									RestLine = "";

									result.FitsHorizontal = false;

									cursor.Index = bestWrapIndex;
								}
							}

							// Wrap
							MultiLineLine newLine = new MultiLineLine();

							newLine.Text = bestWrapResult;
							newLine.Position = new Point(0.0, StartYPosition);

							lines.Add(newLine);
							// Advances by the height of the text measured last.
							StartYPosition += fNewLine.Height;

							// Carried text, such as a prefix, an Xor character or a block
							// leftover, becomes the start of the next line.
							NextLine = RestLine;

							// Skips the break string itself: for a whitespace break the space is
							// dropped, and for a prefix break the character is already in
							// NextLine.
							RestLine = Line.Substring(bestWrapIndex + bestWrapString.Length);
							Line = TrimLeft(RestLine);
						}
					} while (Line.Length > 0);

					// Carried text left after the last piece gets a line of its own.
					if (!string.IsNullOrEmpty(NextLine))
					{
						// remains last part
						lines.Add(new MultiLineLine() { Text = NextLine, Position = new Point(0.0, StartYPosition) });
							System.Windows.Media.FormattedText fNewLine = GetFormater(NextLine, tf);
							StartYPosition += fNewLine.Height;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Removes trailing characters 0 to 32; it returns the same string when there are none, and
		/// "" when every character is one of them.
		/// </summary>
		private static string TrimRight(string line)
		{
			for (int i = line.Length - 1; i >= 0; i--)
			{
				if (!_Whitespaces.Contains(line[i]))
				{
					if (i == line.Length - 1)
						return line;

					return line.Substring(0, i + 1);
				}
			}

			return "";
		}

		/// <summary>
		/// Removes leading characters 0 to 32; it returns the same string when there are none, and
		/// "" when every character is one of them.
		/// </summary>
		private static string TrimLeft(string line)
		{
			for (int i = 0; i < line.Length; i++)
				if (!_Whitespaces.Contains(line[i]))
				{
					if (i == 0)
						return line;

					return line.Substring(i);
				}

			return "";
		}

		#region Rendering

		/// <summary>
		/// Lines from the last MeasureOverride; OnRender only draws these.
		/// </summary>
		private List<MultiLineLine> LineList = new List<MultiLineLine>();

		/// <summary>
		/// Formats against the available size, then reports the widest line and the summed heights,
		/// rounded up and capped at the available size.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			double width = 0;
			double height = 0;

			Typeface tf = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);

			LineList = Format(Text, availableSize, tf);

			foreach (MultiLineLine line in LineList)
			{
				var fNewLine = GetFormater(line.Text, tf);

				// Empty lines are measured with sample text to get a line height.
				height += string.IsNullOrEmpty(line.Text) ? GetFormater("W_q", tf).Height : fNewLine.Height;
				width = Math.Max(width, fNewLine.Width);
			}

			width = Math.Ceiling(width);
			height = Math.Ceiling(height);

			return new Size(Math.Min(width, availableSize.Width), Math.Min(height, availableSize.Height));
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			base.OnRender(drawingContext);

			Typeface tf = new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch);

			foreach (MultiLineLine line in this.LineList) {
				var fNewLine = GetFormater(line.Text, tf);
				if (this.TextDecorations != null) {
					fNewLine.SetTextDecorations(this.TextDecorations);
				}
				fNewLine.TextAlignment = this.TextAlignment;

				Point position = line.Position;
				// Right and center alignment are laid out relative to the drawing point, so X is
				// set to the control's right edge or to its center.
				switch (this.TextAlignment) {
				case TextAlignment.Right:
					position.X = this.ActualWidth;
					break;
				case TextAlignment.Center:
					position.X = this.ActualWidth / 2;
					break;
				default:
					break;
				}

				drawingContext.DrawText(fNewLine, position);
			}
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			// Changes to text, decorations or alignment cause a new measure and therefore a new
			// layout.
			if (e.Property == TextBlock.TextProperty
				|| e.Property == TextBlock.TextDecorationsProperty
				|| e.Property == TextBlock.TextAlignmentProperty)
				InvalidateMeasure();
		}

		#endregion
	}

	/// <summary>
	/// One output line: its text and its top-left point, whose Y is the sum of the heights of the
	/// lines above it.
	/// </summary>
	public class MultiLineLine
	{
		public virtual string Text
		{
			get
			{
				return _Text;
			}
			set
			{
				_Text = value;
			}
		}

		public virtual Point Position
		{
			get
			{
				return _Position;
			}
			set
			{
				_Position = value;
			}
		}

		private string _Text;
		private Point _Position;
	}
}
