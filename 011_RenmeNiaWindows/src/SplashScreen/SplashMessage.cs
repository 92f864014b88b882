using System.Linq;
using System.Windows;

namespace RenmeNia.Windows.SplashScreen
{
    /// <summary>
    /// Owner for dialogs that may open while the start screen is still up: the application's
    /// active window, else its main window.
    /// </summary>
    public static class SplashMessage
    {
        public static Window AsOwner()
        {
            Application app = Application.Current;
            if (app == null)
                return null;
            return app.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? app.MainWindow;
        }
    }
}
