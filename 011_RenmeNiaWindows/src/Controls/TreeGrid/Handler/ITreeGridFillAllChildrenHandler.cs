/*
 * Fills a caller-supplied list with the children of a node, and can be reset.
 */
using System.Collections.Generic;

namespace RenmeNia.Windows.Controls.TreeGrid.Handler {
    public interface ITreeGridFillAllChildrenHandler {
        void FillAllChildren(ITreeGridNode node, List<ITreeGridNode> allChildren);

        void Reset();
    }
}
