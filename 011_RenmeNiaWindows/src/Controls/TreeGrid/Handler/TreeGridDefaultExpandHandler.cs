/*
 * Carries out a user's request to expand or collapse nodes and the commands to expand or collapse
 * a whole branch. HandleUserChange is the single-node path. TreeGridMultiExpandHandler overrides
 * it so that a node inside a selection of two or more passes the change to every selected node.
 * All changes are wrapped in the tree's StartExpandedChanging/StopExpandedChanging pair. The
 * _working counter stays above zero while ExpandAll or CollapseAll runs.
 */
using System.Collections.Generic;
using System.Linq;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
    /// <summary>
    /// Expands and collapses nodes for the user. With SelectNode set, collapsing a node whose
    /// descendant is selected selects the node itself.
    /// </summary>
    public class TreeGridDefaultExpandHandler : ITreeGridExpandHandler
    {
        protected readonly ITreeGrid TreeGrid;
        /// <summary>
        /// Counts the running ExpandAll/CollapseAll calls; IsWorking reports a value above zero.
        /// </summary>
        private int _working;

        public TreeGridDefaultExpandHandler(ITreeGrid treegrid)
        {
            TreeGrid = treegrid;
            SelectNode = true;
        }

        public bool SelectNode { get; set; }

        public bool IsWorking
        {
            get { return _working > 0; }
        }

        /// <summary>
        /// Returns at once for a null node or one that already has the requested state.
        /// </summary>
        public virtual void HandleUserChange(ITreeGridNode node, bool expand)
        {
            if (node == null || node.IsExpanded == expand)
                return;
            // Decided before SetExpanded changes the tree, while the selection still shows whether
            // a row below the node is selected; only collapsing can move the selection up to the
            // node.
            bool selectNode = !expand && SelectNode && IsDescendantSelected(node);
            SetExpanded(new[] { node }, expand);
            if (selectNode)
                TreeGrid.SelectedItem = node;
        }

        /// <summary>
        /// Leaves are never expanded but can be collapsed; the finally block ensures
        /// StopExpandedChanging runs even when setting a node throws.
        /// </summary>
        protected void SetExpanded(IEnumerable<ITreeGridNode> nodes, bool expand)
        {
            TreeGrid.StartExpandedChanging();
            try
            {
                foreach (ITreeGridNode node in nodes)
                {
                    if (!node.IsLeaf || !expand)
                        node.IsExpanded = expand;
                }
            }
            finally
            {
                TreeGrid.StopExpandedChanging();
            }
        }

        /// <summary>
        /// True when some selected node other than the node itself has the node on its path; for
        /// example, with A/B/C selected, collapsing A gives true.
        /// </summary>
        private bool IsDescendantSelected(ITreeGridNode node)
        {
            foreach (object item in TreeGrid.SelectedItems)
            {
                var selected = item as ITreeGridNode;
                if (selected != null && selected != node && selected.Path.Contains(node))
                    return true;
            }
            return false;
        }

        public virtual void ExpandAll(ITreeGridNode startNode, bool autoScroll, bool catchFocus)
        {
            if (startNode == null)
                return;
            // The counter and the changing pair are both undone in finally, so a throw inside the
            // branch leaves IsWorking false and the tree's expansion batch closed.
            _working++;
            TreeGrid.StartExpandedChanging();
            try
            {
                ExpandBranch(startNode);
            }
            finally
            {
                TreeGrid.StopExpandedChanging();
                _working--;
            }
            // Scrolling is queued through BeginScrollToItem, so it runs after the rows have been
            // rebuilt.
            if (autoScroll)
                TreeGrid.BeginScrollToItem(startNode, catchFocus);
        }

        private static void ExpandBranch(ITreeGridNode node)
        {
            // Expanding loads the children, so they are read afterwards.
            node.IsExpanded = true;
            // The children are copied with ToList before recursing, so expanding a child cannot
            // change the sequence being enumerated; leaf children are skipped.
            foreach (ITreeGridNode child in node.UnfilteredChildren.ToList())
            {
                if (!child.IsLeaf)
                    ExpandBranch(child);
            }
        }

        public virtual void CollapseAll(ITreeGridNode startNode, bool catchFocus)
        {
            if (startNode == null)
                return;
            _working++;
            TreeGrid.StartExpandedChanging();
            try
            {
                startNode.ForEach(delegate (ITreeGridNode node) { node.IsExpanded = false; });
            }
            finally
            {
                TreeGrid.StopExpandedChanging();
                _working--;
            }
            // The start node is brought into view only when focus is wanted.
            if (catchFocus)
                TreeGrid.BeginScrollToItem(startNode, true);
        }

        public virtual void Reset()
        {
        }
    }

    /// <summary>
    /// Expanding or collapsing one of several selected nodes does the same to all selected nodes.
    /// </summary>
    public class TreeGridMultiExpandHandler : TreeGridDefaultExpandHandler
    {
        public TreeGridMultiExpandHandler(ITreeGrid treegrid)
            : base(treegrid)
        {
        }

        /// <summary>
        /// A node outside the selection, or a selection of fewer than two nodes, takes the default
        /// single-node path, including its select-on-collapse step; a node inside a larger
        /// selection only applies the change to all selected nodes.
        /// </summary>
        public override void HandleUserChange(ITreeGridNode node, bool expand)
        {
            List<ITreeGridNode> selected = TreeGrid.SelectedItems.OfType<ITreeGridNode>().ToList();
            if (node == null || selected.Count < 2 || !selected.Contains(node))
            {
                base.HandleUserChange(node, expand);
                return;
            }
            SetExpanded(selected, expand);
        }
    }
}
