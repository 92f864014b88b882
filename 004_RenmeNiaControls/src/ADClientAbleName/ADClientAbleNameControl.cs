using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace RenmeNia.Controls.ADClientAbleName
{
    /// <summary>
    /// Shows the name of the ADClientAbleNameItem in its DataContext.
    /// </summary>
    public class ADClientAbleNameControl : ContentControl
    {
        public ADClientAbleNameControl()
        {
            var text = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            text.SetBinding(TextBlock.TextProperty, new Binding("DisplayName"));
            Content = text;
        }
    }
}
