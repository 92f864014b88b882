/*
 * Pairs a word and its position with start and end TextPointers, rejecting null or negative
 * arguments at construction.
 */
using System;
using System.Windows.Documents;

namespace SOLNONEX.Office.Editor
{
	class TextPosition
	{
		public string Word { get; set; }
		public int Position { get; set; }
		public TextPointer PointerStart { get; set; }
		public TextPointer PointerEnd { get; set; }

		public TextPosition(string c, int pos, TextPointer p, TextPointer p2)
		{
			if(c == null)
			{
				throw new ArgumentNullException("c");
			}

			// Zero passes this check; the public setters skip all these checks, so later
			// assignment can break them.
			if(pos < 0)
			{
				throw new ArgumentOutOfRangeException("pos");
			}

			if(p == null)
			{
				throw new ArgumentNullException("p");
			}

			if(p2 == null)
			{
				throw new ArgumentNullException("p2");
			}

			this.Word = c;
			this.Position = pos;
			this.PointerStart = p;
			this.PointerEnd = p2;
		}
	}
}
