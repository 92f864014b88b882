using RenmeNia.API.icw2meta;
using RenmeNia.Controls.ExtTreeView;
using RenmeNia.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace RenmeNia.Controls.CustomTreeView
{
    public partial class EmbeddedTreeView : UserControl
    {
        public EmbeddedTreeView()
        {
            InitializeComponent();           
        }

        /// <summary>
        /// Nodes are matched by reference against Tag, using a depth-first search over the subtree.
        /// The first match wins and null is returned when nothing matches.
        /// </summary>
        private TreeNode FindNode(ICustomNode node, TreeNode realNode)
        {
            if (node == realNode.Tag)
                return realNode;
            foreach (TreeNode child in realNode.Nodes)
            {
                TreeNode item = FindNode(node, child);
                if (item != null)
                    return item;
            }
            return null;
        }
        /// <summary>
        /// Every root is searched, so each lookup can cost a full walk of the tree.
        /// </summary>
        private TreeNode FindNode(ICustomNode node)
        {
            foreach(TreeNode item in uxTree.Nodes)
            {
                TreeNode item2 = FindNode(node, item);
                if (item2 != null)
                    return item2;
            }
            return null;
        }

        /// <summary>
        /// An unknown node is ignored.
        /// </summary>
        private void oExpand(ICustomNode node)
        {
            TreeNode realNode = FindNode(node);
            if (realNode != null)
            {
                realNode.IsExpanded = true;
            }
        }
        private void oCollapse(ICustomNode node)
        {
            TreeNode realNode = FindNode(node);
            if (realNode != null)
            {
                realNode.IsExpanded = false;
            }
        }
        /// <summary>
        /// An unknown node reports false.
        /// </summary>
        private bool oIsExpanded(ICustomNode node)
        {
            TreeNode realNode = FindNode(node);
            return realNode != null && realNode.IsExpanded;
        }

        /// <summary>
        /// The dictionary is only scratch space for the shared walk, and only its keys are kept.
        /// Duplicate keys within one walk keep their first node, and keys already in wasExpanded are merged
        /// by UnionWith.
        /// </summary>
        private void oCollectExpanded(HashSet<ADClientAble> wasExpanded)
        {
            Dictionary<ADClientAble, ICustomNode> d = new Dictionary<ADClientAble, ICustomNode>();
            foreach (TreeNode item in uxTree.Nodes)
                collectExpanded(item, d);
            wasExpanded.UnionWith(d.Keys);
        }

        public void CollectExpanded(Dictionary<ADClientAble, ICustomNode> wasExpanded)
        {
            foreach (TreeNode item in uxTree.Nodes)
                collectExpanded(item, wasExpanded);
        }

        /// <summary>
        /// Only expanded nodes are walked, so a node under a collapsed parent is never recorded
        /// even if it is expanded itself. When the same ADClientAble is reached through two expanded
        /// nodes only the first is kept, and a Tag that is not an ICustomNode
        /// throws NullReferenceException on the next line.
        /// </summary>
        private void collectExpanded(TreeNode item, Dictionary<ADClientAble, ICustomNode> wasExpanded)
        {
            if (item.IsExpanded)
            {
                ICustomNode node = item.Tag as ICustomNode;
                ADClientAble clientAble = node.AsADClientAble;
                if (clientAble != null && !wasExpanded.ContainsKey(clientAble))
                    wasExpanded.Add(clientAble, node);
                foreach (TreeNode child in item.Children)
                    collectExpanded(child, wasExpanded);
            }
        }

        private void oScrollIntoView(ICustomNode node)
        {
            ScrollIntoView(FindNode(node));
        }

        /// <summary>
        /// The scroll is queued at ApplicationIdle so it runs after pending layout. A node that was
        /// expanded just before this call may have no row yet, and running the scroll at once could
        /// miss it. A null node queues nothing.
        /// </summary>
        private void ScrollIntoView(TreeNode realNode)
        {
            if (realNode != null)
                Dispatcher.BeginInvoke
                (
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new System.Threading.SendOrPostCallback((_) =>
                    {
                        uxTree.ScrollIntoView(realNode);
                    }),
                    null
                );
        }
        /// <summary>
        /// The rows are scanned from the end, so the match lowest on screen wins. Only rows now
        /// shown are searched, which means nodes under collapsed parents are never found.
        /// </summary>
        private bool oScrollToLast(HashSet<ICustomNode> nodes)
        {
            for (int i = uxTree.Rows.Count - 1; i >=0 ; i--)
            {
                TreeNode rowNode = uxTree.Rows[i];
                if (nodes.Contains(rowNode.Tag as ICustomNode))
                {
                    ScrollIntoView(rowNode);
                    return true;
                }
            }
            return false;
        }
        private void oFocus(ICustomNode node)
        {
            TreeNode realNode = FindNode(node);
            if (realNode != null)
            {
                ScrollIntoView(realNode);
                // This is queued after the scroll request at the same priority, so it runs after
                // the scroll has brought the row on screen and its container exists.
                Dispatcher.BeginInvoke
                (
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle,
                    new System.Threading.SendOrPostCallback((_) =>
                    {
                        DependencyObject row = uxTree.ItemContainerGenerator.ContainerFromItem(realNode);
                        // ContainerFromItem returns null for a row that is virtualized or not yet
                        // generated, and an element that is not visible should not take focus. In
                        // both cases focus is silently left where it is.
                        if (row is FrameworkElement && (row as FrameworkElement).IsVisible)
                        {
                            FocusHelper.Set(row as FrameworkElement);
                        }
                    }),
                    null
                );
            }
        }
        /// <summary>
        /// The rows are scanned from the start, so the topmost match wins. The method returns true
        /// as soon as the scroll is queued, before it has actually happened.
        /// </summary>
        private bool oScrollToFirst(HashSet<ICustomNode> nodes)
        {
            foreach (TreeNode rowNode in uxTree.Rows)
            {
                if (nodes.Contains(rowNode.Tag as ICustomNode))
                {
                    ScrollIntoView(rowNode);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Rows are assumed to be laid out top to bottom in Items order. The first loop finds the
        /// first row whose top edge lies inside this control's height, and the second keeps adding
        /// rows until one is not generated, hidden, or falls outside.
        /// </summary>
        private List<ICustomNode> oGetVisibleItems()
        {
            List<ICustomNode> items = new List<ICustomNode>();
            int pos = -1;
            for (int i = 0; i < uxTree.Items.Count; i++)
            {
                DependencyObject row = uxTree.ItemContainerGenerator.ContainerFromItem(uxTree.Items[i]);
                if (row is FrameworkElement && (row as FrameworkElement).IsVisible)
                {
                    Point pt = (row as FrameworkElement).TranslatePoint(default(Point), this);
                    if (pt.Y >= 0 && pt.Y < this.ActualHeight)
                    {
                        items.Add((uxTree.Items[i] as TreeNode).Tag as ICustomNode);
                        pos = i;
                        break;
                    }
                }
            }
            if (pos >= 0)
            {
                for (int i = pos + 1; i < uxTree.Items.Count; i++)
                {
                    DependencyObject row = uxTree.ItemContainerGenerator.ContainerFromItem(uxTree.Items[i]);
                    if (!(row is FrameworkElement) || !(row as FrameworkElement).IsVisible)
                        break;
                    // The bottom edge is tested here, so a row that is cut off at the bottom is
                    // left out. For example, with ActualHeight 100 and a row 20 high starting at Y
                    // 90, its bottom is at 110 and the loop stops.
                    Point pt = (row as FrameworkElement).TranslatePoint(new Point(0, (row as FrameworkElement).ActualHeight), this);
                    if (pt.Y < 0 || pt.Y >= this.ActualHeight)
                        break;
                    items.Add((uxTree.Items[i] as TreeNode).Tag as ICustomNode);
                }
            }
            return items;
        }

        /// <summary>
        /// NodeTemplate is pushed into the inner TreeList only when it changes. A template set
        /// before the tree exists would not be applied, and there is no equivalent handling for
        /// SelectionMode.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == NodeTemplateProperty)
                uxTree.ItemTemplate = NodeTemplate;
        }
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register
        (
            "SelectionMode",
            typeof(SelectionMode),
            typeof(EmbeddedTreeView)
        );
        public virtual SelectionMode SelectionMode
        {
            get { return (SelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }
        public static readonly DependencyProperty NodeTemplateProperty = DependencyProperty.Register
        (
            "NodeTemplate",
            typeof(DataTemplate),
            typeof(EmbeddedTreeView)
        );
        public virtual DataTemplate NodeTemplate
        {
            get { return (DataTemplate)GetValue(NodeTemplateProperty); }
            set { SetValue(NodeTemplateProperty, value); }
        }
        /// <summary>
        /// Expands the specified node
        /// </summary>
        /// <param name="node">The node to expand</param>
        public virtual void Expand(ICustomNode node)
        {
            oExpand(node);
        }
        /// <summary>
        /// Collapses the specified node
        /// </summary>
        /// <param name="node">The node to collapse</param>
        public virtual void Collapse(ICustomNode node)
        {
            oCollapse(node);
        }
        /// <summary>
        /// Gets the expansion state of the specified node
        /// </summary>
        /// <param name="node">The node to check</param>
        /// <returns>Whether the node is expanded or not</returns>
        public virtual bool IsExpanded(ICustomNode node)
        {
            return oIsExpanded(node);
        }
        /// <summary>
        /// Scrolls the tree view so that the specified node is visible
        /// </summary>
        /// <param name="node">The node to scroll into view</param>
        public virtual void ScrollIntoView(ICustomNode node)
        {
            oScrollIntoView(node);
        }
        /// <summary>
        /// Gets a list of nodes that are currently visible
        /// </summary>
        /// <returns>The list of visible nodes</returns>
        public virtual List<ICustomNode> GetVisibleItems()
        {
            return oGetVisibleItems();
        }
        /// <summary>
        /// Scrolls the first found node of the passed scope to be visible
        /// </summary>
        /// <param name="nodes">A collection of nodes to scroll to</param>
        /// <returns>Whether a matching node could be found</returns>
        public virtual bool ScrollToFirst(HashSet<ICustomNode> nodes)
        {
            return oScrollToFirst(nodes);
        }
        /// <summary>
        /// Scrolls the last found node of the passed scope to be visible
        /// </summary>
        /// <param name="nodes">A collection of nodes to scroll to</param>
        /// <returns>Whether a matching node could be found</returns>
        public virtual bool ScrollToLast(HashSet<ICustomNode> nodes)
        {
            return oScrollToLast(nodes);
        }
        /// <summary>
        /// Grabs the focus for the specified node
        /// </summary>
        /// <param name="node">The node to give the focus</param>
        public virtual void Focus(ICustomNode node)
        {
            oFocus(node);
        }
        /// <summary>
        /// Collects the expanded nodes
        /// </summary>
        /// <param name="wasExpanded">The set that receives the expanded nodes</param>
        internal void CollectExpanded(HashSet<ADClientAble> wasExpanded)
        {
            oCollectExpanded(wasExpanded);
        }
    }
}
