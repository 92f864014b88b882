/*
 * A WPF binding converter that shows an element only for a boolean true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SOLNONEX.Office.Shared.Converters {
    public class BoolToVisibilityConverter : IValueConverter {

        /// <summary>
        /// Null, any non-bool value and false all give Collapsed, which means the element takes no
        /// layout space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is bool && (bool)value) {
                return Visibility.Visible;
            }
            else {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
