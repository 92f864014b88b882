/*
 * Builds a node's tooltip as a two-column grid, one row per visible column in display order, with
 * the header on the left and the value on the right. Each column's tooltip handler, or a shared
 * default handler, makes the two elements and can exclude its column with HideToolTip. A column
 * whose handler returns neither element adds no row. When no row is added the node's tooltip
 * becomes null, which the tree treats as nothing to show.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
    /// <summary>
    /// Sets a node's tooltip to a table of header and value for each visible column, made by the
    /// column's tooltip handler (the default column tooltip handler where a column has none).
    /// </summary>
    public class TreeGridDefaultTooltipHandler : ITreeGridTooltipHandler
    {
        /// <summary>
        /// Static and shared by every instance; used for every column whose TooltipHandler is null.
        /// </summary>
        private static readonly ITreeGridColumnTooltipHandler DefaultColumnHandler = new TreeGridDefaultColumnTooltipHandler();
        private readonly ITreeGrid _tree;

        public TreeGridDefaultTooltipHandler(ITreeGrid tree)
        {
            _tree = tree;
        }

        public void SetTooltip(ITreeGridNode node)
        {
            if (node == null)
                return;
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Hidden columns are left out, and DisplayIndex gives the order the user sees after
            // reordering columns.
            foreach (TreeGridColumn col in _tree.Columns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex))
            {
                ITreeGridColumnTooltipHandler handler = col.TooltipHandler ?? DefaultColumnHandler;
                if (handler.HideToolTip)
                    continue;
                UIElement header = handler.CreateHeader(node, col);
                UIElement value = handler.CreateValue(node, col);
                if (header == null && value == null)
                    continue;
                // The new row's index is the current row count, so rows stay dense even when
                // columns are skipped.
                int row = grid.RowDefinitions.Count;
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                if (header != null)
                {
                    // An 8-unit right margin separates the header from its value; headers that are
                    // not FrameworkElements get no gap.
                    if (header is FrameworkElement fe)
                        fe.Margin = new Thickness(0, 0, 8, 0);
                    Grid.SetRow(header, row);
                    grid.Children.Add(header);
                }
                if (value != null)
                {
                    Grid.SetRow(value, row);
                    Grid.SetColumn(value, 1);
                    grid.Children.Add(value);
                }
            }
            // A null tooltip lets the row's ToolTipOpening handler cancel the popup rather than
            // show an empty grid.
            node.ToolTip = grid.Children.Count > 0 ? grid : null;
        }

        public void Reset()
        {
        }
    }
}
