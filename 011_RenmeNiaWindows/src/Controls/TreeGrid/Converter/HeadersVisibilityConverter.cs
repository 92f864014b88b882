/*
 * Maps TreeGridHeadersVisibility to the DataGrid header setting and back, member by member, so a
 * tree grid property can drive the inner DataGrid. Both directions fall back to Column for any
 * unlisted value.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace RenmeNia.Windows.Controls.TreeGrid.Converter
{
    public class HeadersVisibilityConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed TreeGridHeadersVisibility. For example, Row maps to
            // DataGridHeadersVisibility.Row.
            switch ((TreeGridHeadersVisibility)value)
            {
                case TreeGridHeadersVisibility.Column:
                    return DataGridHeadersVisibility.Column;
                case TreeGridHeadersVisibility.All:
                    return DataGridHeadersVisibility.All;
                case TreeGridHeadersVisibility.None:
                    return DataGridHeadersVisibility.None;
                case TreeGridHeadersVisibility.Row:
                    return DataGridHeadersVisibility.Row;
                // Any other numeric value of the enum shows column headers.
                default:
                    return DataGridHeadersVisibility.Column;
            }
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Mirrors Convert, so converting a value and then converting it back returns the same
            // member.
            switch ((DataGridHeadersVisibility)value)
            {
                case DataGridHeadersVisibility.Column:
                    return TreeGridHeadersVisibility.Column;
                case DataGridHeadersVisibility.All:
                    return TreeGridHeadersVisibility.All;
                case DataGridHeadersVisibility.None:
                    return TreeGridHeadersVisibility.None;
                case DataGridHeadersVisibility.Row:
                    return TreeGridHeadersVisibility.Row;
                default:
                    return TreeGridHeadersVisibility.Column;
            }
        }
    }
}
