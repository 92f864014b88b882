/*
 * Models a WPF Table as a row-by-column grid in which every slot covered by a spanning cell points
 * to that cell, so row and column edits can reason about spans. The grid is filled once in the
 * constructor; a cell's base position is its first slot in row-major order, its top-left corner.
 * The insert and delete methods read the grid to decide, slot by slot, whether to add a new cell,
 * grow a spanning one or shrink it, and then change the table itself. They update neither the grid
 * nor the counts, so after an edit the instance still describes the table as it was when built.
 */
using System;
using System.Windows.Documents;

namespace RenmeNia.Util.Document
{
    public class TableCellMatrix
    {
        /// <summary>
        /// One slot's cell together with that cell's base position; the Is* tests compare that base
        /// with a given slot.
        /// </summary>
        internal class CellInfo
        {
            internal TableCell cell;
            internal int baseRowIndex;
            internal int baseColIndex;

            internal CellInfo(TableCell iCell, int iBaseRowIndex, int iBaseColIndex)
            {
                cell = iCell;
                baseRowIndex = iBaseRowIndex;
                baseColIndex = iBaseColIndex;
            }

            internal Boolean IsBaseAt(int rowIndex, int colIndex)
            {
                return (this.baseRowIndex == rowIndex) && (this.baseColIndex == colIndex);
            }

            /// <summary>
            /// Return true, if the given cell position relates to the base cell of this one and the base cell is left of this cell
            /// </summary>
            internal Boolean IsBaseLeft(int rowIndex, int colIndex)
            {
                return (this.baseRowIndex == rowIndex) && (this.baseColIndex < colIndex);
            }

            /// <summary>
            /// Return true, if the given cell position relates to the base cell of this one and the base cell is above this cell
            /// </summary>
            internal Boolean IsBaseAbove(int rowIndex, int colIndex)
            {
                return (this.baseRowIndex < rowIndex) && (this.baseColIndex == colIndex);
            }
        }

        private Table _table;
        private int _colCnt;
        private int _rowCnt;
        /// <summary>
        /// Indexed [row, column]; null marks a slot no cell covers, which CompleteTable fills and
        /// Validate reports.
        /// </summary>
        private TableCell[,] _matrix;

        internal int ColumnCount
        {
            get
            {
                return _colCnt;
            }
        }

        internal int RowCount
        {
            get
            {
                return _rowCnt;
            }
        }

        public TableCellMatrix(Table tbl)
        {
            _table = tbl;
            _colCnt = tbl.Columns.Count;
            _rowCnt = tbl.GetRowCount();
            _matrix = new TableCell[_rowCnt, _colCnt];

            int rowCounter = 0;
            foreach (TableRowGroup rowGrp in tbl.RowGroups)
            {
                foreach (TableRow row in rowGrp.Rows)
                {
                    int colCounter = 0;
                    foreach (TableCell cell in row.Cells)
                    {
                        // Skips slots already taken by row-spanning cells from earlier rows.
                        // Example with 3 columns: row 0 holds A (ColumnSpan 2) and B (RowSpan 2),
                        // filling [0,0], [0,1], [0,2] and [1,2]; row 1's first cell then lands at
                        // [1,0] and its second at [1,1].
                        while (_matrix[rowCounter, colCounter] != null)
                            colCounter++;

                        _matrix[rowCounter, colCounter] = cell;
                        // Lower rows are filled across the full column span here; the loop below
                        // fills the rest of the current row.
                        for (int lCounter = 1; lCounter < cell.RowSpan; lCounter++)
                            for (int cCounter = 0; cCounter < cell.ColumnSpan; cCounter++)
                                _matrix[rowCounter + lCounter, colCounter + cCounter] = cell;
                        colCounter++;
                        for (int cCounter = 1; cCounter < cell.ColumnSpan; cCounter++)
                        {
                            _matrix[rowCounter, colCounter] = cell;
                            colCounter++;
                        }
                        
                    }

                    rowCounter++;
                }
            }
        }

        /// <summary>
        /// Each empty slot gets a new 1×1 cell, appended at the end of that row's cells; the result
        /// is true if any slot was empty.
        /// </summary>
        public bool CompleteTable()
        {
            bool retVal = false;
            for (int lCounter = 0; lCounter < _rowCnt; lCounter++)
            {
                for (int cCounter = 0; cCounter < _colCnt; cCounter++)
                {
                    if (_matrix[lCounter, cCounter] == null)
                    {
                        retVal = true;
                        TableCell newCell = TableUtils.CreateCell(1, 1);
                        _matrix[lCounter, cCounter] = newCell;
                        _table.GetRow(lCounter).Cells.Add(newCell);
                    }
                }
            }

            return retVal;
        }

