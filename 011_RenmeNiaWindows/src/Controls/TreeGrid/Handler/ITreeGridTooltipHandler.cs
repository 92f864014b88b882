namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    /// <summary>
    /// Fills in node tooltips on demand.
    /// </summary>
    public interface ITreeGridTooltipHandler {
        /// <summary>
        /// Set the tooltip for the node.
        /// </summary>
        /// <param name="node">The node to set the tooltip on.</param>
        void SetTooltip(ITreeGridNode node);

        void Reset();
    }
}
