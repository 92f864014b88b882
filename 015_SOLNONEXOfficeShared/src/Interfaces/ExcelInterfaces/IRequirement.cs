/*
 * Requirement contract that adds start and end row and column bounds to the UUID, Template and
 * stereotype UUID it inherits.
 */
using SOLNONEX.Office.Shared.Interfaces.BaseInterfaces;

namespace SOLNONEX.Office.Shared.Interfaces.ExcelInterfaces
{
    public interface IRequirement : IADClientAble
    {
        int RowStart { get; }
        int RowEnd { get; }
        int ColStart { get; }
        int ColEnd { get; }
    }
}
