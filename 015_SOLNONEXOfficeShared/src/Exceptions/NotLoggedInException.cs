/*
 * An exception that carries an IModel. The property ModelName holds the model object itself, not a
 * string.
 */
using SOLNONEX.Office.Shared.Interfaces;
using System;

namespace SOLNONEX.Office.Shared.Exceptions {
    public class NotLoggedInException : Exception {

        public IModel ModelName { get; private set; }

        public NotLoggedInException(string message, IModel model) : base(message) {
            ModelName = model;
        }
    }
}
