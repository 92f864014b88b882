/*
 * Maps an OfflineState binding value to a bool for a WPF binding. Conflicted gives true, while
 * Uploaded and every other state give false. ConvertBack throws, so the binding can only be
 * one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SOLNONEX.Office.IR4W.UserControls;

namespace SOLNONEX.Office.IR4W.Utils
{
    public class StatusToEnableConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Unboxing throws when value is null or not an OfflineState.
            OfflineState mode = (OfflineState)value;
            bool returnValue = false;

            switch (mode) {
                case OfflineState.Uploaded:
                    returnValue = false;
                    break;
                case OfflineState.Conflicted:
                    returnValue = true;
                    break;
            }
            return returnValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }

        #endregion IValueConverter Members
    }
}
