using RenmeNia.Windows.Controls.TreeGrid;
using RenmeNia.Windows.Controls.TreeGrid.Handler;

namespace RenmeNia.Controls.ADClientAbleGrid
{
    /// <summary>
    /// Tree grid rows holding an ADClientAbleGridSourceItem are keyed by their element, so a row
    /// keeps its place when the list is made again.
    /// </summary>
    public class ADClientAbleGridSourceItemTreeGridNodeKeyHandler : TreeGridDefaultNodeKeyHandler
    {
        public override object GetKey(ITreeGridNode node)
        {
            var item = node?.Data as ADClientAbleGridSourceItem;
            return item?.Element ?? base.GetKey(node);
        }
    }
}
