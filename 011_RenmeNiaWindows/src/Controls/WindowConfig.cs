/*
 * Holds a window's left, top, width and height, using NaN for unknown values. It is filled from a
 * window or from given numbers, and Apply copies back only the values that are not NaN, so a
 * default instance leaves a window unchanged.
 */
using System.Windows;

namespace RenmeNia.Windows.Controls
{
    public class WindowConfig
    {
        private double _left = double.NaN;
        private double _top = double.NaN;
        private double _width = double.NaN;
        private double _height = double.NaN;

        /// <summary>
        /// Both coordinates must be known for the position to count; a stored size alone does not.
        /// </summary>
        public bool IsPositioned => !double.IsNaN(this._left) && !double.IsNaN(this._top);

        public WindowConfig()
        { }

        public WindowConfig(double x, double y, double width, double height)
        {
            this._left = x;
            this._top = y;
            this._width = width;
            this._height = height;
        }

        public WindowConfig(Window win)
        {
            this._left = win.Left;
            this._top = win.Top;
            this._width = win.Width;
            this._height = win.Height;
        }

        public void Apply(Window win)
        {
            if (!double.IsNaN(this._left))
                win.Left = this._left;
            if (!double.IsNaN(this._top))
                win.Top = this._top;
            if (!double.IsNaN(this._width))
                win.Width = this._width;
            if (!double.IsNaN(this._height))
                win.Height = this._height;
        }
    }
}
