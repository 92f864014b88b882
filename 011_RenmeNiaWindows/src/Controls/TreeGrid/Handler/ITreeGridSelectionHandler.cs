using System;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    /// <summary>
    /// Keeps the selection across a rebuild of the tree.
    /// </summary>
    public interface ITreeGridSelectionHandler : ICloneable {
        /// <summary>
        /// Remembers the selection.
        /// Must create a anonymous node to NOT change the internal of the nodes.
        /// </summary>
        void RememberSelection();

        /// <summary>
        /// Restores the selection.
        /// Must create a anonymous node to NOT change the internal of the nodes.
        /// </summary>
        void RestoreSelection();

        void Reset();
    }
}
