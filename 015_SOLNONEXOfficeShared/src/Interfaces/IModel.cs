/*
 * Model description with name, model type and repository, plus a read-only ComboName.
 */
using SOLNONEX.Office.Shared.Enums;

namespace SOLNONEX.Office.Shared.Interfaces
{
    public interface IModel
    {
        string Name { get; set; }
        ModelType ModelType { get; set; }
        string Repository { get; set; }
        string ComboName { get; }
    }
}
