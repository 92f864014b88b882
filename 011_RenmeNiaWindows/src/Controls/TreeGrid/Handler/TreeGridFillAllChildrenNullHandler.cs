using System.Collections.Generic;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
    /// <summary>
    /// Fills nothing: without a fill handler a node's children are only those added to it.
    /// </summary>
    public class TreeGridFillAllChildrenNullHandler : ITreeGridFillAllChildrenHandler
    {
        private readonly ITreeGridRootNode _root;

        public TreeGridFillAllChildrenNullHandler(ITreeGridRootNode root)
        {
            _root = root;
        }

        public void FillAllChildren(ITreeGridNode node, List<ITreeGridNode> allChildren)
        {
        }

        public void Reset()
        {
        }
    }
}
