/*
 * Wraps client tree nodes in checkable view nodes whose children are built from the wrapped node's
 * sons and shown only where a filter lets them through. Finding the view node for a value walks up
 * from that value's tree node to this node's tree node, then back down through the view children.
 * A tree-view base class exposes its root as a typed root node. A dictionaries class keeps two
 * lookups, value to tree node and element to a set of tree nodes, filled recursively from a node
 * down through its sons; subclasses supply GetElement.
 */
using System;
using System.Collections.Generic;
using RenmeNia.API.client;
using RenmeNia.API.impl;
using RenmeNia.API.icw2elem;

namespace RenmeNia.Controls.CheckableTreeView
{
    public class CheckableInoClientNode<T> : CheckableNode, ICheckableInoClientNode<T> where T : SrvMarshalAble<T>, new()
    {
        public CheckableInoClientNode(ICheckableNode parent, InoClientTreeNode<T> inonode) : base(parent)
        {
            InoNode = inonode;
        }

        public InoClientTreeNode<T> InoNode { get; set; }

        /// <summary>
        /// Adds this node when both flags are true, keyed by its value, so a later node with an
        /// equal value replaces an earlier one. It recurses through AllChildren, so children hidden
        /// by the filter are visited too.
        /// </summary>
        public void CollectChecked (Dictionary<T, CheckableInoClientNode<T>> result)
        {
            if (IsChecked == true && IsCheckable == true )
            {
                result[InoNode.Value] = this;
            }
            foreach (CheckableInoClientNode<T> node in AllChildren)
            {
                node.CollectChecked(result);
            }
        }
        public ICheckableInoClientNodeFilter<T> FilterAsICheckableInoClientNodeFilter
        {
            get
            {
                return Filter as ICheckableInoClientNodeFilter<T> ;
            }
        }
        /// <summary>
        /// The untyped overload only throws, so children can be made only through the typed
        /// overload, which needs the client node to wrap.
        /// </summary>
        protected override ICheckableNode CreateChild()
        {
            throw new Exception("ICheckableNode.CreateChild is not supported in CheckableInoClientNode. Use ICheckableInoClientNode.CreateChild instead");
        }

        CheckableInoClientNode<T> ICheckableInoClientNode<T>.CreateChild(InoClientTreeNode<T> inoSub)
        {
            return CreateChild (inoSub);
        }
        protected virtual CheckableInoClientNode<T> CreateChild(InoClientTreeNode<T> inoSub)
        {
            return new CheckableInoClientNode<T>(this, inoSub);
        }
        /// <summary>
        /// Calls CreateChild once for each son of the wrapped node, in the order of Sons.
        /// </summary>
        protected override void FillAllChildren()
        {
            foreach (InoClientTreeNode<T> node in InoNode.Sons)
            {
                InoClientTreeNode<T> sub = node;
                CreateChild(sub);
            }
        }

        /// <summary>
        /// Rebuilds the visible Children from AllChildren and keeps the nodes the filter does not
        /// exclude. Filter must implement ICheckableInoClientNodeFilter&lt;T&gt;, because the cast
        /// property returns null otherwise.
        /// </summary>
        protected override void FillChildren()
        {
            Children.Clear();
            foreach (CheckableInoClientNode<T> node in AllChildren)
            {
                if (FilterAsICheckableInoClientNodeFilter.IsNodeFilteredInTree(node.InoNode) == false)
                {
                    Children.Add(node);
                }
            }
        }
        /// <summary>
        /// Collects values from elem's tree node up through its parents and stops after adding this
        /// node's own tree node. The list then ends with this node's value; if that node is never
        /// reached, it ends at the top of the tree. Example: in a tree R&gt;A&gt;B, with this node
        /// wrapping A, elem B gives [B, A].
        /// </summary>
        private List<T> GetReverseArgPath(T elem)
        {
            List<T> result = new List<T>();
            if (elem != null)
            {
                for (InoClientTreeNode<T> curr = FilterAsICheckableInoClientNodeFilter.GetInoClientTreeNode(elem); curr != null; curr = curr.Parent as InoClientTreeNode<T>)
                {
                    result.Add(curr.Value);
                    if (curr == InoNode)
                    {
                        break;
                    }
                }

            }
            return result;
        }
        /// <summary>
        /// The last entry is this node's value. The method drops it, looks among AllChildren for
        /// the child whose value equals the new last entry, and recurses into that child, so it
        /// consumes the list. With [B, A] on A, it removes A, finds child B, and B returns itself
        /// for [B]. It returns null if no child matches.
        /// </summary>
        private CheckableInoClientNode<T> GetNode(List<T> reversePath)
        {
            if (reversePath.Count == 1)
            {
                return this;
            }
            else
            {
                reversePath.RemoveAt(reversePath.Count - 1);
                T sought = reversePath[reversePath.Count - 1];
                EnshureChildren();
                foreach (CheckableInoClientNode<T> child in AllChildren)
                {
                    if (sought.Equals(child.InoNode.Value))
                    {
                        return child.GetNode(reversePath);
                    }
                }
                ICheckableNodeCollection collection = Children;
                return null;
            }
        }
        /// <summary>
        /// Returns null for an empty path or when the path does not end at this node's value, that
        /// is, when the value does not lie under this node.
        /// </summary>
        private CheckableInoClientNode<T> GetNodeChecked(List<T> reversePath)
        {
            if (reversePath.Count > 0)
            {
                if (reversePath[reversePath.Count - 1].Equals(InoNode.Value))
                {
                    return GetNode(reversePath);
                }
            }

            return null;
        }
        /// <summary>
        /// A null value returns null, and so does a value found nowhere below this node.
        /// </summary>
        public CheckableInoClientNode<T> FindNode(T node)
        {
            if (node == null)
            {
                return null;
            }

            return GetNodeChecked(GetReverseArgPath(node));
        }
    }
    public abstract class CheckableInoClientTreeView<T> : CheckableTreeView where T : SrvMarshalAble<T>, new()
    {
        protected abstract ELElement GetElement(InoClientTreeNode<T> inoNode);

