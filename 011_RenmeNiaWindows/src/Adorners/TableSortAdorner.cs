/*
 * Draws a small black triangle near the right edge of the adorned element: it points up for
 * ascending and down for descending. It attaches to the element's adorner layer when built and
 * ignores hit testing. Off removes it and returns null.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenmeNia.Windows.Adorners
{
    public class TableSortAdorner : Adorner
    {
        private readonly AdornerLayer _AdornerLayer;
        public ListSortDirection Direction { get; private set; }

        public TableSortAdorner(UIElement element, ListSortDirection dir)
            : base(element)
        {
            this.Direction = dir;
            this.IsHitTestVisible = false;
            _AdornerLayer = AdornerLayer.GetAdornerLayer(this.AdornedElement);
            _AdornerLayer.Add(this);
        }

        public TableSortAdorner Off()
        {
            _AdornerLayer.Remove(this);
            return null;
        }

        private static readonly Geometry ASC_GEOMETRY = Geometry.Parse("M 0 4 L 3.5 0 L 7 4 Z");
        private static readonly Geometry DESC_GEOMETRY = Geometry.Parse("M 0 0 L 3.5 4 L 7 0 Z");

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Elements narrower than 20 pixels get no triangle.
            if (this.AdornedElement.RenderSize.Width < 20) { return; }

            Geometry geometry = this.Direction == ListSortDirection.Descending ? DESC_GEOMETRY : ASC_GEOMETRY;
            // The triangle is 7 wide and 4 high. Its left side sits 15 pixels in from the right
            // edge. For a height of 25, its top is at 10, which centres it roughly.
            TranslateTransform transform = new TranslateTransform((this.AdornedElement.RenderSize.Width - 15), (this.AdornedElement.RenderSize.Height - 5) / 2);

            drawingContext.PushTransform(transform);
            drawingContext.DrawGeometry(Brushes.Black, null, geometry);
            drawingContext.Pop();
        }
    }
}
