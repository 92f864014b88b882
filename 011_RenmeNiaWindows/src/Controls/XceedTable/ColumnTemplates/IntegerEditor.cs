/*
 * Edits integer values in an Xceed NumericTextBox that fills the cell with no border and a
 * transparent background, accepting a leading sign. Typed text is copied into Value only once the
 * editor is loaded, and Value changes are written back as text, with null shown as empty. A
 * validation error template is looked up by resource key during construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using RenmeNia.Util.Public;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class IntegerEditor : BaseTemplate
    {
        protected Xceed.Wpf.Controls.NumericTextBox textBox;

        public IntegerEditor()
        {
            textBox = new Xceed.Wpf.Controls.NumericTextBox();
            textBox.Padding = new Thickness(0);
            textBox.Margin = new Thickness(0);
            textBox.BorderThickness = new Thickness(0);
            textBox.VerticalAlignment = VerticalAlignment.Center;
            textBox.Background = Brushes.Transparent;
            textBox.NumberStyles = System.Globalization.NumberStyles.AllowLeadingSign;
            textBox.TextChanged += textBox_TextChanged;
            textBox.ContextMenu = null;
            textBox.Background = Brushes.Transparent;
            Container.Children.Add(textBox);

            object template = this.TryFindResource("PropertiesValidationTemplate");
            this.SetValue(Validation.ErrorTemplateProperty, template);
        }

        void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text set from Value before loading does not flow back into Value. After loading,
            // Value receives the text as a string, not as a number.
            if (IsLoaded)
            {
                Value = textBox.Text;
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ValueProperty)
            {
                if (e.NewValue == null) textBox.Text = "";
                else textBox.Text = e.NewValue.ToString();
            }
        }
    }
}
