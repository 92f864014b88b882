/*
 * Abstract base for Above, Beneath and the as-child targets; it adds no members.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Drop.Target
{
	public abstract class TreeGridDropTargetNewNode : TreeGridDropTarget 
	{
	}
}
