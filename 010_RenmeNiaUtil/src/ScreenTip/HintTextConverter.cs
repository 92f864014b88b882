/*
 * Converts a bound hint string for WPF bindings: null stays null, the parameter "footer" in any
 * letter case yields the footer element from ScreenTipFormatter, and any other parameter yields
 * the trimmed main description.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace RenmeNia.Util.ScreenTip
{
    public class HintTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;
            var text = value.ToString();
            if (parameter is string part && part.ToLowerInvariant() == "footer")
                return ScreenTipFormatter.GetFooter(text);

            return ScreenTipFormatter.GetDescription(text);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
