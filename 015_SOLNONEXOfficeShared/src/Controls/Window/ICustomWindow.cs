/*
 * Window contract exposing only a nullable dialog result and a WPF Dispatcher.
 */
using System.Windows.Threading;

namespace SOLNONEX.Office.Shared.Controls.Window
{
    public interface ICustomWindow
    {
        bool? DialogResult { get; set; }
        Dispatcher Dispatcher { get; }
    }
}
