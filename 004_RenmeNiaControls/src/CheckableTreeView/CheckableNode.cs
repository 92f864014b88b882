using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using RenmeNia.API.icw2meta;
using RenmeNia.Controls.CustomTreeView;

namespace RenmeNia.Controls.CheckableTreeView
{
    /// <summary>
    /// A tree node with a check box. A node made with a parent joins the parent's AllChildren;
    /// Children holds those the filter lets into the tree. Children are made on first use.
    /// </summary>
    public abstract class CheckableNode : ICheckableNode, INotifyPropertyChanged
    {
        private readonly List<ICheckableNode> _allChildren = new List<ICheckableNode>();
        private readonly CheckableNodeCollection _children = new CheckableNodeCollection();
        private bool _childrenMade;
        private bool? _isChecked = false;
        private bool _isCheckable = true;
        private ICheckableNodeFilter _filter;

        protected CheckableNode(ICheckableNode parent)
        {
            Parent = parent;
            if (parent != null)
            {
                parent.AllChildren.Add(this);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ICheckableNode Parent { get; private set; }

        /// <summary>
        /// The filter of the root; a node below it uses its root's filter.
        /// </summary>
        public ICheckableNodeFilter Filter
        {
            get { return Parent != null ? Parent.Filter : _filter; }
            set { _filter = value; }
        }

        public IList<ICheckableNode> AllChildren
        {
            get
            {
                EnshureChildren();
                return _allChildren;
            }
        }

        public ICheckableNodeCollection Children
        {
            get
            {
                EnshureChildren();
                return _children;
            }
        }

        IList<ICustomNode> ICustomNode.Children
        {
            get { return Children; }
        }

        public virtual ADClientAble AsADClientAble
        {
            get { return null; }
        }

        public virtual bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }

        public virtual bool IsCheckable
        {
            get { return _isCheckable; }
            set
            {
                if (_isCheckable != value)
                {
                    _isCheckable = value;
                    OnPropertyChanged("IsCheckable");
                }
            }
        }

        /// <summary>
        /// True when every checkable node of the branch is checked, false when none is, else null.
        /// </summary>
        public bool? ChildrenChecked
        {
            get
            {
                bool any = false, all = true;
                Collect(this, ref any, ref all);
                return all ? (any ? true : (bool?)false) : (any ? null : (bool?)false);
            }
        }

        private static void Collect(ICheckableNode node, ref bool any, ref bool all)
        {
            if (node.IsCheckable)
            {
                if (node.IsChecked == true) any = true;
                else all = false;
            }
            foreach (ICheckableNode child in node.AllChildren)
            {
                Collect(child, ref any, ref all);
            }
        }

        /// <summary>
        /// Checks the node as the user does: the change is recorded in the filter's ChangingData.
        /// </summary>
        public virtual void SetIsChecked(bool? value)
        {
            if (!IsCheckable || IsChecked == value)
            {
                return;
            }
            IsChecked = value;
            Filter?.ChangingData?.Changed.Add(this);
        }

        /// <summary>
        /// Checks or unchecks the node and every checkable node below it.
        /// </summary>
        public virtual void CheckBranch(bool value)
        {
            SetIsChecked(value);
            foreach (ICheckableNode child in AllChildren)
            {
                child.CheckBranch(value);
            }
        }

        protected void EnshureChildren()
        {
            if (!_childrenMade)
            {
                _childrenMade = true;
                FillAllChildren();
                FillChildren();
            }
        }

        protected abstract ICheckableNode CreateChild();

        /// <summary>
        /// Makes every child (each joins AllChildren by its constructor).
        /// </summary>
        protected abstract void FillAllChildren();

        /// <summary>
        /// Puts the children the filter lets into the tree into Children.
        /// </summary>
        protected virtual void FillChildren()
        {
            _children.Clear();
            foreach (ICheckableNode child in _allChildren)
            {
                _children.Add(child);
            }
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public interface ICheckableNode : ICustomNode
    {
        ICheckableNode Parent { get; }
        ICheckableNodeFilter Filter { get; }
        IList<ICheckableNode> AllChildren { get; }
        new ICheckableNodeCollection Children { get; }
        bool? IsChecked { get; set; }
        bool IsCheckable { get; }
        bool? ChildrenChecked { get; }
        void SetIsChecked(bool? value);
        void CheckBranch(bool value);
    }

    public interface ICheckableRootNode : ICheckableNode
    {
    }

    /// <summary>
    /// The children of a node as the tree shows them.
    /// </summary>
    public interface ICheckableNodeCollection : IList<ICustomNode>
    {
    }

    public class CheckableNodeCollection : ObservableCollection<ICustomNode>, ICheckableNodeCollection
    {
    }

    /// <summary>
    /// Shared by the nodes of one tree; ChangingData collects the nodes checked during one user action.
    /// </summary>
    public interface ICheckableNodeFilter
    {
        IsCheckedChangedArgs ChangingData { get; set; }
    }

    public class IsCheckedChangedArgs : EventArgs
    {
        public List<ICheckableNode> Changed { get; } = new List<ICheckableNode>();
    }

    public delegate void IsCheckedChangedHandler(object sender, IsCheckedChangedArgs args);

    public enum CheckableTreeViewMode
    {
        Single,
        Multi
    }

    public interface ICheckableTreeView
    {
        ICheckableRootNode Root { get; set; }
        event IsCheckedChangedHandler IsCheckedChanged;
    }
}
