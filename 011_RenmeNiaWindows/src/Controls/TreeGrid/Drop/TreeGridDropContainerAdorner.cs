/*
 * Presents drop choices next to a node's row while something is dragged over it: an expand or
 * collapse toggle, a first-child button and a beneath button, all placed in the adorner layer of
 * the scroll content. CanDrop hit-tests the drag position against these buttons, highlights the
 * one under the pointer and returns the matching drop target. Hovering on the toggle starts a
 * one-second timer that counts a separate countdown adorner down from 3 and then flips the node's
 * IsExpanded. On attaches the adorner and records where the drag entered, and Off detaches it and
 * cancels any countdown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using RenmeNia.Windows.Controls.TreeGrid.Drop.Target;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop
{
	internal class TreeGridDropContainerAdorner : Adorner
	{
		// Be sure to call the base class constructor. 
		public TreeGridDropContainerAdorner(FrameworkElement scrollContent, ITreeGrid treeGrid, ITreeGridNode node)
			: base(scrollContent)
		{
			_treeGrid = treeGrid;
			_row = _treeGrid.GetRowContainer(node, false);
			_node = node;

			// The timer ticks every second on this adorner's dispatcher but only runs once CanDrop
			// starts it.
			_autoExpandTimer = new DispatcherTimer(new TimeSpan(0, 0, 1), DispatcherPriority.Render, AutoExpandTImerTick, Dispatcher);

			_visualChildren = new VisualCollection(this);

			this.IsHitTestVisible = false;

			this.AllowDrop = false;

			Border uxAutoExpand = GetBorder(node.IsExpanded ? GetImage("Collapse_16.png") : GetImage("Expand_16.png"));
			// Leaf nodes hide the toggle and first-child buttons; CanDrop checks visibility, so a
			// hidden button never matches.
			if (node.IsLeaf) uxAutoExpand.Visibility = Visibility.Hidden;
			_uxAutoExpand = uxAutoExpand;
			AddChild(_uxAutoExpand);

			StackPanel uxChild = new StackPanel() { Orientation = System.Windows.Controls.Orientation.Horizontal };
			_uxFirstChild = GetBorder(GetImage("FirstChild_16.PNG"));
			if (node.IsLeaf) _uxFirstChild.Visibility = Visibility.Hidden;
			uxChild.Children.Add(_uxFirstChild);

			_uxBeneath = GetBorder(GetImage("Beneath_16.PNG"));
			uxChild.Children.Add(_uxBeneath);

			_uxChild = uxChild;

			AddChild(_uxChild);
		}

		#region Methods

		private Border GetBorder(Image img)
		{
			return new Border
					 {
						 Child = img,
						 BorderBrush = Brushes.Gray,
						 BorderThickness = new Thickness(1),
						 Padding = new Thickness(2),
						 Background = _isNotOverBrush
					 };
		}

		private Image GetImage(string name)
		{
			Image image = new Image { Width = 16, Height = 16 };
			BitmapImage imageSource = new BitmapImage();
			imageSource.BeginInit();
			imageSource.UriSource = new Uri("./Controls/TreeGrid/Images/" + name, UriKind.Relative);
			imageSource.EndInit();
			image.Source = imageSource;
			return image;
		}
		void AddChild(UIElement child)
		{
			child.IsHitTestVisible = false;
			child.AllowDrop = false;
			_visualChildren.Add(child);
		}
		#endregion

		#region Properties
		public ITreeGridNode Node
		{
			get { return _node; }
		}
		#endregion

		#region Methods
		public void On(DragEventArgs e)
		{
			// The pointer position is sampled only while the stored point is still the default
			// (0,0), so the buttons stay where the drag first entered the row.
			if (lastMousePos.Equals(new Point()))
			{
				lastMousePos = e.GetPosition(AdornedElement);
			}
			if (_adornerLayer == null)
			{
				_adornerLayer = AdornerLayer.GetAdornerLayer(AdornedElement);
				_adornerLayer.Add(this);
			}
		}
		public void Off()
		{
			StopAutoExpand();
			if (_adornerLayer != null)
			{
				_adornerLayer.Remove(this);
				_adornerLayer = null;
			}
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
		}
		#endregion

		// Override the VisualChildrenCount and GetVisualChild properties to interface with the adorner's visual collection.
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

		protected override Size ArrangeOverride(Size finalSize)
		{
			FrameworkElement tg1 = _row;
			Point topLeft_Decorated = tg1.TranslatePoint(new Point(), AdornedElement);

			var expander = _treeGrid.InternalITreeGrid.GetExpanderControl(_node, false);
			// The toggle sits 30 to the left of the recorded pointer X, clamped at 0, and is
			// centered vertically on the node's expander.
			double x1 = lastMousePos.X - 30;
			Point topLeft_To_Decorate = expander.TranslatePoint(new Point(), AdornedElement);
			Point drop_Point_To_Decorate = new Point(x1, topLeft_To_Decorate.Y);
			double height = _uxAutoExpand.DesiredSize.Height;
			double y = drop_Point_To_Decorate.Y + ((expander.ActualHeight - height) / 2);
			double x = Math.Max(drop_Point_To_Decorate.X, 0);
			double width = _uxAutoExpand.DesiredSize.Width;
			_uxAutoExpand.Arrange(new Rect(x, y, width, height));

			double width1 = _uxChild.DesiredSize.Width;
			double height1 = _uxChild.DesiredSize.Height;
			double y1 = topLeft_Decorated.Y + ((_row.ActualHeight - height1) / 2);
			// The button panel goes at least 20 to the right of the toggle; otherwise it goes 10
			// to the right of the pointer, but not past the right edge. Example: with a pointer X
			// of 100 and a toggle width of 22, the toggle is at 70 and the panel at max(112,
			// min(edge, 110)) = 112.
			_uxChild.Arrange(new Rect(Math.Max(x + width + 20, Math.Min(finalSize.Width - width1, lastMousePos.X + 10)), y1, width1, height1));

			return finalSize;
		}
		internal TreeGridDropTarget CanDrop(DragEventArgs e, out bool allowDrop, out Point? vertStartPoint)
		{
			// All backgrounds are reset first so that only the button under the pointer ends up
			// highlighted.
			_uxBeneath.Background = _isNotOverBrush;
			_uxAutoExpand.Background = _isNotOverBrush;
			_uxFirstChild.Background = _isNotOverBrush;

			vertStartPoint = null;

			allowDrop = true;
			bool stopAutoExpand = true;
			if (_uxAutoExpand.Visibility == Visibility.Visible && IsInside(_uxAutoExpand, e))
			{

				// The countdown adorner is created only on the first DragOver over the toggle, so
				// repeated events do not restart the count.
				if (_autoExpandAdorner == null)
				{
					_autoExpandAdorner = new TreeGridAutoExpandAdorner(_treeGrid.GetRowContainer(Node, false), Node, _uxAutoExpand);

					_autoExpandAdorner.On();
					_autoExpandAdorner.CountDown = 3;
					_autoExpandTimer.Start();
				}
				_uxAutoExpand.Background = _isOverBrush;
				// Hovering the toggle never offers a drop: allowDrop is false and no target is
				// returned.
				allowDrop = false;
				stopAutoExpand = false;
				return null;

			}

			if (stopAutoExpand)
			{
				// Leaving the toggle cancels any countdown in progress.
				StopAutoExpand();
			}

			if (_uxFirstChild.Visibility == Visibility.Visible && IsInside(_uxFirstChild, e))
			{
				_uxFirstChild.Background = _isOverBrush;
				return new TreeGridDropTargetAsChildAt(0);
			}
			if (IsInside(_uxBeneath, e))
			{
				_uxBeneath.Background = _isOverBrush;
				// The vertical start point is the centre of the beneath button, in scroll content
				// coordinates.
				vertStartPoint = _uxBeneath.TranslatePoint(new Point(_uxBeneath.ActualWidth / 2, _uxBeneath.ActualHeight / 2),
																									 AdornedElement);
				return new TreeGridDropTargetBeneath();
			}
			// Over no button, the drop stays allowed but no target is returned.
			return null;
		}

		private bool IsInside(FrameworkElement ctrl, DragEventArgs e)
		{
			Point drag_press_Point = e.GetPosition(ctrl);
			// Rect.Contains includes the edges, so a pointer exactly on the border counts as
			// inside.
			Rect range = new Rect(0, 0, ctrl.ActualWidth, ctrl.ActualHeight);
			return range.Contains(drag_press_Point);
		}
		private void AutoExpandTImerTick(object sender, EventArgs args)
		{
			// A tick with no countdown adorner only stops the timer.
			if (_autoExpandAdorner == null)
			{
				_autoExpandTimer.Stop();
				return;
			}
			_autoExpandAdorner.CountDown--;
			// Starting from 3, the third tick reaches 0; the countdown and this adorner are
			// removed before the node's expansion state is toggled.
			if (_autoExpandAdorner.CountDown <= 0)
			{
				StopAutoExpand();
				Off();
				Node.IsExpanded = !Node.IsExpanded;
			}
		}
		void StopAutoExpand()
		{
			if (_autoExpandAdorner != null)
			{
				_autoExpandAdorner.Off();
				_autoExpandAdorner = null;
			}
			_autoExpandTimer.Stop();
		}
		#region Fields
		private readonly FrameworkElement _row;
		private Point lastMousePos;

		private readonly Brush _isOverBrush = Brushes.LightSkyBlue;
		private readonly Brush _isNotOverBrush = Brushes.White;

		// Be sure to create a collection of child elements.       
		private readonly VisualCollection _visualChildren;
		private AdornerLayer _adornerLayer;
		private readonly ITreeGrid _treeGrid;
		private DispatcherTimer _autoExpandTimer;
		private TreeGridAutoExpandAdorner _autoExpandAdorner;
		private readonly ITreeGridNode _node;
		private readonly FrameworkElement _uxChild;
		private readonly Border _uxAutoExpand;
		private readonly Border _uxFirstChild;
		private readonly Border _uxBeneath;
		#endregion
	}
}