        public void InsertRowAbove(TableCell selCell)
        {
            int rowIdx = GetBaseRowIndex(selCell);
            CellInfo info;
            TableRow row = new TableRow();
            for (int cCounter = 0; cCounter < _colCnt; cCounter++)
            {
                info = GetCellInfo(rowIdx, cCounter);

                // The new row gets a cell as wide as each cell starting in the selected row. Both
                // tests require the base column to equal the slot's column, so a cell spanning
                // several columns is handled once, at its base column, and its other slots do
                // nothing.
                if (info.IsBaseAt(rowIdx, cCounter))
                {
                    var newCell = TableUtils.CreateCell(1, info.cell.ColumnSpan);
                    row.Cells.Add(newCell);
                }
                else
                    if (info.IsBaseAbove(rowIdx, cCounter))
                {
                    // A cell coming from above already crosses the insert point and only grows by
                    // one row.
                    info.cell.RowSpan++;
                }
            }

            TableRow tRow = selCell.GetTableRow();
            row.AddBefore(tRow);
        }

        public void InsertRowBelow(TableCell selCell)
        {
            TableRow row = new TableRow();
            int rowIdx = GetBaseRowIndex(selCell);
            CellInfo info;

            for (int cCounter = 0; cCounter < _colCnt; cCounter++)
            {
                info = GetCellInfo(rowIdx, cCounter);

                // A cell starting here that spans several rows already covers the slot below, so
                // it grows; a one-row cell gets a new cell under it.
                if (info.IsBaseAt(rowIdx, cCounter))
                {
                    if (info.cell.RowSpan > 1)
                        info.cell.RowSpan++;
                    else
                    {
                        var newCell = TableUtils.CreateCell(1, info.cell.ColumnSpan);
                        row.Cells.Add(newCell);
                    }
                }
                else
                    if (info.IsBaseAbove(rowIdx, cCounter))
                {
                    // A cell from above that ends at this row gets a new cell below; one reaching
                    // further down grows. Example: base row 0, RowSpan 2, rowIdx 1: 0 + 2 == 2, so
                    // it ends here.
                    if (info.baseRowIndex + info.cell.RowSpan == rowIdx + 1)
                    {
                        var newCell = TableUtils.CreateCell(1, info.cell.ColumnSpan);
                        row.Cells.Add(newCell);
                    }
                    else
                        info.cell.RowSpan++;
                }
            }

            TableRow tRow = selCell.GetTableRow();
            row.AddAfter(tRow);
        }

        public void InsertColumnLeft(TableCell selCell)
        {
            int colIdx = GetBaseColIndex(selCell);
            TableColumn col = _table.CreateColumn();
            _table.Columns.Insert(colIdx, col);
            CellInfo info;

            for (int rowCounter = 0; rowCounter < _rowCnt; rowCounter++)
            {
                info = GetCellInfo(rowCounter, colIdx);

                // Cells starting in the column get a new cell of the same height before them, and
                // cells from the left that cross the column grow by one. Rows whose slot is
                // covered from above add nothing, since the new cell of the base row already spans
                // them.
                if (info.IsBaseAt(rowCounter, colIdx))
                {
                    var newCell = TableUtils.CreateCell(info.cell.RowSpan, 1);
                    newCell.AddBefore(info.cell);
                }
                else
                    if (info.IsBaseLeft(rowCounter, colIdx))
                {
                    info.cell.ColumnSpan++;
                }
            }
        }

        public void InsertColumnRight(TableCell selCell)
        {
            int colIdx = GetBaseColIndex(selCell);
            TableColumn col = _table.CreateColumn();
            _table.Columns.Insert(colIdx + 1, col);
            CellInfo info;
            for (int rowCounter = 0; rowCounter < _rowCnt; rowCounter++)
            {
                info = GetCellInfo(rowCounter, colIdx);

                if (info.IsBaseAt(rowCounter, colIdx))
                {
                    // A cell starting in the column that is already wider than one covers the new
                    // column and grows; a one-column cell gets a new cell after it.
                    if (info.cell.ColumnSpan > 1)
                        info.cell.ColumnSpan++;
                    else
                    {
                        var newCell = TableUtils.CreateCell(info.cell.RowSpan, 1);
                        newCell.AddAfter(info.cell);
                    }
                }
                else
                    if (info.IsBaseLeft(rowCounter, colIdx))
                {
                    // A cell from the left that ends at colIdx gets a new cell after it; one
                    // reaching further right grows. Example: base column 0, ColumnSpan 2, colIdx
                    // 1: 0 + 2 == 2, so it ends here.
                    if (info.baseColIndex + info.cell.ColumnSpan == colIdx + 1)
                    {
                        var newCell = TableUtils.CreateCell(info.cell.RowSpan, 1);
                        newCell.AddAfter(info.cell);
                    }
                    else
                        info.cell.ColumnSpan++;
                }
            }
        }

        /// <summary>
        /// Delete the row wit hthe given index
        /// </summary>
        public void DeleteRow(int rowIndex)
        {
            // The row is found through the first cell that starts in it; if every slot in the row
            // is covered from above, nothing is deleted.
            for (int colCounter = 0; colCounter < _colCnt; colCounter++)
            {
                if (GetCellInfo(rowIndex, colCounter).IsBaseAt(rowIndex, colCounter))
                {
                    TableCell cell = GetCell(rowIndex, colCounter);
                    DeleteRow(cell);
                    return;
                }
            }
        }

