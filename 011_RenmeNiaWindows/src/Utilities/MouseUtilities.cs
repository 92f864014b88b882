using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace RenmeNia.Windows.Utilities
{
    /// <summary>
    /// Mouse position relative to an element, also during drag and drop, where Mouse.GetPosition
    /// does not follow the pointer: it is read from the screen cursor.
    /// </summary>
    public static class MouseUtilities
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(out POINT point);

        public static Point GetPosition(Visual relativeTo)
        {
            GetCursorPos(out POINT point);
            return relativeTo.PointFromScreen(new Point(point.X, point.Y));
        }
    }
}
