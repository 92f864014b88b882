/*
 * Converts a bound brush to a Color: a SolidColorBrush yields its own color, and anything else,
 * null included, yields the Color stored under the application resource key SOLNONEXRedBase.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace RenmeNia.Windows.Controls.Ribbon
{
	public class BrushToColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
			CultureInfo culture)
		{
            var defaultThemeColorBrush = (Color)Application.Current.TryFindResource("SOLNONEXRedBase");
            
            if (value != null && value is SolidColorBrush solidColorBrush)
			{
                return solidColorBrush.Color;
            }

			return defaultThemeColorBrush;
		}

		public object ConvertBack(object value, Type targetType, object parameter,
			CultureInfo culture)
		{
			// Only the brush-to-color direction is supported, so converting back always gives
			// null.
			return null;
		}
    }
}
