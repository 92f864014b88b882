/*
 * Binding converter that turns each literal "&#xa;" in a value's string form into a real newline;
 * converting back always yields null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace RenmeNia.Windows.Controls.Ribbon
{
  public class MultiParagraphConverter : IValueConverter
  {

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value.ToString().Replace("&#xa;", "\n");
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }
  }
}
