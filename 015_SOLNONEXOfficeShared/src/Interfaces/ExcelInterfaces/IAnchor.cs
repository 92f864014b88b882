/*
 * Ties one settable model to a get-only list of requirements under it.
 */
using System.Collections.Generic;

namespace SOLNONEX.Office.Shared.Interfaces.ExcelInterfaces
{
    public interface IAnchor
    {
        IModel Model { get; set; }
        List<IRequirement> ItemsUnder { get; }
    }
}
