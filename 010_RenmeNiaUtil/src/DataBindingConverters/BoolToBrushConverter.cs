/*
 * Maps a bound value to one of two brushes you can set. Both brushes start transparent, so a
 * converter nobody configures paints nothing.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace RenmeNia.Util.DataBindingConverters {
    public class BoolToBrushConverter : IValueConverter {
        public BoolToBrushConverter() {
            OnTrue = Brushes.Transparent;
            OnFalse = Brushes.Transparent;
        }

        public Brush OnTrue { get; set; }

        public Brush OnFalse { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Only a boxed true selects OnTrue. False, null and any non-bool value select OnFalse.
            return Equals(value, true) ? OnTrue : OnFalse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return null;
        }
    }
}
