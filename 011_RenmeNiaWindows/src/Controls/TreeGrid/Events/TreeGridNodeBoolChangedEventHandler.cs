/*
 * Delegate signature for handlers taking a sender and node bool-changed arguments.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Events {
    public delegate void TreeGridNodeBoolChangedEventHandler(object sender, TreeGridNodeBoolChangedEventArgs args);
}
