using System.Drawing;

namespace SOLNONEX.Office.IR4E
{
    /// <summary>
    /// The session status images of the settings list. No image files ship with the add-in: each is
    /// a blank 16 pixel placeholder.
    /// </summary>
    internal static class Resource1
    {
        internal static Bitmap LoggedIn => new Bitmap(16, 16);
        internal static Bitmap NotLoggedIn => new Bitmap(16, 16);
    }
}
