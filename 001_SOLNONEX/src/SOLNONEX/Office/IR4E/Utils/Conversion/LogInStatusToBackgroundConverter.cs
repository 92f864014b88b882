using System;
using System.Windows.Data;

namespace SOLNONEX.Office.IR4E.Utils.Conversion
{
    class LogInStatusToBackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SessionStatus loginStatus = (SessionStatus)value;

            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();

            // Save the image in your MemoryStream
            switch (loginStatus)
            {
                case SessionStatus.IsLoggedOut:
                    Resource1.NotLoggedIn.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                    return Conversion(memoryStream);
                case SessionStatus.IsLoggedIn:
                    Resource1.LoggedIn.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                    return Conversion(memoryStream);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// does the heavy liftung by making a memory stream to a source for the image
        /// </summary>
        /// <param name="stream">source of the stream of the agent.png</param>
        /// <returns>returns an image</returns>
        private System.Windows.Media.Imaging.BitmapImage Conversion(System.IO.MemoryStream stream)
        {
            System.Windows.Media.Imaging.BitmapImage finalImage = new System.Windows.Media.Imaging.BitmapImage();
            stream.Position = 0;
            finalImage.BeginInit();
            finalImage.StreamSource = stream;
            finalImage.EndInit();
            return finalImage;
        }
    }
}
