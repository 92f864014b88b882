/*
 * Formats a DateTime as local date text plus time text through the Sys.InoDateTime helpers. A
 * value that is not a DateTime, or one rejected by the checks below, becomes an empty string.
 */
using System;
using System.Text;
using System.Windows.Data;

namespace RenmeNia.Util.DataBindingConverters {
    public class DateTimeConverter : IValueConverter {
        #region IValueConverter Members

        private string _Format = "dd.MM.yyyy HH:mm:ss";
        public virtual string Format {
            get {
                return _Format;
            }
            set {
                _Format = value;
            }
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Passing the string "minutes" as the converter parameter selects
            // GetShortTimeDisplayString instead of GetLongTimeDisplayString.
            bool isMinutes = parameter is string && parameter.Equals("minutes");
            if (value is DateTime) {
                var dt = (DateTime)value;
                // Ticks > 0 excludes DateTime.MinValue. The value is moved to local time before
                // both parts are formatted, and the parts are joined by one space.
                if (!Sys.InoDateTime.IsInosrvNullTime(dt) && dt.Ticks > 0) {
                    dt = dt.ToLocalTime();
                    return Sys.InoDateTime.GetDateDisplayString(dt) + " " + (isMinutes ? Sys.InoDateTime.GetShortTimeDisplayString(dt) : Sys.InoDateTime.GetLongTimeDisplayString(dt));
                }
            }
            return "";
        }
        /// <summary>
        /// Back conversion ignores its input and always returns the current time.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { return DateTime.Now; }

        #endregion
    }
}
