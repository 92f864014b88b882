using System.Data;

namespace RenmeNia.Windows.Controls.XceedTable.Data {
    /// <summary>
    /// The table behind an XTableControl: its columns are XTblDataColumns, its values XTblCells.
    /// </summary>
    public class ExtDataTable : DataTable {
    }
}
