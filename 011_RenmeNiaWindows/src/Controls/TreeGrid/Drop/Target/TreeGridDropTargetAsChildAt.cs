/*
 * As-child drop target that carries an insertion index; the index takes no part in equality, which
 * compares only the type.
 */
using System;


namespace RenmeNia.Windows.Controls.TreeGrid.Drop.Target
{
	public sealed class TreeGridDropTargetAsChildAt : TreeGridDropTargetAsChild
	{
		private readonly int _index;

		public TreeGridDropTargetAsChildAt(int index)
		{
			_index = index;
		}

		public int Index
		{
			get { return _index; }
		}
	}
}
