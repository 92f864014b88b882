/*
 * Two-way WPF converter between a PurposeFormat and an AvalonEdit highlighting definition, using
 * the localized no-format text in place of None.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ICSharpCode.AvalonEdit.Highlighting;
using RenmeNia.Nls;
using RenmeNia.Util.Purpose;

namespace RenmeNia.Controls.AvalonTextEditor.Helper
{
    public class HighlightingDefinitionConverter : IValueConverter
    {
		static readonly HighlightingDefinitionTypeConverter Converter = new HighlightingDefinitionTypeConverter();
		
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
            if (value is PurposeFormat)
            {
				PurposeFormat pf = (PurposeFormat)value;
				if (pf != PurposeFormat.None)
				{
					// The enum member's name, for example Json, is passed to the highlighting type
					// converter as the definition name.
					return Converter.ConvertFrom(pf.ToString());
				}
			}
			return NlsDlg.NoFormat;
		}

		public  object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is string)
			{
				var str = (string)value;

				if (string.Equals(str, NlsDlg.NoFormat))
				{
					return PurposeFormat.None;
				}

				// A non-string value, or a string that is neither the no-format text nor an enum
				// member name, maps back to None.
				if (Enum.TryParse(str, out PurposeFormat pf))
				{ 
					return pf;
				}
			}
			return PurposeFormat.None;
		}
	}
}
