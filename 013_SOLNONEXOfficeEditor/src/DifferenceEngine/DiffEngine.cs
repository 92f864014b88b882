using System.Collections;

namespace SOLNONEX.Office.Editor.DifferenceEngine
{
    /// <summary>
    /// Compares two lists by their longest common subsequence and reports the runs between them.
    /// Every level gives the exact result.
    /// </summary>
    internal class DiffEngine
    {
        private IDiffList _source;
        private IDiffList _dest;
        private int[,] _common;

        public void ProcessDiff(IDiffList source, IDiffList destination, DiffEngineLevel level)
        {
            _source = source;
            _dest = destination;
            int n = source.Count();
            int m = destination.Count();
            // _common[i, j]: length of the longest common subsequence of source[i..] and dest[j..].
            _common = new int[n + 1, m + 1];
            for (int i = n - 1; i >= 0; i--)
            {
                for (int j = m - 1; j >= 0; j--)
                {
                    _common[i, j] = Matches(i, j)
                        ? _common[i + 1, j + 1] + 1
                        : System.Math.Max(_common[i + 1, j], _common[i, j + 1]);
                }
            }
        }

        /// <summary>
        /// The runs of the last comparison as <see cref="DiffResultSpan"/> items, in order.
        /// </summary>
        public ArrayList DiffReport()
        {
            var report = new ArrayList();
            int n = _source.Count();
            int m = _dest.Count();
            int i = 0, j = 0;
            while (i < n || j < m)
            {
                if (IsCommon(i, j))
                {
                    int start = i, destStart = j;
                    while (IsCommon(i, j)) { i++; j++; }
                    report.Add(new DiffResultSpan(DiffResultSpanStatus.NoChange, start, destStart, i - start));
                    continue;
                }
                // Between two common runs, source items are deleted and destination items added.
                int deleteStart = i, addStart = j;
                while ((i < n || j < m) && !IsCommon(i, j))
                {
                    if (j >= m || (i < n && _common[i + 1, j] >= _common[i, j + 1])) { i++; } else { j++; }
                }
                int deleted = i - deleteStart, added = j - addStart;
                int replaced = System.Math.Min(deleted, added);
                if (replaced > 0) { report.Add(new DiffResultSpan(DiffResultSpanStatus.Replace, deleteStart, addStart, replaced)); }
                if (deleted > replaced) { report.Add(new DiffResultSpan(DiffResultSpanStatus.DeleteSource, deleteStart + replaced, -1, deleted - replaced)); }
                if (added > replaced) { report.Add(new DiffResultSpan(DiffResultSpanStatus.AddDestination, -1, addStart + replaced, added - replaced)); }
            }
            return report;
        }

        private bool IsCommon(int sourceIndex, int destIndex)
        {
            return sourceIndex < _source.Count() && destIndex < _dest.Count() && Matches(sourceIndex, destIndex)
                && _common[sourceIndex, destIndex] == _common[sourceIndex + 1, destIndex + 1] + 1;
        }

        private bool Matches(int sourceIndex, int destIndex)
        {
            return _source.GetByIndex(sourceIndex).CompareTo(_dest.GetByIndex(destIndex)) == 0;
        }
    }
}
