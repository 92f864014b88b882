using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SOLNONEX.Office.Shared.Converters {
    public class NegationBoolToVisibilityConverter : IValueConverter {

        /// <summary>
        /// Converts to visibility.
        /// </summary>
        /// <param name="value">boolean as object.</param>
        /// <param name="targetType">Type to convert to.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>Returns <see cref="Visibility.Visible"/> if value is <c>false</c>; otherwise <see cref="Visibility.Collapsed"/>.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is bool && !(bool)value) {
                return Visibility.Visible;
            }
            else {
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Converting back from visibility is not supported.
        /// </summary>
        /// <param name="value">Visibility as object.</param>
        /// <param name="targetType">Type to convert from.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>Never returns; throws <see cref="NotImplementedException"/>.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