        /// <summary>
        /// Deletes the row of the given cell
        /// </summary>
        internal void DeleteRow(TableCell selCell)
        {
            int rowIdx = GetBaseRowIndex(selCell);
            CellInfo info;

            for (int colCounter = 0; colCounter < _colCnt; colCounter++)
            {
                info = GetCellInfo(rowIdx, colCounter);

                if (info.IsBaseAt(rowIdx, colCounter))
                {
                    // A cell starting here that spans more rows is replaced in the next row by a
                    // new cell one row shorter, so the slots below stay covered.
                    if (info.cell.RowSpan > 1)
                    {
                        TableCell newCell = TableUtils.CreateCell(info.cell.RowSpan - 1, info.cell.ColumnSpan);
                        TableRow nextRow = _table.GetRow(rowIdx + 1);
                        InsertCellAtRow(newCell, nextRow, colCounter);
                    }
                }
                else
                    if ((info.baseRowIndex < rowIdx) && (info.baseColIndex == colCounter))
                {
                    // Cells from above lose one row, each touched once because the test requires
                    // its base column.
                    info.cell.RowSpan--;
                }
            }

            // Removing the row takes the cells that start in it along with it.
            TableRow tRow = selCell.GetTableRow();
            tRow.RemoveFromTable();
        }

        public void DeleteCol(int colIdx)
        {
            for (int rowCounter = 0; rowCounter < _rowCnt; rowCounter++)
            {
                if (GetCellInfo(rowCounter, colIdx).IsBaseAt(rowCounter, colIdx))
                {
                    TableCell cell = GetCell(rowCounter, colIdx);
                    DeleteCol(cell);
                    return;
                }
            }
        }

        internal void DeleteCol(TableCell selCell)
        {
            int colIdx = GetBaseColIndex(selCell);
            CellInfo info;
            for (int rowCounter = 0; rowCounter < _rowCnt; rowCounter++)
            {
                info = GetCellInfo(rowCounter, colIdx);

                if (info.IsBaseAt(rowCounter, colIdx))
                {
                    // A wider cell is replaced by a new cell one column narrower, placed at colIdx
                    // + 1 in the same row, before the original is removed.
                    if (info.cell.ColumnSpan > 1)
                    {
                        TableCell newCell = TableUtils.CreateCell(info.cell.RowSpan, info.cell.ColumnSpan - 1);
                        InsertCellAtRow(newCell, info.cell.GetTableRow(), colIdx + 1);
                    }

                    info.cell.RemoveFromTable();
                }
                else
                    if ((info.baseColIndex < colIdx) && (info.baseRowIndex == rowCounter))
                {
                    // Cells from the left lose one column, each touched once because the test
                    // requires its base row.
                    info.cell.ColumnSpan--;
                }
            }

            // The table column goes only after all cells in it have been adjusted.
            _table.RemoveColumn(colIdx);
        }

        internal CellInfo GetCellInfo(int matrixRow, int matrixCol)
        {
            TableCell cell = _matrix[matrixRow, matrixCol];
            return new CellInfo(cell, GetBaseRowIndex(cell), GetBaseColIndex(cell));
        }

        public int GetBaseRowIndex(TableCell cell)
        {
            // Row-major scan: the first slot found is the top-left one, since spans reach right
            // and down. Returns -1 when the cell is not in the grid.
            for (int rowCounter = 0; rowCounter < _rowCnt; rowCounter++)
                for (int colCounter = 0; colCounter < _colCnt; colCounter++)
                    if (_matrix[rowCounter, colCounter].Equals(cell))
                        return rowCounter;

            return -1;
        }

        public int GetBaseColIndex(TableCell cell)
        {
            for (int rowCounter = 0; rowCounter < _rowCnt; rowCounter++)
                for (int colCounter = 0; colCounter < _colCnt; colCounter++)
                    if ((_matrix[rowCounter, colCounter]).Equals(cell))
                        return colCounter;
            return -1;
        }

        internal TableCell GetCell(int rowIndex, int colIndex)
        {
            // Indices past the grid give null.
            if (rowIndex >= _rowCnt || colIndex >= _colCnt)
                return null;
            return _matrix[rowIndex, colIndex];
        }

        private void InsertCellAtRow(TableCell newCell, TableRow row, int colIndex)
        {
            // Keeps the row's cells in column order by inserting before the first cell whose base
            // column lies right of colIndex, or appending if there is none. The loop stops right
            // after the insert, so it does not go on enumerating the collection it just changed.
            foreach (TableCell cell in row.Cells)
            {
                if (GetBaseColIndex(cell) > colIndex)
                {
                    row.Cells.Insert(row.Cells.IndexOf(cell), newCell);
                    newCell = null;
                    break;
                }
            }
            if (newCell != null)
                row.Cells.Add(newCell);

        }

        /// <summary>
        /// True only when every slot is covered by some cell, as after CompleteTable.
        /// </summary>
        internal bool Validate()
        {
            for (int lCounter = 0; lCounter < _rowCnt; lCounter++)
            {
                for (int cCounter = 0; cCounter < _colCnt; cCounter++)
                {
                    if (_matrix[lCounter, cCounter] == null)
                        return false;
                }
            }

            return true;
        }
    }
}
