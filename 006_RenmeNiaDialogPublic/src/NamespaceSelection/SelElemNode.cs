using System.Collections.Generic;
using System.Collections.ObjectModel;
using RenmeNia.API.client;
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.Controls.ADClientAbleName;
using RenmeNia.Controls.CustomTreeView;
using RenmeNia.Util.Server;

namespace RenmeNia.Dialog.Public.NamespaceSelection
{
    /// <summary>
    /// A node of the element selection tree over one server tree node. The tree shows the sons the
    /// control does not filter out of the tree; the list shows all of them.
    /// </summary>
    public class SelElemNode : ADClientAbleNameItem, ICustomNode
    {
        private readonly SelectElementControl _ctrl;
        private readonly bool _showPath;
        private ObservableCollection<ICustomNode> _children;
        private List<SelElemNode> _allChildren;

        public SelElemNode(SelElemNode parent, InoClientTreeNode<ARG_NameAbleSelectDlgNode> inoNode, SelectElementControl ctrl, bool showPath)
        {
            Parent = parent;
            InoNode = inoNode;
            _ctrl = ctrl;
            _showPath = showPath;
            ARG_NameAbleSelectDlgNode arg = ArgNode;
            if (arg != null)
            {
                RenameElement = arg.Oh;
                SeqText = WrapperForArgXTextRep.CreateARG_XTextRepList(arg.Name);
                NodeSymbol = arg.Bitmap;
            }
        }

        public SelElemNode Parent { get; private set; }

        public InoClientTreeNode<ARG_NameAbleSelectDlgNode> InoNode { get; private set; }

        public ARG_NameAbleSelectDlgNode ArgNode
        {
            get { return InoNode?.Value; }
        }

        public ADClientAble AsADClientAble
        {
            get { return RenameElement; }
        }

        public bool IsSelectable
        {
            get { return ArgNode != null && ArgNode.IsSelectAble; }
        }

        public bool IsReference
        {
            get { return ArgNode != null && ArgNode.IsReference; }
        }

        public bool IsTemplate
        {
            get { return ArgNode?.Oh is MMCreateTemplate; }
        }

        /// <summary>
        /// The namespace path of a node found in a flattened list; it replaces the path of the parents.
        /// </summary>
        public string IsManyPath { get; set; }

        public string SelectedName
        {
            get { return DisplayName; }
        }

        public string SelectedBitmap
        {
            get { return NodeSymbol; }
        }

        public string SelectedMetaname
        {
            get { return ArgNode?.StrType; }
        }

        /// <summary>
        /// The names of the parents joined by "::", without the invisible root.
        /// </summary>
        public string SelectedNamespace
        {
            get
            {
                if (IsManyPath != null)
                {
                    return IsManyPath;
                }
                string path = "";
                for (SelElemNode p = Parent; p != null && p.ArgNode != null; p = p.Parent)
                {
                    path = path.Length == 0 ? p.DisplayName : p.DisplayName + "::" + path;
                }
                return path;
            }
        }

        /// <summary>
        /// The sons shown in the tree.
        /// </summary>
        public IList<ICustomNode> Children
        {
            get
            {
                if (_children == null)
                {
                    _children = new ObservableCollection<ICustomNode>();
                    foreach (SelElemNode child in AllChildren)
                    {
                        if (!_ctrl.IsNodeFilteredInTree(child.ArgNode))
                        {
                            _children.Add(child);
                        }
                    }
                }
                return _children;
            }
        }

        /// <summary>
        /// All sons, whatever the filters say.
        /// </summary>
        public List<SelElemNode> AllChildren
        {
            get
            {
                if (_allChildren == null)
                {
                    _allChildren = new List<SelElemNode>();
                    if (InoNode != null && InoNode.Sons != null)
                    {
                        foreach (InoClientTreeNode<ARG_NameAbleSelectDlgNode> son in InoNode.Sons)
                        {
                            _allChildren.Add(new SelElemNode(this, son, _ctrl, _showPath));
                        }
                    }
                }
                return _allChildren;
            }
        }

        /// <summary>
        /// The sons for the element list.
        /// </summary>
        public IEnumerable<SelElemNode> UnfilteredSelectables
        {
            get { return AllChildren; }
        }

        /// <summary>
        /// The direct son for the element, or null.
        /// </summary>
        public SelElemNode FindChild(ELElement elem)
        {
            foreach (ICustomNode child in Children)
            {
                if (child is SelElemNode node && Equals(node.RenameElement, elem))
                {
                    return node;
                }
            }
            foreach (SelElemNode node in AllChildren)
            {
                if (Equals(node.RenameElement, elem))
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// The first node, this one or one below it (depth first), with a selectable son in the
        /// tree; null when there is none.
        /// </summary>
        public SelElemNode FindSelectableParent()
        {
            foreach (ICustomNode child in Children)
            {
                if (child is SelElemNode node && node.IsSelectable)
                {
                    return this;
                }
            }
            foreach (ICustomNode child in Children)
            {
                SelElemNode found = (child as SelElemNode)?.FindSelectableParent();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The node for the element anywhere below this one, found along the element's path in the
        /// server tree; null when the element is not below this node.
        /// </summary>
        public SelElemNode FindNode(ELElement elem)
        {
            if (elem == null)
            {
                return null;
            }
            if (Equals(RenameElement, elem))
            {
                return this;
            }
            InoClientTreeNode<ARG_NameAbleSelectDlgNode> inoNode;
            if (!_ctrl.NodeIndex.TryGetValue(elem, out inoNode))
            {
                return FindChild(elem);
            }
            var path = new List<ELElement>();
            for (var curr = inoNode; curr != null && curr != InoNode && curr.Value != null; curr = curr.Parent)
            {
                path.Insert(0, curr.Value.Oh);
            }
            SelElemNode node = this;
            foreach (ELElement step in path)
            {
                node = node.FindChild(step);
                if (node == null)
                {
                    return null;
                }
            }
            return node;
        }
    }
}
