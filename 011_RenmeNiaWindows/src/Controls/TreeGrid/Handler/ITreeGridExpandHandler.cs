/*
 * Expands or collapses nodes after a user change or from a start node, with options to select,
 * scroll and take focus. IsWorking reports whether the handler is busy.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    public interface ITreeGridExpandHandler {
        bool SelectNode { get; set; }

        void HandleUserChange(ITreeGridNode node, bool expand);

        void ExpandAll(ITreeGridNode startNode, bool autoScroll, bool catchFocus);

        void CollapseAll(ITreeGridNode startNode, bool catchFocus);

        void Reset();

        bool IsWorking { get; }
    }
}
