using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using SOLNONEX.Office.IR4W.UserControls;

namespace SOLNONEX.Office.IR4W.Utils
{
    public class StatusToImageConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Converts the object to an image based on the status.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The image for the status, or null if the status has no image.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // A null or non-OfflineState value throws here.
            OfflineState mode = (OfflineState)value;

            // Any state other than Uploaded or Conflicted leaves this null, so no icon is shown.
            string iconEmbeddedLocation = null;

            switch (mode) {
                case OfflineState.Uploaded:
                    iconEmbeddedLocation =
                        "pack://application:,,,/SOLNONEX.Office.IR4W;component/Images/sync.png";
                    break;
                case OfflineState.Conflicted:
                    iconEmbeddedLocation =
                        "pack://application:,,,/SOLNONEX.Office.IR4W;component/Images/bothchanged.png";
                    break;
            }

            if (iconEmbeddedLocation == null)
                return null;

            // A new image is built on every call. UriSource and DecodePixelHeight take effect only
            // when set between BeginInit and EndInit.
            var tmp = new BitmapImage();
            tmp.BeginInit();
            // Pack URIs resolve to resources compiled into the add-in's assembly (SOLNONEX.Office.IR4W).
            // Renaming that assembly or these image files breaks the lookup.
            tmp.UriSource = new Uri(iconEmbeddedLocation, UriKind.RelativeOrAbsolute);
            // Decodes at 16 pixels high. Width is left unset, so it scales to keep the aspect
            // ratio.
            tmp.DecodePixelHeight = 16;
            tmp.EndInit();
            return tmp;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // One-way only. Binding back throws.
            throw new NotImplementedException();
        }

        #endregion IValueConverter Members
    }
}
