/*
 * Draws a drag preview over a container's adorner layer while elements are moved. The preview is
 * either a snapshot of the moved elements stacked top to bottom, or a plain translucent blue
 * rectangle of a given size. The constructor attaches the adorner to the container's layer and,
 * for the snapshot form, dims the moved elements. Setting Position or Position2 stores a point and
 * updates the layer, and ArrangeOverride then places the preview at that point. Off restores full
 * opacity, detaches the adorner and returns null, which a caller can assign back to its own
 * reference.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace RenmeNia.Windows.Adorners
{
    public class ListTableMoveAdorner : Adorner
    {
        private const double OPACITY_NORMAL = 1.0;
        private const double OPACITY_LIGHT = 0.5;

        private readonly AdornerLayer AdornerLayer;
        private readonly FrameworkElement ElementToShow;
        private readonly VisualCollection VisualChildren;

        private List<FrameworkElement> MoveElementList;
        private Point _Position;
        public Point Position
        {
            get { return _Position; }
            set
            {
                // Only Y changes, and the preview is centred on it: value.Y 100 with a preview 40
                // high puts its top at 80. X keeps whatever it held before, which is 0 after the
                // list constructor.
                _Position.Y = value.Y - ElementToShow.Height/2;
                AdornerLayer.Update(AdornedElement);
            }
        }
        public Point Position2
        {
            get { return _Position; }
            set
            {
                // Unlike Position, this sets both coordinates and puts the preview's top-left
                // corner exactly on the point, with no centring.
                _Position.X = value.X;
                _Position.Y = value.Y;
                AdornerLayer.Update(AdornedElement);
            }
        }

        public ListTableMoveAdorner(UIElement container, FrameworkElement moveElement, Point startPos)
            : this(container, new List<FrameworkElement>() { moveElement }, startPos)
        {
        }
        /// <summary>
        /// Only startPos.Y is taken here, so X stays 0 and the preview lines up with the
        /// container's left edge. The moved elements stay at half opacity until Off is called.
        /// </summary>
        public ListTableMoveAdorner(UIElement container, List<FrameworkElement> moveElementList, Point startPos)
            : base(container)
        {
            _Position.Y = startPos.Y;
            this.MoveElementList = moveElementList;

            // MakeAdornerShape reads MoveElementList, so the list has to be assigned before this
            // call.
            ElementToShow = MakeAdornerShape();
            // The shape becomes this adorner's only visual child, which GetVisualChild and
            // VisualChildrenCount expose to WPF.
            VisualChildren = new VisualCollection(this) { ElementToShow };
            AdornerLayer = AdornerLayer.GetAdornerLayer(container);
            AdornerLayer.Add(this);
            // With hit testing off, mouse input during the drag goes to the elements under the
            // preview.
            this.IsHitTestVisible = false;
            this.SetMoveElementOpacity(OPACITY_LIGHT);
        }
        /// <summary>
        /// In this form MoveElementList stays null, so SetMoveElementOpacity does nothing, both
        /// here and in Off.
        /// </summary>
        public ListTableMoveAdorner(UIElement container, double width, double height, Point startPos)
            : base(container)
        {
            _Position.X = startPos.X;
            _Position.Y = startPos.Y;

            ElementToShow = this.MakeAdornerShape(width, height);

            VisualChildren = new VisualCollection(this) { ElementToShow };
            AdornerLayer = AdornerLayer.GetAdornerLayer(container);
            AdornerLayer.Add(this);
            this.IsHitTestVisible = false;
        }
        public ListTableMoveAdorner Off()
        {
            this.SetMoveElementOpacity(OPACITY_NORMAL);
            AdornerLayer.Remove(this);
            MoveElementList = null;
            return null;
        }

        /// <summary>
        /// Paints each element into its own rectangle on a Canvas, stacked with 2-pixel gaps, then
        /// paints the whole canvas into one rectangle. For elements 20 and 30 high, the tops are 0
        /// and 22 and the height is 52, with no trailing gap. The width is that of the widest
        /// element. An empty list gives a 0 by 0 rectangle.
        /// </summary>
        private Rectangle MakeAdornerShape()
        {
            double top = 0.0;
            double maxWidth = 0.0;
            double maxLeft = 0.0;

            Canvas canvas = new Canvas();

            VisualBrush vb;
            Rectangle rect;
            foreach (FrameworkElement element in this.MoveElementList)
            {
                // Stretch.None with top-left alignment keeps each snapshot at its actual size.
                // Sizes come from ActualWidth and ActualHeight, so elements that have not been
                // laid out show as 0.
                vb = new VisualBrush(element) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Top };
                rect = new Rectangle()
                {
                    Width = element.ActualWidth,
                    Height = element.ActualHeight,
                    Fill = vb,
                };

                canvas.Children.Add(rect);

                Canvas.SetTop(rect, top);

                maxWidth = System.Math.Max(maxWidth, element.ActualWidth);
                maxLeft = top + element.ActualHeight;
                top = maxLeft + 2;
            }

            vb = new VisualBrush(canvas) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Top };
            rect = new Rectangle()
            {
                Width = maxWidth,
                Height = maxLeft,
                Fill = vb,
            };
            return rect;
        }
        private Rectangle MakeAdornerShape(double width, double height)
        {
            return new Rectangle()
            {
                Width = width,
                Height = height,
                Fill = Brushes.Blue,
                Opacity = OPACITY_LIGHT,
            };
        }
        private void SetMoveElementOpacity(double opacity)
        {
            if (this.MoveElementList != null)
            {
                foreach (FrameworkElement element in this.MoveElementList)
                {
                    element.Opacity = opacity;
                }
            }
        }

        /// <summary>
        /// Places the shape at the stored position at its own Width and Height, whatever finalSize
        /// is.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            Rect r = new Rect(this.Position.X, this.Position.Y, this.ElementToShow.Width, this.ElementToShow.Height);
            this.ElementToShow.Arrange(r);
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return VisualChildren[index];
        }

        protected override int VisualChildrenCount
        {
            get { return VisualChildren.Count; }
        }
    }
}
