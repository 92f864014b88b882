/*
 * Gray italic hint text, left-aligned and vertically centered with a small left margin, that
 * ignores hit testing so clicks pass through to what lies beneath.
 */
using System.Windows;

namespace RenmeNia.Windows.Controls
{
    public class InoHintText : System.Windows.Controls.TextBlock
    {
        public InoHintText()
        {
            VerticalAlignment = VerticalAlignment.Center;
            HorizontalAlignment = HorizontalAlignment.Left;
            Foreground = System.Windows.Media.Brushes.Gray;
            Background = System.Windows.Media.Brushes.Transparent;
            IsHitTestVisible = false;
            FontStyle = FontStyles.Italic;
            Margin = new Thickness(4, 0, 0, 0);
        }
    }
}
