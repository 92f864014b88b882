using System.Windows;

namespace SOLNONEX.Office.Shared.Controls.Window
{
    /// <summary>
    /// The add-ins' dialog window (each names it CustomWindow) showing one control; the control
    /// closes it through DialogResult (its Parent is this window). A closed window lets the control
    /// go, so the next window can show the same one.
    /// </summary>
    public class CustomWindowBase : System.Windows.Window, ICustomWindow
    {
        public CustomWindowBase(FrameworkElement content, string title)
        {
            Title = title;
            Content = content;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ShowInTaskbar = false;
            Topmost = true;
            Closed += (s, e) => Content = null;
        }
    }
}
