/*
 * Gives handlers of an Excel selection change the start and end cell points of the new selection
 * and its interop Range, all fixed at construction; the alias makes Range mean the Excel type.
 */
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using System;

namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    /// <summary>
    /// Events for Excel selection change
    /// </summary>
    public class ExcelSelectionChangedEventArgs : EventArgs
    {
        public CellPoint NewStart { get; private set; }
        public CellPoint NewEnd { get; private set; }
        public Range NewRange { get; private set; }

        public ExcelSelectionChangedEventArgs(CellPoint newStart, CellPoint newEnd, Range newRange)
        {
            this.NewStart = newStart;
            this.NewEnd = newEnd;
            this.NewRange = newRange;
        }
    }
}
