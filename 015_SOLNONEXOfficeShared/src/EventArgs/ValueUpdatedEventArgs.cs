/*
 * Event data naming a table cell and the name of one of its properties. Both are set once in the
 * constructor and are read-only afterwards.
 */
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.Shared.EventArgs {
    public class ValueUpdatedEventArgs : System.EventArgs {
        public ITableCell Cell { get; private set; }
        public string PropertyName { get; private set; }

        public ValueUpdatedEventArgs(ITableCell cell, string propertyName) {
            Cell = cell;
            PropertyName = propertyName;
        }
    }
}
