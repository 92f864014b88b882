/*
 * An exception that carries the ITableElement involved and a SyncronizationError value, so
 * handlers can branch on the error kind without parsing the message.
 */
using SOLNONEX.Office.Shared.Interfaces;
using SOLNONEX.Office.Shared.Enums;
using System;

namespace SOLNONEX.Office.Shared.Exceptions {
    public class SyncronizationFailedException : Exception {
        public ITableElement Element { get; private set; }

        public SyncronizationError Error { get; private set; }

        /// <summary>
        /// The argument order is element, then message, then error type.
        /// </summary>
        public SyncronizationFailedException(ITableElement element, string message, SyncronizationError errorType) : base(message) {
            Element = element;
            Error = errorType;
        }

    }
}
