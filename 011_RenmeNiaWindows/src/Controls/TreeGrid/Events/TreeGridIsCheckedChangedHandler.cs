/*
 * Delegate signature for handlers taking a sender and is-checked-changed arguments.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Events {
    public delegate void TreeGridIsCheckedChangedHandler(object sender, TreeGridIsCheckedChangedArgs e);
}
