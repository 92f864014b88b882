/*
 * Records a tree grid's view state when constructed, and puts that state back with
 * RestoreTreeState after the grid's data has been reloaded. The recorded state is the selected
 * node's key, the keys of the expanded nodes, and the position held by a default position handler.
 * Keys come from the tree's node key handler, passed through TransformKey when one is given, so
 * nodes are matched by key and not by instance. Restoring expands nodes in repeated passes, then
 * restores the position, then the selection, so the handler must be built before the reload and
 * restored after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenmeNia.Windows.Controls.TreeGrid.Handler;

namespace RenmeNia.Windows.Controls.TreeGrid.InnovatorModel
{
    public class TreeGridRefreshHandler
    {

        public TreeGridRefreshHandler(ITreeGrid tree, Func<object, object> transformKey = null)
        {
            Tree = tree;

            TransformKey = transformKey;

            WasSelectedKey = null;
            var selected = Tree.SelectedItem;
            if (selected != null)
            {
                WasSelectedKey = GetKey(selected);
            }

            PositionHandler = new TreeGridDefaultPositionHandler(Tree.InternalITreeGrid, transformKey);
            PositionHandler.RememberPosition();

            var nodes = Tree.ShownNodes;
            // Only shown nodes that are expanded and not leaves are recorded, and keys that
            // compare equal collapse into one set entry.
            ExpandedKeys = new HashSet<object>(
                nodes.Where(node=> node.IsExpanded && !node.IsLeaf).Select(GetKey));
        }

        private object GetKey(ITreeGridNode node)
        {
            var key= Tree.NodeKeyHandler.GetKey(node);
            return DoTransformKey(key);
        }

        /// <summary>
        /// With no transform given, the node key handler's key is used unchanged.
        /// </summary>
        private object DoTransformKey(object key)
        {
            if (TransformKey != null)
            {
                return TransformKey(key);
            }
            return key;
        }

        public Func<object, object> TransformKey { get; private set; }
        public object WasSelectedKey { get; private set; }
        public ITreeGridPositionHandler PositionHandler { get; private set; }
        public HashSet<object> ExpandedKeys { get; private set; }
        public ITreeGrid Tree { get; private set; }

        public void RestoreTreeState()
        {
            // Without a root nothing is restored: not the expansion, the position or the
            // selection.
            if (Tree.Root == null)
            {
                return;
            }

            Tree.Root.InternalITreeGridRootNode.StartExpandedChanging();
            try
            {
                bool didExpand = true;
                var notExpanded = new HashSet<object>(this.ExpandedKeys);
                // Expanding a node can bring its children into ShownNodes only after the refresh,
                // so one pass cannot reach nested nodes. Example: A and its child B were expanded;
                // pass one expands A and refreshes, and pass two finds B. The loop ends when every
                // key is found or a pass expands nothing, and keys whose nodes never appear are
                // dropped.
                while (notExpanded.Count > 0 & didExpand)
                {
                    didExpand = false;
                    //Expand all loaded nodes, which must be expanded
                    foreach (var node in Tree.ShownNodes)
                    {
                        var key = GetKey(node);
                        if (notExpanded.Contains(key))
                        {
                            didExpand = true;
                            notExpanded.Remove(key);
                            node.IsExpanded = true;
                        }
                    }

                    //If new nodes where loaded, refresh
                    if (didExpand)
                    {
                        Tree.Refresh(null, null);
                    }
                }
            }
            finally
            {
                Tree.Root.InternalITreeGridRootNode.StopExpandedChanging();
            }

            // Run after expanding so the nodes at the saved position exist; focus is not taken.
            PositionHandler.RestorePosition(catchFocus: false);

            if (WasSelectedKey != null)
            {
                foreach (var node in Tree.ShownNodes)
                {
                    // Object.Equals compares by value, so boxed keys such as equal integers still
                    // match.
                    if (Object.Equals(GetKey(node),WasSelectedKey))
                    {
                        Tree.SelectedItem = node;
                        break;
                    }
                }
            }
        }

    }
}
