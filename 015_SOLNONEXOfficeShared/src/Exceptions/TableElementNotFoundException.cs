using System;

namespace SOLNONEX.Office.Shared.Exceptions {
    /// <summary>
    /// Exception to be returned when no table element was found.
    /// </summary>
    public class TableElementNotFoundException : Exception {
        public TableElementNotFoundException(string message) : base(message) { }
    }
}
