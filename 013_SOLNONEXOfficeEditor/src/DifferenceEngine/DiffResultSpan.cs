namespace SOLNONEX.Office.Editor.DifferenceEngine
{
    /// <summary>
    /// A run of items that the diff found unchanged, replaced, deleted from the source or added in
    /// the destination.
    /// </summary>
    internal class DiffResultSpan
    {
        public DiffResultSpanStatus Status { get; private set; }
        public int SourceIndex { get; private set; }
        public int DestIndex { get; private set; }
        public int Length { get; private set; }

        public DiffResultSpan(DiffResultSpanStatus status, int sourceIndex, int destIndex, int length)
        {
            Status = status;
            SourceIndex = sourceIndex;
            DestIndex = destIndex;
            Length = length;
        }
    }
}
