/*
 * An exception that carries the IModel involved together with the message; both are fixed at
 * construction.
 */
using SOLNONEX.Office.Shared.Interfaces;
using System;

namespace SOLNONEX.Office.Shared.Exceptions {
    public class ModelHasLoginException : Exception {
        public IModel Model { get; private set; }

        public ModelHasLoginException(IModel model, string message) : base(message) {
            Model = model;
        }
    }
}
