/*
 * Models one node of a tree grid as a WPF dependency object that keeps every child in one ordered
 * list and a filtered subset that is rebuilt only when read after a filter change. Construction
 * with a parent registers the node through the parent's AddChild, which renumbers sibling order
 * and tells the root node about the new child. Property-change callbacks keep the state
 * consistent: becoming a leaf collapses the node, and expanding it loads and filters its children
 * inside a batch held by the root. Outside nodes point at a root and parent but are never added to
 * that parent's child list. A set of recursive depth-first helpers searches, visits or follows a
 * branch over the full child list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections.ObjectModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using RenmeNia.Windows.Controls.TreeGrid.Handler;
using RenmeNia.Windows.Controls.TreeGrid.Events;
using RenmeNia.Windows.Controls.TreeGrid.Drop.Target;


namespace RenmeNia.Windows.Controls.TreeGrid
{
    public class TreeGridNode : DependencyObject, ITreeGridNodeInternal, ITreeGridNode
    {
        #region DependencyProperties

        public static readonly DependencyProperty DropTargetProperty =
            DependencyProperty.Register("DropTarget", typeof(TreeGridDropTarget), typeof(TreeGridNode));
        public virtual TreeGridDropTarget DropTarget
        {
            get { return (TreeGridDropTarget)GetValue(DropTargetProperty); }
            set { SetValue(DropTargetProperty, value); }
        }

        /// <summary>
        /// Defaults to true, so a new node counts as a leaf until AddChild or a filter pass sets it
        /// to false; setting it also drives IsExpanded and IsContainer in OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty IsLeafProperty =
            DependencyProperty.Register("IsLeaf", typeof(bool), typeof(TreeGridNode), new UIPropertyMetadata(true)); 
        public virtual bool IsLeaf
        {
            get { return (bool)GetValue(IsLeafProperty); }
            set { SetValue(IsLeafProperty, value); }
        }


        /// <summary>
        /// Becomes true whenever IsLeaf turns false, and this class's own logic never resets it, so
        /// it stays true after the children are removed again.
        /// </summary>
        public static readonly DependencyProperty IsContainerProperty =
            DependencyProperty.Register("IsContainer", typeof(bool), typeof(TreeGridNode), new UIPropertyMetadata(false)); 
        public virtual bool IsContainer
        {
            get { return (bool)GetValue(IsContainerProperty); }
            set { SetValue(IsContainerProperty, value); }
        }

        /// <summary>
        /// Every change goes through OnPropertyChanged, where it is recorded in the root's expand
        /// batch and, when set to true, loads the children.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(TreeGridNode), new UIPropertyMetadata(false)); 
        public virtual bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        /// <summary>
        /// Within this class it is set only for outside children (parent's Layer + 1) and copied
        /// for outside clones.
        /// </summary>
        public static readonly DependencyProperty LayerProperty =
            DependencyProperty.Register("Layer", typeof(int), typeof(TreeGridNode));
        public virtual int Layer
        {
            get { return (int)GetValue(LayerProperty); }
            set { SetValue(LayerProperty, value); }
        }

        /// <summary>
        /// Replacing the value calls Disconnected on the old value and Connected on the new one
        /// when they implement ITreeGridNodeData.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(TreeGridNode));
        public virtual object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        public static readonly DependencyProperty ToolTipProperty =
            DependencyProperty.Register("ToolTip", typeof(object), typeof(TreeGridNode));
        public virtual object ToolTip
        {
            get { return GetValue(ToolTipProperty); }
            set { SetValue(ToolTipProperty, value); }
        }

        public static readonly DependencyProperty CheckDataProperty =
            DependencyProperty.Register("CheckData", typeof(ITreeGridCheckHandlerData), typeof(TreeGridNode));
        public virtual ITreeGridCheckHandlerData CheckData
        {
            get { return (ITreeGridCheckHandlerData)GetValue(CheckDataProperty); }
            set { SetValue(CheckDataProperty, value); }
        }

        #endregion DependencyProperties

        #region Root / Parent

        /// <summary>
        /// Set from the parent at construction, or to the node itself for a root; ClearRoot sets it
        /// to null across a detached subtree.
        /// </summary>
        private ITreeGridRootNode _Root;
        public ITreeGridRootNode Root
        {
            get { return _Root; }
        }

        private ITreeGridNode _Parent;
        public ITreeGridNode Parent
        {
            get { return _Parent; }
        }

        /// <summary>
        /// Null when Root is null; AddChild, Expand and the IsExpanded callback go through it, so
        /// they expect the node to hang under a root node.
        /// </summary>
        public ITreeGridRootNodeInternal InternalRoot
        {
            get { return Root as ITreeGridRootNodeInternal; }
        }

        /// <summary>
        /// Only registers this node in the new parent's child list; the caller must already have
        /// assigned _Parent, as Init and ChangeParent do.
        /// </summary>
        void ITreeGridNodeInternal.SetParent(ITreeGridNodeInternal value)
        {
            if (value != null)
            {
                value.AddChild(this);
            }
        }

        /// <summary>
        /// Does not touch the parent's lists; DeleteChild removes the child from them first.
        /// Clearing the root down the whole subtree makes detached nodes report a null Tree and
        /// fall back to the null filter handler.
        /// </summary>
        void ITreeGridNodeInternal.ClearParent()
        {
            _Parent = null;

            AsNode.InternalITreeGridNode.ClearRoot();
        }

        void ITreeGridNodeInternal.ClearRoot()
        {
            _Root = null;
            foreach (ITreeGridNode thisChild in _AllChildren)
            {
                thisChild.InternalITreeGridNode.ClearRoot();
            }
        }

        void ITreeGridNodeInternal.AddChild(ITreeGridNodeInternal newChild)
        {
            AddChild(newChild);
        }

        /// <summary>
        /// Gives each child an InternalOrder equal to its list index, then recurses, restoring the
        /// numbering that AddChild skips while the tree is updating selected items.
        /// </summary>
        void ITreeGridNodeInternal.UpdatingDone()
        {
            int i = 0;
            foreach(ITreeGridNode thisChild in _AllChildren)
            {
                ((ITreeGridNodeInternal)thisChild).InternalOrder = i;
                i++;
            }
            foreach(ITreeGridNode thisChild in this.AllChildren)
            {
                thisChild.InternalITreeGridNode.UpdatingDone();
            }
        }

        /// <summary>
        /// The child is appended, so it sits at index Count - 1 in both branches: a third child
        /// gets InternalOrder 2 either way. The full pass also corrects siblings whose numbers
        /// drifted through Move or removals, which the fast path leaves for UpdatingDone.
        /// </summary>
        protected virtual void AddChild(ITreeGridNodeInternal newChild)
        {
            IsLeaf = false;
            _AllChildren.Add((ITreeGridNode)newChild);
            if ((Tree == null) || (!Tree.IsUpdatingSelectedItems))
            {
                int i = 0;
                foreach (ITreeGridNode thisChild in _AllChildren)
                {
                    ((ITreeGridNodeInternal)thisChild).InternalOrder = i;
                    i++;
                }
            }
            else
            {
                newChild.InternalOrder = _AllChildren.Count - 1;
            }
            // Only flags the filtered list; it is rebuilt the next time it is read, not here.
            _FilterChanged = true;
            InternalRoot.ChildAdded(newChild);
        }

        /// <summary>
        /// Sends no notification to the tree and leaves _Parent and _Root alone; ChangeParent uses
        /// it right before attaching the node to another parent.
        /// </summary>
        void ITreeGridNodeInternal.RemoveChild(ITreeGridNode child)
        {
            _AllChildren.Remove(child);
            // Reading PrivateUnfilteredChildren first rebuilds the list if the filter flag is set,
            // so the removal applies to an up-to-date list.
            PrivateUnfilteredChildren.Remove(child);
            CheckIsLeaf();
        }

        #endregion Root / Parent

        #region Order and Managing Children

        /// <summary>
        /// Holds every child in display order, filtered or not; the recursive helpers and the
        /// renumbering walk this list.
        /// </summary>
        private List<ITreeGridNode> _AllChildren = new List<ITreeGridNode>();
        /// <summary>
        /// Holds the children that pass FilterHandler, in the same relative order as _AllChildren;
        /// it is only current while _FilterChanged is false.
        /// </summary>
        private List<ITreeGridNode> _UnfilteredChildren = new List<ITreeGridNode>();

        private bool IsInitialized;
        private bool _FilterChanged;


        /// <summary>
        /// Set by the renumbering in AddChild and UpdatingDone; Move changes list positions without
        /// touching it.
        /// </summary>
        public int InternalOrder { get; set; }

        void ITreeGridNodeInternal.EnshureChildren()
        {
            EnshureChildren();
        }

        #endregion Order and Managing Children

        #region Tree

        public virtual ITreeGrid Tree
        {
            get
            {
                if (Root != null)
                {
                    return Root.Tree;
                }
                return null;
            }
        }

        #endregion Tree

        #region Constructors

        /// <summary>
        /// For a TreeGridRootNode the cast makes the node its own root; for a plain node _Root
        /// stays null unless an object initializer sets it, as the outside-node factories do.
        /// </summary>
        protected TreeGridNode()
        {
            this.Init(null);
            this._Root = this as ITreeGridRootNode;
        }

        protected TreeGridNode(ITreeGridNode parent)
        {
            this.Init(parent);
        }

        /// <summary>
        /// _Parent and _Root are assigned before registration, so the node already knows its place
        /// when the parent's AddChild and the root's ChildAdded handle it.
        /// </summary>
        private void Init(ITreeGridNode parent)
        {
            this._Parent = parent;
            if ((parent != null))
            {
                this._Root = parent.Root;
            }
            ((ITreeGridNodeInternal)this).SetParent((ITreeGridNodeInternal)parent);
            this.IsInitialized = true;
        }

        #endregion Constructors

        #region Helper

        private ITreeGridNode AsNode
        {
            get
            {
                return this;
            }
        }
        #endregion Helper

        #region Children

        /// <summary>
        /// The wrapper reads through to the live list rather than copying it, so later adds and
        /// removes show through it.
        /// </summary>
        public ReadOnlyCollection<ITreeGridNode> AllChildren
        {
            get
            {
                return new ReadOnlyCollection<ITreeGridNode>(this._AllChildren);
            }
        }

        public ReadOnlyCollection<ITreeGridNode> UnfilteredChildren
        {
            get
            {
                // The flag is cleared before refilling because FillUnfilteredChildren ends in
                // CheckIsLeaf, which reads PrivateUnfilteredChildren; with the flag still set,
                // that read would start another refill.
                if (this._FilterChanged == true)
                {
                    this._FilterChanged = false;
                    FillUnfilteredChildren(this._UnfilteredChildren);
                }

                return new ReadOnlyCollection<ITreeGridNode>(this._UnfilteredChildren);
            }
        }

        private List<ITreeGridNode> PrivateUnfilteredChildren
        {
            get
            {
                if (this._FilterChanged == true)
                {
                    this._FilterChanged = false;
                    FillUnfilteredChildren(this._UnfilteredChildren);
                }

                return this._UnfilteredChildren;
            }
        }

        /// <summary>
        /// Returns a copy in list order when there is no tree or fewer than two visible children,
        /// as there is nothing to sort; otherwise the tree does the sorting.
        /// </summary>
        public IList<ITreeGridNode> UnfilteredChildrenSorted
        {
            get
            {
                ReadOnlyCollection<ITreeGridNode> Childs = this.UnfilteredChildren;
                if ((Tree == null) || (Childs.Count < 2))
                {
                    return new List<ITreeGridNode>(Childs);
                }
                return Tree.GetSorted(Childs);
            }
        }


        /// <summary>
        /// Marks this node and every descendant, without refiltering anything yet; each node's list
        /// and its IsLeaf update only when that list is next read.
        /// </summary>
        public void FilterChanged()
        {
            this._FilterChanged = true;
            {
                foreach (ITreeGridNode thisChild in this.AllChildren)
                {
                    thisChild.InternalITreeGridNode.FilterChanged();
                }
            }
        }

        /// <summary>
        /// Detached nodes get the shared null handler; attached ones defer to the root, which
        /// chooses between its own, the tree's or the null handler.
        /// </summary>
        public virtual ITreeGridFilterHandler FilterHandler
        {
            get
            {
                if (this.Root == null)
                {
                    return TreeGridFilterNullHandler.Instance;
                }
                return this.Root.FilterHandler;
            }
        }

        #endregion Children

        #region Other Members

        /// <summary>
        /// Lists the ancestors from the root down to the direct parent, excluding the node itself.
        /// For root R with child A and grandchild B, R gives [], A gives [R] and B gives [R, A];
        /// each call builds a new list.
        /// </summary>
        public List<ITreeGridNode> Path
        {
            get
            {
                if (this.Parent != null)
                {
                    List<ITreeGridNode> tempPath = this.Parent.Path;
                    tempPath.Add(this.Parent);
                    return tempPath;
                }
                else
                {
                    return new List<ITreeGridNode>();
                }
            }
        }
        #endregion Other Members

        #region Interface Implementations

        #region ITreeGridNode

        bool ITreeGridNode.IsLeaf
        {
            get { return IsLeaf; }
            set { IsLeaf = value; }
        }
        bool ITreeGridNode.IsContainer
        {
            get { return IsContainer; }
            set { IsContainer = value; }
        }


        ITreeGridNodeInternal ITreeGridNode.InternalITreeGridNode
        {
            get
            {
                return this;
            }
        }


        /// <summary>
        /// The child is built with its parent, so it is already in _AllChildren when Data is set.
        /// The tree-side initialisation (check data, InitNode event, NodeAdded) runs only when the
        /// node is connected to a tree.
        /// </summary>
        ITreeGridNode ITreeGridNode.CreateChild(object data)
        {
            ITreeGridNode child = CreateChild(true);
            child.Data = data;
            if (this.Tree != null)
            {
                this.InternalRoot.DoInitNode(child);
                Tree.InternalITreeGrid.NodeAdded(child);
            }
            return child;
        }
        /// <summary>
        /// The node refers to this parent and root but is not in the child lists, so counts,
        /// filters and the recursive walks never see it.
        /// </summary>
        ITreeGridNode ITreeGridNode.CreateOutsideChild()
        {
            ITreeGridNode child = this.CreateChild(false);
            if (child is TreeGridNode)
            {
                (child as TreeGridNode)._isOutside = true;
            }
            return child;
        }

        /// <summary>
        /// The object initializer runs after the parameterless constructor, so root and parent
        /// given here replace the values that constructor assigned.
        /// </summary>
        public static TreeGridNode CreateOutsideNode(ITreeGridRootNode root = null, ITreeGridNode parent=null)
        {
            return new TreeGridNode()
            {
                _Root = root,
                _Parent = parent,
                _isOutside = true
            };
        }

        /// <summary>
        /// With includeInStructure the new node registers itself in this node's child list;
        /// otherwise it only receives references to the parent and root and a Layer one deeper.
        /// </summary>
        protected virtual ITreeGridNode CreateChild(bool includeInStructure)
        {
            if (includeInStructure)
            {
                return new TreeGridNode(this);
            }
            return new TreeGridNode()
            {
                _Root = this.Root,
                _Parent = this,
                 Layer = this.Layer + 1
            };
        }

        /// <summary>
        /// Acts only when the child was really in the list. The child's parent and the root of its
        /// whole subtree are cleared before the tree is told, and IsLeaf is rechecked, which
        /// collapses this node once no visible child is left.
        /// </summary>
        void ITreeGridNode.DeleteChild(ITreeGridNode child)
        {
            if (_AllChildren.Remove(child))
            {
                _UnfilteredChildren.Remove(child);
                child.InternalITreeGridNode.ClearParent();
                CheckIsLeaf();
                if (this.Tree != null)
                {
                    this.Tree.InternalITreeGrid.NodeRemoved(child, this);
                }
            }
        }

        /// <summary>
        /// BeginUpdating and EndUpdating bracket the removals, and the finally block ends the
        /// update even if a removal throws.
        /// </summary>
        void ITreeGridNode.Clear()
        {
            if (this.Tree != null)
            {
                this.Tree.BeginUpdating(null, null, true);
            }
            try
            { 
                while(_AllChildren.Count > 0)
                {
                    // Every child goes through DeleteChild, so each one is detached and reported
                    // to the tree separately.
                    ITreeGridNode EraseNode = _AllChildren.Last();
                    this.AsNode.DeleteChild(EraseNode);
                }
            }
            finally
            {
                if (this.Tree != null)
                {
                    this.Tree.EndUpdating(false, true);
                }
            }
        }
    
        /// <summary>
        /// Ancestors are expanded first, and every step nests inside the same root batch, so only
        /// one change report goes out. Expanding B under A under root R sets R, then A, then B, and
        /// all three reach the tree together when the outermost batch closes.
        /// </summary>
        public void Expand()
        {
            this.InternalRoot.StartExpandedChanging();
            try
            {
                if (this.Parent != null)
                {
                    this.Parent.Expand();
                }

                this.IsExpanded = true;
            }
            finally
            {
                this.InternalRoot.StopExpandedChanging();
            }
        }


        /// <summary>
        /// The fill handler is called only when the list is empty, so children loaded earlier are
        /// not loaded again; the filtered list is rebuilt in every case. The handler writes
        /// straight into the private list, so no AddChild bookkeeping runs for those children.
        /// </summary>
        protected virtual void EnshureChildren()
        {
            if (this.AllChildren.Count == 0)
            {
                this.Root.FillAllChildrenHandler.FillAllChildren(this, this._AllChildren);
            }
            this.FillUnfilteredChildren(this._UnfilteredChildren);
        }

        /// <summary>
        /// Rebuilds the given list from the children that the filter handler lets through, keeping
        /// their order, then updates IsLeaf from the result.
        /// </summary>
        protected virtual void FillUnfilteredChildren(List<ITreeGridNode> unfilteredChildren)
        {
            unfilteredChildren.Clear();
            foreach (ITreeGridNode thisChild in this.AllChildren)
            {
                if (!this.FilterHandler.IsThisNodeFiltered(thisChild))
                {
                    unfilteredChildren.Add(thisChild);
                }
            }
            CheckIsLeaf();
        }

        /// <summary>
        /// Leafness follows the visible children: a node whose children are all filtered out
        /// becomes a leaf and, through OnPropertyChanged, collapses.
        /// </summary>
        protected void CheckIsLeaf()
        {
            this.IsLeaf = (this.PrivateUnfilteredChildren.Count == 0);
        }

        #endregion ITreeGridNode

        #endregion Interface Implementations

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == IsExpandedProperty)
            {
                if (this.InternalRoot != null)
                {
                    // Records this change in the root's shared batch; nested changes made while
                    // loading children join the same batch.
                    TreeGridNodeBoolChangedEventArgs eBool = InternalRoot.StartExpandedChanging();
                    try
                    {
                        eBool.AddChanged(this, IsExpanded);
                        if (IsExpanded)
                        {
                            // Children are loaded lazily, on the first expansion.
                            this.EnshureChildren();
                        }
                    }
                    finally
                    {
                        InternalRoot.StopExpandedChanging();
                    }
                }
            }
            else if (e.Property == IsLeafProperty)
            {
                // A leaf cannot stay open, and a node that gains children is marked as a
                // container.
                if (IsLeaf == true)
                {
                    IsExpanded = false;
                }
                else
                {
                    IsContainer = true;
                }
            }
            else if (e.Property == DataProperty)
            {
                // The old data is disconnected before the new data is connected, so a value never
                // sees two nodes connected at once through this swap.
                ITreeGridNodeData OldDataData = e.OldValue as ITreeGridNodeData;
                if (OldDataData != null)
                {
                    OldDataData.Disconnected(this);
                }
                ITreeGridNodeData DataData = e.NewValue as ITreeGridNodeData;
                if (DataData != null)
                {
                    DataData.Connected(this);
                }
            }
        }

        /// <summary>
        /// With data set, a plain node gives "TreeGridNode: " followed by the data's text.
        /// </summary>
        public override string ToString()
        {
            if (this.Data == null)
            {
                return base.ToString();
            }
            return string.Format("{0}: {1}", this.GetType().Name, this.Data);
        }

        /// <summary>
        /// idx names the position before the child currently there. With [a,b,c,d], moving a to 3
        /// lowers idx to 2, the removal leaves [b,c,d], and the insert gives [b,c,a,d]; moving a to
        /// 4 gives [b,c,d,a]. Moving a to 1 lowers idx to 0 and leaves the order unchanged.
        /// InternalOrder is not renumbered here.
        /// </summary>
        void ITreeGridNode.Move(ITreeGridNode child, int idx)
        {
            if (idx < 0)
            {
                idx = 0;
            }
            // idx equal to Count is allowed and means the end of the list.
            if (idx > this.AllChildren.Count)
            {
                idx = this.AllChildren.Count - 1;
            }
            int oldIdx = _AllChildren.IndexOf(child);
            if ((idx >= 0) && (idx != oldIdx) && (oldIdx >= 0))
            {
                // Removing the child first shifts every later sibling down by one, so the target
                // index shrinks by one to match.
                if (oldIdx < idx)
                {
                    idx--;
                }
                if (_AllChildren.Remove(child))
                {
                    _AllChildren.Insert(idx, child);
                    // The child goes back into the filtered list only if it was in it, so a
                    // filtered-out child stays hidden.
                    if (_UnfilteredChildren.Remove(child))
                    {
                        int iAfterIdx = 0;
                        bool IsInserted = false;
                        // The child is placed before the first visible sibling that now sits after
                        // idx in the full list. The IndexOf search starts after the previous hit,
                        // since both lists keep the same order. With the full list [b,c,a,d],
                        // visible [b,d] and a at 2: b is at 0, d is at 3, so a goes before d,
                        // giving [b,a,d].
                        for (int i = 0; i < _UnfilteredChildren.Count; i++)
                        {
                            ITreeGridNode ChildI = _UnfilteredChildren[i];
                            int iBeforeIdx = _AllChildren.IndexOf(ChildI, iAfterIdx);
                            if (iBeforeIdx > idx)
                            {
                                _UnfilteredChildren.Insert(i, child);
                                IsInserted = true;
                                break;
                            }
                            else
                            {
                                iAfterIdx = iBeforeIdx + 1; 
                            }
                        }
                        if (!IsInserted)
                        {
                            _UnfilteredChildren.Add(child);
                        }
                        CheckIsLeaf();
                    }
                }
            }

        }

        /// <summary>
        /// Acts only when both the old and the new parent exist, differ and belong to the same
        /// tree. The node leaves the old lists without a tree notification and is appended through
        /// the new parent's AddChild; _Root and Layer are left as they are.
        /// </summary>
        void ITreeGridNode.ChangeParent(ITreeGridNode parent)
        {
            if ((Parent != null) && (parent != null) && (parent != this.Parent) && (this.Parent.Tree == parent.Tree))
            {
                Parent.InternalITreeGridNode.RemoveChild(this);
                _Parent = parent;
                ((ITreeGridNodeInternal)this).SetParent((ITreeGridNodeInternal)parent);
            }
        }



        /// <summary>
        /// The clone is not added to any child list and gets no copy of the children; data
        /// implementing ITreeGridNodeClonableData is cloned, other data is shared by reference.
        /// </summary>
        ITreeGridNode ITreeGridNode.CreateOutsideClone()
        {
            ITreeGridNode clone = this.CreateInstanceForOutsideClone();
            if (clone is TreeGridNode)
            {
                (clone as TreeGridNode).AssingForOutsideClone(this);
            }
            else if (Data is ITreeGridNodeClonableData)
            {
                clone.Data = (Data as ITreeGridNodeClonableData).Clone();
            }
            else
            {
                clone.Data = Data;
            }
            return clone;
        }
        /// <summary>
        /// Copies the place in the tree (parent, root, Layer) along with the data, so the clone
        /// reports the same context as its source.
        /// </summary>
        protected virtual void AssingForOutsideClone(TreeGridNode source)
        {
            this._Parent = source._Parent;
            this._Root = source._Root;
            this.Layer = source.Layer;
            if (source.Data is ITreeGridNodeClonableData)
            {
                this.Data = (source.Data as ITreeGridNodeClonableData).Clone();
            }
            else
            {
                this.Data = source.Data;
            }
        }


        /// <summary>
        /// Lets the parent supply the clone's type through CreateOutsideChild, falling back to a
        /// plain node; in both cases the result is marked as outside.
        /// </summary>
        protected virtual ITreeGridNode CreateInstanceForOutsideClone()
        {
            ITreeGridNode clone = null;
            if (Parent != null)
            {
                clone = Parent.CreateOutsideChild();
            }
            if (clone == null)
            {
                clone = new TreeGridNode();
            }
            if (clone is TreeGridNode)
            {
                (clone as TreeGridNode)._isOutside = true;
            }
            return clone;
        }

        /// <summary>
        /// Set only on nodes created outside the child structure: outside children, outside nodes
        /// and outside clones.
        /// </summary>
        private bool _isOutside;
        bool ITreeGridNode.IsOutside
        {
            get { return _isOutside; }
        }

        /// <summary>
        /// Pre-order depth-first search over all children, filtered ones included; ignoreThis skips
        /// only the starting node, never its descendants.
        /// </summary>
        public ITreeGridNode FindFirst(DelegateIsTrue func, bool ignoreThis = false)
        {
            if ((ignoreThis == false) && (func(this)))
            {
                return this;
            }
            foreach (ITreeGridNode thisChild in AllChildren)
            {
                ITreeGridNode found = thisChild.FindFirst(func, false);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
        public ITreeGridNode FindFirst<T>(DelegateIsTrue<T> func, T data, bool ignoreThis = false)
        {
            bool cancel = false;
            return this.FindFirst<T>(func, data, ref cancel, ignoreThis);
        }
        /// <summary>
        /// The flag is checked after each child subtree returns, so once func sets it the current
        /// result, null or not, goes straight back up the chain.
        /// </summary>
        public ITreeGridNode FindFirst<T>(DelegateIsTrue<T> func, T data, ref bool cancel, bool ignoreThis = false)
        {
            if ((ignoreThis == false) && (func(this, data, ref cancel)))
            {
                return this;
            }
            foreach (ITreeGridNode thisChild in AllChildren)
            {
                ITreeGridNode found = thisChild.FindFirst<T>(func, data, ref cancel, false);
                if ((found != null) || cancel)
                {
                    return found;
                }
            }
            return null;
        }
         

        public void ForEach(DelegateAction func, bool ignoreThis = false)
        {
            if (ignoreThis == false)
            {
                func(this);
            }
            foreach (ITreeGridNode thisChild in AllChildren)
            {
                thisChild.ForEach(func, false);
            }
        }
        /// <summary>
        /// Pre-order visit that stops descending into further siblings once func sets cancel.
        /// </summary>
        public void ForEach(DelegateActionCancel func, bool ignoreThis = false)
        {
            bool cancel = false;
            if (ignoreThis == false)
            {
                func(this, ref cancel);
            }
            if (!cancel)
            {
                foreach (ITreeGridNode thisChild in AllChildren)
                {
                    thisChild.ForEach(func, ref cancel, false);
                    if (cancel) break;
                }
            }
        }
        public void ForEach(DelegateActionCancel func, ref bool cancel, bool ignoreThis = false)
        {
            if (ignoreThis == false)
            {
                func(this, ref cancel);
            }
            if (!cancel)
            {
                foreach (ITreeGridNode thisChild in AllChildren)
                {
                    thisChild.ForEach(func, ref cancel, false);
                    if (cancel) break;
                }
            }
        }

        public void ForEach<T>(DelegateAction<T> func, T data, bool ignoreThis = false)
        {
            bool cancel = false;
            this.ForEach<T>(func, data, ref cancel, ignoreThis);
        }
        public void ForEach<T>(DelegateAction<T> func, T data, ref bool cancel, bool ignoreThis = false)
        {
            if (ignoreThis == false)
            {
                func(this, data, ref cancel);
            }
            if (!cancel)
            {
                foreach (ITreeGridNode thisChild in AllChildren)
                {
                    thisChild.ForEach<T>(func, data, ref cancel, false);
                    if (cancel) break;
                }
            }
        }

        /// <summary>
        /// Returns as soon as func is true for a node, so later subtrees are not visited.
        /// </summary>
        public bool Exists(DelegateExists func, bool ignoreThis = false)
        {
            bool found = false;
            if (ignoreThis == false)
            {
                found = func(this);
            }
            if (!found)
            {
                foreach (ITreeGridNode thisChild in AllChildren)
                {
                    found = thisChild.Exists(func, false);
                    if (found)
                    {
                        return true;
                    }
                }
            }
            return found;
        }
        
        public List<ITreeGridNode> FindAll(DelegateIsTrue func, bool ignoreThis = false)
        {
            List<ITreeGridNode> list = new List<ITreeGridNode>();
            this.FindAll(func, list, ignoreThis);
            return list;
        }
        public List<ITreeGridNode> FindAll<T>(DelegateIsTrue<T> func, T data, bool ignoreThis = false)
        {
            bool cancel = false;
            return this.FindAll<T>(func, data, ref cancel, ignoreThis);
        }
        public List<ITreeGridNode> FindAll<T>(DelegateIsTrue<T> func, T data, ref bool cancel, bool ignoreThis = false)
        {
            List<ITreeGridNode> list = new List<ITreeGridNode>();
            this.FindAll<T>(func, list, data, ref cancel, ignoreThis);
            return list;
        }

        /// <summary>
        /// Appends matches in pre-order to the caller's list, so repeated calls with the same list
        /// add up.
        /// </summary>
        public void FindAll(DelegateIsTrue func, List<ITreeGridNode> list, bool ignoreThis = false)
        {
            if ((ignoreThis == false) && (func(this)))
            {
                list.Add(this);
            }
            foreach (ITreeGridNode thisChild in AllChildren)
            {
                thisChild.FindAll(func, list);
            }

        }
        public void FindAll<T>(DelegateIsTrue<T> func, List<ITreeGridNode> list, T data, bool ignoreThis = false)
        {
            bool cancel = false;
            this.FindAll<T>(func, list, data, ref cancel, ignoreThis);
        }
        /// <summary>
        /// Every node is visited whatever func sets in cancel; the flag is only passed on to the
        /// following calls of func.
        /// </summary>
        public void FindAll<T>(DelegateIsTrue<T> func, List<ITreeGridNode> list, T data, ref bool cancel, bool ignoreThis = false)
        {
            if ((ignoreThis == false) && (func(this, data, ref cancel)))
            {
                list.Add(this);
            }
            foreach (ITreeGridNode thisChild in AllChildren)
            {
                thisChild.FindAll<T>(func, list, data, ref cancel);
            }

        }

        [Obsolete]
        public void WalkPath(DelegateIsTrue func, bool takeThis = true)
        {
            List<ITreeGridNode> path = new List<ITreeGridNode>();
            this.WalkPathAppend(func, path, takeThis);
        }
        public void WalkPath<T>(DelegateIsTrue<T> func, T data, bool takeThis = true)
        {
            bool cancel = false;
            this.WalkPath<T>(func, data, ref cancel, takeThis);
        }
        public void WalkPath<T>(DelegateIsTrue<T> func, T data, ref bool cancel, bool takeThis = true)
        {
            List<ITreeGridNode> path = new List<ITreeGridNode>();
            this.WalkPathAppend<T>(func, path, data, ref cancel, takeThis);
        }

        /// <summary>
        /// Follows a single branch: from each node it descends only into the first child that func
        /// accepts, appending each node visited. For R with children A and B where only B matches,
        /// the path becomes [R, B, ...].
        /// </summary>
        [Obsolete]
        public void WalkPathAppend(DelegateIsTrue func, List<ITreeGridNode> path, bool takeThis = true)
        {
            if (takeThis)
            {
                path.Add(this);
            }
            foreach (ITreeGridNode thisChild in AllChildren)
            {
                if (func(thisChild))
                {
                    thisChild.WalkPathAppend(func, path, true);
                    break;
                }
            }
        }
        public void WalkPathAppend<T>(DelegateIsTrue<T> func, List<ITreeGridNode> path, T data, bool takeThis = true)
        {
            bool cancel = false;
            this.WalkPathAppend<T>(func, path, data, ref cancel, takeThis);
        }
        /// <summary>
        /// When func accepts a child but also sets cancel, the walk ends without adding that child
        /// or descending into it.
        /// </summary>
        public void WalkPathAppend<T>(DelegateIsTrue<T> func, List<ITreeGridNode> path, T data, ref bool cancel, bool takeThis = true)
        {
            if (takeThis)
            {
                path.Add(this);
            }
            foreach (ITreeGridNode thisChild in AllChildren)
            {
                if (func(thisChild, data, ref cancel))
                {
                    if (cancel)
                    {
                        break;
                    }
                    thisChild.WalkPathAppend<T>(func, path, data, ref cancel, true);
                    break;
                }
            }
        }
}
}
