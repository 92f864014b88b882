/*
 * WPF value converter that wraps the small icon for a bound name in a new Image control, for
 * places expecting content rather than an image source; non-string values yield null.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace RenmeNia.IconLibrary
{
	public sealed class IconnameToImageConverter : IValueConverter
	{
		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var name = value as string;
			if (name == null)
			{
				return null;
			}
			return new Image { Source = IconLoader.Instance.GetSmallIcon(name) };
		}

		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
