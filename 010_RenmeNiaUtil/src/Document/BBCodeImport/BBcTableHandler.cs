/*
 * Builds WPF tables in the data handler's document from table, row and cell tags. ApplyTag
 * dispatches the six table keywords. The fields keep state across calls: _table is the table being
 * built, _row the open row, and _isFirstRow marks the row whose cells add columns. Opening a cell
 * makes it the handler's paragraph owner; closing a cell or opening a table resets the handler's
 * inline state.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Util.Document.BBCodeImport
{
    internal class BBcTableHandler
    {
        private BBcDataHandler _exporter;
        private bool _isFirstRow;
        private TableRowGroup _headerRowGroup;
        private TableRowGroup _rowGroup;
        private Table _table;
        private TableRow _row;
        string _columns;
        bool _isHeader;

        internal BBcTableHandler(BBcDataHandler e)
        {
            _exporter = e;
        }

        internal bool ApplyTag(BBcTag tag)
        {
            switch (tag.Keyword)
            {
                case BBKey.OpenTable: return CreateTable();
                case BBKey.CloseTable: return EndTable();
                case BBKey.OpenRow: return CreateRow();
                case BBKey.CloseRow: return EndRow();
                case BBKey.OpenCell: return CreateCell();
                case BBKey.CloseCell: return EndCell();
                // false tells the caller the tag is not a table tag.
                default: return false;
            }
        }

        private bool CreateTable()
        {
            _table = new Table();
            _table.CellSpacing = 0;
            _isFirstRow = true;
            _exporter.Document.Blocks.Add(_table);
            _isFirstRow = true;
            _headerRowGroup = null;
            _rowGroup = null;

            //Reset states
            _exporter.InlineOwner.Reset();
            _exporter.ParaOwner = null;

            // When the table is the document's first block, an empty paragraph is inserted before
            // it.
            Block b = _exporter.Document.Blocks.FirstBlock;
            if ((b != null) && b.Equals(_table))
            {
                Paragraph p = new Paragraph(new Run());
                _exporter.Document.Blocks.InsertBefore(_table, p);
            }
            return true;
        }

        private bool CreateRow()
        {
            TableRowGroup g;
            // Rows go to the header group when one is set; otherwise to one body group created at
            // the first row and reused.
            if (_headerRowGroup != null)
            {
                g = _headerRowGroup;
            }
            else
            {
                if (_rowGroup == null)
                {
                    _rowGroup = new TableRowGroup();
                    _table.RowGroups.Add(_rowGroup);
                }
                g = _rowGroup;
            }
            _row = new TableRow();
            g.Rows.Add(_row);
            return true;
        }

        private bool CreateCell()
        {
            // Only first-row cells add columns: a first row of three [td] gives three columns, and
            // later rows add none.
            if (_isFirstRow)
            {
                _table.Columns.Add(_table.CreateColumn());
            }

            // Expects an open row from CreateRow. Each cell starts with a paragraph from the
            // inline owner, with a 1-unit black border and 2-unit padding.
            TableCell c = new TableCell(_exporter.InlineOwner.CreateParagraph());
            c.BorderThickness = new Thickness(1);
            c.BorderBrush = Brushes.Black;
            c.Padding = new Thickness(2);

            _row.Cells.Add(c);
            _exporter.ParaOwner = c;
            return true;
        }

        private bool EndTable()
        {
            if (_columns != null)
            {
                _table.ApplyBBCodeColumns(_columns, _isHeader);
            }
            _table.ApplyLayout();
            // Row and cell tags need a new [table] after this.
            _table = null;
            return true;
        }

        private bool EndRow()
        {
            _row = null;
            // After the first [/tr], cells stop adding columns.
            _isFirstRow = false;
            if (_headerRowGroup != null)
            {
                _headerRowGroup = null;
            }
            return true;
        }

        private bool EndCell()
        {
            _exporter.InlineOwner.Reset();
            _exporter.ParaOwner = null;
            return true;
        }

    }
}
