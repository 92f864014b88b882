/*
 * One-way binding converter that turns a URI string into a BitmapImage; any non-string value,
 * including null, gives null, and ConvertBack always returns null.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows.Data;


namespace RenmeNia.ApplicationFramework.ContentManager.StatusBar
{
	internal class UriToBitmapImageConverter : IValueConverter
	{
		#region IValueConverter Members
		object IValueConverter.Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			string uri = value as string;
			// new Uri(string) expects an absolute URI and throws UriFormatException for a relative
			// one.
			return (uri != null) ? new BitmapImage(new Uri(uri)) : default;
		}

		object IValueConverter.ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			return default;
		}
		#endregion
	}
}
