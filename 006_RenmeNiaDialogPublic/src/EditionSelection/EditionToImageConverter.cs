/*
 * Turns an edition display string into a header image from a relative images path. It matches the
 * string exactly against the names built in EditionDialog.EditionName, newline included. Any other
 * string, such as an unknown edition's enum name, yields null, and ConvertBack always returns
 * null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace RenmeNia.Dialog.Public.EditionSelection
{
    public class EditionToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is a direct cast: a null value gives a null string, which falls through to the
            // default null result, while a non-string value throws.
            string strValue = (string)value;

            switch (strValue)
            {
                case "Innovator\nEnterprise Edition":
                    // Each call builds a new BitmapImage, and nothing is cached between
                    // conversions.
                    return new BitmapImage(new Uri("images/I4AllHead.png", UriKind.RelativeOrAbsolute));
                case "Innovator for Business Analysts\nProfessional Edition":
                    return new BitmapImage(new Uri("images/I4BAHead.png", UriKind.RelativeOrAbsolute));
                case "Innovator for Information Architects\nProfessional Edition":
                    return new BitmapImage(new Uri("images/I4IAHead.png", UriKind.RelativeOrAbsolute));
                case "Innovator for Enterprise Architects\nProfessional Edition":
                    return new BitmapImage(new Uri("images/I4EAHead.png", UriKind.RelativeOrAbsolute));
                case "Innovator for Software Architects\nProfessional Edition":
                    return new BitmapImage(new Uri("images/I4SAHead.png", UriKind.RelativeOrAbsolute));
                case "Innovator\nRead Only":
                    return new BitmapImage(new Uri("images/I4ReadOnly.png", UriKind.RelativeOrAbsolute));
                default:
                    return null;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
