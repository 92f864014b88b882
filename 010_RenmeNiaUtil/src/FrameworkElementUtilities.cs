/*
 * Forces measure and arrange on a FrameworkElement so its size and layout are computed on demand.
 * The overloads chain down to one that measures, arranges at the origin and optionally updates
 * layout.
 */
using System.Windows;

namespace RenmeNia.Util
{
    public class FrameworkElementUtilities
    {
        private static void sRealizeFrameworkElement(FrameworkElement fe)
        {
            Size size = new Size(double.MaxValue, double.MaxValue);
            // An unset Width or Height is NaN, which fails this test, so an element without both
            // explicit sizes is measured against unbounded space.
            if (fe.Width > 0F && fe.Height > 0F)
            {
                size = new Size(fe.Width, fe.Height);
            }
            RealizeFrameworkElement(fe, size);
        }

        private static void sRealizeFrameworkElement(FrameworkElement fe, Size size)
        {
            // The two-argument form always updates layout.
            RealizeFrameworkElement(fe, size, true);
        }

        /// <summary>
        /// Measures and arranges the element and, if requested, updates the layout.
        /// </summary>
        private static void sRealizeFrameworkElement(FrameworkElement fe, Size size, bool updateLayout)
        {
            fe.Measure(size);
            // Arranged at the size Measure just computed.
            fe.Arrange(new Rect(new Point(), fe.DesiredSize));
            if (updateLayout)
            {
                fe.UpdateLayout();
            }
        }

        public static void RealizeFrameworkElement(FrameworkElement fe)
        {
            sRealizeFrameworkElement(fe);
        }

        public static void RealizeFrameworkElement(FrameworkElement fe, Size size)
        {
            sRealizeFrameworkElement(fe, size);
        }

        public static void RealizeFrameworkElement(FrameworkElement fe, Size size, bool updateLayout)
        {
            sRealizeFrameworkElement(fe, size, updateLayout);
        }
    }
}
