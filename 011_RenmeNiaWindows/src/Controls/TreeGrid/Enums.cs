/*
 * Enumerations that choose the sort mode, the view style and which grid headers are visible.
 */
namespace RenmeNia.Windows.Controls.TreeGrid {
    public enum ITreeGridSortMode {
        Tree,
        Table
    }

    public enum TreeGridHandleViewStyle {
        Tree,
        Table,
        Auto
    }

    public enum TreeGridHeadersVisibility {
        None,
        Column,
        Row,
        All
    }
}
