using System.Windows;
using SOLNONEX.Office.Shared.Controls.Window;

namespace SOLNONEX.Office.IR4W.Windows
{
    /// <summary>
    /// A dialog window of the add-in showing one control; the control closes it through
    /// DialogResult (its Parent is this window).
    /// </summary>
    public class CustomWindow : Window, ICustomWindow
    {
        public CustomWindow(FrameworkElement content, string title)
        {
            Title = title;
            Content = content;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ShowInTaskbar = false;
            Topmost = true;
        }
    }
}
