using System;
using SOLNONEX.Office.Shared.Classes;

namespace SOLNONEX.Office.ApplicationController.Classes
{
    /// <summary>
    /// Model for serialisation
    /// </summary>
    [Serializable]
    internal class ModelElement : Model
    {
        /// <summary>
        /// The model
        /// </summary>
        [NonSerialized]
        private RenmeNia.API.srv.Model _model;

        /// <summary>
        /// Gets the innovator service.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public RenmeNia.API.srv.Model Model => _model;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModelElement"/> class.
        /// </summary>
        /// <param name="model">The model.</param>
        public ModelElement(RenmeNia.API.srv.Model model) : base(model.Name, Shared.Enums.ModelType.Inox, model.Server.Name)
        {
            // The live model is NonSerialized; after deserialization Model is null and only the
            // base name, type and server name remain.
            _model = model;
        }
    }
}
