/*
 * Shows a small bordered countdown box beside a given element, drawn in the adorner layer of
 * another element and ignored by hit testing. The owner sets CountDown to update the number shown,
 * calls On to attach the adorner once and Off to detach it. ArrangeOverride positions the box from
 * the decorated element's location on each layout pass.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using RenmeNia.Windows.Controls.TreeGrid.Drop.Target;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop
{
	internal class TreeGridAutoExpandAdorner : Adorner
	{
		// Be sure to call the base class constructor. 
		public TreeGridAutoExpandAdorner(UIElement adornedElement, ITreeGridNode node, FrameworkElement decoreated)
			: base(adornedElement)
		{
			_node = node;
			_decoreated = decoreated;

			_visualChildren = new VisualCollection(this);

			// Hit testing is off so the box does not take drag events away from the elements
			// beneath it.
			this.IsHitTestVisible = false;

			_uxCountDown = new TextBlock { Opacity = 1, HorizontalAlignment = HorizontalAlignment.Center };
			_uxChild = new Border
			{
				Background = Brushes.White,
				BorderBrush = Brushes.Black,
				BorderThickness = new Thickness(1),
				Width = 20,
				Child = _uxCountDown
			};
			_visualChildren.Add(_uxChild);
		}

		#region Properties
		public int CountDown
		{
			get
			{
				return _countDown;
			}
			set
			{
				_countDown = value;
				// The invariant culture keeps the digits independent of the user's locale.
				_uxCountDown.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		protected override Visual GetVisualChild(int index)
		{
			return _visualChildren[index];
		}

		protected override int VisualChildrenCount
		{
			get
			{
				return _visualChildren.Count;
			}
		}
		ITreeGridNode Node
		{
			get { return _node; }
		}
		#endregion


		#region delegation
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
		}
		#endregion


		protected override Size ArrangeOverride(Size finalSize)
		{
			Point topLeft_Decorated = _decoreated.TranslatePoint(new Point(), AdornedElement);
			Point topRight_Decorated = _decoreated.TranslatePoint(new Point(_decoreated.ActualWidth, _decoreated.ActualHeight), AdornedElement);
			double width = _uxChild.DesiredSize.Width;
			// The box goes to the left of the decorated element, but if that would start left of
			// the adorned element's origin it moves to the decorated element's right edge.
			// Example: a decorated left edge at 10 with a box width of 20 gives x = -10, so the
			// box is placed at the right edge instead.
			double x = topLeft_Decorated.X - width;
			if (x < 0) x = topRight_Decorated.X;
			_uxChild.Arrange(new Rect(x, 0, width, _uxChild.DesiredSize.Height));
			return finalSize;
		}

		#region ITreeGridDropAdorner Members
		public void On()
		{
			// Attaching only when no layer is held keeps repeated On calls from adding the adorner
			// twice.
			if (_adornerLayer == null)
			{
				_adornerLayer = AdornerLayer.GetAdornerLayer(AdornedElement);
				_adornerLayer.Add(this);
			}

		}
		public void Off()
		{
			if (_adornerLayer != null)
			{
				_adornerLayer.Remove(this);
				// Clearing the layer lets a later On call attach the adorner again.
				_adornerLayer = null;
			}

		}
		#endregion


		#region Fields
		// Be sure to create a collection of child elements.      
		private readonly VisualCollection _visualChildren;
		private AdornerLayer _adornerLayer;
		private int _countDown;
		private readonly FrameworkElement _uxChild;
		private readonly TextBlock _uxCountDown;

		private readonly ITreeGridNode _node;
		private readonly FrameworkElement _decoreated;
		#endregion
	}
}
