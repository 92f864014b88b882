/*
 * Sealed marker that derives directly from the base and holds no data, so all instances compare
 * equal.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Drop.Target
{
  public sealed class TreeGridDropTargetThis : TreeGridDropTarget
  {
  }
}
