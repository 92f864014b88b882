using System;

namespace SOLNONEX.Office.Shared.Exceptions {
    /// <summary>
    /// Exception to be returned when no tab element was found.
    /// </summary>
    public class TabElementNotFoundException : Exception {
        public TabElementNotFoundException(string message) : base(message) { }
    }
}
