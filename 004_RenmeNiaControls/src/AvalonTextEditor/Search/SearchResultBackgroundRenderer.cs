using System.Linq;
using System.Windows;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;

namespace RenmeNia.Controls.AvalonTextEditor.Search
{
    /// <summary>
    /// Holds the matches of the current search and marks them behind the selection layer.
    /// </summary>
    public class SearchResultBackgroundRenderer : IBackgroundRenderer
    {
        public SearchResultBackgroundRenderer()
        {
            MarkerBrush = Brushes.LightGreen;
        }

        public TextSegmentCollection<SearchResult> CurrentResults { get; } = new TextSegmentCollection<SearchResult>();

        public Brush MarkerBrush { get; set; }

        public KnownLayer Layer
        {
            get { return KnownLayer.Selection; }
        }

        /// <summary>
        /// The text view gives no line geometry, so each match is marked by a bar whose width
        /// follows its share of the document.
        /// </summary>
        public void Draw(TextView textView, DrawingContext drawingContext)
        {
            int length = textView?.Document?.TextLength ?? 0;
            if (length == 0 || !CurrentResults.Any())
            {
                return;
            }
            double width = textView.ActualWidth;
            foreach (SearchResult result in CurrentResults)
            {
                double x = width * result.StartOffset / length;
                double w = System.Math.Max(1, width * result.Length / length);
                drawingContext.DrawRectangle(MarkerBrush, null, new Rect(x, 0, w, 2));
            }
        }
    }
}
