using SOLNONEX.Office.Shared.Interfaces;
using System;

namespace SOLNONEX.Office.Shared.Exceptions {
    /// <summary>
    /// Exception to be returned when edit was not allowed.
    /// </summary>
    public class EditNotAllowedException : Exception {
        public ITableElement Element { get; private set; }

        public EditNotAllowedException(ITableElement element, string message) : base(message) {
            Element = element;
        }

    }
}
