/*
 * Turns a bool into one of two doubles you can set, 1 and 0 by default, and turns those doubles
 * back into a bool.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace RenmeNia.Util.DataBindingConverters {
	public class BoolToDoubleConverter : IValueConverter {
		public BoolToDoubleConverter() {
			ValueForTrue = 1d;
			ValueForFalse = 0d;
		}
		public double ValueForTrue { get; set; }
		public double ValueForFalse { get; set; }
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			return true.Equals(value) ? ValueForTrue : ValueForFalse;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			// Only a boxed double equal to ValueForTrue gives true. Every other value gives false,
			// including ValueForFalse, null or any other number.
			return ValueForTrue.Equals(value) ? true : ValueForFalse.Equals(value) ? false : false;
		}
	}
}
