using System.IO;
using SOLNONEX.Office.Shared.Interfaces;

namespace SOLNONEX.Office.Shared.Classes
{
    /// <summary>
    /// A named building block (template) and its stored content.
    /// </summary>
    public class BuildingBlock : IBuildingBlock
    {
        public string Name { get; set; }
        public Stream Content { get; set; }

        public string GetName
        {
            get { return Name; }
        }
    }
}
