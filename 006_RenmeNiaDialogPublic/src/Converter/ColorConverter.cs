/*
 * Picks a foreground brush for a bool bound in XAML: the theme's normal menu-item foreground when
 * the value is true and the disabled one when it is false. Anything that is not a bool, or having
 * no running application, falls back to plain black.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace RenmeNia.Dialog.Public.Converter
{
    public class ColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The application check guards the FindResource calls below, which both go through
            // Application.Current.
            if (Application.Current is not null && value is bool serverRunning)
            {
                if (serverRunning == false)
                {
                    return Application.Current.FindResource(ActiproSoftware.Windows.Themes.AssetResourceKeys.MenuItemForegroundDisabledBrushKey) as Brush;
                }
                else
                {
                    return Application.Current.FindResource(ActiproSoftware.Windows.Themes.AssetResourceKeys.MenuItemForegroundNormalBrushKey) as Brush;
                }
            }

            return Brushes.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
