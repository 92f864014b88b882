namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    /// <summary>
    /// A interface to filter nodes in TreeGrid.
    /// </summary>
    public interface ITreeGridFilterHandler {
        /// <summary>
        /// Checks if the node is filtered.
        /// </summary>
        /// <param name="node">The tree grid node.</param>
        /// <returns>Returns true if the node is passed though.</returns>
        bool IsNodeFiltered(ITreeGridNode node);

        /// <summary>
        /// Call to check if the node should be displayed.
        /// The state of the parents should not be taken into account!
        /// This is e.g. used when update the display.
        /// </summary>
        /// <param name="node">The tree grid node.</param>
        bool IsThisNodeFiltered(ITreeGridNode node);

        /// <summary>
        /// Resets this handler.
        /// </summary>
        void Reset();
    }
}
