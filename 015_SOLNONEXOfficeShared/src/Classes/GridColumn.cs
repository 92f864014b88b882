/*
 * Holds a grid column's name, identifier and visibility flag; after construction only the
 * visibility can change.
 */
namespace SOLNONEX.Office.Shared.Classes
{
    public class GridColumn
    {
        public bool Visible { get; set; }
        public string Identifier { get; private set;}
        public string Name { get; private set; }

        public GridColumn(string name, string identifier, bool visible)
        {
            Visible = visible;
            Identifier = identifier;
            Name = name;
        }
    }
}
