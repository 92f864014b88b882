/*
 * Create-node handler that builds no virtual rows: CreateRows always returns null, so callers
 * receive null rather than an empty list.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace RenmeNia.Windows.Controls.TreeGrid.Drop
{
	[DebuggerDisplay("TreeGridDropCreateNodeNullHandler")]
	public class TreeGridDropCreateNodeNullHandler : ITreeGridDropCreateNodeHandler
	{
		List<TreeGridDropVirtualRow> ITreeGridDropCreateNodeHandler.CreateRows(ITreeGridDropControl dropControl)
		{
			return null;
		}
	}
}
