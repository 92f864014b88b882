using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    /// <summary>
    /// Check box showing a bool value; any other value shows unchecked.
    /// </summary>
    internal class BoolDisplay : BaseTemplate
    {
        protected CheckBox checkBox;

        public BoolDisplay()
        {
            checkBox = new CheckBox();
            checkBox.VerticalAlignment = VerticalAlignment.Center;
            checkBox.Margin = new Thickness(2, 0, 2, 0);
            IsHitTestVisible = false;
            Container.Children.Add(checkBox);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == ValueProperty)
            {
                checkBox.IsChecked = CellValue(e.NewValue) as bool? == true;
            }
        }
    }

    /// <summary>
    /// The check box of the display, clickable; each change is pushed back into Value.
    /// </summary>
    internal class BoolEditor : BoolDisplay
    {
        public BoolEditor()
        {
            IsHitTestVisible = true;
            checkBox.Checked += checkBox_Changed;
            checkBox.Unchecked += checkBox_Changed;
        }

        void checkBox_Changed(object sender, RoutedEventArgs e)
        {
            if (IsLoaded) Value = checkBox.IsChecked == true;
        }
    }
}
