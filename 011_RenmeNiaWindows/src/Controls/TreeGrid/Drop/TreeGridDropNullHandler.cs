/*
 * Drop handler that refuses every drop: AllowDrop, the drag callbacks and CanDrop all return
 * false, Drop and Reset do nothing, and CreateDropControl returns null.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using RenmeNia.Windows.Controls.TreeGrid.Drop.Target;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop
{
	[DebuggerDisplay("TreeGridDropCreateNodeNullHandler")]
	public class TreeGridDropNullHandler : ITreeGridDropHandler
	{
		#region ITreeGridDropHandler Members
		bool ITreeGridDropHandler.AllowDrop
		{
			get { return false; }
		}
		bool ITreeGridDropHandler.DragEnter(DragEventArgs e)
		{
			return false;
		}
		bool ITreeGridDropHandler.DragLeaf(DragEventArgs e)
		{
			return false;
		}
		bool ITreeGridDropHandler.DragOver(DragEventArgs e)
		{
			return false;
		}
		void ITreeGridDropHandler.Drop(DragEventArgs e, ITreeGridNode target, TreeGridDropTarget dropTarget)
		{
		}
		/// <summary>
		/// The referenced dropTarget is left unchanged.
		/// </summary>
		bool ITreeGridDropHandler.CanDrop(DragEventArgs e, ITreeGridNode target, ref TreeGridDropTarget dropTarget)
		{
			return false;
		}
		/// <summary>
		/// Only this override check returns true, so it never vetoes a drop; the refusal rests on
		/// AllowDrop and CanDrop.
		/// </summary>
		bool ITreeGridDropHandler.CanDropOverride(DragEventArgs e, ITreeGridNode target, FrameworkElement targetContainer)
		{
			return true;
		}
		public void Reset()
		{
		}
		ITreeGridDropControl ITreeGridDropHandler.CreateDropControl(ITreeGridNode mouseOverNode, FrameworkElement scrollContent, TreeGridDropTarget dropTarget)
		{
			return null;
		}
		#endregion
	}
}
