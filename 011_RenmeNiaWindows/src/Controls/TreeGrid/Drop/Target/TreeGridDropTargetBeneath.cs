/*
 * Sealed new-node marker; the container adorner returns it when the pointer is over the beneath
 * button.
 */
using System.Windows;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop.Target
{
	public sealed class TreeGridDropTargetBeneath : TreeGridDropTargetNewNode
	{
	}
}
