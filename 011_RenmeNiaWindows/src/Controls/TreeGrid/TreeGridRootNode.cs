/*
 * Serves as the top node of a tree grid: it holds the tree, the handler that loads children and an
 * optional filter handler, and hands check data to the nodes added below it. It raises InitNode
 * for nodes created through CreateChild. Expand changes from anywhere in the tree are gathered in
 * one shared argument object, with a nesting counter, and reported to the tree once when the
 * outermost batch closes.
 */
using System.Windows;
using RenmeNia.Windows.Controls.TreeGrid.Handler;
using RenmeNia.Windows.Controls.TreeGrid.Events;

namespace RenmeNia.Windows.Controls.TreeGrid
{
    public class TreeGridRootNode : TreeGridNode, ITreeGridRootNodeInternal, ITreeGridRootNode
    {
        #region public Members

        /// <summary>
        /// Raised directly as a CLR event; InitNodeEvent only supplies the RoutedEvent that the
        /// argument object is built with.
        /// </summary>
        public event TreeGridNodeEventHandler InitNode;
        public static readonly RoutedEvent InitNodeEvent = EventManager.RegisterRoutedEvent(
                "InitNode", RoutingStrategy.Direct, typeof(TreeGridNodeEventHandler), typeof(TreeGridRootNode));

        #endregion public Members

        #region private Members

        private ITreeGrid _Tree;
        private ITreeGridFillAllChildrenHandler _FillAllChildrenHandler;

        private ITreeGridFilterHandler _FilterHandler;

        /// <summary>
        /// The batch shared by all nested Start/StopExpandedChanging calls; the counter holds the
        /// current nesting depth.
        /// </summary>
        private TreeGridNodeBoolChangedEventArgs IsExpandedArgs = null;
        private int IsExpandedArgsCounter = 0;
        #endregion private Members

        #region Members

        public override ITreeGrid Tree
        {
            get
            {
                return this._Tree;
            }
        }

        /// <summary>
        /// Assigning null installs a null handler, so EnshureChildren always finds a handler to
        /// call.
        /// </summary>
        public ITreeGridFillAllChildrenHandler FillAllChildrenHandler
        {
            get
            {
                return this._FillAllChildrenHandler;
            }
            set
            {
                if (value == null)
                {
                    this._FillAllChildrenHandler = new TreeGridFillAllChildrenNullHandler(this);
                }
                else
                {
                    this._FillAllChildrenHandler = value;
                }
            }
        }

        /// <summary>
        /// The root's own handler wins, then the tree's, then the shared null handler.
        /// </summary>
        public override ITreeGridFilterHandler FilterHandler
        {
            get
            {
                if (this._FilterHandler != null) return this._FilterHandler;
                if (this.Tree != null) return this.Tree.FilterHandler;
                return TreeGridFilterNullHandler.Instance;
            }
        }
        public void SetFilterHandler(ITreeGridFilterHandler value)
        {
            this._FilterHandler = value;
        }


        #endregion Members

        #region Constructors
        /// <summary>
        /// The base constructor has already made this node its own root; the tree must be non-null
        /// here, since its check handler is used right away.
        /// </summary>
        public TreeGridRootNode(ITreeGrid tree)
        {
            this._Tree = tree;
            this.Tree.CheckHandler.SetCheckData(this);
            this._FillAllChildrenHandler = new TreeGridFillAllChildrenNullHandler(this);
        }
        #endregion Constructors

        void ITreeGridRootNodeInternal.ChildAdded(ITreeGridNode newChild)
        {
            ChildAdded(newChild);
        }
        /// <summary>
        /// Gives every node registered below this root its check data from the tree's check
        /// handler.
        /// </summary>
        protected virtual void ChildAdded(ITreeGridNode newChild)
        {
            if (Tree != null)
            {
                this.Tree.CheckHandler.SetCheckData(newChild);
            }
        }

        void ITreeGridRootNodeInternal.ChildrenCleared(ITreeGridNode node)
        {
            this.ChildrenCleared(node);
        }
        protected virtual void ChildrenCleared(ITreeGridNode node)
        {
        }
            

        #region Internal Stuff

        /// <summary>
        /// Runs after the node's Data is set, so both the check handler and the InitNode
        /// subscribers see the data.
        /// </summary>
        public void DoInitNode(ITreeGridNode node)
        {
            if (Tree != null)
            {
                this.Tree.CheckHandler.DataChanged(node);
            }
            if (this.InitNode != null)
            {
                TreeGridNodeEventArgs e = new TreeGridNodeEventArgs(InitNodeEvent);
                e.Node = node;
                this.InitNode(this, e);
            }
        }

        /// <summary>
        /// Only the outermost call creates the batch and, when this is the tree's root, commits any
        /// pending edit; nested calls just deepen the count and return the same object.
        /// </summary>
        public TreeGridNodeBoolChangedEventArgs StartExpandedChanging()
        {
            if (IsExpandedArgs == null)
            {
                if (this.Tree != null)
                {
                    if (this == Tree.Root)
                    {
                        this.Tree.CommitEdit();
                    }
                }

                IsExpandedArgs = new TreeGridNodeBoolChangedEventArgs();
                IsExpandedArgsCounter = 1;
            }
            else
            {
                IsExpandedArgsCounter++;
            }
            return IsExpandedArgs;
        }
        /// <summary>
        /// Reports only at depth zero and only for the tree's own root: the batch is detached
        /// first, and IsExpandedChanged is called only when something was recorded.
        /// </summary>
        public void StopExpandedChanging()
        {
            IsExpandedArgsCounter--;
            if (IsExpandedArgsCounter == 0)
            {
                if (this.Tree != null)
                {
                    if (this == Tree.Root)
                    {
                        TreeGridNodeBoolChangedEventArgs eIsExpanded = this.IsExpandedArgs;
                        this.IsExpandedArgs = null;
                        if ((eIsExpanded.ChangedToFalse.Count > 0) || (eIsExpanded.ChangedToTrue.Count > 0))
                        {
                            Tree.InternalITreeGrid.IsExpandedChanged(eIsExpanded);
                        }
                    }
                }
            }
            else if (IsExpandedArgsCounter < 0)
            {
                // An unmatched Stop cannot drive the depth below zero, so the next Start still
                // opens a fresh batch.
                IsExpandedArgsCounter = 0;
            }

        }
        #endregion Internal Stuff

        #region IP TreeGridRootNode
        public ITreeGridRootNodeInternal InternalITreeGridRootNode
        {
            get
            {
                return this.Root as ITreeGridRootNodeInternal;
            }
        }
        void ITreeGridRootNodeInternal.DisconnectTree()
        {
            this.FillAllChildrenHandler.Reset();
        }
        #endregion IP TreeGridRootNode
    }
}
