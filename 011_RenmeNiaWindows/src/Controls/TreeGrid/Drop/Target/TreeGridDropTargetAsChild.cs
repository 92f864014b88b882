/*
 * Abstract new-node marker that the as-child drop targets derive from.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Drop.Target
{
	public abstract class TreeGridDropTargetAsChild : TreeGridDropTargetNewNode
	{
	}
}
