/*
 * A binding converter that inverts a boolean in both directions.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SOLNONEX.Office.Shared.Converters {
    public class NegationToBoolConverter : IValueConverter {
        /// <summary>
        /// A non-bool value, such as null, gives false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is bool) {
                return !(bool)value;
            }
            return false;
        }

        /// <summary>
        /// A non-bool value gives true here, the opposite of the fallback in Convert.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is bool) {
                return !(bool)value;
            }
            return true;
        }
    }
}
