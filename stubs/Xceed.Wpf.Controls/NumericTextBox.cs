// Stand-in for the Xceed WPF controls library (Xceed.Wpf.Controls): the numeric text box.
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Controls
{
	/// <summary>A text box that takes only text that parses as a number in the allowed NumberStyles.</summary>
	public class NumericTextBox : TextBox
	{
		public NumberStyles NumberStyles { get; set; } = NumberStyles.Any;

		protected override void OnPreviewTextInput(TextCompositionEventArgs e)
		{
			string text = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.Text);
			bool partialSign = text == CultureInfo.CurrentCulture.NumberFormat.NegativeSign || text == CultureInfo.CurrentCulture.NumberFormat.PositiveSign;
			if (!partialSign && !decimal.TryParse(text, NumberStyles, CultureInfo.CurrentCulture, out _))
				e.Handled = true;
			base.OnPreviewTextInput(e);
		}
	}
}