        private ICheckableInoClientRootNode<T> getRootAsCheckableInoClientNode()
        {
            return Root as ICheckableInoClientRootNode<T>;
        }

        private void setRootAsCheckableInoClientNode(ICheckableInoClientRootNode<T> value)
        {
            Root = value;
        }


        /// <summary>
        /// The getter returns null when Root does not implement
        /// ICheckableInoClientRootNode&lt;T&gt;.
        /// </summary>
        public virtual ICheckableInoClientRootNode<T> RootAsCheckableInoClientNode { get => getRootAsCheckableInoClientNode() ; set => setRootAsCheckableInoClientNode(value) ; }
    }

    public abstract class CheckableInoClientTreeViewDictionaries<T> : CheckableTreeViewDictionaries, ICheckableInoClientTreeViewDictionaries<T> where T : SrvMarshalAble<T>, new()
    {
        protected abstract ELElement GetElement(InoClientTreeNode<T> inoNode);
        /// <summary>
        /// Holds one tree node per value, and a later refresh overwrites an earlier entry for an
        /// equal value.
        /// </summary>
        private Dictionary<T, InoClientTreeNode<T>> _NodeToNodeIndex = new Dictionary<T, InoClientTreeNode<T>>();
        /// <summary>
        /// Maps each element to the set of tree nodes that share it, since several nodes can map to
        /// one element.
        /// </summary>
        private Dictionary<ELElement, HashSet<InoClientTreeNode<T>>> _ElemToNodesIndex = new Dictionary<ELElement, HashSet<InoClientTreeNode<T>>>();
        private Dictionary<T, InoClientTreeNode<T>> NodeToNodeIndex => _NodeToNodeIndex;
        private Dictionary<ELElement, HashSet<InoClientTreeNode<T>>> ElemToNodesIndex => _ElemToNodesIndex;
        /// <summary>
        /// Returns null when the key is absent, and so does GetNodes.
        /// </summary>
        InoClientTreeNode<T> ICheckableInoClientTreeViewDictionaries<T>.GetNode(T key)
        {
            InoClientTreeNode<T> result = null;
            NodeToNodeIndex.TryGetValue (key, out result);
            return result;
        }
        HashSet<InoClientTreeNode<T>> ICheckableInoClientTreeViewDictionaries<T>.GetNodes(ELElement key)
        {
            HashSet<InoClientTreeNode<T>> result = null;
            ElemToNodesIndex.TryGetValue (key, out result);
            return result;
        }
        /// <summary>
        /// Adds the node and all of its descendants but never removes old entries. Nodes whose
        /// element is null go only into the value index.
        /// </summary>
        private void RefreshDictionaries (InoClientTreeNode<T> inoNode )
        {
            NodeToNodeIndex[inoNode.Value] = inoNode;
            ELElement elem = GetElement(inoNode);
            if (elem != null)
            {
                HashSet<InoClientTreeNode<T>> set;
                if (ElemToNodesIndex.TryGetValue (elem, out set) == false)
                {
                    set = new HashSet<InoClientTreeNode<T>>();
                    ElemToNodesIndex[elem] = set;
                }
                set.Add (inoNode);
            }
            foreach (InoClientTreeNode<T> son in inoNode.Sons)
            {
                RefreshDictionaries(son);
            }
        }
    }
}
