/*
 * Adorner that hosts the search panel as its only visual child over the text area. The panel
 * appears when the adorner is added to the layer and is arranged across the full size the layer
 * gives it.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

using ICSharpCode.AvalonEdit.Editing;

namespace RenmeNia.Controls.AvalonTextEditor.Search
{
    class SearchPanelExtendedAdorner : Adorner
    {
        readonly SearchPanelExtended panel;
		
		public SearchPanelExtendedAdorner(TextArea textArea, SearchPanelExtended panel) : base(textArea)
		{
			this.panel = panel;
			this.AddVisualChild(panel);
		}
		
		protected override int VisualChildrenCount {
			get { return 1; }
		}
		
		protected override Visual GetVisualChild(int index)
		{
			if (index != 0)
				throw new ArgumentOutOfRangeException();
			return panel;
		}
		
		protected override Size ArrangeOverride(Size finalSize)
		{
			panel.Arrange(new Rect(new Point(0, 0), finalSize));
			// Reports the panel's actual size after arranging rather than finalSize.
			return new Size(panel.ActualWidth, panel.ActualHeight);
		}
    }
}
