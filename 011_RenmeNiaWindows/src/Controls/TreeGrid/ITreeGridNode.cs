/*
 * Contract for a node in a tree grid. Each node carries data, a tooltip and check data, and knows
 * its root, tree, parent, layer and path. Children are exposed as all, unfiltered and
 * unfiltered-sorted. Nodes are created as children or as outside nodes and clones, and can be
 * moved, reparented, deleted and expanded. The search and traversal overloads run a delegate over
 * nodes, with an optional data argument, a switch for the node itself and a ref cancel flag.
 */
namespace RenmeNia.Windows.Controls.TreeGrid {
    public interface ITreeGridNode {
        object ToolTip { get; set; }

        object Data { get; set; }

        Handler.ITreeGridCheckHandlerData CheckData { get; set; }

        ITreeGridRootNode Root { get; }

        ITreeGrid Tree { get; }

        ITreeGridNode Parent { get; }

        /// <summary>
        /// AllChildren and UnfilteredChildren are read-only collections, while
        /// UnfilteredChildrenSorted is an IList.
        /// </summary>
        System.Collections.ObjectModel.ReadOnlyCollection<ITreeGridNode> AllChildren { get; }

        System.Collections.ObjectModel.ReadOnlyCollection<ITreeGridNode> UnfilteredChildren { get; }

        System.Collections.Generic.IList<ITreeGridNode> UnfilteredChildrenSorted { get; }

        /// <summary>
        /// The filter handler decides which nodes are shown. Its contract separates a check that
        /// counts the parents' state from one that ignores it.
        /// </summary>
        Handler.ITreeGridFilterHandler FilterHandler { get; }

        /// <summary>
        /// Gives the same node through the internal interface, which adds parent, child and root
        /// wiring.
        /// </summary>
        ITreeGridNodeInternal InternalITreeGridNode { get; }

        bool IsLeaf { get; set; }

        bool IsContainer { get; set; }

        bool IsExpanded { get; set; }

        int Layer { get; set; }

        System.Collections.Generic.List<ITreeGridNode> Path { get; }

        ITreeGridNode CreateChild(object data);

        /// <summary>
        /// Nodes made by the outside factories are reported through IsOutside.
        /// </summary>
        ITreeGridNode CreateOutsideChild();

        ITreeGridNode CreateOutsideClone();

        bool IsOutside { get; }

        void DeleteChild(ITreeGridNode child);

        void Clear();

        void Expand();

        void Move(ITreeGridNode child, int idx);

        void ChangeParent(ITreeGridNode parent);

        ITreeGridNode FindFirst(DelegateIsTrue func, bool ignoreThis = false);
        ITreeGridNode FindFirst<T>(DelegateIsTrue<T> func, T data, bool ignoreThis = false);
        /// <summary>
        /// Passing cancel by reference lets the flag be read and set while the search runs and
        /// checked after it returns.
        /// </summary>
        ITreeGridNode FindFirst<T>(DelegateIsTrue<T> func, T data, ref bool cancel, bool ignoreThis = false);

        void ForEach(DelegateAction func, bool ignoreThis = false);
        void ForEach(DelegateActionCancel func, bool ignoreThis = false);
        void ForEach(DelegateActionCancel func, ref bool cancel, bool ignoreThis = false);
        void ForEach<T>(DelegateAction<T> func, T data, bool ignoreThis = false);
        void ForEach<T>(DelegateAction<T> func, T data, ref bool cancel, bool ignoreThis = false);

        bool Exists(DelegateExists func, bool ignoreThis = false);

        System.Collections.Generic.List<ITreeGridNode> FindAll(DelegateIsTrue func, bool ignoreThis = false);
        System.Collections.Generic.List<ITreeGridNode> FindAll<T>(DelegateIsTrue<T> func, T data, bool ignoreThis = false);
        System.Collections.Generic.List<ITreeGridNode> FindAll<T>(DelegateIsTrue<T> func, T data, ref bool cancel, bool ignoreThis = false);
        /// <summary>
        /// These overloads put matches into a caller-supplied list instead of returning a new one.
        /// </summary>
        void FindAll(DelegateIsTrue func, System.Collections.Generic.List<ITreeGridNode> list, bool ignoreThis = false);
        void FindAll<T>(DelegateIsTrue<T> func, System.Collections.Generic.List<ITreeGridNode> list, T data, bool ignoreThis = false);
        void FindAll<T>(DelegateIsTrue<T> func, System.Collections.Generic.List<ITreeGridNode> list, T data, ref bool cancel, bool ignoreThis = false);

        /// <summary>
        /// WalkPath uses takeThis, which defaults to true, while the other traversals use
        /// ignoreThis, which defaults to false.
        /// </summary>
        void WalkPath(DelegateIsTrue func, bool takeThis = true);
        void WalkPath<T>(DelegateIsTrue<T> func, T data, bool takeThis = true);
        void WalkPath<T>(DelegateIsTrue<T> func, T data, ref bool cancel, bool takeThis = true);

        /// <summary>
        /// WalkPathAppend also receives a path list to fill as it walks.
        /// </summary>
        void WalkPathAppend(DelegateIsTrue func, System.Collections.Generic.List<ITreeGridNode> path, bool takeThis = true);
        void WalkPathAppend<T>(DelegateIsTrue<T> func, System.Collections.Generic.List<ITreeGridNode> path, T data, bool takeThis = true);
        void WalkPathAppend<T>(DelegateIsTrue<T> func, System.Collections.Generic.List<ITreeGridNode> path, T data, ref bool cancel, bool takeThis = true);
    }
}
