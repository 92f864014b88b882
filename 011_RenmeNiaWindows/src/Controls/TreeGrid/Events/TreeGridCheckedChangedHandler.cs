/*
 * Delegate signature for handlers taking a sender and checked-changed arguments.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Events {
    public delegate void TreeGridCheckedChangedHandler(object sender, TreeGridCheckedChangedArgs e);
}
