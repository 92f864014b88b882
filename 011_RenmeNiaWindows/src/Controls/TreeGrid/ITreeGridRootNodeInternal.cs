/*
 * Internal root contract joining the root and node interfaces. It takes child-added and
 * children-cleared notices, brackets expand changes between StartExpandedChanging and
 * StopExpandedChanging, raises node initialization and disconnects the tree.
 */
using RenmeNia.Windows.Controls.TreeGrid.Events;

namespace RenmeNia.Windows.Controls.TreeGrid {
    public interface ITreeGridRootNodeInternal : ITreeGridRootNode, ITreeGridNode, ITreeGridNodeInternal {
        void ChildAdded(ITreeGridNode node);

        void ChildrenCleared(ITreeGridNode node);

        TreeGridNodeBoolChangedEventArgs StartExpandedChanging();

        void StopExpandedChanging();

        void DoInitNode(ITreeGridNode node);

        void DisconnectTree();
    }
}
