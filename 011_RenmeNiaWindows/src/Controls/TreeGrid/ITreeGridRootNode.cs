using RenmeNia.Windows.Controls.TreeGrid.Events;
using RenmeNia.Windows.Controls.TreeGrid.Handler;

namespace RenmeNia.Windows.Controls.TreeGrid {
    /// <summary>
    /// The top node; the filter handler and the fill-children handler live here and hold for the
    /// whole tree.
    /// </summary>
    public interface ITreeGridRootNode : ITreeGridNode {
        /// <summary>
        /// Gets the tree.
        /// </summary>
        ITreeGrid Tree { get; }

        /// <summary>
        /// Gets the filter handler for checking what nodes are shown.
        /// </summary>
        ITreeGridFilterHandler FilterHandler { get; }

        /// <summary>
        /// The filter handler is replaced through this method, since the property has no setter.
        /// </summary>
        void SetFilterHandler(ITreeGridFilterHandler value);

        Handler.ITreeGridFillAllChildrenHandler FillAllChildrenHandler { get; set; }

        ITreeGridRootNodeInternal InternalITreeGridRootNode { get; }

        /// <summary>
        /// Raised so that outside code can set up each node.
        /// </summary>
        event TreeGridNodeEventHandler InitNode;

        /// <summary>
        /// Call this after the filter rules change so that the shown children are worked out again.
        /// </summary>
        void FilterChanged();
    }
}
