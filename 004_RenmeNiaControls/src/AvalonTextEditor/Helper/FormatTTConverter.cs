/*
 * WPF one-way converter that turns a PurposeFormat into tooltip text naming the editor mode and
 * the file extensions it covers.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using RenmeNia.Util.Purpose;
using RenmeNia.Nls;

namespace RenmeNia.Controls.AvalonTextEditor.Helper
{
    public class FormatTTConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a PurposeFormat, including null, yields null rather than text.
            if (!(value is PurposeFormat purposeFormat))
                return null;

            switch (purposeFormat)
            {
                case PurposeFormat.XML:
                    return "XML-Mode \n" +
                        "(.xml, .xsl, .xslt, .xsd, .manifest, .config, .addin,\n" +
                        ".wxs, .wxi, .wxl, .proj, .csproj, .vbproj, .ilproj,\n" +
                        ".booproj, .build, .xfrm, .targets, .xaml, .xpt,\n" +
                        ".xft, .map, .wsdl, .disco, .ps1xml, .nuspec)";
                case PurposeFormat.Json:
                    return "JSON-Mode \n(.json)";
                // None and any other enum member fall back to the localized no-format text.
                default:
                    return NlsDlg.NoFormat;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
