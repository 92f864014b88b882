using System;

namespace SOLNONEX.Office.Shared.Exceptions {
    /// <summary>
    /// Exception to be returned when no cell was found.
    /// </summary>
    public class CellNotFoundException : Exception {
        public CellNotFoundException(string message) : base(message) { }
    }
}
