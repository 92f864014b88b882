using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using RenmeNia.Util.ConfigurationFile;
using RenmeNia.Util.Public;

namespace RenmeNia.Util.Document
{
    /// <summary>
    /// Extension helper class to handle tables in a rich text box
    /// </summary>
    public static class TableExtensions
    {
        #region Get Rows and Columns
        /// <summary>
        /// Sums rows over all row groups, so a header group created by ToggleHeader is counted as
        /// well.
        /// </summary>
        internal static int GetRowCount(this Table tbl)
        {
            int rCnt = 0;
            foreach (TableRowGroup rg in tbl.RowGroups)
            {
                int rc = rg.Rows.Count;
                rCnt += rc;
            }
            return rCnt;
        }

        /// <summary>
        /// Row index is global across row groups; returns null when the index is past the last row
        /// or negative.
        /// </summary>
        internal static TableRow GetRow(this Table tbl, int rowIndex)
        {
            int idx = 0;
            foreach (TableRowGroup rg in tbl.RowGroups)
            {
                foreach(TableRow row in rg.Rows)
                {
                    if (idx == rowIndex)
                        return row;

                    idx++;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a new column with a fixed width in an existing table
        /// </summary>
        /// <param name="tbl">Table to create the column for</param>
        /// <param name="width">Width of the new column</param>
        /// <returns></returns>
        public static TableColumn CreateColumn(this Table tbl, double width)
        {
            return new TableColumn { Width = new GridLength(width, GridUnitType.Star) };
        }

        /// <summary>
        /// Creates a new column in an existing table
        /// </summary>
        /// <param name="tbl">Table to create the column for</param>
        /// <returns></returns>
        internal static TableColumn CreateColumn(this Table tbl)
        {
            // New star width is 100/(n+1); existing star widths are scaled by n/(n+1) so they keep
            // their ratios. Example: two columns of 50 become 33.3 each and the new one gets 33.3.
            double sum;
            int propCnt = GetProportionalInfo(tbl, out sum);
            if (propCnt > 0)
            {
                // Adjust proportional columns
                foreach (TableColumn col in tbl.Columns)
                {
                    if (col.Width.IsStar)
                        col.Width = new GridLength(col.Width.Value * propCnt / (propCnt + 1), GridUnitType.Star);
                }
            }
            // With no star columns this yields a width of 100.
            return new TableColumn { Width = new GridLength(100d / (propCnt + 1), GridUnitType.Star) };
        }

        /// <summary>
        /// Fixed-width columns are removed without touching the others; only star columns are
        /// renormalised.
        /// </summary>
        internal static void RemoveColumn(this Table tbl, int idx)
        {
            bool isProp = tbl.Columns[idx].Width.IsStar;
            tbl.Columns.RemoveAt(idx);
            if (!isProp)
                return;

            // Adjust rest
            double sum;
            // Remaining star widths are rescaled so they sum to 100 again. Example: 25 and 50 left
            // over become 33.3 and 66.7.
            int propCnt = GetProportionalInfo(tbl, out sum);
            if (propCnt > 0)
            {
                // Adjust proportional columns
                foreach (TableColumn col in tbl.Columns)
                {
                    if (col.Width.IsStar)
                        col.Width = new GridLength(col.Width.Value * 100 / sum, GridUnitType.Star);
                }
            }
        }

        /// <summary>
        /// Counts star-sized columns and returns the sum of their star values through sum; fixed
        /// columns are ignored.
        /// </summary>
        private static int GetProportionalInfo(this Table tbl, out double sum)
        {
            sum = 0;
            int propCnt = 0;
            foreach (TableColumn col in tbl.Columns)
            {
                if (col.Width.IsStar)
                {
                    propCnt++;
                    sum += col.Width.Value;
                }
            }
            return propCnt;
        }

        /// <summary>
        /// Text dump of column count, row groups, rows and cell spans for the log; returns null if
        /// building it throws.
        /// </summary>
        private static string GetDescription(this Table tbl)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                int rowIdx = 0;
                sb.AppendFormat("ColumnCount: {0}\n", tbl.Columns.Count);
                for (int rgIdx = 0; rgIdx < tbl.RowGroups.Count; rgIdx++)
                {
                    sb.AppendFormat("TableRowGroup {0}\n", rgIdx);
                    foreach (TableRow tr in tbl.RowGroups[rgIdx].Rows)
                    {
                        sb.AppendFormat("    TableRow {0}\n", rowIdx);
                        foreach (TableCell tc in tr.Cells)
                        {
                            sb.AppendFormat("        TableCell - RowSpan: {0}, ColSpan: {1}\n", tc.RowSpan, tc.ColumnSpan);
                        }
                        rowIdx++;
                    }
                }
                return sb.ToString();
            }
            catch { }
            return null;
        }
        #endregion

        #region Get header status
        /// <summary>
        /// Indicates whether the table can have a header (having no more than one row, and no colspan attributes)
        /// </summary>
        /// <param name="tbl">The table to examine</param>
        /// <returns>True if the table meets these conditions</returns>
        public static bool CanToggleHeader(this Table tbl)
        {
            // A single group qualifies only if its first row has no cell spanning into the next
            // row, since that row will be moved into its own group. Rows[0] throws if the group is
            // empty.
            if (tbl.RowGroups.Count == 1)
            {
                foreach (TableCell cell in tbl.RowGroups[0].Rows[0].Cells)
                    if (cell.RowSpan > 1)
                        return false;
                return true;
            }

            // With two groups the header state can be undone only when the first group holds
            // exactly one row.
            if (tbl.RowGroups.Count == 2)
                return tbl.RowGroups[0].Rows.Count == 1;

            return false;
        }

        /// <summary>
        /// Indicates whether the table has a header or not
        /// </summary>
        /// <param name="tbl">The table to examine</param>
        /// <returns>True if the table is already a header row</returns>
        public static bool IsHeader(this Table tbl)
        {
            // A header is modelled as a separate first row group containing one row.
            return tbl.RowGroups.Count == 2 && tbl.RowGroups[0].Rows.Count == 1;
        }

        /// <summary>
        /// Toggle the header mode for the specified table
        /// </summary>
        /// <param name="tbl">The table to be toggled</param>
        public static void ToggleHeader(this Table tbl)
        {
            if (!tbl.CanToggleHeader())
                return;

            if (tbl.IsHeader())
            {
                // Remove header
                TableRow theRow = tbl.RowGroups[0].Rows[0];
                // The row must be detached before inserting it elsewhere, because a row can belong
                // to only one group.
                tbl.RowGroups[0].Rows.Remove(theRow);
                tbl.RowGroups[1].Rows.Insert(0, theRow);
                // The now empty header group is dropped so the table returns to a single group.
                tbl.RowGroups.Remove(tbl.RowGroups[0]);
            }
            else
            {
                // Add header
                TableRow theRow = tbl.RowGroups[0].Rows[0];
                tbl.RowGroups[0].Rows.Remove(theRow);
                TableRowGroup theRowGroup = new TableRowGroup();
                // The header is marked only by the background of its own row group.
                theRowGroup.Background = Brushes.Gainsboro;
                theRowGroup.Rows.Add(theRow);
                tbl.RowGroups.Insert(0, theRowGroup);
            }
        }
        #endregion

        #region Column count equalization
        /// <summary>
        /// Returns table column count minus the per-row column count; positive means surplus table
        /// columns.
        /// </summary>
        internal static int ColumnCountDiff(this Table tbl)
        {
            int tblCnt = tbl.Columns.Count;

            int rCnt = GetRowCount(tbl);
            // An empty table reports all its columns as surplus.
            if (rCnt == 0) return tblCnt;    // means table.Columns.Count >= 0

            // Count columns in detail per row
            int[] ii = new int[rCnt];
            int rIdx = 0;

            // Count all columns per row
            foreach (TableRowGroup rg in tbl.RowGroups)
            {
                foreach (TableRow row in rg.Rows)
                {
                    foreach (TableCell cell in row.Cells)
                    {
                        ii[rIdx] += cell.ColumnSpan;
                        // A cell spanning rows adds its column span to each following row it
                        // covers. A RowSpan reaching past the last row throws IndexOutOfRange.
                        for (int subIdx = 1; subIdx < cell.RowSpan; subIdx++)
                        {
                            ii[rIdx + subIdx] += cell.ColumnSpan;
                        }
                    }
                    rIdx++;
                }
            }
            // Ensure that each row has the same colum count
            int rowCnt = ii[0];
            for (int idx = 1; idx < ii.Length; idx++)
            {
                // Rows whose total width, spans included, differs from the first row's make the
                // table inconsistent, and that throws.
                if (rowCnt != ii[idx])
                    throw new Exception("error");
            }
            // Return difference of table and row column counts
            return tblCnt - rowCnt;
        }
        #endregion

        #region Manipulate Rows

        internal static void AddBefore(this TableRow newRow, TableRow row)
        {
            // Assumes the row is already inside a TableRowGroup; a detached row makes the cast
            // fail.
            TableRowGroup tcg = (TableRowGroup)row.Parent;
            int idx = tcg.Rows.IndexOf(row);
            tcg.Rows.Insert(idx, newRow);
        }

        internal static void AddAfter(this TableRow newRow, TableRow row)
        {
            TableRowGroup tcg = (TableRowGroup)row.Parent;
            int idx = tcg.Rows.IndexOf(row);
            tcg.Rows.Insert(idx+1, newRow);
        }

        internal static void RemoveFromTable(this TableRow row)
        {
            TableRowGroup tcg = (TableRowGroup)row.Parent;
            tcg.Rows.Remove(row);
            // A group left empty is removed so no empty row groups remain.
            if (tcg.Rows.Count == 0)
                ((Table) tcg.Parent).RowGroups.Remove(tcg);
        }

        /// <summary>
        /// Crosses into the previous row group when the row is first in its own group; null at the
        /// very first row.
        /// </summary>
        internal static TableRow GetPredecessor(this TableRow row)
        {
            TableRowGroup trg = (TableRowGroup)row.Parent;
            int rowIdx = trg.Rows.IndexOf(row);
            if (rowIdx > 0)
                return trg.Rows[rowIdx - 1];
            Table tbl = (Table)trg.Parent;
            int rowgroupIdx = tbl.RowGroups.IndexOf(trg);
            if (rowgroupIdx > 0)
            {
                TableRowGroup prevTrg = tbl.RowGroups[rowgroupIdx - 1];
                if (prevTrg.Rows.Count > 0)
                    return prevTrg.Rows[prevTrg.Rows.Count - 1];
            }
            return null;
        }

        /// <summary>
        /// Crosses into the next row group when the row is last in its own group; null at the very
        /// last row.
        /// </summary>
        internal static TableRow GetSuccessor(this TableRow row)
        {
            TableRowGroup trg = (TableRowGroup)row.Parent;
            int rowIdx = trg.Rows.IndexOf(row);
            if (rowIdx < trg.Rows.Count - 1)
                return trg.Rows[rowIdx + 1];
            Table tbl = (Table)trg.Parent;
            int rowgroupIdx = tbl.RowGroups.IndexOf(trg);
            if (rowgroupIdx < tbl.RowGroups.Count - 1)
            {
                TableRowGroup nextTrg = tbl.RowGroups[rowgroupIdx + 1];
                if (nextTrg.Rows.Count > 0)
                    return nextTrg.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// Get the row index of a specific row
        /// </summary>
        /// <param name="tbl">Table the row belongs to</param>
        /// <param name="row0">Row to get the index for</param>
        /// <returns>Row index or -1 if not found</returns>
        public static int GetRowIndex(this Table tbl, TableRow row0)
        {
            int i = 0;
            foreach (TableRowGroup rg in tbl.RowGroups)
            {
                foreach (TableRow row in rg.Rows)
                {
                    if (row.Equals(row0)) return i;
                    i++;
                }
            }
            return -1;
        }
        #endregion

        #region Manipulate Cells

        /// <summary>
        /// Get the table row for the specified cell
        /// </summary>
        /// <param name="cell">The cell to get the row for</param>
        /// <returns>The row or null if cell was not retrieved</returns>
        public static TableRow GetTableRow(this TableCell cell)
        {
            return ElementNavigator.TryFindLogicalParent<TableRow>(cell);
        }

        /// <summary>
        /// Get the predecessor cell of the specified cell
        /// </summary>
        /// <param name="cell">Cell to get the predecessor for</param>
        /// <returns>Predecessor or null if it does not exist</returns>
        public static TableCell GetPredecessor(this TableCell cell)
        {
            TableRow row = cell.GetTableRow();
            int cellIdx = row.Cells.IndexOf(cell);
            if (cellIdx > 0)
                return row.Cells[cellIdx - 1];
            // Skips preceding rows that have no cells, such as rows fully covered by row spans.
            for (TableRow prevRow = row.GetPredecessor(); prevRow != null; prevRow = prevRow.GetPredecessor())
            {
                if (prevRow.Cells.Count > 0)
                    return prevRow.Cells[prevRow.Cells.Count - 1];
            }
            return null;
        }

        /// <summary>
        /// Get the successor cell of the specified cell
        /// </summary>
        /// <param name="cell">Cell to get the successor for</param>
        /// <returns>Successor or null if it does not exist</returns>
        public static TableCell GetSuccessor(this TableCell cell)
        {
            TableRow row = cell.GetTableRow();
            int cellIdx = row.Cells.IndexOf(cell);
            if (cellIdx < row.Cells.Count - 1)
                return row.Cells[cellIdx + 1];
            // Skips following rows that have no cells.
            for (TableRow nextRow = row.GetSuccessor(); nextRow != null; nextRow = nextRow.GetSuccessor())
            {
                if (nextRow.Cells != null && nextRow.Cells.Count > 0)
                    return nextRow.Cells[0];
            }
            return null;
        }

        internal static void AddBefore(this TableCell newCell, TableCell cell)
        {
            TableRow row = cell.GetTableRow();
            int idx = row.Cells.IndexOf(cell);
            row.Cells.Insert(idx, newCell);
        }

        internal static void AddAfter(this TableCell newCell, TableCell cell)
        {
            TableRow row = cell.GetTableRow();
            int idx = row.Cells.IndexOf(cell);
            row.Cells.Insert(idx + 1, newCell);
        }

        /// <summary>
        /// Removes only the cell; spans and column count are left for Validate to reconcile.
        /// </summary>
        internal static void RemoveFromTable(this TableCell cell)
        {
            cell.GetTableRow().Cells.Remove(cell);
        }
        #endregion

        #region Access stretched row/column

        /// <summary>
        /// Returns the base cell of the specified table, row, and column
        /// </summary>
        /// <param name="tbl">Table to look up</param>
        /// <param name="rowIndex">Row index</param>
        /// <param name="colIndex">Column Index</param>
        /// <returns></returns>
        public static TableCell GetCell(this Table tbl, int rowIndex, int colIndex)
        {
            // Builds a fresh matrix on each call, so repeated lookups in a loop rebuild it every
            // time.
            TableCellMatrix matrix = new TableCellMatrix(tbl);
            return matrix.GetCell(rowIndex, colIndex);
        }

        /// <summary>
        /// Return the column index of the specified cell
        /// </summary>
        /// <param name="cell">Return the index of this cell</param>
        /// <param name="tbl">Specifies the table that contains the indicated cell</param>
        /// <returns>The index of the specified column</returns>
        public static int GetColumnIndex(this Table tbl, TableCell cell)
        {
            if (cell == null) return -1;

            TableCellMatrix matrix = new TableCellMatrix(tbl);
            return matrix.GetBaseColIndex(cell);
        }

        /// <summary>
        /// Set the layout (border, background, padding) of each table cell
        /// </summary>
        /// <param name="tbl">The instance belonging to this table is layouted</param>
        public static void ApplyLayout(this Table tbl)
        {
            int tblColCnt = tbl.Columns.Count;
            int tblRowCnt = GetRowCount(tbl);

            TableCellMatrix matrix = new TableCellMatrix(tbl);
            foreach (TableRowGroup trg in tbl.RowGroups)
            {
                foreach (TableRow row in trg.Rows)
                {
                    foreach (TableCell cell in row.Cells)
                    {
                        // Check if last destination cell is the last one and set border thickness accordingly
                        bool isLastCol = matrix.GetBaseColIndex(cell) + cell.ColumnSpan == tblColCnt;
                        bool isLastRow = matrix.GetBaseRowIndex(cell) + cell.RowSpan == tblRowCnt;
                        cell.BorderThickness = new Thickness(1, 1, isLastCol ? 1 : 0, isLastRow ? 1 : 0);
                        cell.BorderBrush = Brushes.Black;
                        cell.Background = Brushes.Transparent;
                        cell.Padding = new Thickness(2);
                    }
                }
            }
        }

        /// <summary>
        /// Method to validate/synchronize tables (only call if undo/redo has been performed!)
        /// </summary>
        public static bool Validate(this Table tbl, string actionName)
        {
            bool hasChanged = false;

            // Adjust table columns
            int colDiff = ColumnCountDiff(tbl);
            // Surplus columns are removed from the end of the table.
            if (colDiff > 0)
            {
                int i = tbl.Columns.Count;
                for (int k = 1; k <= colDiff; k++)
                    tbl.Columns.RemoveAt(i - k);
                hasChanged = true;
            }
            else if (colDiff < 0)
            {
                // Missing columns are added with CreateColumn, which rebalances the star widths.
                for (int k = 0; k < -colDiff; k++)
                    tbl.Columns.Add(tbl.CreateColumn());
                hasChanged = true;
            }

            // Check table
            TableCellMatrix matrix = new TableCellMatrix(tbl);

            // Note: Don't get confused - violated spans mean that a cell overlaps onto another one
            // (see example below), which is exactly the case. This occurs because but the colspan
            // counts as global column index.
            // |--cell 1---|--cell 2---|
            // |--cell 3-------|--cell 4
            // |---|---|---|---|---|---|
            if (!matrix.Validate())
                Logger.Error($"Inconsistent table in rich text (action {actionName})\n{tbl.GetDescription()}", false);

            // True only when the column count was adjusted; an inconsistent matrix is just logged.
            return hasChanged;
        }
        #endregion

        #region Apply columns for BBCode

        public static void ApplyBBCodeColumns(this Table tbl, string colsString, bool isHeader)
        {
            // Widths come as dash-separated values, one per column; on a count mismatch the table
            // is left unchanged.
            string[] vals = colsString.Split(new[] { '-' });
            if (tbl.Columns.Count != vals.Length) return;

            List<ColumnWidthData> colData = new List<ColumnWidthData>();
            for (int i = 0; i < vals.Length; i++)
            {
                ColumnWidthData cwd = new ColumnWidthData(vals[i], i);
                colData.Add(cwd);
            }

            // Each width is resolved against all entries, so relative widths can depend on the
            // whole set.
            for (int i = 0; i < tbl.Columns.Count; i++)
                tbl.Columns[i].Width = colData[i].GetGridLength(colData);

            // Toggles only when asked; this does nothing if the table cannot take a header.
            if (isHeader) tbl.ToggleHeader();
        }
        #endregion
    }
}
