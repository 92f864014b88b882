/*
 * Shows an in-place TextBox editor floating over an element, using that element's adorner layer.
 * The constructor builds the edit box, plus an optional translucent shadow, as visual children. On
 * attaches the adorner to the layer and can start grow-in animations; Off detaches it. During
 * layout the box is measured within the layer's bounds, centred horizontally over the adorned
 * element and clamped inside the layer. After each measure or arrange pass, one repeat pass is
 * queued through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using ActiproSoftware.Windows.Themes;

namespace RenmeNia.Controls.CtrlArgXTextRep
{
	public class CtrlArgXTextBoxAdorner : Adorner {
		/// <summary>
		/// These flags gate the optional shadow and the grow-in animation. focusShadow exists only
		/// when animateFocusShadow was true at construction.
		/// </summary>
		bool animateFocusShadow, animateEditBox;
		internal TextBox uxEditBox;
		internal CtrlArgXTextRepBox EditPanel;
		private FrameworkElement Adorned;

		/// <summary>
		/// On sets this from the adorned element's layer, and layout reads it to bound the edit
		/// box. It stays null until On runs, and until then Off does nothing.
		/// </summary>
		private AdornerLayer AdornerLayer;
		private VisualCollection VisualChildren;
		private Path focusShadow;

		/// <summary>
		/// Each flag lets its override queue exactly one deferred repeat pass. The queued callback
		/// clears the flag before invalidating, so the repeat pass does not queue another. The flag
		/// is then reset to true for the next real pass.
		/// </summary>
		bool ArrangeAgain = true;
		bool MeasureAgain = true;

		public CtrlArgXTextBoxAdorner(FrameworkElement adornedElement, CtrlArgXTextRepBox panel)
			: base(adornedElement) {
			this.EditPanel = panel;
			Adorned = adornedElement;
			// create the visuals collection
			VisualChildren = new VisualCollection(this);

			// instnatiate focus shadow if desired
			if (animateFocusShadow) {
				// FOCUS SHADOW
				focusShadow = new Path();
				// The shadow is added before the edit box so it lies beneath it in z-order. It is
				// excluded from hit testing so it never takes mouse input.
				VisualChildren.Add(focusShadow);
				focusShadow.Fill = System.Windows.Media.Brushes.White;
				focusShadow.Opacity = .5;
				focusShadow.IsHitTestVisible = false;
			}
			uxEditBox = new TextBox();
			// SetResourceReference resolves the shared TextBox style dynamically, so the box
			// follows later changes to that resource.
			uxEditBox.SetResourceReference(TextBox.StyleProperty, SharedResourceKeys.TextBoxBaseStyleKey);
			uxEditBox.TextWrapping = TextWrapping.Wrap;
			uxEditBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
			uxEditBox.Padding = new Thickness();
			uxEditBox.Margin = new Thickness(-1, -1, -1, -2); // control the padding so that the text stays visually in the same place
			uxEditBox.UseLayoutRounding = false;
			VisualChildren.Add(uxEditBox);
		}

		internal void On() {
			// add the adorner to the adorner layer
			AdornerLayer = AdornerLayer.GetAdornerLayer(AdornedElement);
			AdornerLayer.Add(this);
			// to the adorner animations
			ArrangeAgain = true;
			MeasureAgain = true;
			// This forces layout now, so the ActualWidth and ActualHeight used as animation
			// targets are current rather than zero.
			uxEditBox.UpdateLayout();
			Duration dura = new Duration(System.TimeSpan.FromMilliseconds(300));
			DoubleAnimation heightAnimation = null, widthAnimation = null;
			if (animateEditBox) {
				widthAnimation = new DoubleAnimation(0, uxEditBox.ActualWidth, dura);
				// FillBehavior.Stop drops the animated value when the animation ends. Width and
				// Height then return to their base values, so the box sizes itself again.
				widthAnimation.FillBehavior = FillBehavior.Stop;
				heightAnimation = new DoubleAnimation(0, uxEditBox.ActualHeight, dura);
				heightAnimation.FillBehavior = FillBehavior.Stop;
			}
			if (animateFocusShadow) {
				DoubleAnimation focusShadowAnimation = new DoubleAnimation(0, .4, dura);
				focusShadowAnimation.FillBehavior = FillBehavior.Stop;
				focusShadow.BeginAnimation(OpacityProperty, focusShadowAnimation);
			}
			if (animateEditBox) {
				uxEditBox.BeginAnimation(WidthProperty, widthAnimation);
				uxEditBox.BeginAnimation(HeightProperty, heightAnimation);
			}
		}

		internal void Off() {
			if (AdornerLayer != null) {
				AdornerLayer.Remove(this);
			}
		}

		/// <summary>
		/// Maps the layer's top-left and bottom-right corners into this adorner's coordinates and
		/// takes the min and max on each axis. For example, corners mapping to (-20,-5) and
		/// (780,595) give Rect(-20,-5,800,600).
		/// </summary>
		private Rect GetLayerBorders() {
			Point p1, p2;
			p1 = AdornerLayer.TranslatePoint(new Point(), this);
			p2 = AdornerLayer.TranslatePoint(new Point(AdornerLayer.ActualWidth, AdornerLayer.ActualHeight), this);
			double xMin = Math.Min(p1.X, p2.X);
			double xMax = Math.Max(p1.X, p2.X);
			double yMin = Math.Min(p1.Y, p2.Y);
			double yMax = Math.Max(p1.Y, p2.Y);
			return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
		}

		protected override Size MeasureOverride(Size constraint) {
			// the edit box may use at most the size of the adorner layer
			Rect borders = GetLayerBorders();
			// Measuring against the layer size lets the box wrap and scroll within the layer
			// rather than within the adorned element.
			uxEditBox.Measure(new Size(borders.Width, borders.Height));
			double desiredWidth = uxEditBox.DesiredSize.Width;
			double desiredHeight = uxEditBox.DesiredSize.Height;
			if (MeasureAgain) {
				// Queues a second measure at Normal dispatcher priority, after the current pass.
				// The box is then measured against the layer as it stands at that time.
				this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.SendOrPostCallback(a => { this.MeasureAgain = false; this.InvalidateMeasure(); }), null);
			}
			MeasureAgain = true;
			return new Size(desiredWidth, desiredHeight);
		}

		protected override Size ArrangeOverride(Size finalSize) {
			// Centres the box on the adorned element: an element 100 wide and a box 160 wide give
			// left = -30, so the box overhangs by 30 on each side.
			double left = (Adorned.ActualWidth - uxEditBox.DesiredSize.Width) / 2;
			double top = 0;
			double width, height;
			width = uxEditBox.DesiredSize.Width;
			height = uxEditBox.DesiredSize.Height;
			// adjust position
			Rect borders = GetLayerBorders();
			// Clamps the box into the layer: with borders.Left = -10, a left of -30 becomes -10.
			// When the box is wider or taller than the layer, the left or top edge wins, since
			// only one branch runs.
			if (left < borders.Left)
				left += borders.Left - left;
			else if (left + width > borders.Right)
				left += borders.Right - (left + width);
			if (top < borders.Top)
				top += borders.Top - top;
			else if (top + height > borders.Bottom)
				top += borders.Bottom - (top + height);
			uxEditBox.Arrange(new Rect(left, top, width, height));
			// arrange focus shadow
			if (animateFocusShadow) {
				Point p1, p2;
				p1 = AdornerLayer.TranslatePoint(new Point(), this);
				p2 = AdornerLayer.TranslatePoint(new Point(AdornerLayer.ActualWidth, AdornerLayer.ActualHeight), this);
				double x = Math.Min(p1.X, p2.X);
				double y = Math.Min(p1.Y, p2.Y);
				width = Math.Abs(p1.X - p2.X);
				height = Math.Abs(p1.Y - p2.Y);
				RectangleGeometry gr = new RectangleGeometry(new Rect(0, 0, width, height));
				focusShadow.Data = gr;
				focusShadow.Arrange(new Rect(x, y, width, height));
			}

			if (ArrangeAgain) {
				this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.SendOrPostCallback(a => { this.ArrangeAgain = false; this.InvalidateArrange(); }), null);
			}
			ArrangeAgain = true;
			return finalSize; // Returns the final Arranged size
		}

		// Override the VisualChildrenCount and GetVisualChild properties to interface with 
		// the adorner's visual collection.

		protected override Visual GetVisualChild(int index) {
			// Indexes run over the shadow, when it was created, and then the edit box, in the
			// order they were added.
			return VisualChildren[index];
		}
		// Number of Graphical Children in Visuals
		protected override int VisualChildrenCount {
			get { return VisualChildren.Count; }
		}

		static CtrlArgXTextBoxAdorner NewARG_XTextRepAdorner(FrameworkElement adornedElement, CtrlArgXTextRepBox panel) {
			return new CtrlArgXTextBoxAdorner(adornedElement, panel);
		}
	}

}
