/*
 * A one-way converter from Visibility to bool.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SOLNONEX.Office.Shared.Converters {
    public class VisibilityToBooleanConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Both Hidden and Collapsed give false. Null or a non-Visibility value throws at the
            // cast.
            return (Visibility)value == Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
