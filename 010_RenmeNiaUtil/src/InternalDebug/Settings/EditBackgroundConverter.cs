/*
 * Turns a bool editable flag into a background brush for WPF bindings, highlighting editable
 * entries in light yellow and leaving the rest transparent; converting back throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace RenmeNia.Util.InternalDebug.Settings
{
    public class EditBackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value falls through to the transparent brush.
            if (value is bool iseditable && iseditable)
                return Brushes.LightGoldenrodYellow;
            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
