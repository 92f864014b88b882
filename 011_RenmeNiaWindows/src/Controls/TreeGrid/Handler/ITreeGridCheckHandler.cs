using System.Collections.Generic;
using System.Windows;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    /// <summary>
    /// A interface to handle check action in RootNode.
    /// </summary>
    public interface ITreeGridCheckHandler {
        /// <summary>
        /// Gives the key by which nodes are matched; nodes with the same key are checked together.
        /// </summary>
        ITreeGridNodeKeyHandler SameForCheckingHandler { get; set; }

        /// <summary>
        /// Gets the checkable component for a UIElement (cell).
        /// </summary>
        /// <param name="currentControl"> The current control</param>
        /// <param name="node">The tree grid node.</param>
        /// <returns>The UIElement which is checkable</returns>
        UIElement GetTreeCellCheckableControl(UIElement currentControl, ITreeGridNode node);

        /// <summary>
        /// Handler called when the node IsChecked changes.
        /// </summary>
        /// <param name="node">The tree grid node.</param>
        void HandleIsCheckedChanged(ITreeGridNode node, bool? oldValue);

        /// <summary>
        /// Sets up the check data of the node.
        /// </summary>
        void SetCheckData(ITreeGridNode node);

        void DataChanged(ITreeGridNode node);

        /// <summary>
        /// Returns every node that shares a key with this node, so they can all take one check
        /// state.
        /// </summary>
        HashSet<ITreeGridNodeInternal> GetSameForChecking(ITreeGridNodeInternal node);

        HashSet<ITreeGridNode> GetAllChecked();

        /// <summary>
        /// Gives the same check state to a node and all nodes below it.
        /// </summary>
        void CheckBranch(ITreeGridNodeInternal branchRoot, bool isChecked);

        void SetIsChecked(ITreeGridNode node, bool? value);

        /// <summary>
        /// Checks only this node and leaves the rest unchecked; the bool result reports the
        /// outcome.
        /// </summary>
        bool CheckOnly(ITreeGridNodeInternal node);

        /// <summary>
        /// Start and Stop come in pairs and bracket a batch of check changes.
        /// </summary>
        void StartCheckChanging();
        void StopCheckChanging();

        void Reset();

        void SetIsEnabledForAll(bool isEnabled);
        void SetIsCheckedForAll(bool? isChecked);
    }
}
