using System;
using System.Globalization;
using System.Windows.Data;
using RenmeNia.IconLibrary;


namespace RenmeNia.Controls.AvalonTextEditor.Helper
{
    /// <summary>Contract für Übersetzung einer String-Kennung eines Icon-Symbols
    /// auf das zugehörige Windows-Icon. </summary>
    public sealed class ImageConverter : IValueConverter
    {
        /// <summary>Für eine als String angegebene Kennung eines Icon-Symbols
        /// wird ein Windows-Icon ermittelt.</summary>
        /// <param name="value">String-Kennung des Icon-Symbols.</param>
        /// <param name="targetType">Qualifiziert den Rückgabewert.</param>
        /// <param name="parameter">Allgemeiner Übergabeparameter. Nicht verwendet.</param>
        /// <param name="culture">Länderinformationen. Nicht verwendet.</param>
        /// <returns>Ein Windows-Icon (als IconImage) im 16x16-Format zur angegebenen Kennung.</returns>
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Expects a non-null value; its ToString() text is used as the key of the small icon.
            return IconLoader.Instance.GetSmallIcon(value.ToString());
        }

        /// <summary>Rückwärtige Übersetzung wird nicht implementiert.</summary>
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // One-way only; any binding that writes back throws.
            throw (new Exception("Can not ConvertBack"));
        }
    }
}
