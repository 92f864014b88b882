using SOLNONEX.Office.Shared.Interfaces;
using System;

namespace SOLNONEX.Office.Shared.Exceptions {
    /// <summary>
    /// Exception to be returned when no model was found.
    /// </summary>
    public class ModelNotFoundException : Exception {
        public IModel Model { get; private set; }

        public ModelNotFoundException(string message, IModel model) : base(message) {
            Model = model;
        }
    }
}
