/*
 * Init turns a sort priority list into the columns to use, and Compare orders two values for a
 * column.
 */
using System.Collections.Generic;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    public interface ITreeGridSortHandler {
        int Compare(object x, object y, TreeGridColumn col);
        List<TreeGridColumn> Init(List<TreeGridColumn> sortPriority);

        void Reset();
    }
}
