using System.Windows;

namespace SOLNONEX.Office.IR4E.Windows
{
    /// <summary>
    /// The add-in's dialog window: the shared one under the name the add-in's files use.
    /// </summary>
    public class CustomWindow : Shared.Controls.Window.CustomWindowBase
    {
        public CustomWindow(FrameworkElement content, string title) : base(content, title)
        {
        }
    }
}
