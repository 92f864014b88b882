namespace RenmeNia.Windows.Controls.TreeGrid.Handler
{
    /// <summary>
    /// A node is identified by its data object; a node without data by itself.
    /// </summary>
    public class TreeGridDefaultNodeKeyHandler : ITreeGridNodeKeyHandler
    {
        public virtual object GetKey(ITreeGridNode node)
        {
            if (node == null)
                return null;
            return node.Data ?? node;
        }
    }
}
