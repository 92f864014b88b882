/*
 * Carries the new and old building block strings to handlers of a change event; both are set only
 * by the constructor and are read-only elsewhere.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace SOLNONEX.Office.IR4E.Utils.Helpers
{
    /// <summary>
    /// Event for BBT change
    /// </summary>
    public class ExcelBBTChangedEventArgs : EventArgs
    {
        public string NewBuildingBlock { get; private set; }
        public string OldBuildingBlock { get; private set; }

        public ExcelBBTChangedEventArgs(string newBBT, string oldBBT)
        {
            this.NewBuildingBlock = newBBT;
            this.OldBuildingBlock = oldBBT;
        }
    }
}
