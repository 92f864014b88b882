using System;
using System.Globalization;
using System.Windows.Data;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    /// <summary>
    /// Shortens a long title: the first Prefix and the last Suffix characters stay, Patch stands
    /// for what is cut out. A title no longer than Prefix + Suffix stays whole.
    /// </summary>
    public class TitleConverter : IValueConverter
    {
        public string Patch { get; set; } = "...";

        public int Prefix { get; set; }

        public int Suffix { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value?.ToString() ?? "";
            if (text.Length <= Prefix + Suffix)
            {
                return text;
            }
            return text.Substring(0, Prefix) + Patch + text.Substring(text.Length - Suffix);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
