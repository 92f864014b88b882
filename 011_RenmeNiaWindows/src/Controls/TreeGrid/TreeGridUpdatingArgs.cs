/*
 * Carries the options for one tree grid update: whether to perform it (true by default) and
 * whether to refresh (starts true), whether to restore the expanded nodes and take focus, and
 * optional selection and position handlers.
 */
using RenmeNia.Windows.Controls.TreeGrid.Handler;

namespace RenmeNia.Windows.Controls.TreeGrid
{
    public class TreeGridUpdatingArgs
    {
        public TreeGridUpdatingArgs(bool doIt = true)
        {
            DoIt = doIt;
            DoRefresh = true;
        }
        public bool DoIt { get; set; }

        public ITreeGridSelectionHandler SelectionHandler { get; set; }
        public ITreeGridPositionHandler PositionHandler { get; set; }
        public bool RestoreExpanded { get; set; }
        public bool CatchFocus { get; set; }
        public bool DoRefresh { get; set; }

    }
}
