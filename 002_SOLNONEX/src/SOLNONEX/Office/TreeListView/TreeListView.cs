using System.Windows;
using System.Windows.Controls;

namespace SOLNONEX.Office.TreeListView
{
    /// <summary>
    /// A tree whose rows show columns, as a list view's GridView does: each row presents its item
    /// in the tree's Columns.
    /// </summary>
    public class TreeListView : TreeView
    {
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        protected override DependencyObject GetContainerForItemOverride() => new TreeListViewItem(this);

        protected override bool IsItemItsOwnContainerOverride(object item) => item is TreeListViewItem;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            TreeListViewItem.Present(element as TreeListViewItem, item, this);
        }
    }

    /// <summary>
    /// A row of a TreeListView.
    /// </summary>
    public class TreeListViewItem : TreeViewItem
    {
        private readonly TreeListView _owner;

        public TreeListViewItem(TreeListView owner)
        {
            _owner = owner;
        }

        protected override DependencyObject GetContainerForItemOverride() => new TreeListViewItem(_owner);

        protected override bool IsItemItsOwnContainerOverride(object item) => item is TreeListViewItem;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            Present(element as TreeListViewItem, item, _owner);
        }

        internal static void Present(TreeListViewItem container, object item, TreeListView owner)
        {
            if (container != null)
                container.Header = new GridViewRowPresenter { Columns = owner.Columns, Content = item };
        }
    }
}
