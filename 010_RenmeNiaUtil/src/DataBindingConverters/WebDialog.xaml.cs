/*
 * Provides WPF binding converters: one maps change-set operation and validity values to localized
 * menu text, two turn null or blank values into Visibility, one fills a format string from
 * multi-binding values, and one loads icon images from a path string. They are meant for one-way
 * bindings; ConvertBack returns null or throws.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using RenmeNia.Util;

namespace RenmeNia.Util.DataBindingConverters
{
    public class LocalizationConverter : System.Windows.Data.IValueConverter
    {

        #region IValueConverter Members

        /// <summary>
        /// The converter parameter picks the mode: "Operations", "Operation" or "IsValid". Any
        /// other parameter, a null value or a non-string parameter returns null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter is string parameterString && !string.IsNullOrEmpty(parameterString) && value != null)
            {
                if (parameterString == "Operations")
                {
                    string operations="";
                    // Each comma-separated token is trimmed and translated, then followed by ", ".
                    // The trailing separator is trimmed off at the end, so "create, delete"
                    // becomes "<Create>, <Delete>".
                    var tokens = value.ToString().Split(',').GetEnumerator();
                    while (tokens.MoveNext())
                    {
                        var token = tokens.Current as string;
                        if (token != null)
                        {
                            token = token.Trim().TrimEnd(',').Trim();
                            operations = operations + translate(token);
                        }
                        operations = operations + ", ";
                    }
                    return operations.TrimEnd().TrimEnd(',');
                }

                if (parameterString == "Operation")
                {
                    return translate(value.ToString());
                }

                if (parameterString == "IsValid")
                {
                    return translate(value.ToString());
                }
            }
            return null;
        }

        /// <summary>
        /// Matches case-insensitively through ToLower. The values "true" and "false" map to the
        /// exists and does-not-exist texts used for IsValid; any unknown text or null gives an
        /// empty string.
        /// </summary>
        private string translate(string text)
        {
            if (text == null) return "";
            else
            {
                if (text.ToLower() == "delete") return Nls.NlsMenu.ChangeSet_Value_Delete;
                else if (text.ToLower() == "create") return Nls.NlsMenu.ChangeSet_Value_Create;
                else if (text.ToLower() == "modify") return Nls.NlsMenu.ChangeSet_Value_Modify;
                else if (text.ToLower() == "true") return Nls.NlsMenu.ChangeSet_Value_Exists;
                else if (text.ToLower() == "false") return Nls.NlsMenu.ChangeSet_Value_ExistsNot;
                else
                    return "";
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
namespace RenmeNia.Util.DataBindingConverters
{
    /// <summary>
    /// By default a null value is Visible and any other value is Collapsed; both results can be set
    /// through the properties.
    /// </summary>
    public class NullToVisibilityConverter : System.Windows.Data.IValueConverter
    {
        public Visibility OnNull { get; set; }
        public Visibility OnNonNull { get; set; }

        public NullToVisibilityConverter() : this(Visibility.Visible, Visibility.Collapsed)
        {
        }

        /// <summary>
        /// The arguments are in the order null case, then non-null case.
        /// </summary>
        public NullToVisibilityConverter(Visibility onNull, Visibility onNonNull)
        {
            OnNonNull = onNonNull;
            OnNull = onNull;
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value == null) ? OnNull : OnNonNull;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
namespace RenmeNia.Util.DataBindingConverters
{
    public class StringFormatConverter : System.Windows.Data.IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// values[0] is the format string and the rest fill its placeholders as strings, so ["{0}
        /// of {1}", 3, 10] gives "3 of 10". One value is returned unchanged, and none gives null.
        /// Every value is converted with ToString, so none may be null.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int count = values.Length;
            switch (count)
            {
                case 0:
                    return null;
                case 1:
                    return values[0];
                default:
                    var format = values[0].ToString();
                    var restValues = values.Skip(1).Select(x => x.ToString()).ToArray<string>();
                    return string.Format(format, restValues);
            }
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException();
        }

        #endregion
    }
}
namespace RenmeNia.Util.DataBindingConverters
{
    /// <summary>
    /// Visibility is set from whether the bound text has any non-whitespace characters.
    /// </summary>
    public class TextLengthToVisibilityConverter : System.Windows.Data.IValueConverter
    {
        #region Constructors

        public TextLengthToVisibilityConverter()
        {
            EmptyValue = Visibility.Collapsed;
            NonEmptyValue = Visibility.Visible;
        }

        #endregion

        #region Properties

        public Visibility EmptyValue { get; set; }

        public Visibility NonEmptyValue { get; set; }

        #endregion

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a string counts as empty, as does whitespace-only text.
            return string.IsNullOrWhiteSpace(value as string) ? EmptyValue : NonEmptyValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
namespace RenmeNia.Util.DataBindingConverters
{
    public class UriToImageConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Under the default strategy the large icon is skipped.
        /// </summary>
        public RenmeNia.IconLibrary.IconStrategy Strategy { get; set; } = IconLibrary.IconStrategy.RedefinedLprom2018;

        #region IValueConverter Members

        /// <summary>
        /// Tries the large icon (only under a non-default strategy), then the small icon, then a
        /// plain bitmap, and keeps the first non-null result. A non-string value returns null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            System.Windows.Media.Imaging.BitmapImage image = null;
            string iconPath = value as string;

            if (iconPath != null)
            {
                if (Strategy != IconLibrary.IconStrategy.RedefinedLprom2018)
                    image = IconLibrary.IconLoader.Instance.GetLargeIcon(iconPath);

                if (image == null)
                    image = IconLibrary.IconLoader.Instance.GetSmallIcon(iconPath);

                if (image == null)
                    image = IconLibrary.IconLoader.Instance.GetBitmap(iconPath);
            }

            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException("Cannot convert back.");
        }

        #endregion
    }

}
