/*
 * Chooses the key navigation mode, either Default or MoveOnCtrl.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    public enum TreeGridKeyNavigationMode {
        Default,
        MoveOnCtrl
    }
}
