/*
 * Turns a bound SolidColorBrush into tooltip text: the name of the first static property of
 * System.Windows.Media.Colors whose value equals the brush's color, or null when the value is null
 * or nothing matches.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace RenmeNia.Windows.Controls.Ribbon
{
    class ColorTooltipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = (SolidColorBrush)value;

            if(color == null) return null;

            // For example, a brush of #FFFF0000 yields "Red".
            var result = typeof(Colors).GetProperties()
                .Where(p => (Color)p.GetValue(null, null) == color.Color)
                .Select(p => p.Name)
                .FirstOrDefault();

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
