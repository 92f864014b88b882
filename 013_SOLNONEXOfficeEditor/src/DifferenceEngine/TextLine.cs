using System;

namespace SOLNONEX.Office.Editor.DifferenceEngine
{
    /// <summary>
    /// One line (or word) of a text to diff; two lines match when their texts are equal.
    /// </summary>
    public class TextLine : IComparable
    {
        public string Line { get; private set; }

        public TextLine(string line)
        {
            Line = line ?? string.Empty;
        }

        public int CompareTo(object obj)
        {
            return string.CompareOrdinal(Line, ((TextLine)obj).Line);
        }
    }
}
