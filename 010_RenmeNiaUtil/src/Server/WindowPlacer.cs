/*
 * Computes and applies window positions on the virtual screen, the combined area of all monitors.
 * It can centre a window on its owner or on the screen, clamp a left or top coordinate so a window
 * of a given size stays on screen, or find a dialog position near a point or centred on the main
 * window. The other public members forward to private ones. No state is kept between calls.
 */
using RenmeNia.API.srv;
using System;
using System.Windows;

namespace RenmeNia.Util.Server
{
    public class WindowPlacer
    {
        /// <summary>
        /// Positions a window in its owners window (centers it).
        /// </summary>
        public static void PlaceWindow(Window window)
        {
            sPlaceWindow(window);
        }

        public static double AdjustHorizontalPosition(double left, double width)
        {
            return sAdjustHorizontalPosition(left, width);
        }

        public static double AdjustVerticalPosition(double top, double height)
        {
            return sAdjustVerticalPosition(top, height);
        }

        /// <summary>
        /// Calculates the position of a dialog, kept inside the virtual screen and the main window.
        /// </summary>
        public static Point GetDialogPosition(double width, double height, Point? absPos = null)
        {
            // A 30-unit margin is added to both sizes before any clamping, so the dialog stays
            // that far inside the right and bottom limits.
            width += 30;
            height += 30;

            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                // Without an application or a main window, a fixed fallback point is returned.
                return new Point(500, 500);
            }

            Window mainWindow = Application.Current.MainWindow;

            double minLeft = SystemParameters.VirtualScreenLeft;
            double minTop = SystemParameters.VirtualScreenTop;
            // Math.Max keeps each upper bound at or above its lower bound, so a dialog wider or
            // taller than the virtual screen is pinned to its left or top edge.
            double maxLeft = Math.Max(minLeft, SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth - width);
            double maxTop = Math.Max(minTop, SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight - height);
            double mainWindowTop = mainWindow.Top;
            // Keeps the dialog's bottom within the main window's height where it fits; a dialog
            // taller than the main window is set at the main window's top.
            double mainWindowMaxTop = Math.Max(mainWindowTop, mainWindow.Top + mainWindow.ActualHeight - height);

            double left;
            double top;
            if (absPos.HasValue)
            {
                // With a given point, the dialog opens 12 units to the left of it and 12 units
                // below it.
                left = absPos.Value.X - 12;
                top = absPos.Value.Y + 12;
            }
            else
            {
                // Example: a main window with Left 100 and ActualWidth 800, and a dialog of width
                // 200 (230 with the margin), gives left = 100 + (800 - 230) / 2 = 385.
                left = mainWindow.Left + (mainWindow.ActualWidth - width) / 2;
                top = mainWindow.Top + (mainWindow.ActualHeight - height) / 2;
            }

            // Left is bounded only by the virtual screen; top is bounded by both the screen and
            // the main window. Because the Min calls come last, an upper bound wins over a lower
            // one where the two conflict.
            left = Math.Max(left, minLeft);
            left = Math.Min(left, maxLeft);
            top = Math.Max(top, minTop);
            top = Math.Max(top, mainWindowTop);
            top = Math.Min(top, maxTop);
            top = Math.Min(top, mainWindowMaxTop);

            return new Point(left, top);
        }

        private static void sPlaceWindow(Window window)
        {
            // WPF reads WindowStartupLocation only when the window is first shown, so this must
            // run before Show or ShowDialog. No coordinates are set here. A window without an
            // owner is centred on the screen.
            window.WindowStartupLocation = (window.Owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen);
        }

        private static double sAdjustHorizontalPosition(double left, double width)
        {
            // A position left of the virtual screen snaps to its left edge. One that overflows the
            // right edge is shifted back so the window ends at the right edge.
            if (left < SystemParameters.VirtualScreenLeft)
            {
                return SystemParameters.VirtualScreenLeft;
            }
            else
            {
                if (left + width > SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth)
                {
                    return SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth - width;
                }
                else
                {
                    return left;
                }
            }
        }

        private static double sAdjustVerticalPosition(double top, double height)
        {
            // Works like the horizontal clamp, on the vertical axis. Example: screen top 0, screen
            // height 1080, top 900 and height 300 give 1080 - 300 = 780. A window taller than the
            // screen ends up above the screen's top edge.
            if (top < SystemParameters.VirtualScreenTop)
            {
                return SystemParameters.VirtualScreenTop;
            }
            else
            {
                if (top + height > SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
                {
                    return SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight - height;
                }
                else
                {
                    return top;
                }
            }
        }
    }
}
