using System;

namespace SOLNONEX.Office.Editor.DifferenceEngine
{
    /// <summary>
    /// Interface used to define a repository of text lines to diff
    /// </summary>
    public interface IDiffList
    {
        /// <summary>
        /// GetByIndex accepts indices from 0 to Count() - 1.
        /// </summary>
        int Count();
        IComparable GetByIndex(int index);
    }
}
