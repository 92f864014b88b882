/*
 * Shows a cell value as read-only text in a padded, vertically centred TextBlock. The control is
 * not hit-test visible, so it takes no mouse input. On each property change MultilineManager first
 * adjusts the TextBlock for the cell. A new Value is then written as its string form, or as empty
 * text for null.
 */
using System.Windows;
using System.Windows.Controls;
using RenmeNia.Windows.Controls.XceedTable.Public;

namespace RenmeNia.Windows.Controls.XceedTable.ColumnTemplates
{
    internal class StringDisplay : BaseTemplate
    {
        protected TextBlock textBlock;
        protected MultilineManager MultilineMan = new MultilineManager();
        public StringDisplay()
        {
            textBlock = new TextBlock();
            textBlock.ContextMenu = new ContextMenu();
            textBlock.ContextMenu = null;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.Margin = new Thickness(2, 0, 2, 0);
            IsHitTestVisible = false;
            Container.Children.Add(textBlock);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (MultilineMan != null)
            {
                MultilineMan.HandlePropertyChanged(TableCell, textBlock);
            }
            if (e.Property == ValueProperty)
            {
                textBlock.Text = e.NewValue == null ? "" : e.NewValue.ToString();
            }
        }
    }
}
