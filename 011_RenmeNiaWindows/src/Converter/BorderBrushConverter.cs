/*
 * One-way converter that turns a solid color brush into a darker, more saturated, fully opaque
 * border brush. Non-solid or null input gives null, as does ConvertBack. ConvertedBrush applies
 * the default adjustment directly.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;
using ActiproSoftware.Windows.Media;

namespace RenmeNia.Windows.Converter
{
    public class BorderBrushConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            SolidColorBrush b = value as SolidColorBrush;
            if (b == null) return null;

            // The parameter must be a string or null, because of the cast. "Light" keeps 80% of
            // the lightness and leaves saturation as is, "Dark" keeps 20% and multiplies
            // saturation by 4, and anything else keeps 40% with saturation doubled. Saturation is
            // capped at 1.0, so with no parameter, lightness 0.5 and saturation 0.3 become 0.2 and
            // 0.6.
            string dir = (string)parameter;
            double lightness = 0.4;
            double saturation = 2.0;

            if (dir != null)
            {
                lightness = dir.Equals("Light") ? 0.8 : dir.Equals("Dark") ? 0.2 : 0.4;
                saturation = dir.Equals("Light") ? 1.0 : dir.Equals("Dark") ? 4.0 : 2.0;
            }

            UIColor color = UIColor.FromColor(b.Color);
            color.HlsLightness *= lightness;
            color.HlsSaturation = Math.Min(saturation * color.HlsSaturation, 1.0);
            color.A = 0xFF; // Opacity has no effects

            return new SolidColorBrush(color.ToColor());
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Same as Convert with no parameter, except the source alpha is kept instead of being
        /// forced opaque.
        /// </summary>
        public static SolidColorBrush ConvertedBrush(SolidColorBrush b)
        {
            UIColor color = UIColor.FromColor(b.Color);
            color.HlsLightness *= 0.4;
            color.HlsSaturation = Math.Min(2.0 * color.HlsSaturation, 1.0);

            return new SolidColorBrush(color.ToColor());
        }

        #endregion
    }
}
