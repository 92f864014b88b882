/*
 * WPF value converter from a bound icon name to the cached large icon image; non-string values
 * give null, and conversion back always returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace RenmeNia.IconLibrary
{
	public sealed class IconnameToLargeiconConverter : IValueConverter
	{
		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var name = value as string;
			if (name == null)
			{
				return null;
			}
			return IconLoader.Instance.GetLargeIcon(name);
		}

		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
