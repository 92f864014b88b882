/*
 * Creates header and value tooltip elements for a node's column, with Reset and a flag that hides
 * tooltips.
 */
using System.Windows;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    public interface ITreeGridColumnTooltipHandler {
        UIElement CreateHeader(ITreeGridNode node, TreeGridColumn col);

        UIElement CreateValue(ITreeGridNode node, TreeGridColumn col);

        void Reset();

        bool HideToolTip { get; set; }
    }
}
