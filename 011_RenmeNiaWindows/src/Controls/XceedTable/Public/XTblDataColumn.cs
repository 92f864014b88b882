using System.Data;

namespace RenmeNia.Windows.Controls.XceedTable.Public {
    /// <summary>
    /// A column of an ExtDataTable: its values are XTblCells of one kind.
    /// </summary>
    public class XTblDataColumn : DataColumn {
        public XTblDataColumn(string columnName, string caption, XTblCellType cellType)
            : base(columnName, typeof(XTblCell)) {
            Caption = caption;
            CellType = cellType;
        }

        public XTblCellType CellType { get; }

        /// <summary>
        /// Called when a button of one of the column's cells is pressed.
        /// </summary>
        public XTblButtonPressDelegate ButtonPress { get; set; }
    }
}
