/*
 * Converts a bool to a nullable bool, with an optional inversion through IsNot. A null source
 * counts as false before it is inverted.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace RenmeNia.Util.DataBindingConverters {
    public class BoolToNullableConverter : IValueConverter {
        public bool IsNot { get; set; }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // A value that is neither null nor a bool throws InvalidCastException here.
            var bValue = value != null && (bool)value;
            if (IsNot) bValue = !bValue;

            return bValue == true ? (bool?)true : (bool?)false;
        }

        public object ConvertBack(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture) {
            if (IsNot) {
                // Back conversion treats a null target as false before inverting it, so with IsNot
                // set a null target yields true.
                return value == null ? true : !((bool?)value).Value;
            }
            else {
                return value == null ? false : ((bool?)value).Value;
            }
        }
        
		private bool _FalseIsHidden;
		public virtual bool FalseIsHidden {
			get { return _FalseIsHidden; }
			set { _FalseIsHidden = value; }
		}

	}
}
