/*
 * Delegate signature for handlers taking a sender and sort-priority-changed arguments.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Events {
    public delegate void TreeGridSortPriorityChangedEventHandler(object sender, TreeGridSortPriorityChangedArgs args);
}
