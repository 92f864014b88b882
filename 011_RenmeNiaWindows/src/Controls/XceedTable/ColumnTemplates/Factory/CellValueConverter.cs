/*
 * Passes cell values through unchanged for display. On write-back it wraps the edited value in a
 * copy of the XTblCell given as converter parameter, so the binding target receives a cell rather
 * than a bare value.
 */
using System;
using System.Windows.Data;
using RenmeNia.Windows.Controls.XceedTable.Public;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates.Factory
{
    internal class CellValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            XTblCell cell = parameter as XTblCell;
            // A missing cell, or a cell that belongs to no table, makes write-back return the
            // edited value as it is.
            if (cell != null && cell.Table != null)
            {
                // There is only a single cell that ever gets returned. That is why this clone is necessary.
                XTblCell clonedCell = cell.Clone();
                clonedCell.Value = value;
                return clonedCell;
            }
            else
                return value;
        }
    }
}
