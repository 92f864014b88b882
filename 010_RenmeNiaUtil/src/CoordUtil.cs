using System.Windows;
using System.Windows.Media;

namespace RenmeNia.Util
{
    /// <summary>
    /// Coordinates of the application and of the screen
    /// </summary>
    public static class CoordUtil
    {
        /// <summary> application units per screen pixel (WPF units are already device independent pixels) </summary>
        public const double App2ScreenFactor = 1.0;

        /// <summary> the point (x, y) of the element in screen coordinates, in application units </summary>
        public static Point GetPosition(Visual element, double x, double y)
        {
            Point pt = element.PointToScreen(new Point(x, y));
            return new Point(pt.X / App2ScreenFactor, pt.Y / App2ScreenFactor);
        }
    }
}
