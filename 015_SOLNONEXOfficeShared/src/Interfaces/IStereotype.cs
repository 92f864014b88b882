/*
 * Stereotype contract: name, UUID, owning model, element type, type image, property names, and
 * cells in a string-keyed dictionary, with GetCellIdentifier mapping one identifier string to
 * another.
 */
using System.Collections.Generic;

namespace SOLNONEX.Office.Shared.Interfaces
{
    public interface IStereotype 
    {
        List<string> Properties { get; }
        Dictionary<string, ITableCell> Cells { get; set; }
        string Name { get; }
        IModel Model { get; }
        string GetCellIdentifier(string identifier);
        string TypeOfElement { get; }
        string TypeImage { get; }
        string Uuid { get; }
    }
}
