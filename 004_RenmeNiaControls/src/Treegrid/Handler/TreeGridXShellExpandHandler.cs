/*
 * Expand handlers for single and multiple expansion that wrap each user expand or collapse in a
 * wait cursor, because expanding can load children synchronously. Everything else comes from the
 * base handlers.
 */
using RenmeNia.Util.Windows;
using RenmeNia.Windows.Controls.TreeGrid;
using RenmeNia.Windows.Controls.TreeGrid.Handler;
using System.Windows.Threading;

namespace RenmeNia.Controls.Treegrid.Handler
{
    public class TreeGridXShellExpandHandler : TreeGridDefaultExpandHandler
    {
        #region Ctor

        public TreeGridXShellExpandHandler(ITreeGrid treegrid)
            : base(treegrid)
        {
        }

        #endregion Ctor

        public override void HandleUserChange(ITreeGridNode node, bool expand)
        {
            // The base handling runs inside the wait-cursor call at normal dispatcher priority.
            MouseCursor.RunWithWaitCursor(
                     delegate ()
                     {
                         base.HandleUserChange(node, expand);
                     }, DispatcherPriority.Normal);
        }
    }
    public class TreeGridXShellMultiExpandHandler : TreeGridMultiExpandHandler
    {
        #region Ctor

        public TreeGridXShellMultiExpandHandler(ITreeGrid treegrid)
            : base(treegrid)
        {
        }

        #endregion Ctor

        /// <summary>
        /// Same wrapping as the single-expand handler, applied to the multi-expand base.
        /// </summary>
        public override void HandleUserChange(ITreeGridNode node, bool expand)
        {
            MouseCursor.RunWithWaitCursor(
                     delegate ()
                     {
                         base.HandleUserChange(node, expand);
                     }, DispatcherPriority.Normal);
        }
    }
}
