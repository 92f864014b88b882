/*
 * Sealed as-child marker with no data, so any two instances compare equal.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Drop.Target
{
	public sealed class TreeGridDropTargetAsChildLast : TreeGridDropTargetAsChild
	{
	}
}
