/*
 * Turns a text of the form real/planned, or real/planned/plannedWithDefaults, into a 16x16 status
 * icon for a WPF binding. Passing the string true as converter parameter compares against the
 * third number instead of the second.
 */
namespace RenmeNia.ApplicationFramework.Util
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Converter für das Wertepaar aus QS-Spezifikationen
    /// </summary>
    public class TextCountToImageConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public TextCountToImageConverter()
        {

        }

        /// <summary>
        /// Null, so a value with zero real entries yields an Image without a picture that still
        /// takes up the 16x16 space.
        /// </summary>
        private static readonly BitmapImage SpecEmptyBitmapImage = null;
        private static readonly BitmapImage SpecCompletedBitmapImage = new BitmapImage(new Uri("pack://application:,,,/" + typeof(TextCountToImageConverter).Assembly.GetName().Name + ";component/images/SpecCompleted.png"));
        private static readonly BitmapImage SpecPartialBitmapImage = new BitmapImage(new Uri("pack://application:,,,/" + typeof(TextCountToImageConverter).Assembly.GetName().Name + ";component/images/SpecPartial.png"));
        private static readonly BitmapImage SpecStrangeBitmapImage = new BitmapImage(new Uri("pack://application:,,,/" + typeof(TextCountToImageConverter).Assembly.GetName().Name + ";component/images/SpecStrange.png"));

        public static readonly string ConsiderDefaultTextsParameter = "true";

        /// <inheritdoc cref="IValueConverter.Convert(object, System.Type, object, System.Globalization.CultureInfo)" />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool considerDefaultTexts = (parameter != null && parameter.ToString() == ConsiderDefaultTextsParameter);
            string str = (string)value;
            if (string.IsNullOrWhiteSpace(str))
                return null;

            string[] splitted = str.Split('/');
            // The value needs at least two slash-separated parts, or three with the parameter,
            // otherwise indexing throws. A planned count that is missing, unparsable or 0 leaves
            // numplan at 0, and no icon is returned.
            int numplan; int.TryParse((considerDefaultTexts ? splitted[2] : splitted[1]), out numplan);
            if (numplan == 0)
                return null;
            int numreal; int.TryParse(splitted[0], out numreal);
            BitmapImage bitmapImage;
            if (numreal == 0)
                bitmapImage = SpecEmptyBitmapImage;
            else
                bitmapImage = (numreal == numplan) ? SpecCompletedBitmapImage : ((numreal < numplan) ? SpecPartialBitmapImage : SpecStrangeBitmapImage);

            return new Image { Source = bitmapImage, Width = 16, Height = 16, UseLayoutRounding = true };
        }

        /// <summary>
        /// Conversion works in one direction only; binding back always yields null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
