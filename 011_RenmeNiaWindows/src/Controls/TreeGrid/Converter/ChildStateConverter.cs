/*
 * Turns a nullable bool into a brush: null gives Gray, false gives White and true gives Black;
 * converting back always yields false.
 */
using System;
using System.Text;
using System.Windows.Data;

namespace RenmeNia.Windows.Controls.TreeGrid.Converter
{
	public class ChildStateConverter : IValueConverter
	{
		#region IValueConverter Members
		object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A non-null value that is not a bool makes this unboxing cast throw.
			bool? state = (bool?)value;
			if (state == null) return System.Windows.Media.Brushes.Gray;
			return state == false ? System.Windows.Media.Brushes.White : System.Windows.Media.Brushes.Black;
		}

		object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return false;
		}

		#endregion
	}
}
