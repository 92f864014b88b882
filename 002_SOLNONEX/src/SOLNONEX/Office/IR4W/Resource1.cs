using System.Drawing;

namespace SOLNONEX.Office.IR4W
{
    /// <summary>
    /// The images of a log-in's state in the settings: blank placeholders, as no image files ship
    /// with the add-in.
    /// </summary>
    internal static class Resource1
    {
        internal static Bitmap NotLoggedIn => new Bitmap(16, 16);
        internal static Bitmap LoggedIn => new Bitmap(16, 16);
    }
}
