/*
 * Editable cell contract that raises property change notifications and clones itself as another
 * ITableCell. It carries name, value, info text, possible values, type, identifier, UUID, flags
 * for read-only, null, changed and new lines, and a read-only link to its ITableElement.
 * UpdateFromSource takes its values from another cell.
 */
using SOLNONEX.Office.Shared.Enums;
using System.Collections.Generic;
using System.ComponentModel;

namespace SOLNONEX.Office.Shared.Interfaces
{
    public interface ITableCell: INotifyPropertyChanged, ICloneable<ITableCell>
    {
        string Name { get; set; }
        string Value { get; set; }
        string Info { get; set; }
        List<string> PossibleValues { get; set; }
        bool IsSingleValue { get; }
        bool IsNull { get; set; }
        TYPE Type { get; set; }
        bool IsReadOnly { get; set; }
        bool HasChanged { get; set; }
        ITableElement TableElement { get; }
        void UpdateFromSource(ITableCell cell);
        bool IsIdentifiedByUuidOfKVattr(string identifier);
        string Identifier { get; set; }
        bool AcceptsNewLine { get; set; }
        string UUID { get; set; }
    }
}
