using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Util.Document
{
    /// <summary>
    /// Utilities for TableRows and TableCells
    /// </summary>
    public static class TableUtils
    {
        #region TableRow creator
        /// <summary>
        /// Create a new default TableRow
        /// </summary>
        /// <param name="colCnt">Specify the amount of columns for this row</param>
        /// <returns>The created row</returns>
        public static TableRow CreateRow(int colCnt)
        {
            // Every cell spans one row and one column, so colCnt cells fill exactly colCnt table
            // columns.
            TableRow row = new TableRow();
            for (int i = 0; i < colCnt; i++)
            {
                row.Cells.Add(TableUtils.CreateCell());
            }
            return row;
        }
        #endregion

        #region TableCell creator

        /// <summary>
        /// Create a TableCell with RowSpan and ColSpan
        /// </summary>
        /// <param name="rowSpan">RowSpan to use for the new cell</param>
        /// <param name="colSpan">ColSpan to use for the new cell</param>
        /// <returns>The created cell</returns>
        public static TableCell CreateCell(int rowSpan, int colSpan)
        {
            TableCell cell = TableUtils.CreateCell();
            cell.RowSpan = rowSpan;
            cell.ColumnSpan = colSpan;

            return cell;
        }

        /// <summary>
        /// Create a default TableCell
        /// </summary>
        /// <returns>The created cell</returns>
        public static TableCell CreateCell()
        {
            // Each cell starts with an empty paragraph to hold the caret and content.
            Paragraph pc = new Paragraph();
            TableCell cell = new TableCell(pc)
                                 {
                                     BorderThickness = new Thickness(1),
                                     BorderBrush = Brushes.Black,
                                     Padding = new Thickness(2),
                                 };
            return cell;
        }
        #endregion
    }
}
