using System;
using System.Collections.Generic;
using System.Drawing;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;

namespace SOLNONEX.Office.ApplicationController.Classes.GenericTypes
{
    /// <summary>
    /// Describes one exchangeable element type; the base class finds no elements, and
    /// GenericTypeClass supplies the real query.
    /// </summary>
    public class GenericType
    {
        /// <summary>
        /// Starts as an empty list so Contains checks are safe, but the setter can still replace it
        /// with null.
        /// </summary>
        private List<string> _offlineTemplateList = new List<string>();

        /// <summary>
        /// This has no default; a null value makes Contains and the [0] fallback in KnownType
        /// throw. Order sets lookup priority.
        /// </summary>
        public List<string> FlowFieldIdentifier { get; set; }
        
        /// <summary>
        /// Gets or sets the default image.
        /// </summary>
        /// <value>
        /// The default image.
        /// </value>
        public Bitmap DefaultImage { get; set; }

        /// <summary>
        /// Gets or sets the offline templates.
        /// </summary>
        /// <value>
        /// The offline templates.
        /// </value>
        public List<string> OfflineTemplateList
        {
            get => _offlineTemplateList;
            set => _offlineTemplateList = value;
        }

        /// <summary>
        /// Gets the type of the internationalized.
        /// </summary>
        /// <value>
        /// The type of the internationalized.
        /// </value>
        public string InternationalizedText { get; protected set; }

        public string FilterText { get; set; }

        /// <summary>
        /// Gets the type of the original.
        /// </summary>
        /// <value>
        /// The type of the original.
        /// </value>
        public Type Type { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether [wants text].
        /// </summary>
        /// <value>
        /// <c>true</c> if [wants text]; otherwise, <c>false</c>.
        /// </value>
        public bool WantsText { get; protected set; }

        /// <summary>
        /// Gets all elements.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns></returns>
        public virtual List<ADClientAble> GetAllElements(Model model)
        {
            return new List<ADClientAble>();
        }
    }
}
