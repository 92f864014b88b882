/*
 * Holds a node's three-state checked value (true, false or null) and an enabled flag.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    public interface ITreeGridCheckHandlerData {
        bool? IsChecked { get; set; }
        bool IsEnabled { get; set; }
    }
}
