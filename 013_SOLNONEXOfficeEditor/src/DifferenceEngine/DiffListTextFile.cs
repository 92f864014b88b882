using System;
using System.Collections;
using System.Collections.Generic;

namespace SOLNONEX.Office.Editor.DifferenceEngine
{
    /// <summary>
    /// Container holding a list of lines to diff
    /// </summary>
    public class DiffListTextFile : IDiffList
    {
        private readonly ArrayList _words = new ArrayList();

        public DiffListTextFile(List<string> words)
        {
            foreach (string s in words)
            {
                // Each string becomes one TextLine, so Count equals the number of input strings; a
                // null list throws here.
                _words.Add(new TextLine(s));
            }
        }

        /// <summary>
        /// Get the count of the lines in the source.
        /// </summary>
        public int Count()
        {
            return _words.Count;
        }

        /// <summary>
        /// Get one instance of the line from the collection by index.
        /// </summary>
        /// <param name="index">Index of the line to retrieve</param>
        /// <returns>The line instance.</returns>
        public IComparable GetByIndex(int index)
        {
            // The cast throws if an element is not a TextLine, and an index outside 0 to Count() -
            // 1 throws.
            return (TextLine)_words[index];
        }
    }
}
