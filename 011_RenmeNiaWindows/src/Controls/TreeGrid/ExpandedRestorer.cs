using RenmeNia.Windows.Controls.TreeGrid;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using RenmeNia.Windows.Controls.TreeGrid.Handler;
using System.Diagnostics;

namespace RenmeNia.Windows.Controls.TreeGrid
{
    public class ExpandedRestorer
    {
        private readonly TreeGrid _treegrid;
        private ITreeGridNodeKeyHandler _nodeKeyHandler = new TreeGridDefaultNodeKeyHandler();
        private readonly HashSet<object> _wasExpanded = new HashSet<object>();

        public ExpandedRestorer(TreeGrid treegrid)
        {
            _treegrid = treegrid;
        }

        private ITreeGridNodeKeyHandler getNodeKeyHandler() => _treegrid?.NodeKeyHandler ?? _nodeKeyHandler;

        private void setNodeKeyHandler(ITreeGridNodeKeyHandler value)
        {
            if (value == null)
            {
                _nodeKeyHandler = new TreeGridDefaultNodeKeyHandler();
            }
            else
            {
                _nodeKeyHandler = value;
            }
        }

        public virtual ITreeGridNodeKeyHandler NodeKeyHandler
        {
            get
            {
                return getNodeKeyHandler();
            }
            set
            {
                setNodeKeyHandler(value);
            }
        }

        private void oRemember()
        {
            _wasExpanded.Clear();
            foreach (var node in _treegrid.ShownNodes)
            {
                if (node.IsExpanded)
                {
                    _wasExpanded.Add(NodeKeyHandler.GetKey(node));
                }
            }
        }
        [GeneratedCode("Innovator", "10.1"), DebuggerNonUserCode]
        public virtual void Remember()
        {
            oRemember();
        }

        private void oRestore()
        {
            if (_treegrid.Root != null)
            {
                _treegrid.Root.InternalITreeGridRootNode.StartExpandedChanging();
                try
                {
                    Expand(_treegrid.Root);
                }
                finally
                {
                    _treegrid.Root.InternalITreeGridRootNode.StopExpandedChanging();
                }
            }
        }
        [GeneratedCode("Innovator", "10.1"), DebuggerNonUserCode]
        public virtual void Restore()
        {
            oRestore();
        }

        private void Expand(ITreeGridNode node)
        {
            if (!node.IsExpanded && _wasExpanded.Contains(NodeKeyHandler.GetKey(node)))
            {
                node.IsExpanded = true;
            }
            if (node.IsExpanded || (node.Tree != null && object.Equals(node, node.Tree.Root) && node.Tree.HideRoot))
            {
                foreach (var child in node.UnfilteredChildren)
                {
                    Expand(child);
                }
            }
        }
    }
}
