/*
 * Drop target holding a column; equality ignores the column, so any two cell targets compare
 * equal.
 */
namespace RenmeNia.Windows.Controls.TreeGrid.Drop.Target
{
	public sealed class TreeGridDropTargetCell : TreeGridDropTarget
	{
		private readonly TreeGridColumn _column;
		public TreeGridDropTargetCell(TreeGridColumn col)
		{
			_column = col;
		}

		public TreeGridColumn Column
		{
			get { return _column; }
		}
	}
}
