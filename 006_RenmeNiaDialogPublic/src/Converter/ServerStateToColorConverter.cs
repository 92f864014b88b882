/*
 * Maps a nullable server-running flag to the theme's normal or disabled menu-item foreground
 * brush, looked up in the current application's resources. Both interface methods are implemented
 * explicitly, so callers reach them only through IValueConverter.
 */
using ActiproSoftware.Windows.Themes;
using System;
using System.Windows;
using System.Windows.Data;

namespace RenmeNia.Dialog.Public.Converter
{
    public class ServerStateToColorConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value counts as a stopped server, so it gets the disabled brush.
            var currentState = (bool?)value ?? false;

            var onState = AssetResourceKeys.MenuItemForegroundNormalBrushKey;
            var offState = AssetResourceKeys.MenuItemForegroundDisabledBrushKey;

            if (Application.Current is not null)
                return currentState
                    ? Application.Current.FindResource(onState)
                    : Application.Current.FindResource(offState);
            else
                return "";

        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
