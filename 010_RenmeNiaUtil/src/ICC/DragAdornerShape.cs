using System.Windows;
using System.Windows.Media;

namespace RenmeNia.Util.ICC
{
    /// <summary>
    /// The frame drawn over an element while something is dragged over it.
    /// </summary>
    public class DragAdornerShape : FrameworkElement
    {
        private static readonly Pen FramePen = new Pen(SystemColors.HighlightBrush, 2);

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(null, FramePen, new Rect(RenderSize));
        }
    }
}
