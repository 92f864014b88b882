/*
 * An exception that carries an ITableElement together with its message, so a handler can tell
 * which element was involved.
 */
using SOLNONEX.Office.Shared.Interfaces;
using System;

namespace SOLNONEX.Office.Shared.Exceptions {
    public class InsertTableElementException : Exception {
        public ITableElement Element { get; private set; }

        public InsertTableElementException(ITableElement element, string message) : base(message) {
            Element = element;
        }
    }
}
