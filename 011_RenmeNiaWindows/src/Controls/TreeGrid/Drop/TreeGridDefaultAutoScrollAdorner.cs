/*
 * Draws two strips along the top and bottom edges of an adorned row during a drag and turns the
 * pointer position over them into a signed scroll factor. HandleDrag shows the strip under the
 * pointer and shades it by depth. It returns a negative value for the top strip, a positive value
 * for the bottom strip, and 0 when the pointer is over neither or the grid cannot scroll that way.
 * On and Off attach and detach the adorner in the element's adorner layer, while MeasureOverride
 * and ArrangeOverride size the strips.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using RenmeNia.Windows.Controls.TreeGrid.Drop.Target;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop
{
	internal class TreeGridDefaultAutoScrollAdorner : Adorner, ITreeGridAutoScrollAdorner
	{
		// Be sure to call the base class constructor. 
		public TreeGridDefaultAutoScrollAdorner(FrameworkElement adornedElement, ITreeGrid treeGrid)
			: base(adornedElement)
		{
			_treeGrid = treeGrid;
			_row = adornedElement;

			_visualChildren = new VisualCollection(this);

			// Neither the adorner nor its children take hit tests or drops, so drag events keep
			// reaching the grid rows underneath.
			this.IsHitTestVisible = false;

			this.AllowDrop = false;

			_uxBackgroundUp = new Rectangle
			{
				Fill = Brushes.White,
				VerticalAlignment = VerticalAlignment.Stretch,
				HorizontalAlignment = HorizontalAlignment.Stretch,
				Stroke = Brushes.SlateGray,
			};
			AddChild(_uxBackgroundUp);

			_uxBackgroundDown = new Rectangle
			{
				Fill = Brushes.White,
				VerticalAlignment = VerticalAlignment.Stretch,
				HorizontalAlignment = HorizontalAlignment.Stretch,
				Stroke = Brushes.SlateGray

			};
			AddChild(_uxBackgroundDown);


			var pth2Figure = new PathFigure
			{
				StartPoint = new Point(0, 0),
				Segments = new PathSegmentCollection
												{
												  new PolyLineSegment
												  {
													Points = new PointCollection {new Point(10,0), new Point(10,100), new Point(0,0)}
												  }
												}
			};

			var myPathGeometry = new PathGeometry
			{
				Figures = new PathFigureCollection { pth2Figure }
			};
			_uxScrollUp = new Path
			{
				Stretch = Stretch.Fill,
				Stroke = Brushes.Black,
				StrokeThickness = 1,
				Fill = Brushes.Gray,
				Data = myPathGeometry,
				VerticalAlignment = VerticalAlignment.Stretch


			};


			var pth2Figure1 = new PathFigure
			{
				StartPoint = new Point(10, 0),
				Segments = new PathSegmentCollection
												{
												  new PolyLineSegment
												  {
													Points = new PointCollection {new Point(10,100), new Point(0,100), new Point(10,0)}
												  }
												}
			};

			var myPathGeometry1 = new PathGeometry
			{
				Figures = new PathFigureCollection { pth2Figure1 }
			};
			_uxScrollDown = new Path
			{
				Stretch = Stretch.Fill,
				Stroke = Brushes.Black,
				StrokeThickness = 1,
				Fill = Brushes.Gray,
				Data = myPathGeometry1,
				VerticalAlignment = VerticalAlignment.Stretch
			};
		}

		void AddChild(UIElement child)
		{
			// Each child added here is made invisible to hit testing and drops, for the same
			// reason as the adorner itself.
			child.IsHitTestVisible = false;
			child.AllowDrop = false;
			_visualChildren.Add(child);
		}

		public Rect Area { get; set; }

		/// <summary>
		/// Exposes the adorner itself to callers that hold only the interface.
		/// </summary>
		Adorner ITreeGridAutoScrollAdorner.Adorner
		{
			get { return this; }
		}

		#region Methods
		public void On()
		{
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
				_adornerLayer = null;
			}

		}

		double ITreeGridAutoScrollAdorner.HandleDrag(DragEventArgs e)
		{
			double scrollFactor = 0;
			// Scrolling is treated as possible in both directions unless the visible nodes can be
			// compared with the shown nodes.
			bool canScrollUp = true;
			bool canScrollDown = true;
			List<ITreeGridNode> visibleNodes = this.TreeGrid.GetVisibleNodes(false, true);
			if (visibleNodes.Count > 0)
			{
				List<ITreeGridNode> shownNodes = this.TreeGrid.ShownNodes;
				if (shownNodes.Count > 1)
				{
					// Scrolling up is blocked once the first visible node is the first shown node,
					// and scrolling down once the last nodes match; with one or no shown node,
					// both directions stay allowed.
					canScrollUp = visibleNodes[0] != shownNodes[0];
					canScrollDown = visibleNodes[visibleNodes.Count - 1] != shownNodes[shownNodes.Count - 1];
				}
			}

			_uxBackgroundUp.Visibility = Visibility.Hidden;
			if (canScrollUp)
			{
				Point positionUp = e.GetPosition(_uxBackgroundUp);
				Rect areaUp = new Rect(0, 0, _uxBackgroundUp.ActualWidth, _uxBackgroundUp.ActualHeight);
				if (areaUp.Height > 0 && areaUp.Contains(positionUp))
				{
					_uxBackgroundUp.Visibility = Visibility.Visible;
					// Depth is measured from the bottom of the top strip, so the factor nears 1 at
					// its top edge. Example: a height of 12 and a pointer at Y 3 give (12 - 3) /
					// 12 = 0.75 and a shade of 127 + 96 = 223, and the method returns -0.75.
					scrollFactor = (areaUp.Height - positionUp.Y) / areaUp.Height;
					// The factor stays within 0 to 1 because Contains has passed, so the shade
					// stays within 127 to 255.
					byte shade = (byte)(127 + 128 * scrollFactor);
					_uxBackgroundUp.Fill = new SolidColorBrush(Color.FromRgb(shade, shade, shade));
					scrollFactor = -scrollFactor;
				}
			}

			_uxBackgroundDown.Visibility = Visibility.Hidden;
			if (canScrollDown)
			{
				Point positionDown = e.GetPosition(_uxBackgroundDown);
				Rect areaDown = new Rect(0, 0, _uxBackgroundDown.ActualWidth, _uxBackgroundDown.ActualHeight);
				if (areaDown.Height > 0 && areaDown.Contains(positionDown))
				{
					_uxBackgroundDown.Visibility = Visibility.Visible;
					// Depth grows downward here, so Y 9 of a height of 12 gives 0.75. If both
					// strips contain the pointer, this later value replaces the top one.
					scrollFactor = positionDown.Y / areaDown.Height;
					byte shade = (byte)(127 + 128 * scrollFactor);
					_uxBackgroundDown.Fill = new SolidColorBrush(Color.FromRgb(shade, shade, shade));
				}
			}
			return scrollFactor;
		}
		#endregion

		#region delegation
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
		}
		#endregion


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
			get { return _row.DataContext as ITreeGridNode; }
		}
		ITreeGrid TreeGrid
		{
			get { return _treeGrid; }
		}
		protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
		{
			double width = 16;
			const double maxPartHeight = 50;
			Size result = base.MeasureOverride(constraint);
			// Each part is measured at a width of 16 and a height of at most 50, or half the
			// available height when that is smaller; the adorner's own size comes from the base
			// measure.
			var height = Math.Min(maxPartHeight, constraint.Height / 2);
			Size size = new Size(width, height);
			_uxBackgroundUp.Measure(size);
			_uxScrollUp.Measure(size);
			_uxBackgroundDown.Measure(size);
			_uxScrollDown.Measure(size);
			return result;



		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			var width = finalSize.Width;
			var height = finalSize.Height;
			// Both strips are arranged 12 high across the full width at the top and the bottom,
			// whatever height they were measured with.
			_uxBackgroundUp.Arrange(new Rect(0, 0, width, 12));
			_uxBackgroundDown.Arrange(new Rect(0, finalSize.Height - 12, width, 12));
			return finalSize;
		}
		#region Fields
		// Be sure to create a collection of child elements.   
		private readonly System.Windows.Media.Color _fillColor = System.Windows.Media.Colors.White;
		private readonly FrameworkElement _row;
		private readonly VisualCollection _visualChildren;
		private AdornerLayer _adornerLayer;
		private readonly ITreeGrid _treeGrid;
		private readonly Path _uxScrollUp;
		private readonly Path _uxScrollDown;
		private readonly Rectangle _uxBackgroundUp;
		private readonly Rectangle _uxBackgroundDown;
		const double MaxPartHeight = 50;
		#endregion
	}
}
