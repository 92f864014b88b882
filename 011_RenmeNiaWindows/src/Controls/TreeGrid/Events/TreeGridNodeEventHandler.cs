/*
 * Delegate signature for handlers taking a sender and node event arguments.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Events {
    public delegate void TreeGridNodeEventHandler(object sender, TreeGridNodeEventArgs args);
}
