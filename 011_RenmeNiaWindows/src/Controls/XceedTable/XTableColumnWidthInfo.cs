using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xceed.Wpf.DataGrid;
using RenmeNia.Windows.Controls.XceedTable.Public;

namespace RenmeNia.Windows.Controls.XceedTable
{
    /// <summary>
    /// Works out the column widths of a table from each column's kind, caption and texts, and
    /// fits them into the width the table has.
    /// </summary>
    public class XTableColumnWidthInfo
    {
        private const double MaxWidth = 400;
        private const double Padding = 12;

        private readonly XTableControl _table;
        private readonly DataTable _data;
        private readonly List<Tuple<Column, double, double>> _columns = new List<Tuple<Column, double, double>>();

        public XTableColumnWidthInfo(XTableControl table, DataTable data)
        {
            _table = table;
            _data = data;
        }

        /// <summary>
        /// Adds a column; index is its position in the data table, whose texts it must show.
        /// </summary>
        public void Add(Column col, int index, XTblCellType cellType, string caption)
        {
            double minWidth = MinWidth(cellType);
            int chars = caption == null ? 0 : caption.Length;
            foreach (System.Data.DataRow row in _data.Rows)
            {
                object value = row[index];
                string text = value == null || value == DBNull.Value ? "" : value.ToString();
                chars = Math.Max(chars, text.Split('\n')[0].Length);
            }
            double width = Math.Min(MaxWidth, Math.Max(minWidth, chars * _table.FontSize * 0.6 + Padding));
            _columns.Add(Tuple.Create(col, minWidth, width));
        }

        /// <summary>
        /// Gives each column its width and its kind's minimum width. Where the widths together
        /// exceed the available width, the part above each minimum is shrunk in proportion.
        /// </summary>
        public void TransferMinWidth(double availableWidth)
        {
            double sumMin = _columns.Sum(c => c.Item2);
            double sumWidth = _columns.Sum(c => c.Item3);
            double factor = sumWidth <= availableWidth || sumWidth <= sumMin ? 1 : Math.Max(0, (availableWidth - sumMin) / (sumWidth - sumMin));
            foreach (var c in _columns)
            {
                c.Item1.MinWidth = c.Item2;
                c.Item1.Width = new ColumnWidth(c.Item2 + (c.Item3 - c.Item2) * factor);
            }
        }

        private static double MinWidth(XTblCellType cellType)
        {
            switch (cellType)
            {
                case XTblCellType.Bool:
                    return 30;
                case XTblCellType.Integer:
                case XTblCellType.Decimal:
                case XTblCellType.Time:
                    return 60;
                case XTblCellType.Date:
                    return 90;
                case XTblCellType.DateTime:
                    return 130;
                default:
                    return 80;
            }
        }
    }
}
