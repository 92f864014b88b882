/*
 * Sealed new-node marker with no data, so any two instances compare equal.
 */
using System.Windows;


namespace RenmeNia.Windows.Controls.TreeGrid.Drop.Target
{
	public sealed class TreeGridDropTargetAbove : TreeGridDropTargetNewNode
	{
	}
}
