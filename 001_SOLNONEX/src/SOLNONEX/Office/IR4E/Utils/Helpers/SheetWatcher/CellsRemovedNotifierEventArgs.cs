/*
 * Carries the Excel worksheet that cells were removed from as event data; the sheet is set once
 * and stays read-only.
 */
using System;

namespace SOLNONEX.Office.IR4E.Utils.Helpers.SheetWatcher
{
    public class CellsRemovedNotifierEventArgs : EventArgs
    {
        public CellsRemovedNotifierEventArgs(Microsoft.Office.Interop.Excel.Worksheet sheet)
        {
            Sheet = sheet;
        }

        public Microsoft.Office.Interop.Excel.Worksheet Sheet { get; private set; }
    }
}
