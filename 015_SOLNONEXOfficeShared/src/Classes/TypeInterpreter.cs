using System.Collections.Generic;

namespace SOLNONEX.Office.Shared.Classes
{
    /// <summary>
    /// An element type of a model with the stereotypes that belong to it, as offered in the type
    /// filters and the new-element window.
    /// </summary>
    public class TypeInterpreter
    {
        public string Name { get; set; }
        public string FilterName { get; set; }
        public List<string> Stereotypes { get; set; }
        public string AssociatedImage { get; set; }
        public bool IsDisplayed { get; set; }

        public TypeInterpreter()
        {
            Stereotypes = new List<string>();
        }

        public override string ToString()
        {
            return FilterName ?? Name;
        }
    }
}
