/*
 * Describes a stereotype by name, UUID, element type and owning model, plus a map of table cells.
 * GetCellIdentifier looks through those cells and returns the key of the first one whose
 * Identifier or UUID matches.
 */
using System.Collections.Generic;
using System.Linq;

namespace SOLNONEX.Office.Shared.Classes
{
    public class Stereotype : Interfaces.IStereotype
    {
        private Dictionary<string, Interfaces.ITableCell> _cells = new Dictionary<string, Interfaces.ITableCell>();
        public Dictionary<string, Interfaces.ITableCell> Cells { get { return _cells; } set { _cells = value; } }
        public string Name { get; set; }
        public string Uuid { get; set; }
        
        public virtual string TypeImage { get; set; }
        public string TypeOfElement { get; set; }
        public List<string> Properties { get; protected set; }
        public Interfaces.IModel Model { get; set; }

        public string GetCellIdentifier(string identifier)
        {
            // When no cell matches, FirstOrDefault returns a default pair whose key is null.
            return Cells.FirstOrDefault(p => p.Value.Identifier == identifier || p.Value.UUID == identifier).Key;
        }
    }
}
