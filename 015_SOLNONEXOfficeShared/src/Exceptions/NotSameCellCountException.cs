using System;

namespace SOLNONEX.Office.Shared.Exceptions {
    /// <summary>
    /// Exception to be returned when the cell counts differ.
    /// </summary>
    public class NotSameCellCountException : Exception {
        public NotSameCellCountException(string message) : base(message) {
        }
    }
}
