using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using RenmeNia.Windows.Controls.TreeGrid.Drop.Target;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop
{
	/// <summary>
	/// Preview row for a node during a drop. Background and Cells hold its visuals.
	/// </summary>
	public class TreeGridDropVirtualRow
	{
		private List<ITreeGridNode> _newPath;
		public TreeGridDropVirtualRow(ITreeGridNode node)
		{
			Node = node;
		}

		public FrameworkElement Background { get; set; }
		public Dictionary<TreeGridColumn, FrameworkElement> Cells { get; set; }
		/// <summary>
		/// Null until InitNewPath runs.
		/// </summary>
		public List<ITreeGridNode> NewPath
		{
			get { return _newPath; }
		}
		public void InitNewPath(IEnumerable<ITreeGridNode> source = null)
		{
			// A null source gives an empty path, never null.
			if (source == null)
			{
				_newPath = new List<ITreeGridNode>();
				return;
			}
			_newPath = new List<ITreeGridNode>(source);
		}

		public ITreeGridNode Node { get; set; }
		public ITreeGridNode Leader { get; set; }
		public bool IsMovingTargetRow { get; set; }


		/// <summary>
		/// Background comes first, then the non-null cells in dictionary order. Absent parts are
		/// skipped.
		/// </summary>
		public List<FrameworkElement> GetAllControls()
		{
			List<FrameworkElement> lst = new List<FrameworkElement>();
			if (Background != null)
			{
				lst.Add(Background);
			}
			if (Cells != null)
			{
				foreach (FrameworkElement fe in Cells.Values)
				{
					if (fe != null) lst.Add(fe);
				}
			}
			return lst;
		}
		public bool IsNew
		{
			get
			{
				return Node.IsOutside;
			}
		}
		public static List<TreeGridDropVirtualRow> CreateList(IEnumerable<ITreeGridNode> source)
		{
			List<TreeGridDropVirtualRow> result = new List<TreeGridDropVirtualRow>();
			// source must not be null. One row is made per node, in source order.
			foreach (ITreeGridNode node in source)
			{
				result.Add(new TreeGridDropVirtualRow(node));
			}
			return result;
		}
		public static TreeGridDropVirtualRow Find(List<TreeGridDropVirtualRow> list, ITreeGridNode node)
		{
			// Compares by reference and returns the first match, or null.
			return list.FirstOrDefault(item => node == item.Node);
		}

		internal double Y;

		/// <summary>
		/// In the "remove" process an existing row will be removed. 
		/// Then the node (_node) is an unvisible element. 
		/// If from this process a "subprocess" is started, the "subprocess" need a marker, 
		/// which virtual row is the replacement row for the current row. 
		/// </summary>
		public TreeGridDropVirtualRow MovingTargetRow;
	}
}
