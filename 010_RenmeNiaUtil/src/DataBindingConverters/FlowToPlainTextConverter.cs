/*
 * Reduces FlowDocument XAML to its plain text for display. Non-string values, empty strings and
 * strings that FlowDocUtils.IsFlowDocument rejects pass through unchanged, and null stays null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using RenmeNia.Util.Document;

namespace RenmeNia.Util.DataBindingConverters {
    public class FlowToPlainTextConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value == null) return null;

            var sValue = value as string;
            if (sValue != null) {
                if (string.IsNullOrEmpty(sValue)) return sValue;
                if (!FlowDocUtils.IsFlowDocument(sValue)) return sValue;

                try {
                    // First attempt: repair the XAML with FlowDocXML.Repair, parse it with
                    // XamlReader, and take the text between the document's start and end, trimmed
                    // on both sides.
                    var fd = (System.Windows.Documents.FlowDocument)System.Windows.Markup.XamlReader.Parse(FlowDocXML.Repair(sValue, true));
                    var txtRange = new System.Windows.Documents.TextRange(fd.ContentStart, fd.ContentEnd);
                    return txtRange.Text.Trim();
                }
                catch (Exception) {
                    // If the first parse throws, FlowDocUtils.ParseXML is tried and only trailing
                    // whitespace is trimmed. If reading that document throws, the original string
                    // is returned.
                    var fd = FlowDocUtils.ParseXML(sValue);
                    try {
                        var txtRange = new System.Windows.Documents.TextRange(fd.ContentStart, fd.ContentEnd);
                        return txtRange.Text.TrimEnd();
                    }
                    catch (Exception) { }
                }
                return sValue;
            }
            else return value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Only one-way bindings are supported; converting back always throws.
            throw new InvalidOperationException();
        }
    }
}
