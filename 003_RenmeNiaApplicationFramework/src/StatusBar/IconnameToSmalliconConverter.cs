using System;
using System.Globalization;
using System.Windows.Data;

namespace RenmeNia.IconLibrary
{
	/// <summary>
	/// Converts an icon name to its small icon (an ImageSource), as IconnameToLargeiconConverter does
	/// for the large one.
	/// </summary>
	public sealed class IconnameToSmalliconConverter : IValueConverter
	{
		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var name = value as string;
			return name == null ? null : IconLoader.Instance.GetSmallIcon(name);
		}

		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
