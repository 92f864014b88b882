/*
 * Shows text as a selectable, read-only TextBox styled to look like plain text: transparent
 * background, no border, wrapping with overflow and a visible caret. The constructor does all
 * setup and builds a context menu whose single item runs the standard Copy command, with an icon
 * loaded from a pack resource.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace RenmeNia.Windows.Controls
{
    // similar to ExtTextBox, just in ReadOnly mode ;-)
    public class ExtTextBlock : TextBox
    {
        public ExtTextBlock()
        {
            Background = Brushes.Transparent;
            BorderThickness = new Thickness(0);
            IsReadOnly = true;
            IsReadOnlyCaretVisible = true;
            TextWrapping = TextWrapping.WrapWithOverflow;
            ContextMenu = new ContextMenu { Style = null };
            var menuItemCopy = new MenuItem
            {
                Command = ApplicationCommands.Copy,
                FontSize = 11,
                HorizontalAlignment = HorizontalAlignment.Center,
                Icon = new System.Windows.Controls.Image() { Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/RenmeNia.Util;component/Command/Images/Copy_16.png")) }
            };
            ContextMenu.Items.Add(menuItemCopy);
        }
    }
}
