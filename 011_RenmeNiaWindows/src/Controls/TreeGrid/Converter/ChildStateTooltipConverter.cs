/*
 * Turns a tri-state check value into one of five localized tooltip texts, with separate texts for
 * multi-select and single-select trees. Each text is a settable property whose default comes from
 * NlsWin.
 */
using System;
using System.Windows.Data;
using RenmeNia.Nls;

namespace RenmeNia.Windows.Controls.TreeGrid.Converter
{
    /// <summary>
    /// Converts the value to a summary of all child items and their tri-state mark
    /// It uses an additional property to indicate if multiple selection is allowed
    /// </summary>
    public class ChildStateTooltipConverter : IValueConverter
    {
        public ChildStateTooltipConverter()
        {
            NlsSomeAreChecked = NlsWin.CheckTreeSomeAreCheckedTT;
            NlsNoneSingleIsChecked = NlsWin.CheckTreeNoneIsCheckedSingleTT;
            NlsNoneMultiIsChecked = NlsWin.CheckTreeNoneIsCheckedMultiTT;
            NlsAllAreChecked = NlsWin.CheckTreeAllAreCheckedTT;
            NlsOneIsChecked = NlsWin.CheckTreeOneIsCheckedTT;
        }
        /// <summary>
        /// Picks which set of tooltip texts Convert uses.
        /// </summary>
        public bool AllowMultiSelect { get; set; }
        public object NlsSomeAreChecked { get; set; }
        public object NlsNoneSingleIsChecked { get; set; }
        public object NlsNoneMultiIsChecked { get; set; }
        public object NlsAllAreChecked { get; set; }
        public object NlsOneIsChecked { get; set; }
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a bool or null; any other type makes this cast throw.
            bool? checkValue = (bool?)value;

            // With multi-select, null means partly checked, false means none and true means all.
            if (AllowMultiSelect)
            {
                return !checkValue.HasValue
                    ? NlsSomeAreChecked
                    : checkValue == false
                        ? NlsNoneMultiIsChecked
                        : NlsAllAreChecked;
            }
            // For single select, both false and null give the none-checked text.
            return checkValue == true 
                ? NlsOneIsChecked
                : NlsNoneSingleIsChecked;
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: whatever is passed in, the result is false.
            return false;
        }
    }
}
