/*
 * Delegate signatures for row events and row double clicks, each taking a sender and row
 * arguments.
 */
namespace RenmeNia.Windows.Utilities.MultiSelectorDragAndDrop {
    public delegate void MultiSelectorRowEventHandler(object sender, MultiSelectorRowArgs e);

    public delegate void MultiSelectorRowDoubleClickEventHandler(object sender, MultiSelectorRowDoubleClickArgs e);
}
