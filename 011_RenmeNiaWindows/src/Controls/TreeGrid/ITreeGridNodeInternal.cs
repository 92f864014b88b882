/*
 * Internal node contract used for tree bookkeeping. It adds the internal root, an order value and
 * a drop target, along with parent and child wiring, clearing of parent and root, a call that
 * ensures children exist, and notices for finished updates and filter changes.
 */
using RenmeNia.Windows.Controls.TreeGrid.Drop.Target;

namespace RenmeNia.Windows.Controls.TreeGrid {
    public interface ITreeGridNodeInternal : ITreeGridNode {
        ITreeGridRootNodeInternal InternalRoot { get; }

        int InternalOrder { get; set; }

        TreeGridDropTarget DropTarget { get; set; }

        void SetParent(ITreeGridNodeInternal result);

        void AddChild(ITreeGridNodeInternal result);

        void EnshureChildren();

        void ClearParent();

        void ClearRoot();

        void RemoveChild(ITreeGridNode treeGridNode);

        void UpdatingDone();

        void FilterChanged();
    }
}
